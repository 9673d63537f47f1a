/*
 * Keeps the state of one remote radio node as seen by the host: its 8-byte address, registration
 * details, link statistics and the last received packet. A registration packet fills the
 * descriptive fields through RegNodeOnNetwork, and GetFormatedRegData can then render them. Each
 * good packet passed to AddBuffer is stored, marks the node connected and restarts the sleep
 * counter. A periodic IncTick call advances that counter and records a missed slot when the node's
 * sleep time passes with no packet. All data lives in one private struct field that every member
 * reads and writes in place.
 */
using System;
using System.Linq;

namespace TalbeRel
{
    class AnodeCls
    {
        /// <summary>
        /// Holds every per-node value in one struct. Because mNodeParmas is a field rather than a
        /// local copy, assignments to its members change the node's stored state directly.
        /// </summary>
        private struct NodeParms
        {
            public uint DeviceType;			// Defined by device
            public Byte[] AdrByteAry;		// MAC adr as byte ary
            public uint SleepTime;			// Time to sleep between pings
            public uint SleepCntr;			// Counter for sleepcounter (ms)
            public Byte DnChanNo;
            public Byte[] UpChanAry;        // The 9 possible UP channel
            public uint NoOfMissedMsgs;		// Counter for no of missed messages
            public string Version;			// Sw version of node
            public string NodeDescriptionShort;	// Miscellaneous description
            public string NodeDescriptionLong;	// Miscellaneous description
            public string DeviceDescription;		// Application specific description
            public Byte RoutingEnable;
            public uint TablePos;			// Location export
            public byte[] DataBuffer;		// Payload, last send
            public bool NodeRegistered;		// Registration package received....
            public uint NoOfGoodMsgs;
            public uint NoOfMissedSlots;
            public bool Connected;
            public uint[] ChanActivity;     // Chn activity test
        }

        NodeParms mNodeParmas;              // local variables...
        public const string Version = "V1.00.00 2012.06.12 20:37";

        public AnodeCls()
        {
            // Address and payload buffers have fixed sizes: 8 bytes for the address and 128 for
            // the payload. The zeroed first payload byte makes GetOTADataPack return false until
            // AddBuffer stores a packet.
            mNodeParmas.AdrByteAry = new Byte[8];
            mNodeParmas.DataBuffer = new Byte[128];
            mNodeParmas.ChanActivity = new uint[Globals.NO_OF_UPPHY_CHANS];
            mNodeParmas.UpChanAry = new Byte[Globals.NO_OF_UPPHY_CHANS];
            // Must follow the ChanActivity allocation, since the reset writes into that array.
            // Connected, NoOfGoodMsgs and NoOfMissedSlots are not set here, so they keep their
            // defaults of false and 0.
            ResetAllChanActivity();
            mNodeParmas.Version = string.Empty;
            mNodeParmas.NodeDescriptionShort = "No data currently availale";
            mNodeParmas.NodeDescriptionLong = string.Empty;
            mNodeParmas.DeviceDescription = "No data currently available";
            mNodeParmas.SleepCntr = 0;
            mNodeParmas.SleepTime = 0;
            mNodeParmas.NoOfMissedMsgs = 0;
            mNodeParmas.DeviceType = Globals.ANODE_DEFAULT_DEVICE_TYPE;
            mNodeParmas.TablePos = 0;
            mNodeParmas.RoutingEnable = 0;
            mNodeParmas.NodeRegistered = false;
        }

        //############ Props ##########################
        // Missed messages in percent of all messages, as the packet error rates shown elsewhere.
        public double PacketErrorRate { get { return mNodeParmas.NoOfGoodMsgs + mNodeParmas.NoOfMissedMsgs == 0 ? 0.0 : 100.0 * mNodeParmas.NoOfMissedMsgs / (mNodeParmas.NoOfGoodMsgs + mNodeParmas.NoOfMissedMsgs); } }
        public uint GoodMsgs { get { return mNodeParmas.NoOfGoodMsgs; } }
        public uint MissedMsgs { get { return mNodeParmas.NoOfMissedMsgs; } }
        public uint MissedSlots { get { return mNodeParmas.NoOfMissedSlots; } }
        
        /// <summary>
        /// Clears only the message counters, so PacketErrorRate reads 0 afterwards. Missed slots,
        /// connection state and channel activity are left as they are.
        /// </summary>
        public void ResetStats()
        {
            mNodeParmas.NoOfMissedMsgs = 0;
            mNodeParmas.NoOfGoodMsgs = 0;
        }

        /// <summary>
        /// Meant to be called at a fixed period. A SleepTime of 0, the value before registration,
        /// disables miss detection. With SleepTime 110 the counter goes 0, 25, 50, 75, 100, 125,
        /// and the seventh tick without a packet counts a miss and restarts at 0.
        /// </summary>
        public void IncTick()
        {
            if (mNodeParmas.SleepTime == 0) return;
            if (mNodeParmas.SleepCntr < mNodeParmas.SleepTime)
            {
                mNodeParmas.SleepCntr += 25;            // tick with x ms. Must be matched from timnig table.
            }
            else  // we have missed msg...
            {
                mNodeParmas.NoOfMissedSlots++;
                mNodeParmas.NoOfMissedMsgs++;
                mNodeParmas.SleepCntr = 0;
                // Six misses in a row (more than 5) mark the node disconnected. AddBuffer clears
                // the slot count on the next good packet.
                if (mNodeParmas.NoOfMissedSlots > 5) mNodeParmas.Connected = false; 
            }
        }

        /// <summary>
        /// Copies exactly the first 8 bytes. A shorter source array throws
        /// IndexOutOfRangeException, and any extra bytes are ignored.
        /// </summary>
        public void AddAdr(Byte[] NewAdrByteAry)    // Add new mac adr to this node definition.
        {
            for (int i = 0; i < 8; i++)
            {
                mNodeParmas.AdrByteAry[i] = NewAdrByteAry[i];
            }
        }

        /// <summary>
        /// The caller must supply an array of at least 8 bytes. The ref is not reassigned; the
        /// bytes are written into the caller's array.
        /// </summary>
        public void GetAdrAry(ref Byte[] AdrByteAry)     // Output local store as an byte array
        {
            for (int i = 0; i < 8; i++)
            {
                AdrByteAry[i] = mNodeParmas.AdrByteAry[i];
            }
        }

        /// <summary>
        /// Compares all 8 bytes and stops at the first difference. TabPos is written only on a
        /// match, so on a mismatch it keeps the caller's value.
        /// </summary>
        public bool CheckAdrMatch(Byte[] CheckAdrByteAry, ref UInt32 TabPos)  // Check local store with outside byte array. If match return match and pointer to tabpos.
        {
            for (int i = 0; i < 8; i++)
            {
                if (CheckAdrByteAry[i] != mNodeParmas.AdrByteAry[i])
                {
                    return false;    // mismatch...
                }
            }
            TabPos = mNodeParmas.TablePos;
            return true;
        }
        
        /// <summary>
        /// Returns this channel's share of all counted packets as a percentage. An out-of-range
        /// channel number, or no activity counted yet, yields 0. Example: counts of 2, 6 and 0 give
        /// 25 for the first channel.
        /// </summary>
        public float GetChanActivity(int ChNo)                // Get activity on CHn
        {
            float chact = 0;
            uint accu = 0;
            if (ChNo < Globals.NO_OF_UPPHY_CHANS)
            {
                for (int i = 0; i < Globals.NO_OF_UPPHY_CHANS; i++)
                {
                    accu += mNodeParmas.ChanActivity[i];
                }
                if (accu > 0)
                {
                    chact = 100 * mNodeParmas.ChanActivity[ChNo]/ accu;
                }
                return chact;
            }
            return 0;
        }
        public void ResetAllChanActivity()
        {
            for (int i = 0; i < Globals.NO_OF_UPPHY_CHANS; i++)         // clear test result
            {
                mNodeParmas.ChanActivity[i] = 0;
            }
        }

        public bool CheckNodeRegistered { get { return mNodeParmas.NodeRegistered; } }
        public string ShortDescription { get { return mNodeParmas.NodeDescriptionShort; } }
        public string SoftwareVersion { get { return mNodeParmas.Version; } }
        public string DeviceDescription
        {
            get { return mNodeParmas.DeviceDescription; }
            set { mNodeParmas.DeviceDescription = value; }
        }
        public uint DeviceType { get { return mNodeParmas.DeviceType; } }

        public uint TablePos
        {
            get { return mNodeParmas.TablePos; }
            set { mNodeParmas.TablePos = value; }
        }

        public bool ConnectedToCenterPoint { get { return mNodeParmas.Connected;}}
        public uint SleepTime { get { return mNodeParmas.SleepTime; } }
        public uint SleepTimeCtr
        {
            get { return mNodeParmas.SleepCntr; }
            set { mNodeParmas.SleepCntr = value;}
        }
        
        public bool RoutingEnable
        { 
            get
            {
                if (mNodeParmas.RoutingEnable == 0) return false;
                else return true;
            }
        }

        /// <summary>
        /// Reports a stored packet only when its first byte, used as the length, is between 1 and
        /// 128.
        /// </summary>
        public bool GetOTADataPack(ref Byte[] DataBuf)
        {
            if ((mNodeParmas.DataBuffer[0] == 0)||(mNodeParmas.DataBuffer[0] > 128))
            {
                DataBuf = null;
                return false;
            }
            else
            {
                DataBuf = mNodeParmas.DataBuffer;
                return true;
            }
        }

        // Reg request for connect request
        public bool RegNodeOnNetwork(ref Byte[] OTABuffer)      // Update this node from registration data
        {
            // The port check comes first, so a packet for another port changes nothing. An
            // exception during parsing returns false, but fields assigned before the failure keep
            // their new values. NodeRegistered is set only after every read succeeds.
            try
            {
                int strlen = 0;
                // Registration packets must arrive on the register port, 1033; anything else leaves
                // the node unchanged.
                if (OTAPacketParts.GetPort(ref OTABuffer) != (int)Globals.ANODEPORTS.PORT_REGISTER) return false;   // Wrong port to be valid
                OTAPacketParts.GetIPv6Adr(ref OTABuffer, ref mNodeParmas.AdrByteAry);
                strlen = OTAPacketParts.GetPacketLength(ref OTABuffer);
                mNodeParmas.NodeDescriptionShort = SimpleDataObjects.GetStringFromBuffer(0, OTABuffer, OTAPacketParts.GetPayloadOffset, strlen);
                mNodeParmas.Version = SimpleDataObjects.GetStringFromBuffer(1, OTABuffer, OTAPacketParts.GetPayloadOffset, strlen);
                mNodeParmas.DeviceType = SimpleDataObjects.GetLongFromBuffer(0, OTABuffer, OTAPacketParts.GetPayloadOffset, strlen);
                mNodeParmas.SleepTime = SimpleDataObjects.GetLongFromBuffer(1, OTABuffer, OTAPacketParts.GetPayloadOffset, strlen);
                mNodeParmas.RoutingEnable = SimpleDataObjects.GetByteFromBuffer(1, OTABuffer, OTAPacketParts.GetPayloadOffset, strlen);
                mNodeParmas.DnChanNo = SimpleDataObjects.GetByteFromBuffer(2, OTABuffer, OTAPacketParts.GetPayloadOffset, strlen);
                mNodeParmas.UpChanAry = SimpleDataObjects.GetByteAryFromBuffer(0, OTABuffer, OTAPacketParts.GetPayloadOffset, strlen);
                mNodeParmas.NodeRegistered = true;
                return true;
            }
            catch
            {
                return false;
            }
        }
        // Print the node configuration data
        public string GetFormatedRegData()
        {
            // An unregistered node gets a fixed message. A formatting exception, for example an
            // up-channel array shorter than NO_OF_UPPHY_CHANS, returns null instead.
            if (!mNodeParmas.NodeRegistered) return "Registration Data Not Available";
            try
            {
                string outpstr = string.Empty;
                outpstr = mNodeParmas.NodeDescriptionShort + "\r\n";
                outpstr += "Ver. = " + mNodeParmas.Version + "\r\n";
                // With routing enabled the same SleepTime value is labelled as a heartbeat
                // interval rather than a sleep time.
                if (mNodeParmas.RoutingEnable == 0) outpstr += "Sleep time = " + mNodeParmas.SleepTime.ToString() + "ms\r\n";
                else outpstr += "Heartbeat = " + mNodeParmas.SleepTime.ToString() + "ms\r\n";
                outpstr += mNodeParmas.DeviceDescription + "\r\n";
                if (mNodeParmas.RoutingEnable == 0)
                {
                    outpstr += "Routing disabled\r\n";
                }
                else
                {
                    outpstr += "Routing enabled - listening in Ch" + mNodeParmas.DnChanNo.ToString() + "\r\n";
                }
                outpstr += "Up chans = ";
                for (int i = 0; i < Globals.NO_OF_UPPHY_CHANS; i++)
                {
                    // Only channels not marked CHAN_INACTIVE are listed, each followed by a space.
                    if (mNodeParmas.UpChanAry[i] != Globals.CHAN_INACTIVE)
                    {
                        outpstr += "Ch" + mNodeParmas.UpChanAry[i].ToString() + " ";
                    }
                }
                return outpstr;
            }
            catch
            {
                return null;
            }
        }
        // Adding data from main socket to local data store...
        public bool AddBuffer(Byte[] OTAPackage, int datalen)
        {
            // A rejected packet changes no state at all.
            if (OTAPacketParts.CheckPackOK(ref OTAPackage, datalen))  // Check only if pack is ok...
            {
                mNodeParmas.NoOfGoodMsgs++;
                int i;
                int chan = OTAPacketParts.StatsGetActiveUpChanNo(ref OTAPackage, datalen);
                // A channel number beyond the array is skipped for activity counting, but the
                // packet is still accepted.
                if (chan < Globals.NO_OF_UPPHY_CHANS) mNodeParmas.ChanActivity[chan]++;  // Update tests result
                mNodeParmas.Connected = true;       // If data package is arriving we are connected to CenterPoint
                mNodeParmas.NoOfMissedSlots = 0;    // We got a msg and it is ok.
                mNodeParmas.SleepCntr = 0;
                // The first packet byte serves as the copy length, so the stored buffer holds
                // exactly that many bytes from the start of the packet.
                for (i = 0; i < OTAPackage[0]; i++)             // copy to local storage (RAM)....
                {
                    mNodeParmas.DataBuffer[i] = OTAPackage[i];
                }
                return true;
            }
            return false;
        }

        public string GetFormatedPayload()
        {
            int i, k;
            string outpstr = string.Empty;
            // The payload is read from this fixed offset in the stored buffer, with the stored
            // length byte as the bound for every read.
            int Offs = 26;
            int pLen = mNodeParmas.DataBuffer[0];
            try
            {
                outpstr = "";
                // Lists the payload's bytes, ints, longs, floats and strings in that order, each
                // group numbered from 0. Any exception replaces the whole listing with the
                // fallback text.
                k = SimpleDataObjects.GetNoOfBytes(mNodeParmas.DataBuffer, Offs, pLen);
                for (i = 0; i < k; i++)
                {
                    outpstr += string.Format("BYTE[{0}] = {1}\r\n", i, SimpleDataObjects.GetByteFromBuffer(i, mNodeParmas.DataBuffer, Offs, pLen));
                }
                k = SimpleDataObjects.GetNoOfInt(mNodeParmas.DataBuffer, Offs, pLen);
                for (i = 0; i < k; i++)
                {
                    outpstr += string.Format("INT[{0}] = {1}\r\n", i, SimpleDataObjects.GetIntFromBuffer(i, mNodeParmas.DataBuffer, Offs, pLen));
                }
                k = SimpleDataObjects.GetNoOflong(mNodeParmas.DataBuffer, Offs, pLen);
                for (i = 0; i < k; i++)
                {
                    outpstr += string.Format("LONG[{0}] = {1}\r\n", i, SimpleDataObjects.GetLongFromBuffer(i, mNodeParmas.DataBuffer, Offs, pLen));
                }
                k = SimpleDataObjects.GetNoOfSingle(mNodeParmas.DataBuffer, Offs, pLen);
                for (i = 0; i < k; i++)
                {
                    outpstr += string.Format("FLOAT[{0}] = {1}\r\n", i, SimpleDataObjects.GetSingleFromBuffer(i, mNodeParmas.DataBuffer, Offs, pLen));
                }
                k = SimpleDataObjects.GetNoOfStrings(mNodeParmas.DataBuffer, Offs, pLen);
                for (i = 0; i < k; i++)
                {
                    outpstr += string.Format("STRING[{0}] = {1}\r\n", i, SimpleDataObjects.GetStringFromBuffer(i, mNodeParmas.DataBuffer, Offs, pLen));
                }
                return outpstr;
            }
            catch
            {
                return "No data available...";
            }
        }

        public string GetAdrString()    // IPv6 adr formatting
        {
            // Prints the bytes in reverse order, highest index first. If byte 0 is 0x01 and byte 7
            // is 0xAB, the text starts with "AB" and ends with "01".
            return string.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}:{6:X2}:{7:X2}",
                mNodeParmas.AdrByteAry[7], mNodeParmas.AdrByteAry[6], mNodeParmas.AdrByteAry[5], mNodeParmas.AdrByteAry[4],
                mNodeParmas.AdrByteAry[3], mNodeParmas.AdrByteAry[2], mNodeParmas.AdrByteAry[1], mNodeParmas.AdrByteAry[0]);
        }
    }
    
}
