using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Microsoft.VisualBasic.PowerPacks;
using TalbeRel;
using ValnoLio.Properties;
using _6LowAN_Demo_Kit;

namespace ValnoLio
{
    /// <summary>
    /// The Configuration view's controls, its construction and the members the view's other parts
    /// call.
    /// </summary>
    public partial class Configuration
    {
        internal const int WM_DEVICECHANGE = 0x0219;
        internal const int DBT_DEVICEARRIVAL = 0x8000;
        internal const int DBT_DEVICEREMOVECOMPLETE = 0x8004;

        public UARTComm ComDevice;
        private DeviceConfig mDeviceConfig = new DeviceConfig();
        private WiredNW mWiredData = new WiredNW();
        private RunParms mRunParmas;
        private _3_Node_Demo obj3NodeDemo;
        private WSNDemoMain objWSNDemoMain;
        private TransceiverForm mTransceiverForm = new TransceiverForm();
        private UpdateCommInfo CommDelegate;
        private UpdateDescInfo CommDescDelegate;
        private readonly object objlockingCOMRx = new object();
        private readonly object objlockingCOMErr = new object();
        private readonly object objlockingCOMDisc = new object();
        private List<DeviceCOMPortsList> ListDeviceCOMPortsList = new List<DeviceCOMPortsList>();
        private USBDevConnected mUSBConnected;
        private USBDevRemoved mUSBRemoved;
        private bool IsFrom3NodeDemo;
        private bool ISOnlyGet3Node;
        private bool deviceInit;
        private ChangeSource mChangeSource = ChangeSource.CS_UI;
        private bool mListsAre6LOWPAN = Is6LOWPAN;

        public Configuration(WSNDemoMain DemoMain)
        {
            objWSNDemoMain = DemoMain;
            mRunParmas.Bandlist = new List<string>();
            mRunParmas.UpPHYlist = new List<string>();
            mRunParmas.DwPHYlist = new List<string>();
            mRunParmas.DeviceTypeList = new List<string>();
            InitializeComponent();
            ComDevice = setCOMObject(new UARTComm());
            CommDelegate = new UpdateCommInfo(CommRxHandler);
            CommDescDelegate = new UpdateDescInfo(CommDescHandler);
            mUSBConnected = new USBDevConnected(USBDetected);
            mUSBRemoved = new USBDevRemoved(USBRemoved);
            obj3NodeDemo = _3_Node_Demo.Instance(this);
            SetUpControls();
            LoadStructAndDispWithDefaults();
            BindWriteBack();
        }

        #region Controls

        private IContainer components = new Container();
        private Timer ClosingTimer;
        private NotifyIcon USBDetectNotify;
        private Button FndDevBtn = new Button();
        private PictureBox DeviceFndPB = new PictureBox();
        private PictureBox DevicePictPB = new PictureBox();
        private ListBox AvailableDevicesLB = new ListBox();
        private Button ReadNodeBtn = new Button();
        private Button UpdateEPParamBtn = new Button();
        private Button RstBtn = new Button();
        private Button EraseBtn = new Button();
        private TextBox StatusTB = new TextBox();
        private TabControl DeviceTabs = new TabControl();
        private TabPage TabBS = new TabPage("ADRadioNet");
        private TabPage Tab6LOWPAN = new TabPage("6LoWPAN");

        private RadioButton EndPointRB = new RadioButton();
        private RadioButton RouterRB = new RadioButton();
        private RadioButton CenterPointRB = new RadioButton();
        private RadioButton SnifferRB = new RadioButton();
        private CheckBox RouterCB = new CheckBox();
        private TextBox DeviceVerTB = new TextBox();
        private TextBox NodeDescriptionTB = new TextBox();
        private TextBox GWURL_TB = new TextBox();
        private TextBox Res_TB = new TextBox();
        private ListBox DeviceTypeLB = new ListBox();
        private TextBox DeviceTypeDescTB = new TextBox();
        private NumericUpDown OrbitNud = new NumericUpDown();
        private NumericUpDown PANID_NUD = new NumericUpDown();
        private NumericUpDown SecondsSelector = new NumericUpDown();
        private ComboBox DWBandListCB = new ComboBox();
        private ComboBox DW_PHY_CB = new ComboBox();
        private ComboBox UP_PHY_CB = new ComboBox();
        private RadioButton[] DnChanAryRB = new RadioButton[9];
        private CheckBox[] UpChanAryCB = new CheckBox[9];
        private NumericUpDown MaxTxPwr = new NumericUpDown();
        private NumericUpDown GoodCCAQtySB = new NumericUpDown();
        private NumericUpDown TotalCCASB = new NumericUpDown();
        private NumericUpDown CCALimTB = new NumericUpDown();
        private NumericUpDown RSSLimTB = new NumericUpDown();
        private NumericUpDown RepeatSleepLimTB = new NumericUpDown();
        private NumericUpDown LostRepeatLimTB = new NumericUpDown();
        private TextBox LatitudeTB = new TextBox();
        private TextBox LongitudeTB = new TextBox();
        private IPv4Field IPv4ServerField = new IPv4Field();
        private CheckBox ReserverCB2 = new CheckBox();
        private CheckBox EncryptionCB = new CheckBox();
        private CheckBox AutoTxPwrCB = new CheckBox();
        private CheckBox SelfOrgCB = new CheckBox();
        private CheckBox HiPwrCB = new CheckBox();
        private CheckBox SleepyNodeCB = new CheckBox();
        private CheckBox NoPANID_CB = new CheckBox();
        private CheckBox InternetCB = new CheckBox();
        private CheckBox UseFixedServerIPCB = new CheckBox();
        private TabControl DestAdrDV = new TabControl();
        private TabPage TabAdr = new TabPage("Addresses and key");
        private TabPage TabIP = new TabPage("Wired IP");
        private DataGridView DeviceAdrDV = new DataGridView();
        private DataGridView BindAdrDV = new DataGridView();
        private DataGridView AESKeyDG = new DataGridView();
        private IPv4Field iPv4Host = new IPv4Field();
        private IPv4Field iPv4Server = new IPv4Field();
        private RectangleShape ServerConnRect = new RectangleShape();
        private RectangleShape ServerRespRect = new RectangleShape();
        private RectangleShape AccStatusRect = new RectangleShape();
        private OvalShape DBOkayCir = new OvalShape();
        private TextBox RespTimeTB = new TextBox();
        private TextBox TotalMsgsTB = new TextBox();
        private TextBox BadMsgsTB = new TextBox();

        private RadioButton EndPointRB_6LP = new RadioButton();
        private RadioButton RouterRB_6LP = new RadioButton();
        private RadioButton CenterPointRB_6LP = new RadioButton();
        private RadioButton SnifferRB_6LP = new RadioButton();
        private TextBox DeviceVerTB_6LP = new TextBox();
        private TextBox NodeDescriptionTB_6LP = new TextBox();
        private NumericUpDown OrbitNud_6LP = new NumericUpDown();
        private NumericUpDown PANID_NUD_6LP = new NumericUpDown();
        private NumericUpDown SecondsSelector_6LP = new NumericUpDown();
        private ComboBox DWBandListCB_6LP = new ComboBox();
        private ComboBox DW_PHY_CB_6LP = new ComboBox();
        private NumericUpDown UpDownChanel_6LP = new NumericUpDown();
        private NumericUpDown NUDTxPower = new NumericUpDown();
        private CheckBox HiPwrCB_6LP = new CheckBox();
        private DataGridView DeviceAdrDV_6LP = new DataGridView();
        private DataGridView IPv6Prefix_6LP = new DataGridView();

        // RF test mode: no control of the view reaches it.
        private RadioButton TXModeRB1 = new RadioButton();
        private RadioButton TXModeRB2 = new RadioButton();
        private RadioButton TXModeRB3 = new RadioButton();
        private RadioButton TXModeRB4 = new RadioButton();
        private NumericUpDown TestFreqUD = new NumericUpDown();
        private NumericUpDown TestFreqLevelUD = new NumericUpDown();

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        private T Place<T>(Control Parent, T Ctl, string Name, int X, int Y, int Width, int Height = 21, string Text = null) where T : Control
        {
            Ctl.Name = Name;
            Ctl.SetBounds(X, Y, Width, Height);
            if (Text != null)
                Ctl.Text = Text;
            Parent.Controls.Add(Ctl);
            return Ctl;
        }

        /// <summary>
        /// A labelled field in one of three columns of a page.
        /// </summary>
        private T Field<T>(Control Parent, string Caption, T Ctl, string Name, int Col, int Row, int Width = 80) where T : Control
        {
            Parent.Controls.Add(new Label { Text = Caption, Location = new Point(8 + Col * 232, 13 + Row * 27), AutoSize = true });
            return Place(Parent, Ctl, Name, 112 + Col * 232, 10 + Row * 27, Width);
        }

        private static void Limits(NumericUpDown Ctl, decimal Minimum, decimal Maximum)
        {
            Ctl.Minimum = Minimum;
            Ctl.Maximum = Maximum;
        }

        private static void AddressGrid(DataGridView Grid, int Cells)
        {
            Grid.ColumnCount = Cells;
            foreach (DataGridViewColumn column in Grid.Columns)
                column.Width = 26;
            Grid.ColumnHeadersVisible = false;
            Grid.RowHeadersVisible = false;
            Grid.AllowUserToAddRows = false;
            Grid.Rows.Add();
        }

        private void InitializeComponent()
        {
            SuspendLayout();
            Name = "Configuration";
            Text = "Configuration";
            ClientSize = new Size(980, 600);
            ClosingTimer = new Timer(components);
            ClosingTimer.Interval = 5;
            ClosingTimer.Tick += ClosingTimer_Tick;
            ClosingTimer.Enabled = true;
            USBDetectNotify = new NotifyIcon(components);
            USBDetectNotify.Icon = Resources.analog;
            USBDetectNotify.Text = "SYSANO-UI";

            Place(this, FndDevBtn, "FndDevBtn", 10, 10, 100, 28, "Find Devices").Click += FndDevBtn_Click;
            Place(this, DeviceFndPB, "DeviceFndPB", 120, 4, 48, 48).Image = Resources.No_device;
            Place(this, DevicePictPB, "DevicePictPB", 172, 4, 48, 48);
            Place(this, AvailableDevicesLB, "AvailableDevicesLB", 10, 58, 210, 110);
            AvailableDevicesLB.SelectedIndexChanged += AvailableDevicesCB_SelectedIndexChanged;
            AvailableDevicesLB.MouseClick += AvailableDevicesCB_MouseClick;
            Place(this, ReadNodeBtn, "ReadNodeBtn", 10, 176, 100, 28, "Read").Click += ReadNodeBtn_Click;
            Place(this, UpdateEPParamBtn, "UpdateEPParamBtn", 120, 176, 100, 28, "Update").Click += UpdateEPParamBtn_Click;
            Place(this, RstBtn, "RstBtn", 10, 210, 100, 28, "Reset").Click += RstBtn_Click;
            Place(this, EraseBtn, "EraseBtn", 120, 210, 100, 28, "ERASE").Click += EraseBtn_Click;
            Place(this, StatusTB, "StatusTB", 10, 246, 210, 344).Multiline = true;
            StatusTB.ScrollBars = ScrollBars.Vertical;
            Place(this, DeviceTabs, "DeviceTabs", 230, 6, 744, 588);
            DeviceTabs.TabPages.Add(TabBS);
            DeviceTabs.TabPages.Add(Tab6LOWPAN);
            TabBS.Name = "TabBS";
            Tab6LOWPAN.Name = "Tab6LOWPAN";

            // The ADRadioNet page
            Place(TabBS, EndPointRB, "EndPointRB", 10, 8, 90, 21, "End point");
            Place(TabBS, RouterRB, "RouterRB", 110, 8, 80, 21, "Router");
            Place(TabBS, CenterPointRB, "CenterPointRB", 200, 8, 100, 21, "Center point");
            Place(TabBS, SnifferRB, "SnifferRB", 310, 8, 80, 21, "Sniffer");
            foreach (RadioButton role in new[] { EndPointRB, RouterRB, CenterPointRB, SnifferRB })
                role.CheckedChanged += NodeFunction_CheckedChanged;
            Place(TabBS, RouterCB, "RouterCB", 400, 8, 90, 21, "Routing").Enabled = false;
            Place(TabBS, DeviceVerTB, "DeviceVerTB", 500, 8, 225).ReadOnly = true;
            Field(TabBS, "Description", NodeDescriptionTB, "NodeDescriptionTB", 0, 1, 300);
            Field(TabBS, "Gateway URL", GWURL_TB, "GWURL_TB", 0, 2, 300);
            Field(TabBS, "Resource", Res_TB, "Res_TB", 0, 3, 300);
            Field(TabBS, "Device type", DeviceTypeLB, "DeviceTypeLB", 0, 4, 200).Height = 50;
            DeviceTypeLB.SelectedIndexChanged += DeviceTypeTB_SelectedIndexChanged;
            Place(TabBS, DeviceTypeDescTB, "DeviceTypeDescTB", 320, 118, 405, 50).Multiline = true;
            Field(TabBS, "Orbit", OrbitNud, "OrbitNud", 0, 6);
            Limits(PANID_NUD, Globals.ANODE_MIN_PANID, Globals.ANODE_MAX_PANID);
            PANID_NUD.Hexadecimal = true;
            Field(TabBS, "PAN ID", PANID_NUD, "PANID_NUD", 1, 6);
            Limits(SecondsSelector, 0, 86398);
            Field(TabBS, "Sleep time (s)", SecondsSelector, "SecondsSelector", 2, 6);
            Field(TabBS, "ISM band", DWBandListCB, "DWBandListCB", 0, 7, 110).DropDownStyle = ComboBoxStyle.DropDownList;
            Field(TabBS, "Down PHY", DW_PHY_CB, "DW_PHY_CB", 1, 7, 110).DropDownStyle = ComboBoxStyle.DropDownList;
            Field(TabBS, "Up PHY", UP_PHY_CB, "UP_PHY_CB", 2, 7, 110).DropDownStyle = ComboBoxStyle.DropDownList;
            GroupBox downChannels = Place(TabBS, new GroupBox(), "DownChannelsGB", 8, 226, 350, 46, "Down channel");
            GroupBox upChannels = Place(TabBS, new GroupBox(), "UpChannelsGB", 370, 226, 355, 46, "Up channels");
            for (int i = 0; i < 9; i++)
            {
                DnChanAryRB[i] = Place(downChannels, new RadioButton(), "DnChanRB" + i, 6 + i * 38, 18, 36, 21, i.ToString());
                UpChanAryCB[i] = Place(upChannels, new CheckBox(), "UpChanCB" + i, 6 + i * 38, 18, 36, 21, i.ToString());
            }
            Limits(MaxTxPwr, Globals.MIN_TXREG_PWR, Globals.MAX_TXREG_PWR);
            Field(TabBS, "Max. Tx power", MaxTxPwr, "MaxTxPwr", 0, 10);
            Limits(GoodCCAQtySB, Globals.ANODE_MIN_CCA_GOODTRIES, Globals.ANODE_MAX_CCA_GOODTRIES);
            Field(TabBS, "Good CCA tries", GoodCCAQtySB, "GoodCCAQtySB", 1, 10);
            Limits(TotalCCASB, Globals.ANODE_MIN_CCA_TOTAL, Globals.ANODE_MAX_CCA_TOTAL);
            Field(TabBS, "Total CCA tries", TotalCCASB, "TotalCCASB", 2, 10);
            Limits(CCALimTB, Globals.ANODE_MIN_CCA_LIM_DBM, Globals.ANODE_MAX_CCA_LIM_DBM);
            Field(TabBS, "CCA limit (dBm)", CCALimTB, "CCALimTB", 0, 11);
            Limits(RSSLimTB, Globals.ANODE_MIN_RSS_LIM_DBM, Globals.ANODE_MAX_RSS_LIM_DBM);
            Field(TabBS, "Min. RSS (dBm)", RSSLimTB, "RSSLimTB", 1, 11);
            Limits(RepeatSleepLimTB, Globals.ANODE_MIN_REPEAT_LIM, Globals.ANODE_MAX_REPEAT_LIM);
            Field(TabBS, "Repeat limit", RepeatSleepLimTB, "RepeatSleepLimTB", 2, 11);
            Limits(LostRepeatLimTB, Globals.ANODE_MIN_REPEAT_LIM, Globals.ANODE_MAX_REPEAT_LIM);
            Field(TabBS, "Lost after", LostRepeatLimTB, "LostRepeatLimTB", 0, 12);
            Field(TabBS, "Latitude", LatitudeTB, "LatitudeTB", 1, 12);
            Field(TabBS, "Longitude", LongitudeTB, "LongitudeTB", 2, 12);
            Field(TabBS, "Server IP", IPv4ServerField, "IPv4ServerField", 0, 13, 196);
            CheckBox[] options = { ReserverCB2, EncryptionCB, AutoTxPwrCB, SelfOrgCB, HiPwrCB, SleepyNodeCB, NoPANID_CB, InternetCB, UseFixedServerIPCB };
            string[] optionNames = { "ReserverCB2", "EncryptionCB", "AutoTxPwrCB", "SelfOrgCB", "HiPwrCB", "SleepyNodeCB", "NoPANID_CB", "InternetCB", "UseFixedServerIPCB" };
            string[] optionTexts = { "Reserved", "Encryption", "Auto Tx power", "Self-organising", "High power", "Sleepy node", "No PAN ID", "Internet", "Fixed server IP" };
            for (int i = 0; i < options.Length; i++)
                Place(TabBS, options[i], optionNames[i], 8 + (i % 5) * 145, 388 + (i / 5) * 24, 140, 21, optionTexts[i]);
            SleepyNodeCB.Enabled = false;
            InternetCB.Enabled = false;
            Place(TabBS, DestAdrDV, "DestAdrDV", 8, 440, 720, 116);
            DestAdrDV.TabPages.Add(TabAdr);
            DestAdrDV.TabPages.Add(TabIP);
            TabAdr.Name = "TabAdr";
            TabIP.Name = "TabIP";
            Field(TabAdr, "Device address", DeviceAdrDV, "DeviceAdrDV", 0, 0, 212).Height = 24;
            Field(TabAdr, "Bind address", BindAdrDV, "BindAdrDV", 0, 1, 212).Height = 24;
            Field(TabAdr, "AES key", AESKeyDG, "AESKeyDG", 0, 2, 420).Height = 24;
            foreach (DataGridView grid in new[] { DeviceAdrDV, BindAdrDV })
                AddressGrid(grid, 8);
            AddressGrid(AESKeyDG, 16);
            Field(TabIP, "Device IP", iPv4Host, "iPv4Host", 0, 0, 196);
            Field(TabIP, "Server IP", iPv4Server, "iPv4Server", 0, 1, 196);
            Place(TabIP, ServerConnRect, "ServerConnRect", 330, 12, 16, 16);
            Place(TabIP, ServerRespRect, "ServerRespRect", 350, 12, 16, 16);
            Place(TabIP, AccStatusRect, "AccStatusRect", 370, 12, 16, 16);
            Place(TabIP, DBOkayCir, "DBOkayCir", 390, 12, 16, 16);
            Field(TabIP, "Response", RespTimeTB, "RespTimeTB", 2, 0);
            Field(TabIP, "Messages", TotalMsgsTB, "TotalMsgsTB", 2, 1);
            Field(TabIP, "Bad messages", BadMsgsTB, "BadMsgsTB", 2, 2);

            // The 6LoWPAN page: the node's role is shown, not chosen here.
            Place(Tab6LOWPAN, EndPointRB_6LP, "EndPointRB_6LP", 10, 8, 90, 21, "Node");
            Place(Tab6LOWPAN, RouterRB_6LP, "RouterRB_6LP", 110, 8, 80, 21, "Router");
            Place(Tab6LOWPAN, CenterPointRB_6LP, "CenterPointRB_6LP", 200, 8, 110, 21, "Border router");
            Place(Tab6LOWPAN, SnifferRB_6LP, "SnifferRB_6LP", 320, 8, 80, 21, "Sniffer");
            foreach (RadioButton role in new[] { EndPointRB_6LP, RouterRB_6LP, CenterPointRB_6LP, SnifferRB_6LP })
                role.Enabled = false;
            Place(Tab6LOWPAN, DeviceVerTB_6LP, "DeviceVerTB_6LP", 420, 8, 305).ReadOnly = true;
            Field(Tab6LOWPAN, "Description", NodeDescriptionTB_6LP, "NodeDescriptionTB_6LP", 0, 1, 300);
            Field(Tab6LOWPAN, "Orbit", OrbitNud_6LP, "OrbitNud_6LP", 0, 2);
            Limits(PANID_NUD_6LP, Globals.ANODE_MIN_PANID, Globals.ANODE_MAX_PANID);
            PANID_NUD_6LP.Hexadecimal = true;
            Field(Tab6LOWPAN, "PAN ID", PANID_NUD_6LP, "PANID_NUD_6LP", 1, 2);
            Limits(SecondsSelector_6LP, 0, 86398);
            Field(Tab6LOWPAN, "Sleep time (s)", SecondsSelector_6LP, "SecondsSelector_6LP", 2, 2);
            Field(Tab6LOWPAN, "ISM band", DWBandListCB_6LP, "DWBandListCB_6LP", 0, 3, 110).DropDownStyle = ComboBoxStyle.DropDownList;
            Field(Tab6LOWPAN, "PHY", DW_PHY_CB_6LP, "DW_PHY_CB_6LP", 1, 3, 110).DropDownStyle = ComboBoxStyle.DropDownList;
            Field(Tab6LOWPAN, "Channel", UpDownChanel_6LP, "UpDownChanel_6LP", 2, 3);
            Field(Tab6LOWPAN, "Tx power", NUDTxPower, "NUDTxPower", 0, 4);
            Place(Tab6LOWPAN, HiPwrCB_6LP, "HiPwrCB_6LP", 240, 118, 140, 21, "High power");
            Field(Tab6LOWPAN, "MAC address", DeviceAdrDV_6LP, "DeviceAdrDV_6LP", 0, 5, 212).Height = 24;
            Field(Tab6LOWPAN, "IPv6 prefix", IPv6Prefix_6LP, "IPv6Prefix_6LP", 0, 6, 212).Height = 24;
            AddressGrid(DeviceAdrDV_6LP, 8);
            AddressGrid(IPv6Prefix_6LP, 8);

            FormClosing += Configuration_FormClosing;
            ResumeLayout(false);
        }

        /// <summary>
        /// A user's change to a control that DispStruct fills goes back into the same member of
        /// mDeviceConfig; DispStruct's own changes (US_PARAM) do not.
        /// </summary>
        private void BindWriteBack()
        {
            Store(OrbitNud, v => mDeviceConfig.DispOrbit = (byte)v);
            Store(OrbitNud_6LP, v => mDeviceConfig.DispOrbit = (byte)v);
            Store(PANID_NUD, v => mDeviceConfig.PANID = (ushort)v);
            Store(PANID_NUD_6LP, v => mDeviceConfig.PANID = (ushort)v);
            Store(SecondsSelector, v => mDeviceConfig.SleepTime_s = (uint)v);
            Store(SecondsSelector_6LP, v => mDeviceConfig.SleepTime_s = (uint)v);
            Store(UpDownChanel_6LP, v => mDeviceConfig.DWChanNo_6LP = (byte)v);
            Store(NUDTxPower, v => mDeviceConfig.MaxTxPwr_6LP = (byte)v);
            Store(MaxTxPwr, v => mDeviceConfig.MaxTxPwr = (byte)v);
            Store(GoodCCAQtySB, v => mDeviceConfig.CCA_GoodTries = (byte)v);
            Store(TotalCCASB, v => mDeviceConfig.CCA_TotalTries = (byte)v);
            Store(CCALimTB, v => mDeviceConfig.CCA_Lim = (sbyte)v);
            Store(RSSLimTB, v => mDeviceConfig.Min_RSS = (sbyte)v);
            Store(RepeatSleepLimTB, v => mDeviceConfig.RepeatLimit = (byte)v);
            Store(LostRepeatLimTB, v => mDeviceConfig.RepeatsTillLost = (byte)v);
            Store(DWBandListCB, i => mDeviceConfig.ISMBand = (byte)i);
            Store(DWBandListCB_6LP, i => mDeviceConfig.ISMBand = (byte)i);
            Store(DW_PHY_CB, i => mDeviceConfig.DWChanPHY = i);
            Store(DW_PHY_CB_6LP, i => mDeviceConfig.DWChanPHY = i);
            Store(UP_PHY_CB, i => mDeviceConfig.UPChanPHY = i);
            Store(LatitudeTB, v => mDeviceConfig.Latitude = v);
            Store(LongitudeTB, v => mDeviceConfig.Longitude = v);
            CheckBox[] mainOptions = { ReserverCB2, EncryptionCB, AutoTxPwrCB, SelfOrgCB, HiPwrCB, HiPwrCB_6LP, NoPANID_CB };
            byte[] mainBits = { 1, 2, 4, 8, 32, 32, 128 };
            for (int i = 0; i < mainOptions.Length; i++)
            {
                CheckBox option = mainOptions[i];
                byte bit = mainBits[i];
                option.CheckedChanged += (sender, e) =>
                {
                    if (mChangeSource == ChangeSource.CS_UI)
                        mDeviceConfig.MainOptions = (byte)(option.Checked ? mDeviceConfig.MainOptions | bit : mDeviceConfig.MainOptions & ~bit);
                };
            }
            InternetCB.CheckedChanged += SecOption_CheckedChanged;
            UseFixedServerIPCB.CheckedChanged += SecOption_CheckedChanged;
            DeviceAdrDV.CellEndEdit += (sender, e) => mDeviceConfig.CheckAdr(Globals.ADRTYPE.ADR_MY, DeviceAdrDV);
            DeviceAdrDV_6LP.CellEndEdit += (sender, e) => mDeviceConfig.CheckAdr(Globals.ADRTYPE.ADR_MY, DeviceAdrDV_6LP);
            BindAdrDV.CellEndEdit += (sender, e) => mDeviceConfig.CheckAdr(Globals.ADRTYPE.ADR_BIND, BindAdrDV);
            IPv6Prefix_6LP.CellEndEdit += (sender, e) => mDeviceConfig.CheckAdr(Globals.ADRTYPE.ADR_BIND, IPv6Prefix_6LP);
            AESKeyDG.CellEndEdit += (sender, e) => mDeviceConfig.CheckAES(AESKeyDG);
            IPv4ServerField.AdrChanged += ServerIPAdr;
            iPv4Server.AdrChanged += ServerIPAdr;
            iPv4Host.AdrChanged += HostIPAdr;
        }

        private void Store(NumericUpDown Ctl, Action<decimal> Member)
        {
            Ctl.ValueChanged += (sender, e) =>
            {
                if (mChangeSource == ChangeSource.CS_UI)
                    Member(Ctl.Value);
            };
        }

        private void Store(ComboBox Ctl, Action<int> Member)
        {
            Ctl.SelectedIndexChanged += (sender, e) =>
            {
                if (mChangeSource == ChangeSource.CS_UI && Ctl.SelectedIndex >= 0)
                    Member(Ctl.SelectedIndex);
            };
        }

        private void Store(TextBox Ctl, Action<float> Member)
        {
            Ctl.TextChanged += (sender, e) =>
            {
                float value;
                if (mChangeSource == ChangeSource.CS_UI && float.TryParse(Ctl.Text, out value))
                    Member(value);
            };
        }

        private void SecOption_CheckedChanged(object sender, EventArgs e)
        {
            if (mChangeSource == ChangeSource.CS_UI)
                mDeviceConfig.SecOptions = (byte)((mDeviceConfig.SecOptions & ~3) | (InternetCB.Checked ? 1 : 0) | (UseFixedServerIPCB.Checked ? 2 : 0));
        }

        /// <summary>
        /// Shows the page of the kind of device just found and hides the other one.
        /// </summary>
        private void SwitchToOtherDevice(TabPage PageToHide)
        {
            TabPage shown = PageToHide == TabBS ? Tab6LOWPAN : TabBS;
            if (!DeviceTabs.TabPages.Contains(shown))
                DeviceTabs.TabPages.Add(shown);
            DeviceTabs.SelectedTab = shown;
            DeviceTabs.TabPages.Remove(PageToHide);
        }

        private void DispDevicePict(Globals.NodeFunction Function, bool Selected)
        {
            switch (Function)
            {
                case Globals.NodeFunction.NF_CENTRALPOINT:
                case Globals.NodeFunction.NF_6LBR:
                case Globals.NodeFunction.NF_FAN_FC_6LBR:
                case Globals.NodeFunction.NF_FAN_CH_6LBR:
                    DevicePictPB.Image = Resources.CP___EPConfig;
                    break;
                case Globals.NodeFunction.NF_ROUTER:
                case Globals.NodeFunction.NF_6LR:
                case Globals.NodeFunction.NF_FAN_FC_6LR:
                case Globals.NodeFunction.NF_FAN_CH_6LR:
                    DevicePictPB.Image = Resources.Router___EPConfig;
                    break;
                case Globals.NodeFunction.NF_ENDPOINT:
                case Globals.NodeFunction.NF_6LN:
                case Globals.NodeFunction.NF_FAN_FC_6LN:
                case Globals.NodeFunction.NF_FAN_CH_6LN:
                    DevicePictPB.Image = Resources.EP_EPConfig;
                    break;
                case Globals.NodeFunction.NF_SNIFFER:
                case Globals.NodeFunction.NF_6LSNIFFER:
                    DevicePictPB.Image = Resources.S_EPConfig;
                    break;
                default:
                    DevicePictPB.Image = Resources.No_device;
                    break;
            }
            DevicePictPB.BorderStyle = Selected ? BorderStyle.FixedSingle : BorderStyle.None;
        }

        private void NotifyiconDetails(string NotifyText, int PortIndex, bool USBRemoved = false)
        {
            USBDetectNotify.Tag = PortIndex;
            USBDetectNotify.BalloonTipText = USBRemoved ? " FDTI Device Unplugged" : " FDTI Device Detected";
            USBDetectNotify.BalloonTipTitle = USBRemoved ? "Device Unplugged" : NotifyText + " Detected";
            USBDetectNotify.BalloonTipIcon = ToolTipIcon.Info;
            USBDetectNotify.Visible = true;
            USBDetectNotify.ShowBalloonTip(300000);
        }

        /// <summary>
        /// Reloads the PHY lists from the channel table of the mode just found, when the mode has
        /// changed since they were loaded, or always when Always is set.
        /// </summary>
        private void UpdateXmlsoptions(bool Always)
        {
            if (!Always && mListsAre6LOWPAN == Is6LOWPAN)
                return;
            mListsAre6LOWPAN = Is6LOWPAN;
            string config = AppDomain.CurrentDomain.BaseDirectory + "\\config\\";
            List<string> phys = new List<string>();
            int maxChannels;
            mChangeSource = ChangeSource.US_PARAM;
            if (Is6LOWPAN)
            {
                mRunParmas.NoOfPHYs = CommonForms.LoadPHYList6LP(File.ReadAllText(config + "ADRadioNetISMChanTable_6LP.xml"), ref phys,
                                                                 DWBandListCB_6LP.Items[Math.Max(0, DWBandListCB_6LP.SelectedIndex)].ToString(), out maxChannels);
                DW_PHY_CB_6LP.DataSource = phys;
            }
            else
                mRunParmas.NoOfPHYs = CommonForms.LoadPHYList(File.ReadAllText(config + "ADRadioNetISMChanTable.xml"), ref phys);
            mRunParmas.DwPHYlist = phys;
            DW_PHY_CB.DataSource = phys;
            mChangeSource = ChangeSource.CS_UI;
        }

        /// <summary>
        /// Selecting a device opens its port and reads its configuration.
        /// </summary>
        private void OnDeviceSelection()
        {
            if (mRunParmas.NoOfDevices > 0 && ComDevice.checkPortValid(AvailableDevicesLB.SelectedIndex))
                GetConfiguration(AvailableDevicesLB.SelectedIndex);
        }

        /// <summary>
        /// Opens the selected device's port again when the view takes the port back from the
        /// monitor.
        /// </summary>
        public void ReopenSelectedPort()
        {
            if (ComDevice.checkPortValid(AvailableDevicesLB.SelectedIndex))
                ComDevice.InitPort(AvailableDevicesLB.SelectedIndex);
        }

        /// <summary>
        /// Hands the open port to the Wireshark bridge.
        /// </summary>
        private void WiresharkLaunch()
        {
            string port = ComDevice.comPort.PortName;
            ComDevice.comPort.Close();
            new ValnoLio.Classes.wsbridge().LaunchWireshark(port);
        }

        /// <summary>
        /// The demo was left with Cancel or closed: back to this view.
        /// </summary>
        public void Close3NodeDemo()
        {
            IsFrom3NodeDemo = false;
            objWSNDemoMain.ShowForm();
        }

        /// <summary>
        /// The demo checked out: hand over to the monitor view.
        /// </summary>
        public void set3NodeDemo()
        {
            IsFrom3NodeDemo = false;
            objWSNDemoMain.ShowMonitor();
        }

        /// <summary>
        /// As the monitor does: the selected device's port names the loader's port and is closed so
        /// that the firmware form can open it. The demo's device list is its own, so started from
        /// the demo the port is picked in the firmware form, and the demo comes back when that
        /// form is closed.
        /// </summary>
        public void launchFirmwareUpdate(bool From3NodeDemo)
        {
            if (!From3NodeDemo && ComDevice.checkPortValid(AvailableDevicesLB.SelectedIndex))
            {
                ComDevice.InitPort(AvailableDevicesLB.SelectedIndex);
                ValnoLio.FirmwareUpdate.Constants.PRIMARY_PORT = ComDevice.comPort.PortName;
                ComDevice.comPort.Close();
            }
            ValnoLio.FirmwareUpdate.FirmwareUpdate firmware = ValnoLio.FirmwareUpdate.FirmwareUpdate.Instance();
            firmware.showform(this);
            firmware.BringToFront();
            if (From3NodeDemo)
                firmware.FormClosed += (sender, e) => obj3NodeDemo.Show();
        }

        /// <summary>
        /// Once a close request has marked the form as waiting, the port is shut and the close is
        /// let through.
        /// </summary>
        private void ClosingTimer_Tick(object sender, EventArgs e)
        {
            if (mRunParmas.FrmClosing == (int)Globals.FRMCLOSING.FRM_CLOSING_WAITING_FOR_COMPLETE)
            {
                if (ComDevice.comPort != null)
                    ComDevice.comPort.Close();
                mRunParmas.FrmClosing = (int)Globals.FRMCLOSING.FRM_CLOSING_COM_DONE;
                Application.Exit();
            }
        }
    }
}
