/*
 * Bridges a serial port to an external analyser process. It opens the port and starts
 * wireshark.exe with a randomly named output pipe as its capture interface. Once the process
 * connects, it writes a pcap global header and turns incoming serial bytes into pcap records. Each
 * DataReceived event feeds bytes through a state machine whose fields (state, byte_ctr, len,
 * uartpkt_timestamp) persist between events, so a frame split across reads resumes where it
 * stopped. A frame starts either with a bare length byte or with a 0xA5-led header carrying a
 * timestamp and a two-byte length. When the process exits, close releases the pipe, the process
 * object and the port.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO.Ports;
using System.IO.Pipes;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
namespace ValnoLio.Classes
{
    class wsbridge
    {
        /// <summary>
        /// Parser states for one serial frame; START_CAPTURE begins every frame and zeroes len and
        /// byte_ctr, so the later states can count from zero.
        /// </summary>
        enum FSM
        {
            START_CAPTURE,
            IGNORE_SERIAL_FRAME_HDR,
            IGNORE_4B_ZEROS,
            GET_LENGTH,
            GET_LENGTH_RF101,
            IGNORE_10B_GARBAGE,
            GET_PAYLOAD,
            IGNORE_LAST_FOUR_BYTES,
        }

        /// <summary>
        /// Only SNIFFING lets SerialDataReceived consume bytes; in CONFIGURE the handler returns
        /// without reading anything.
        /// </summary>
        enum PROGRAM_STATE
        {
            CONFIGURE,
            SNIFFING
        }

        /// <summary>
        /// Buffer of BUFSIZE bytes, the same ring size that calc_bytes_in_buf wraps at.
        /// </summary>
        byte[] b = new byte[BUFSIZE];
        private const uint BUFSIZE = 1024;
        //pipe stuff
        NamedPipeServerStream wspipe;


        BinaryWriter ws;
        SerialPort p;
        uint wr_idx, rd_idx;
        const int PACKET_FCS = 2;
        const int PACKET_LEN = 1;
        bool file_write = false;

        const bool DEBUG_PRINT = true;
        /// <summary>
        /// Seeded from the clock ticks truncated to int; feeds _RandomString for the pipe name.
        /// </summary>
        System.Random _myRandom = new Random((int)DateTime.Now.Ticks);
        /// <summary>
        /// Host clock at capture start; records without a device timestamp are stamped relative to
        /// it.
        /// </summary>
        long start_time_in_ticks;
        /// <summary>
        /// Counts bytes within the current parser state and is zeroed on each state change; it
        /// survives between DataReceived events.
        /// </summary>
        ushort byte_ctr;
        string port;

        /* EPOCH in Unix Timestamp */

        TimeSpan unixTimeInit = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        /// <summary>
        /// Multiplier that write_frame applies both to the device timestamp and to per-byte air
        /// time before converting to ticks.
        /// </summary>
        uint SymbolTime = 10; /* OQPSK 62.5ksymbols/sec */

        System.ComponentModel.BackgroundWorker _BGWorker;
        Process myProcess = null;
        /// <summary>
        /// Frame length, taken from a bare length byte or assembled low byte then high byte in
        /// GET_LENGTH.
        /// </summary>
        ushort len;
        bool isFirstPacketAfterRecapture = false;
        FSM state = FSM.START_CAPTURE;
        PROGRAM_STATE PS = PROGRAM_STATE.SNIFFING;
        /// <summary>
        /// Four header bytes assembled little-endian; a value of zero makes write_frame fall back
        /// to the host clock.
        /// </summary>
        uint uartpkt_timestamp;
        DebugPacketLoss packetDebugging = new DebugPacketLoss();
        /// <summary>
        /// Runs start on a background worker so the blocking pipe wait stays off the caller's
        /// thread; Portname is stored in port for start to open, and any exception here is
        /// swallowed.
        /// </summary>
        public void LaunchWireshark(string Portname)
        {
            try
            {
                _BGWorker = null;
                _BGWorker = new System.ComponentModel.BackgroundWorker();
                port = Portname;
                // A worker created just above is not busy, so the else branch enables cancellation
                // and wires DoWork before RunWorkerAsync.
                if (_BGWorker.IsBusy)
                {
                    _BGWorker.CancelAsync();
                }
                else
                {
                    _BGWorker.WorkerSupportsCancellation = true;
                    _BGWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(_BGWorker_DoWork);
                }
                _BGWorker.RunWorkerAsync();
            }
            catch
            {
            }
        }
        /// <summary>
        /// Honours a cancellation requested before the work began; otherwise the whole capture
        /// setup runs on the worker thread.
        /// </summary>
        private void _BGWorker_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
        {
            if (_BGWorker.CancellationPending)
            {
                e.Cancel = true;
                return;
            }
            start();
        }
        /// <summary>
        /// Needs port set first. Validates the configured path, opens the serial port and launches
        /// the analyser on a new pipe. Only after the analyser connects does it create the writer,
        /// hook DataReceived, reset the parser and write the global header.
        /// </summary>
        public void start()
        {
            string filename = System.Configuration.ConfigurationManager.AppSettings["WireSharkInstallationPath"].ToString();
            if (Validatefile(filename))
            {
                try
                {
                    // The nodes' UART settings, 460800 baud 8N1; must match the sniffer's UART.
                    p = new SerialPort(port, TalbeRel.Globals.UARTBAUDRATE, Parity.None, 8, StopBits.One);
                    p.Open();
                }
                catch (Exception)
                {
                    // The port that failed to open is closed, the user is told, and the capture
                    // does not start.
                    p.Close();
                    MessageBox.Show("Could not open " + port + " for the capture.");
                    return;
                }
                // Ten random capital letters name the pipe, giving a fresh pipe path on each
                // launch.
                string pipeName = _RandomString(10);
                wspipe = new NamedPipeServerStream(pipeName, PipeDirection.Out);
                myProcess = new Process();
                try
                {

                    // Fresh counters for this capture.
                    packetDebugging = new DebugPacketLoss();
                    myProcess.StartInfo.FileName = filename;
                  
                    myProcess.StartInfo.CreateNoWindow = true;
                    // Needed for Exited to fire, which is what tears the capture down when the
                    // analyser closes.
                    myProcess.EnableRaisingEvents = true;
                   
                    // The analyser is given the pipe path \\.\pipe\<name> as its capture
                    // interface.
                    myProcess.StartInfo.Arguments = string.Format(@"-i \\.\pipe\{0} -k", pipeName);
                    myProcess.Exited += new EventHandler(myProcess_Exited);
                    myProcess.Start();
                    // Blocks the worker thread until the analyser opens the pipe; nothing is
                    // written before that.
                    wspipe.WaitForConnection();
                    ws = new BinaryWriter(wspipe);
                    p.DataReceived += new SerialDataReceivedEventHandler(SerialDataReceived);
		            // Starting in START_CAPTURE discards any frame left half-parsed by an earlier
		            // run.
		            state = FSM.START_CAPTURE;
		            start_time_in_ticks = DateTime.Now.Ticks;
                    write_global_hdr();

                }
                catch (Exception)
                {
                    // Setup failed after the pipe was created, so the port is closed and the pipe
                    // released before reporting.
                    p.Close();
                    _disposePipe();
                    MessageBox.Show("Could not launch Wireshark, please verfy if WireShark Installation folder path is updated correctly in " + Directory.GetCurrentDirectory() + "\\SYSANO-UI-Tool.exe.config file.");
                }
            }
            else
            {
                MessageBox.Show("WireShark Installation folder path is not updated correctly in " + Directory.GetCurrentDirectory() + "\\SYSANO-UI-Tool.exe.config file.");
            }
        }
        /// <summary>
        /// Accepts only a file named wireshark.exe in any letter case, but its extension must be
        /// exactly lower-case .exe: Wireshark.exe passes, WIRESHARK.EXE fails. A path that cannot
        /// be parsed returns false.
        /// </summary>
        bool Validatefile(string filename)
        {
            try
            {
                string ext = System.IO.Path.GetExtension(filename);
                string WireSharkName = System.IO.Path.GetFileName(filename);
                if (ext == ".exe" && WireSharkName.ToLower() == "wireshark.exe")
                    return true;
                else
                    return false;
            }
            catch
            {
                return false;
            }
        }
        private string _RandomString(int size)
        {
            StringBuilder builder = new StringBuilder();
            char ch;
            for (int i = 0; i < size; i++)
            {
                // 26 * r + 65 with r in [0,1) floors to 65..90, the codes of A to Z; for example r
                // = 0.5 gives 78, which is 'N'.
                ch = Convert.ToChar(Convert.ToInt32(Math.Floor(26 * _myRandom.NextDouble() + 65)));
                builder.Append(ch);
            }
            return builder.ToString();

        }
        /// <summary>
        /// Raised when the analyser exits because EnableRaisingEvents is set, and it ends the whole
        /// capture.
        /// </summary>
        void myProcess_Exited(object sender, EventArgs e)
        {
            close();
        }
        /// <summary>
        /// Drains every available byte per event and stops as soon as PS leaves SNIFFING, or when
        /// the port was closed under it (the analyser exited).
        /// </summary>
        void SerialDataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            if (PS == PROGRAM_STATE.SNIFFING)
            {
                try
                {
                while (p.BytesToRead != 0 && PS == PROGRAM_STATE.SNIFFING)
                {
                    // Each byte advances the frame parser by exactly one step.
                    byte ch = (byte)p.ReadByte();

                    switch (state)
                    {
                        // Any byte other than 0xA5 is taken as a bare length: 0x05 writes a record
                        // header for 5 bytes, and the next 5 bytes become payload; 0x00 writes an
                        // empty record and stays here.
                        case FSM.START_CAPTURE:
                            /* idle transition variables */
                            len = 0;
                            byte_ctr = 0;
                            // Counts every byte examined in this state, not frames.
                            packetDebugging.START_CAPTUREs++;
                            if (ch != 0xA5)
                            {
                                /* for the non-A5 case */
                                len = ch;
                                byte_ctr++;
                                write_frame(len);
                                byte_ctr = 0;
			                    state = len == 0 ? FSM.START_CAPTURE : FSM.GET_PAYLOAD;

                            }
                            else
                            {
				                state = FSM.IGNORE_SERIAL_FRAME_HDR;
                            }
                            break;
                        // Checks the six bytes after 0xA5: bytes 1 and 2 must be 0x01, byte 3 must
                        // be 0xAA, bytes 4 and 5 may be anything, and byte 6 ends the header. A
                        // mismatching byte is consumed, not re-examined, before returning to
                        // START_CAPTURE.
                        case FSM.IGNORE_SERIAL_FRAME_HDR:
                            byte_ctr = (byte)(byte_ctr + 1);
                            if (byte_ctr == 6)
                            {
                                packetDebugging.IGNORE_SERIAL_FRAME_HDRs++;
                                byte_ctr = 0;
                                // Cleared so the four timestamp bytes can be ORed in.
                                uartpkt_timestamp = 0;
                                state = FSM.IGNORE_4B_ZEROS;
                            }
                            else if (byte_ctr <= 2)
                            {

                                /* after the first A5 we receive 01 bytes
                                 * in the UART stream */
                                if (ch != 0x01)
                                    state = FSM.START_CAPTURE;
                            }
                            else if (byte_ctr == 3 && ch != 0xAA)
                            {
                                state = FSM.START_CAPTURE;
                            }
                            
                            break;
			            case FSM.IGNORE_4B_ZEROS:
                            // Little-endian: byte k is shifted left by 8*k, so 10 27 00 00 gives
                            // 0x2710 = 10000.
                            uartpkt_timestamp |= (uint)(ch << (byte_ctr * 8));
				            byte_ctr = (byte)(byte_ctr +1);
				            if (byte_ctr == 4)
				            {
                                packetDebugging.IGNORE_4B_ZEROS++;
					            /* now we are ready to receive Length */
					            byte_ctr = 0;
					            state = FSM.GET_LENGTH;
				            }
				            break;
			            // The low byte comes first, then the high byte: 0x2A then 0x01 gives len
			            // 0x012A = 298.
			            case FSM.GET_LENGTH:
				            byte_ctr = (byte)(byte_ctr+1);
				            if (byte_ctr == 2)
				            {
                                packetDebugging.GET_LENGTH++;
					            len = (ushort)((ch << 8) | len);
                                // The record header goes out as soon as the length is known, ahead
                                // of the ten skipped bytes and the payload.
                                write_frame(len);
					            byte_ctr = 0;
					            state = FSM.IGNORE_10B_GARBAGE;
				            }
				            else
				            {
					            len = ch;

				            }
                            break;
                        // Reads the same two-byte length as GET_LENGTH but moves straight to the
                        // payload without the ten-byte gap.
                        case FSM.GET_LENGTH_RF101:
                            byte_ctr = (byte)(byte_ctr + 1);
                            if (byte_ctr == 2)
                            {
                                packetDebugging.GET_LENGTH++;
                                len = (ushort)((ch << 8) | len);
                                write_frame(len);
                                byte_ctr = 0;
                                state = len == 0 ? FSM.START_CAPTURE : FSM.GET_PAYLOAD;
                            }
                            else
                            {
                                len = ch;

                            }
                            break;
			            // Discards the ten bytes that sit between the length and the payload.
			            case FSM.IGNORE_10B_GARBAGE:
				            byte_ctr = (byte)(byte_ctr+1);
				            if (byte_ctr == 10)
				            {
                                packetDebugging.IGNORE_10B_GARBAGE++;
					            byte_ctr = 0;
                                // A frame of length zero has no payload to copy.
                                state = len == 0 ? FSM.START_CAPTURE : FSM.GET_PAYLOAD;
				            }
				            break;
			            // Copies len bytes to the pipe; byte_ctr was zeroed on entry, so with len
			            // 3 the third byte ends the frame.
			            case FSM.GET_PAYLOAD:
				            this.writeByte(ch);
                            byte_ctr = (ushort)(byte_ctr + 1);
				            if (byte_ctr >= len)
				            {
                                // Zero-length frames never reach this state, so they are not
                                // counted here.
                                packetDebugging.packetSentToWireshark++;
					            state = FSM.START_CAPTURE;
				            }
				            break;
		            }

                }
                }
                catch (InvalidOperationException)
                {
                }
            }
        
        }

        /// <summary>
        /// Writes one payload byte only while the pipe is connected and isFirstPacketAfterRecapture
        /// is false; write errors are ignored, so bytes are lost without notice if the reader is
        /// gone.
        /// </summary>
        public void writeByte(byte data)
        {
            if (wspipe != null && wspipe.IsConnected && !isFirstPacketAfterRecapture)
            {
                try
                {
                    ws.Write(data);
                }
                catch
                {
                }
            }
        }
        /// <summary>
        /// Bytes pending in a ring of BUFSIZE between rd_idx and wr_idx: with rd 1000 and wr 24 the
        /// count wraps to 1024 - 976 = 48, and equal indices give 0.
        /// </summary>
        uint calc_bytes_in_buf()
        {
            if (rd_idx > wr_idx)
            {
                return (BUFSIZE - (rd_idx - wr_idx));
            }
            else
            {
                return (wr_idx - rd_idx);
            }
        }

        /// <summary>
        /// Writes the 24-byte pcap file header (4+2+2+4+4+4+4). BinaryWriter emits little-endian,
        /// and a reader detects that order from how the magic number appears. These must be the
        /// first bytes on the pipe.
        /// </summary>
        void write_global_hdr()
        {
            uint magic_number = 0xa1b2c3d4;   /* pcap magic number */
            short version_major = 2;          /* pcap major version number */
            short version_minor = 4;          /* pcap minor version number */
            int   thiszone = 0;               /* GMT to local correction */
            uint  sigfigs = 0;                /* accuracy of timestamps */
            // 0xFFFF = 65535 bytes, the largest record length this header declares.
            uint  snaplen = 0xFFFF;       /* max length of captured packets */
	        uint network = 195;              /* data link type */


           
        
                try
                {
                    ws.Write(magic_number);
                    ws.Write(version_major);
                    ws.Write(version_minor);
                    ws.Write(thiszone);
                    ws.Write(sigfigs);
                    ws.Write(snaplen);
                    ws.Write(network);
                }
                catch
                {
                }
        
	    /* byte swapping not needed 'cause we're creating a new file */
        }

        /// <summary>
        /// Writes a 16-byte record header in the same layout as write_frame, but on failure it
        /// reports a closed pipe and tears down the whole capture through close.
        /// </summary>
        void write_frm_hdr(long sec, long usec, uint incl_len, uint orig_len)
        {
            try
            {
                ws.Write((uint)sec);
                ws.Write((uint)usec);
                ws.Write(incl_len);
                ws.Write(orig_len);
            }
            catch
            {
                System.Console.WriteLine("Pipe has been closed.");
                close();
            }
        }

        /// <summary>
        /// Writes the 16-byte record header for a frame of frame_len payload bytes. The timestamp
        /// comes from the host clock, or from the device value when one was read.
        /// </summary>
        public void write_frame(ushort frame_len)
        {
        uint incl_len, orig_len;
        long sec, usec, current_time_in_ticks;
        // Zero means no device timestamp, so the time is host ticks since start: 25,000,000 ticks
        // gives sec 2, a remainder of 5,000,000, and usec 500,000.
        if (uartpkt_timestamp ==0)
            {
               
                current_time_in_ticks = DateTime.Now.Ticks;
                current_time_in_ticks -= start_time_in_ticks;

                sec = current_time_in_ticks / 10000000;
                current_time_in_ticks -= (sec * 10000000);
                usec = current_time_in_ticks / 10;
            }
            else
            {
                TimeSpan uartpkt_timestamp_epoch;
                // The device count times SymbolTime is treated as microseconds, hence the
                // multiplication by 10 into 100 ns ticks below.
                long uartpkt_timestamp_in_ticks = (long)uartpkt_timestamp * (long)SymbolTime;

                // Adds the air time of the frame plus four bytes at 8*SymbolTime each: frame_len
                // 20 adds 24*80 = 1920.
                uartpkt_timestamp_in_ticks += (frame_len + 2 + 2) * (8 * SymbolTime); /* Unix time of the end of the packet */
                uartpkt_timestamp_epoch = new TimeSpan(uartpkt_timestamp_in_ticks*10);
                // unixTimeInit, taken when the object was created, anchors the device count to the
                // Unix epoch.
                uartpkt_timestamp_epoch += unixTimeInit; /* Adding to Epoch time */
                sec = (long)uartpkt_timestamp_epoch.TotalSeconds;
		        
                usec = ((uartpkt_timestamp_epoch.Ticks / 10) - (sec * 10000000) / 10);

            }
        /* length of data as transferred over the USB/UART serial port */
        incl_len = frame_len ;

        /* original length of payload: IEEE802.15.4 PHY payload size */
        orig_len = frame_len + 2u;
        
            // The header is written only while the pipe is connected; success clears
            // isFirstPacketAfterRecapture, so writeByte may then send the payload.
            if (wspipe != null && wspipe.IsConnected )
            {
                try
                {
                    ws.Write((uint)sec);
                    ws.Write((uint)usec);
                    ws.Write(incl_len);
                    ws.Write(orig_len);
                    isFirstPacketAfterRecapture =  false;
                }
                catch
                {
                }
            }
        
        }


        /// <summary>
        /// Tears down in order: pipe and process object, then worker cancellation, then the serial
        /// port. Errors are swallowed, so it can run from the Exited handler and from
        /// write_frm_hdr.
        /// </summary>
        void close()
        {
            try
            {
               
                closePipe();
                _BGWorker.CancelAsync();
                if (p != null && p.IsOpen == true)
                {
                    p.Close();
                }
                
            }
            catch 
            {
               
            }
        }

        /// <summary>
        /// Releases the pipe and detaches from the process object without ending the process.
        /// Returns true unless detaching threw, in which case all three references are dropped.
        /// </summary>
        bool closePipe()
        {
            bool IsClosed = false;
            _disposePipe();
             try
             {
                 if (myProcess != null)
                 {
                     myProcess.Exited -= new EventHandler(myProcess_Exited);
                     myProcess.Dispose();
                     myProcess = null;
                 }
                 IsClosed = true;
             }
             catch (Exception)
             {
                 ws = null;
                 wspipe = null;
                 myProcess = null;
             }
             return IsClosed;
        }
        /// <summary>
        /// Disconnects and disposes the pipe, then the writer built on it; any exception drops both
        /// references so later calls skip them.
        /// </summary>
        void _disposePipe()
        {
            try
            {
                if (wspipe != null)
                {
                    if (wspipe.IsConnected)
                    {
                        wspipe.Disconnect();
                    }
                    wspipe.Close();
                    wspipe.Dispose();
                    wspipe = null;
                    ws.Close();
                    ws.Dispose();
                    ws = null;
                }
            }
            catch
            {
                ws = null;
                wspipe = null;
            }
        }
    }
    /// <summary>
    /// Capture statistics: per-stage counters bumped by the frame parser, plus lists that ToString
    /// reports.
    /// </summary>
    class DebugPacketLoss
    {
        public bool gotACk = false;
        public bool gotCommand = false;
        public byte lastackSeqNum;
        public byte lastCommand;
        public byte packetType;
        public List<int> ackLost = new List<int>();
        public List<int> commandLost = new List<int>();
        public List<int> suspiciousPacket = new List<int>();

        public int packetSentToWireshark;
        /// <summary>
        /// Counts bytes seen in START_CAPTURE, so it exceeds the number of frames.
        /// </summary>
        public int START_CAPTUREs;
        public int IGNORE_SERIAL_FRAME_HDRs;
        public int IGNORE_4B_ZEROS;
        public int GET_LENGTH;
        public int IGNORE_10B_GARBAGE;


        /// <summary>
        /// Lists each collection as " n -" entries, so ackLost {3, 7} gives "Ack Lost: 3 - 7 -",
        /// then adds one line per counter.
        /// </summary>
        public override string ToString()
        {
          
            string errorData = "Ack Lost:";
            for (int i = 0; i < ackLost.Count; i++)
            {
                errorData += string.Format(" {0} -", ackLost[i]);
            }

            errorData += "\n\nCommand Lost:";
            for (int i = 0; i < commandLost.Count; i++)
            {
                errorData += string.Format(" {0} -", commandLost[i]);
            }
            errorData += "\n\nSuspicious Packets:";
            for (int i = 0; i < suspiciousPacket.Count; i++)
            {
                errorData += string.Format(" {0} -", suspiciousPacket[i]);

            }
            errorData += string.Format("\n\nPacket Sent to wireshark: {0}.\r\n", packetSentToWireshark);
            errorData += string.Format("Received ({0}) START_CAPTUREs.\r\n", START_CAPTUREs);
            errorData += string.Format("Received ({0}) IGNORE_SERIAL_FRAME_HDRs.\r\n", IGNORE_SERIAL_FRAME_HDRs);
            errorData += string.Format("Received ({0}) IGNORE_4B_ZEROS.\r\n", IGNORE_4B_ZEROS);
            errorData += string.Format("Received ({0}) GET_LENGTH.\r\n", GET_LENGTH);
            errorData += string.Format("Received ({0}) IGNORE_10B_GARBAGE.\r\n", IGNORE_10B_GARBAGE);
            
            return errorData;
        }
    }
}
