/*
 * Runs the three-node demo wizard against three simulated nodes and checks the comment it shows
 * after validation. Validate drives every wizard step, with the nodes expected to appear as edge
 * router, router and endpoint in the order they were started. A valid 6LoWPAN setup then hands
 * over to the monitor view. Each faulty setup gets its own fault text.
 */
using System.Windows.Forms;
using Xunit;
using _6LowAN_Demo_Kit;

namespace Tests
{
    [Collection("App")]
    public class DemoTests
    {
        private readonly App app;

        public DemoTests(App App)
        {
            app = App;
        }

        /// <summary>
        /// The wizard from its intro: Next, the demo mode (6LoWPAN, or -1 for ADRadioNet), Find
        /// Devices, Connect to each of the three nodes found, Validate; returns the comment shown.
        /// </summary>
        private string Validate(_3_Node_Demo Demo, int Mode)
        {
            app.Menu("DemoMI");
            // Puts the wizard back on its intro page, so each run starts from the same step
            // whichever page an earlier test left the form on.
            app.Ui(() => Demo.setfirstTab());
            app.Click("btnProceed", Demo);
            // A negative Mode leaves the combo box as it is.
            if (Mode >= 0)
                app.Ui(() => app.Find<ComboBox>("cmbDemoMode", Demo).SelectedIndex = Mode);
            app.Click("btnFindDevices", Demo);
            ListBox devices = app.Find<ListBox>("lstdevices", Demo);
            // Waits until the search has found all three nodes and re-enabled the list.
            Assert.True(app.Until(() => devices.Items.Count == 3 && devices.Enabled));
            string[] boxes = { "txtEdgeRouter", "txtRouter", "txtEndpont" };
            for (int i = 0; i < 3; i++)
            {
                // A copy of i for each pass, so the lambda sets the index of this pass.
                int device = i;
                app.Ui(() => devices.SelectedIndex = device);
                app.Click("btnConnect", Demo);
                // List index i fills the i-th description box, so the nodes must be listed as edge
                // router, router and endpoint.
                TextBox description = app.Find<TextBox>(boxes[i], Demo);
                Assert.True(app.Until(() => description.Text.Contains("MAC Address")));
            }
            app.Click("btnValidate", Demo);
            return app.Ui(() => app.Find<Label>("lblComments", Demo).Text);
        }

        [Fact]
        public void ValidDemoIsCheckedAndHandedToTheMonitor()
        {
            using (StandIns nodes = new StandIns())
            {
                nodes.StartNode(0, "8 --mac 00124B0000000001");
                nodes.StartNode(1, "7 --mac 00124B0000000002 --orbit 1");
                nodes.StartNode(2, "6 --mac 00124B0000000003 --orbit 2");
                // The demo form is obtained on the UI thread.
                _3_Node_Demo demo = app.Ui(() => _3_Node_Demo.Instance());
                Assert.Contains("configurations are validated successfully", Validate(demo, 1));
                Button next = app.Find<Button>("btnValidate", demo);
                // After a successful validation, the Validate button turns into Next>>.
                Assert.Equal("Next>>", app.Ui(() => next.Text));

                app.Ui(() => next.PerformClick());
                Form monitor = app.View("MainFrm");
                TextBox config = app.Find<TextBox>("DeviceConfigTB", monitor);
                // The monitor must be shown and the demo hidden, and the monitor must show the
                // border router's MAC in colon form.
                Assert.True(app.Until(() => monitor.Visible && !demo.Visible && config.Text.Contains("00:12:4B:00:00:00:00:01")));
            }
        }

        /// <summary>
        /// Each row gives the mode, the three node argument strings in start order, and the exact
        /// fault text. The rows cover a router PAN of 0BEE, a node that reuses the router's MAC and
        /// has orbit 3, and an ADRadioNet router on channel 5.
        /// </summary>
        [Theory]
        [InlineData(1, "8 --mac 00124B0000000001", "7 --mac 00124B0000000002 --orbit 1 --pan 0BEE", "6 --mac 00124B0000000003 --orbit 2",
                    "Router PANID And Border router PANID\nDoes Not Match.")]
        [InlineData(1, "8 --mac 00124B0000000001", "7 --mac 00124B0000000002 --orbit 1", "6 --mac 00124B0000000002 --orbit 3",
                    "Node MAC Address Should Not Be Same As Router.Node Orbit Should Be Set To 2.")]
        [InlineData(-1, "3 --mac 00124B0000000001", "2 --mac 00124B0000000002 --chan 5", "1 --mac 00124B0000000003",
                    "EndPoint Up Channel No And Router Down Channel No\nDoes Not Match.")]
        public void ValidationNamesTheFault(int Mode, string First, string Second, string Third, string Fault)
        {
            using (StandIns nodes = new StandIns())
            {
                nodes.StartNode(0, First);
                nodes.StartNode(1, Second);
                nodes.StartNode(2, Third);
                _3_Node_Demo demo = app.Ui(() => _3_Node_Demo.Instance());
                Assert.Equal(Fault, Validate(demo, Mode));
            }
        }
    }
}
