/*
 * MonitorTests drives the live monitor against a simulated border router that reports two nodes,
 * checking each tab and a command posted to a node. MonitorRulesTests builds raw packets by hand
 * and calls ANodeNetwork, OTAPacketParts, ANodeGraphs and OTACmd directly. Its packets use the
 * same layout throughout: byte 0 holds the end position, byte 12 the node, and data objects start
 * at offset 26. It checks the node table's counting, statistics arithmetic, sensor value parsing,
 * graph series, and the packing of OTA command parameters.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using TalbeRel;
using ValnoLio.Classes;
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
                // The two --node arguments give the border router two sensor nodes ending in A1
                // and A2.
                string log = nodes.StartNode(0, "8 --mac 00124B0000000001 --node 00124B00000000A1 --node 00124B00000000A2");
                app.Menu("MonitorMI");
                Form monitor = app.View("MainFrm");
                app.Click("FndDevBtn", monitor);
                TextBox config = app.Find<TextBox>("DeviceConfigTB", monitor);
                Assert.True(app.Until(() => config.Text.Contains("PAN ID = AD0")));
                // Finding the device must also send "cmd 48" to it.
                Assert.True(StandIns.LogHas(log, "cmd 48 63-01"));

                TextBox messages = app.Find<TextBox>("NodeMsgTB1", monitor);
                // The registration message shows the node's address in reverse byte order.
                Assert.True(app.Until(() => messages.Text.Contains("Registration from A1:00:00:00:00:4B:12:00")));
                // The logged command carries the same address in forward order.
                Assert.True(StandIns.LogHas(log, "cmd 46 61-08-00-12-4B-00-00-00-00-A1"));
                RichTextBox stream = app.Find<RichTextBox>("StreamDataRTB", monitor);
                Assert.True(app.Until(() => stream.Text.Contains("from 00:12:4B:00:00:00:00:A2")));
                DataGridView table = app.Find<DataGridView>("DeviceDetailsDG", monitor);
                // Table row 1 holds the second node.
                Assert.True(app.Until(() => ("" + table.Rows[1].Cells["DescriptionCol"].Value).Contains("Sensor node 2")));

                TabControl tabs = app.Find<TabControl>("MainTab", monitor);
                app.Ui(() => tabs.SelectedTab = tabs.TabPages["PerformancePage"]);
                ComboBox performanceNode = app.Find<ComboBox>("cmbNodeAddrsListperf", monitor);
                // Index 1 selects a node in the performance list, so its statistics are shown.
                app.Ui(() => performanceNode.SelectedIndex = 1);
                TextBox statistics = app.Find<TextBox>("ANodeStatsTB", monitor);
                Assert.True(app.Until(() => statistics.Text.Contains("Total messsages")));

                app.Ui(() => tabs.SelectedTab = tabs.TabPages["SensorPage"]);
                ComboBox sensorNode = app.Find<ComboBox>("cmbNodeAddrsList", monitor);
                app.Ui(() => sensorNode.SelectedIndex = 1);
                Chart temperature = app.Find<Chart>("ObjSensorChart1", monitor);
                Assert.True(app.Until(() => temperature.Visible && temperature.Series["Value1"].Points.Count >= 2));
                // The first plotted temperature must lie between 20 and 29.
                Assert.InRange(app.Ui(() => temperature.Series["Value1"].Points[0].YValues[0]), 20, 29);

                app.Ui(() => tabs.SelectedTab = tabs.TabPages["ConfigPage"]);
                DataGridView commands = app.Find<DataGridView>("ExampleCmdGV", monitor);
                ComboBox target = app.Find<ComboBox>("DeviceAdrTB", monitor);
                app.Ui(() =>
                {
                    target.Text = "00:12:4B:00:00:00:00:A2";
                    // Selecting row 1 of the example commands picks the command that Post Message
                    // sends to the typed address.
                    commands.CurrentCell = commands.Rows[1].Cells[0];
                });
                app.Click("PostMsgBtn", monitor);
                Assert.True(StandIns.LogHas(log, "-69-11-04-63-01-63-01"));
                // The pattern fixes where the command bytes sit after the A2 address; the dotted
                // bytes stand for fields that are allowed to vary between runs.
                Assert.Matches("cmd 46 61-08-00-12-4B-00-00-00-00-A2-6C(-..){4}-63-..-69-..-..-69-11-04-63-01-63-01", StandIns.LogText(log));
                // The sent message is also shown as spaced hex in the Tx box.
                Assert.Contains("69 11 04 63 01 63 01", app.Ui(() => app.Find<TextBox>("TxMsgTB", monitor).Text));
            }
        }
    }

    public class MonitorRulesTests
    {
        private static byte[] Registration(byte Node, string Description, out int Length)
        {
            // Builds a registration packet with the description written at offset 26, capped at
            // 128.
            byte[] packet = new byte[146];
            int pos = SimpleDataObjects.AddStringToBuffer(Description, Description.Length, packet, 26, 128);
            // Byte 0 gets the position just past the description.
            packet[0] = (byte)pos;
            packet[12] = Node;
            // 1033 is stored low byte first: 1033 = 0x0409, so byte 24 holds 0x09 and byte 25
            // holds 0x04.
            packet[24] = 1033 & 0xFF;
            packet[25] = 1033 >> 8;
            // The length given to PlaceNodeInNetworkAry is 6 more than the end position.
            Length = pos + 6;
            return packet;
        }

        /// <summary>
        /// A packet of the node with a statistics block in the short layout.
        /// </summary>
        private static byte[] Statistics(byte Node, int Total, int Tx, int Cca)
        {
            byte[] packet = new byte[128];
            int pos = 26;
            // An 'S' mark starts the statistics, followed by four ints (total, Tx, CCA, 0) and two
            // longs (100, 0).
            packet[pos++] = (byte)'S';
            foreach (int value in new[] { Total, Tx, Cca, 0 })
                pos = SimpleDataObjects.AddIntToBuffer(value, packet, pos, 128);
            pos = SimpleDataObjects.AddLongToBuffer(100, packet, pos, 128);
            pos = SimpleDataObjects.AddLongToBuffer(0, packet, pos, 128);
            // Byte 0 again records the end position.
            packet[0] = (byte)pos;
            packet[12] = Node;
            return packet;
        }

        [Fact]
        public void NodeTableKeepsItsCountWhenFullAndOnDeletes()
        {
            // A table of three slots.
            ANodeNetwork network = new ANodeNetwork(3);
            // field starts at 9, so any later value of it was written by a placement.
            uint field = 9;
            int length;
            byte[] a = Registration(0xA1, "A", out length);
            Assert.True(network.PlaceNodeInNetworkAry(ref a, ref field, length));
            byte[] b = Registration(0xA2, "B", out length);
            Assert.True(network.PlaceNodeInNetworkAry(ref b, ref field, length));

            // The third slot is still empty when A is deleted.
            byte[] adr = new byte[8];
            OTAPacketParts.GetIPv6Adr(ref a, ref adr);
            // Deleting A leaves one node and moves B into slot 0.
            network.DeleteNodeInNetworkAry(adr);
            Assert.Equal(1u, network.GetNoOfNodes);
            Assert.Equal("B", network.GetShortDescription(0));
            // Deleting the same address again leaves the count at 1.
            network.DeleteNodeInNetworkAry(adr);
            Assert.Equal(1u, network.GetNoOfNodes);

            // The table now holds two; a third new node is refused and changes nothing.
            byte[] c = Registration(0xA3, "C", out length);
            Assert.True(network.PlaceNodeInNetworkAry(ref c, ref field, length));
            // C went into slot 1, just after B, and field reports that slot.
            Assert.Equal(1u, field);
            byte[] d = Registration(0xA4, "D", out length);
            Assert.False(network.PlaceNodeInNetworkAry(ref d, ref field, length));
            // The refused placement leaves field and the count unchanged.
            Assert.Equal(1u, field);
            Assert.Equal(2u, network.GetNoOfNodes);
            // Runs over the table as left; the test needs only that it returns without throwing.
            network.IncInterval();
        }

        [Fact]
        public void StatisticsAreHeldForEachNodeAndShownWithWholeShares()
        {
            byte[] first = Statistics(0xB1, 1000, 300, 200);
            byte[] second = Statistics(0xB2, 900, 300, 200);
            // The Rx time is total minus Tx minus CCA: 1000 − 300 − 200 = 500 for the first packet
            // and 900 − 300 − 200 = 400 for the second.
            Assert.Equal(500, OTAPacketParts.StatsGetRxTime(ref first, true));
            Assert.Equal(400, OTAPacketParts.StatsGetRxTime(ref second, true));

            // Equal Tx and CCA times give shares of exactly 50 %.
            Chart exchange = new Chart();
            ANodeGraphs.ConfigNodeExchangeTimes(exchange);
            byte[] even = Statistics(0xB3, 100, 25, 25);
            // The packet has Tx 25 and CCA 25 out of a total of 100.
            ANodeGraphs.UpdateExchangeTimesGraph(exchange, ref even, new Label(), true);
            Assert.Equal(new object[] { "Tx 50%", "Rx 50%" }, exchange.Series["ExchTimes"].Points.Select(p => p.XValue));

            Chart active = new Chart();
            ANodeGraphs.ConfigActiveGraph(active);
            Label sleep = new Label();
            ANodeGraphs.UpdateActiveGraph(active, ref even, sleep);
            Assert.Equal(50, active.Series["ExchTimesSleep1"].Points[0].YValues[0]);
            // The sleep share is shown both as the first point's value and in the label's text.
            Assert.Equal("Sleep time (50 %)", sleep.Text);
        }

        [Fact]
        public void SensorValuesAreTakenOnceAndAfterAnLedReportDropped()
        {
            byte[] values = { 0x6C, 0x6C, 0x00, 0x6C, 0x05, 0x00 };
            // Each 0x6C mark is followed by a low-byte-first Int16: 6C 00 gives 108, and 05 00
            // gives 5.
            Assert.Equal(new short[] { 108, 5 }, OTAPacketParts.GetSensorInformationInt16(ref values));

            Chart chart = new Chart();
            ANodeGraphs.ConfigSensorGraph(chart);
            // An LED report comes before the sensor sample.
            ANodeGraphs.UpdateLEDGraph(chart, new float[] { 1, 0 });
            Sensor sample = new Sensor(0, "ADT75", "SINGLE_MARK", 1, "C", "Temperature");
            sample.data = new float[] { 21 };
            ANodeGraphs.UpdateSensorGraph(chart, sample);
            // After the LED report, the sample adds no series, and ActSeries is the only one left.
            Assert.Equal(new[] { "ActSeries" }, chart.Series.Select(s => s.Name));
        }

        [Fact]
        public void MalformedRadioPacketIsNotPlacedButARegistrationIsAtOnce()
        {
            ANodeNetwork network = new ANodeNetwork(10);
            int length;
            byte[] packet = Registration(0xA1, "Sensor", out length);
            uint field = 7;
            Assert.True(network.PlaceNodeInNetworkAry(ref packet, ref field, length));
            // field goes from 7 to 0, the first slot of the empty table.
            Assert.Equal(0u, field);
            Assert.Equal("Sensor", network.GetShortDescription(0));
            byte[] stored = null;
            // The placed packet can be read back from slot 0.
            Assert.True(network.GetOTADataPack(0, ref stored));

            byte[] malformed = (byte[])packet.Clone();
            // A length byte of 5 ends the packet before its own data, so the packet for A2 is
            // refused and the count stays at 1.
            malformed[0] = 5;
            malformed[12] = 0xA2;
            Assert.False(network.PlaceNodeInNetworkAry(ref malformed, ref field, length));
            Assert.Equal(1u, network.GetNoOfNodes);
        }

        [Fact]
        public void OtaParameterThatDoesNotFitItsTypeIsRefused()
        {
            // Reads the command file copied into the config folder of the test output directory.
            string xml = File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "config", "OTA_CMDS_6LP.xml"));
            OTACmd commands = new OTACmd(xml);
            DataGridView list = new DataGridView { ColumnCount = 2, RowCount = 5 };
            DataGridView parameters = new DataGridView { ColumnCount = 2, RowCount = 5 };
            // Lists the commands in one grid; FindCmd then fills the second grid with command 1's
            // parameters.
            commands.LoadCmdParams(xml, list);
            commands.FindCmd(1, parameters);
            byte[] buffer = new byte[102];
            int pos = 23;
            Assert.Equal("", commands.ReadUIParams(ref buffer, ref pos, 102));
            // Packing command 1's parameters from position 23 moves pos to 27.
            Assert.Equal(27, pos);

            parameters.Rows[1].Cells[1].Value = "300";
            pos = 23;
            // With "300" in a parameter cell, the command is refused and pos stops at 25.
            Assert.Equal("Problem with command\r\n", commands.ReadUIParams(ref buffer, ref pos, 102));
            Assert.Equal(25, pos);

            // A command whose port does not read, and a string with no room left, are refused too.
            string own = "<OTA_CMDS><CMD><Descrp>Bad port</Descrp><port>x</port><CMDPARMS><ParamType>BYTE</ParamType><ParamValue>1</ParamValue></CMDPARMS></CMD>"
                       + "<CMD><Descrp>Name</Descrp><port>1042</port><CMDPARMS><ParamType>STRING</ParamType><ParamValue>kitchen</ParamValue></CMDPARMS></CMD></OTA_CMDS>";
            commands = new OTACmd(own);
            commands.LoadCmdParams(own, list);
            commands.FindCmd(0, parameters);
            pos = 23;
            // Port "x" is not a number, so command 0 is refused.
            Assert.Equal("Problem with command\r\n", commands.ReadUIParams(ref buffer, ref pos, 102));
            commands.FindCmd(1, parameters);
            Assert.Equal("", commands.ReadUIParams(ref buffer, ref pos, 102));
            // The string command packs its port and text and leaves pos at 33.
            Assert.Equal(33, pos);
            pos = 95;
            // Starting at 95 leaves too little room before 102 for the string command, and it is
            // refused.
            Assert.Equal("Problem with command\r\n", commands.ReadUIParams(ref buffer, ref pos, 102));
        }
    }
}
