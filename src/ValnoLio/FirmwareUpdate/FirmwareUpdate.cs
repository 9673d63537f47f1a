/*
 * Lets the user pick a serial port and an Intel HEX file, parses and checksums the file, turns its
 * records into loader packets and sends them to the node one at a time on a background thread.
 * ReadHexFile produces ihex records, BuildPackets orders them as one erase, all writes, all
 * verifies and one run, and LoaderPacket frames each one. DriveLoader opens the shared SerialComm
 * port, does the 0x08 handshake, then waits for each packet's acknowledgement through the static
 * Iscommand and IscommandCorrect flags. Every status line, progress step and button change goes
 * through OnForm so it runs on the form's thread.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace ValnoLio.FirmwareUpdate
{
    /// <summary>
    /// Updates a node's firmware from an Intel HEX file through the node's serial loader (9600
    /// 8N1, SerialComm): 0x08 gets the loader's identification, then each packet
    /// 07 0E N C A3 A2 A1 A0 D.. CS is answered with ACK (0x06) or NAK (0x07). N is 5 plus the
    /// number of data bytes and CS the two's complement of the sum of N, C, the address (most
    /// significant byte first) and the data. The file is erased ('E', 0 pages = all), written
    /// ('W'), verified ('V') and run ('R' at address 1, a reset).
    /// </summary>
    public class FirmwareUpdate : Form
    {
        /// <summary>
        /// Set around each command; SerialComm sets IscommandCorrect when a reply starts with ACK.
        /// </summary>
        public static bool Iscommand;
        public static bool IscommandCorrect;

        /// <summary>
        /// Both timeouts are counted by adding the sleep step to a counter, so the handshake polls
        /// at most 200 times (2000 / 10) and each packet waits at most 200 sleeps of 5 ms; time
        /// spent outside the sleeps is not counted.
        /// </summary>
        private const int HANDSHAKE_TIMEOUT_MS = 2000;
        private const int ACK_TIMEOUT_MS = 1000;
        private static FirmwareUpdate instance;

        private readonly ComboBox PortCB = new ComboBox();
        private readonly TextBox HexFileTB = new TextBox();
        private readonly Button BrowseBtn = new Button();
        private readonly Button UpdateBtn = new Button();
        private readonly ProgressBar UpdateProgress = new ProgressBar();
        private readonly TextBox StatusTB = new TextBox();

        public static FirmwareUpdate Instance()
        {
            // Closing a form shown with Show disposes it, so a disposed instance is replaced
            // instead of being shown again.
            if (instance == null || instance.IsDisposed)
                instance = new FirmwareUpdate();
            return instance;
        }

        private FirmwareUpdate()
        {
            Text = "Firmware update";
            ClientSize = new Size(420, 250);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Controls.Add(new Label { Text = "Port", Location = new Point(10, 14), AutoSize = true });
            PortCB.Name = "PortCB";
            PortCB.SetBounds(80, 10, 150, 21);
            Controls.Add(new Label { Text = "HEX file", Location = new Point(10, 44), AutoSize = true });
            HexFileTB.Name = "HexFileTB";
            HexFileTB.SetBounds(80, 40, 250, 21);
            BrowseBtn.Text = "Browse...";
            BrowseBtn.SetBounds(335, 39, 75, 23);
            BrowseBtn.Click += BrowseBtn_Click;
            UpdateBtn.Name = "UpdateBtn";
            UpdateBtn.Text = "Update";
            UpdateBtn.SetBounds(335, 70, 75, 23);
            UpdateBtn.Click += UpdateBtn_Click;
            UpdateProgress.SetBounds(10, 100, 400, 18);
            UpdateProgress.Step = 1;
            StatusTB.Name = "StatusTB";
            StatusTB.Multiline = true;
            StatusTB.ReadOnly = true;
            StatusTB.ScrollBars = ScrollBars.Vertical;
            StatusTB.SetBounds(10, 125, 400, 115);
            Controls.AddRange(new Control[] { PortCB, HexFileTB, BrowseBtn, UpdateBtn, UpdateProgress, StatusTB });
        }

        /// <summary>
        /// Shows the form beside the caller without blocking it; the port the caller names in
        /// Constants.PRIMARY_PORT is offered first.
        /// </summary>
        public void showform(Form Caller)
        {
            // The port last used, kept in Constants.PRIMARY_PORT, goes first and is selected; the
            // other ports follow without repeating it.
            PortCB.Items.Clear();
            PortCB.Items.Add(Constants.PRIMARY_PORT);
            foreach (string port in SerialComm.GetAvailablePortList())
                if (port != Constants.PRIMARY_PORT)
                    PortCB.Items.Add(port);
            PortCB.SelectedIndex = 0;
            HexFileTB.Text = Constants.HEXFILE;
            StartPosition = FormStartPosition.Manual;
            // Centres the form over the caller's client area in screen coordinates; for a caller
            // 1000 px wide at x 200 and this form 440 px wide, the left edge lands at 200 + 280 =
            // 480.
            Rectangle caller = Caller.RectangleToScreen(Caller.ClientRectangle);
            Location = new Point(caller.Left + (caller.Width - Width) / 2, caller.Top + (caller.Height - Height) / 2);
            Show();
        }

        private void BrowseBtn_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.Filter = "Intel HEX files (*.hex)|*.hex|All files (*.*)|*.*";
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    HexFileTB.Text = dialog.FileName;
            }
        }

        private void UpdateBtn_Click(object sender, EventArgs e)
        {
            // The choices are stored before the file is read, so the next showform offers this
            // port first and this file again even when the file is refused.
            Constants.PRIMARY_PORT = PortCB.Text;
            Constants.HEXFILE = HexFileTB.Text;
            StatusTB.Clear();
            List<ihex> records;
            string error = ReadHexFile(Constants.HEXFILE, out records);
            if (error != null)
            {
                Report(error);
                return;
            }
            // Example: a file with three data records gives 1 erase + 3 writes + 3 verifies + 1
            // run = 8 packets, which becomes the progress bar's maximum.
            List<byte[]> packets = BuildPackets(records);
            // Stays disabled until Finish enables it again, so the button cannot start a second
            // run while one is going.
            UpdateBtn.Enabled = false;
            UpdateProgress.Maximum = packets.Count;
            UpdateProgress.Value = 0;
            Report(string.Format("{0} records read, {1} loader packets", records.Count, packets.Count));
            // The serial waits happen on this thread so the form keeps responding; as a background
            // thread it does not keep the process alive once the main window closes.
            new Thread(() => RunLoader(packets)) { IsBackground = true }.Start();
        }

        /// <summary>
        /// Drives the loader; the result is shown in the status box and the form stays usable.
        /// </summary>
        private void RunLoader(List<byte[]> Packets)
        {
            try
            {
                // Any exception from the port or the form still ends in Finish, so the button is
                // enabled again and the message is shown.
                Finish(DriveLoader(Packets));
            }
            catch (Exception ex)
            {
                Finish("Firmware update failed: " + ex.Message);
            }
        }

        private string DriveLoader(List<byte[]> Packets)
        {
            string result = "Firmware updated";
            SerialComm comm = SerialComm.Instance;
            if (!comm.serialConnect())
                return "Could not open " + Constants.PRIMARY_PORT;
            // Drops anything already queued so the first bytes read after 0x08 are the loader's
            // reply.
            comm.ClearResponseQueue();
            comm.WriteToSerialPort(new byte[] { 0x08 });
            byte[] id = null;
            // Polls every 10 ms until some bytes arrive; the first non-null read is taken as the
            // whole identification.
            for (int waited = 0; id == null && waited < HANDSHAKE_TIMEOUT_MS; waited += 10)
            {
                Thread.Sleep(10);
                id = SerialComm.GetReceivedBytes();
            }
            if (id == null)
                result = "No acknowledgement from the node's loader on " + Constants.PRIMARY_PORT;
            else
            {
                // The identification is shown as ASCII with surrounding whitespace and line ends
                // trimmed.
                Report("Loader: " + System.Text.Encoding.ASCII.GetString(id).Trim());
                foreach (byte[] packet in Packets)
                {
                    // Cleared before the packet is written, so an acknowledgement left from the
                    // previous packet cannot count for this one; Iscommand marks that a reply is
                    // awaited.
                    IscommandCorrect = false;
                    Iscommand = true;
                    comm.WriteToSerialPort(packet);
                    // Ends early as soon as the flag turns true.
                    for (int waited = 0; !IscommandCorrect && waited < ACK_TIMEOUT_MS; waited += 5)
                        Thread.Sleep(5);
                    Iscommand = false;
                    // The first unanswered packet stops the run; packets after it are not sent,
                    // and the port is still closed below.
                    if (!IscommandCorrect)
                    {
                        // Names the command letter at packet[3] and the 32-bit address at
                        // packet[4..7], most significant byte first, e.g. 'W' at 0x00001F40.
                        result = string.Format("No acknowledgement from the node's loader for '{0}' at 0x{1:X2}{2:X2}{3:X2}{4:X2}",
                                               (char)packet[3], packet[4], packet[5], packet[6], packet[7]);
                        break;
                    }
                    // Empties what arrived with the acknowledgement before the next packet goes
                    // out.
                    comm.ClearResponseQueue();
                    // One step per acknowledged packet, so the bar is full only when every packet,
                    // the final run included, was answered.
                    OnForm(() => UpdateProgress.PerformStep());
                }
            }
            // Reached after success, after a missing handshake reply and after a missing
            // acknowledgement.
            comm.CloseSerialPort();
            return result;
        }

        private void Finish(string Result)
        {
            Report(Result);
            OnForm(() => UpdateBtn.Enabled = true);
        }

        private void Report(string Text)
        {
            OnForm(() => StatusTB.AppendText(Text + "\r\n"));
        }

        /// <summary>
        /// Runs Act on the form's thread; what the loader thread reports after the form was closed
        /// is dropped.
        /// </summary>
        private void OnForm(MethodInvoker Act)
        {
            try
            {
                // BeginInvoke queues Act and returns at once; it throws InvalidOperationException
                // when the form has no window handle, which is the closed-form case caught here.
                BeginInvoke(Act);
            }
            catch (InvalidOperationException)
            {
            }
        }

        /// <summary>
        /// Reads the file into one ihex record per line; returns null, or why the file is refused
        /// (a record that is not hex, or whose checksum fails).
        /// </summary>
        internal static string ReadHexFile(string FileName, out List<ihex> Records)
        {
            // Allocated first so callers always get a list; when the file is refused it holds the
            // records read before the bad line.
            Records = new List<ihex>();
            string[] lines;
            try
            {
                lines = File.ReadAllLines(FileName);
            }
            catch (Exception ex)
            {
                return "Could not read " + FileName + ": " + ex.Message;
            }
            for (int i = 0; i < lines.Length; i++)
            {
                // Surrounding whitespace is removed and blank lines are skipped, so indentation or
                // trailing empty lines do not refuse the file.
                string line = lines[i].Trim();
                if (line.Length == 0)
                    continue;
                try
                {
                    // Eleven characters is the shortest record: ':' plus length, two address
                    // bytes, type and checksum, two hex digits each; for example ':00000001FF',
                    // the end-of-file record.
                    if (line[0] != ':' || line.Length < 11)
                        throw new FormatException();
                    byte[] bytes = new byte[(line.Length - 1) / 2];
                    int sum = 0;
                    for (int b = 0; b < bytes.Length; b++)
                    {
                        // Two hex digits per byte after the colon; Convert.ToByte throws
                        // FormatException on a non-hex pair, which the catch below turns into the
                        // 'not an Intel HEX record' message.
                        bytes[b] = Convert.ToByte(line.Substring(1 + 2 * b, 2), 16);
                        // Every byte, checksum included, is summed; a valid record sums to 0
                        // modulo 256, e.g. 00+00+00+01+FF = 0x100.
                        sum += bytes[b];
                    }
                    ihex record = new ihex();
                    record.DataLenght = bytes[0];
                    // The length byte must match the record's size: the data bytes plus length,
                    // two address bytes, type and checksum.
                    if (bytes.Length != record.DataLenght + 5)
                        throw new FormatException();
                    // Address and type stay as hex text taken straight from the line, characters 3
                    // to 6 and 7 to 8.
                    record.Address = line.Substring(3, 4);
                    record.type = line.Substring(7, 2);
                    record.Data = new byte[record.DataLenght];
                    // Data starts after the length, two address bytes and type, at byte index 4.
                    Array.Copy(bytes, 4, record.Data, 0, record.DataLenght);
                    record.Checksum = line.Substring(line.Length - 2);
                    record.IsCSchecked = (sum & 0xFF) == 0;
                    if (!record.IsCSchecked)
                        return string.Format("Checksum error in line {0} of {1}", i + 1, FileName);
                    Records.Add(record);
                }
                catch (FormatException)
                {
                    return string.Format("Line {0} of {1} is not an Intel HEX record", i + 1, FileName);
                }
            }
            return null;
        }

        /// <summary>
        /// Erase all, write each data record at its full address (after extended segment and
        /// linear address records), verify each, then run from address 1 (reset).
        /// </summary>
        internal static List<byte[]> BuildPackets(List<ihex> Records)
        {
            List<byte[]> writes = new List<byte[]>();
            List<byte[]> verifies = new List<byte[]>();
            // Offset added to every data record's 16-bit address; it is 0 until an extended
            // address record appears and then holds until the next one.
            uint baseAddress = 0;
            foreach (ihex record in Records)
            {
                switch (record.type)
                {
                    case "00":
                        // Example: after a 04 record with data 00 01, a data record at 2000 goes
                        // to 0x10000 + 0x2000 = 0x12000.
                        uint address = baseAddress + Convert.ToUInt32(record.Address, 16);
                        writes.Add(LoaderPacket('W', address, record.Data));
                        verifies.Add(LoaderPacket('V', address, record.Data));
                        break;
                    case "02":
                        // Extended segment address: the 16-bit segment times 16, e.g. data 12 00
                        // gives 0x12000.
                        baseAddress = (uint)((record.Data[0] << 8 | record.Data[1]) << 4);
                        break;
                    case "04":
                        // Extended linear address: the upper 16 bits of the address, e.g. data 00
                        // 01 gives 0x10000; other record types, end of file included, are passed
                        // over.
                        baseAddress = (uint)((record.Data[0] << 8 | record.Data[1]) << 16);
                        break;
                }
            }
            List<byte[]> packets = new List<byte[]>();
            // One erase comes first, and every write is sent before the first verify.
            packets.Add(LoaderPacket('E', 0, new byte[] { 0 }));
            packets.AddRange(writes);
            packets.AddRange(verifies);
            // Run with no data; the packet is 07 0E 05 52 00 00 00 01 A8.
            packets.Add(LoaderPacket('R', 1, new byte[0]));
            return packets;
        }

        internal static byte[] LoaderPacket(char Cmd, uint Address, byte[] Data)
        {
            // Nine bytes surround the data: 07, 0E, N, C, four address bytes and CS.
            byte[] packet = new byte[Data.Length + 9];
            packet[0] = 0x07;
            packet[1] = 0x0E;
            packet[2] = (byte)(5 + Data.Length);
            packet[3] = (byte)Cmd;
            for (int i = 0; i < 4; i++)
                packet[4 + i] = (byte)(Address >> (24 - 8 * i));
            Data.CopyTo(packet, 8);
            int sum = 0;
            // The sum starts at N and stops before the checksum slot, leaving out the 07 0E
            // header.
            for (int i = 2; i < packet.Length - 1; i++)
                sum += packet[i];
            // Casting the negated sum to byte keeps its low 8 bits, the two's complement, so N
            // through CS add up to 0 modulo 256.
            packet[packet.Length - 1] = (byte)(-sum);
            return packet;
        }
    }
}
