/*
 * Holds one radio node's run-time parameters in a fixed-layout struct that is read from and
 * written back to a device parameter byte block, and exposes them as properties for a
 * configuration form. LoadDeviceConfig parses a short header and marshals the bytes after it into
 * mRunParams, then clamps out-of-range values. SaveDeviceConfig sets node type and orbit from the
 * current function, turns the seconds-based sleep time back into milliseconds and marshals the
 * struct to bytes. LoadDefaults and ChangeFunction fill the same struct locally instead of from
 * device data. CheckAdr and CheckAES read hex text from a grid row, store the bytes they accept
 * and rewrite each cell with the stored value.
 */
using System;
using System.Text;
using System.Timers;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Text.RegularExpressions;



namespace TalbeRel
{
    public class DeviceConfig
    {
        /// <summary>
        /// Byte image of the device's parameter block. Explicit offsets with Pack = 1 place
        /// multi-byte fields at unaligned positions; for example, PANID sits at offset 33 straight
        /// after the 9-byte UpChanNoAry. Changing any offset or array length changes how every
        /// received block is read and every saved block is laid out.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 84)]
        private struct ANODERUNSTATE
        {
            [FieldOffset(0)]
            public uint SleepTime_ms;

            [FieldOffset(4)]
            public uint DeviceType;

            [FieldOffset(8), MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public Byte[] AdrAry;
			
            [FieldOffset(16), MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
            public Byte[] BindAdrAry;
			
            [FieldOffset(24), MarshalAs(UnmanagedType.ByValArray, SizeConst = 9)]
            public Byte[] UpChanNoAry;

            [FieldOffset(33)]
            public ushort PANID;

            [FieldOffset(35)]
            public byte Orbit;

            [FieldOffset(36)]
            public byte RepeatLimit;

            [FieldOffset(37)]
            public byte xxxxxxxxx;

            [FieldOffset(38)]
            public byte ISMBand;

            [FieldOffset(39)]
            public byte DWChanNo;

            [FieldOffset(40)]
            public byte DWChanPHY;

            [FieldOffset(41)]
            public byte UPChanPHY;

            [FieldOffset(42)]
            public byte RepeatsTillLost;

            /// <summary>
            /// Packs two 4-bit counts: the low nibble is read and written by CCA_GoodTries and the
            /// high nibble by CCA_TotalTries.
            /// </summary>
            [FieldOffset(43)]
            public byte CCAParams;

            [FieldOffset(44)]
            public byte MaxTxPwr;

            [FieldOffset(45)]
            public sbyte CCA_Lim;

            [FieldOffset(46)]
            public sbyte Min_RSS;

            /// <summary>
            /// Written by SaveDeviceConfig from mDeviceFunction just before the struct is turned
            /// into bytes.
            /// </summary>
            [FieldOffset(47)]
            public byte NodeType;

            [FieldOffset(48)]
            public byte MainOpts;

            [FieldOffset(49)]
            public byte SecOpts;

            [FieldOffset(50)]
            public byte SecOpts1;

            [FieldOffset(51)]
            public byte SecOpts2;

            [FieldOffset(52)]
            public uint ServerIPAdr;

            [FieldOffset(56)]
            public uint MyIPAdr;

            [FieldOffset(60)]
            public uint OtherPAdr;
			
            [FieldOffset(64), MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public Byte[] EncryptKey;

            [FieldOffset(80)]
            public float Latitude;

            [FieldOffset(84)]
            public float Longitude;

            [FieldOffset(88)]
            public uint CheckSum;

            [FieldOffset(92)]
            public byte DWChanNo_6LP;

            [FieldOffset(93)]
            public byte MaxTxPwr_6LP;

        }

        /// <summary>
        /// The single copy of all struct-held settings; every property and grid helper reads or
        /// writes this struct directly.
        /// </summary>
        ANODERUNSTATE mRunParams;
        Globals.NodeFunction mDeviceFunction;
        /// <summary>
        /// Becomes true only after LoadDeviceConfig has finished, and is exposed through
        /// InitComplete.
        /// </summary>
        Boolean mStrucInit;
        /// <summary>
        /// Sleep time in whole seconds, kept apart from SleepTime_ms. It is filled from
        /// SleepTime_ms on load or defaults and written back as milliseconds only in
        /// SaveDeviceConfig.
        /// </summary>
        uint mSleepTime;
        string mDevVer;
        /// <summary>
        /// Upper nibble of header byte 0; it is set only by LoadDeviceConfig.
        /// </summary>
        int mListeningChan;
        int mHWState;
        /// <summary>
        /// mNoOfPHYS and mNoOfBands are the upper bounds CheckConfigValues uses for the PHY and
        /// band fields; they are supplied by the caller of LoadDeviceConfig.
        /// </summary>
        int mNoOfPHYS;
        int mNoOfBands;


        /// <summary>
        /// Allocates the struct's byte arrays so the byte getters and setters have buffers before
        /// any load or defaults call.
        /// </summary>
        public DeviceConfig()
        {
            mRunParams.AdrAry = new byte[8];
            mRunParams.BindAdrAry = new byte[8];
            mRunParams.UpChanNoAry = new byte[Globals.NO_OF_UPPHY_CHANS];
            mRunParams.EncryptKey = new byte[Globals.AES128KEYLENGTH_IN_BYTES];
            mStrucInit = false;
        }

        /// <summary>
        /// Sets default values when we change device type so we start with a sane value
        /// </summary>
        /// <param name="WhatFunct">The new device function</param>
        public void ChangeFunction(Globals.NodeFunction WhatFunct)
        {
            
            try
            {
                // Changes only the orbit and channel fields; mDeviceFunction is left as it is.
                // NF_SNIFFER and any other value fall through and change nothing, and the empty
                // catch swallows any exception raised by the array writes.
                switch (WhatFunct)
                {
                    case Globals.NodeFunction.NF_ENDPOINT:
                        mRunParams.Orbit = 15;
                        mRunParams.UpChanNoAry[0] = 0;
                        mRunParams.UpChanNoAry[1] = 1;
                        mRunParams.DWChanNo = 0;
                        break;
                    case Globals.NodeFunction.NF_ROUTER:
                        mRunParams.Orbit = 1;
                        mRunParams.UpChanNoAry[0] = 0;
                        mRunParams.UpChanNoAry[1] = 1;
                        mRunParams.DWChanNo = 1;
                        break;
                    case Globals.NodeFunction.NF_CENTRALPOINT:  // Coordinator
                        mRunParams.Orbit = 0;
                        mRunParams.DWChanNo = 0;
                        break;
                }                
            }
            catch
            {
            }
        }

        /// <summary>
        /// Fills the struct in two passes: general defaults first, then overrides for the chosen
        /// function. mDeviceFunction starts as NF_ENDPOINT and is replaced only for sniffer, router
        /// and central point, so any other value keeps the endpoint function together with
        /// ANODE_DEF_NETWORK_ORBIT.
        /// </summary>
        public void LoadDefaults(Globals.NodeFunction WhatFunct)
        {
            
            try
            {
                //Start with some general device defaults
                mRunParams.SleepTime_ms = 1000;
                mRunParams.DeviceType = Globals.ANODE_DEFAULT_DEVICE_TYPE;
                mRunParams.ServerIPAdr = 0;
                mRunParams.MyIPAdr = 0;

                // The own address comes from Globals.EUI_64_ADRBLOCK through UtilFunctions, while
                // every bind address byte is set to 0xFF.
                UtilFunctions.ConvertIPv6NumberToAry(Globals.EUI_64_ADRBLOCK, ref mRunParams.AdrAry);
                for (int BytePos = 0; BytePos < 8; BytePos++)
                {
                    mRunParams.BindAdrAry[BytePos] = 0xff;
                }

                // Every up channel is first marked CHAN_INACTIVE, and the first two are then set
                // to channels 0 and 1.
                for (int i = 0; i < Globals.NO_OF_UPPHY_CHANS; i++)
                {
                    mRunParams.UpChanNoAry[i] = Globals.CHAN_INACTIVE;
                }

                mRunParams.MainOpts = 0;
                mRunParams.SecOpts = 0;

                for (int i = 0; i < Globals.AES128KEYLENGTH_IN_BYTES; i++)
                {
                    // Each key byte holds the ASCII character '0' (0x30), not the value zero.
                    mRunParams.EncryptKey[i] = (byte)'0';
                }
                mRunParams.PANID = Globals.ANODE_DEF_PANID;
                mRunParams.RepeatLimit = Globals.ANODE_DEF_REPEAT_LIM;
                mRunParams.ISMBand = 0;
                mRunParams.RepeatsTillLost = Globals.REPEATS_TILL_LOST;
                mRunParams.CCAParams = 17;
                mRunParams.MaxTxPwr = Globals.MAX_TXREG_PWR;
                mRunParams.MaxTxPwr_6LP = Globals.MAX_TXREG_PWR_6LP;
                mRunParams.CCA_Lim = Globals.ANODE_DEF_CCA_LIM_DBM;
                mRunParams.Min_RSS = Globals.ANODE_DEF_RSS_LIM_DBM;
                mRunParams.CheckSum = 0;
                mRunParams.DWChanPHY = 0;
                mRunParams.UPChanPHY = 0;
                mRunParams.Orbit = Globals.ANODE_DEF_NETWORK_ORBIT;
                mRunParams.UpChanNoAry[0] = 0;
                mRunParams.UpChanNoAry[1] = 1;
                mRunParams.DWChanNo = 0;
                mDeviceFunction = Globals.NodeFunction.NF_ENDPOINT;
                // Integer division of the 1000 ms default gives a sleep time of 1 s.
                mSleepTime = mRunParams.SleepTime_ms / 1000;
                mRunParams.Latitude = 0;
                mRunParams.Longitude = 0;

                //Then the settings for the selected device function
                switch (WhatFunct)
                {
                    case Globals.NodeFunction.NF_ENDPOINT:
                        mRunParams.Orbit = 15;
                        mRunParams.UpChanNoAry[0] = 0;
                        mRunParams.UpChanNoAry[1] = 1;
                        mRunParams.DWChanNo = 0;
                        break;
                    case Globals.NodeFunction.NF_SNIFFER:
                        mDeviceFunction = Globals.NodeFunction.NF_SNIFFER;
                        mRunParams.Orbit = 0;
                        mRunParams.UpChanNoAry[0] = 0;
                        mRunParams.UpChanNoAry[1] = 1;
                        mRunParams.DWChanNo = 0;
                        break;
                    case Globals.NodeFunction.NF_ROUTER:
                        mDeviceFunction = Globals.NodeFunction.NF_ROUTER;
                        mRunParams.Orbit = 1;
                        mRunParams.UpChanNoAry[0] = 0;
                        mRunParams.UpChanNoAry[1] = 1;
                        mRunParams.DWChanNo = 1;
                        break;
                    case Globals.NodeFunction.NF_CENTRALPOINT:  // Coordinator
                        mDeviceFunction = Globals.NodeFunction.NF_CENTRALPOINT;
                        mRunParams.Orbit = 0;
                        mRunParams.DWChanNo = 0;
                        break;
                }
            }
            catch (Exception exc)
            {
                exc.ToString();
            }
        }

        //Convert from byte array to structure
        ANODERUNSTATE fromBytes(byte[] arr)
        {
            // Copies exactly Marshal.SizeOf bytes from the start of arr into unmanaged memory and
            // reads the struct from it, so arr must hold at least that many bytes.
            ANODERUNSTATE str = new ANODERUNSTATE();

            int size = Marshal.SizeOf(str);
            IntPtr ptr = Marshal.AllocHGlobal(size);

            Marshal.Copy(arr, 0, ptr, size);

            str = (ANODERUNSTATE)Marshal.PtrToStructure(ptr, str.GetType());
            Marshal.FreeHGlobal(ptr);

            return str;
        }

        byte[] getBytes(ANODERUNSTATE str)
        {
            // Marshals the struct into a temporary unmanaged buffer, copies that buffer into a new
            // managed array and frees it. The result length is Marshal.SizeOf of the struct.
            int size = Marshal.SizeOf(str);
            byte[] arr = new byte[size];

            IntPtr ptr = Marshal.AllocHGlobal(size);
            Marshal.StructureToPtr(str, ptr, true);
            Marshal.Copy(ptr, arr, 0, size);
            Marshal.FreeHGlobal(ptr);
            return arr;
        }

        static object ByteArrayToStruct(byte[] array, int offset, Type structType)
        {
            int len = Marshal.SizeOf(structType);
            // The length is replaced by everything from the offset to the end of the array, so the
            // buffer holds whatever the device sent past the header, followed by zeros when that
            // is shorter than the struct.
            len = array.Length - offset;

            byte[] buffer = new byte[Math.Max(len, Marshal.SizeOf(structType))];
            Array.Copy(array, offset, buffer, 0, len);

            // Pinning keeps the buffer from moving while PtrToStructure reads from its address,
            // and the finally block releases the pin even if the read throws.
            GCHandle h = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            try
            {
                return Marshal.PtrToStructure(h.AddrOfPinnedObject(), structType);
            }
            finally
            {
                h.Free();
            }
        }

        /// <summary>
        /// Pins data only while it is read as ANODERUNSTATE, and releases the pin in finally.
        /// </summary>
        private static void StructToBytes(byte[] data)
        {
            GCHandle h = GCHandle.Alloc(data, GCHandleType.Pinned);
            try
            {
                object o = Marshal.PtrToStructure(h.AddrOfPinnedObject(),
                    typeof(ANODERUNSTATE));
            }
            finally
            {
                h.Free();
            } 
        }
        /// <summary>
        /// Load the device console settings
        /// </summary>
        public void LoadDeviceConfig(byte[] ParamAry, int NoOfPHYS, int NoOfBands)
        {
            mNoOfPHYS = NoOfPHYS;
            mNoOfBands = NoOfBands;


            int i;
            Char[] DevVer = new Char[Globals.RADIONET_VER_LEN];

            mDeviceFunction = (Globals.NodeFunction)(ParamAry[0] & 0x0f); // nodeFunction
            mListeningChan = ((ParamAry[0] >> 4) & 0x0f);
            mHWState = ParamAry[1];
            for (i = 0; i < Globals.RADIONET_VER_LEN; i++)
                DevVer[i] = (char)ParamAry[2 + i];
            mDevVer = new string(DevVer);

            mRunParams = (ANODERUNSTATE)ByteArrayToStruct(ParamAry, 18, typeof(ANODERUNSTATE));

            // Only the low nibble of the received orbit is kept, so 0x1F becomes 15.
            mRunParams.Orbit &= 0x0f;
           
            // Whole seconds only: 2500 ms loads as 2 s and is saved back as 2000 ms.
            mSleepTime = mRunParams.SleepTime_ms / 1000;

            // The clamping runs after mSleepTime is derived, because the last check works on the
            // seconds value rather than on SleepTime_ms.
            CheckConfigValues();
            mStrucInit = true;
        }
                
        /// <summary>
        /// Convert back to a byte array for saving to config file
        /// </summary>
        /// <param name="ParamAry">receives the sequence of device settings</param>
        /// <returns>int - Length</returns>
        public int SaveDeviceConfig(ref byte[] ParamAry)
        {
            if (mDeviceFunction == Globals.NodeFunction.NF_CENTRALPOINT) // Coordinator
            {
                mRunParams.NodeType = (byte)Globals.NodeFunction.NF_CENTRALPOINT;
                mRunParams.Orbit = 0;
            }

            if (mDeviceFunction == Globals.NodeFunction.NF_SNIFFER) // Sniffer
            {
                mRunParams.NodeType = (byte)Globals.NodeFunction.NF_SNIFFER;
            }

            if (mDeviceFunction == Globals.NodeFunction.NF_ROUTER) // Router
            {
                mRunParams.NodeType = (byte)Globals.NodeFunction.NF_ROUTER;
           }

            if (mDeviceFunction == Globals.NodeFunction.NF_ENDPOINT) // Endpoint
            {
                mRunParams.Orbit = 15;
                mRunParams.NodeType = (byte)Globals.NodeFunction.NF_ENDPOINT;
            }

            // A SleepTime_s of 5 is written as 5000 ms; this is the only place mSleepTime reaches
            // the struct.
            mRunParams.SleepTime_ms = mSleepTime * 1000;

            ParamAry = getBytes(mRunParams);
            return Marshal.SizeOf(mRunParams);
        }

        /// <summary>
        /// Check for valid values and adjust if needed.
        /// This saves us from checks and limits at many points in the code.
        /// </summary>
        private void CheckConfigValues()
        {
            // These fields are unsigned bytes, so the tests against 0 never hold and only the upper
            // bounds take effect.
            if (mRunParams.Orbit < Globals.ANODE_MIN_NETWORK_ORBIT || mRunParams.Orbit > Globals.ANODE_MAX_NETWORK_ORBIT)
                mRunParams.Orbit = Globals.ANODE_DEF_NETWORK_ORBIT;

            // A band equal to mNoOfBands is kept; only larger values reset to 0.
            if (mRunParams.ISMBand < 0 || mRunParams.ISMBand > (byte)mNoOfBands)
                mRunParams.ISMBand = 0;

            //Alias the 6LoPan DW channel and the normal DW channels so it's always consistent
            mRunParams.DWChanNo_6LP = mRunParams.DWChanNo;

            //Check the normal DW channel - it goes from zero to 8
            if (mRunParams.DWChanNo < Globals.MIN_CHAN_NO || mRunParams.DWChanNo > Globals.MAX_CHAN_NO)
                mRunParams.DWChanNo = 0;

            if (mRunParams.DWChanPHY < 0 || mRunParams.DWChanPHY > (byte)mNoOfPHYS)
                mRunParams.DWChanPHY = 0;

            if (mRunParams.UPChanPHY < 0 || mRunParams.UPChanPHY > (byte)mNoOfPHYS)
                mRunParams.UPChanPHY = 0;

            // The 6LP power is derived from MaxTxPwr and clamped to its own limits, while an
            // out-of-range MaxTxPwr is reset to MAX_TXREG_PWR. For example, a value above
            // MAX_TXREG_PWR_6LP becomes MAX_TXREG_PWR_6LP rather than a default.
            mRunParams.MaxTxPwr_6LP = mRunParams.MaxTxPwr;
            if (mRunParams.MaxTxPwr_6LP < Globals.MIN_TXREG_PWR_6LP)  
                mRunParams.MaxTxPwr_6LP = Globals.MIN_TXREG_PWR_6LP;
            else if(mRunParams.MaxTxPwr_6LP > Globals.MAX_TXREG_PWR_6LP)
                mRunParams.MaxTxPwr_6LP = Globals.MAX_TXREG_PWR_6LP;

            if (mRunParams.MaxTxPwr < Globals.MIN_TXREG_PWR || mRunParams.MaxTxPwr > Globals.MAX_TXREG_PWR)
                mRunParams.MaxTxPwr = Globals.MAX_TXREG_PWR; 

            if (mRunParams.CCA_Lim < Globals.ANODE_MIN_CCA_LIM_DBM || mRunParams.CCA_Lim > Globals.ANODE_MAX_CCA_LIM_DBM)
                mRunParams.CCA_Lim = Globals.ANODE_DEF_CCA_LIM_DBM;

            if (mRunParams.Min_RSS < Globals.ANODE_MIN_RSS_LIM_DBM || mRunParams.Min_RSS > Globals.ANODE_MAX_RSS_LIM_DBM)
                mRunParams.Min_RSS = Globals.ANODE_DEF_RSS_LIM_DBM;

            if (mRunParams.RepeatLimit < Globals.ANODE_MIN_REPEAT_LIM || mRunParams.RepeatLimit > Globals.ANODE_MAX_REPEAT_LIM)
                mRunParams.RepeatLimit = Globals.ANODE_DEF_REPEAT_LIM;

            // RepeatsTillLost is checked against the repeat limit bounds but reset to the separate
            // ANODE_DEF_LOST_REPEAT_LIM.
            if (mRunParams.RepeatsTillLost < Globals.ANODE_MIN_REPEAT_LIM || mRunParams.RepeatsTillLost > Globals.ANODE_MAX_REPEAT_LIM)
                mRunParams.RepeatsTillLost = Globals.ANODE_DEF_LOST_REPEAT_LIM;

            // Any sleep time of 86399 s or more is replaced by 1 s.
            if (mSleepTime >= 86399)
                mSleepTime = 1;
        }

        //Properties for the Device configuration form
        public float Latitude
        {
            get
            {
                return mRunParams.Latitude;
            }
            set
            {
                mRunParams.Latitude = value;
            }
        }

        public float Longitude
        {
            get
            {
                return mRunParams.Longitude;
            }
            set
            {
                mRunParams.Longitude = value;
            }
        }

        public byte ISMBand
        {
            get
            {
                return mRunParams.ISMBand;
            }
            set
            {
                mRunParams.ISMBand = value;
            }
        }

        public UInt16 PANID
        {
            get
            {
                return mRunParams.PANID;
            }
            set
            {
                mRunParams.PANID = value;
            }
        }

        public UInt32 DeviceType
        {
            get
            {
                return mRunParams.DeviceType;
            }
            set
            {
                mRunParams.DeviceType = value;
            }
        }

        /// <summary>
        /// Exposes the stored uint as four bytes in the machine's byte order; on a little-endian
        /// machine 0x04030201 reads as {01, 02, 03, 04}. The setter reads the first four bytes of
        /// the given array and throws if it holds fewer.
        /// </summary>
        public byte[] ServerIPAdr
        {
            get
            {
                return BitConverter.GetBytes(mRunParams.ServerIPAdr);
            }
            set
            {
                mRunParams.ServerIPAdr = BitConverter.ToUInt32(value, 0);
            }
        }

        public byte[] MyIPAdr
        {
            get
            {
                return BitConverter.GetBytes(mRunParams.MyIPAdr);
            }
            set
            {
                mRunParams.MyIPAdr = BitConverter.ToUInt32(value, 0);
            }
        }

        public byte RepeatsTillLost
        {
            get
            {
                return mRunParams.RepeatsTillLost;
            }
            set
            {
                mRunParams.RepeatsTillLost = value;
            }
        }

        public byte DWChanNo
        {
            get
            {
                return mRunParams.DWChanNo;
            }
            set
            {
                mRunParams.DWChanNo = value;
            }
        }

        /// <summary>
        /// The setter truncates to a byte, so 300 is stored as 44.
        /// </summary>
        public int DWChanPHY
        {
            get
            {
                return mRunParams.DWChanPHY;
            }
            set
            {
                mRunParams.DWChanPHY = (byte)value;
            }
        }

        public int UPChanPHY
        {
            get
            {
                return mRunParams.UPChanPHY;
            }
            set
            {
                mRunParams.UPChanPHY = (byte)value;
            }
        }

        /// <summary>
        /// Has no bounds check; an index outside UpChanNoAry throws IndexOutOfRangeException to the
        /// caller.
        /// </summary>
        public byte GetUpChanNo(int Chan)
        {
            return mRunParams.UpChanNoAry[Chan];
        }

        public void SetUpChanNo(int TabPos, byte ChNo)
        {
            // A negative TabPos passes this test and throws on the array index.
            if (TabPos < Globals.NO_OF_UPPHY_CHANS)
            {
                mRunParams.UpChanNoAry[TabPos] = ChNo;
            }
        }

        /// <summary>
        /// Reads and writes mSleepTime only; the struct's millisecond field changes at the next
        /// SaveDeviceConfig.
        /// </summary>
        public uint SleepTime_s
        {
            get
            {
                return mSleepTime;
            }
            set
            {
                mSleepTime = value;
            }
        }

        public byte RepeatLimit
        {
            get
            {
                return mRunParams.RepeatLimit;
            }
            set
            {
                mRunParams.RepeatLimit = value;
            }
        }

        /// <summary>
        /// ListeningChan, DeviceVersion and HWState are read-only and set only by LoadDeviceConfig;
        /// before that they hold 0, null and 0.
        /// </summary>
        public int ListeningChan
        { 
            get
            {
                return mListeningChan;
            }
        }

        public string DeviceVersion
        {
            get
            {
                return mDevVer;
            }
        }

        public byte MaxTxPwr
        {
            get
            {
                return mRunParams.MaxTxPwr;
            }
            set
            {
                mRunParams.MaxTxPwr = value;
            }
        }

        public byte MaxTxPwr_6LP
        {
            get
            {
                return mRunParams.MaxTxPwr_6LP;
            }
            set
            {
                mRunParams.MaxTxPwr_6LP = value;
            }
        }

        public sbyte CCA_Lim
        {
            get
            {
                return mRunParams.CCA_Lim;
            }
            set
            {
                mRunParams.CCA_Lim = value;
            }
        }

        /// <summary>
        /// The setter clears the low nibble and stores only the low 4 bits of value. With CCAParams
        /// 0x25, setting 7 gives 0x27, and setting 18 stores 2.
        /// </summary>
        public byte CCA_GoodTries
        {
            get
            {
                return (byte)(mRunParams.CCAParams & 0x0F);
            }
            set
            {
                mRunParams.CCAParams &= 0xF0;
                mRunParams.CCAParams |= (byte)(value & 0x0F);
            }
        }

        /// <summary>
        /// With CCAParams 0x25, setting 3 gives 0x35; values above 15 keep only their low 4 bits.
        /// </summary>
        public byte CCA_TotalTries
        {
            get
            {
                return (byte)((mRunParams.CCAParams & 0xF0) >> 4);
            }
            set
            {
                mRunParams.CCAParams &= 0x0F;
                mRunParams.CCAParams |= (byte)((value & 15) << 4);
            }
        }


        public sbyte Min_RSS
        {
            get
            {
                return mRunParams.Min_RSS;
            }
            set
            {
                mRunParams.Min_RSS = value;
            }
        }

        /// <summary>
        /// The getter hands out the struct's own array, so writes into it change the configuration
        /// directly; the setter replaces the array reference.
        /// </summary>
        public byte[] EncryptionKey
        {
            get
            {
                return mRunParams.EncryptKey;
            }
            set
            {
                mRunParams.EncryptKey = value;
            }
        }

        public byte MainOptions
        {
            get
            {
                return mRunParams.MainOpts;
            }
            set
            {
                mRunParams.MainOpts = value;
            }
        }

        public byte SecOptions
        {
            get
            {
                return mRunParams.SecOpts;
            }
            set
            {
                mRunParams.SecOpts = value;
            }
        }


        /// <summary>
        /// Setting the function does not touch orbit or node type; SaveDeviceConfig applies those
        /// from this value when saving.
        /// </summary>
        public Globals.NodeFunction DeviceFunction
        {
            get
            {
                return mDeviceFunction;
            }
            set
            {
                mDeviceFunction = value;
            }
        }

        /// <summary>
        /// Raw orbit value; an edit made here is overridden at save for a central point (0) and an
        /// endpoint (15).
        /// </summary>
        public byte DispOrbit
        {
            get { return mRunParams.Orbit; }
            set { mRunParams.Orbit = value; }
        }

        public Boolean InitComplete
        {
            get
            {
                return mStrucInit;
            }
        }

        public int HWState
        {
            get
            {
                return mHWState;
            }
        }

        /// <summary>
        /// Returns the live address array, not a copy.
        /// </summary>
        public byte[] GetAdressAry
        {
            get
            {
                return mRunParams.AdrAry;
            }
        }

        public byte DWChanNo_6LP
        {
            get
            {
                return mRunParams.DWChanNo_6LP;
            }
            set
            {
                mRunParams.DWChanNo_6LP = value;
            }
        }

        /// <summary>
        /// Any Adrtype other than ADR_MY reads the bind address. Positions of 8 or more return 0,
        /// and a negative position throws inside the try and also returns 0.
        /// </summary>
        public byte GetAdrByte(Globals.ADRTYPE Adrtype, int BytePos)
        {
            try
            {
                if (BytePos < 8)
                {
                    if (Adrtype == Globals.ADRTYPE.ADR_MY)
                    {
                        return mRunParams.AdrAry[BytePos];
                    }
                    else
                    {
                        return mRunParams.BindAdrAry[BytePos];
                    }
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// This checks and updates based on values entered in the grid
        /// </summary>
        public bool CheckAdr(Globals.ADRTYPE Adrtype, DataGridView DataTable)
        {
            int i;
            bool bisok = true;
            try
            {
                int MaxRow = DataTable.ColumnCount;
                for (i = 0; i < 8; i++)
                {
                    bisok &= ChangeAdrAryByte(Adrtype, i, DataTable.Rows[0].Cells[i].Value.ToString());
                    DataTable.Rows[0].Cells[i].Value = String.Format("{0:X2}", GetAdrByte(Adrtype, i));
                }
            }
            catch
            {
                return (false);
            }
            return(bisok);
        }

        //Set value in the address array or the Bind address array
        private Boolean ChangeAdrAryByte(Globals.ADRTYPE Adrtype, int BytePos, string NewAdrByteStr)
        {
            try
            {
                Regex regex = new Regex("^[a-zA-Z0-9 ]*$");
                uint NewAdrByteValue;
                Boolean BadChars = false;
                Boolean TooLong = false;
                // BadChars is set when the text holds anything other than letters, digits and
                // spaces, and then leads to rejection.
                if (!regex.IsMatch(NewAdrByteStr))
                    BadChars = true;
                if (NewAdrByteStr.Length > 2)
                    TooLong = true;
                
                //A little error checking to make sure we don't behave oddly if the user inputs strange values
                NewAdrByteValue = (uint)UtilFunctions.xtoi(NewAdrByteStr.ToUpper());

                if ((BytePos >= 8) || (BadChars) || (TooLong)) 
                    return (false);
                if ((NewAdrByteValue >= 0) && (NewAdrByteValue <= 0xff))
                {
                    if (Adrtype == Globals.ADRTYPE.ADR_MY)
                    {
                        mRunParams.AdrAry[BytePos] = (byte)NewAdrByteValue;
                    }
                    else
                    {
                        mRunParams.BindAdrAry[BytePos] = (byte)NewAdrByteValue;
                    }
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            catch
            {
                return (false);
            }
        }

        /// <summary>
        /// Positions at or beyond the key length return 0, and a negative position throws inside
        /// the try and returns 0.
        /// </summary>
        public byte GetAESByte(int BytePos)
        {
            try
            {
                if (BytePos < Globals.AES128KEYLENGTH_IN_BYTES)
                {
                    return mRunParams.EncryptKey[BytePos];
                }
                else
                {
                    return 0;
                }
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>
        /// Positions at or beyond the key length are ignored without notice.
        /// </summary>
        public void SetAESByte(int BytePos, byte ByteVal)
        {
            if (BytePos < Globals.AES128KEYLENGTH_IN_BYTES)
            {
                mRunParams.EncryptKey[BytePos] = ByteVal;
            }
        }

        public Boolean CheckAES(DataGridView DataTable)
        {
            Boolean bisok;
            int i;

            bisok = true;
            // Grid column i holds key byte i, as DisplAESKey shows the key.
            for (i = 0; i < DataTable.ColumnCount; i++)
            {
                bisok &= ChangeAESAryByte(i, DataTable.Rows[0].Cells[i].Value.ToString());
                DataTable.Rows[0].Cells[i].Value = String.Format("{0:X2}", GetAESByte(i));
            }
            return (bisok);
        }

        /// <summary>
        /// Similar logic to above
        /// </summary>
        private bool ChangeAESAryByte(int BytePos, string NewAdrByteStr)
        {
            try
            {
                UInt64 NewAdrByteValue;
                //A little error checking to make sure we don't behave oddly if the user inputs strange values

                NewAdrByteValue = UtilFunctions.xtoi(NewAdrByteStr);
                if (BytePos >= Globals.AES128KEYLENGTH_IN_BYTES)
                    return (false);
                if ((NewAdrByteValue >= 0) && (NewAdrByteValue <= 0xff))
                {
                    mRunParams.EncryptKey[BytePos] = (byte)NewAdrByteValue;
                    return (true);
                }
                else
                {
                    return (false);
                }
            }
            catch
            {
                return (false);
            }
        }
    }
}
