/*
 * Runs a tabbed wizard window where the user reads setup instructions, reads the stored
 * configuration of three radio nodes one at a time, and checks that the three configurations fit
 * together before handing control back to the owning Configuration object. Device names arrive
 * through loadlstDevices and FindDevice. A Connect click asks Configuration.GetConfiguration to
 * read the selected device, and loadDeviceDescription renames each read device to a role and
 * stores it in lstobjDevices. Validate runs one of four rule sets, chosen by _Is6LoWPAN and
 * strDemoMode, and marks each role with a success or error image. On success the button becomes
 * Next>>, which hides the window and calls set3NodeDemo. One window is shared through the static
 * Instance methods, and closing only hides it, so state such as strDemoMode lives on between uses.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using ValnoLio;

namespace _6LowAN_Demo_Kit
{
    public class _3_Node_Demo : Form
    {
        /// <summary>
        /// Single shared window returned by both Instance overloads. It is created on the first
        /// call and never reset in this class. Because FormClosing cancels the close and only hides
        /// the form, the object stays usable for later calls.
        /// </summary>
        private static _3_Node_Demo _instance;

        /// <summary>
        /// Static flag that FormClosing sets back to false. It is shared by all code that reads
        /// _3_Node_Demo.IsDemoStarted, not tied to one window object.
        /// </summary>
        public static bool IsDemoStarted = false;
        /// <summary>
        /// Set once a list entry whose text contains "Edge" has been recorded by
        /// btnNextCommand_Click. checkEdgeRouter reads it to decide whether only that entry may be
        /// connected or every unrecorded entry may be. The simulation and hardware mode buttons
        /// reset it to false.
        /// </summary>
        private bool EdgeRouterStarted = false;
        /// <summary>
        /// Worker set up in both constructors to report progress and accept cancellation. Its
        /// DoWork waits about 1.5 seconds and reports progress once, and the progress handler then
        /// requests cancellation.
        /// </summary>
        private BackgroundWorker _BackgroundWorker = new BackgroundWorker();
        /// <summary>
        /// Distinct names of list entries recorded by btnNextCommand_Click; three names move the
        /// wizard to the executed tab. Cleared whenever simulation or hardware mode is chosen.
        /// </summary>
        private List<string> DeviceStarted = new List<string>();
        /// <summary>
        /// This flag picks the instruction text in the constructors and setDemoName, the validator
        /// in ValidateDevices and the labels in refreshlabels, and it is passed on to
        /// ConfigureFrom3NodeDemo. setDemoName is the only method here that changes it.
        /// </summary>
        private bool _Is6LoWPAN = true; // True for AD6LoWPAN System False for ADRadioNet System
        /// <summary>
        /// Three-letter code of the chosen 6LoWPAN layout, set only by
        /// cmbDemoMode_SelectedIndexChanged: BNN for border router with two nodes, BRN for border
        /// router, router and node, BSN for border router, sniffer and node. While it is empty,
        /// ValidateDevices leaves lblComments unchanged, loadDeviceDescription rejects routers and
        /// sniffers, and getDetectedDevices still looks hosts up under Node.
        /// </summary>
        string strDemoMode = string.Empty;

        /// <summary>
        /// Form size captured right after InitializeComponent, before any resizing. Every later
        /// resize is a percentage of these two values, so they act as the base size for the whole
        /// life of the window.
        /// </summary>
        private int height, width;
        /// <summary>
        /// Owner object that reads and configures devices and receives this window's close,
        /// configure, firmware and demo-start requests. Only the constructor that takes a
        /// Configuration sets it.
        /// </summary>
        private Configuration objConfig = null;
        /// <summary>
        /// Static lock taken around some edits and reads of lstdevices and DeviceStarted. It only
        /// orders those blocks against each other: loadlstDevices, FindDevice and
        /// RefreshDeviceListForMultipleNodes change the list without taking it.
        /// </summary>
        private static readonly Object lcklstdevices = new Object();

        /// <summary>
        /// Devices whose configuration has been read in the 3 node demo.
        /// </summary>
        public List<DetectedDevices> lstobjDevices;

        /// <summary>
        /// This flag is to check whether device list found in hardware for Intermediate screen.
        /// </summary>
        public bool ishardwareMode = false;
        /// <summary>
        /// To store available hardware devices as list.
        /// </summary>
        public List<string> HardwareDevices = new List<string>();

        /// <summary>
        /// Reference class of 3-Node Demo
        /// </summary>
        /// <param name="objConfigtemp">Objects of configuration class</param>
        /// <returns>Object of this class</returns>
        public static _3_Node_Demo Instance(Configuration objConfigtemp)
        {
            // The first call decides which Configuration the window gets. When an instance already
            // exists, objConfigtemp is ignored and the existing window is returned.
            if (_instance == null)
            {
                _instance = new _3_Node_Demo(objConfigtemp);
            }
            return _instance;
        }

        /// <summary>
        /// Reference class of 3-Node Demo
        /// </summary>
        /// <returns>Object of this class</returns>
        public static _3_Node_Demo Instance()
        {
            // Returns the shared window if either overload has already made it. Only when none
            // exists does it build one with the parameterless constructor, which receives no
            // Configuration.
            if (_instance == null)
            {
                _instance = new _3_Node_Demo();
            }
            return _instance;
        }

        /// <summary>
        /// Reference class of 3-Node Demo
        /// </summary>
        public _3_Node_Demo()
        {
            // InitializeComponent must run first. It creates rtxtInstructions, DeviceOptins and
            // the other controls the rest of the constructor writes to, and it sets the designer
            // size read next.
            InitializeComponent();
            // height and width keep the size right after the designer layout; later code derives
            // the 90% and 92% window sizes from these two values.
            height = this.Size.Height;
            width = this.Size.Width;
            // The starting instruction text depends on _Is6LoWPAN and, for the other network type,
            // on an app setting. setDemoName replaces the text in both of its branches, so this is
            // only the text shown before a mode is set.
            if (_Is6LoWPAN)
            {
                rtxtInstructions.Text = "\u2022    Hardware Requirement:\n" + "       1.\tEV-ADRN-WSN-1Z kit\n" + "                     a.\tBUNCH WSN boards \t- 2 no’s.\n" + "                     b.\tEVAL-ADuCRF101-MK\t- 1 no.\n" + "                     c.\tUSB-SWD/UART-EMUZ\t- 1 no.\n" + "                     d.\tMini-USB cable \n" + "       2.\t3V lithium battery (CR2032) \t- 2 no’s.\n\n" + "\u2022    3 Node Demo Constituents:\n" + "      AD6LoWPAN typically uses the following 3 types of motes in the network. \n" + "       1.\tBorder Router (6LBR): The data collector unit, destination node for all the data in PAN. \n" + "       2.\tRouter (6LR): Routes data to Border Router and used to extend the network.\n" + "       3.\tHost (6LN):  Sensor mote, collects data from sensors and transmits to Border Router (directly or via Router). \n" + "                And another type of node to capture packets for debugging purpose.\n" + "       4.\tSniffer: Sniffs 6LoWPAN packets on the channel configured and pipes the packets to serial port which can be viewed on Wireshark packet capturing tool \n" + "                (need to be installed explicitly).\n\n" + " \u2022    3 Node Demo Setup:\n" + "       1.\tFollow the below procedure one by one for each node.\n" + "                      a.\tMake sure to select the Demo Mode as “Border Router- Node -Node”\n" + "                      b.\tConnect the Host device to PC. If the device is not detected automatically, click on “Find Devices” button.\n" + "                      c.\tOnce the device is detected, it will be listed under “Find Devices” button.\n" + "                      d.\tSelect the device and click on “Connect” button.\n" + "                      e.\tThe configuration of the device will be filled in the “Host” field.\n" + "                      f.\tDisconnect the Host device from PC \n" + "       2.\tRepeat the above steps with the other two nodes and make sure the configuration of each node is filled in its respective field.\n" + "       3.\tMake sure to set the configuration of each node as mentioned in “Recommended AD6LoWPAN Demo Topology” in \n" + "                “AD6LoWPAN-All-in-One-GettingStartedGuide_v1.0.pdf” document.\n" + "       4.\tConnect Border Router device to PC.\n" + "       5.\tClick on “Validate” button. \n" + "                      a.\tIf the network configuration is proper, the UI automatically navigates to “Monitor and Control” window to evaluate network.\n" + "                      b.\tIf the network configuration is not proper the UI will indicate the problem. User can change the configuration of the device \n" + "                                by doing Right Click and select “Configure device” option. The 3-node demo can be revalidated once the configuration is done.\n";
            }
            else
            {
                // The app setting is lower-cased and trimmed, so " TRUE " also selects the first
                // kit's text, and any other value selects the second. If the key is missing,
                // AppSettings yields null and the ToString call throws out of the constructor.
                if (System.Configuration.ConfigurationManager.AppSettings["ADRadioNet01"].ToString().ToLower().Trim() == "true")
                {
                    rtxtInstructions.Text = "\u2022    Hardware Requirement:\n" + "       1.\tEV-ADRN-WSN-1Z kit\n" + "                     a.\tBUNCH WSN boards \t- 2 no’s.\n" + "                     b.\tEVAL-ADuCRF101-MK\t- 1 no.\n" + "                     c.\tUSB-SWD/UART-EMUZ\t- 1 no.\n" + "                     d.\tMini-USB cable \n" + "       2.\t3V lithium battery (CR2032) \t- 2 no’s.\n\n" + " \u2022   3 Node Demo Constituents:\n" + "       ADRadioNet uses the following 3 types of motes in the network. \n" + "       1.\tCenter Point (CP): The data collector unit, destination node for all the data in PAN. Placed at the 0th orbit, receives data on the downstream PHY.\n" + "       2.\tRouter (R↝): Routes data received on Downstream PHY to Upstream PHY. Can be placed in any orbit from 1 to 15 to extend the range. \n" + "       3.\tEnd Point (EP):  Sensor mote, collects data from sensors and transmits to Center Point on Upstream PHY (directly or via Router). \n\n" + " \u2022   3 Node Demo Setup:\n" + "      1.\tFollow the below procedure one by one for each node.\n" + "                     a.\t    Connect the End Point device to PC. If the device is not detected automatically, click on “Find Devices” button.\n" + "                     b.\t    Once the device is detected, it will be listed under “Find Devices” button.\n" + "                     c.\t    Select the device and click on “Connect” button.\n" + "                     d.\t    The configuration of the device will be filled in the “End point / Node” field.\n" + "                     e.\t    Disconnect the End Point device from PC \n" + "      2.\tRepeat the above steps with the other two nodes and make sure the configuration of each node is filled in its respective field.\n" + "      3.\tMake sure to set the configuration of each node as mentioned in “Recommended ADRadioNet Demo Topology” in “ADRN01-All-in-One-\n" + "                GettingStartedGuide_v2.0.1.pdf” document.\n" + "      4.\tConnect Center point device to PC.\n" + "      5.\tClick on “Validate” button. \n" + "                    a.\t   If the network configuration is proper, the UI automatically navigates to “Monitor and Control” window to evaluate network.\n" + "                    b.\t   If the network configuration is not proper the UI will indicate the problem. User can change the configuration of the device by \n" + "                                   doing Right Click and select “Configure device” option. The 3-node demo can be revalidated once the configuration is done.\n";
                }
                else
                {
                    rtxtInstructions.Text = "\u2022    Hardware Requirement:\n" + "       1.\tEV-ADRN-WSN-2Z kit\n" + "                     a.\tCLUSTER WSN boards \t- 3 no’s.\n" + "                     b.\tuPD78 Breakout board\t- 1 no.\n" + "                     c.\tMini-USB cables\t\t- 2 no's \n" + "       2.\t3V lithium battery (CR2032) \t- 2 no’s.\n\n" + " \u2022   3 Node Demo Constituents:\n" + "       ADRadioNet uses the following 3 types of motes in the network. \n" + "       1.\tCenter Point (CP): The data collector unit, destination node for all the data in PAN. Placed at the 0th orbit, receives data on the downstream PHY.\n" + "       2.\tRouter (R↝): Routes data received on Downstream PHY to Upstream PHY. Can be placed in any orbit from 1 to 15 to extend the range. \n" + "       3.\tEnd Point (EP):  Sensor mote, collects data from sensors and transmits to Center Point on Upstream PHY (directly or via Router). \n\n" + " \u2022   3 Node Demo Setup:\n" + "      1.\tFollow the below procedure one by one for each node.\n" + "                     a.\t    Connect the End Point device to PC. If the device is not detected automatically, click on “Find Devices” button.\n" + "                     b.\t    Once the device is detected, it will be listed under “Find Devices” button.\n" + "                     c.\t    Select the device and click on “Connect” button.\n" + "                     d.\t    The configuration of the device will be filled in the “End point / Node” field.\n" + "                     e.\t    Disconnect the End Point device from PC \n" + "      2.\tRepeat the above steps with the other two nodes and make sure the configuration of each node is filled in its respective field.\n" + "      3.\tMake sure to set the configuration of each node as mentioned in “Recommended ADRadioNet Demo Topology” in “ADRN02-All-in-One-\n" + "                GettingStartedGuide_v2.0.1.pdf” document.\n" + "      4.\tConnect Center point device to PC.\n" + "      5.\tClick on “Validate” button. \n" + "                    a.\t   If the network configuration is proper, the UI automatically navigates to “Monitor and Control” window to evaluate network.\n" + "                    b.\t   If the network configuration is not proper the UI will indicate the problem. User can change the configuration of the device by \n" + "                                   doing Right Click and select “Configure device” option. The 3-node demo can be revalidated once the configuration is done.\n";
                }
            }
            // Both flags must be set before the worker runs: ReportProgress throws if
            // WorkerReportsProgress is false, and CancelAsync throws if WorkerSupportsCancellation
            // is false.
            _BackgroundWorker.WorkerReportsProgress = true;
            _BackgroundWorker.WorkerSupportsCancellation = true;
            // Handlers are attached once per constructor call. Since the window is a singleton,
            // each handler runs once per worker run.
            _BackgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            _BackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);
            // Unless this app setting is "true" in any letter case, the second context menu item
            // is removed. In the designer order that item is Update Firmware, which leaves only
            // Configure Device. This value is not trimmed, unlike the other app setting, so "true
            // " with a trailing space still removes the item.
            if (System.Configuration.ConfigurationManager.AppSettings["NeedFirmwareUpdateOption"].ToString().ToLower() != "true")
            {
                DeviceOptins.Items.RemoveAt(1);
            }
        }

        /// <summary>
        /// Reference class of 3-Node Demo
        /// </summary>
        /// <param name="objConfigtemp">objects of configuration class</param>
        public _3_Node_Demo(Configuration objConfigtemp)
        {
            // Repeats the parameterless constructor's setup and adds three steps that constructor
            // lacks: storing the owner, creating lstobjDevices and locking the window size.
            InitializeComponent();
            height = this.Size.Height;
            width = this.Size.Width;
            if (_Is6LoWPAN)
            {
                rtxtInstructions.Text = "\u2022    Hardware Requirement:\n" + "       1.\tEV-ADRN-WSN-1Z kit\n" + "                     a.\tBUNCH WSN boards \t- 2 no’s.\n" + "                     b.\tEVAL-ADuCRF101-MK\t- 1 no.\n" + "                     c.\tUSB-SWD/UART-EMUZ\t- 1 no.\n" + "                     d.\tMini-USB cable \n" + "       2.\t3V lithium battery (CR2032) \t- 2 no’s.\n\n" + "\u2022    3 Node Demo Constituents:\n" + "      AD6LoWPAN typically uses the following 3 types of motes in the network. \n" + "       1.\tBorder Router (6LBR): The data collector unit, destination node for all the data in PAN. \n" + "       2.\tRouter (6LR): Routes data to Border Router and used to extend the network.\n" + "       3.\tHost (6LN):  Sensor mote, collects data from sensors and transmits to Border Router (directly or via Router). \n" + "                And another type of node to capture packets for debugging purpose.\n" + "       4.\tSniffer: Sniffs 6LoWPAN packets on the channel configured and pipes the packets to serial port which can be viewed on Wireshark packet capturing tool \n" + "                (need to be installed explicitly).\n\n" + " \u2022    3 Node Demo Setup:\n" + "       1.\tFollow the below procedure one by one for each node.\n" + "                      a.\tMake sure to select the Demo Mode as “Border Router- Node -Node”\n" + "                      b.\tConnect the Host device to PC. If the device is not detected automatically, click on “Find Devices” button.\n" + "                      c.\tOnce the device is detected, it will be listed under “Find Devices” button.\n" + "                      d.\tSelect the device and click on “Connect” button.\n" + "                      e.\tThe configuration of the device will be filled in the “Host” field.\n" + "                      f.\tDisconnect the Host device from PC \n" + "       2.\tRepeat the above steps with the other two nodes and make sure the configuration of each node is filled in its respective field.\n" + "       3.\tMake sure to set the configuration of each node as mentioned in “Recommended AD6LoWPAN Demo Topology” in \n" + "                “AD6LoWPAN-All-in-One-GettingStartedGuide_v1.0.pdf” document.\n" + "       4.\tConnect Border Router device to PC.\n" + "       5.\tClick on “Validate” button. \n" + "                      a.\tIf the network configuration is proper, the UI automatically navigates to “Monitor and Control” window to evaluate network.\n" + "                      b.\tIf the network configuration is not proper the UI will indicate the problem. User can change the configuration of the device \n" + "                                by doing Right Click and select “Configure device” option. The 3-node demo can be revalidated once the configuration is done.\n";
            }
            else
            {
                if (System.Configuration.ConfigurationManager.AppSettings["ADRadioNet01"].ToString().ToLower().Trim() == "true")
                {
                    rtxtInstructions.Text = "\u2022    Hardware Requirement:\n" + "       1.\tEV-ADRN-WSN-1Z kit\n" + "                     a.\tBUNCH WSN boards \t- 2 no’s.\n" + "                     b.\tEVAL-ADuCRF101-MK\t- 1 no.\n" + "                     c.\tUSB-SWD/UART-EMUZ\t- 1 no.\n" + "                     d.\tMini-USB cable \n" + "       2.\t3V lithium battery (CR2032) \t- 2 no’s.\n\n" + " \u2022   3 Node Demo Constituents:\n" + "       ADRadioNet uses the following 3 types of motes in the network. \n" + "       1.\tCenter Point (CP): The data collector unit, destination node for all the data in PAN. Placed at the 0th orbit, receives data on the downstream PHY.\n" + "       2.\tRouter (R↝): Routes data received on Downstream PHY to Upstream PHY. Can be placed in any orbit from 1 to 15 to extend the range. \n" + "       3.\tEnd Point (EP):  Sensor mote, collects data from sensors and transmits to Center Point on Upstream PHY (directly or via Router). \n\n" + " \u2022   3 Node Demo Setup:\n" + "      1.\tFollow the below procedure one by one for each node.\n" + "                     a.\t    Connect the End Point device to PC. If the device is not detected automatically, click on “Find Devices” button.\n" + "                     b.\t    Once the device is detected, it will be listed under “Find Devices” button.\n" + "                     c.\t    Select the device and click on “Connect” button.\n" + "                     d.\t    The configuration of the device will be filled in the “End point / Node” field.\n" + "                     e.\t    Disconnect the End Point device from PC \n" + "      2.\tRepeat the above steps with the other two nodes and make sure the configuration of each node is filled in its respective field.\n" + "      3.\tMake sure to set the configuration of each node as mentioned in “Recommended ADRadioNet Demo Topology” in “ADRN01-All-in-One-\n" + "                GettingStartedGuide_v2.0.1.pdf” document.\n" + "      4.\tConnect Center point device to PC.\n" + "      5.\tClick on “Validate” button. \n" + "                    a.\t   If the network configuration is proper, the UI automatically navigates to “Monitor and Control” window to evaluate network.\n" + "                    b.\t   If the network configuration is not proper the UI will indicate the problem. User can change the configuration of the device by \n" + "                                   doing Right Click and select “Configure device” option. The 3-node demo can be revalidated once the configuration is done.\n";
                }
                else
                {
                    rtxtInstructions.Text = "\u2022    Hardware Requirement:\n" + "       1.\tEV-ADRN-WSN-2Z kit\n" + "                     a.\tCLUSTER WSN boards \t- 3 no’s.\n" + "                     b.\tuPD78 Breakout board\t- 1 no.\n" + "                     c.\tMini-USB cables\t\t- 2 no's \n" + "       2.\t3V lithium battery (CR2032) \t- 2 no’s.\n\n" + " \u2022   3 Node Demo Constituents:\n" + "       ADRadioNet uses the following 3 types of motes in the network. \n" + "       1.\tCenter Point (CP): The data collector unit, destination node for all the data in PAN. Placed at the 0th orbit, receives data on the downstream PHY.\n" + "       2.\tRouter (R↝): Routes data received on Downstream PHY to Upstream PHY. Can be placed in any orbit from 1 to 15 to extend the range. \n" + "       3.\tEnd Point (EP):  Sensor mote, collects data from sensors and transmits to Center Point on Upstream PHY (directly or via Router). \n\n" + " \u2022   3 Node Demo Setup:\n" + "      1.\tFollow the below procedure one by one for each node.\n" + "                     a.\t    Connect the End Point device to PC. If the device is not detected automatically, click on “Find Devices” button.\n" + "                     b.\t    Once the device is detected, it will be listed under “Find Devices” button.\n" + "                     c.\t    Select the device and click on “Connect” button.\n" + "                     d.\t    The configuration of the device will be filled in the “End point / Node” field.\n" + "                     e.\t    Disconnect the End Point device from PC \n" + "      2.\tRepeat the above steps with the other two nodes and make sure the configuration of each node is filled in its respective field.\n" + "      3.\tMake sure to set the configuration of each node as mentioned in “Recommended ADRadioNet Demo Topology” in “ADRN02-All-in-One-\n" + "                GettingStartedGuide_v2.0.1.pdf” document.\n" + "      4.\tConnect Center point device to PC.\n" + "      5.\tClick on “Validate” button. \n" + "                    a.\t   If the network configuration is proper, the UI automatically navigates to “Monitor and Control” window to evaluate network.\n" + "                    b.\t   If the network configuration is not proper the UI will indicate the problem. User can change the configuration of the device by \n" + "                                   doing Right Click and select “Configure device” option. The 3-node demo can be revalidated once the configuration is done.\n";
                }
            }
            // objConfig is called by the Cancel, closing, Connect, Find Devices, configure,
            // firmware and demo-start paths, so each of those needs this owner.
            objConfig = objConfigtemp;
            _BackgroundWorker.WorkerReportsProgress = true;
            _BackgroundWorker.WorkerSupportsCancellation = true;
            _BackgroundWorker.DoWork += new DoWorkEventHandler(BackgroundWorker_DoWork);
            _BackgroundWorker.ProgressChanged += new ProgressChangedEventHandler(BackgroundWorker_ProgressChanged);
            // lstobjDevices must exist before clearControls runs from the Load event, because
            // clearControls starts by clearing it. An exception there would be swallowed and skip
            // the rest of the reset.
            lstobjDevices = new List<DetectedDevices>();
            // The arithmetic is integer and multiplies before dividing. A base width of 1031 gives
            // 1031 * 90 = 92790, and 92790 / 100 = 927. Setting MaximumSize and MinimumSize to the
            // same value stops the user from resizing the window.
            this.Size = new Size((width * 90 / 100), height * 90 / 100);
            this.MaximumSize = new Size((width * 90 / 100), height * 90 / 100);
            this.MinimumSize = new Size((width * 90 / 100), height * 90 / 100);
            // Same firmware-option rule as the other constructor; DeviceOptins already has both
            // items here because InitializeComponent built it above.
            if (System.Configuration.ConfigurationManager.AppSettings["NeedFirmwareUpdateOption"].ToString().ToLower() != "true")
            {
                DeviceOptins.Items.RemoveAt(1);
            }
        }

        /// <summary>
        /// Sets 3 Node deome mode to Simulation.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnSimulationMode_Click(object sender, EventArgs e)
        {
            try
            {
                // Simulation mode fills the list with three fixed role names instead of real
                // devices. So the hardware flag, the edge router flag and the record of started
                // devices are all reset before the list is rebuilt.
                ishardwareMode = false;
                EdgeRouterStarted = false;
                DeviceStarted.Clear();
                lock (lcklstdevices)
                {
                    // The list is cleared and rebuilt under lcklstdevices, so another block
                    // holding the same lock never sees it half filled. Selecting index 0 fires
                    // lstdevices_SelectedIndexChanged, which sets the Connect button text for
                    // CenterPoint.
                    lstdevices.Items.Clear();
                    lstdevices.Items.Add("CenterPoint");
                    lstdevices.Items.Add("Router");
                    lstdevices.Items.Add("EndPoint");
                    if (lstdevices.Items.Count > 0)
                    {
                        lstdevices.SelectedIndex = 0;
                    }
                }
                // The intermediate tab is where roles are read, and focus goes to Connect, the
                // next step once a role is selected.
                tabMain.SelectedTab = tbIntermediate;
                btnConnect.Focus();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Sets the form to intro tab.
        /// </summary>
        public void setfirstTab()
        {
            // Lets the owner put the wizard back on the instructions page. Unlike Startfresh, it
            // neither clears controls nor changes the window size.
            tabMain.SelectedTab = tbIntro;
        }

        /// <summary>
        /// Redirects to Intro window.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnbackInt1_Click(object sender, EventArgs e)
        {
            // Going back from the intermediate tab returns to the intro tab at the 90% size
            // through Startfresh. Entered device data stays until a clear.
            Startfresh();
        }

        /// <summary>
        /// Refreshes the 3 Node Demo window.
        /// </summary>
        private void Startfresh()
        {
            try
            {
                // Startfresh changes only the visible tab and the size; lstobjDevices, the text
                // boxes and the list keep their content. Callers that need a full reset, such as
                // btnValidate_Click, call clearControls first.
                tabMain.SelectedTab = tbIntro;
                // The 90% size suits the intro layout. It undoes the wider size that
                // btnProceed_Click sets for the intermediate tab.
                this.Size = new Size((width * 90 / 100), height * 90 / 100);
                this.MaximumSize = new Size((width * 90 / 100), height * 90 / 100);
                this.MinimumSize = new Size((width * 90 / 100), height * 90 / 100);
            }
            catch
            { }
        }

        /// <summary>
        /// Redirects to Mode window.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnProceed_Click(object sender, EventArgs e)
        {
            try
            {
                // clearControls runs with its default of false, which empties the stored
                // configurations and resizes to 90%. The lines below then replace that size with
                // the wider intermediate one.
                clearControls();
                // The device list is emptied here, so nothing can be connected until Find Devices
                // is pressed or the owner calls loadlstDevices.
                lstdevices.Items.Clear();
                // Full base width with 92% height. A base of 1031 by 635 becomes 1031 by 584,
                // since 635 * 92 = 58420 and 58420 / 100 = 584.
                this.Size = new Size(width, height * 92 / 100);
                this.MaximumSize = new Size(width, height * 92 / 100);
                this.MinimumSize = new Size(width, height * 92 / 100);
                tabMain.SelectedTab = tbIntermediate;
                btnSimulationMode.Focus();
            }
            catch
            { }
        }

        /// <summary>
        /// Fires when cancel button is clicked.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            try
            {
                // Clearing before hiding means the next Instance call shows an empty window.
                // Close3NodeDemo then lets the owner react to the window leaving.
                clearControls();
                this.Hide();
                objConfig.Close3NodeDemo();
            }
            catch
            { }
        }

        /// <summary>
        /// Invoke when 3 Node Demo form is shown.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void _3_Node_Demo_Load(object sender, EventArgs e)
        {
            try
            {
                // Load fires only before the form is first shown, so later Show calls on the
                // hidden singleton skip this reset. The close paths clear the controls themselves
                // instead.
                tabMain.SelectedTab = tbIntro;
                btnProceed.Focus();
                clearControls();
            }
            catch
            { }
        }

        #region Background Worker Methods

        /// <summary>
        /// This method will get called upon calling background worker run async method.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void BackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            try
            {
                // A Stopwatch loop with 1 ms sleeps holds the worker thread for at least 1.5
                // seconds. The wait is measured by elapsed time, not by counting sleeps, so slow
                // wake-ups cannot add up past the first check after 1.5 seconds.
                System.Diagnostics.Stopwatch watch = new System.Diagnostics.Stopwatch();
                watch.Start();
                while (watch.Elapsed < TimeSpan.FromSeconds(1.5))
                {
                    Thread.Sleep(1);
                }
                // Progress value 1 carries no data. The report only serves to get back to the
                // thread that started the worker, where BackgroundWorker_ProgressChanged runs.
                _BackgroundWorker.ReportProgress(1);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Background worker callback method.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void BackgroundWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            // CancelAsync only raises the CancellationPending flag; it does not stop the thread,
            // which finishes DoWork by returning after its single report.
            _BackgroundWorker.CancelAsync();
        }
        #endregion

        /// <summary>
        /// Redirect to intermedieate window.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnBacktoIntermediate_Click(object sender, EventArgs e)
        {
            // Returns to the device-reading tab without clearing anything.
            tabMain.SelectedTab = tbIntermediate;
        }
        /// <summary>
        /// Records the selected list entry as started. Once three distinct entries are recorded it
        /// shows the executed tab; otherwise it returns to the intermediate tab with Connect
        /// focused. For example, selecting CenterPoint, Router and EndPoint in turn and clicking
        /// each time gives a count of 3, while clicking CenterPoint twice still counts it once.
        /// With no selection the index is -1, the list access throws, and the catch leaves
        /// everything unchanged.
        /// </summary>
        private void btnNextCommand_Click(object sender, EventArgs e)
        {
            try
            {
                lock (lcklstdevices)
                {
                    // Any entry whose text contains "Edge", matched case-sensitively, marks the
                    // edge router as started. That changes how checkEdgeRouter enables Connect.
                    if (lstdevices.Items[lstdevices.SelectedIndex].ToString().Contains("Edge"))
                    {
                        EdgeRouterStarted = true;
                    }
                    if (!DeviceStarted.Contains(lstdevices.Items[lstdevices.SelectedIndex].ToString()))
                    {
                        DeviceStarted.Add(lstdevices.Items[lstdevices.SelectedIndex].ToString());
                    }
                }
                // The count is of distinct names, so at least three different entries must be
                // recorded. With more than three names the executed tab is still shown.
                if (DeviceStarted.Count >= 3)
                {
                    tabMain.SelectedTab = tbCommandexecuted;
                }
                else
                {
                    tabMain.SelectedTab = tbIntermediate;
                    btnConnect.Focus();
                }
            }
            catch
            { }
        }
        /// <summary>
        /// Enables Connect for the selected entry by the edge-router rule. Before an entry
        /// containing "Edge" is recorded, only such an unrecorded entry can be connected.
        /// Afterwards any unrecorded entry can be, and unless fromEvent is true the selection also
        /// moves one step down the list. Connect is disabled first, so any path that enables
        /// nothing leaves it off.
        /// </summary>
        private void checkEdgeRouter(bool fromEvent = false)
        {
            try
            {
                btnConnect.Enabled = false;
                if (!EdgeRouterStarted)
                {
                    lock (lcklstdevices)
                    {
                        if (lstdevices.SelectedIndex >= 0 && lstdevices.Items[lstdevices.SelectedIndex].ToString().Contains("Edge") && (!DeviceStarted.Contains(lstdevices.Items[lstdevices.SelectedIndex].ToString())))
                        {
                            btnConnect.Enabled = true;
                        }
                    }
                }
                else
                {
                    lock (lcklstdevices)
                    {
                        if (lstdevices.SelectedIndex >= 0)
                        {
                            if (!DeviceStarted.Contains(lstdevices.Items[lstdevices.SelectedIndex].ToString()))
                            {
                                btnConnect.Enabled = true;
                            }
                            // The move is skipped on the last entry and when fromEvent is passed,
                            // since changing SelectedIndex raises SelectedIndexChanged again. With
                            // three entries and index 0 selected, the selection moves to 1; at
                            // index 2 it stays put.
                            if (lstdevices.SelectedIndex + 1 < lstdevices.Items.Count && !fromEvent)
                            {
                                lstdevices.SelectedIndex = lstdevices.SelectedIndex + 1;
                            }
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Manually refereh the device list in 3 Node Demo.
        /// </summary>
        public void lstdevices_Select()
        {
            // Setting the index to -1 and back makes the ListBox raise SelectedIndexChanged, so
            // lstdevices_SelectedIndexChanged reruns its Connect/Update check for the same entry.
            // With nothing selected, nothing happens.
            int temp = lstdevices.SelectedIndex;
            if (temp > -1)
            {
                lstdevices.SelectedIndex = -1;
                lstdevices.SelectedIndex = temp;
            }
        }

        /// <summary>
        /// Invokes when selected device is changed in 3 node demo.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void lstdevices_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // The text is reset to Connect first. It becomes Update only when a configuration
                // is already stored under the role that matches the entry's name.
                btnConnect.Text = "Connect";
                if (lstdevices.SelectedIndex > -1)
                {
                    // Names are matched as lower-case substrings, so the branch order matters.
                    // "border router" also contains "router", and "node 1" and "node 2" also
                    // contain "node", so the more specific tests come first. For example, "Border
                    // Router" reaches the BorderRouter lookup, not the Router one.
                    if (lstdevices.SelectedItem.ToString().ToLower().Contains("center"))
                    {
                        // SingleOrDefault throws if two stored devices share a name, and the catch
                        // then skips the rest, leaving Connect's enabled state unchanged. The
                        // storing paths in loadDeviceDescription keep at most one device per name.
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "CenterPoint") != null)
                        {
                            btnConnect.Text = "Update";
                        }
                    }
                    else if (lstdevices.SelectedItem.ToString().ToLower().Contains("border"))
                    {
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "BorderRouter") != null)
                        {
                            btnConnect.Text = "Update";
                        }
                    }
                    else if (lstdevices.SelectedItem.ToString().ToLower().Contains("router"))
                    {
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Router") != null)
                        {
                            btnConnect.Text = "Update";
                        }
                    }
                    else if (lstdevices.SelectedItem.ToString().ToLower().Contains("end"))
                    {
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "EndPoint") != null)
                        {
                            btnConnect.Text = "Update";
                        }
                    }
                    else if (lstdevices.SelectedItem.ToString().ToLower().Contains("node 1"))
                    {
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node1") != null)
                        {
                            btnConnect.Text = "Update";
                        }
                    }
                    else if (lstdevices.SelectedItem.ToString().ToLower().Contains("node 2"))
                    {
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node2") != null)
                        {
                            btnConnect.Text = "Update";
                        }
                    }
                    else if (lstdevices.SelectedItem.ToString().ToLower().Contains("node"))
                    {
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node") != null)
                        {
                            btnConnect.Text = "Update";
                        }
                    }
                    else if (lstdevices.SelectedItem.ToString().ToLower().Contains("sniffer"))
                    {
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Sniffer") != null)
                        {
                            btnConnect.Text = "Update";
                        }
                    }
                    // Any selected entry enables Connect, whether or not its name matched a role.
                    btnConnect.Enabled = true;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Redirects to Intro window.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnBacktoIntro_Click(object sender, EventArgs e)
        {
            // Returns to the intro tab without the size reset that Startfresh performs.
            tabMain.SelectedTab = tbIntro;
        }

        /// <summary>
        /// Sets 3 Node demo to hardware mode.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnHardwareMode_Click(object sender, EventArgs e)
        {
            try
            {
                // Hardware mode resets the same started-device state as simulation mode but leaves
                // the list alone. refreshHardwareDeviceList fills it from HardwareDevices.
                ishardwareMode = true;
                EdgeRouterStarted = false;
                DeviceStarted.Clear();
                tabMain.SelectedTab = tbIntermediate;
                btnConnect.Focus();
            }
            catch
            { }
        }

        /// <summary>
        /// Refresh hardware devices in 3 node demo.
        /// </summary>
        public void refreshHardwareDeviceList()
        {
            try
            {
                // Outside hardware mode the list is left as it is, though the first entry is still
                // selected below if the list has any.
                if (ishardwareMode)
                {
                    lock (lcklstdevices)
                    {
                        lstdevices.Items.Clear();
                        if (HardwareDevices.Count > 0)
                        {
                            // Entries are added in HardwareDevices order, so the first stored
                            // device becomes the default selection. An empty HardwareDevices
                            // leaves the list empty.
                            foreach (string DeviceName in HardwareDevices)
                            {
                                lstdevices.Items.Add(DeviceName);
                            }
                        }
                    }
                }
                // This part runs outside the lock. Selecting index 0 fires
                // lstdevices_SelectedIndexChanged, which sets the Connect/Update text for that
                // entry.
                if (lstdevices.Items.Count > 0)
                {
                    lstdevices.SelectedIndex = 0;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clear all the controls of the 3 nodes demo.
        /// </summary>
        /// <param name="IsManualClear">True to keep the window size unchanged</param>
        private void clearControls(bool IsManualClear = false)
        {
            try
            {
                // Forgetting every stored configuration means validation starts over with new
                // Connect reads. The three role images go back to error, and Validate loses any
                // Next>> state, so the next Validate click validates again instead of starting the
                // demo.
                lstobjDevices.Clear();
                txtEdgeRouter.Text = String.Empty;
                txtEndpont.Text = String.Empty;
                txtRouter.Text = String.Empty;
                btnConnect.Text = "Connect";
                lblComments.Text = String.Empty;
                btnValidate.Text = "Validate";
                ImgEdgeRouterCheck.Image = ValnoLio.Properties.Resources.error;
                ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                // IsManualClear keeps the current size. The Clear Connections button and mode
                // changes use it so the wider intermediate layout stays in place.
                if (!IsManualClear)
                {
                    // The fixed 940 by 530 step is replaced at once by the 90% size. Because
                    // MinimumSize is set last, the form still reaches that size: with a 90% size
                    // of 927 by 571, Size is first capped to 927 by 530, then the new MaximumSize
                    // and MinimumSize raise it to 927 by 571.
                    this.Size = new Size(940, 530);
                    this.MaximumSize = new Size(940, 530);
                    this.MinimumSize = new Size(940, 530);
                    this.Size = new Size((width * 90 / 100), height * 90 / 100);
                    this.MaximumSize = new Size((width * 90 / 100), height * 90 / 100);
                    this.MinimumSize = new Size((width * 90 / 100), height * 90 / 100);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// This event is handled when 3 node demo form is been closed.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void _3_Node_Demo_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // Cancelling the close and hiding instead keeps the singleton alive for Instance,
                // with its controls and handlers usable on the next Show. clearControls and the
                // IsDemoStarted reset make that next use start empty.
                clearControls();
                IsDemoStarted = false;
                e.Cancel = true;
                this.Hide();
                // Close3NodeDemo tells the owner the window is gone, the same way the Cancel
                // button does.
                objConfig.Close3NodeDemo();
            }
            catch
            { }
        }

        /// <summary>
        /// Populates the device list in the 3 Node demo.
        /// </summary>
        /// <param name="DeviceLB">List of available COM Port Devices</param>
        public void loadlstDevices(ListBox DeviceLB)
        {
            try
            {
                // The list is rebuilt from the given ListBox's items. The foreach casts each item
                // to string, so a non-string item throws, and the catch stops the copy part way.
                lstdevices.Items.Clear();
                // Re-enables the list that FindDevice disabled while it showed "Searching...".
                lstdevices.Enabled = true;
                // Role labels are reset only for the non-6LoWPAN network; in 6LoWPAN mode
                // cmbDemoMode_SelectedIndexChanged sets them.
                if (!_Is6LoWPAN)
                {
                    refreshlabels();
                }
                foreach (string items in DeviceLB.Items)
                {
                    lstdevices.Items.Add(items);
                }
                // In BNN mode, an entry named exactly "Node" triggers an immediate configuration
                // read. FindString returns the first entry that starts with "Node", ignoring case,
                // so with ["Node 1", "Node"] it passes index 0. Without an exact "Node" entry,
                // RefreshDeviceListForMultipleNodes is called with no MAC.
                if (strDemoMode == "BNN")
                {
                    if (lstdevices.Items.Contains("Node"))
                    {
                        objConfig.GetConfiguration(lstdevices.FindString("Node"), true);
                    }
                    else
                    {
                        RefreshDeviceListForMultipleNodes("");
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clears the device list in the ui.
        /// </summary>
        public void clearDeviceList()
        {
            // Only the list is emptied; stored configurations and text boxes remain.
            lstdevices.Items.Clear();
        }

        /// <summary>
        /// Gets the detected device based on the parameter passed.
        /// </summary>
        /// <param name="DeviceType">Device type code</param>
        /// <returns>Matching detected device, or an empty one</returns>
        public DetectedDevices getDetectedDevices(int DeviceType)
        {
            // Starts null so an unmatched code can be detected and replaced by an empty
            // DetectedDevices below.
            DetectedDevices objDetectedDevices = null;
            try
            {
                switch (DeviceType)
                {
                    // An unconfigured node has no role, so it ends up as the empty object.
                    case (int)TalbeRel.Globals.NodeFunction.NF_UNCONFIGURED:
                        break;
                    // NF_ROUTER and NF_6LR both look up the single Router entry, because
                    // loadDeviceDescription stores routers of either network under that one name.
                    case (int)TalbeRel.Globals.NodeFunction.NF_ENDPOINT:
                        objDetectedDevices = lstobjDevices.SingleOrDefault(a => a.DeviceName == "EndPoint");
                        break;
                    case (int)TalbeRel.Globals.NodeFunction.NF_ROUTER:
                        objDetectedDevices = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Router");
                        break;
                    case (int)TalbeRel.Globals.NodeFunction.NF_CENTRALPOINT:
                        objDetectedDevices = lstobjDevices.SingleOrDefault(a => a.DeviceName == "CenterPoint");
                        break;
                    // In BNN mode hosts are stored as Node1 and Node2, never as Node, so a 6LN
                    // code yields the empty object there.
                    case (int)TalbeRel.Globals.NodeFunction.NF_6LN:
                        if (strDemoMode != "BNN")
                        {
                            objDetectedDevices = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node");
                        }
                        break;
                    case (int)TalbeRel.Globals.NodeFunction.NF_6LR:
                        objDetectedDevices = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Router");
                        break;
                    case (int)TalbeRel.Globals.NodeFunction.NF_6LBR:
                        objDetectedDevices = lstobjDevices.SingleOrDefault(a => a.DeviceName == "BorderRouter");
                        break;
                    case (int)TalbeRel.Globals.NodeFunction.NF_6LSNIFFER:
                        objDetectedDevices = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Sniffer");
                        break;
                    default:
                        break;
                }

                // Callers get an empty DetectedDevices rather than null for unknown codes or
                // missing roles. Only an exception, such as SingleOrDefault finding two entries
                // with one name, makes the method return null.
                if (objDetectedDevices == null)
                {
                    objDetectedDevices = new DetectedDevices();
                }
            }
            catch
            {
            }
            return objDetectedDevices;
        }

        /// <summary>
        /// Configurations of all the nodes will be populated in text box of UI.
        /// </summary>
        /// <param name="objDetectedDevices">Device whose configuration was read</param>
        public void loadDeviceDescription(DetectedDevices objDetectedDevices)
        {
            try
            {
                // On entry, DeviceName holds a node-function name such as NF_6LBR. Each case
                // renames the object to its role name, stores it in lstobjDevices and shows its
                // description in that role's text box. Every box gets a monospace font at
                // txtEdgeRouter's size.
                switch (objDetectedDevices.DeviceName)
                {
                    case "NF_CENTRALPOINT":
                        objDetectedDevices.DeviceName = "CenterPoint";
                        // For CenterPoint, Router and EndPoint, an entry already stored is kept
                        // and the new object is not added, though the text box shows the new
                        // description. Validation therefore keeps using the first object stored
                        // under that name until clearControls empties the list.
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "CenterPoint") == null)
                        {
                            lstobjDevices.Add(objDetectedDevices);
                        }
                        txtEdgeRouter.Font = new Font(FontFamily.GenericMonospace, txtEdgeRouter.Font.Size);
                        txtEdgeRouter.Text = objDetectedDevices.getDescription();
                        break;
                    case "NF_ROUTER":
                        objDetectedDevices.DeviceName = "Router";
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Router") == null)
                        {
                            lstobjDevices.Add(objDetectedDevices);
                        }
                        txtRouter.Font = new Font(FontFamily.GenericMonospace, txtEdgeRouter.Font.Size);
                        txtRouter.Text = objDetectedDevices.getDescription();
                        break;
                    case "NF_ENDPOINT":
                        objDetectedDevices.DeviceName = "EndPoint";
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "EndPoint") == null)
                        {
                            lstobjDevices.Add(objDetectedDevices);
                        }
                        txtEndpont.Font = new Font(FontFamily.GenericMonospace, txtEdgeRouter.Font.Size);
                        txtEndpont.Text = objDetectedDevices.getDescription();
                        break;
                    // A border router read replaces any stored BorderRouter, so the newest read is
                    // the one validated. Its text comes from the 6LoWPAN description method.
                    case "NF_6LBR":
                        objDetectedDevices.DeviceName = "BorderRouter";
                        if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "BorderRouter") != null)
                        {
                            lstobjDevices.Remove(lstobjDevices.SingleOrDefault(a => a.DeviceName == "BorderRouter"));
                        }
                        lstobjDevices.Add(objDetectedDevices);
                        txtEdgeRouter.Font = new Font(FontFamily.GenericMonospace, txtEdgeRouter.Font.Size);
                        txtEdgeRouter.Text = objDetectedDevices.getDescription6Lp();
                        break;
                    case "NF_6LR":
                        // A 6LR is accepted only when the mode code contains R, and of the three
                        // codes only BRN does. In BNN or BSN, or before a mode is chosen, the
                        // message asks for a valid mode and nothing is stored.
                        if (strDemoMode.ToUpper().Contains("R"))
                        {
                            // As with CenterPoint, an existing Router entry is kept and the new
                            // object is not added.
                            objDetectedDevices.DeviceName = "Router";
                            if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Router") == null)
                            {
                                lstobjDevices.Add(objDetectedDevices);
                            }
                            txtRouter.Font = new Font(FontFamily.GenericMonospace, txtEdgeRouter.Font.Size);
                            txtRouter.Text = objDetectedDevices.getDescription6Lp();
                        }
                        else
                        {
                            lblComments.Text = "Select a valid demo mode";
                        }
                        break;
                    case "NF_6LN":
                        // In BNN mode the selected list entry decides the slot: "Node 1" fills
                        // Node1 and the Router text box, and any other entry fills Node2 and the
                        // EndPoint text box. A Node entry left from another mode is removed in
                        // both cases. With nothing selected, SelectedItem is null, the ToString
                        // call throws, and the catch swallows it before anything is stored.
                        if (strDemoMode == "BNN")
                        {
                            if (lstdevices.SelectedItem.ToString() == "Node 1")
                            {
                                if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node") != null)
                                {
                                    lstobjDevices.Remove(lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node"));
                                }
                                if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node1") != null)
                                {
                                    lstobjDevices.Remove(lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node1"));
                                    objDetectedDevices.DeviceName = "Node1";
                                    txtRouter.Font = new Font(FontFamily.GenericMonospace, txtEdgeRouter.Font.Size);
                                    txtRouter.Text = objDetectedDevices.getDescription6Lp();
                                }
                                else
                                {
                                    objDetectedDevices.DeviceName = "Node1";
                                    txtRouter.Font = new Font(FontFamily.GenericMonospace, txtEdgeRouter.Font.Size);
                                    txtRouter.Text = objDetectedDevices.getDescription6Lp();
                                }
                            }
                            else
                            {
                                if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node") != null)
                                {
                                    lstobjDevices.Remove(lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node"));
                                }
                                if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node2") != null)
                                {
                                    lstobjDevices.Remove(lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node2"));
                                }
                                objDetectedDevices.DeviceName = "Node2";
                                txtEndpont.Font = new Font(FontFamily.GenericMonospace, txtEdgeRouter.Font.Size);
                                txtEndpont.Text = objDetectedDevices.getDescription6Lp();
                            }
                        }
                        else
                        {
                            // Outside BNN a host is always stored as Node, replacing any earlier
                            // Node, and shown in the EndPoint text box.
                            objDetectedDevices.DeviceName = "Node";
                            if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node") != null)
                            {
                                lstobjDevices.Remove(lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node"));
                            }
                            txtEndpont.Font = new Font(FontFamily.GenericMonospace, txtEdgeRouter.Font.Size);
                            txtEndpont.Text = objDetectedDevices.getDescription6Lp();
                        }
                        // This Add runs after every NF_6LN branch, so the renamed object is stored
                        // once, after any older copy under the same name was removed.
                        lstobjDevices.Add(objDetectedDevices);
                        break;
                    case "NF_6LSNIFFER":
                        // A sniffer is accepted only when the mode code contains S, which among
                        // the three codes is BSN. It replaces any stored Sniffer and is shown in
                        // the middle (Router) text box.
                        if (strDemoMode.ToUpper().Contains("S"))
                        {
                            objDetectedDevices.DeviceName = "Sniffer";
                            if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Sniffer") != null)
                            {
                                lstobjDevices.Remove(lstobjDevices.SingleOrDefault(a => a.DeviceName == "Sniffer"));
                            }
                            lstobjDevices.Add(objDetectedDevices);
                            txtRouter.Font = new Font(FontFamily.GenericMonospace, txtEdgeRouter.Font.Size);
                            txtRouter.Text = objDetectedDevices.getDescription6Lp();
                        }
                        else
                        {
                            lblComments.Text = "Select a valid demo mode";
                        }
                        break;
                    // Unknown node-function names are ignored, so nothing is stored or shown.
                    default:
                        break;
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Validates devices in the 3 node demo.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnValidate_Click(object sender, EventArgs e)
        {
            try
            {
                // The label turns red at once; ValidateDevices switches it to green only when the
                // result text holds one of the two success phrases.
                lblComments.ForeColor = System.Drawing.Color.Red;
                // After a successful validation the button reads Next>>, so the same click now
                // resets the window and starts the demo instead of validating.
                if (btnValidate.Text.Trim() == "Next>>")
                {
                    // First clearControls drops the stored configurations and resets Validate's
                    // text. Then Startfresh returns to the intro tab, and SetDemo hides the window
                    // and hands over to the owner, so the next show begins clean.
                    clearControls();
                    Startfresh();
                    SetDemo();
                }
                else
                {
                    ValidateDevices();
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Validates configurations of all the devices in 3 node demo.
        /// </summary>
        private void ValidateDevices()
        {
            try
            {
                // The 6LoWPAN path picks a rule set by strDemoMode. An empty or unknown mode
                // leaves lblComments as it was, so its old text still decides the color below.
                if (_Is6LoWPAN)
                {
                    switch (strDemoMode)
                    {
                        case "BNN":
                            lblComments.Text = ValidateBNN_Mode();
                            break;
                        case "BRN":
                            lblComments.Text = ValidateBRN_Mode();
                            break;
                        case "BSN":
                            lblComments.Text = ValidateBSN_Mode();
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    lblComments.Text = ValidateADRadioNet();
                }
                // Success is recognised by the message text. The 6LoWPAN validators end with
                // "configurations are validated successfully" and the other network's validator
                // with "Demo Setting Is Complete", so any change to those messages must keep these
                // phrases.
                if (lblComments.Text.Contains("Demo Setting Is Complete") || lblComments.Text.Contains("configurations are validated successfully"))
                {
                    lblComments.ForeColor = System.Drawing.Color.Green;
                }
                else
                {
                    lblComments.ForeColor = System.Drawing.Color.Red;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Validate Border Router Router Node Demo Mode.
        /// </summary>
        /// <returns>Validation message</returns>
        private string ValidateBRN_Mode()
        {
            // Messages are appended to retVal without separators, so several failures read as one
            // continuous string in lblComments.
            string retVal = string.Empty;
            try
            {
                // Border Router - Router - Node
                DetectedDevices objBorderRouter = lstobjDevices.SingleOrDefault(a => a.DeviceName == "BorderRouter");
                DetectedDevices objRouter = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Router");
                DetectedDevices objNode = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node");

                // Checks run from border router to router to node, and each later device is
                // checked only when the one before passed. A missing device ends the chain with a
                // Connect message for that role.
                if (objBorderRouter != null)
                {
                    // A border router with the all-F MAC string returns this message at once,
                    // before any image is updated or any other device is checked.
                    if (objBorderRouter.MacAddress == "FFFFFFFFFFFFFFFF")
                    {
                        return "Border Router MAC Address Is Not Valid.";
                    }
                    // The border router image turns green as soon as its MAC passes; no other
                    // border router field is checked.
                    ImgEdgeRouterCheck.Image = ValnoLio.Properties.Resources.success;
                    objBorderRouter.isSetCorrectly = true;
                    if (objRouter != null)
                    {
                        // isSetCorrectly starts true and any failed check clears it; it decides
                        // whether the node is checked next.
                        objRouter.isSetCorrectly = true;
                        if (objRouter.MacAddress == "FFFFFFFFFFFFFFFF")
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Router MAC Address Is Not Valid.";
                        }
                        // The invalid-MAC check above stands alone, but from here the checks form
                        // one else-if chain. Only the first mismatch among duplicate MAC, ISM
                        // band, PHY, channel, PANID and orbit is reported. For example, a router
                        // whose MAC equals the border router's is not checked for band or orbit.
                        if (objRouter.MacAddress == objBorderRouter.MacAddress)
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Router MAC Address Should Not Be Same As Border Router.";
                        }

                        else if (objRouter.ISMBand != objBorderRouter.ISMBand)
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Border Router And Router ISM Band Does Not Match.";
                        }
                        else if (objRouter.DownChannelPhy != objBorderRouter.DownChannelPhy)
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Router Channel PHY And Border Router Channel PHY Does Not Match.";
                        }
                        else if (objRouter.DownChannel != objBorderRouter.DownChannel)
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Router Channel No And Border Router Channel No Does Not Match.";
                        }
                        else if (objRouter.PANID != objBorderRouter.PANID)
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Router PANID And Border router PANID";
                            retVal += "\nDoes Not Match.";
                        }
                        else if (objRouter.Orbit != "1")
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Router Orbit Should Be Set To 1.";
                        }
                        if (objRouter.isSetCorrectly)
                        {
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.success;
                            if (objNode != null)
                            {
                                objNode.isSetCorrectly = true;
                                // Node MAC Address
                                if (objNode.MacAddress == "FFFFFFFFFFFFFFFF")
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node MAC Address Is Not Valid.";
                                }
                                // The node's MAC must differ from both the router's and the border
                                // router's. Band, PHY and channel are compared with the router,
                                // and PANID with the border router. The else-if chain starts at
                                // the border-router MAC check.
                                if (objRouter.MacAddress == objNode.MacAddress)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node MAC Address Should Not Be Same As Router.";
                                }
                                if (objNode.MacAddress == objBorderRouter.MacAddress)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node MAC Address Should Not Be Same As Border Router.";
                                }
                                else if (objNode.ISMBand != objRouter.ISMBand)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Border router/Router And Node ISM Band Does Not Match.";
                                }
                                else if (objNode.DownChannelPhy != objRouter.DownChannelPhy)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += " Node Channel PHY And Border router/Router Channel PHY";
                                    retVal += "\nDoes Not Match.";
                                }
                                else if (objNode.DownChannel != objRouter.DownChannel)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node Channel No And Border router/Router Channel No";
                                    retVal += "\nDoes Not Match.";
                                }
                                else if (objNode.PANID != objBorderRouter.PANID)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node PANID And Border router PANID";
                                    retVal += "\nDoes Not Match.";
                                }
                                else if (objNode.Orbit != "2")
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node Orbit Should Be Set To 2.";
                                }

                                // The node is the last device, so its success is the success of
                                // the whole layout.
                                if (objNode.isSetCorrectly)
                                {
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.success;
                                    // Changing the button text is what arms the Next>> path in
                                    // btnValidate_Click.
                                    btnValidate.Text = "Next>>";
                                    // This wording carries the success phrase that ValidateDevices
                                    // searches for.
                                    retVal += "The device configurations are validated successfully for the demo ";
                                    retVal += "\nPlease keep the “Border Router” connected to PC ";
                                    retVal += "\nand make sure the other devices are powered. Click Next >>.";
                                }
                            }
                            else
                            {
                                ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                retVal += "Connect Node.";
                            }
                        }
                    }
                    else
                    {
                        ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                        retVal += "Connect Router.";
                    }
                }
                else
                {
                    ImgEdgeRouterCheck.Image = ValnoLio.Properties.Resources.error;
                    retVal += "Connect Border Router.";
                }
            }
            catch
            {
            }
            return retVal;
        }

        /// <summary>
        /// Validates Border router- Sniffer- Node demo mode.
        /// </summary>
        /// <returns>Validation message</returns>
        private string ValidateBSN_Mode()
        {
            string retVal = string.Empty;
            try
            {
                // Border Router - Sniffer - Node
                DetectedDevices objBorderRouter = lstobjDevices.SingleOrDefault(a => a.DeviceName == "BorderRouter");
                DetectedDevices objSniffer = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Sniffer");
                DetectedDevices objNode = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node");

                if (objBorderRouter != null)
                {
                    if (objBorderRouter.MacAddress == "FFFFFFFFFFFFFFFF")
                    {
                        return "Border Router MAC Address Is Not Valid.";
                    }
                    ImgEdgeRouterCheck.Image = ValnoLio.Properties.Resources.success;
                    objBorderRouter.isSetCorrectly = true;
                    if (objSniffer != null)
                    {
                        // The sniffer gets no MAC, PANID or orbit checks; only its ISM band, PHY
                        // and channel must equal the border router's.
                        objSniffer.isSetCorrectly = true;

                        if (objSniffer.ISMBand != objBorderRouter.ISMBand)
                        {
                            objSniffer.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Border Router And Sniffer ISM Band Does Not Match.";
                        }
                        else if (objSniffer.DownChannelPhy != objBorderRouter.DownChannelPhy)
                        {
                            objSniffer.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Sniffer Channel PHY And Border Router Channel PHY Does Not Match.";
                        }
                        else if (objSniffer.DownChannel != objBorderRouter.DownChannel)
                        {
                            objSniffer.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Sniffer Channel No And Border Router Channel No Does Not Match.";
                        }
                        // Only a passing sniffer lets the node be checked. A failing one leaves
                        // the node image as it was.
                        if (objSniffer.isSetCorrectly)
                        {
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.success;
                            if (objNode != null)
                            {
                                objNode.isSetCorrectly = true;
                                // Node MAC Address
                                if (objNode.MacAddress == "FFFFFFFFFFFFFFFF")
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node MAC Address Is Not Valid.";
                                }

                                // Every node check compares with the border router, and the node
                                // must report orbit "1". The ISM band check starts a new else-if
                                // chain, so it runs even when the MAC matched the border router's.
                                if (objNode.MacAddress == objBorderRouter.MacAddress)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node MAC Address Should Not Be Same As Border Bouter.";
                                }
                                if (objNode.ISMBand != objBorderRouter.ISMBand)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Border router/Sniffer And Node ISM Band Does Not Match.";
                                }
                                else if (objNode.DownChannelPhy != objBorderRouter.DownChannelPhy)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += " Node Channel PHY And Border router/Sniffer Channel PHY";
                                    retVal += "\nDoes Not Match.";
                                }
                                else if (objNode.DownChannel != objBorderRouter.DownChannel)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node Channel No And Border router/Sniffer Channel No";
                                    retVal += "\nDoes Not Match.";
                                }
                                else if (objNode.PANID != objBorderRouter.PANID)
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node PANID And Border router PANID";
                                    retVal += "\nDoes Not Match.";
                                }
                                else if (objNode.Orbit != "1")
                                {
                                    objNode.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node Orbit Should Be Set To 1.";
                                }
                                if (objNode.isSetCorrectly)
                                {
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.success;
                                    btnValidate.Text = "Next>>";
                                    retVal += "The device configurations are validated successfully for the demo ";
                                    retVal += "\nPlease keep the “Border Router” connected to PC ";
                                    retVal += "\nand make sure the other devices are powered. Click Next >>.";
                                }
                            }
                            else
                            {
                                ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                retVal += "Connect Node.";
                            }
                        }
                    }
                    else
                    {
                        ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                        retVal += "Connect Sniffer.";
                    }
                }
                else
                {
                    ImgEdgeRouterCheck.Image = ValnoLio.Properties.Resources.error;
                    retVal += "Connect Border Router.";
                }
            }
            catch
            {
            }
            return retVal;
        }

        /// <summary>
        /// Validates Border Router- Node- Node demo mode.
        /// </summary>
        /// <returns>Validation message</returns>
        private string ValidateBNN_Mode()
        {
            string retVal = string.Empty;
            try
            {
                // BNN looks only for Node1 and Node2, which loadDeviceDescription assigns from the
                // selected "Node 1" and "Node 2" list entries. A host stored as plain Node is not
                // seen here.
                DetectedDevices objBorderRouter = lstobjDevices.SingleOrDefault(a => a.DeviceName == "BorderRouter");
                DetectedDevices objNode1 = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node1");
                DetectedDevices objNode2 = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node2");

                if (objBorderRouter != null)
                {
                    if (objBorderRouter.MacAddress == "FFFFFFFFFFFFFFFF")
                    {
                        return "Border Router MAC Address Is Not Valid.";
                    }
                    ImgEdgeRouterCheck.Image = ValnoLio.Properties.Resources.success;
                    objBorderRouter.isSetCorrectly = true;
                    if (objNode1 != null)
                    {
                        objNode1.isSetCorrectly = true;
                        // Node1 MAC Address
                        if (objNode1.MacAddress == "FFFFFFFFFFFFFFFF")
                        {
                            objNode1.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Node 1 MAC Address Is Not Valid.";
                        }
                        // Node 1 is checked like the BRN router, all against the border router:
                        // duplicate MAC, band, PHY, channel, PANID and orbit "1" in one else-if
                        // chain.
                        if (objNode1.MacAddress == objBorderRouter.MacAddress)
                        {
                            objNode1.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Node 1 MAC Address Should Not be Same As Border Router.";
                        }
                        else if (objNode1.ISMBand != objBorderRouter.ISMBand)
                        {
                            objNode1.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Border Router And Node 1 ISM Band Does Not Match.";
                        }
                        else if (objNode1.DownChannelPhy != objBorderRouter.DownChannelPhy)
                        {
                            objNode1.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Node 1 PHY And Border Router Channel PHY Does Not Match.";
                        }
                        else if (objNode1.DownChannel != objBorderRouter.DownChannel)
                        {
                            objNode1.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Node 1 Channel No And Border Router Channel No Does Not Match.";
                        }
                        else if (objNode1.PANID != objBorderRouter.PANID)
                        {
                            objNode1.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Node 1 PANID And Border router PANID";
                            retVal += "\nDoes Not Match.";
                        }
                        else if (objNode1.Orbit != "1")
                        {
                            objNode1.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Node 1 Orbit Should Be Set To 1.";
                        }
                        // A failed Node 1 ends the check with its messages. Node 2 is not looked
                        // at, and its image keeps its old state.
                        if (objNode1.isSetCorrectly)
                        {
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.success;
                            if (objNode2 != null)
                            {
                                objNode2.isSetCorrectly = true;
                                // Node 2 MAC Address
                                if (objNode2.MacAddress == "FFFFFFFFFFFFFFFF")
                                {
                                    objNode2.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node 2 MAC Address Is Not Valid.";
                                }

                                // Node 2's MAC must differ from both the border router's and Node
                                // 1's. These two checks and the band chain are separate if
                                // statements, so a duplicate MAC and a band mismatch are both
                                // reported.
                                if (objNode2.MacAddress == objBorderRouter.MacAddress)
                                {
                                    objNode2.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node 2 MAC Address Should Not be Same As Border Router.";
                                }
                                if (objNode2.MacAddress == objNode1.MacAddress)
                                {
                                    objNode2.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node 2 MAC Address Should Not be Same Node 1.";
                                }
                                if (objNode2.ISMBand != objBorderRouter.ISMBand)
                                {
                                    objNode2.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Border router And Node 2 ISM Band Does Not Match.";
                                }
                                else if (objNode2.DownChannelPhy != objBorderRouter.DownChannelPhy)
                                {
                                    objNode2.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += " Node 2 Channel PHY And Border router Channel PHY";
                                    retVal += "\nDoes Not Match.";
                                }
                                else if (objNode2.DownChannel != objBorderRouter.DownChannel)
                                {
                                    objNode2.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node 2 Channel No And Border router Channel No";
                                    retVal += "\nDoes Not Match.";
                                }
                                else if (objNode2.PANID != objBorderRouter.PANID)
                                {
                                    objNode2.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node 2 PANID And Border router PANID";
                                    retVal += "\nDoes Not Match.";
                                }
                                else if (objNode2.Orbit != "1")
                                {
                                    objNode2.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Node 2 Orbit Should Be Set To 1.";
                                }
                                if (objNode2.isSetCorrectly)
                                {
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.success;
                                    btnValidate.Text = "Next>>";
                                    retVal += "The device configurations are validated successfully for the demo ";
                                    retVal += "\nPlease keep the “Border Router” connected to PC ";
                                    retVal += "\nand make sure the other devices are powered. Click Next >>.";
                                }
                            }
                            else
                            {
                                ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                retVal += "Connect Node 2";
                            }
                        }
                    }
                    else
                    {
                        ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                        retVal += "Connect Node 1";
                    }
                }
                else
                {
                    ImgEdgeRouterCheck.Image = ValnoLio.Properties.Resources.error;
                    retVal += "Connect Border Router.";
                }
            }
            catch
            {
            }
            return retVal;
        }

        /// <summary>
        /// validates ADRadionet strcutures in the network.
        /// </summary>
        private string ValidateADRadioNet()
        {
            string retVal = string.Empty;
            try
            {
                DetectedDevices objCenterpoint;
                DetectedDevices objRouter;
                DetectedDevices objEndpoint;
                objCenterpoint = lstobjDevices.SingleOrDefault(a => a.DeviceName == "CenterPoint");
                objRouter = lstobjDevices.SingleOrDefault(a => a.DeviceName == "Router");
                objEndpoint = lstobjDevices.SingleOrDefault(a => a.DeviceName == "EndPoint");
                // The center point is checked first, and an all-F MAC string ends validation at
                // once. The router and end point follow only when the device before them passed.
                if (objCenterpoint != null)
                {
                    if (objCenterpoint.MacAddress == "FFFFFFFFFFFFFFFF")
                    {
                        return "CenterPoint MAC Address Is Not Valid.";
                    }
                    ImgEdgeRouterCheck.Image = ValnoLio.Properties.Resources.success;
                    objCenterpoint.isSetCorrectly = true;
                    if (objRouter != null)
                    {
                        objRouter.isSetCorrectly = true;
                        // Router MAC Address
                        if (objRouter.MacAddress == "FFFFFFFFFFFFFFFF")
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Router  MAC Address Is Not Valid.";
                        }
                        if (objRouter.MacAddress == objCenterpoint.MacAddress)
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "RouterMAC Address Should Not be Same As CenterPoint MAC Address.";
                        }
                        // The ISM band check opens a new chain that runs even after a MAC failure.
                        // The router's up-channel PHY must equal the center point's down-channel
                        // PHY, and its Upchannel must contain the center point's DownChannel. No
                        // PANID or orbit is checked for this network.
                        if (objRouter.ISMBand != objCenterpoint.ISMBand)
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "CenterPoint And Router ISM Band Does Not Match.";
                        }
                        else if (objRouter.UpchannelPhy != objCenterpoint.DownChannelPhy)
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Router Up Channel PHY And CenterPoint Down Channel PHY Does Not Match.";
                        }
                        else if (!objRouter.Upchannel.Contains(objCenterpoint.DownChannel))
                        {
                            objRouter.isSetCorrectly = false;
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                            retVal += "Router Up Channel No And CenterPoint Down Channel No Does Not Match.";
                        }
                        if (objRouter.isSetCorrectly)
                        {
                            ImgRouterCheck.Image = ValnoLio.Properties.Resources.success;
                            if (objEndpoint != null)
                            {
                                objEndpoint.isSetCorrectly = true;
                                // EndPoint MAC Address
                                if (objEndpoint.MacAddress == "FFFFFFFFFFFFFFFF")
                                {
                                    objEndpoint.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "EndPoint  MAC Address Is Not Valid.";
                                }
                                if (objEndpoint.MacAddress == objCenterpoint.MacAddress)
                                {
                                    objEndpoint.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "EndPoint MAC Address Should Not be Same As CenterPoint MAC address.";
                                }
                                if (objEndpoint.MacAddress == objRouter.MacAddress)
                                {
                                    objEndpoint.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "EndPoint MAC Address Should Not be Same As Router MAC address.";
                                }
                                // The end point is compared with the router, not the center point.
                                // It needs the same ISM band, an up-channel PHY equal to the
                                // router's down-channel PHY, and an Upchannel containing the
                                // router's DownChannel.
                                if (objEndpoint.ISMBand != objRouter.ISMBand)
                                {
                                    objEndpoint.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "Router And EndPoint ISM Band Does Not Match.";
                                }
                                else if (objEndpoint.UpchannelPhy != objRouter.DownChannelPhy)
                                {
                                    objEndpoint.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += " EndPoint Up Channel PHY And Router Down Channel PHY";
                                    retVal += "\nDoes Not Match.";
                                }
                                else if (!objEndpoint.Upchannel.Contains(objRouter.DownChannel))
                                {
                                    objEndpoint.isSetCorrectly = false;
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                    retVal += "EndPoint Up Channel No And Router Down Channel No";
                                    retVal += "\nDoes Not Match.";
                                }
                                if (objEndpoint.isSetCorrectly)
                                {
                                    ImgNodeCheck.Image = ValnoLio.Properties.Resources.success;
                                    btnValidate.Text = "Next>>";
                                    // This text contains "Demo Setting Is Complete", the phrase
                                    // ValidateDevices looks for to color the message green.
                                    retVal += "3 Node Demo Setting Is Complete,";
                                    retVal += "\nPlease Keep The Center Point Connected To UART";
                                    retVal += "\nAnd Power On The Router And The EndPoint And Click Next>>.";
                                }
                            }
                            else
                            {
                                ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
                                retVal += "Connect EndPoint.";
                            }
                        }
                    }
                    else
                    {
                        ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
                        retVal += "Connect Router.";
                    }
                }
                else
                {
                    ImgEdgeRouterCheck.Image = ValnoLio.Properties.Resources.error;
                    retVal += "Connect CenterPoint.";
                }
            }
            catch
            {
            }
            return retVal;
        }

        /// <summary>
        /// Mouse down function for displaying the context menu.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void lstdevices_MouseDown(object sender, MouseEventArgs e)
        {
            try
            {
                // Only a right click selects the entry under the pointer and attaches the menu.
                // IndexFromPoint returns -1 below the last entry, and the menu is then detached so
                // empty space shows no menu.
                if (e.Button == MouseButtons.Right)
                {
                    lstdevices.ContextMenuStrip = DeviceOptins;
                    lstdevices.SelectedIndex = lstdevices.IndexFromPoint(e.Location);
                    if (lstdevices.SelectedIndex > -1)
                    {
                        DeviceOptins.Show();
                    }
                    else
                    {
                        lstdevices.ContextMenuStrip = null;
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Callback method for device configuration option.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void DeviceConfigure_Click(object sender, EventArgs e)
        {
            // The window hides before the owner's configuration screen opens. The selected index
            // and the network type tell the owner which device to configure.
            this.Hide();
            objConfig.ConfigureFrom3NodeDemo(lstdevices.SelectedIndex, _Is6LoWPAN);
        }

        /// <summary>
        /// Set demo mode for 6LoWPAN.
        /// </summary>
        private void SetDemo()
        {
            // Called only from btnValidate_Click after a successful validation and reset; the
            // owner then runs the demo.
            this.Hide();
            objConfig.set3NodeDemo();
        }

        /// <summary>
        /// Callback method for Connect button in devcie optins section.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnConnect_Click(object sender, EventArgs e)
        {
            // The old message is cleared and Validate reset, since a new read may change the
            // stored configurations. GetConfiguration gets false here, while loadlstDevices passes
            // true for its automatic read.
            lblComments.Text = string.Empty;
            try
            {
                btnValidate.Text = "Validate";
                objConfig.GetConfiguration(lstdevices.SelectedIndex, false);
            }
            catch
            { }
        }

        /// <summary>
        /// Selects the demo mode.
        /// </summary>
        /// <param name="Is6LoWPAN">True for the 6LoWPAN demo</param>
        public void setDemoName(bool Is6LoWPAN = false)
        {
            try
            {
                if (Is6LoWPAN)
                {
                    cmbDemoMode.Visible = true;
                    lblDemoMode.Visible = true;
                    // Only a missing selection is defaulted. Index 0 is "Border Router - Node -
                    // Node", and selecting it fires cmbDemoMode_SelectedIndexChanged, which sets
                    // strDemoMode to BNN.
                    if (cmbDemoMode.SelectedIndex < 0)
                    {
                        cmbDemoMode.SelectedIndex = 0;
                    }
                    lblMain.Text = "AD6LoWPAN 3-Node Demo";
                    _Is6LoWPAN = true;
                    rtxtInstructions.Text = "\u2022    Hardware Requirement:\n" + "       1.\tEV-ADRN-WSN-1Z kit\n" + "                     a.\tBUNCH WSN boards \t- 2 no’s.\n" + "                     b.\tEVAL-ADuCRF101-MK\t- 1 no.\n" + "                     c.\tUSB-SWD/UART-EMUZ\t- 1 no.\n" + "                     d.\tMini-USB cable \n" + "       2.\t3V lithium battery (CR2032) \t- 2 no’s.\n\n" + "\u2022    3 Node Demo Constituents:\n" + "      AD6LoWPAN typically uses the following 3 types of motes in the network. \n" + "       1.\tBorder Router (6LBR): The data collector unit, destination node for all the data in PAN. \n" + "       2.\tRouter (6LR): Routes data to Border Router and used to extend the network.\n" + "       3.\tHost (6LN):  Sensor mote, collects data from sensors and transmits to Border Router (directly or via Router). \n" + "                And another type of node to capture packets for debugging purpose.\n" + "       4.\tSniffer: Sniffs 6LoWPAN packets on the channel configured and pipes the packets to serial port which can be viewed on Wireshark packet capturing tool \n" + "                (need to be installed explicitly).\n\n" + " \u2022    3 Node Demo Setup:\n" + "       1.\tFollow the below procedure one by one for each node.\n" + "                      a.\tMake sure to select the Demo Mode as “Border Router- Node -Node”\n" + "                      b.\tConnect the Host device to PC. If the device is not detected automatically, click on “Find Devices” button.\n" + "                      c.\tOnce the device is detected, it will be listed under “Find Devices” button.\n" + "                      d.\tSelect the device and click on “Connect” button.\n" + "                      e.\tThe configuration of the device will be filled in the “Host” field.\n" + "                      f.\tDisconnect the Host device from PC \n" + "       2.\tRepeat the above steps with the other two nodes and make sure the configuration of each node is filled in its respective field.\n" + "       3.\tMake sure to set the configuration of each node as mentioned in “Recommended AD6LoWPAN Demo Topology” in \n" + "                “AD6LoWPAN-All-in-One-GettingStartedGuide_v1.0.pdf” document.\n" + "       4.\tConnect Border Router device to PC.\n" + "       5.\tClick on “Validate” button. \n" + "                      a.\tIf the network configuration is proper, the UI automatically navigates to “Monitor and Control” window to evaluate network.\n" + "                      b.\tIf the network configuration is not proper the UI will indicate the problem. User can change the configuration of the device \n" + "                                by doing Right Click and select “Configure device” option. The 3-node demo can be revalidated once the configuration is done.\n";
                }
                else
                {
                    cmbDemoMode.Visible = false;
                    lblDemoMode.Visible = false;
                    // If a mode was selected, this raises cmbDemoMode_SelectedIndexChanged. That
                    // handler clears the entered data, then stops at the null SelectedItem inside
                    // its catch, so strDemoMode keeps its old code.
                    cmbDemoMode.SelectedIndex = -1;
                    lblMain.Text = "ADRadioNet 3-Node Demo";
                    _Is6LoWPAN = false;
                    // The same app setting as in the constructors picks which kit's instructions
                    // are shown.
                    if (System.Configuration.ConfigurationManager.AppSettings["ADRadioNet01"].ToString().ToLower().Trim() == "true")
                    {
                        rtxtInstructions.Text = "\u2022    Hardware Requirement:\n" + "       1.\tEV-ADRN-WSN-1Z kit\n" + "                     a.\tBUNCH WSN boards \t- 2 no’s.\n" + "                     b.\tEVAL-ADuCRF101-MK\t- 1 no.\n" + "                     c.\tUSB-SWD/UART-EMUZ\t- 1 no.\n" + "                     d.\tMini-USB cable \n" + "       2.\t3V lithium battery (CR2032) \t- 2 no’s.\n\n" + " \u2022   3 Node Demo Constituents:\n" + "       ADRadioNet uses the following 3 types of motes in the network. \n" + "       1.\tCenter Point (CP): The data collector unit, destination node for all the data in PAN. Placed at the 0th orbit, receives data on the downstream PHY.\n" + "       2.\tRouter (R↝): Routes data received on Downstream PHY to Upstream PHY. Can be placed in any orbit from 1 to 15 to extend the range. \n" + "       3.\tEnd Point (EP):  Sensor mote, collects data from sensors and transmits to Center Point on Upstream PHY (directly or via Router). \n\n" + " \u2022   3 Node Demo Setup:\n" + "      1.\tFollow the below procedure one by one for each node.\n" + "                     a.\t    Connect the End Point device to PC. If the device is not detected automatically, click on “Find Devices” button.\n" + "                     b.\t    Once the device is detected, it will be listed under “Find Devices” button.\n" + "                     c.\t    Select the device and click on “Connect” button.\n" + "                     d.\t    The configuration of the device will be filled in the “End point / Node” field.\n" + "                     e.\t    Disconnect the End Point device from PC \n" + "      2.\tRepeat the above steps with the other two nodes and make sure the configuration of each node is filled in its respective field.\n" + "      3.\tMake sure to set the configuration of each node as mentioned in “Recommended ADRadioNet Demo Topology” in “ADRN01-All-in-One-\n" + "                GettingStartedGuide_v2.0.1.pdf” document.\n" + "      4.\tConnect Center point device to PC.\n" + "      5.\tClick on “Validate” button. \n" + "                    a.\t   If the network configuration is proper, the UI automatically navigates to “Monitor and Control” window to evaluate network.\n" + "                    b.\t   If the network configuration is not proper the UI will indicate the problem. User can change the configuration of the device by \n" + "                                   doing Right Click and select “Configure device” option. The 3-node demo can be revalidated once the configuration is done.\n";
                    }
                    else
                    {
                        rtxtInstructions.Text = "\u2022    Hardware Requirement:\n" + "       1.\tEV-ADRN-WSN-2Z kit\n" + "                     a.\tCLUSTER WSN boards \t- 3 no’s.\n" + "                     b.\tuPD78 Breakout board\t- 1 no.\n" + "                     c.\tMini-USB cables\t\t- 2 no's \n" + "       2.\t3V lithium battery (CR2032) \t- 2 no’s.\n\n" + " \u2022   3 Node Demo Constituents:\n" + "       ADRadioNet uses the following 3 types of motes in the network. \n" + "       1.\tCenter Point (CP): The data collector unit, destination node for all the data in PAN. Placed at the 0th orbit, receives data on the downstream PHY.\n" + "       2.\tRouter (R↝): Routes data received on Downstream PHY to Upstream PHY. Can be placed in any orbit from 1 to 15 to extend the range. \n" + "       3.\tEnd Point (EP):  Sensor mote, collects data from sensors and transmits to Center Point on Upstream PHY (directly or via Router). \n\n" + " \u2022   3 Node Demo Setup:\n" + "      1.\tFollow the below procedure one by one for each node.\n" + "                     a.\t    Connect the End Point device to PC. If the device is not detected automatically, click on “Find Devices” button.\n" + "                     b.\t    Once the device is detected, it will be listed under “Find Devices” button.\n" + "                     c.\t    Select the device and click on “Connect” button.\n" + "                     d.\t    The configuration of the device will be filled in the “End point / Node” field.\n" + "                     e.\t    Disconnect the End Point device from PC \n" + "      2.\tRepeat the above steps with the other two nodes and make sure the configuration of each node is filled in its respective field.\n" + "      3.\tMake sure to set the configuration of each node as mentioned in “Recommended ADRadioNet Demo Topology” in “ADRN02-All-in-One-\n" + "                GettingStartedGuide_v2.0.1.pdf” document.\n" + "      4.\tConnect Center point device to PC.\n" + "      5.\tClick on “Validate” button. \n" + "                    a.\t   If the network configuration is proper, the UI automatically navigates to “Monitor and Control” window to evaluate network.\n" + "                    b.\t   If the network configuration is not proper the UI will indicate the problem. User can change the configuration of the device by \n" + "                                   doing Right Click and select “Configure device” option. The 3-node demo can be revalidated once the configuration is done.\n";
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Searches device and populates in the list.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnFindDevices_Click(object sender, EventArgs e)
        {
            FindDevice();
        }

        /// <summary>
        /// Populates devices list
        /// </summary>
        public void FindDevice()
        {
            try
            {
                // The placeholder entry fills the list while the search runs, and disabling the
                // list with no selection keeps it from being picked or connected. loadlstDevices
                // enables the list again when it fills it.
                lstdevices.Items.Clear();
                lstdevices.Enabled = false;
                lstdevices.Items.Add("Searching...");
                lstdevices.SelectedIndex = -1;
                objConfig.FindDevices(true);
            }
            catch
            { }
        }

        /// <summary>
        /// Callback method of clear button click.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void btnClear_Click(object sender, EventArgs e)
        {
            // Clears stored configurations and results but keeps the window size and the device
            // list.
            clearControls(true);
        }

        /// <summary>
        /// Enables validate button.
        /// </summary>
        /// <param name="IsEnable">True to enable, false to disable</param>
        public void EnableValidateButton(bool IsEnable = true)
        {
            try
            {
                if (IsEnable)
                {
                    btnValidate.Enabled = true;
                }
                else
                {
                    btnValidate.Enabled = false;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Launches firmware updater option.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void UpdateFirmware_Click(object sender, EventArgs e)
        {
            // The window hides before the owner's firmware updater starts. This menu item exists
            // only when the firmware option setting is true.
            this.Hide();
            objConfig.launchFirmwareUpdate(true);
        }

        /// <summary>
        /// Callback method of 3 node demo mode select.
        /// </summary>
        /// <param name="sender">Object passed by raised event</param>
        /// <param name="e">Event argument/name</param>
        private void cmbDemoMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            try
            {
                // Changing the layout discards all stored configurations, since each mode names
                // and checks roles differently; the window size is kept.
                clearControls(true);
                lblEdgeRoute.Text = "Border Router";
                // These comparisons use the exact combo texts from InitializeComponent. Each mode
                // sets its code, renames node entries, relabels the middle and last roles and
                // swaps the middle picture.
                if (cmbDemoMode.SelectedItem.ToString() == "Border Router - Router - Node")
                {
                    strDemoMode = "BRN";
                    RefreshDeviceListForMultipleNodes("");
                    lblEndPoint.Text = "Node";
                    lblRouter.Text = "Router";
                    pictureBox2.Image = ValnoLio.Properties.Resources.Router___EPConfig;
                }
                else if (cmbDemoMode.SelectedItem.ToString() == "Border Router - Node - Sniffer")
                {
                    strDemoMode = "BSN";
                    RefreshDeviceListForMultipleNodes("");
                    lblEndPoint.Text = "Node";
                    lblRouter.Text = "Sniffer";
                    pictureBox2.Image = ValnoLio.Properties.Resources.S_EPConfig;
                }
                else if (cmbDemoMode.SelectedItem.ToString() == "Border Router - Node - Node")
                {
                    strDemoMode = "BNN";
                    RefreshDeviceListForMultipleNodes("");
                    lblEndPoint.Text = "Node 2";
                    lblRouter.Text = "Node 1";
                    pictureBox2.Image = ValnoLio.Properties.Resources.EP_EPConfig;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Refreshes labels in the 3 node demo.
        /// </summary>
        private void refreshlabels()
        {
            // Only loadlstDevices calls this, and only for the non-6LoWPAN network.
            if (_Is6LoWPAN)
            {
                lblRouter.Text = "Router";
                lblEdgeRoute.Text = "Border Router";
                lblEndPoint.Text = "Node";
            }
            else
            {
                lblRouter.Text = "Router";
                lblEdgeRoute.Text = "CenterPoint";
                lblEndPoint.Text = "EndPoint/Node";
            }
        }

        /// <summary>
        /// Renames node entries in the device list according to the demo mode.
        /// </summary>
        /// <param name="strMAC">MAC address of the node just read, or empty</param>
        public void RefreshDeviceListForMultipleNodes(string strMAC = "")
        {
            try
            {
                // Decides whether the next "Node" entry becomes "Node 2". It starts false, so the
                // first plain "Node" normally becomes "Node 1".
                bool nextIsNode2 = false;
                for (int deviceListDataIndex = 0; deviceListDataIndex < lstdevices.Items.Count; deviceListDataIndex++)
                {
                    if (strDemoMode == "BNN")
                    {
                        // When a MAC is given, a stored Node1 with a different MAC and no stored
                        // Node2 mean the device just read is a second node, so even the first
                        // "Node" entry is named "Node 2". The test repeats on each pass with the
                        // same answer, since nothing here changes lstobjDevices.
                        if (strMAC != "")
                        {
                            if (lstobjDevices.SingleOrDefault(a => (a.MacAddress != strMAC.Trim() && a.DeviceName == "Node1")) != null)
                            {
                                if (lstobjDevices.SingleOrDefault(a => a.DeviceName == "Node2") == null)
                                {
                                    nextIsNode2 = true;
                                }
                            }
                        }
                        // Example with no MAC: ["Border Router", "Node", "Node"] becomes ["Border
                        // Router", "Node 1", "Node 2"]. RemoveAt followed by Insert at the same
                        // index keeps the count and positions, so the loop index stays valid.
                        if (lstdevices.Items[deviceListDataIndex].ToString() == "Node")
                        {
                            // Once one entry has become "Node 1", nextIsNode2 stays true for the rest of
                            // the loop, so at most one "Node 1" is created per call.
                            if (nextIsNode2)
                            {
                                lstdevices.Items.RemoveAt(deviceListDataIndex);
                                lstdevices.Items.Insert(deviceListDataIndex, "Node 2");
                            }
                            else
                            {
                                lstdevices.Items.RemoveAt(deviceListDataIndex);
                                lstdevices.Items.Insert(deviceListDataIndex, "Node 1");
                                nextIsNode2 = true;
                            }
                        }
                    }
                    else
                    {
                        // Outside BNN both numbered names revert to "Node", so switching modes
                        // undoes the numbering, and BRN and BSN find hosts under Node.
                        if (lstdevices.Items[deviceListDataIndex].ToString() == "Node 2")
                        {
                            lstdevices.Items.RemoveAt(deviceListDataIndex);
                            lstdevices.Items.Insert(deviceListDataIndex, "Node");
                        }
                        else if (lstdevices.Items[deviceListDataIndex].ToString() == "Node 1")
                        {
                            lstdevices.Items.RemoveAt(deviceListDataIndex);
                            lstdevices.Items.Insert(deviceListDataIndex, "Node");
                        }
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components holds the designer's non-control components, such as the DeviceOptins
            // menu. Controls are disposed by base.Dispose through the Controls collection.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds the five tab pages and their controls; the wizard moves between pages only by
        /// code setting tabMain.SelectedTab. Other code relies on choices made here. DeviceOptins
        /// holds Configure Device and then Update Firmware, so the constructors' RemoveAt(1) drops
        /// the firmware item. The cmbDemoMode texts must match cmbDemoMode_SelectedIndexChanged,
        /// with Node - Node at index 0 for setDemoName. The list, combo, buttons and the form's
        /// Load and FormClosing events are wired to this class's handlers.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(_3_Node_Demo));
            this.tabMain = new TabControl();
            this.tbIntro = new TabPage();
            this.rtxtInstructions = new RichTextBox();
            this.btnCancel = new Button();
            this.btnProceed = new Button();
            this.tbIntermediate = new TabPage();
            this.pictureBox1 = new PictureBox();
            this.pictureBox2 = new PictureBox();
            this.lblDemoMode = new Label();
            this.cmbDemoMode = new ComboBox();
            this.btnClear = new Button();
            this.pictureBox3 = new PictureBox();
            this.btnFindDevices = new Button();
            this.lblComments = new Label();
            this.btnValidate = new Button();
            this.txtEndpont = new TextBox();
            this.txtRouter = new TextBox();
            this.txtEdgeRouter = new TextBox();
            this.ImgNodeCheck = new PictureBox();
            this.ImgRouterCheck = new PictureBox();
            this.ImgEdgeRouterCheck = new PictureBox();
            this.lblEndPoint = new Label();
            this.lblRouter = new Label();
            this.lblEdgeRoute = new Label();
            this.label3 = new Label();
            this.lstdevices = new ListBox();
            this.btnConnect = new Button();
            this.btnbackInt1 = new Button();
            this.tbMode = new TabPage();
            this.label2 = new Label();
            this.label1 = new Label();
            this.panel3 = new Panel();
            this.btnHardwareMode = new Button();
            this.panel2 = new Panel();
            this.btnSimulationMode = new Button();
            this.tbCommand = new TabPage();
            this.tbCommandexecuted = new TabPage();
            this.DeviceOptins = new ContextMenuStrip(this.components);
            this.DeviceConfigure = new ToolStripMenuItem();
            this.UpdateFirmware = new ToolStripMenuItem();
            this.lblMain = new Label();
            this.panel1 = new Panel();
            this.panel4 = new Panel();
            this.pictureBox5 = new PictureBox();
            this.tabMain.SuspendLayout();
            this.tbIntro.SuspendLayout();
            this.tbIntermediate.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((ISupportInitialize)(this.ImgNodeCheck)).BeginInit();
            ((ISupportInitialize)(this.ImgRouterCheck)).BeginInit();
            ((ISupportInitialize)(this.ImgEdgeRouterCheck)).BeginInit();
            this.tbMode.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.DeviceOptins.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            ((ISupportInitialize)(this.pictureBox5)).BeginInit();
            this.SuspendLayout();
            // 
            // tabMain
            // 
            this.tabMain.Alignment = TabAlignment.Bottom;
            this.tabMain.Controls.Add(this.tbIntro);
            this.tabMain.Controls.Add(this.tbIntermediate);
            this.tabMain.Controls.Add(this.tbMode);
            this.tabMain.Controls.Add(this.tbCommand);
            this.tabMain.Controls.Add(this.tbCommandexecuted);
            this.tabMain.Location = new Point(5, 73);
            this.tabMain.Multiline = true;
            this.tabMain.Name = "tabMain";
            this.tabMain.SelectedIndex = 0;
            this.tabMain.Size = new Size(1010, 499);
            this.tabMain.TabIndex = 1;
            // 
            // tbIntro
            // 
            this.tbIntro.Controls.Add(this.rtxtInstructions);
            this.tbIntro.Controls.Add(this.btnCancel);
            this.tbIntro.Controls.Add(this.btnProceed);
            this.tbIntro.Location = new Point(4, 4);
            this.tbIntro.Name = "tbIntro";
            this.tbIntro.Padding = new Padding(3);
            this.tbIntro.Size = new Size(1002, 473);
            this.tbIntro.TabIndex = 3;
            this.tbIntro.Text = "Intro";
            this.tbIntro.UseVisualStyleBackColor = true;
            // 
            // rtxtInstructions
            // 
            this.rtxtInstructions.Location = new Point(39, 15);
            this.rtxtInstructions.Name = "rtxtInstructions";
            this.rtxtInstructions.ReadOnly = true;
            this.rtxtInstructions.Size = new Size(834, 371);
            this.rtxtInstructions.TabIndex = 4;
            this.rtxtInstructions.Text = resources.GetString("rtxtInstructions.Text");
            // 
            // btnCancel
            // 
            this.btnCancel.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnCancel.Location = new Point(39, 404);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(135, 32);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnProceed
            // 
            this.btnProceed.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnProceed.Location = new Point(738, 404);
            this.btnProceed.Name = "btnProceed";
            this.btnProceed.Size = new Size(135, 32);
            this.btnProceed.TabIndex = 2;
            this.btnProceed.Text = "Next>>";
            this.btnProceed.UseVisualStyleBackColor = true;
            this.btnProceed.Click += new EventHandler(this.btnProceed_Click);
            // 
            // tbIntermediate
            // 
            this.tbIntermediate.Controls.Add(this.pictureBox1);
            this.tbIntermediate.Controls.Add(this.pictureBox2);
            this.tbIntermediate.Controls.Add(this.lblDemoMode);
            this.tbIntermediate.Controls.Add(this.cmbDemoMode);
            this.tbIntermediate.Controls.Add(this.btnClear);
            this.tbIntermediate.Controls.Add(this.pictureBox3);
            this.tbIntermediate.Controls.Add(this.btnFindDevices);
            this.tbIntermediate.Controls.Add(this.lblComments);
            this.tbIntermediate.Controls.Add(this.btnValidate);
            this.tbIntermediate.Controls.Add(this.txtEndpont);
            this.tbIntermediate.Controls.Add(this.txtRouter);
            this.tbIntermediate.Controls.Add(this.txtEdgeRouter);
            this.tbIntermediate.Controls.Add(this.ImgNodeCheck);
            this.tbIntermediate.Controls.Add(this.ImgRouterCheck);
            this.tbIntermediate.Controls.Add(this.ImgEdgeRouterCheck);
            this.tbIntermediate.Controls.Add(this.lblEndPoint);
            this.tbIntermediate.Controls.Add(this.lblRouter);
            this.tbIntermediate.Controls.Add(this.lblEdgeRoute);
            this.tbIntermediate.Controls.Add(this.label3);
            this.tbIntermediate.Controls.Add(this.lstdevices);
            this.tbIntermediate.Controls.Add(this.btnConnect);
            this.tbIntermediate.Controls.Add(this.btnbackInt1);
            this.tbIntermediate.Location = new Point(4, 4);
            this.tbIntermediate.Name = "tbIntermediate";
            this.tbIntermediate.Padding = new Padding(3);
            this.tbIntermediate.Size = new Size(1002, 473);
            this.tbIntermediate.TabIndex = 1;
            this.tbIntermediate.Text = "Intermediate";
            this.tbIntermediate.UseVisualStyleBackColor = true;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Image = ValnoLio.Properties.Resources.CP___EPConfig;
            this.pictureBox1.Location = new Point(616, 157);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(114, 96);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 204;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox2
            // 
            this.pictureBox2.Image = ValnoLio.Properties.Resources.Router___EPConfig;
            this.pictureBox2.Location = new Point(421, 168);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(133, 91);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox2.TabIndex = 203;
            this.pictureBox2.TabStop = false;
            // 
            // lblDemoMode
            // 
            this.lblDemoMode.AutoSize = true;
            this.lblDemoMode.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblDemoMode.Location = new Point(711, 19);
            this.lblDemoMode.Name = "lblDemoMode";
            this.lblDemoMode.Size = new Size(92, 16);
            this.lblDemoMode.TabIndex = 202;
            this.lblDemoMode.Text = "Demo Mode";
            this.lblDemoMode.Visible = false;
            // 
            // cmbDemoMode
            // 
            this.cmbDemoMode.FormattingEnabled = true;
            this.cmbDemoMode.Items.AddRange(new object[] {
            "Border Router - Node - Node",
            "Border Router - Router - Node",
            "Border Router - Node - Sniffer"});
            this.cmbDemoMode.Location = new Point(809, 18);
            this.cmbDemoMode.Name = "cmbDemoMode";
            this.cmbDemoMode.Size = new Size(165, 21);
            this.cmbDemoMode.TabIndex = 201;
            this.cmbDemoMode.Visible = false;
            this.cmbDemoMode.SelectedIndexChanged += new EventHandler(this.cmbDemoMode_SelectedIndexChanged);
            // 
            // btnClear
            // 
            this.btnClear.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnClear.Location = new Point(25, 209);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new Size(108, 44);
            this.btnClear.TabIndex = 200;
            this.btnClear.Text = "Clear Connections";
            this.btnClear.UseVisualStyleBackColor = true;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.Image = ValnoLio.Properties.Resources.EP_EPConfig;
            this.pictureBox3.Location = new Point(230, 168);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size(127, 85);
            this.pictureBox3.SizeMode = PictureBoxSizeMode.Zoom;
            this.pictureBox3.TabIndex = 199;
            this.pictureBox3.TabStop = false;
            // 
            // btnFindDevices
            // 
            this.btnFindDevices.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.btnFindDevices.Location = new Point(25, 8);
            this.btnFindDevices.Name = "btnFindDevices";
            this.btnFindDevices.Size = new Size(108, 30);
            this.btnFindDevices.TabIndex = 198;
            this.btnFindDevices.Text = "Find Devices";
            this.btnFindDevices.UseVisualStyleBackColor = true;
            this.btnFindDevices.Click += new EventHandler(this.btnFindDevices_Click);
            // 
            // lblComments
            // 
            this.lblComments.AutoSize = true;
            this.lblComments.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold | FontStyle.Italic, GraphicsUnit.Point, 0);
            this.lblComments.ForeColor = Color.Red;
            this.lblComments.Location = new Point(203, 403);
            this.lblComments.Name = "lblComments";
            this.lblComments.Size = new Size(80, 16);
            this.lblComments.TabIndex = 197;
            this.lblComments.Text = "Comments";
            // 
            // btnValidate
            // 
            this.btnValidate.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnValidate.Location = new Point(839, 427);
            this.btnValidate.Name = "btnValidate";
            this.btnValidate.Size = new Size(135, 30);
            this.btnValidate.TabIndex = 193;
            this.btnValidate.Text = "Validate";
            this.btnValidate.UseVisualStyleBackColor = true;
            this.btnValidate.Click += new EventHandler(this.btnValidate_Click);
            // 
            // txtEndpont
            // 
            this.txtEndpont.Enabled = false;
            this.txtEndpont.Location = new Point(25, 282);
            this.txtEndpont.Multiline = true;
            this.txtEndpont.Name = "txtEndpont";
            this.txtEndpont.Size = new Size(395, 118);
            this.txtEndpont.TabIndex = 192;
            this.txtEndpont.Text = "Not Connected";
            // 
            // txtRouter
            // 
            this.txtRouter.Enabled = false;
            this.txtRouter.Location = new Point(296, 6);
            this.txtRouter.Multiline = true;
            this.txtRouter.Name = "txtRouter";
            this.txtRouter.Size = new Size(395, 136);
            this.txtRouter.TabIndex = 191;
            this.txtRouter.Text = "Not Connected";
            // 
            // txtEdgeRouter
            // 
            this.txtEdgeRouter.Enabled = false;
            this.txtEdgeRouter.Location = new Point(577, 282);
            this.txtEdgeRouter.Multiline = true;
            this.txtEdgeRouter.Name = "txtEdgeRouter";
            this.txtEdgeRouter.Size = new Size(395, 118);
            this.txtEdgeRouter.TabIndex = 190;
            this.txtEdgeRouter.Text = "Not Connected";
            // 
            // ImgNodeCheck
            // 
            this.ImgNodeCheck.Image = ValnoLio.Properties.Resources.error;
            this.ImgNodeCheck.Location = new Point(247, 256);
            this.ImgNodeCheck.Name = "ImgNodeCheck";
            this.ImgNodeCheck.Size = new Size(20, 20);
            this.ImgNodeCheck.SizeMode = PictureBoxSizeMode.Zoom;
            this.ImgNodeCheck.TabIndex = 189;
            this.ImgNodeCheck.TabStop = false;
            // 
            // ImgRouterCheck
            // 
            this.ImgRouterCheck.Image = ValnoLio.Properties.Resources.error;
            this.ImgRouterCheck.Location = new Point(444, 144);
            this.ImgRouterCheck.Name = "ImgRouterCheck";
            this.ImgRouterCheck.Size = new Size(20, 20);
            this.ImgRouterCheck.SizeMode = PictureBoxSizeMode.Zoom;
            this.ImgRouterCheck.TabIndex = 188;
            this.ImgRouterCheck.TabStop = false;
            // 
            // ImgEdgeRouterCheck
            // 
            this.ImgEdgeRouterCheck.Image = ValnoLio.Properties.Resources.error;
            this.ImgEdgeRouterCheck.Location = new Point(616, 256);
            this.ImgEdgeRouterCheck.Name = "ImgEdgeRouterCheck";
            this.ImgEdgeRouterCheck.Size = new Size(20, 20);
            this.ImgEdgeRouterCheck.SizeMode = PictureBoxSizeMode.Zoom;
            this.ImgEdgeRouterCheck.TabIndex = 9;
            this.ImgEdgeRouterCheck.TabStop = false;
            // 
            // lblEndPoint
            // 
            this.lblEndPoint.AutoSize = true;
            this.lblEndPoint.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblEndPoint.Location = new Point(273, 256);
            this.lblEndPoint.Name = "lblEndPoint";
            this.lblEndPoint.Size = new Size(113, 16);
            this.lblEndPoint.TabIndex = 9;
            this.lblEndPoint.Text = "EndPoint/Node";
            // 
            // lblRouter
            // 
            this.lblRouter.AutoSize = true;
            this.lblRouter.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblRouter.Location = new Point(470, 144);
            this.lblRouter.Name = "lblRouter";
            this.lblRouter.Size = new Size(54, 16);
            this.lblRouter.TabIndex = 8;
            this.lblRouter.Text = "Router";
            // 
            // lblEdgeRoute
            // 
            this.lblEdgeRoute.AutoSize = true;
            this.lblEdgeRoute.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblEdgeRoute.Location = new Point(642, 256);
            this.lblEdgeRoute.Name = "lblEdgeRoute";
            this.lblEdgeRoute.Size = new Size(88, 16);
            this.lblEdgeRoute.TabIndex = 7;
            this.lblEdgeRoute.Text = "CenterPoint";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.label3.Location = new Point(837, 73);
            this.label3.Name = "label3";
            this.label3.Size = new Size(135, 16);
            this.label3.TabIndex = 3;
            this.label3.Text = "Available Devices";
            this.label3.Visible = false;
            // 
            // lstdevices
            // 
            this.lstdevices.FormattingEnabled = true;
            this.lstdevices.Location = new Point(25, 44);
            this.lstdevices.Name = "lstdevices";
            this.lstdevices.Size = new Size(108, 82);
            this.lstdevices.TabIndex = 2;
            this.lstdevices.SelectedIndexChanged += new EventHandler(this.lstdevices_SelectedIndexChanged);
            this.lstdevices.MouseDown += new MouseEventHandler(this.lstdevices_MouseDown);
            // 
            // btnConnect
            // 
            this.btnConnect.Enabled = false;
            this.btnConnect.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnConnect.Location = new Point(25, 132);
            this.btnConnect.Name = "btnConnect";
            this.btnConnect.Size = new Size(108, 30);
            this.btnConnect.TabIndex = 1;
            this.btnConnect.Text = "Connect";
            this.btnConnect.UseVisualStyleBackColor = true;
            this.btnConnect.Click += new EventHandler(this.btnConnect_Click);
            // 
            // btnbackInt1
            // 
            this.btnbackInt1.Font = new Font("Microsoft Sans Serif", 9.75F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.btnbackInt1.Location = new Point(25, 427);
            this.btnbackInt1.Name = "btnbackInt1";
            this.btnbackInt1.Size = new Size(135, 30);
            this.btnbackInt1.TabIndex = 0;
            this.btnbackInt1.Text = "<<Back";
            this.btnbackInt1.UseVisualStyleBackColor = true;
            this.btnbackInt1.Click += new EventHandler(this.btnbackInt1_Click);
            // 
            // tbMode
            // 
            this.tbMode.Controls.Add(this.label2);
            this.tbMode.Controls.Add(this.label1);
            this.tbMode.Controls.Add(this.panel3);
            this.tbMode.Controls.Add(this.panel2);
            this.tbMode.Location = new Point(4, 4);
            this.tbMode.Name = "tbMode";
            this.tbMode.Padding = new Padding(3);
            this.tbMode.Size = new Size(1002, 473);
            this.tbMode.TabIndex = 0;
            this.tbMode.Text = "Mode";
            this.tbMode.UseVisualStyleBackColor = true;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(519, 20);
            this.label2.Name = "label2";
            this.label2.Size = new Size(83, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Hardware Mode";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(139, 20);
            this.label1.Name = "label1";
            this.label1.Size = new Size(85, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Simulation Mode";
            // 
            // panel3
            // 
            this.panel3.BorderStyle = BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.btnHardwareMode);
            this.panel3.Location = new Point(415, 36);
            this.panel3.Name = "panel3";
            this.panel3.Size = new Size(295, 237);
            this.panel3.TabIndex = 1;
            // 
            // btnHardwareMode
            // 
            this.btnHardwareMode.Location = new Point(74, 120);
            this.btnHardwareMode.Name = "btnHardwareMode";
            this.btnHardwareMode.Size = new Size(156, 23);
            this.btnHardwareMode.TabIndex = 1;
            this.btnHardwareMode.Text = "Hardware Mode";
            this.btnHardwareMode.UseVisualStyleBackColor = true;
            this.btnHardwareMode.Click += new EventHandler(this.btnHardwareMode_Click);
            // 
            // panel2
            // 
            this.panel2.BorderStyle = BorderStyle.FixedSingle;
            this.panel2.Controls.Add(this.btnSimulationMode);
            this.panel2.Location = new Point(38, 36);
            this.panel2.Name = "panel2";
            this.panel2.Size = new Size(298, 237);
            this.panel2.TabIndex = 0;
            // 
            // btnSimulationMode
            // 
            this.btnSimulationMode.Location = new Point(66, 120);
            this.btnSimulationMode.Name = "btnSimulationMode";
            this.btnSimulationMode.Size = new Size(156, 23);
            this.btnSimulationMode.TabIndex = 0;
            this.btnSimulationMode.Text = "Simulation Mode";
            this.btnSimulationMode.UseVisualStyleBackColor = true;
            this.btnSimulationMode.Click += new EventHandler(this.btnSimulationMode_Click);
            // 
            // tbCommand
            // 
            this.tbCommand.Location = new Point(4, 4);
            this.tbCommand.Name = "tbCommand";
            this.tbCommand.Padding = new Padding(3);
            this.tbCommand.Size = new Size(1002, 473);
            this.tbCommand.TabIndex = 2;
            this.tbCommand.Text = "Command";
            this.tbCommand.UseVisualStyleBackColor = true;
            // 
            // tbCommandexecuted
            // 
            this.tbCommandexecuted.Location = new Point(4, 4);
            this.tbCommandexecuted.Name = "tbCommandexecuted";
            this.tbCommandexecuted.Padding = new Padding(3);
            this.tbCommandexecuted.Size = new Size(1002, 473);
            this.tbCommandexecuted.TabIndex = 4;
            this.tbCommandexecuted.Text = "Executed";
            this.tbCommandexecuted.UseVisualStyleBackColor = true;
            // 
            // DeviceOptins
            // 
            this.DeviceOptins.Items.AddRange(new ToolStripItem[] {
            this.DeviceConfigure,
            this.UpdateFirmware});
            this.DeviceOptins.Name = "MainTableCM";
            this.DeviceOptins.Size = new Size(166, 48);
            this.DeviceOptins.Text = "No device selected";
            // 
            // DeviceConfigure
            // 
            this.DeviceConfigure.Name = "DeviceConfigure";
            this.DeviceConfigure.Size = new Size(165, 22);
            this.DeviceConfigure.Text = "Configure Device";
            this.DeviceConfigure.Click += new EventHandler(this.DeviceConfigure_Click);
            // 
            // UpdateFirmware
            // 
            this.UpdateFirmware.Name = "UpdateFirmware";
            this.UpdateFirmware.Size = new Size(165, 22);
            this.UpdateFirmware.Text = "Update Firmware";
            this.UpdateFirmware.Click += new EventHandler(this.UpdateFirmware_Click);
            // 
            // lblMain
            // 
            this.lblMain.Font = new Font("Microsoft Sans Serif", 20.25F, FontStyle.Bold, GraphicsUnit.Point, 0);
            this.lblMain.Location = new Point(4, 0);
            this.lblMain.Name = "lblMain";
            this.lblMain.Size = new Size(986, 73);
            this.lblMain.TabIndex = 8;
            this.lblMain.Text = "3-Node Demo";
            this.lblMain.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.lblMain);
            this.panel1.Location = new Point(-5, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(986, 74);
            this.panel1.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.pictureBox5);
            this.panel4.Location = new Point(0, 3);
            this.panel4.Name = "panel4";
            this.panel4.Size = new Size(187, 74);
            this.panel4.TabIndex = 74;
            // 
            // pictureBox5
            // 
            this.pictureBox5.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.pictureBox5.Image = ValnoLio.Properties.Resources.logo;
            this.pictureBox5.Location = new Point(7, -1);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new Size(170, 69);
            this.pictureBox5.SizeMode = PictureBoxSizeMode.CenterImage;
            this.pictureBox5.TabIndex = 69;
            this.pictureBox5.TabStop = false;
            // 
            // _3_Node_Demo
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(1015, 596);
            this.Controls.Add(this.tabMain);
            this.Controls.Add(this.panel1);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "_3_Node_Demo";
            this.Text = "3-Node Demo";
            this.FormClosing += new FormClosingEventHandler(this._3_Node_Demo_FormClosing);
            this.Load += new EventHandler(this._3_Node_Demo_Load);
            this.tabMain.ResumeLayout(false);
            this.tbIntro.ResumeLayout(false);
            this.tbIntermediate.ResumeLayout(false);
            this.tbIntermediate.PerformLayout();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            ((ISupportInitialize)(this.ImgNodeCheck)).EndInit();
            ((ISupportInitialize)(this.ImgRouterCheck)).EndInit();
            ((ISupportInitialize)(this.ImgEdgeRouterCheck)).EndInit();
            this.tbMode.ResumeLayout(false);
            this.tbMode.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.DeviceOptins.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((ISupportInitialize)(this.pictureBox5)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Container for designer components such as the DeviceOptins context menu; Dispose
        /// releases it.
        /// </summary>
        private IContainer components = null;
        private TabControl tabMain;
        private TabPage tbMode;
        private Label label2;
        private Label label1;
        private TabPage tbIntermediate;
        private Button btnConnect;
        private Button btnbackInt1;
        private Label label3;
        /// <summary>
        /// Shows either device names from the owner or role names in simulation mode. Its selected
        /// index is the value passed to GetConfiguration and ConfigureFrom3NodeDemo.
        /// </summary>
        private ListBox lstdevices;
        private TabPage tbCommand;
        private TabPage tbIntro;
        private TabPage tbCommandexecuted;
        private Button btnCancel;
        private Button btnProceed;
        private Label lblEndPoint;
        private Label lblRouter;
        private Label lblEdgeRoute;
        /// <summary>
        /// Last-role result image, used for the node, Node 2 or the end point depending on mode.
        /// </summary>
        private PictureBox ImgNodeCheck;
        /// <summary>
        /// Middle-role result image, used for the router, the sniffer or Node 1 depending on mode.
        /// </summary>
        private PictureBox ImgRouterCheck;
        private PictureBox ImgEdgeRouterCheck;
        /// <summary>
        /// Shows the border router or center point description.
        /// </summary>
        private TextBox txtEdgeRouter;
        /// <summary>
        /// Shows the end point, node or Node 2 description.
        /// </summary>
        private TextBox txtEndpont;
        /// <summary>
        /// Shows the router, sniffer or Node 1 description.
        /// </summary>
        private TextBox txtRouter;
        private Button btnValidate;
        private Label lblComments;
        /// <summary>
        /// Right-click menu for list entries; it is attached to lstdevices only while a right click
        /// lands on an entry.
        /// </summary>
        private ContextMenuStrip DeviceOptins;
        private ToolStripMenuItem DeviceConfigure;
        private Button btnFindDevices;
        private PictureBox pictureBox3;
        private RichTextBox rtxtInstructions;
        private Button btnClear;
        private ToolStripMenuItem UpdateFirmware;
        private Panel panel3;
        private Button btnHardwareMode;
        private Panel panel2;
        private Button btnSimulationMode;
        private Label lblDemoMode;
        private ComboBox cmbDemoMode;
        private PictureBox pictureBox1;
        private PictureBox pictureBox2;
        private Label lblMain;
        private Panel panel1;
        private Panel panel4;
        private PictureBox pictureBox5;
    }
}
