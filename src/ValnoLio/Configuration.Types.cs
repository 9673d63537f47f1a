/*
 * Declares the static flags, enums, working-state struct and delegate types nested in the
 * Configuration form, plus a small holder for a device and its COM port name. Only declarations
 * are here, with no executable code.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Resources;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using Microsoft.Win32;
using System.Management;
using System.Configuration;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.VisualBasic.PowerPacks;

namespace ValnoLio 
{
    public partial class Configuration : Form
    {
        /// <summary>
        /// Static, so these flags are shared by every Configuration instance rather than held per
        /// form; Is6LOWPAN starts true and the rest start false.
        /// </summary>
        private static bool Is6LOWPAN = true;
        private static bool IsFANMAC = false;
        private static bool USBAutoDetected = false;
        private static bool USBAutoRemoved = false;
        private static bool AutoSendWireShark = false;
        private enum ChangeSource
        {
            CS_UI,
            US_PARAM,
        }

        //These entries need to be in the same seqeunce as the Instruction Set tables
        private enum InfoSteps
        {
            /// <summary>
            /// Members take implicit values from 0 (IS_GETCONFIG) to 17 (IS_SERMON), so inserting
            /// or moving one changes the number of every member after it.
            /// </summary>
            IS_GETCONFIG,
            IS_SETCONFIG,
            IS_GETREGS,
            IS_GETURL,
            IS_GETDESSTR,
            IS_SETDESSTR,
            IS_SETLOC,
            IS_RST,
            IS_ERASECONFIG,
            IS_START_READOUT,
            IS_DISAUTORPLY,
            IS_ENAUTORPLY,
            IS_CMDC_READ,
            IS_CMDC_WRITE,
            IS_GETWNWDATA,
            IS_SETURL,
            IS_FREQ_TEST,
            IS_SERMON,
            
        }

        /// <summary>
        /// A default RunParms has zero counts, false flags, and null strings and lists until they
        /// are assigned.
        /// </summary>
        private struct RunParms
        {
            public bool FormInit;
            public TalbeRel.UARTComm.UARTErrors UARTErr;
            public bool PortStatus;
            public int AutoSend;
            public int NoOfDevices;
            public int NoOfPHYs;
            public int NoOfBands;
            public int FrmClosing;
            public int GWStrCntr;
            public string DescrStr;
            public string URLStr;
            public bool NextStr;
            public List<string> Bandlist;
            public List<string> UpPHYlist;
            public List<string> DwPHYlist;
            public List<string> DeviceTypeList;
        }
        /// <summary>
        /// Parameterless delegate types with no return value; only these two are public.
        /// </summary>
        public delegate void USBDevConnected();
        public delegate void USBDevRemoved();

        private delegate void UpdateCommInfo();
        private delegate void UpdateDescInfo();

    }

    /// <summary>
    /// Holds a list position, a device name and a COM name, all settable without checks.
    /// </summary>
    internal class DeviceCOMPortsList
    {
        public int ListIndex { get; set; }
        public string DeviceName { get; set; }
        public string ComName { get; set; }
    }
}
