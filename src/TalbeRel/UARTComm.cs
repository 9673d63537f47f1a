using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Threading;

namespace TalbeRel
{
    /// <summary>
    /// The serial link to the nodes. A frame is 'J' 'C', a length byte, a command byte, the
    /// payload and the two CRC bytes of CRCCheck.CRCCheckOrAdd; the length byte counts the whole
    /// frame, CRC included, so GetRxPacketLen reaches past the payload's end. A reply carries the
    /// command that was sent. Discovery opens each port, sends UART_SUBCMD_CHECKDEVICE without a
    /// payload and takes the first payload byte of the answer as the device-function word (function
    /// in the low 4 bits, channel in the high 4 bits, as in the 0x4C reply). Frames are received on
    /// a thread of this class, since Mono never raises SerialPort.DataReceived.
    /// </summary>
    public class UARTComm
    {
        public delegate void Pack();
        public delegate void Disc();
        public delegate void ComErr(UARTErrors UARTErr);

        public event Pack PackRxEvent;
        public event Disc DiscProcFinished;
        public event ComErr ComErrRoot;

        public enum UARTErrors
        {
            NONE = 0,
            UART_NO_ERR = 0,
            UART_CRC_ERR,
            UART_PORT_ERR,
            UART_WRITE_ERR
        }

        private const int RX_POLL_MS = 50;

        private readonly List<string> mDevicePorts = new List<string>();
        private readonly List<int> mDeviceFunctions = new List<int>();
        private byte[] mRxFrame = new byte[Globals.UART_HEADER_LEN + Globals.UART_CRC_LEN];
        private Thread mRxThread;

        /// <summary>
        /// The port of the device opened by InitPort, or null before the first InitPort.
        /// </summary>
        public SerialPort comPort;

        public int NoOfDevices
        {
            get { return mDevicePorts.Count; }
        }

        public int GetTotalPorts
        {
            get { return mDevicePorts.Count; }
        }

        public int GetDeviceFunction(int DeviceNo)
        {
            return mDeviceFunctions[DeviceNo];
        }

        public bool checkPortValid(int DeviceNo)
        {
            return DeviceNo >= 0 && DeviceNo < mDevicePorts.Count;
        }

        /// <summary>
        /// Asks every serial port what is connected, waiting ReplyWait_ms for each of the
        /// CONNATTEMPTS answers; a port that can't be opened or doesn't answer is passed over.
        /// DiscProcFinished is raised before returning, also when nothing was found.
        /// </summary>
        public void DiscoverDevices(int ReplyWait_ms)
        {
            ClosePort();
            mDevicePorts.Clear();
            mDeviceFunctions.Clear();
            string[] names = SerialPort.GetPortNames();
            Array.Sort(names, StringComparer.Ordinal);
            foreach (string name in names)
            {
                try
                {
                    using (SerialPort port = OpenPort(name))
                    {
                        Thread.Sleep(Globals.UART_DISC_TIMEOUT_MS);
                        port.DiscardInBuffer();
                        FrameReader reader = new FrameReader();
                        for (int attempt = 0; attempt < Globals.CONNATTEMPTS; attempt++)
                        {
                            port.Write(MakeFrame((byte)Globals.STANDARDCMDS.UART_SUBCMD_CHECKDEVICE, null, 0), 0, Globals.UART_HEADER_LEN + Globals.UART_CRC_LEN);
                            byte[] answer = WaitForCheckDevice(port, reader, ReplyWait_ms);
                            if (answer != null)
                            {
                                mDevicePorts.Add(name);
                                mDeviceFunctions.Add(answer[Globals.UART_PAYLOAD_START]);
                                break;
                            }
                        }
                    }
                }
                catch
                {
                }
            }
            if (DiscProcFinished != null)
                DiscProcFinished();
        }

        private static byte[] WaitForCheckDevice(SerialPort Port, FrameReader Reader, int Wait_ms)
        {
            byte[] buf = new byte[256];
            DateTime deadline = DateTime.Now.AddMilliseconds(Wait_ms);
            while (DateTime.Now < deadline)
            {
                Port.ReadTimeout = Math.Max(1, (int)(deadline - DateTime.Now).TotalMilliseconds);
                try
                {
                    Reader.Add(buf, Port.Read(buf, 0, buf.Length));
                }
                catch (TimeoutException)
                {
                    return null;
                }
                bool badCrc;
                byte[] frame;
                while ((frame = Reader.Take(out badCrc)) != null || badCrc)
                {
                    if (frame != null && frame[Globals.UARTCMDPOS] == (byte)Globals.STANDARDCMDS.UART_SUBCMD_CHECKDEVICE
                        && frame.Length > Globals.UART_HEADER_LEN + Globals.UART_CRC_LEN)
                        return frame;
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the port of a found device at UARTBAUDRATE 8N1, closing the one before, and starts
        /// receiving on it; a device whose port fails to open is no longer listed.
        /// </summary>
        public void InitPort(int DeviceNo)
        {
            ClosePort();
            if (!checkPortValid(DeviceNo))
                return;
            try
            {
                comPort = new SerialPort(mDevicePorts[DeviceNo], Globals.UARTBAUDRATE, Parity.None, 8, StopBits.One);
                comPort.ReadTimeout = RX_POLL_MS;
                comPort.Open();
                comPort.DiscardInBuffer();
                mRxThread = new Thread(ReceiveLoop);
                mRxThread.IsBackground = true;
                mRxThread.Start(comPort);
            }
            catch
            {
                // A device whose port no longer opens is dropped from the found devices before the
                // error is raised, so that a view reloading its list on the error can't pick it again.
                mDevicePorts.RemoveAt(DeviceNo);
                mDeviceFunctions.RemoveAt(DeviceNo);
                RaiseError(UARTErrors.UART_PORT_ERR);
            }
        }

        /// <summary>
        /// Stops the receive thread before the port is closed, so that it reads nothing meant for
        /// the next port. The wait is short because the thread may be waiting for the very thread
        /// that calls this (a handler Invokes onto the UI thread); it stops when that returns.
        /// </summary>
        private void ClosePort()
        {
            SerialPort port = comPort;
            Thread thread = mRxThread;
            comPort = null;
            mRxThread = null;
            if (thread != null && thread != Thread.CurrentThread)
                thread.Join(RX_POLL_MS * 4);
            if (port != null && port.IsOpen)
                port.Close();
        }

        private static SerialPort OpenPort(string Name)
        {
            SerialPort port = new SerialPort(Name, Globals.UARTBAUDRATE, Parity.None, 8, StopBits.One);
            port.Open();
            return port;
        }

        private void ReceiveLoop(object State)
        {
            SerialPort port = (SerialPort)State;
            FrameReader reader = new FrameReader();
            byte[] buf = new byte[256];
            while (ReferenceEquals(comPort, port))
            {
                try
                {
                    reader.Add(buf, port.Read(buf, 0, buf.Length));
                }
                catch (TimeoutException)
                {
                    continue;
                }
                catch
                {
                    return;
                }
                bool badCrc;
                byte[] frame;
                while (ReferenceEquals(comPort, port) && ((frame = reader.Take(out badCrc)) != null || badCrc))
                {
                    if (frame == null)
                    {
                        RaiseError(UARTErrors.UART_CRC_ERR);
                        continue;
                    }
                    mRxFrame = frame;
                    try
                    {
                        if (PackRxEvent != null)
                            PackRxEvent();
                    }
                    catch
                    {
                    }
                }
            }
        }

        private void RaiseError(UARTErrors Err)
        {
            try
            {
                if (ComErrRoot != null)
                    ComErrRoot(Err);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Frames Len bytes of Buf (null when Len is 0) under the command and sends them.
        /// </summary>
        public void WriteData(byte Cmd, byte[] Buf, int Len)
        {
            byte[] frame = MakeFrame(Cmd, Buf, Len);
            try
            {
                comPort.Write(frame, 0, frame.Length);
            }
            catch
            {
                RaiseError(UARTErrors.UART_WRITE_ERR);
            }
        }

        private static byte[] MakeFrame(byte Cmd, byte[] Buf, int Len)
        {
            byte[] frame = new byte[Globals.UART_HEADER_LEN + Len + Globals.UART_CRC_LEN];
            frame[Globals.UARTSYNBYTE0POS] = Globals.SYNCBYTE0;
            frame[Globals.UARTSYNBYTE1POS] = Globals.SYNCBYTE1;
            frame[Globals.UARTLENPOS] = (byte)frame.Length;
            frame[Globals.UARTCMDPOS] = Cmd;
            if (Len > 0)
                Array.Copy(Buf, 0, frame, Globals.UART_PAYLOAD_START, Len);
            CRCCheck.CRCCheckOrAdd(1, frame, frame.Length);
            return frame;
        }

        // What the PackRxEvent handlers read: the frame just received.
        public byte GetMainCmd()
        {
            return mRxFrame[Globals.UARTCMDPOS];
        }

        public byte[] GetRxBuffer()
        {
            return mRxFrame;
        }

        /// <summary>
        /// The payload from offset 0, followed by zeros up to UARTMAXDATALEN.
        /// </summary>
        public byte[] GetRxPayloadBuffer()
        {
            byte[] payload = new byte[Globals.UARTMAXDATALEN];
            Array.Copy(mRxFrame, Globals.UART_PAYLOAD_START, payload, 0, mRxFrame.Length - Globals.UART_HEADER_LEN - Globals.UART_CRC_LEN);
            return payload;
        }

        public int GetRxPacketLen()
        {
            return mRxFrame[Globals.UARTLENPOS];
        }

        /// <summary>
        /// Collects received bytes into frames: bytes before a 'J' 'C' sync are dropped, and a
        /// frame whose CRC fails is dropped, its sync skipped so that the search goes on after it.
        /// </summary>
        private class FrameReader
        {
            private readonly List<byte> mBytes = new List<byte>();

            public void Add(byte[] Buf, int Count)
            {
                for (int i = 0; i < Count; i++)
                    mBytes.Add(Buf[i]);
            }

            /// <summary>
            /// The next good frame, or null with BadCrc set when a frame was dropped, or null when
            /// no whole frame is there yet.
            /// </summary>
            public byte[] Take(out bool BadCrc)
            {
                BadCrc = false;
                while (true)
                {
                    int sync = 0;
                    while (sync < mBytes.Count && !(mBytes[sync] == Globals.SYNCBYTE0
                           && (sync + 1 == mBytes.Count || mBytes[sync + 1] == Globals.SYNCBYTE1)))
                        sync++;
                    mBytes.RemoveRange(0, sync);
                    if (mBytes.Count <= Globals.UARTLENPOS)
                        return null;
                    int len = mBytes[Globals.UARTLENPOS];
                    if (len < Globals.UART_HEADER_LEN + Globals.UART_CRC_LEN)
                    {
                        mBytes.RemoveAt(0);
                        continue;
                    }
                    if (mBytes.Count < len)
                        return null;
                    byte[] frame = mBytes.GetRange(0, len).ToArray();
                    if (CRCCheck.CRCCheckOrAdd(0, frame, len) == 1)
                    {
                        mBytes.RemoveRange(0, len);
                        return frame;
                    }
                    mBytes.RemoveAt(0);
                    BadCrc = true;
                    return null;
                }
            }
        }
    }
}
