/*
 * Keeps one shared serial port behind a lazily created singleton and turns everything the device
 * sends into a static byte queue that callers poll. The DataReceived handler reads whatever bytes
 * are pending, sets the FirmwareUpdate acknowledgement flag when a command is outstanding, and
 * enqueues each byte under a lock. Callers open the port with OpenSerialPort or serialConnect
 * before writing, because writes to a closed port are dropped. GetAvailablePortList probes ports
 * by opening them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO.Ports;
using System.Windows.Forms;


namespace ValnoLio.FirmwareUpdate
{
    public sealed class SerialComm : IDisposable
    {

        private static readonly object lckByteQ = new object();
        private static readonly object lckstringQ = new object();
        private static SerialComm instance;
        public delegate void AsyncMethodCaller(byte[] ArrResposne);
        /// <summary>
        /// Stays null until the first byte arrives, which is why every reader checks for null
        /// before locking.
        /// </summary>
        private static Queue<byte> qReceivedBytes = null;


        #region DataRecievedQueue Functions
        /// <summary>
        /// Creates the queue on first use and returns the count after the enqueue, so the very
        /// first byte returns 1.
        /// </summary>
        public static int SetReceivedBytes(byte ReceivedByte)
        {
            lock (lckByteQ)
            {
                if (qReceivedBytes == null)
                {
                    qReceivedBytes =  new Queue<byte>();
                }
                qReceivedBytes.Enqueue(ReceivedByte);
                return qReceivedBytes.Count;
            }
        }

        /// <summary>
        /// With 16 or more bytes queued, the whole queue is drained into the result. With exactly
        /// one, that byte is returned. With 2 to 15, nothing is taken and null comes back, so those
        /// bytes stay queued until more arrive. An empty or missing queue also gives null, never an
        /// empty array.
        /// </summary>
        public static byte[] GetReceivedBytes()
        {
            byte[] bytesArray = null;
            List<byte> receivedBytes = new List<byte>();
            if (qReceivedBytes != null)
            {
                lock (lckByteQ)
                {
                    if (qReceivedBytes.Count > 15)
                    {
                        int count = qReceivedBytes.Count;
                        for (int i = 0; i < count; i++)
                            receivedBytes.Add(qReceivedBytes.Dequeue());
                    }
                    else if (qReceivedBytes.Count == 1)
                    {
                        receivedBytes.Add(qReceivedBytes.Dequeue());
                    }
                }
            }
            bytesArray = receivedBytes.ToArray();

            if (receivedBytes.Count > 0)
                return bytesArray;
            else
                return null;
        }

        /// <summary>
        /// Drops pending reply bytes so a later GetReceivedBytes sees only bytes that arrived after
        /// this call.
        /// </summary>
        public void ClearResponseQueue()
        {
            if (qReceivedBytes != null)
            {
                lock (lckByteQ)
                {
                    qReceivedBytes.Clear();
                }
            }
        }
        #endregion

        /// <summary>
        /// Created on first access. The private constructor means all callers share one port and
        /// one DataReceived subscription.
        /// </summary>
        public static SerialComm Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new SerialComm();
                }
                return instance;
            }
        }
        internal readonly SerialPort serialPort;

        private SerialComm()
        {
            serialPort = new SerialPort();
            // 0x00 bytes stay in the stream, since replies are binary data, and DataReceived is
            // raised as soon as any byte arrives, so a one-byte reply is not held back: DiscardNull
            // and ReceivedBytesThreshold keep their defaults, false and 1 (Mono throws when either
            // is set).
            serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(serialPort_DataReceived);
        }
       
        /// <summary>
        /// An already open port is drained and closed first, because SerialPort rejects a PortName
        /// change while open. Exceptions from Open reach the caller. The return value reports
        /// whether the port ended up open.
        /// </summary>
        public bool OpenSerialPort(string portName, int baudRate, Parity parity, int dataBits, StopBits stopBits)
        {
            try
            {
                if (serialPort != null)
                {
                    if (serialPort.IsOpen)
                    {
                        serialPort.ReadExisting();
                        serialPort.DiscardInBuffer();
                        serialPort.Close();
                    }

                    serialPort.PortName = portName;
                    serialPort.BaudRate = baudRate;
                    serialPort.Parity = parity;
                    serialPort.DataBits = dataBits;
                    serialPort.StopBits = stopBits;
                    serialPort.Open();

                }

            }
            catch
            {
                throw;
            }

            return serialPort.IsOpen;
        }

        /// <summary>
        /// Unread driver input is discarded, but bytes already moved into the queue are kept.
        /// </summary>
        public void CloseSerialPort()
        {
            if (serialPort != null)
            {
                if (serialPort.IsOpen)
                {
                    serialPort.DiscardInBuffer();
                    serialPort.Close();
                }
            }
        }

        /// <summary>
        /// A closed port drops the data without an exception.
        /// </summary>
        public void WriteToSerialPort(byte[] dataBytes)
        {
            if (serialPort.IsOpen)
            {
                serialPort.Write(dataBytes, 0, dataBytes.Length);
            }
            BitConverter.ToString(dataBytes);
        }

       
        public void SendCommand()
        {

        }


        /// <summary>
        /// SerialPort raises this on a worker thread. It reads the BytesToRead count at entry, so
        /// bytes arriving during the read wait for the next event. For example, 4 pending bytes
        /// give a 4-byte array that is queued whole.
        /// </summary>
        private void serialPort_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {
            int byteCount = 0;
            byteCount = serialPort.BytesToRead;
            byte[] ArrResposne = new byte[byteCount];
            serialPort.Read(ArrResposne, 0, byteCount);

            string MsgString = BitConverter.ToString(ArrResposne);
            if ((ArrResposne != null) && (ArrResposne.Count() > 0))
            {


                // While a command is outstanding, a reply whose first byte is 0x06 marks it
                // correct. The bytes are still queued either way.
                if (FirmwareUpdate.Iscommand)
                {
                    if ((ArrResposne[0] == 0x06))
                    {
                        FirmwareUpdate.IscommandCorrect = true;
                    }
                }
                setMsgArrayToByteQue(ArrResposne);
            }

        }

        /// <summary>
        /// Each byte takes the queue lock separately, so a reader can drain part of one reply.
        /// </summary>
        private void setMsgArrayToByteQue(byte[] ArrResposne)
        {
            foreach (byte ReceivedByte in ArrResposne)
            {

                SetReceivedBytes(ReceivedByte);
            }
        }
        #region public Functions
        /// <summary>
        /// Lists only ports that can actually be opened. Names that fail to open are skipped
        /// silently. A name repeated straight after a successful one is not probed again.
        /// </summary>
        public static string[] GetAvailablePortList()
        {
            List<string> lstPorts = new List<string>();
            string LastPort = string.Empty;
            foreach (string portName in System.IO.Ports.SerialPort.GetPortNames())
            {
                try
                {
                    if (!LastPort.Equals(portName))
                    {
                        using (SerialPort testPort = new SerialPort(portName))
                        {
                            if (testPort.IsOpen) testPort.Close();
                            testPort.Open();
                            if (testPort.IsOpen)
                            {
                                lstPorts.Add(portName);
                                LastPort = portName;
                                testPort.Close();
                            }

                        }
                    }
                }
                catch
                {
                }
            }
            // When nothing opens, "COM1" is returned so callers never receive an empty array.
            if (lstPorts.Count == 0)
            {
                lstPorts.Add("COM1");
            }
           
            return lstPorts.ToArray();
        }
        public void Dispose()
        {
            if (serialPort != null)
            {
                if (serialPort.IsOpen)
                {
                    serialPort.ReadExisting();
                    serialPort.DiscardInBuffer();
                    serialPort.Close();
                }
                serialPort.Dispose();
            }
        }

        /// <summary>
        /// Reopens the port at 8 data bits, no parity and one stop bit, using the configured port
        /// name and baud rate. Any failure, including a BAUDRATE that int.Parse rejects, returns
        /// false instead of throwing.
        /// </summary>
        public bool serialConnect()
        {
            bool _retVal = false;
            try
            {

                CloseSerialPort();
                _retVal = (Instance.OpenSerialPort(Constants.PRIMARY_PORT, int.Parse(Constants.BAUDRATE), System.IO.Ports.Parity.None, 8, StopBits.One));
               
            }
            catch
            {
            }
            return _retVal;
        }
        #endregion

    }
}
