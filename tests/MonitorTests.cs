using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using TalbeRel;
using Xunit;

namespace Tests
{
    [Collection("App")]
    public class MonitorTests
    {
        private readonly App app;

        public MonitorTests(App App)
        {
            app = App;
        }

        [Fact]
        public void LiveNetworkIsShownPlottedAndCommanded()
        {
            using (StandIns nodes = new StandIns())
            {
                string log = nodes.StartNode(0, "8 --mac 00124B0000000001 --node 00124B00000000A1 --node 00124B00000000A2");
                app.Menu("MonitorMI");
                Form monitor = app.View("MainFrm");
                app.Click("FndDevBtn", monitor);
                TextBox config = app.Find<TextBox>("DeviceConfigTB", monitor);
                Assert.True(app.Until(() => config.Text.Contains("PAN ID = AD0")));
                Assert.True(StandIns.LogHas(log, "cmd 48 63-01"));

                TextBox messages = app.Find<TextBox>("NodeMsgTB1", monitor);
                Assert.True(app.Until(() => messages.Text.Contains("Registration from A1:00:00:00:00:4B:12:00")));
                Assert.True(StandIns.LogHas(log, "cmd 46 61-08-00-12-4B-00-00-00-00-A1"));
                RichTextBox stream = app.Find<RichTextBox>("StreamDataRTB", monitor);
                Assert.True(app.Until(() => stream.Text.Contains("from 00:12:4B:00:00:00:00:A2")));
                DataGridView table = app.Find<DataGridView>("DeviceDetailsDG", monitor);
                Assert.True(app.Until(() => ("" + table.Rows[1].Cells["DescriptionCol"].Value).Contains("Sensor node 2")));

                TabControl tabs = app.Find<TabControl>("MainTab", monitor);
                app.Ui(() => tabs.SelectedTab = tabs.TabPages["PerformancePage"]);
                ComboBox performanceNode = app.Find<ComboBox>("cmbNodeAddrsListperf", monitor);
                app.Ui(() => performanceNode.SelectedIndex = 1);
                TextBox statistics = app.Find<TextBox>("ANodeStatsTB", monitor);
                Assert.True(app.Until(() => statistics.Text.Contains("Total messsages")));

                app.Ui(() => tabs.SelectedTab = tabs.TabPages["SensorPage"]);
                ComboBox sensorNode = app.Find<ComboBox>("cmbNodeAddrsList", monitor);
                app.Ui(() => sensorNode.SelectedIndex = 1);
                Chart temperature = app.Find<Chart>("ObjSensorChart1", monitor);
                Assert.True(app.Until(() => temperature.Visible && temperature.Series["Value1"].Points.Count >= 2));
                Assert.InRange(app.Ui(() => temperature.Series["Value1"].Points[0].YValues[0]), 20, 29);

                app.Ui(() => tabs.SelectedTab = tabs.TabPages["ConfigPage"]);
                DataGridView commands = app.Find<DataGridView>("ExampleCmdGV", monitor);
                ComboBox target = app.Find<ComboBox>("DeviceAdrTB", monitor);
                app.Ui(() =>
                {
                    target.Text = "00:12:4B:00:00:00:00:A2";
                    commands.CurrentCell = commands.Rows[1].Cells[0];
                });
                app.Click("PostMsgBtn", monitor);
                Assert.True(StandIns.LogHas(log, "-69-11-04-63-01-63-01"));
                Assert.Matches("cmd 46 61-08-00-12-4B-00-00-00-00-A2-6C(-..){4}-63-..-69-..-..-69-11-04-63-01-63-01", StandIns.LogText(log));
                Assert.Contains("69 11 04 63 01 63 01", app.Ui(() => app.Find<TextBox>("TxMsgTB", monitor).Text));
            }
        }
    }

    public class MonitorRulesTests
    {
        [Fact]
        public void MalformedRadioPacketIsNotPlacedButARegistrationIsAtOnce()
        {
            ANodeNetwork network = new ANodeNetwork(10);
            byte[] packet = new byte[146];
            int pos = SimpleDataObjects.AddStringToBuffer("Sensor", 6, packet, 26, 128);
            packet[0] = (byte)pos;
            packet[12] = 0xA1;
            packet[24] = 1033 & 0xFF;
            packet[25] = 1033 >> 8;
            uint field = 7;
            Assert.True(network.PlaceNodeInNetworkAry(ref packet, ref field, pos + 6));
            Assert.Equal(0u, field);
            Assert.Equal("Sensor", network.GetShortDescription(0));
            byte[] stored = null;
            Assert.True(network.GetOTADataPack(0, ref stored));

            byte[] malformed = (byte[])packet.Clone();
            malformed[0] = 5;
            malformed[12] = 0xA2;
            Assert.False(network.PlaceNodeInNetworkAry(ref malformed, ref field, pos + 6));
            Assert.Equal(1u, network.GetNoOfNodes);
        }

        [Fact]
        public void OtaParameterThatDoesNotFitItsTypeIsRefused()
        {
            string xml = File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "config", "OTA_CMDS_6LP.xml"));
            OTACmd commands = new OTACmd(xml);
            DataGridView list = new DataGridView { ColumnCount = 2, RowCount = 5 };
            DataGridView parameters = new DataGridView { ColumnCount = 2, RowCount = 5 };
            commands.LoadCmdParams(xml, list);
            commands.FindCmd(1, parameters);
            byte[] buffer = new byte[102];
            int pos = 23;
            Assert.Equal("", commands.ReadUIParams(ref buffer, ref pos, 102));
            Assert.Equal(27, pos);

            parameters.Rows[1].Cells[1].Value = "300";
            pos = 23;
            Assert.Equal("Problem with command\r\n", commands.ReadUIParams(ref buffer, ref pos, 102));
            Assert.Equal(25, pos);
        }
    }
}
