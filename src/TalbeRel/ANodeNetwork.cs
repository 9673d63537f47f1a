/*
 * Keeps a fixed-capacity table of AnodeCls nodes, indexed by table position and filled in order as
 * packets arrive. PlaceNodeInNetworkAry checks each incoming packet and reads its 8-byte address.
 * It then either refreshes the node with that address or appends a new node at the next free slot.
 * The position-based accessors then read each node's statistics, address text and payloads. Most
 * of them compare the position with the static counter mNodeCntr, which every instance shares and
 * resets.
 */
using System;
using System.Windows.Forms;

/// <summary>
/// ANodeNetwork holds the individual Nodes (AnodeCls) on the AdRadionet
/// Available Properties:
/// GetNoOfNodes
/// GetANode()
/// 
/// </summary>
/// 


namespace TalbeRel
{
    class ANodeNetwork
    {
        /// <summary>
        /// Slots 0 to mNodeCntr-1 hold registered nodes, and later slots stay null until filled.
        /// Only the constructor and a delete set its length.
        /// </summary>
        private AnodeCls[] ANodeAry;
        /// <summary>
        /// Because this is static, creating another ANodeNetwork or calling ResetNoOfNodes zeroes
        /// the count that every instance sees.
        /// </summary>
        public static uint mNodeCntr;
        
        public ANodeNetwork(uint NoOfNodes)
        {
            // The capacity is fixed here, and PlaceNodeInNetworkAry cannot grow it.
            ANodeAry = new AnodeCls[NoOfNodes];
            mNodeCntr = 0;
        }

        /// <summary>
        /// For an out-of-range position, ANode is also set to null, so callers can test either the
        /// result or the reference.
        /// </summary>
        public bool GetANode(ref AnodeCls ANode, uint TabPos)
        {

            if(TabPos >= mNodeCntr)
            {
                ANode = null;
                return false;
            }

            ANode = ANodeAry[TabPos];
            return true;
        }

        /// <summary>
        /// Positions at or past the count give the default, here false, like the other guarded
        /// accessors.
        /// </summary>
        public bool RoutingEnable(uint TabPos)
        {

            if (TabPos >= mNodeCntr)
            {
                 
                return false;
            }

            return ANodeAry[TabPos].RoutingEnable;
        }



        public uint GetNoOfNodes
        {
            get
            {
                return mNodeCntr;
            }
        }

        private void IncNoOfNodes()
        {
            mNodeCntr++;
        }

        /// <summary>
        /// Only the counter is zeroed and the array entries remain, so later registrations
        /// overwrite them starting from slot 0.
        /// </summary>
        public void ResetNoOfNodes()
        {
            mNodeCntr = 0;
        }

        /// <summary>
        /// Advances the tick of each registered node once per call and leaves unfilled slots alone.
        /// </summary>
        public void IncInterval()
        {
            for (int x = 0; x < mNodeCntr; x++)
            {
                ANodeAry[x].IncTick();
            }
        }

        public void ResetAllNWStats()
        {
            for (int x = 0; x < mNodeCntr; x++)
            {
                ANodeAry[x].ResetStats();
            }

        }

        public uint CheckforMissedSlots(uint TabPos)
        {

            if (TabPos >= mNodeCntr)
            {

                return 0;
            }

            return ANodeAry[TabPos].MissedSlots;
        }


        public double PacketErrorRate(uint TabPos)
        {

            if (TabPos >= mNodeCntr)
            {

                return 0.0;
            }

            return ANodeAry[TabPos].PacketErrorRate;
        }

        public uint GoodMsgs(uint TabPos)
        {
            if (TabPos >= mNodeCntr)
            {

                return 0;
            }

            return ANodeAry[TabPos].GoodMsgs;
        }

        public uint MissedMsgs(uint TabPos)
        {
            if (TabPos >= mNodeCntr)
            {

                return 0;
            }

            return ANodeAry[TabPos].MissedMsgs;
        }

        public uint MissedSlots(uint TabPos)
        {
            if (TabPos >= mNodeCntr)
            {

                return 0;
            }

            return ANodeAry[TabPos].MissedSlots;
        }


        /// <summary>
        /// This accessor has no range check against the count, so TabPos must name a filled slot.
        /// </summary>
        public float GetChanActivity(uint TabPos, int ChNo)
        {

           return  ANodeAry[TabPos].GetChanActivity(ChNo);

        }

        /// <summary>
        /// As with GetChanActivity, the position is used unchecked and must name a filled slot.
        /// </summary>
        public void ResetAllChanActivity( uint TabPos)
        {
            ANodeAry[TabPos].ResetAllChanActivity();
        }

        /// <summary>
        /// Only the one node at TabPos is tested. TabPos is passed on by reference, so the node's
        /// CheckAdrMatch may change the caller's value.
        /// </summary>
        public bool CheckAdrMatch(byte[] CheckAdrByteAry, ref uint TabPos)
        {

            if (TabPos >= mNodeCntr)
            {
    
                return false;
            }

            return ANodeAry[TabPos].CheckAdrMatch(CheckAdrByteAry,ref TabPos);
        }


        /// <summary>
        /// Scans the registered nodes in order and returns at the first address match. TabPos is a
        /// by-value copy here, so any position the node writes back stays local.
        /// </summary>
        public bool FindNode( byte[] AdrAry, uint TabPos)
        {
            for (int x = 0; x < mNodeCntr; x++)
            {
                if (ANodeAry[x].CheckAdrMatch(AdrAry, ref TabPos))
                {
                    return true;
                }

            }
            return false;
        }

        public bool ConnectedToCenterPoint(ref uint TabPos)
        {
            if (TabPos >= mNodeCntr)
            {
              
                return false;
            }
            return ANodeAry[TabPos].ConnectedToCenterPoint;
        }

        public string GetAdrString(uint TabPos)
        {
            if (TabPos >= mNodeCntr)
            {
                // An out-of-range position gives an empty string here, while the payload, register
                // data and description accessors below give null.
                return "";
            }

            return ANodeAry[TabPos].GetAdrString();

        }

        public string GetFormatedPayload(uint TabPos)
        {
            if (TabPos >= mNodeCntr)
            {
                return null;
            }

            return ANodeAry[TabPos].GetFormatedPayload();
        }

        public string GetFormatedRegData(uint TabPos)
        {
            if (TabPos >= mNodeCntr)
            {
                return null;
            }

            return ANodeAry[TabPos].GetFormatedRegData();

        }

        public string GetShortDescription(uint TabPos)
        {
            if (TabPos >= mNodeCntr)
            {
                return null;
            }

            return ANodeAry[TabPos].ShortDescription ;
        }

        public bool GetOTADataPack(uint TabPos, ref byte[] OTABuf)
        {
            if (TabPos >= mNodeCntr)
            {
                return false;
            }

            return ANodeAry[TabPos].GetOTADataPack(ref OTABuf);
           
        }

        /// <summary>
        /// DeviceType is left untouched when the position is out of range.
        /// </summary>
        public bool GetDeviceType(uint TabPos, ref uint DeviceType)
        {
           if (TabPos >= mNodeCntr)
           {
               return false;
           }
           DeviceType = ANodeAry[TabPos].DeviceType;
           return true;
        }

        /// <summary>
        /// Returns true when the packet's node is in the table, already or newly placed there, with
        /// TabPos its slot. Any exception, including a full array, yields false.
        /// </summary>
        public bool PlaceNodeInNetworkAry(ref byte[] OTABuf,ref uint TabPos, int datalen)
        {
            try
            {
                uint mDevType;
                uint rx;
                // Receives the matched slot from the node's CheckAdrMatch. The found branch
                // indexes with this value, not with rx.
                uint MatchPos = 0;
                bool Found = false;
                AnodeCls NewNode= new AnodeCls();
       
                byte[] Adr = new byte[8];

                // A packet that fails the check, or has no readable address, is rejected before
                // any node is touched, so the table and the count stay as they were.
                if (!OTAPacketParts.CheckPackValidity(ref OTABuf))
                {    
                    return false;
                }

                if (!OTAPacketParts.GetIPv6Adr(ref OTABuf, ref Adr))
                {      
                    return false;
                }

                // When no node matches, the loop leaves rx equal to mNodeCntr, which is the next
                // free slot used by the else branch. For example, with 3 nodes a new address lands
                // in slot 3 and the count becomes 4.
                for (rx = 0; rx < mNodeCntr; rx++)
                {
                    if (ANodeAry[rx].CheckAdrMatch(Adr, ref MatchPos))
                    {
                        Found = true;
                        break;
                    }
                }

                if (Found)
                {
                    mDevType = ANodeAry[MatchPos].DeviceType;
                    // The description is looked up from the device type the node holds before this
                    // packet is registered on it.
                    ANodeAry[MatchPos].DeviceDescription = CommonForms.GetDeviceTypeDescription(global::ValnoLio.Properties.Resources.ADRadioNetDevicetypes, mDevType);
                    ANodeAry[MatchPos].RegNodeOnNetwork(ref OTABuf);
                    ANodeAry[MatchPos].AddBuffer(OTABuf, datalen);
                    TabPos = MatchPos;
                    return true;
                }
                else
                {
                    // The new node gets its address and table position before it is stored, so a
                    // stored entry is always complete.
                    NewNode.RegNodeOnNetwork(ref OTABuf);
                    NewNode.AddAdr(Adr);
                    NewNode.TablePos = rx;
                    mDevType = NewNode.DeviceType;
                    NewNode.DeviceDescription = CommonForms.GetDeviceTypeDescription(global::ValnoLio.Properties.Resources.ADRadioNetDevicetypes, mDevType);
                    // Once the count reaches the capacity given to the constructor, this store
                    // throws, and the catch reports false with the count and TabPos unchanged.
                    ANodeAry[rx] = NewNode;
                    TabPos = rx;
                    IncNoOfNodes();
                    // The buffer is added after the count rises, so if AddBuffer throws, the node
                    // stays registered but the method still reports false.
                    NewNode.AddBuffer(OTABuf, datalen);
                    return true;

                
                }
            }
            catch (Exception )
            {             
                return false ;
            }
        }

    

        public void DeleteNodeInNetworkAry(byte[] Addr)
        {
            // This one variable is passed by reference to every delegate call, so each node's
            // CheckAdrMatch sees whatever the previous call left in it.
            uint TabPos = 0;
            try
            {

                if (GetNoOfNodes > 0)
                {
                    // FindAll keeps every element for which the delegate returns true, so each
                    // slot in the array is tested; the null slots beyond the counter are kept. The
                    // result holds only the kept nodes, so the array shrinks and later
                    // registrations index into the smaller array.
                    int OldLength = ANodeAry.Length;
                    ANodeAry = Array.FindAll(ANodeAry, delegate(AnodeCls x) { return x == null || !x.CheckAdrMatch(Addr, ref TabPos); });

                    // The counter drops by one only when a node matching Addr was removed.
                    if (ANodeAry.Length < OldLength)
                        mNodeCntr = GetNoOfNodes - 1;
                }
            }
            catch
            {
            }
       
        }
    }
}
