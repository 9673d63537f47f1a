/*
 * Tests Intel HEX reading and loader packet building in FirmwareUpdate as plain functions. It then
 * tests the firmware window opened from the monitor's device menu against simulated nodes. HexFile
 * writes lines to a temporary file. Image is a three-record file: an extended linear address
 * record, a four-byte data record at offset 0x0010, and the end-of-file record.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using ValnoLio.FirmwareUpdate;
using Xunit;

namespace Tests
{
    [Collection("App")]
    public class FirmwareTests
    {
        private readonly App app;

        public FirmwareTests(App App)
        {
            app = App;
        }

        private static string HexFile(params string[] Lines)
        {
            string file = Path.GetTempFileName();
            File.WriteAllLines(file, Lines);
            return file;
        }

        private static readonly string[] Image = { ":020000040001F9", ":0400100001020304E2", ":00000001FF" };

        [Fact]
        public void HexFileBecomesLoaderPacketsThatKeepTheLoaderRule()
        {
            List<ihex> records;
            // A null return means no error; otherwise the return is the error text, as the
            // checksum test shows.
            Assert.Null(FirmwareUpdate.ReadHexFile(HexFile(Image), out records));
            Assert.Equal(3, records.Count);
            List<byte[]> packets = FirmwareUpdate.BuildPackets(records);
            // The fourth byte of every packet is a letter; three records give four packets, whose
            // letters read EWVR in order.
            Assert.Equal("EWVR", new string(packets.Select(p => (char)p[3]).ToArray()));
            foreach (byte[] packet in packets)
            {
                // Every packet starts with 0x07 0x0E, and byte 2 holds the packet length minus 4.
                Assert.Equal(new byte[] { 0x07, 0x0E }, packet.Take(2));
                Assert.Equal(packet.Length - 4, packet[2]);
                // The bytes from the length byte onward sum to a multiple of 256, so the last byte
                // is a two's-complement checksum over them.
                Assert.Equal(0, packet.Skip(2).Sum(b => b) & 0xFF);
            }
            // The extended linear address record puts the data at 0x00010010, high byte first.
            Assert.Equal(new byte[] { 0x00, 0x01, 0x00, 0x10, 1, 2, 3, 4 }, packets[1].Skip(4).Take(8));
            // The last packet carries 0, 0, 0, 1 in bytes 4 to 7.
            Assert.Equal(new byte[] { 0, 0, 0, 1 }, packets[3].Skip(4).Take(4));
        }

        [Fact]
        public void HexRecordWithABadChecksumIsRefused()
        {
            List<ihex> records;
            string file = HexFile(Image[0], ":0400100001020304E3", Image[2]);
            Assert.Equal("Checksum error in line 2 of " + file, FirmwareUpdate.ReadHexFile(file, out records));
        }

        /// <summary>
        /// Monitor and Control, Find Devices, a right click on the one device found, Update Firmware.
        /// </summary>
        private FirmwareUpdate OpenFromTheMonitorsDeviceMenu()
        {
            app.Menu("MonitorMI");
            Form monitor = app.View("MainFrm");
            app.Click("FndDevBtn", monitor);
            ListBox devices = app.Find<ListBox>("AvailableDevicesLB", monitor);
            // Waits until the search lists exactly one device and has re-enabled the list.
            Assert.True(app.Until(() => devices.Items.Count == 1 && devices.Enabled));
            app.Ui(() =>
            {
                System.Drawing.Rectangle item = devices.GetItemRectangle(0);
                // OnMouseDown is protected, so it is called by reflection with a right-button
                // event 5 pixels inside the first item. The list's own mouse handling then sees a
                // right click on that item before the menu entry is clicked.
                typeof(Control).GetMethod("OnMouseDown", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(devices, new object[] { new MouseEventArgs(MouseButtons.Right, 1, item.X + 5, item.Y + 5, 0) });
                // The menu entry key "FirmareUpdate" is matched as written.
                devices.ContextMenuStrip.Items["FirmareUpdate"].PerformClick();
            });
            // Single fails the test if no firmware window, or more than one, is open.
            return app.Ui(() => Application.OpenForms.OfType<FirmwareUpdate>().Single());
        }

        [Fact]
        public void UpdateFirmwareFromTheMonitorsDeviceMenuReachesTheLoader()
        {
            using (StandIns nodes = new StandIns())
            {
                nodes.StartNode(0, "8 --mac 00124B0000000001");
                // The loader node is started at index 1, which the firmware window reaches as
                // /dev/ttyUSB1.
                string loader = nodes.StartNode(1, "0 --loader");
                FirmwareUpdate form = OpenFromTheMonitorsDeviceMenu();
                ComboBox port = app.Find<ComboBox>("PortCB", form);
                // The window suggests the device's port, /dev/ttyUSB0, where the border router
                // runs.
                Assert.Equal("/dev/ttyUSB0", app.Ui(() => port.Text));

                app.Ui(() =>
                {
                    port.Text = "/dev/ttyUSB1";
                    app.Find<TextBox>("HexFileTB", form).Text = HexFile(Image);
                });
                app.Click("UpdateBtn", form);
                // The handshake reaches the loader node, yet the status must report that no
                // acknowledgement came back on /dev/ttyUSB1.
                Assert.True(StandIns.LogHas(loader, "handshake"));
                TextBox status = app.Find<TextBox>("StatusTB", form);
                Assert.True(app.Until(() => status.Text.Contains("No acknowledgement from the node's loader on /dev/ttyUSB1")));
                app.Ui(() => form.Close());
            }
        }

        [Fact]
        public void ClosingTheFirmwareWindowDuringAnUpdateLeavesTheProgramRunning()
        {
            using (StandIns nodes = new StandIns())
            {
                nodes.StartNode(0, "8 --mac 00124B0000000001");
                FirmwareUpdate form = OpenFromTheMonitorsDeviceMenu();
                app.Ui(() => app.Find<TextBox>("HexFileTB", form).Text = HexFile(Image));
                app.Click("UpdateBtn", form);
                // Closes the window while the update is still waiting for the loader.
                app.Ui(() => form.Close());
                // The node gives no loader answer: the result comes after the handshake timeout.
                Thread.Sleep(3000);
                // After the timeout, the main window is still visible and the firmware form is
                // disposed.
                Assert.True(app.Ui(() => app.Window.Visible && form.IsDisposed));
            }
        }
    }
}
