/*
 * Main window logic for a monitor of a wireless sensor network attached over serial. It discovers
 * USB base-station devices, opens the selected port, and turns incoming packets into a stream log,
 * a per-node table, performance charts and up to four sensor charts. UARTComm raises packet,
 * discovery-done and error events on other threads; the handlers marshal onto the UI thread with
 * Invoke, where CommRxHandler and CommDescHandler update the controls. Outgoing commands are
 * tagged byte buffers built by FillOTABuffer or MakeOTACommand and written through SendDataToEP.
 * Shared state lives in mRunParmas, the WSNetwork node array, the Is6LP and IsFANMAC mode flags,
 * and the selected node index and address that tie the table, combo boxes and charts together.
 * Closing is split between FormClosing and ClosingTimer so incoming events are stopped before the
 * application exits.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Text;

using System.IO;
using System.Xml.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Resources;

namespace MonitorControl
{
public partial class MainFrm : Form
    {


        /// <summary>
        /// Sensor names in the order they were first plotted. A name's index plus one picks its
        /// chart and labels (ObjSensorChart1..4), so a sensor keeps the same chart until this list
        /// is cleared.
        /// </summary>
        private List<string> Sensorlist = new List<string>();
        /// <summary>
        /// Address of the node whose sensor data is plotted, in BitConverter.ToString form with
        /// dashes between bytes. CommRxHandler plots only packets whose address string equals it
        /// exactly.
        /// </summary>
        private string SelectedNodeAddrss = string.Empty;
        //Static datas
        private static bool USBAutoDetected = false;
        /// <summary>
        /// USBDetected and USBRemoved set the detected flag and this removed flag when the call
        /// came from automatic detection. LoadDevicesFoundLB then shows the matching balloon once
        /// and clears the flag.
        /// </summary>
        private static bool USBAutoRemoved = false;
        /// <summary>
        /// Set when a found port reports a function code from 10 to 15, and passed to the
        /// channel-activity graph setup and updates. It is static, so every instance of this form
        /// shares it.
        /// </summary>
        private static bool IsFANMAC = false;
        /// <summary>
        /// Capacity used for the device table's row count, the node network array and the bind
        /// list.
        /// </summary>
        private const UInt32 NO_OF_ANODEDEVICES = 1000;

        //Structs
        private struct RunParms
        {
            /// <summary>
            /// Copied from ComDevice.NoOfDevices when discovery ends. Zero makes the port-change
            /// handler ignore selection changes and makes CommDescHandler skip refilling the list.
            /// </summary>
            public int NoOfDevices;
            /// <summary>
            /// Written by the error event on a worker thread. BackgroundTimer_Tick reads it, logs
            /// it and resets it to UART_NO_ERR every 25 ms.
            /// </summary>
            public TalbeRel.UARTComm.UARTErrors UARTErr;
            public bool FromInitialised;
            /// <summary>
            /// Gate for AvailableDevicesCB_SelectedIndexChanged: a selection change opens a port
            /// only while this is true. Each discovery clears it; a mouse click on the list or
            /// automatic selection in LoadDevicesFoundLB sets it.
            /// </summary>
            public bool PortStatus;
            /// <summary>
            /// Close state. It stays at FRM_CLOSING_NONE until the first close request, then moves
            /// to WAITING_FOR_COMPLETE and then to COM_DONE. The receive and discovery handlers
            /// return at once while it is nonzero.
            /// </summary>
            public int FrmClosing;
            public int ConnAttempts;
            /// <summary>
            /// Last InfoSteps request passed to GetEPInfo.
            /// </summary>
            public InfoSteps HoldState;
            public string DeviceTypeDir;
            /// <summary>
            /// Index into the WSNetwork node array for the node chosen in the table or the
            /// performance combo; it is also that node's row in the device table. Menu actions
            /// compare it with GetNoOfNodes before using it.
            /// </summary>
            public UInt32 SelectedField;
            public bool InitFin;
            /// <summary>
            /// Per-message counter written into each outgoing command. Being UInt16, it wraps from
            /// 65535 to 0.
            /// </summary>
            public UInt16 MsgIndex;
        }
        /// <summary>
        /// Requests GetEPInfo can send to the base station. GETCONFIG goes out when a port opens,
        /// and its reply in CommRxHandler triggers AUTORPLY.
        /// </summary>
        private enum InfoSteps  //Device information status
        {
            IS_GETCONFIG,
            IS_MUTEBS,
            IS_AUTORPLY
        }
        /// <summary>
        /// Chooses the 6LP command and channel-table files, the stats and graph layout, and the
        /// port-selection rule. LoadDevicesFoundLB sets it from each found device's function code.
        /// </summary>
        private bool Is6LP = true;

        /// <summary>
        /// Parameterless delegates passed to Invoke so that worker-thread events run CommRxHandler
        /// and CommDescHandler on the UI thread.
        /// </summary>
        delegate void UpdateCommInfo();
        delegate void UpdateDescInfo();
        private UpdateCommInfo CommDelegate;
        private UpdateDescInfo CommDescDelegate;

        /// <summary>
        /// Host window given to the second constructor. It is static, so it holds the last value
        /// any instance stored. Discovery drives its EnableMenuOptions and header label.
        /// </summary>
        private static ValnoLio.WSNDemoMain objWSNDemoMain ;

        //Objectives
        private ValnoLio.FirmwareUpdate.FirmwareUpdate objFirmwareUpdate;
        /// <summary>
        /// Serial link to the base station. Its three events are hooked in the constructors and
        /// again by setCOMObject.
        /// </summary>
        public TalbeRel.UARTComm ComDevice;
        TalbeRel.DeviceList mBindList;
        TalbeRel.DeviceConfig mDeviceConfig;
        TalbeRel.OTACmd mCmdSet;

        //Simple flags
        bool blnFreezeStreamCB;

        //Network
        TalbeRel.ANodeNetwork WSNetwork;
        /// <summary>
        /// Held as a struct field, so writes such as mRunParmas.SelectedField = x change the stored
        /// value, and ref mRunParmas.SelectedField hands the real field to CheckAdrMatch.
        /// </summary>
        RunParms mRunParmas;

        /// <summary>
        /// Receive, error and discovery events each have their own lock object, so one kind of
        /// event never waits on another. Each lock is held across the Invoke call, which blocks the
        /// caller until the UI thread has run the handler.
        /// </summary>
        private readonly object objlockingCOMRx = new object();

        private readonly object objlockingCOMErr = new object();

        private readonly object objlockingCOMDisc = new object();

       
        /// <summary>
        /// Builds the form without a host window. Order matters here: InitializeComponent must run
        /// before any control is touched, the network object must exist before
        /// ClearNetworkDeviceInfo, and the row counts must be set before cells are cleared or
        /// filled.
        /// </summary>
        public MainFrm()
        {
            
            mRunParmas.InitFin = false;
            InitializeComponent();
            ComDevice = new TalbeRel.UARTComm();
            // The handlers are attached before any discovery starts, so no packet or completion
            // event is missed.
            ComDevice.PackRxEvent += new TalbeRel.UARTComm.Pack(ComDevice_Rxe);
            ComDevice.DiscProcFinished += new TalbeRel.UARTComm.Disc(ComDevice_DiscEvent);
            ComDevice.ComErrRoot += new TalbeRel.UARTComm.ComErr(ComDevice_ComErrRoot);
            CommDelegate = new UpdateCommInfo(CommRxHandler);
            CommDescDelegate = new UpdateDescInfo(CommDescHandler);
            mDeviceConfig = new TalbeRel.DeviceConfig();
            mBindList = new TalbeRel.DeviceList(NO_OF_ANODEDEVICES);
            mBindList.AdrSelected += new TalbeRel.DeviceList.BindAdrSelected(ChangeBindAdrStrTB);
            //
            //Init runparms
            mRunParmas.FromInitialised = true;
            mRunParmas.FrmClosing = (int)TalbeRel.Globals.FRMCLOSING.FRM_CLOSING_NONE;
            mRunParmas.ConnAttempts = 0;
            //Set up network object
            WSNetwork = new TalbeRel.ANodeNetwork(NO_OF_ANODEDEVICES);
            //Setup orbit sleep cycle combo box
            for (int i = 0; i <= TalbeRel.Globals.ANODE_MAX_NETWORK_ORBIT; i++)
            {
                // Fills entries 0 through ANODE_MAX_NETWORK_ORBIT, so an item's index equals its
                // orbit number. FillOTABuffer and SendCmdTS rely on that match.
                NWOrbitLB.Items.Add(string.Format("{0}", i));
            }
            NWOrbitLB.SelectedIndex = TalbeRel.Globals.ANODE_MAX_NETWORK_ORBIT;  //sleep is a bit short at 1  (no sleep)
            // MainTab_SelectedIndexChanged looks for this exact text when it replaces the
            // broadcast default with the first known node.
            DeviceAdrTB.Text = "FF:FF:FF:FF:FF:FF:FF:FF";  //set to broadcast
            //setup runparms 
            mRunParmas.PortStatus = false;
            ClearCommDispElements();
            //Set up device table
            DeviceDetailsDG.RowCount = (int)NO_OF_ANODEDEVICES;
            // BackgroundTimer polls for stored UART errors every 25 ms. Its Tick handler is wired
            // in the designer, and the timer is enabled only after the table has been cleared.
            BackgroundTimer.Interval = 25;
            ClearNetworkDeviceInfo();
            BackgroundTimer.Enabled = true;
            ProgVerTB.Text = "Version = " + TalbeRel.Globals.Version;
            mRunParmas.DeviceTypeDir = Application.StartupPath + "\\..\\resources\\BrariRaDevicetypes.xml";
            //Setup stream data richtext box
            StreamDataRTB.Font = new System.Drawing.Font("Courier New", 8);
            StreamDataRTB.BackColor = Color.White;
            //Configuration example commands
            ExampleCmdGV.RowCount = TalbeRel.Globals.MAX_NO_OTA_CMDS;
            // Ten fixed rows hold command parameters; LoadCmdParams and FindCmd fill them.
            CmdParamsDGV.RowCount = 10;
           
            try
            {
				
				// Any exception in this block only writes a status line. The Config tab loads a
				// command file again every time it is shown.
				string xmlfilename = AppDomain.CurrentDomain.BaseDirectory +"\\config\\OTA_CMDS_BRIVIVEX01.xml";
                // A missing BrariRa01 key makes ToString throw. That lands in the catch with the
                // not-found message, and mCmdSet stays unset.
                if (System.Configuration.ConfigurationManager.AppSettings["BrariRa01"].ToString().ToLower().Trim() == "true")
                {
                    xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_BRIVIVEX01.xml";
                }
                    
                else
                {
                    xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_BRIVIVEX02.xml";
                }
                    
                // Is6LP starts true, so the constructor always loads the 6LP file. The BrariRa
                // choice only matters after LoadDevicesFoundLB clears Is6LP and the Config page
                // reloads.
                if(Is6LP)
                    xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_6LP.xml";
                
                  
                // The file is read once and parsed twice: OTACmd keeps the command set, and
                // LoadCmdParams fills the example-command grid.
                string xmlinput = File.ReadAllText(xmlfilename);
                mCmdSet = new TalbeRel.OTACmd(xmlinput);
                mCmdSet.LoadCmdParams(xmlinput, ExampleCmdGV);
            }
            catch  
            {
                StatusTB.AppendText("OTA_CMDS.xml not found or corrupted\r\n");
            }
            //Graph initialisation
            TalbeRel.ANodeGraphs.ConfigRSSITxGraph(ObjRSSITxChart);
            TalbeRel.ANodeGraphs.ConfigNodeExchangeTimes(ANode_TimesGraph);
            TalbeRel.ANodeGraphs.ConfigActiveGraph(ANode_ActiveGraph);
            // Reads the static IsFANMAC, which is still false at construction unless an earlier
            // instance set it.
            TalbeRel.ANodeGraphs.ConfigNodeChanActivityGraph(ChanActivityChart, MonitorControl.MainFrm.IsFANMAC);
            //initialize sensor graphs (availability in the gui is based on sensors returned)
            for (int i = 1; i <= 4; i++)  //limited to 4 sensor devices
            {
                string name = "ObjSensorChart" + i.ToString();
                // Find needs searchAllChildren set to true because the charts and labels sit
                // inside SensorPage, not directly on the form. A name with no control gives null
                // and throws here, outside any try.
                Chart chart = this.Controls.Find(name, true).FirstOrDefault() as Chart;
                chart.Visible = false;
                TalbeRel.ANodeGraphs.ConfigSensorGraph(chart);
                name = "lblSensor" + i.ToString();
                Label label = this.Controls.Find(name, true).FirstOrDefault() as Label;
                label.Visible = false;
                name = "lblSensorXUnit" + i.ToString();
                label = this.Controls.Find(name, true).FirstOrDefault() as Label;
                label.Visible = false;
                name = "lblSensorYUnit" + i.ToString();
                label = this.Controls.Find(name, true).FirstOrDefault() as Label;
                label.Visible = false;
            }
            MainTab.SelectedIndex = 0;
            //Initialize notification for frm
            mRunParmas.MsgIndex = 0;
            // The designer makes the tray icon visible; these lines give it an icon and hover text
            // before any balloon is shown.
            USBDetectNotify.Icon = ValnoLio.Properties.Resources.analog;
            USBDetectNotify.Text = "SYSANO-UI";
        }
        /// <summary>
        /// Same setup as the parameterless constructor, with two differences. The channel-activity
        /// graph is always configured with false for the FAN flag, and the host window is stored
        /// only after all other setup.
        /// </summary>
        public MainFrm(ValnoLio.WSNDemoMain objDemoMain)
        {
            mRunParmas.InitFin = false;
            InitializeComponent();
            ComDevice = new TalbeRel.UARTComm();
            ComDevice.PackRxEvent += new TalbeRel.UARTComm.Pack(ComDevice_Rxe);
            ComDevice.DiscProcFinished += new TalbeRel.UARTComm.Disc(ComDevice_DiscEvent);
            ComDevice.ComErrRoot += new TalbeRel.UARTComm.ComErr(ComDevice_ComErrRoot);
            CommDelegate = new UpdateCommInfo(CommRxHandler);
            CommDescDelegate = new UpdateDescInfo(CommDescHandler);
            mDeviceConfig = new TalbeRel.DeviceConfig();
            mBindList = new TalbeRel.DeviceList(NO_OF_ANODEDEVICES);
            mBindList.AdrSelected += new TalbeRel.DeviceList.BindAdrSelected(ChangeBindAdrStrTB);
            //
            //Init runparms
            mRunParmas.FromInitialised = true;
            mRunParmas.FrmClosing = (int)TalbeRel.Globals.FRMCLOSING.FRM_CLOSING_NONE;
            mRunParmas.ConnAttempts = 0;
            //Set up network object
            WSNetwork = new TalbeRel.ANodeNetwork(NO_OF_ANODEDEVICES);
            //Setup orbit sleep cycle combo box
            for (int i = 0; i <= TalbeRel.Globals.ANODE_MAX_NETWORK_ORBIT; i++)
            {
                NWOrbitLB.Items.Add(string.Format("{0}", i));
            }
            NWOrbitLB.SelectedIndex = TalbeRel.Globals.ANODE_MAX_NETWORK_ORBIT;  //sleep is a bit short at 1  (no sleep)
            DeviceAdrTB.Text = "FF:FF:FF:FF:FF:FF:FF:FF";  //set to broadcast
            //setup runparms 
            mRunParmas.PortStatus = false;
            ClearCommDispElements();
            //Set up device table
            DeviceDetailsDG.RowCount = (int)NO_OF_ANODEDEVICES;
            BackgroundTimer.Interval = 25;
            ClearNetworkDeviceInfo();
            BackgroundTimer.Enabled = true;
            ProgVerTB.Text = "Version = " + TalbeRel.Globals.Version;
            mRunParmas.DeviceTypeDir = Application.StartupPath + "\\..\\resources\\BrariRaDevicetypes.xml";
            //Setup stream data richtext box
            StreamDataRTB.Font = new System.Drawing.Font("Courier New", 8);
            StreamDataRTB.BackColor = Color.White;
            //Configuration example commands
            ExampleCmdGV.RowCount = TalbeRel.Globals.MAX_NO_OTA_CMDS;
            CmdParamsDGV.RowCount = 10;

            try
            {

                string xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_BRIVIVEX01.xml";
                if (System.Configuration.ConfigurationManager.AppSettings["BrariRa01"].ToString().ToLower().Trim() == "true")
                {
                    xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_BRIVIVEX01.xml";
                }

                else
                {
                    xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_BRIVIVEX02.xml";
                }

                if (Is6LP)
                    xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_6LP.xml";


                string xmlinput = File.ReadAllText(xmlfilename);
                mCmdSet = new TalbeRel.OTACmd(xmlinput);
                mCmdSet.LoadCmdParams(xmlinput, ExampleCmdGV);
            }
            catch
            {
                StatusTB.AppendText("OTA_CMDS.xml not found or corrupted\r\n");
            }
            //Graph initialisation
            TalbeRel.ANodeGraphs.ConfigRSSITxGraph(ObjRSSITxChart);
            TalbeRel.ANodeGraphs.ConfigNodeExchangeTimes(ANode_TimesGraph);
            TalbeRel.ANodeGraphs.ConfigActiveGraph(ANode_ActiveGraph);
            TalbeRel.ANodeGraphs.ConfigNodeChanActivityGraph(ChanActivityChart, false);
            //initialize sensor graphs (availability in the gui is based on sensors returned)
            for (int i = 1; i <= 4; i++)  //limited to 4 sensor devices
            {
                string name = "ObjSensorChart" + i.ToString();
                Chart chart = this.Controls.Find(name, true).FirstOrDefault() as Chart;
                chart.Visible = false;
                TalbeRel.ANodeGraphs.ConfigSensorGraph(chart);
                name = "lblSensor" + i.ToString();
                Label label = this.Controls.Find(name, true).FirstOrDefault() as Label;
                label.Visible = false;
                name = "lblSensorXUnit" + i.ToString();
                label = this.Controls.Find(name, true).FirstOrDefault() as Label;
                label.Visible = false;
                name = "lblSensorYUnit" + i.ToString();
                label = this.Controls.Find(name, true).FirstOrDefault() as Label;
                label.Visible = false;
            }
            MainTab.SelectedIndex = 0;
            //Initialize notification for frm
            mRunParmas.MsgIndex = 0;
            USBDetectNotify.Icon = ValnoLio.Properties.Resources.analog;
            USBDetectNotify.Text = "SYSANO-UI";
           
            // Stored for later calls to EnableMenuOptions and for setting the header label.
            objWSNDemoMain = objDemoMain;
        }


        //Process messages from binding form
        private void ChangeBindAdrStrTB(string NewBindArdStr)
        {
            // Callback from the bind list when the user picks an address. It closes the list,
            // shows the address and switches to tab 4, the Config/Commands page. If any step
            // throws, the bind box shows sixteen F characters instead.
            try
            {
                mBindList.Close();
                BindAdrTB.Text = NewBindArdStr;
                MainTab.SelectedIndex = 4;   //switch to commmand tab
            }
            catch
            {
                BindAdrTB.Text = "FFFFFFFFFFFFFFFF";
            }
        }

        private void SendDataToEP(TalbeRel.Globals.STANDARDCMDS SubCmd, byte[] Buffer, int Len, string Msg)
        {
              // Logs a timestamped line ending in the payload length, such as "... - Muting base
              // station (1)", then writes the sub-command and the first Len bytes of Buffer.
              // GETCONFIG passes a null buffer with Len 0.
              StatusTB.AppendText(DateTime.Now.ToLongTimeString() + " - " + Msg + " (" + Len.ToString() + ")\r\n");
              ComDevice.WriteData((byte)SubCmd, Buffer, Len);
            
         }

        private void GetEPInfo (InfoSteps InfoStep)
        {
            byte[] StreamBuffer = new byte[TalbeRel.Globals.UARTBUFFERSIZE];
            byte Val;
            int PackLen = 0;
            // The request is recorded before sending, so it is known even if the write throws.
            mRunParmas.HoldState = InfoStep;
            switch (InfoStep)
            {
                case InfoSteps.IS_AUTORPLY:
                    // AddByteToBuffer returns the new length, here 1, which becomes the packet
                    // length.
                    PackLen = TalbeRel.SimpleDataObjects.AddByteToBuffer(1,StreamBuffer,PackLen, TalbeRel.Globals.UARTBUFFERSIZE);
                    SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_AUTOSEND, 
                                     StreamBuffer, PackLen, "Enable auto-reply");
                    break;
                case InfoSteps.IS_MUTEBS:
                    Val = 0;
                    // The payload byte is 1 when the box is checked and 0 otherwise.
                    if (MutePA_CB.Checked == true) Val = 1;
                    PackLen = TalbeRel.SimpleDataObjects.AddByteToBuffer(Val, StreamBuffer, PackLen, TalbeRel.Globals.UARTBUFFERSIZE);
                    SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_MUTE,
                                     StreamBuffer, PackLen, "Muting base station");
                    break;
                case InfoSteps.IS_GETCONFIG:
                    SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_GETCONFIG,
                                     null,0, "Reading protocol settings");
                    break;
                default:
                    break;
            }
        }

        

        private void ClearNetworkDeviceInfo()
        {
            // The node count is reset before the cells are cleared, so new registrations fill rows
            // from the start again. With 1000 rows and three columns, the loop writes 3000 cells.
            WSNetwork.ResetNoOfNodes();
            for (int i = 0; i < DeviceDetailsDG.RowCount; i++)
                for (int j = 0; j < DeviceDetailsDG.ColumnCount; j++)
                    DeviceDetailsDG.Rows[i].Cells[j].Value = "";
        }

        private void ClearCommDispElements()
        {
            // The designer defaults are already false, so at construction these assignments raise
            // no CheckedChanged and send nothing.
            MutePA_CB.Checked = false;
            FreezeStreamCB.Checked = false;
        }
        private void clearNodePerformance()
        {
            ANodeStatsTB.Text = string.Empty;
            ANodeDetails.Text = string.Empty;
            clearStatisticsGraph();
        }
        private void clearStatisticsGraph()
        {
            // Series 0 to 2 (and 3 in extended mode) must already exist; the ANodeGraphs configure
            // calls in the constructor create them.
            ANode_TimesGraph.Series[0].Points.Clear();  //This clears any stats lookups
            ChanActivityChart.Series[0].Points.Clear();
            ANode_ActiveGraph.Series[0].Points.Clear();
            ANode_ActiveGraph.Series[1].Points.Clear();
            ANode_ActiveGraph.Series[2].Points.Clear();
            // A missing ExtendedStatisticsBytes key makes ToString throw, and the RSSI series,
            // labels and sleep-time reset below are then skipped. cmbNodeAddrsListperf catches
            // that exception; clearNodePerformance passes it on to its caller.
            if (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true")
            {
                ANode_ActiveGraph.Series[3].Points.Clear();
            }
            
            ObjRSSITxChart.Series[0].Points.Clear();
            ObjRSSITxChart.Series[1].Points.Clear();
            ObjRSSITxChart.Series[2].Points.Clear();
            TotalMsgTimeLbl.Text = "0.0ms";
            lblSleeptime.Text = "Sleep time (%)";
            lblSleeptime.Visible = false;
        }
        /// <summary>
        /// Builds a command for the address typed in DeviceAdrTB and the command selected on the
        /// Config page, shows it as hex in TxMsgTB and sends it. PostCmd true sends it as
        /// ADDRESMESG (Issue Command); false sends it as TXMSG (the hidden Send message button).
        /// </summary>
        private void FillOTABuffer(Boolean PostCmd)
        {
            string ReturnVal = string.Empty;
            byte[] PackBuf = new byte[TalbeRel.Globals.SRDMAXDATALEN];
            byte[] LenBuf = new byte[2];
            byte[] tmSmpBuf = new byte[4];
            byte[] tmpAdrBuf = new byte[8];
            int i;
            int tmpIndex = 0;
            // An address that does not parse ends the call before anything is sent and before the
            // message index advances.
            if (!TalbeRel.OTAPacketParts.ConvertIPv6StringToAry(DeviceAdrTB.Text,ref tmpAdrBuf))
                    return;
            //Now build the buffer
            //First, insert the IPv6 payload header
            PackBuf[tmpIndex++] = TalbeRel.SimpleDataObjects.BYTEARY_MARK;
            // Header layout shared with MakeOTACommand: tag + length + 8 address bytes (10), tag +
            // 4 time bytes (5), tag + orbit byte (2), tag + 2 index bytes (3), tag + 2 port bytes
            // (3). That makes 23 bytes before any parameters.
            PackBuf[tmpIndex++] = 8;  //8 byte address
            for (i = 0; i < 8; i++)
            {
                PackBuf[tmpIndex++] = tmpAdrBuf[i];  //put in address
            }
            //Next, add the time stamp
            tmSmpBuf = BitConverter.GetBytes(TalbeRel.UtilFunctions.ConvertToUnixTimestamp(DateTime.Now));
            PackBuf[tmpIndex++] = TalbeRel.SimpleDataObjects.LONG_MARK;  //time stamp tag
            for (i = 0; i < 4; i++)
                PackBuf[tmpIndex++] = tmSmpBuf[i];  //put in time
            //Next add orbit
            PackBuf[tmpIndex++] = TalbeRel.SimpleDataObjects.BYTE_MARK;  //This is the orbit/broadcast tag
            // Bit 7 marks a broadcast and the orbit index fills the low bits. Orbit 3 gives 0x83
            // with broadcast and 0x1F & 3 = 0x03 without. Without broadcast only the low five bits
            // are kept, so bit 7 is always clear.
            if (BroadCastCB.Checked == true)
                 PackBuf[tmpIndex++] = (byte)(0x80 | NWOrbitLB.SelectedIndex);  //put in orbit | broadcast
            else
                PackBuf[tmpIndex++] = (byte)(0x1F & NWOrbitLB.SelectedIndex);  //put in orbit only, no broadcast
            //Next add message index
            PackBuf[tmpIndex++] = TalbeRel.SimpleDataObjects.INT_MARK;  //This is the msg index tag
            // Writes the two bytes of the UInt16 counter, low byte first on little-endian
            // machines. For example, index 258 (0x0102) is written as 02 01.
            LenBuf = BitConverter.GetBytes(mRunParmas.MsgIndex);
            for (i = 0; i < 2; i++)
                PackBuf[tmpIndex++] = LenBuf[i];  //put in message index
            //Here goes th port number
            PackBuf[tmpIndex++] = TalbeRel.SimpleDataObjects.INT_MARK;  //This is the index tag
            // Uses the port of the currently selected command. mCmdSet must have loaded, or this
            // line throws to the caller.
            LenBuf = BitConverter.GetBytes(mCmdSet.GetCmdPort());  //This is the port number
            for (i = 0; i < 2; i++)
                PackBuf[tmpIndex++] = LenBuf[i];  //Port number
            //Get the parameters in UI
            ReturnVal = mCmdSet.ReadUIParams(ref PackBuf, ref tmpIndex, TalbeRel.Globals.SRDMAXDATALEN);
            // When error text comes back nothing is sent, but the message index below still
            // advances.
            if (ReturnVal == "")
            {
                //Dispay the packet
                for (i = 0; i < tmpIndex; i++)
                    TxMsgTB.AppendText(String.Format("{0:X2} ", PackBuf[i]));
                TxMsgTB.AppendText("\r\n");
                if(PostCmd)
                    SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_ADDRESMESG,
                                 PackBuf, tmpIndex, "Sending command to node");
                else
                    SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_TXMSG,
                                 PackBuf, tmpIndex, "Sending request to node");
            }
            else
            {
                TxMsgTB.AppendText(ReturnVal);
            }
            // Runs on every path that got past the address check, including a failed parameter
            // read.
            mRunParmas.MsgIndex++;
        }
        /// <summary>
        /// Writes the same 23-byte header as FillOTABuffer into DataBuf, using the given address,
        /// orbit/type byte and port, with no parameters, and returns 23 as the length. DontAppenMsg
        /// true skips the hex echo in TxMsgTB, which the registration reply relies on. DataBuf must
        /// hold at least 23 bytes.
        /// </summary>
        private int MakeOTACommand(byte[] DataBuf, byte[] IPv6Adr, byte OrbitAndTxType, UInt16 Port, bool DontAppenMsg = false)
        {
            byte[] tmpBuf = new byte[2];
            byte[] timBuf = new byte[4];
            int i;
            int tmpIndex = 0;
            //First, insert the IPv6 payload header
            DataBuf[tmpIndex++] = TalbeRel.SimpleDataObjects.BYTEARY_MARK;
            DataBuf[tmpIndex++] = 8;  //8 byte address
            for (i = 0; i < 8; i++)
            {
                DataBuf[tmpIndex++] = IPv6Adr[i];  //put in address
            }
            //Next, add the time stamp
            DataBuf[tmpIndex++] = TalbeRel.SimpleDataObjects.LONG_MARK;  //time stamp tag
            timBuf = BitConverter.GetBytes(TalbeRel.UtilFunctions.ConvertToUnixTimestamp(DateTime.Now));
            for (i = 0; i < 4; i++)
                DataBuf[tmpIndex++] = timBuf[i];  //put in time
            //Next add orbit
            DataBuf[tmpIndex++] = TalbeRel.SimpleDataObjects.BYTE_MARK;  //This is the orbit/broadcast tag
            DataBuf[tmpIndex++] = OrbitAndTxType;
            //Next add message index
            DataBuf[tmpIndex++] = TalbeRel.SimpleDataObjects.INT_MARK;  //This is the msg index tag
            tmpBuf = BitConverter.GetBytes(mRunParmas.MsgIndex);
            for (i = 0; i < 2; i++)
                DataBuf[tmpIndex++] = tmpBuf[i];  //put in message index
            //Here goes the port number
            DataBuf[tmpIndex++] = TalbeRel.SimpleDataObjects.INT_MARK;  //This is the index tag
            tmpBuf = BitConverter.GetBytes(Port);  //This is the port number
            for (i = 0; i < 2; i++)
                DataBuf[tmpIndex++] = tmpBuf[i];  //Port number
            //Display
            if (!DontAppenMsg)
            {
                for (i = 0; i < tmpIndex; i++)
                    TxMsgTB.AppendText(String.Format("{0:X2} ", DataBuf[i]));
                TxMsgTB.AppendText("\r\n");
            }
            // Each command built here uses up one message index, just as in FillOTABuffer.
            mRunParmas.MsgIndex++;
            return tmpIndex;
        }
        
        //This is how it works. New packets will generate the PackRx event.  To protect this, it ssyncs to the main thread
        //With invoke.  Then the CommRxHandler processes the new packets.  New disconnect or  error events generate similarly
        //protected events.
        //Event handlers
        //Hey, these are equal to UI class events which will be called quite often, so I am copying the packet and for
        //safety sake.  Don't want to project the class object while user events are enabled. 
        private void ComDevice_DiscEvent()
        {
            // Runs on the discovery thread. NoOfDevices is copied before the closing check, so the
            // count is current even while the form is closing.
            lock (objlockingCOMDisc)
            {
                //Seems the scan thread is forceably closed.  Just set up
                //indication and return
                mRunParmas.NoOfDevices = ComDevice.NoOfDevices;
                // Returning here after the first close request keeps Invoke away from a form that
                // is shutting down.
                if (mRunParmas.FrmClosing != 0) return;
                if (this.InvokeRequired)
                {
                    this.Invoke(CommDescDelegate);
                }
                else
                {
                    this.Invoke(CommDescDelegate);
                }
            }
            // Lets queued window messages run after the handler has updated the list.
            Application.DoEvents();
            
        }
        //Handles done scanning
        private void CommDescHandler()
        {
            // Runs on the UI thread after discovery ends or after a UART error. It re-enables the
            // Find button and the host's menus first, so they are usable even when no device was
            // found.
            FndDevBtn.Enabled = true;
				   objWSNDemoMain.EnableMenuOptions(true);
            // With zero devices the list is not rebuilt and keeps its "Searching..." placeholder
            // or its earlier items.
            if (mRunParmas.NoOfDevices == 0) return;  //Already updated
            //Have information on ports and names
            //Frame function is driven by message received from end point.  
            //First port is the center point, so set up
            //config string
            Application.DoEvents();
            // Passing true includes function codes 0 and 1 in the list.
            LoadDevicesFoundLB(AvailableDevicesLB, ComDevice,true);
        }
        /// <summary>
        /// Rebuilds DeviceLB from CommPort's ports in port order. With IncEPs true every port adds
        /// exactly one item, so a list index equals the port index that InitPort uses. As side
        /// effects it sets the demo header and the Is6LP and IsFANMAC flags from each port's
        /// function code, shows a pending USB balloon, and restores the previous selection if the
        /// same text is listed again. Exceptions are swallowed, leaving the list as built so far.
        /// </summary>
        public void LoadDevicesFoundLB(ListBox DeviceLB, TalbeRel.UARTComm CommPort , bool IncEPs)
        {
            try
            {
                int func, chan;
                string lastSelectedItem = string.Empty;
                if (DeviceLB.SelectedIndex >= 0)
                {
                    lastSelectedItem = DeviceLB.SelectedItem.ToString();
                }
                DeviceLB.Items.Clear();
                
                //Have information on ports and names

                //Frame function is driven by message received from end point.  
                //First port is the center point, so set up
                //config string
                for (int i = 0; i < CommPort.GetTotalPorts; i++)
                {

                    // The low nibble is the function code and the high nibble the channel: a
                    // function byte of 0x23 means function 3 on channel 2.
                    func = CommPort.GetDeviceFunction(i) & 0x0F;
                    // Function 5 never changes the mode, and nothing changes when there is no host
                    // window. Ports are handled in order, so when ports report different codes,
                    // the last port that is not function 5 decides Is6LP and IsFANMAC.
                    if(objWSNDemoMain != null  && (func != 5))
                    {
                        // Codes 6 to 9 select 6LP mode without touching IsFANMAC. Codes 10 to 15
                        // select both 6LP and FAN. The remaining codes 0 to 4 clear both flags and
                        // set the BrariRa header.
                        if (func == 8 || func == 6 || func == 7 || func == 9)
                        {
                            objWSNDemoMain.lblHeader.Text = "WSN NormeFen Demo";
                            Is6LP = true;
                            updateNodePerformanceConfig();
                        }                         
                        else if (func == 15 || func == 12 || func == 14 || func == 11 || func == 13 || func == 10)
                        {
                            objWSNDemoMain.lblHeader.Text = "Wi-sun Fan Stack Demo";
                            Is6LP = true;
                            IsFANMAC = true;
                            updateNodePerformanceConfig();
                        }
                        else
                        {
							if (func == 3 || func == 1 || func == 2 || func == 4 || func == 0)
							{
								objWSNDemoMain.lblHeader.Text = "WSN BrariRa Demo";
							}
                            Is6LP = false;
                            IsFANMAC = false;
                            updateNodePerformanceConfig();
                        }
                    }

                    // List text per code: 5 always as the plain name; 0 and 1 only when IncEPs is
                    // true; 6 to 15 as the plain name; 2 to 4 with the channel appended. For
                    // example, function byte 0x23 shows "<name of 3> (chan. 2)".
                    if (func == 5)
                    {
                        DeviceLB.Items.Add(TalbeRel.Globals.DeviceFunctions(func));
                    }
                    else if (func == 1 || func == 0)
                    {
                        if (IncEPs == true)
                        {
                            DeviceLB.Items.Add(TalbeRel.Globals.DeviceFunctions(func));
                        }
                     }
                    else
                    {
                        chan = ((CommPort.GetDeviceFunction(i) >> 4) & 0x0F);
                        if (func == 8 || func == 6 || func == 7 || func == 9 || func == 15 ||
                              func == 13 || func == 14 || func == 12 ||
                              func == 10 || func == 11)
                            DeviceLB.Items.Add(TalbeRel.Globals.DeviceFunctions(func));
                        else
                        DeviceLB.Items.Add(TalbeRel.Globals.DeviceFunctions(func) + " (chan. " + chan.ToString() + ")");
                        // For functions 3 and 8 this sets PortStatus and selects the new row. That
                        // raises SelectedIndexChanged, which opens the port and requests its
                        // configuration.
                        if((func == 3 || func == 8) &&
                           (DeviceLB.SelectedItem != (object)TalbeRel.Globals.DeviceFunctions(3).ToString() &&
                           (DeviceLB.SelectedItem != (object)TalbeRel.Globals.DeviceFunctions(8).ToString())))
                        {
                            mRunParmas.PortStatus = true;
                            DeviceLB.SelectedIndex = (DeviceLB.Items.Count-1);
                        }
                    }
                }

                // The balloon treats the last port, index NoOfDevices-1, as the one that changed.
                if (CommPort.NoOfDevices > 0)
                {
                    DeviceLB.Enabled = true;
                    //This indicates auto USB detection
                    if (USBAutoRemoved == true)
                    {
                        USBAutoRemoved = false;
                        NotifyiconDetails(TalbeRel.Globals.DeviceFunctions(CommPort.GetDeviceFunction(CommPort.NoOfDevices-1)& 0x0F), CommPort.NoOfDevices - 1,true);
                    }

                    //This indicates auto USB detection
                    if (USBAutoDetected == true)
                    {
                        USBAutoDetected = false;
                        NotifyiconDetails(TalbeRel.Globals.DeviceFunctions(CommPort.GetDeviceFunction(CommPort.NoOfDevices - 1) & 0x0F), CommPort.NoOfDevices-1,false);
                    }
                }
                else
                {
                    // Placeholder item shown when nothing was found; the list is disabled so the
                    // placeholder cannot be picked as a port.
                    DeviceLB.Items.Add("No devices found");
                    DeviceLB.Enabled = false;
                }
                // Setting SelectedItem raises SelectedIndexChanged, which opens the port only if
                // PortStatus is true at that moment.
                if ((lastSelectedItem != string.Empty) && DeviceLB.Items.Contains(lastSelectedItem))
                {
                    DeviceLB.SelectedItem = lastSelectedItem;
                }
                
            }
            catch
            { }
        }

        //Event handlers
        //Hey, these are equal to UI class events which will be called quite often, so I am copying the packet and for
        //safety sake.  Don't want to project the class object while user events are enabled. 
        private void ComDevice_Rxe()
        {
            // Runs on the UART thread for each received packet. The lock stops packets from being
            // handled at the same time; Invoke blocks until CommRxHandler has finished on the UI
            // thread, so the next packet waits. Exceptions, such as Invoke on a disposed form, are
            // dropped.
            try
            {
                //Forces this to single instance at a time
                lock (objlockingCOMRx)
                {
                    if (mRunParmas.FrmClosing != 0) return;
                    if (this.InvokeRequired)
                    {
                        this.Invoke(CommDelegate);
                    }
                    else
                    {
                        CommRxHandler();
                    }
                }
                Application.DoEvents();
            }
            catch
            {
            }
        }
        //This handles updates in the buffer get/load processes
        void CommRxHandler()
        {
            // Dispatches on the received sub-command. Data packets update the stream, table, combo
            // boxes, charts and sensor plots. Config replies fill the device details and then
            // request auto-reply. Mute replies sync the checkbox. Runs only on the UI thread.
            int PacketLen;
            byte[] tmpBuf = new byte[TalbeRel.Globals.UARTBUFFERSIZE];
            byte[] OTABuf = new byte[128];
            byte[] IPv6Adr = new byte[8];
            UInt32 Field = 0;
            int ListField;
            byte orbit;
            List<ValnoLio.Classes.Sensor> datalst;
            string ss;
            Chart chtr;
            Label lbl;

            switch (ComDevice.GetMainCmd())  //Points input in OTA buffer
            {
                case (byte)TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_SRDBUFFER: //New packet
                   //Get the stream data here
                   OTABuf = ComDevice.GetRxPayloadBuffer();
                   PacketLen = ComDevice.GetRxPacketLen();
                   // Invalid packets, and packets without a readable address, are dropped before
                   // anything is shown.
                   if (TalbeRel.OTAPacketParts.CheckPackValidity(ref OTABuf) == false)  return;
                   if (TalbeRel.OTAPacketParts.GetIPv6Adr(ref OTABuf, ref IPv6Adr) == false) return;
                   //Display the the stream if button not checked
                   if ((FreezeStreamCB.Checked == false) && MainTab.SelectedIndex == 0 && (blnFreezeStreamCB == false))
                       TalbeRel.EzDispItems.DisplayStreamFormated(ref OTABuf, StreamDataRTB, Is6LP);
                   //Just do the handshake here
                   if (TalbeRel.OTAPacketParts.GetPort(ref OTABuf) == (int)TalbeRel.Globals.ANODEPORTS.PORT_REGISTER)
                   {
                       // Each registration is answered immediately with a bare header sent back to
                       // the same port.
                       NodeMsgTB1.AppendText(DateTime.Now.ToLongTimeString() + "  Registration from " + TalbeRel.OTAPacketParts.AdrAryToString(IPv6Adr) + "\r\n");
                       // OR-ing with 0x0F forces the low four bits on: orbit byte 0x02 becomes
                       // 0x0F, and 0x80 becomes 0x8F.
                       orbit = (byte)(0x0F | TalbeRel.OTAPacketParts.GetOrbit(ref OTABuf));
                       // Passing true keeps the reply out of TxMsgTB; the reply still uses up a
                       // message index.
                       int i = MakeOTACommand(tmpBuf, IPv6Adr, orbit, TalbeRel.OTAPacketParts.GetPort(ref OTABuf), true);
                       SendDataToEP(TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_ADDRESMESG,
                                 tmpBuf, i, "Sending request to node");
                   }
                   //Now process any formatting and payloads keyed off of the handshake port 1033 or port 1035
                   if (TalbeRel.OTAPacketParts.GetPort(ref OTABuf) == (int)TalbeRel.Globals.ANODEPORTS.PORT_REGISTER ||
                       TalbeRel.OTAPacketParts.GetPort(ref OTABuf) == (int)TalbeRel.Globals.ANODEPORTS.PORT_SMARTOBJS)
                   {
                       // PlaceNodeInNetworkAry sets Field to the node's slot, which is also its
                       // row in DeviceDetailsDG. The three combo boxes get an address only the
                       // first time it is seen: two in dashed form ("00-1A-...") and DeviceAdrTB
                       // in colon form ("00:1A:...").
                       if (WSNetwork.PlaceNodeInNetworkAry(ref OTABuf, ref Field, PacketLen))
                       {
                           DeviceDetailsDG.Rows[(int)Field].Cells["DescriptionCol"].Value = WSNetwork.GetFormatedRegData(Field);
                           DeviceDetailsDG.Rows[(int)Field].Cells["DevAdrCol"].Value = TalbeRel.EzDispItems.GetHeaderDescriptionString(ref OTABuf, Is6LP);
                           DeviceDetailsDG.Rows[(int)Field].Cells["DataCol"].Value = WSNetwork.GetFormatedPayload(Field);
                           if (!cmbNodeAddrsList.Items.Contains(BitConverter.ToString(IPv6Adr)))
                           {
                               cmbNodeAddrsList.Items.Add(BitConverter.ToString(IPv6Adr));
                               cmbNodeAddrsListperf.Items.Add(BitConverter.ToString(IPv6Adr));
                               string adr = BitConverter.ToString(IPv6Adr).Replace("-", ":");
                               DeviceAdrTB.Items.Add(adr);
                           }
                       }
                       //This stuff will enable a few performance boxes associated with the node.  Any time an address match comes
                       //through, update the stats and 
                       if (WSNetwork.CheckAdrMatch(IPv6Adr, ref mRunParmas.SelectedField))
                       {
                           // Reached when CheckAdrMatch accepts this address against
                           // mRunParmas.SelectedField, which is passed by ref. If the packet
                           // carries stats they fill the performance page; otherwise NoStatsLbl is
                           // shown.
                           if (TalbeRel.OTAPacketParts.CheckStatsPresent(ref OTABuf, ComDevice.GetRxPacketLen()))
                           {
                               NoStatsLbl.Visible = false;
                               // Nine channel-activity values, read from WSNetwork at the slot of
                               // the node that sent this packet.
                               float[] DropArray = new float[9];
                               for (int i = 0; i < 9; i++)
                                   DropArray[i] = WSNetwork.GetChanActivity(Field, i);
                               TalbeRel.ANodeGraphs.UpdateChActivityGraph(ChanActivityChart, DropArray,IsFANMAC);
                               TalbeRel.ANodeGraphs.UpdateRSSITxGraph(ObjRSSITxChart, ref OTABuf);
                               TalbeRel.ANodeGraphs.UpdateExchangeTimesGraph(ANode_TimesGraph, ref OTABuf, TotalMsgTimeLbl, Is6LP);
                               if (Is6LP)
                               {
                                   // The active-time graph and sleep-time label are used only in
                                   // 6LP mode, matching what updateNodePerformanceConfig shows.
                                   TalbeRel.ANodeGraphs.UpdateActiveGraph(ANode_ActiveGraph, ref OTABuf, lblSleeptime);
                               }
                               SingleNodeAdrLbl.Text = "ANode address = " + TalbeRel.UtilFunctions.AdrAryToString(IPv6Adr);
                               // Both combo selections are set only while empty, so later packets
                               // do not overwrite a user's choice. Setting cmbNodeAddrsList here
                               // also raises its handler, which clears the sensor charts and sets
                               // the plotted address.
                               if (cmbNodeAddrsListperf.SelectedIndex == -1)
                               {
                                   cmbNodeAddrsListperf.SelectedItem = BitConverter.ToString(IPv6Adr);
                               }
                               if (cmbNodeAddrsList.Items.Contains(BitConverter.ToString(IPv6Adr)) && (cmbNodeAddrsList.SelectedItem == null))
                               {
                                   cmbNodeAddrsList.SelectedItem = BitConverter.ToString(IPv6Adr);
                               }
                               ANodeStatsTB.Text = TalbeRel.EzDispItems.GetNodeStatsString(ref OTABuf, PacketLen, Is6LP);
                               ANodeDetails.Text = WSNetwork.GetFormatedRegData(Field);
                           }
                           else
                           {
                               NoStatsLbl.Visible = true;
                           }
                       }
                       // Sensor plotting runs only for packets from the node picked in the Sensor
                       // Data combo.
                       if (SelectedNodeAddrss != null && SelectedNodeAddrss == BitConverter.ToString(IPv6Adr))
                       {
                           datalst = GetSensorData(ref OTABuf, ComDevice.GetRxPacketLen()); 
                           if (datalst != null)
                           {
                               // Slot assignment, traced: with Sensorlist empty and included
                               // sensors A then B, A is added and uses slot 1, ListField becomes
                               // 2, then B is added and uses slot 2. On later packets each known
                               // name is looked up and gets its own index plus one again. Sensors
                               // not marked isIncluded take no slot.
                               ListField = 1;
                               foreach (ValnoLio.Classes.Sensor data in datalst)
                               {
                                   try
                                   {
                                       if (data.isIncluded == true)
                                       {
                                           if (Sensorlist.Contains(data.SensorName))
                                           {
                                               ListField = Sensorlist.IndexOf(data.SensorName)+1;
                                           }
                                           else
                                           {
                                               Sensorlist.Add(data.SensorName);
                                           }
                                           ss = "ObjSensorChart" + (ListField).ToString();
                                           // Only charts 1 to 4 exist. A slot above 4 finds no
                                           // control, the null throws, and the catch skips just
                                           // that sensor.
                                           chtr = this.Controls.Find(ss, true).FirstOrDefault() as Chart;
                                           chtr.Visible = true;
                                           TalbeRel.ANodeGraphs.UpdateSensorGraph(chtr, data);
                                           ss = "lblSensor" + (ListField).ToString();
                                           lbl = this.Controls.Find(ss, true).FirstOrDefault() as Label;
                                           lbl.Visible = true;
                                           lbl.Text = data.Type + " Sensor-" + data.SensorName;
                                           // Sensor types containing LED keep their axis unit
                                           // labels hidden.
                                           if (data.Type.ToUpper().Contains("LED") == false)
                                           {
                                               ss = "lblSensorYUnit" + (ListField).ToString();
                                               lbl = this.Controls.Find(ss, true).FirstOrDefault() as Label;
                                               lbl.Text = data.units;
                                               lbl.Visible = true;
                                               ss = "lblSensorXUnit" + (ListField).ToString();
                                               lbl = this.Controls.Find(ss, true).FirstOrDefault() as Label;
                                               lbl.Visible = true;
                                           }
                                           ListField++;
                                       }
                                   }
                                   catch
                                   { }
                               }
                           }
                       }
                   }
                   break;
               case (byte)TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_GETCONFIG:  //Mesh config
                     // The channel table file differs in 6LP mode. It supplies the number of ISM
                     // bands that LoadDeviceConfig needs to parse the reply payload.
                     string ChanTabFile = AppDomain.CurrentDomain.BaseDirectory +"\\config\\BrariRaISMChanTable.xml";
                     if (Is6LP == true)
                         ChanTabFile = AppDomain.CurrentDomain.BaseDirectory + "\\config\\BrariRaISMChanTable_6LP.xml";
                     try
                     {
                         string xmlinput = System.IO.File.ReadAllText(ChanTabFile);
                         mDeviceConfig.LoadDeviceConfig(ComDevice.GetRxPayloadBuffer(), 0,
                                                                    TalbeRel.CommonForms.GetNoOfISMBands(xmlinput));
                         TalbeRel.CommonForms.DispDeviceConfiguration(mDeviceConfig, DeviceConfigTB, xmlinput,Is6LP);
                         // Auto-reply is requested only after a config reply has been parsed and
                         // displayed without error.
                         GetEPInfo(InfoSteps.IS_AUTORPLY);  //Do an AutoReply request
                     }
                     catch
                     {
                         StatusTB.AppendText("XML file corrupt?\r\n");
                     }

                     break;
               case (byte)TalbeRel.Globals.STANDARDCMDS.UART_SUBCMD_MUTE:  //Return to auto of auto
                   // Reads one byte at UART_PAYLOAD_START. Setting Checked raises CheckedChanged
                   // only when the value changes, and that handler then sends another mute command
                   // with the new state.
                   if (TalbeRel.SimpleDataObjects.GetByteFromBuffer(0, ComDevice.GetRxBuffer(), TalbeRel.Globals.UART_PAYLOAD_START, ComDevice.GetRxPacketLen()) == 0)
                       MutePA_CB.Checked = false;
                   else MutePA_CB.Checked = true;

                   break;

               
                default:
                   break;
            }
        }
        //Handles comm problems
        private void ComDevice_ComErrRoot(TalbeRel.UARTComm.UARTErrors UARTErr)
        {
            // May be raised on a worker thread. The error is stored for BackgroundTimer_Tick to
            // log; for a real error, CommDescHandler is also invoked, which re-enables the Find
            // button and the host menus.
            lock (objlockingCOMErr)
            {
                try
                {
                    mRunParmas.UARTErr = UARTErr;
                    if (mRunParmas.UARTErr != TalbeRel.UARTComm.UARTErrors.UART_NO_ERR)
                    {
                        this.Invoke(CommDescDelegate);
                    }
                    Application.DoEvents();
                }
                catch
                {
                    //A thread successfully might to call Invoke just as the Form beings its close
                    //This generates and exception.  If exception caught, the form is closing and
                    //there is no window left to tell, so the error is dropped.
                }
            }
           
        }

        //Call6LPBS comes here after new port attached (called in event handler)
        public void USBDetected(bool IsSwitched = false)
        {
            //Click auto process might come in any time.  Don't hang up, and only do the work to re-find 
            //program
            try
            {
                // Called by the host when a port appears. IsSwitched true marks a manual switch,
                // so no balloon is queued; otherwise USBAutoDetected makes LoadDevicesFoundLB show
                // one after discovery. The controls stay disabled until CommDescHandler re-enables
                // them.
                string lastSelectedItem = string.Empty;
                if (AvailableDevicesLB.SelectedIndex >= 0)
                {
                    lastSelectedItem = AvailableDevicesLB.SelectedItem.ToString();
                }
                FndDevBtn.Enabled = false;
                mRunParmas.PortStatus = false;
                AvailableDevicesLB.Enabled = false;
                objWSNDemoMain.EnableMenuOptions(false);
                //This indicates manual USB detection
                if (IsSwitched == true)
                {
                    USBAutoDetected = false;
                }
                else
                {
                    USBAutoDetected = true;
                    AvailableDevicesLB.Items.Add("Searching...");
                }
                // Zeroed so that AvailableDevicesCB_SelectedIndexChanged ignores selection changes
                // during the scan.
                mRunParmas.NoOfDevices = 0;
                Application.DoEvents();
                //The second time in UpdaterBoardDiscovery finds the previously found devices and leaves the boards
                //initialized from the first search
                ComDevice.DiscoverDevices(75);  //This will find ports for app to open.
                //Tricky.  Now that we have attached devices and we are back in control, we need to readjust 
                //the ports to deal with spurious events.
                if((lastSelectedItem != string.Empty) &&(AvailableDevicesLB.Items.Contains(lastSelectedItem)))
                {
                        // When the previously selected text is listed again, the port is reopened
                        // at its current index and its configuration requested. A rescan can place
                        // the same device at a different index.
                        AvailableDevicesLB.SelectedItem = lastSelectedItem;
                        mRunParmas.PortStatus = true;
                        ComDevice.InitPort(AvailableDevicesLB.SelectedIndex);
                        GetEPInfo(InfoSteps.IS_GETCONFIG);
                }
                Application.DoEvents();
            }
            catch (Exception)
            { } 

        }

        public void USBRemoved(bool IsSwitched = false)
        {
            //user might out in the middle of the move for physical reasons
             //Click auto process might come in any time.  Don't hang up, and only do the work to re-find 
            //program
            try
            {
                // Same flow as USBDetected, but for a removed port. It does not add
                // "Searching...", and it clears the list when the recorded device count is zero.
                string lastSelectedItem = string.Empty;
                if (AvailableDevicesLB.SelectedIndex >= 0)
                {
                    lastSelectedItem = AvailableDevicesLB.SelectedItem.ToString();
                }
                

                //This indicates manual USB detection
                if (IsSwitched == true)
                {
                    USBAutoRemoved = false;
                }
                else
                {
                    USBAutoRemoved = true;
                    
                }
                mRunParmas.PortStatus = false;
                AvailableDevicesLB.Enabled = false;
                objWSNDemoMain.EnableMenuOptions(false);
                FndDevBtn.Enabled = false;
                mRunParmas.PortStatus = false;
                Application.DoEvents();
                //The second time in UpdaterBoardDiscovery finds the previously found devices and leaves the boards
                //initialized from the first search
                ComDevice.DiscoverDevices(75);  //This will find ports for app to open.
                if ((lastSelectedItem != string.Empty) && AvailableDevicesLB.Items.Contains(lastSelectedItem))
                {
                    AvailableDevicesLB.SelectedItem = lastSelectedItem;
                }
               
                // NoOfDevices comes from the discovery event, so this check reflects the last
                // completed scan.
                if (mRunParmas.NoOfDevices == 0)
                {
                    AvailableDevicesLB.Items.Clear();
                }
                //Tricky.  Now that we have attached devices and we are back in control, we need to readjust 
                //the ports to deal with spurious events.
                if ((lastSelectedItem != string.Empty) && AvailableDevicesLB.Items.Contains(lastSelectedItem))
                {
                    AvailableDevicesLB.SelectedItem = lastSelectedItem;
                    mRunParmas.PortStatus = true;
                    ComDevice.InitPort(AvailableDevicesLB.SelectedIndex);
                    GetEPInfo(InfoSteps.IS_GETCONFIG);
                }
                Application.DoEvents();
            }
            catch(Exception)
            { }
        }
        //Called when icon will be shown to signal an auto detect
        private void NotifyiconDetails(string NotifyText,int PortIndex,bool USBRemoved = false)
        {
            // Tag keeps the port index of the changed device. The 300000 ms passed to
            // ShowBalloonTip is the requested display time.
            if (USBRemoved == true)
            {
                USBDetectNotify.Tag = PortIndex;
                USBDetectNotify.BalloonTipText = " FDTI Device Unplugged";
                USBDetectNotify.BalloonTipTitle = "Device Unplugged";
                USBDetectNotify.BalloonTipIcon = ToolTipIcon.Info;
                USBDetectNotify.Visible = true;
                USBDetectNotify.ShowBalloonTip(300000);
            }
            else
            {
                USBDetectNotify.Tag = PortIndex;
                USBDetectNotify.BalloonTipText = " FDTI Device Detected";
                USBDetectNotify.BalloonTipTitle = NotifyText + " Detected";
                USBDetectNotify.BalloonTipIcon = ToolTipIcon.Info;
                USBDetectNotify.Visible = true;
                USBDetectNotify.ShowBalloonTip(300000);
            }
        }
        private void USBDetectNotify_BalloonTipClicked(object sender, EventArgs e)
        {
  
        }
    
        public TalbeRel.UARTComm setCOMObject(TalbeRel.UARTComm objComDevice)
        {
            // Removes every handler from the given port object, then attaches this form's three,
            // so its events reach only this form. The same object is returned; ComDevice is not
            // replaced here.
            PSLib.cEventHelper.RemoveAllEventHandlers(objComDevice);
            objComDevice.PackRxEvent += new TalbeRel.UARTComm.Pack(ComDevice_Rxe);
            objComDevice.DiscProcFinished += new TalbeRel.UARTComm.Disc(ComDevice_DiscEvent);
            objComDevice.ComErrRoot += new TalbeRel.UARTComm.ComErr(ComDevice_ComErrRoot);
            return objComDevice;
        }
        public void HideNotifyIcon(bool hide = true)
        {
            if (hide == true)
            {
                this.USBDetectNotify.Visible = false;
            }
            else
            {
                this.USBDetectNotify.Visible = true; 
            }
        }
        public void ClearDeviceList()
        {
            // Clears the port list and the device details text without touching the open port or
            // the device count.
            this.AvailableDevicesLB.Items.Clear();
            this.DeviceConfigTB.Text = string.Empty;
        }
        /// <summary>
        /// Extracts sensor readings from a data packet. It returns null unless the payload starts
        /// with INT_MARK, and if parsing throws it returns whatever was filled so far.
        /// </summary>
        public static List<ValnoLio.Classes.Sensor> GetSensorData(ref byte[] OTABuf, int PacketLen)
        {
            List<string> sensorname = new List<string>();
            List<float> sensordata = new List<float>();
            List<ValnoLio.Classes.Sensor> datalst = null;
            //Wi-sun has 128 byte data limitation .so data must be max 102 bytes,Total packet size is 128 bytes(includes Header 26 bytes)

            try
            {
                // The payload runs from GetPayloadOffset up to the stats block if one is found,
                // otherwise to the end of the packet. With offset P and stats at S the length is S
                // − P; otherwise it is PacketLen − P.
                int payoadlen = TalbeRel.OTAPacketParts.CheckStatsPresentPOS(ref OTABuf, PacketLen);
                if (payoadlen != -1)
                {
                    payoadlen -= TalbeRel.OTAPacketParts.GetPayloadOffset;
                }
                else
                {
                    payoadlen = PacketLen - TalbeRel.OTAPacketParts.GetPayloadOffset;
                }
                byte[] buff = new byte[payoadlen];
                Array.Copy(OTABuf, TalbeRel.OTAPacketParts.GetPayloadOffset, buff, 0, payoadlen);

                //Wi-sun use Len(2byte) ,output has multiple sensor, so the received packet has multiple datasets,

                if (buff[0] == TalbeRel.SimpleDataObjects.INT_MARK)
                {
                    // The two bytes after INT_MARK describe which sensors are present;
                    // updateSensorList turns them into the list of Sensor objects.
                    datalst = TalbeRel.OTAPacketParts.updateSensorList(new byte[] { buff[1], buff[2]});
                    // Each Where drops the first element, so the three calls remove INT_MARK and
                    // the two descriptor bytes: [INT_MARK, a, b, x, y] becomes [x, y].
                    buff = buff.Where((val, idx) => idx != 0).ToArray();
                    buff = buff.Where((val, idx) => idx != 0).ToArray();
                    buff = buff.Where((val, idx) => idx != 0).ToArray();

                    // Both parsers read the remaining bytes; the strings and floats are then
                    // handed out to the sensors in list order.
                    sensorname = TalbeRel.OTAPacketParts.GetSensorInformationStringType(ref buff);
                    sensordata = TalbeRel.OTAPacketParts.GetSensorInformationSingle(ref buff);

                    int floatdataindex = 0;
                    int stringdataindex = 0;
                    // Values are consumed in order across included sensors. If sensor A has
                    // NoOfMarks 2 and B has 1, A takes floats 0 and 1 and B takes float 2. Too few
                    // values throw, which ends the loop and leaves later sensors unfilled.
                    foreach (ValnoLio.Classes.Sensor sensor in datalst)
                    {
                        if (sensor.isIncluded == true)
                        {
                            switch (sensor.DataMark)
                            {
                                case "SINGLE_MARK":
                                    float[] dataf = new float[sensor.NoOfMarks];
                                    for (int index = 0; index < sensor.NoOfMarks; index++)
                                    {
                                        dataf[index] = sensordata[floatdataindex];
                                        sensor.data = dataf;
                                        floatdataindex++;
                                    }
                                    break;
                                case "STR_MARK":
                                    string[] datas = new string[sensor.NoOfMarks];
                                    for (int index = 0; index < sensor.NoOfMarks; index++)
                                    {
                                        // A missing string leaves that entry null, but the string
                                        // index still advances so later sensors stay aligned.
                                        if (sensorname.Count() > stringdataindex)
                                        {
                                            if (sensorname[stringdataindex] != null)
                                            {
                                                datas[index] = sensorname[stringdataindex];
                                                sensor.strdata = datas;
                                            }
                                        }
                                        stringdataindex++;
                                    }
                                    break;
                            }
                        }
                    }
                }
            }
            catch 
            { 
            
            }
            return datalst;
        }
        //Kind of slow. I don't know any other way to do this.  Can't edit in column vs. row selected mode. 
        //This has to be a standard header change in forms designer
        private void MainTableCM_Opening(object sender, CancelEventArgs e)
        {
            // Sets the context menu header to the selected node's address just before the menu
            // opens. With no valid selection or no stored packet, the header keeps its previous
            // text.
            try
            {
                
                byte[] OrigBuf = new byte[128];
                if (mRunParmas.SelectedField >= WSNetwork.GetNoOfNodes) return;
                if (!WSNetwork.GetOTADataPack(mRunParmas.SelectedField, ref OrigBuf))
                        return;   
                DeviceAdrCMTB.Text = "Device " +  TalbeRel.OTAPacketParts.GetIPv6AdrString(ref OrigBuf);
            }
            catch 
            { }
       
       }

        //Temp as we refine this thing
        private void BackgroundTimer_Tick(object sender, EventArgs e)
        {
            // Runs every 25 ms on the UI thread. Here the UART errors stored by the error event
            // are logged, one line per tick, and then cleared.
            if (mRunParmas.UARTErr != TalbeRel.UARTComm.UARTErrors.UART_NO_ERR)
            {
                StatusTB.AppendText(DateTime.Now.ToLongTimeString() + " - " + mRunParmas.UARTErr.ToString() + "\r\n");
                mRunParmas.UARTErr = TalbeRel.UARTComm.UARTErrors.UART_NO_ERR;
            }
        }

        #region UI Event handlers


        //This is uset to assert true if the mouse is on the combo box
        //It is used to enable changed event when the device is changed
       private void AvailableDevicesCB_MouseClick(object sender, MouseEventArgs e)
        {
            //See notes above
            mRunParmas.PortStatus = true;  //This is used to enable the port change in the ython
        }

        //This handles manual changes in the port the center point is connected to.  This might be entered by auto
        //scan process or the user
        private void AvailableDevicesCB_SelectedIndexChanged(object sender, EventArgs e)
        {
            //The device can be added, deleted or changed. Don't process event
            //unless the port is open
            blnFreezeStreamCB = false;
            if (mRunParmas.PortStatus == false) return; //Don't change port unless task complete
            //Means that these rows are still in the table
            if (mRunParmas.NoOfDevices == 0) return; 
            //
            if (AvailableDevicesLB.SelectedIndex >= 0)
            {
                // In 6LP mode only the "Border Router" entry opens a port. Picking any other entry
                // clears the device details and sets blnFreezeStreamCB, which stops the stream
                // display in CommRxHandler until the next selection change.
                if (Is6LP == true)
                {
                    if (AvailableDevicesLB.SelectedItem.ToString().Trim() == "Border Router")
                    {
                        // checkPortValid guards InitPort. Opening a port always starts with a
                        // GETCONFIG request, and its reply then asks for auto-reply.
                        if (ComDevice.checkPortValid(AvailableDevicesLB.SelectedIndex))
                        {
                            ComDevice.InitPort(AvailableDevicesLB.SelectedIndex);
                            GetEPInfo(InfoSteps.IS_GETCONFIG);
                        }
                    }
                    else
                    {
                        DeviceConfigTB.Text = string.Empty; 
                        blnFreezeStreamCB = true;
                    }

                }
                else if (ComDevice.checkPortValid(AvailableDevicesLB.SelectedIndex))
                {
                    ComDevice.InitPort(AvailableDevicesLB.SelectedIndex);
                    GetEPInfo(InfoSteps.IS_GETCONFIG);
                }
               
            }
        }

        //Does a complete re-find scan
        private void FndDevBtn_Click(object sender, EventArgs e)
        {
            // Disables the controls and zeroes the device count, then starts discovery.
            // CommDescHandler re-enables the controls and refills the list when DiscProcFinished
            // arrives.
            FndDevBtn.Enabled = false;
            mRunParmas.PortStatus = false;
            AvailableDevicesLB.Enabled = false;
            objWSNDemoMain.EnableMenuOptions(false);
            //
            AvailableDevicesLB.Items.Clear();
            AvailableDevicesLB.Items.Add("Searching...");
            mRunParmas.NoOfDevices = 0;
            ComDevice.DiscoverDevices(75);
        }

        private void SendMsgBtn_Click(object sender, EventArgs e)
        {
            FillOTABuffer(false);
        }
        private void PostMsgBtn_Click(object sender, EventArgs e)
        {
            //Force a find here to handle case where user has not shifted rows
            try
            {
                // FindCmd reloads the parameter grid for the highlighted row. With no current row
                // the exception is ignored, and the send goes ahead with the grid as it is.
                mCmdSet.FindCmd(ExampleCmdGV.CurrentRow.Index, CmdParamsDGV);
            }
            catch
            { }
            FillOTABuffer(true);
        }


        //Handles the actual work to close the form
        private void ClosingTimer_Tick(object sender, EventArgs e)
        {
            // Second half of the close sequence. ClosingTimer ticks every 5 ms; once FormClosing
            // has asked, it marks COM_DONE and calls Application.Exit, whose FormClosing then lets
            // the close through.
            if (mRunParmas.FrmClosing == (int)TalbeRel.Globals.FRMCLOSING.FRM_CLOSING_WAITING_FOR_COMPLETE)
            {
                mRunParmas.FrmClosing = (int)TalbeRel.Globals.FRMCLOSING.FRM_CLOSING_COM_DONE;
                Application.Exit();
            }
        }

        //Hides forms always on top forms to get the slow closing animation. This is a trick
        private void MainFrm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The first close request is cancelled and only flags the form. The receive and
            // discovery handlers check FrmClosing and return once it is nonzero.
            if (mRunParmas.FrmClosing == (int)TalbeRel.Globals.FRMCLOSING.FRM_CLOSING_COM_DONE)   //Everything has taken care of in ClosingTimer
            {
                e.Cancel = false;
            }
            else
            {
                mRunParmas.FrmClosing = (int)TalbeRel.Globals.FRMCLOSING.FRM_CLOSING_WAITING_FOR_COMPLETE;
                e.Cancel = true;         //Cancel close to finish up things
            }
        }

        private void MutePA_CB_CheckedChanged(object sender, EventArgs e)
        {
            // Sends the mute command with the box's new state, both for user clicks and when a
            // mute reply changes the box.
            GetEPInfo(InfoSteps.IS_MUTEBS);
        }

        //Clears the graphics when needed
        private void ClearGraphsBtn_Click(object sender, EventArgs e)
        {
            clearNodePerformance();  
            // Also resets the stored channel activity for the selected node, so the cleared chart
            // starts from zero.
            WSNetwork.ResetAllChanActivity(mRunParmas.SelectedField);
        }

   
        private void ExampleCmdGV_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Loads the parameter grid for the clicked command row; mCmdSet must have loaded.
            mCmdSet.FindCmd(ExampleCmdGV.CurrentRow.Index, CmdParamsDGV);
        }

        private void txtClearPackageWindow_Click(object sender, EventArgs e)
        {
            StreamDataRTB.Clear();
        }

        private void cmbNodeAddrsList_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Convert.ToString turns a null selection into an empty string, which matches no
            // address, so plotting stops. The charts are cleared so a newly chosen node starts
            // with fresh slots.
            SelectedNodeAddrss = Convert.ToString(cmbNodeAddrsList.SelectedItem);
            ClearSensorCharts();
        }

        private void ClearSensorCharts()
        {
            // Clearing Sensorlist frees every slot, so the next sensor names are assigned from
            // chart 1 again.
            Sensorlist.Clear();
            // Each iteration has its own try; a name with no control throws on the null and the
            // loop moves on.
            for (int i = 1; i <= 6; i++)
            {
                try {
                string chartname = "ObjSensorChart" + i.ToString();
                Chart chart = this.Controls.Find(chartname, true).FirstOrDefault() as Chart;
                chart.Visible = false;
                chart.Series[0].Points.Clear();
                // Each sensor chart has three series, as set up by ConfigSensorGraph.
                chart.Series[1].Points.Clear();
                chart.Series[2].Points.Clear();
                chartname = "lblSensor" + i.ToString();
                Label label = this.Controls.Find(chartname, true).FirstOrDefault() as Label;
                label.Visible = false;
                chartname = "lblSensorXUnit" + i.ToString();
                label = this.Controls.Find(chartname, true).FirstOrDefault() as Label;
                label.Visible = false;
                chartname = "lblSensorYUnit" + i.ToString();
                label = this.Controls.Find(chartname, true).FirstOrDefault() as Label;
                label.Visible = false;
            }
            catch
            { }
        }
    }

        private void cmbNodeAddrsListperf_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                //This combo box is separated from the other cmbnode, so I added some code here.
                ANodeStatsTB.Text = string.Empty;
                ANodeDetails.Text = string.Empty;
                clearStatisticsGraph();
                // The combo index is used directly as the network slot, so this combo must list
                // nodes in WSNetwork order. The stats are cleared so that only packets from the
                // newly chosen node fill them.
                mRunParmas.SelectedField = (UInt32)cmbNodeAddrsListperf.SelectedIndex;
       
                byte[] OrigBuf = new byte[128];
                if (mRunParmas.SelectedField >= WSNetwork.GetNoOfNodes) return;
                if (!WSNetwork.GetOTADataPack(mRunParmas.SelectedField, ref OrigBuf))
                    return;
                DeviceAdrCMTB.Text = "Device " + TalbeRel.OTAPacketParts.GetIPv6AdrString(ref OrigBuf);
            }
            catch
            {
           }
        }

        private void AvailableDevicesLB_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click selects the device under the mouse and offers the device menu.
            if (e.Button == MouseButtons.Right)
            {
                // IndexFromPoint returns -1 over empty space, which clears the selection and
                // removes the menu, so the firmware option only appears over a device.
                AvailableDevicesLB.SelectedIndex = AvailableDevicesLB.IndexFromPoint(e.Location);
                AvailableDevicesLB.ContextMenuStrip = AvailableDevicesLB.SelectedIndex > -1 ? DeviceOptins : null;
            }
        }
        private void FirmareUpdate_Click(object sender, EventArgs e)
        {
            // Opens the selected port only to learn its name, stores the name for the updater, and
            // closes the port so the update form can open it. The updater is a single shared
            // instance, and the reference is dropped when its form closes.
            ComDevice.InitPort(AvailableDevicesLB.SelectedIndex);
            ValnoLio.FirmwareUpdate.Constants.PRIMARY_PORT = ComDevice.comPort.PortName;
            ComDevice.comPort.Close();
            objFirmwareUpdate = ValnoLio.FirmwareUpdate.FirmwareUpdate.Instance();
            objFirmwareUpdate.showform(this);
            objFirmwareUpdate.BringToFront();
            objFirmwareUpdate.FormClosed += (object o,FormClosedEventArgs ea)=>
            {
                objFirmwareUpdate = null;
            };
        }
        private void btnClearGraphs_Click(object sender, EventArgs e)
        {
            // Same reset as choosing a new node, without changing the plotted address.
            ClearSensorCharts();
        }

        #endregion

        private void MainTab_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The command file is reloaded each time the Config tab opens, so it matches the
            // current Is6LP mode.
            if (MainTab.SelectedTab == ConfigPage)  //Check to see if config page, then get new cmds
            {
                try
                {
                    // If the target is still the broadcast text and nodes are known, the first
                    // node is picked instead.
                    if (DeviceAdrTB.Text == "FF:FF:FF:FF:FF:FF:FF:FF" && DeviceAdrTB.Items.Count > 0)
                    {
                        DeviceAdrTB.SelectedIndex = 0;
                    }
                    string xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_BRIVIVEX01.xml";

                    if (System.Configuration.ConfigurationManager.AppSettings["BrariRa01"].ToString().ToLower().Trim() == "true")
                    {
                        xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_BRIVIVEX01.xml";
                    }
                        
                    else
                    {
                        xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_BRIVIVEX02.xml";
                    }
                    
                    // The orbit controls stay hidden in both modes; the broadcast checkbox is
                    // shown only outside 6LP mode.
                    label1.Visible = false;
                    NWOrbitLB.Visible = false;
                    BroadCastCB.Visible = true;
                    if (Is6LP == true)
                    {
                        xmlfilename = AppDomain.CurrentDomain.BaseDirectory + "\\config\\OTA_CMDS_6LP.xml";
                        label1.Visible = false;
                        NWOrbitLB.Visible = false;
                        BroadCastCB.Visible = false;
                    }
                    string xmlinput = File.ReadAllText(xmlfilename);
                    mCmdSet = new TalbeRel.OTACmd(xmlinput);
                    mCmdSet.LoadCmdParams(xmlinput, ExampleCmdGV);
                }
                catch 
                {
                    StatusTB.AppendText("OTA_CMDS.xml not found or corrupted\r\n");
                }
            }
            // On the performance tab, old stats are cleared and the charts shown are switched to
            // match the current mode.
            if (MainTab.SelectedTab == PerformancePage)
            {
                clearNodePerformance();
            }
            if (MainTab.SelectedTab == PerformancePage)
            {
                updateNodePerformanceConfig();
            }
        }
        private void updateNodePerformanceConfig()
        {
            // 6LP mode shows the active-time graph and sleep label in place of the
            // channel-activity chart, and renames the duration caption.
            if (Is6LP == true)
            {
                ChanActivityChart.Visible = false;
                lblchanActivityGraph.Visible = false;
                lblSleeptime.Visible = true;
                ANode_ActiveGraph.Visible = true;
                lblmsgDuration.Text = "Active duration";
            }
            else
            {
                ChanActivityChart.Visible = true;
                lblchanActivityGraph.Visible = true;
                lblSleeptime.Visible = false;
                ANode_ActiveGraph.Visible = false;
                lblmsgDuration.Text = "Message duration(%)";
            }
        }
        private void plotSensorDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // SelectedField is used as the Sensor Data combo index, which assumes both lists
                // are in WSNetwork order. Setting it runs that combo's handler, and then tab 3
                // (Sensor Data) is shown.
                if (mRunParmas.SelectedField >= WSNetwork.GetNoOfNodes) return;
                cmbNodeAddrsList.SelectedIndex = (int)mRunParmas.SelectedField;
                MainTab.SelectedIndex = 3; 
            }
            catch
            { }

        }
        private void StreamDataRTB_MouseMove(object sender, MouseEventArgs e)
        {
            try
            {
                // Keeps the caret at the end of the text and the colour blue while the mouse moves
                // over the box.
                if (StreamDataRTB.Text.Length > 0)
                {
                    StreamDataRTB.SelectionStart = (StreamDataRTB.Text.Length) - 1;
                    StreamDataRTB.SelectionLength = 0;
                    StreamDataRTB.Select(StreamDataRTB.Text.Length, 0);
                    StreamDataRTB.ForeColor =System.Drawing.Color.Blue;

                }
            }
            catch
            { }
        }

        private void DeviceDetailsDG_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
                // A click on any cell records its row as the selected node slot, which the context
                // menu actions then read.
                mRunParmas.SelectedField = (UInt32)e.RowIndex;
        }

        private void GetPerformanceTS_Click(object sender, EventArgs e)
        {
            try
            {
                // Setting the performance combo runs its handler, which clears the stats and
                // updates the menu header. Tab 2 is Node Performance.
                if (mRunParmas.SelectedField >= WSNetwork.GetNoOfNodes) return;
                cmbNodeAddrsListperf.SelectedIndex = (int)(mRunParmas.SelectedField);
                MainTab.SelectedIndex = 2;
            }
            catch
            { }
        }

        //Binds this a likewise command based on the column selected
        private void BindToAdrTS_Click(object sender, EventArgs e)
        {
           // The designer hides this item. It fills the bind list with the selected node as target
           // and every stored node as a candidate; the loop stops at the first slot without a
           // stored packet. Picking an address calls ChangeBindAdrStrTB.
           try
           { 
                byte[] OrigBuf = new byte[128];
                mBindList.ClearDeviceList();
                if (WSNetwork.GetOTADataPack(mRunParmas.SelectedField, ref OrigBuf) == false) return; 
                mBindList.AddTargetDeviceAdr(TalbeRel.OTAPacketParts.GetIPv6AdrString(ref OrigBuf));
                 DeviceAdrTB.Text = TalbeRel.OTAPacketParts.GetIPv6AdrString(ref OrigBuf);
                for (UInt32 i = 0; i < WSNetwork.GetNoOfNodes; i++)
                {
                    if (WSNetwork.GetOTADataPack(i, ref OrigBuf) == false) return; 
                    mBindList.AddDeviceDataAndShow(WSNetwork.GetAdrString(i),
                                                   WSNetwork.GetFormatedRegData(i), i);

                }
            }
            catch
            { }

        }

        

        private void SendCmdTS_Click(object sender, EventArgs e)
        {
            try
            {
                // Copies the selected node's orbit and address into the Config page and switches
                // to tab 4. Because the address is no longer the broadcast text, the tab handler
                // keeps it.
                byte[] OrigBuf = new byte[128];
                if (mRunParmas.SelectedField >= WSNetwork.GetNoOfNodes) return;
                if (!WSNetwork.GetOTADataPack(mRunParmas.SelectedField, ref OrigBuf))
                    return;
                // NWOrbitLB holds items 0 to ANODE_MAX_NETWORK_ORBIT, so an orbit above that
                // throws, and the catch leaves the address and the tab unchanged.
                NWOrbitLB.SelectedIndex = TalbeRel.OTAPacketParts.GetOrbit(ref OrigBuf);
                DeviceAdrTB.Text = TalbeRel.OTAPacketParts.GetIPv6AdrString(ref OrigBuf);
                MainTab.SelectedIndex = 4;
            }
            catch
            { }
        }

        private void deleteNodeFrmNWview_Click(object sender, EventArgs e)
        {
            try
            {
           
                // The designer hides this item. It removes the selected node from the table, the
                // network array and all three combo boxes, using both the dashed and colon address
                // forms. Table rows below the removed one move up one index.
                byte[] OrigBuf = new byte[128];
                byte[] IPv6Adr = new byte[8];

                if (WSNetwork.GetOTADataPack(mRunParmas.SelectedField, ref OrigBuf) == false) return;
                TalbeRel.OTAPacketParts.GetIPv6Adr(ref OrigBuf, ref IPv6Adr);
                 UInt32 CurrentIndex = mRunParmas.SelectedField;
                 DeviceDetailsDG.Rows.RemoveAt((int)CurrentIndex);
                WSNetwork.DeleteNodeInNetworkAry(IPv6Adr);
                cmbNodeAddrsList.Items.Remove(BitConverter.ToString(IPv6Adr));
                cmbNodeAddrsListperf.Items.Remove(BitConverter.ToString(IPv6Adr));
                string adr = BitConverter.ToString(IPv6Adr).Replace("-", ":");
                DeviceAdrTB.Items.Remove(adr);
            }
            catch 
            { }
         }

        private void DeviceDetailsDG_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {

        }

    }
}
