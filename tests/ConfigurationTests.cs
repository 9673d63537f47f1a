/*
 * Drives the running application's configuration view against simulated nodes from StandIns, and
 * checks what the view reads from and writes to each node. Each test starts nodes with an argument
 * string and lists them through FindDevices. It then edits controls, clicks buttons, and checks
 * either the node's log with StandIns.LogHas or the controls after a read-back. Every control
 * access goes through app.Ui, and app.Until polls for results that arrive asynchronously. The App
 * instance is shared through the "App" collection, so these tests run one after another, and
 * menus, views and selections carry over between them.
 */
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using ValnoLio;
using Xunit;

namespace Tests
{
    /// <summary>
    /// xUnit runs every class in the "App" collection serially, and the App given to the
    /// constructor is the same object in each of them.
    /// </summary>
    [Collection("App")]
    public class ConfigurationTests
    {
        private readonly App app;

        public ConfigurationTests(App App)
        {
            app = App;
        }

        /// <summary>
        /// Opens Configuration from the menu, runs Find Devices and returns the device list for the
        /// caller to select from. Assert.Equal on the two arrays compares count and order, so an
        /// extra, missing or reordered device fails the test here.
        /// </summary>
        private ListBox FindDevices(params string[] Expected)
        {
            app.Menu("ConfigurationMI");
            Form configuration = app.View("Configuration");
            app.Click("FndDevBtn", configuration);
            ListBox devices = app.Find<ListBox>("AvailableDevicesLB", configuration);
            Assert.Equal(Expected, app.Ui(() => devices.Items.Cast<string>().ToArray()));
            return devices;
        }

        /// <summary>
        /// Waits for a message box, clicks the first button whose text contains Button, and returns
        /// whether the box's text equals Expected. The click happens before the comparison, so a
        /// box with unexpected text is still dismissed and later steps are not blocked by it; the
        /// caller asserts the result.
        /// </summary>
        private bool AnswerMessageBox(string Expected, string Button)
        {
            string text = null;
            Form box = null;
            // The lambda reassigns box and text on every poll. If Until gives up, the assertion
            // fails before the null box is used.
            Assert.True(app.Until(() => (box = app.MessageBox(out text)) != null));
            // First throws when no button's text contains Button.
            Button answer = app.Ui(() => box.Controls.OfType<Button>().First(b => b.Text.Contains(Button)));
            app.Ui(() => answer.PerformClick());
            return text == Expected;
        }

        [Fact]
        public void FindReadWriteResetAndEraseANode()
        {
            using (StandIns nodes = new StandIns())
            {
                // Only the second node's log is kept, since only commands sent to that node are
                // checked.
                nodes.StartNode(0, "8 --mac 00124B0000000001");
                string log = nodes.StartNode(1, "6 --mac 00124B0000000003 --orbit 2");
                // The expected order matches the nodes started at indices 0 and 1.
                ListBox devices = FindDevices("Border Router", "Node");

                // Selecting the Node starts a read of it; the description reaching "ANode device"
                // is the sign the read finished, so orbit and PAN are checked only after it.
                app.Ui(() => devices.SelectedIndex = 1);
                NumericUpDown orbit = app.Find<NumericUpDown>("OrbitNud_6LP");
                NumericUpDown pan = app.Find<NumericUpDown>("PANID_NUD_6LP");
                TextBox description = app.Find<TextBox>("NodeDescriptionTB_6LP");
                Assert.True(app.Until(() => description.Text == "ANode device"));
                // Orbit 2 is the value passed to the node as --orbit 2.
                Assert.Equal(2, app.Ui(() => orbit.Value));
                Assert.Equal(0x0AD0, app.Ui(() => pan.Value));

                // All three edits happen in one UI call; the write that follows must send them,
                // and "cmd 50" in the log shows a write reached the node.
                app.Ui(() =>
                {
                    orbit.Value = 5;
                    pan.Value = 0x1234;
                    description.Text = "Kitchen";
                });
                app.Click("UpdateEPParamBtn");
                Assert.True(StandIns.LogHas(log, "cmd 50"));
                // Overwrites the controls with other values, so the following read has to bring
                // back Kitchen, 5 and 0x1234 from the node rather than find them still in the
                // controls.
                app.Ui(() =>
                {
                    orbit.Value = 1;
                    description.Text = "";
                });
                app.Click("ReadNodeBtn");
                Assert.True(app.Until(() => description.Text == "Kitchen"));
                Assert.Equal(5, app.Ui(() => orbit.Value));
                Assert.Equal(0x1234, app.Ui(() => pan.Value));

                // After the monitor had the port, the view opens the selected node's port again.
                app.Menu("MonitorMI");
                // Returns to Configuration with the Node still selected, so the next write goes to
                // the port the view reopens.
                app.Menu("ConfigurationMI");
                app.Ui(() => description.Text = "Hall");
                app.Click("UpdateEPParamBtn");
                // The exact byte pattern pins the written payload, which can only appear if the
                // write reached this node's port.
                Assert.True(StandIns.LogHas(log, "cmd 50 63-00-73-05-48-61-6C-6C-00"));

                // Reset needs no confirmation, and "cmd 44" is logged for it directly.
                app.Click("RstBtn");
                Assert.True(StandIns.LogHas(log, "cmd 44"));
                // The click passes null and false, as every click in these tests that is followed
                // by a modal message box does; the erase command is logged only after Yes is
                // answered.
                app.Click("EraseBtn", null, false);
                Assert.True(AnswerMessageBox("Do you want to erase the configuration?", "Yes"));
                Assert.True(StandIns.LogHas(log, "cmd 45"));
            }
        }

        [Fact]
        public void SelectingAFoundNodeThatHasGoneAwayDropsItFromTheList()
        {
            using (StandIns nodes = new StandIns())
            {
                // Nodes sit at indices 0, 1 and 2, and the list shows them in that order, so the
                // entry at index 1 is the one that will vanish.
                nodes.StartNode(0, "6 --mac 00124B0000000011 --orbit 2");
                nodes.StartNode(2, "8 --mac 00124B0000000013");
                ListBox devices;
                // Disposing this inner StandIns after the search removes the node at index 1 while
                // the view still lists it.
                using (StandIns unplugged = new StandIns())
                {
                    unplugged.StartNode(1, "6 --mac 00124B0000000012 --orbit 2");
                    devices = FindDevices("Node", "Node", "Border Router");
                }
                // Listed by port: the second Node goes away; the entry that moves up into its
                // place is another device and is not selected for it.
                app.Ui(() => devices.SelectedIndex = 1);
                // The entry is gone and the remaining two keep their order.
                Assert.Equal(new[] { "Node", "Border Router" }, app.Ui(() => devices.Items.Cast<string>().ToArray()));
                // No entry stays selected: the Border Router that moved up into index 1 is not
                // selected in its place.
                Assert.Equal(-1, app.Ui(() => devices.SelectedIndex));
                // The main window is still shown, so the failed selection did not close the
                // program.
                Assert.True(app.Ui(() => app.Window.Visible));
            }
        }

        /// <summary>
        /// Types into a cell as a user's edit does: the edit ends with CellEndEdit.
        /// </summary>
        private static void Type(DataGridView Grid, int Column, string Text)
        {
            // Callers run this inside app.Ui, because the grid must be touched on the UI thread.
            Grid.CurrentCell = Grid.Rows[0].Cells[Column];
            // BeginEdit(true) selects the cell's existing text, so setting the editing control's
            // text replaces it instead of appending.
            Grid.BeginEdit(true);
            Grid.EditingControl.Text = Text;
            // EndEdit commits the value and raises CellEndEdit, the same event a user's edit ends
            // with.
            Grid.EndEdit();
        }

        [Fact]
        public void ADRadioNetNodeIsShownWrittenAndRefusesMoreGoodCcaTriesThanTotal()
        {
            // A 6LoWPAN node found first shows the 6LoWPAN page alone.
            using (StandIns border = new StandIns())
            {
                // The border router is found and then disposed; it serves only to leave the view
                // on the 6LoWPAN page before the ADRadioNet node is found.
                border.StartNode(1, "8 --mac 00124B0000000001");
                FindDevices("Border Router");
            }
            using (StandIns nodes = new StandIns())
            {
                // The node is started at index 0, the index the border router had not used.
                string log = nodes.StartNode(0, "2 --mac 00124B0000000002");
                ListBox devices = FindDevices("Router (chan. 0)");
                TabControl tabs = app.Find<TabControl>("DeviceTabs");
                TextBox nodeDescription = app.Find<TextBox>("NodeDescriptionTB");
                // The view must have switched to TabBS and shown the ADRadioNet controls, even
                // though the previous search left the 6LoWPAN page showing.
                Assert.Equal("TabBS", app.Ui(() => tabs.SelectedTab.Name));
                Assert.True(app.Ui(() => nodeDescription.Visible && app.Find<NumericUpDown>("PANID_NUD").Visible));
                app.Ui(() => devices.SelectedIndex = 0);
                // The ADRadioNet read chain shows the radio's registers on its way.
                Form transceiver = null;
                // The transceiver form is opened by the read chain, so the test polls the open
                // forms until one appears.
                Assert.True(app.Until(() => (transceiver = Application.OpenForms.OfType<ValnoLio.TransceiverForm>().FirstOrDefault()) != null));
                DataGridView registers = app.Find<DataGridView>("RegistersDG", transceiver);
                // All 64 register rows being present, with the expected value in row 1, shows the
                // register read has filled the grid before its decoded text is taken.
                Assert.True(app.Until(() => registers.Rows.Count == 64 && "0x03".Equals(registers.Rows[1].Cells[2].Value)));
                // Registers 0x109..0x10B hold 0x211E1B, and 0x11A has bit 3 (Rx to Tx) set.
                string decoded = app.Find<TextBox>("RegisterValuesTB", transceiver).Text;
                Assert.Contains("Channel freq     = 861.058 MHz", decoded);
                Assert.Contains("Rx -> Tx turnaround enabled", decoded);
                TextBox version = app.Find<TextBox>("DeviceVerTB");
                Assert.True(app.Until(() => version.Text.Contains("V1.0.29")));
                IPv4Field deviceIP = app.Find<IPv4Field>("iPv4Host");
                // The cast relies on the IPv4 field's fourth child being the NumericUpDown that
                // holds the address's last number.
                NumericUpDown deviceIPLast = app.Ui(() => (NumericUpDown)deviceIP.Controls[3]);
                // The last number of the device IP reads as 20 once the node's parameters have
                // arrived.
                Assert.True(app.Until(() => deviceIPLast.Value == 20));

                // Key bytes typed into the first two cells and a new device IP are written and read back.
                DataGridView key = app.Find<DataGridView>("AESKeyDG");
                // The key cells go through Type so that CellEndEdit fires as it does for a user's
                // edit.
                app.Ui(() =>
                {
                    Type(key, 0, "AB");
                    Type(key, 1, "CD");
                    TabControl addressTabs = app.Find<TabControl>("DestAdrDV");
                    // Selects the IP page of the destination tabs before the write; the read-back
                    // of 23 below shows the new IP was sent.
                    addressTabs.SelectedTab = addressTabs.TabPages["TabIP"];
                    deviceIPLast.Value = 23;
                });
                app.Click("UpdateEPParamBtn");
                Assert.True(StandIns.LogHas(log, "cmd 50"));
                app.Ui(() =>
                {
                    // Clears the two key cells and zeroes the IP, so the read that follows must
                    // restore them from the node.
                    key.Rows[0].Cells[0].Value = key.Rows[0].Cells[1].Value = "";
                    deviceIP.SetAdr(new byte[4]);
                });
                app.Click("ReadNodeBtn");
                Assert.True(app.Until(() => deviceIPLast.Value == 23));
                // Cell 15 was never typed into and still reads "00", so only the two edited cells
                // changed in the stored key.
                Assert.Equal(new object[] { "AB", "CD", "00" }, app.Ui(() => new[] { key.Rows[0].Cells[0].Value, key.Rows[0].Cells[1].Value, key.Rows[0].Cells[15].Value }));

                NumericUpDown good = app.Find<NumericUpDown>("GoodCCAQtySB");
                NumericUpDown total = app.Find<NumericUpDown>("TotalCCASB");
                app.Ui(() =>
                {
                    // Good 5 with total 3 breaks the rule that good CCA attempts must be fewer
                    // than the total.
                    good.Value = 5;
                    total.Value = 3;
                });
                // Counts the "cmd 4D" writes already in the log, so the check after the refusal
                // compares against that number rather than zero.
                int writes = Regex.Matches(StandIns.LogText(log), "cmd 4D").Count;
                app.Click("UpdateEPParamBtn", null, false);
                Assert.True(AnswerMessageBox("Good CCA attempts must be less than total", "OK"));
                // The pause gives any write that did slip through time to reach the log before the
                // count is taken again.
                Thread.Sleep(500);
                Assert.Equal(writes, Regex.Matches(StandIns.LogText(log), "cmd 4D").Count);
            }
        }
    }
}
