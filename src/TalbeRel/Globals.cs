using System;
using System.Linq;
using System.Windows.Forms;
using System.IO.Ports;

namespace TalbeRel
{
    /// <summary>
    /// Here are the constants and variables which are essential for the talberel application - they
    /// arrive from the Sensor Network document
    /// </summary>
    public static class Globals // 2.2.12
    {

        #region Constants

        /// <summary>
        /// Version string of this PC tool, shown to users and used when comparing against embedded
        /// software versions.
        /// </summary>
        public const string Version = "V1.0.29 0715";
        /// <summary>
        /// Value is 0xFEFFF70500: stored least significant byte first, as a device address is, it
        /// gives 00 05 F7 FF FE, the first five bytes of a node's address; the last three are the
        /// device's own.
        /// </summary>
        public const long EUI_64_ADRBLOCK = 1095216071936;  // first 5 bytes of the mac adr

        // size of AES-128 option block
        public const int AES128KEYLENGTH_IN_BYTES = 16;

        // TalbeRel device definitions 

        // option bytes
        public const Byte OPTION_BYTE_0 = 0;
        public const Byte OPTION_BYTE_1 = 1;
        public const Byte OPTION_BYTE_2 = 2;
        public const Byte OPTION_BYTE_3 = 3;
        public const Byte OPTION_BYTE_4 = 4;
        public const Byte OPTION_BYTE_5 = 5;
        public const Byte OPTION_BYTE_6 = 6;
        public const Byte OPTION_BYTE_7 = 7;


        /// <summary>
        /// Every UART frame, header and payload together, must fit in this many bytes.
        /// </summary>
        public const int UARTBUFFERSIZE = 150; // buffer sizes
        public const int CONNATTEMPTS = 3; // no of attempts to make to read version message on selected port
        public const int UART_HEADER_LEN = 4;
        public const int UART_CRC_LEN = 2;
        /// <summary>
        /// Payload begins right after the sync bytes, length byte and command byte.
        /// </summary>
        public const int UART_PAYLOAD_START = UART_HEADER_LEN;

        // pos of data in UART buffer
        public const int UARTSYNBYTE0POS = 0;
        public const int UARTSYNBYTE1POS = 1;
        public const int UARTLENPOS = 2;
        public const int UARTCMDPOS = 3;

        public const Byte SYNCBYTE0 = 0x4A; // 'J' sync chars
        public const Byte SYNCBYTE1 = 0x43; // 'C'

        /// <summary>
        /// Header is four bytes, so at most 146 payload bytes fit in a frame.
        /// </summary>
        public const int UARTMAXDATALEN = UARTBUFFERSIZE - UART_HEADER_LEN;
        public const int UARTBAUDRATE = 460800;
        /// <summary>
        /// Sub-command codes carried in the command byte of a UART frame; each value is an ASCII
        /// letter, so frames stay readable in a serial monitor.
        /// </summary>
        public enum STANDARDCMDS
        {
            UART_SUBCMD_GETINITBLK     = 0x41, // 'A', get b1 data
            UART_SUBCMD_GETTRANSREG    = 0x42, // 'B', get band1 registers plus gw shortadr
            UART_SUBCMD_MUTE		   = 0x43, // 'C'
            UART_SUBCMD_RST		       = 0x44, // 'D'
            UART_SUBCMD_ERASECONFIG    = 0x45, // 'E', erase b1 data
            UART_SUBCMD_ADDRESMESG     = 0x46, // 'F'
            UART_SUBCMD_SRD_RESPOND    = 0x47, // 'G', reply with this data to any incoming SRD
            UART_SUBCMD_AUTOSEND       = 0x48, // 'H', send SRD every few seconds
            UART_SUBCMD_FLUSHQ         = 0x49, // 'I', clear the swap space
            UART_SUBCMD_SRDBUFFER      = 0x4A, // 'J', read buffer
            UART_SUBCMD_CHECKDEVICE    = 0x4B, // 'K', see what's connected
            UART_SUBCMD_GETCONFIG         = 0x4C, // 'L' get params from EEPROM
            UART_SUBCMD_SETCONFIG         = 0x4D, // 'M' store parameters in EEPROM
            UART_SUBCMD_TXMSG          = 0x4E, // 'N', send a simple protocol message thru
            UART_SUBCMD_GETSYSSTR      = 0x4F, // 'O'
            UART_SUBCMD_SETSYSSTR      = 0x50, // 'P'
            UART_SUBCMD_WIREDNWDATA    = 0x51, // 'Q'
            UART_SUBCMD_TESTMOD = 0x52,       // 'R'
            UART_SUBCMD_SETGWSTRS      = 0x53, // 'S'
            UART_SUBCMD_GETGWSTRS      = 0x54, // 'T'
            UART_SUBCMD_MONSER    = 0x55         // 'U'
        }

        /// <summary>
        /// Result of comparing PC and embedded software versions; VerMessage maps each state to
        /// user text.
        /// </summary>
        public enum VERState
        {
            VER_COMPATIBLE,
            VER_PCOLD,
            VER_EMBEDOLD,
            VER_TOOOLD,
            VER_NOTOKAY
        }
        public const uint MAX_NO_OF_AVAILABLEPORTS = 16;
        public const int UART_TIMEOUT_MS = 100;
        public const int UART_DISC_TIMEOUT_MS = 30;
        public const int RADIONET_VER_LEN = 16; // chars
        

        public const string CLOUD_URL = "sr.sensorcloud.example"; // changed back 19.9.12


        /// <summary>
        /// Same offset as UART_PAYLOAD_START: the SRD header sits where the UART payload begins.
        /// </summary>
        public const ushort SRDHEADER_POS_IN_UARTBUF = UART_PAYLOAD_START; // 20.8.11

// smartobject defs
        public enum ANODEPORTS
        {
            PORT_REGISTER = 1033,
            PORT_SMARTOBJS = 1035
        }
		public enum ANODETXTYPES
		{
		    TT_E2E_ACK = 0x40,
            TT_BROADCAST = 0x80
		}

        public enum ADRTYPE
		{
		    ADR_MY = 1,
		    ADR_BIND = 2
		}

		public enum NETSERVE_CMDS
		{
		    NS_OTAMSG = 0x4F,	// 'O'
            NS_BSMUTE = 0x4D	// 'M'
		}
// smartobject defs

		public enum SERVER_CMDS
		{
		    SER_CMD_JOIN  = 0x4A, // 'J'
            SRE_CMD_INFO  = 0x49, // 'I'
            SER_CMD_DESC  = 0x44, // 'D' descriptor upload
            SER_CMD_ACC   = 0x41, // 'A'
            SER_CMD_OTA   = 0x4F, // 'O' ota command (formerly object cmd)
            SER_CMD_HB    = 0x48, // 'H' heartbeats
            SER_CMD_UNKNOWN = 0x58  // 'X' never processed, received as overlap of serial and ip buffers
		}

        /// <summary>
        /// These three offsets are chained: a 4-byte IP address, then an 8-byte MAC, so the command
        /// byte sits at offset 12.
        /// </summary>
        public static ushort SP_IPADR_POS = 0;
        /// <summary>
        /// These are static fields, not constants, so SP_CMD_POS follows from whatever these hold
        /// at type initialisation.
        /// </summary>
        public static ushort SP_MAC_POS = (ushort)(SP_IPADR_POS+4);
        public static ushort SP_CMD_POS = (ushort)(SP_MAC_POS+8);

		public static ushort NETSERVE_MAX_NW_OBJS = 1000;
		public static ushort NETSERVE_HEADERLEN = 40; // should be 28 but allowing for max pyld 6.3.12
	    public static ushort NETSERVE_MSGHEADERLEN = 19;
	    public static ushort NETSERVE_MAXCLIENTS = 20;
	    public static ushort NETSERVE_PORTNO = 50000;

        public static ushort MAX_TCP_BUF_LEN = 1500;// MTU for an ethernet variety etc is 44 bytes up front for fixed applications
                                                    // also note that the User ip v-r contains 1472 bytes (MTU for UDP)
	    public static ushort NETSERVE_BUFSIZE = 700;

		public static ushort NETSERVE_MAXOTACMDS = 3;

	    public static int MAX_OTA_CMD_LEN = 70;
	    public static int MAX_NO_OTA_CMDS = 50;

	    public enum ROUTINGSTATE
	    {
		    ROUTINGSTATE_DISABLED,
		    ROUTINGSTATE_ENABLED
	    }

		/// <summary>
		/// Marker for a failed tag search; it cannot also be a valid 16-bit position.
		/// </summary>
		public const ushort TAG_NOT_FOUND = 0xFFFF;

        public const Byte STRK_ID_STATS = (Byte)'S';		// usefule STRK type key

        /// <summary>
        /// Index order matters: rows of ISMChanFreqStr follow the first three entries, and 2.4GHz
        /// has no row.
        /// </summary>
        public static string[] ISMBandStr = new string[] { "868MHz", "433MHz", "915MHz", "2.4GHz" };
        /// <summary>
        /// One row per sub-GHz band, ten channels each at 200 kHz spacing, e.g. 433.05MHz + 5 x 0.2
        /// = 434.05MHz. The 915 row repeats its first five entries.
        /// </summary>
        public static string[,] ISMChanFreqStr = new string[3, 10] 
        { 
            {"868.00MHz", "868.20MHz", "868.40MHz",  "868.60MHz", "868.80MHz", 
                "869.00MHz", "869.20MHz", "869.40MHz", "869.60MHz", "869.80MHz" },
            {"433.05MHz", "433.25MHz",  "433.45MHz",  "433.65MHz", "433.85MHz", 
                "434.05MHz",  "434.25MHz",  "434.45MHz", "434.65MHz", "434.85MHz" },
            {"915.00MHz", "915.20MHz", "915.40MHz", "915.60MHz", "915.80MHz", 
                "915.00MHz", "915.20MHz", "915.40MHz", "915.60MHz", "915.80MHz" }
        };

	    /// <summary>
	    /// Separate bits, so several may be set together in one answer byte.
	    /// </summary>
	    public const byte SP_ANS_GW_HEAD_OK_FLAG	   = 0x01;	// monitor point defines
	    public const byte SP_ANS_GW_ACCOUNT_OK_FLAG    = 0x02;
	    public const byte SP_ANS_GW_STORAGEBOX_OK_FLAG = 0x04;
	    public const byte SP_ANS_GW_OTA_REPLY_FLAG     = 0x08;

	    /// <summary>
	    /// Returns the display text for a NodeFunction value; any value outside the enum yields an
	    /// empty string. Several values share the same text, so the text cannot be mapped back to a
	    /// value.
	    /// </summary>
	    public static string DeviceFunctions(int n)
	    {
		    string deviceStr = string.Empty;  // 22.9. relates to descriptors mostly

		    switch (n)
		    {
		    case (byte) NodeFunction.NF_UNCONFIGURED:
			    deviceStr = @"Not configured";
			    break;
		    case (Byte) NodeFunction.NF_ENDPOINT:
			    deviceStr = @"End point";
			    break;
		    case (byte) NodeFunction.NF_ROUTER: // used to be repeater
			    deviceStr = @"Router";
			    break;
		    case (byte) NodeFunction.NF_CENTRALPOINT:
			    deviceStr = @"Center point";
			    break;
		    case (byte) NodeFunction.NF_SNIFFER:
			    deviceStr = @"Sniffer";
			    break;
		    case (byte) NodeFunction.NF_UNKNOWN:
			    deviceStr = @"Unknown Device";
			    break;

		    case (byte)NodeFunction.NF_6LN: 
			    deviceStr = @"Node";
			    break;
		    case (byte) NodeFunction.NF_6LR: 
			    deviceStr = @"Router";
			    break;
		    case (byte) NodeFunction.NF_6LBR: 
			    deviceStr = @"Border Router";
			    break;
		    case (byte) NodeFunction.NF_6LSNIFFER: 
			    deviceStr = @"Sniffer";
			    break;
		    case (byte) NodeFunction.NF_FAN_FC_6LN: 
			    deviceStr = @"Node";
			    break;
		    case (byte) NodeFunction.NF_FAN_FC_6LR:
			    deviceStr = @"Router";
			    break;
		    case (byte) NodeFunction.NF_FAN_FC_6LBR: 
			    deviceStr = @"Border Router";
			    break;
		    case (byte) NodeFunction.NF_FAN_CH_6LN: 
			    deviceStr = @"Node";
			    break;
		    case (byte) NodeFunction.NF_FAN_CH_6LR: 
			    deviceStr = @"Router";
			    break;
		    case (byte) NodeFunction.NF_FAN_CH_6LBR: 
			    deviceStr = @"Border Router";
			    break;
		    }
		    return deviceStr;
	    }

	    /// <summary>
	    /// VER_TOOOLD has no branch of its own and falls to the last else, sharing the "not
	    /// compatible" text with VER_NOTOKAY.
	    /// </summary>
	    public static string VerMessage(VERState n)
	    {
		    string verMess;

		    if (n == VERState.VER_COMPATIBLE)
		    {
			    verMess = @"Software compatible";
		    }
		    else if (n == VERState.VER_EMBEDOLD)
		    {
			    verMess = @"Embedded software possibly out of date";
		    }
		    else if (n == VERState.VER_NOTOKAY)
		    {
			    verMess = @"Software versions not compatible"; 
		    }
		    else if (n == VERState.VER_PCOLD)
		    {
			    verMess = @"PC software possibly out of date";
		    }
		    else
		    {
			    verMess = @"Software versions not compatible";
		    }
		    return verMess;
	    }
        // message header pos's used in dual net serve communication logical position
        public const ushort LLH_LEN = 9; // message overhead including decorations

	    /// <summary>
	    /// Offsets inside the link-layer header; a two-byte PAN id at offset 5 is why the exchange
	    /// id starts at 7.
	    /// </summary>
	    public const ushort LLH_PACKLEN_POS		= 0;
	    public const ushort LLH_OPTS_POS		= 1;
        public const ushort LLH_ORBIT_POS       = 2;
	    public const ushort LLH_TYPEREPEAT_POS	= 3;
	    public const ushort LLH_SIGLEVEL_POS	= 4;
	    public const ushort LLH_PANID_POS		= 5; // unused at present
	    public const ushort LLH_EXCH_ID_POS		= 7;

        /// <summary>
        /// Offsets inside a message body header; the OTA set below holds the same numbers, so a
        /// change to one set should be matched in the other.
        /// </summary>
        public const ushort MB_MSG_INDEX_POS = 0;
	    const ushort MB_ORBIT_POS = 2;
	    public const ushort MB_MYADR_POS = 3;
	    const ushort MB_NWTIME_POS = 11;
	    const ushort MB_PORT_POS = 15;

        public const ushort MB_OTA_ORBIT_POS	= 2;
	    public const ushort MB_OTA_PORT_POS	= 15;
	    public const ushort MB_OTA_NWTIME_POS	= 11;
	    public const ushort MB_OTA_MYADR_POS	= 3;

	    /// <summary>
	    /// Only the low nibble holds the orbit number, which matches the 0 to 15 orbit range below.
	    /// </summary>
	    public const Byte MB_ORBIT_NUM_MASK	= 0x0F;

	    public const ushort MB_MSGHEAD_LEN		= 17;

        // smartobject defs

        public const int SRDMAXDATALEN = 102;

        public const Byte CONFIG_OKAY = 0; // then the bits go here
        public const Byte CONFIG_NOT_OKAY = 1; // last byte of parameter structure

        /* #defines for lower/upper bounds for variables */
        public const ushort ANODE_MIN_PANID = 0x0001;
        public const ushort ANODE_DEF_PANID = 0x0AD0;
        public const ushort ANODE_MAX_PANID = 0xFFFF;
		public const sbyte ANODE_MIN_CCA_LIM_DBM = -110;
		public const sbyte ANODE_DEF_CCA_LIM_DBM = -75;
		public const sbyte ANODE_MAX_CCA_LIM_DBM = -40;
	    public const byte ANODE_MIN_CCA_TOTAL = 1;
	    public const byte ANODE_DEF_CCA_TOTAL = 4;
	    public const byte ANODE_MAX_CCA_TOTAL = 15;
	    public const byte ANODE_MIN_CCA_GOODTRIES = 1;
	    public const byte ANODE_DEF_CCA_GOODTRIES = 2;
	    public const byte ANODE_MAX_CCA_GOODTRIES = 15;
	    public const byte MIN_TX_PWR_PRCENT = 30;
		public const sbyte ANODE_MIN_RSS_LIM_DBM = -110;
		public const sbyte ANODE_DEF_RSS_LIM_DBM = -80;
		public const sbyte ANODE_MAX_RSS_LIM_DBM = -40;
		public const byte ANODE_MAX_REPEAT_LIM = 10;
        public const byte ANODE_DEF_REPEAT_LIM = 3;
        public const byte ANODE_MIN_REPEAT_LIM = 0;
        public const byte ANODE_DEF_LOST_REPEAT_LIM = 10;
        public const byte ANODE_MIN_NETWORK_ORBIT = 0;
        public const byte ANODE_DEF_NETWORK_ORBIT = 1;
        public const byte ANODE_MAX_NETWORK_ORBIT = 15;
		public const uint ANODE_TICKS_PER_S = 1000;
		public const uint ANODE_MIN_SLEEP_MS = 0; // now orbit based 12.6.11
		public const uint ANODE_MAX_SLEEP_MS = 50000;
		public const Byte ANODE_DEFAULT_PROFILE = 2;
		public const short EUI64ADRLEN = 8;
		public const short IPV6ADRLEN = 8;
		public const ushort NO_OF_UPPHY_CHANS = 9;
		public const ushort NO_OF_DWCHAN = 1; // 03-09-10: added for ranging - set to 1 by default and will not be changed from application.
	    public const byte CHAN_INACTIVE = 0xFF; // 255
        public const byte MAX_CHAN_NO = 8;
		public const byte MIN_TXREG_PWR = 22;
		public const byte MAX_TXREG_PWR = 63;
		public const byte MIN_TXREG_PWR_6LP = 4;
		public const byte MAX_TXREG_PWR_6LP = 63;
		public const Byte MIN_CHAN_NO = 0;
		public const Byte DEF_CHAN_NO = 0;
		/// <summary>
		/// Largest value a 32-bit unsigned device type can hold, kept as long so the full range
		/// fits.
		/// </summary>
		public const long ANODE_MAX_DEVICE_TYPE = 4294967295; // 0xFFFFFFFF;
		public const uint ANODE_DEFAULT_DEVICE_TYPE = 0x1000; // End_point
		public const Byte REPEATS_TILL_LOST = 3; // 10.08.10: for initial 3 tries, we do not consider the packet lost. But after that we start declaring the remote device as disconnected.

        public const long ADINET_DEVICE_ID = 17178631;
        public const long DESCRIPT_1_STR_LEN = 0x1E;
        public const long GE_STR_LEN_URL = 0x1E;
	    public const long GE_STR_LEN_RES = 0x1E;
        public const long GE_STR_LEN_PW = 0x0A;
        public const long GE_STR_LEN_USER = 0x14;

        public const byte ORBIT_BUF_MASK = 0x0F;
// for serial net serve version we buffer messages sent to us by mac adr, answer requests for 
// new messages, and discard when values replaced or timed out

	    public const int SRDBUFFERSIZE = 128; // larger than NS_MAX_OBJECT_SIZE

        // serial reception - data structure definitions
        public enum NodeFunction
        {
            NF_UNCONFIGURED = 0,
            NF_ENDPOINT = 1,
            NF_ROUTER = 2,            
            NF_CENTRALPOINT = 3,
            NF_SNIFFER = 4,
            NF_UNKNOWN = 5,
            // added with no corresponding changes to the dev board prog. code

		    NF_6LN = 6,
		    NF_6LR = 7,
		    NF_6LBR = 8,
		    NF_6LSNIFFER = 9,
		    NF_FAN_FC_6LN = 10,
		    NF_FAN_FC_6LR = 11,
		    NF_FAN_FC_6LBR = 12,
		    NF_FAN_CH_6LN = 13,
		    NF_FAN_CH_6LR = 14,
		    NF_FAN_CH_6LBR = 15       
        }

        /// <summary>
        /// Closing state of a form that owns the serial port: 0 running, then waiting for the
        /// port to shut, then port shut and the form may close.
        /// </summary>
        public enum FRMCLOSING
        {
            FRM_CLOSING_NONE,
            FRM_CLOSING_WAITING_FOR_COMPLETE,
            FRM_CLOSING_COM_DONE
        }

        public const uint MS_PER_PC_INTERVAL = 25; // period in ms that the watchdog register is serviced
        public const uint MISED_TICKS_LIMIT = 5; // now 125ms after no usb traffic or from PC any token detected by Embedded Sw

        #endregion
    }
}
