using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Net;
using System.Runtime.InteropServices;
using System.Collections;
using System.Configuration;
using ValnoLio.Classes; 
using System.Diagnostics; 


#region OPA PACKET INFORMATION
// Over The Air pack struct. This structure defines the 
// contents of packet sent over the air. The packet is
// sent LSB first. In this example the packet length is
// 45 bytes which makes OTA pack 38 bytes 
// When the message is qued in Tx que space for msg id is
// not needed as msg id is put automatically in tx method of 
// OTA level. 
//
// ***************************************
// *OTAPackLen                     1 bytes*
// *Delta                          2 bytes*
// *Time stamp                     4 bytes* INTEL - LSB First
// *Fast id                        1 bytes* ( TO | FROM | FROM | FROM )
// *Tod                            4 bytes*
// *Page                           2 bytes*
// *Attempts                       1 bytes*
// *Repeat                         1 bytes*
// *Port                           1 bytes*
// *MsgId                          2 bytes*
// *FromID                         2 bytes*
// *LQL                            2 bytes*
// *WSN_Delta_now                  2 bytes*
// *Payload                        1-128 bytes*
// /**************************************/

// The OTAPackLen defines how many bytes the packet 
// consists but don’t count itself.
// 
// Delta defines how much must be added to the time 
// stamp to get the currents time in micro seconds. 
// This compensates the around the world delivery time
// and helps nodes to stay in sync. Also Dela contains 
// message tx tries. If there are more than 1 tries 
// the appNode can consider the message was not delivered
// and will send the data again. ( re – put data in application 
// que and ask delivery info)
// 
// TimeStamp is the micro second system time counter. 
// The master generates timeStamps and nodes update 
// their own clock information (gets synchronized)
// from the Master information.
// 
// In GenBackOff method the delta field is used
// to control CSMA/CA tx slot selection. In proper 
// WSN environment there are usually only few retries
// and can be more than several tries. 
//
// FastID is a field splitted in four bytes and contains info about
// -	Who is the orbit  4 bits (0 -15)
// -	who is the receiving orbit  4 bits (0-15)
// -	who is sending the message  8 bits (0-255)
// -  this byte independent of packet length is the 
//    fastest decision maker to handle incoming messages
// -	Fields are; ||fast ID | fast ID | fromFastID| ToFast ID
// -	Check the known From IDs from Settings file and decide
//    if the message is 
//    o	Routed to other (ORBIT bits and  fromFastID and ToFast ID)
//    o	Handled to upper level (ORBIT bits and fromFastID and ToFast ID)
// -	Check the message delta and TimeStamp, STAT bits, 
//    Repetition bits and decide the exact action.
// -	Nodes can send last heard RSSI value for the receiver of this message packet.
//
// The Time of day (TOD) field contains the systems wall time. IN master device 
// and WSN devices that wall time is corrected when ever the time stamp is received. 
// One TOD counter value is 128 micro seconds. That is the basic unit to detect
// Operations of the system indside real world time.
//
// *******************************
// PAGE HAS 2 BYTES
// *******************************
// The page bit field define
// -  6 bits ( 0-63) The receiverside Retry and priority indicators.
// -  res 3 bits reservede for future use
// -  1 bit ACK requested  when message has arrived 
// -  1 bit No Routing Allowed - this defines if router can route the message or not
// -  1 bit Pay Load has statistics inside it
// -  2 bits Responder Time Slot. When user selects single tx slot in game play
//    the responser of this specific command must receive it on MASTER 
//    selected Tx slot only. This time slot is generated randomly from 5 - 49
// - 2 bits RX LQM This two bits will contain the WSN Nodes Reciving level back to 
//   Tx node. The node after receiving the message replaces own 
//   receiving level and passes the messag to return to master. This needs to be 
//   also mastered to sleep control the transmission and sleep cycles. 
//
// *******************************
// ATTEMPTS HAS 1 BYTES
// *******************************
//
// The Attempts bit field tells how many repeats the Hop has done at the moment.
// The receiving node must save this value on its memory table oder to know 
// How low to send the ACK back to the host. The ACK back message has number of attempts 
// listed to it so the requesting Hop rises the UART SEND SPEED HOP by HOP
//
// ******************************
// REPEAT NUMBER BYTE
// *********************************
// The repeat number is the saved and needed to sorted values the EndToEndAck method.
// The maximum nuber of repeats is 15. This is kept low to reduce the airborne 
// radio trafic. THe WSN master is taking care of the message delivery.
//
//
// ***********************
// Req Port 
// ***********************
// REQ PORT is the PORT listing in the target node where the message is targeted
// to. MASTER decides the routing path. By default application level 1 ( first) after 
// base level ( port 0) is level one and there the target machine will think the
// packet is meant for it. By different Port numbers the node AppLevel direct the message 
// to different subservance routines in AppLevel nodes. Also the upper level machine
// tells the code in application level node what to do. 
//
// ********************
// MsgID 
// ********************
//
// msgID is the numbering of the messages targeted to the same node. This is used to control
// the result queing and prevents double message deliveries. This means that when an ACK packet
// is lost the host tries again. The message in nodes memory is overwritten by the latest message 
// so only one is delivered to upper level. The msgID seqence is saved in nodes internal eeprom
// so power on or off does not influence it. nodes do generate the msgIDs and if they decide to
// insert new functionalities the MASTER gets to know it when the new node (s) send msgIDs to 
// Master node. This means also the WSN seqence is order of master having the latest information
// as all nodes msgIDs are in Master memory table
//
// ********************
// FromID required
// ********************
// FromID is the ID that the sender of this message has. When a message is ACK:ed the from ID
// is also used in OTA level to know which device should receive the ACK back. This ACK is done
// to master first and then application level ACK can be put back to master or application level node.
//
// ********************
// LQL - Link Quality Level ( link radio receiving level - 128 - 0 dbM
// ********************
// This is automatic field and OTALevel takes the information when it receives a packet. Because 
// this value is stored for the message we know which was the strength of our signal in the current 
// receiver node receiving side. This value is replaced by every node when the message traffics the
// airs. When the message is an ACK the value of WSN LQL is added with the LQL of the Process node. 
// Combining these two, sending and receiver levels the master can calculate the radio damping
// for the whole WSN transmission route. This helps analysis to determine if receiver needs to move
// closer to the sender or how the link is improved. In ACK there is also top LQL tells how node most
// far way received this message and that node LQL is the bottlekneck of the transmission power. 
//
// ***********************
// *WSN_delta_now
// ***********************
// This delta field contains the automatic attribute that the transmit time 
// of the packet received by SYSANO platform in every node. This time ticking is
// exact as all WSN devices have accurate crystals generating the exact ticks
// of the RTS time ticks.

#endregion

namespace TalbeRel
{
    // UTIL Class consists of small methods and constants for OTAPackage
    public static class OTAPacketParts
    {
        /// <summary>
        /// Fixed header length used in the payload size arithmetic. GetPayLoadLength computes
        /// length byte - 9 - 17, so a length byte of 40 gives 14 payload bytes.
        /// </summary>
        private const int OTA_PACK_HEAD_LEN = 17;
        private const int PAYLOAD_OFFSET = 26;
        private const int OTAPACK_ATEMPT_MASK = 15;
        private const int OFFSET_ST2 = 9;
        private const int OTA_REQ_PORT_OFFSET = 24;
        private const int OTAPACK_MAX_WSN_PORT = 15;
        private const int OTAPACK_FROM_ORBIT_OFF = 15;
        private const int OTA_ACK_REQ = 64;
        private const int OTA_DATA_DELTA_SIZE = 20;
        private const int OTAPACK_MAX_PAYLOAD = 128;

        public const string Version = "OTAPackParts lib. \tV1.0 - 20.06.2012 08:26";
        static Dictionary<ulong, int> previousSleepTimes = new Dictionary<ulong, int>(); 

        /// <summary>
        /// Accepts a packet only when the length byte at index 0 is between 9 and the number of
        /// bytes received. An empty array throws on the index read instead of returning false.
        /// </summary>
        public static bool CheckPackOK(ref Byte[] OTABuffer, Int32 datalen)
        {
            if (OTABuffer[0] == 0 || OTABuffer[0] > datalen || OTABuffer[0] < 9)
            {
                return false;
            }
            return true; 
        }
        /// <summary>
        /// Same range test as CheckPackOK, but the upper bound is fixed at 128 rather than the
        /// received length. Every getter below that calls this only checks byte 0 and trusts the
        /// rest of the buffer.
        /// </summary>
        public static bool CheckPackValidity(ref Byte[] OTABuffer)
        {
            if ((OTABuffer[0] == 0) || (OTABuffer[0] > OTAPACK_MAX_PAYLOAD) || (OTABuffer[0] < 9))
            {
                return false;
            }
            return true;
        }
 
        public static  int GetPayLoadLength(ref Byte[] OTABuffer)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
               return 0;  
            }

            // Over the accepted length bytes 9..128 the result runs from 0 up to 102; a length
            // byte below 26 leaves no payload and gives 0.
            return Math.Max(0, OTABuffer[0] - 9 - OTA_PACK_HEAD_LEN);
        }
 
        public static int GetPacketLength(ref Byte[] OTABuffer)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            return OTABuffer[0];
        }

        /// <summary>
        /// Fixed offset 26 where the payload, and the stats search, begins.
        /// </summary>
        public static int GetPayloadOffset
        {
            get { return PAYLOAD_OFFSET;  }
        }
 
        // get how many hops this packet has taken to this node.
        public static Byte GetLstHopOrbit(ref Byte[] OTABuffer)
        {
                // Low nibble of byte 2, so the result is always 0..15.
                return (Byte)((OTABuffer[2] & 0xF));
        }
 
        // Get Last Hop RSSI from this OTA packet header
        public static Byte GetLstHopRSSI(ref Byte[] OTABuffer)
        {
            // The attempts mask 15 is applied to byte 4, so only its low nibble, 0..15, is
            // returned.
            return (Byte)((OTABuffer[4] & OTAPACK_ATEMPT_MASK));
        }

        public static Byte GetLstHopAttempts(ref Byte[] OTABuffer)
        {
            // Low nibble of byte 3, range 0..15.
            return (Byte)((OTABuffer[3] & OTAPACK_ATEMPT_MASK));
        }
 
  
        // Get msg Index from packet- this is used to control packet integrity from node to master
        public static UInt16 GetLstMsgIndex(ref Byte[] OTABuffer)
        {
             // Reads bytes 9 and 10 in machine byte order. On little-endian Windows, bytes 0x34
             // 0x12 give 0x1234.
             return BitConverter.ToUInt16( OTABuffer, OFFSET_ST2);
        }

        // Get app level Port from packet 
        public static UInt16 GetPort(ref Byte[] OTABuffer)
        {
            // Reads bytes 24 and 25 as signed and casts back, which keeps the bit pattern, so 0xFF
            // 0xFF gives 65535. The buffer must hold at least 26 bytes or BitConverter throws.
            return (UInt16)BitConverter.ToInt16(OTABuffer, OTA_REQ_PORT_OFFSET);
        }

        // Master tells the targeted orbit with target port to handle the packet  
        public static Byte GetOrbit(ref Byte[] OTABuffer)
        {
              // Both masks are 15, so this is just the low nibble of byte 11, 0..15.
              return (Byte)((OTABuffer[11] & OTAPACK_MAX_WSN_PORT & OTAPACK_FROM_ORBIT_OFF));
        }

        // Inform if this packet must be acked  E2E
        public static bool E2EAck(ref Byte[] OTABuffer)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return false;
            }
            // Tests bit 6 (value 64) of byte 11. An invalid length byte reports no ack request.
            if ((OTABuffer[11] & OTA_ACK_REQ) == OTA_ACK_REQ)
                return true;

            return false;
        }
 
        public static UInt32 TimeStamp(ref Byte[] OTABuffer)
        {
            // OCT 26 2012. Added Check to IF
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            } 

            // Four bytes at offsets 20..23 in machine byte order. An invalid length byte gives 0,
            // which is indistinguishable from a real zero stamp.
            return BitConverter.ToUInt32(OTABuffer, OTA_DATA_DELTA_SIZE);  
        }

 
        #region IPV6 Adr handling
        // *************************************************
        // ADDRESS SUPPORT METHODS
        // ***********************************************
 
        //
        // Input: IP Adr ptr
        // IP6 adrs are from TOds and they are contant from then
        // That is why there are no memory allocation in this 
        // Address Handling sub routines used. 
        // Modifys a copy of base IP6 address and returns it
        //
        public static string GetIPv6AdrString(ref Byte[] OTABuffer)
        {
            // Any index error while copying turns into a null result, the same as an invalid
            // length byte.
            try
            {
                if (!CheckPackValidity(ref OTABuffer))
                {
                    return null;
                }
                // The address is the 8 bytes at offsets 12..19, copied into a fresh array so the
                // packet buffer is not touched.
                byte[] TMPAdrAry = new byte[8]; 
                for (int i = 0; i < 8; i++)
                {
                    TMPAdrAry[i] = OTABuffer[12 + i];
                }
                return UtilFunctions.AdrAryToString(TMPAdrAry);
            }
            catch 
            {
                return null; 
            }
        }

        //
        // Input: IP Adr ptr and Adr ary
        // IP6 adrs are from TOds and they are contant from then
        // That is why there are no memory allocation in this 
        // Address Handling sub routines used. 
        // Modifys a copy of base IP6 address and returns it
        //
        public static bool GetIPv6Adr(ref Byte[] OTABuffer, ref byte[] AdrAry)
        {
            // The validity check sits outside the try, so a null buffer throws here rather than
            // returning false.
            if (!CheckPackValidity(ref OTABuffer))
            {
                return false;
            }
            try
            {
                for (int i = 0; i < 8; i++)
                {
                    // AdrAry must hold at least 8 elements. If it is shorter, the elements already
                    // written stay overwritten and false is returned.
                    AdrAry[i] = OTABuffer[12 + i];
                }
                return true;
            }
            catch 
            {
                return false; 
            }
        }

        //
        // return true if OTABuffer pointed adr is same as 
        // form pAdr pointed addresses
        //
        public static bool CheckAdrMatch(ref Byte[] OTABuf, ref byte[] AdrAry)
        {
            // No length or validity check here. Both arrays must cover 8 bytes (OTABuf 20) or an
            // IndexOutOfRangeException escapes to the caller.
            for (int i = 0; i < 8; i++)
            {
                if (AdrAry[i] != OTABuf[12 + i])
                    return false; 
            }
            return true;
        }


        public static string AdrAryToString(byte[] ByteAry)
        {
            // Bytes are printed in reverse order, last byte first. {01,02,..,08} becomes
            // "08:07:06:05:04:03:02:01". The input must have at least 8 elements.
            return String.Format("{0:X2}:{1:X2}:{2:X2}:{3:X2}:{4:X2}:{5:X2}:{6:X2}:{7:X2}",
                                          ByteAry[7], ByteAry[6], ByteAry[5], ByteAry[4],
                                          ByteAry[3], ByteAry[2], ByteAry[1], ByteAry[0]); 
         }


        //
        // Input: IP Adr pzero terminated sring and adr ay
        // pLen = pzero_term stringLen
        // IP6 adrs are from TOds and they are contant from then
        // That is why there are no memory allocation in this 
        // Address Handling sub routines used. 
        // Modifys a copy of base IP6 address and returns it
        //
        public static bool ConvertIPv6StringToAry(String IPv6String, ref byte[] AdrAry)
        {
            try
            {
                // Length is read before the null test, so a null string throws and leaves through
                // the catch as false.
                Int32 pLen = IPv6String.Length;
                Byte[] IPv6ByteArray = new Byte[8];

                if (pLen == 0 || IPv6String == null)
                {
                    return false;
                }
                // Parse also accepts IPv4 text. GetAddressBytes then returns 4 bytes, the
                // odd-index copy below runs past the end, and the method returns false.
                IPAddress IPAdr = IPAddress.Parse(IPv6String);
                IPv6ByteArray = IPAdr.GetAddressBytes();

                for (int i = 0; i < 8; i++)
                {
                    // Takes bytes 1,3,..,15 of the 16-byte address, the low byte of each 16-bit
                    // group. A group written "1A2B" contributes 0x2B.
                    AdrAry[i] = IPv6ByteArray[(i * 2) + 1];
                }
                return true;
            }
            catch
            {
                return false; 
            }

        }
        #endregion 

        //
        // Check if statistics data is present in the packet
        //
        public static bool CheckStatsPresent(ref Byte[] OTABuffer, Int32 DataLen)
        {
            try
            {
                // A return of TAG_NOT_FOUND from GetDataStructPos is treated as "no stats
                // block", and any exception counts as absent too.
                int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS, PAYLOAD_OFFSET, DataLen);
                if (stats_ptr == Globals.TAG_NOT_FOUND)
                    return false;
                return true;
            }
            catch 
            {
                return false; 
            }
        }
 
        // GET total msg process time for this node
        public static Single StatsTotalMsgTime(ref Byte[] OTABuffer, Boolean is6lp = false)
        {
            if (!OTAPacketParts.CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }
           
            // The search length is fixed at 128 whatever was actually received.
            int datalen = OTAPACK_MAX_PAYLOAD;

             /*** Changes made for 6lp area *****/
            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                        PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }

            //THIS IS ADDED FOR 6LP AREA:
            if (is6lp && (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true"))
            {
                // Extended layout stores 32-bit fields, and total time is field 2. The short
                // layout uses 16-bit field 0. Field indexes differ between layouts, so keep each
                // pair in step when changing either.
                return SimpleDataObjects.GetLongFromBuffer(2, OTABuffer, stats_ptr, datalen);
            }
            else
            {
                return SimpleDataObjects.GetIntFromBuffer(0, OTABuffer, stats_ptr, datalen);
            }
        }

        // GET Time used for TX
        public static Single StatsRadioTxTime(ref Byte[] OTABuffer, Boolean is6lp = false)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            /*** Changes made for 6lp area *****/
            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                        PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }

            //THIS IS ADDED FOR 6LP AREA:
            if (is6lp && (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true"))
            {
                // Tx time: extended field 3, short field 1.
                return SimpleDataObjects.GetLongFromBuffer(3, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
            else
            {
                return SimpleDataObjects.GetIntFromBuffer(1, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
        }

        // GET Time used to make CCA to other nodes
        public static Single StatsGetCCATime(ref Byte[] OTABuffer, Boolean is6lp = false)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            /*** Changes made for 6lp area *****/
            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                        PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
                
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }

            //THIS IS ADDED FOR 6LP AREA:
            if (is6lp && (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true"))
            {
                // CCA time: extended field 4, short field 2.
                return SimpleDataObjects.GetLongFromBuffer(4, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
            else
            {
                return SimpleDataObjects.GetIntFromBuffer(2, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
        }

        // GET Time used to make CCA (6LP statistics area)
        public static Single StatsGetCCATime_6LP(ref Byte[] OTABuffer, Boolean is6lp = false)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            /*** Changes made for 6lp area *****/
            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                        PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
          
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }

            //THIS IS ADDED FOR 6LP AREA:
            if (is6lp && (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true"))
            {
                return SimpleDataObjects.GetLongFromBuffer(5, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
            else
            {
                // The short layout has no separate field, so it reads the same field 2 as
                // StatsGetCCATime.
                return SimpleDataObjects.GetIntFromBuffer(2, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
        }

        // GET time used to Receive stuff from air... 
        public static Single StatsGetRxTime(ref Byte[] OTABuffer, Boolean Is6LP = false )
        {
            Int32 TotalTime;
            Int32 TxTime;
            Int32 CCATime;

            float SleepTime = 0.0f; 
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }


            //THIS IS ADDED FOR 6LP AREA:
            if (Is6LP && (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true"))
            {
                TotalTime = (Int32)SimpleDataObjects.GetLongFromBuffer(2, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
                TxTime = (Int32)SimpleDataObjects.GetLongFromBuffer(3, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
                CCATime = (Int32)SimpleDataObjects.GetLongFromBuffer(4, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
               
            }
            //THIS IS ADD FOR 2 BYTE STATS AREA:
            else
            {
                TotalTime = SimpleDataObjects.GetIntFromBuffer(0, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
                TxTime = SimpleDataObjects.GetIntFromBuffer(1, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
                CCATime = SimpleDataObjects.GetIntFromBuffer(2, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);

                
            }
            if (Is6LP)
            {
                // Sleep time is total - (tx + CCA). For example, 1000 - (300 + 200) = 500.
                SleepTime = (TotalTime - (TxTime + CCATime));
                // The sleep time held for the packet's node (by its address) is replaced when the
                // total drops below it (counter restarted) or the new value is larger. Otherwise
                // the stored value is returned, so with 500 stored, a new 400 with total 900
                // returns 500.
                ulong node = BitConverter.ToUInt64(OTABuffer, 12);
                int previousSleepTime;
                previousSleepTimes.TryGetValue(node, out previousSleepTime);
                if (TotalTime < previousSleepTime || SleepTime > previousSleepTime)
                {
                    previousSleepTimes[node] = (int)SleepTime;
                }
                else
                {
                    SleepTime = previousSleepTime;
                }
            }
            else
            {
                // Without Is6LP the raw difference is returned and the held value is left
                // untouched. It can be negative if tx + CCA exceed the total.
                SleepTime = (TotalTime - (TxTime + CCATime));
            }
            return SleepTime; 
        }

        // GET time used to Receive stuff from air... 
        public static Single StatsGetRxTime_6LP(ref Byte[] OTABuffer, Boolean Is6LP = false)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }


            //THIS IS ADDED FOR 6LP AREA:
            if (Is6LP && (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true"))
            {
                // Despite the name, this is the same extended field 4 / short field 2 that
                // StatsGetCCATime reads.
                return SimpleDataObjects.GetLongFromBuffer(4, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
            //THIS IS ADD FOR 2 BYTE STATS AREA:
            else
            {
                return SimpleDataObjects.GetIntFromBuffer(2, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
        }


        // GET first sleep time (6LP statistics area only)
        public static Single StatsGetSleepTime1_6LP(ref Byte[] OTABuffer, Boolean Is6LP = false)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            } 

            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }


            //THIS IS ADDED FOR 6LP AREA:
            if (Is6LP && (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true"))
            {
                // Extended fields 7, 8 and 9 are the two sleep times and the up time. The short
                // layout has none, so those getters return 0.
                return SimpleDataObjects.GetLongFromBuffer(7, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
            //THIS IS ADD FOR 2 BYTE STATS AREA:
            else
            {
                return 0;
            }
        }

        // GET second sleep time (6LP statistics area only)
        public static Single StatsGetSleepTime2_6LP(ref Byte[] OTABuffer, Boolean Is6LP = false)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }


            //THIS IS ADDED FOR 6LP AREA:
            if (Is6LP && (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true"))
            {
                return SimpleDataObjects.GetLongFromBuffer(8, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
            //THIS IS ADD FOR 2 BYTE STATS AREA:
            else
            {
                return 0;
            }
        }


        // GET node up time (6LP statistics area only)
        public static Single StatsGetUpTime_6LP(ref Byte[] OTABuffer, Boolean Is6LP = false)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }


            //THIS IS ADDED FOR 6LP AREA:
            if (Is6LP && (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true"))
            {
                return SimpleDataObjects.GetLongFromBuffer(9, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            }
            //THIS IS ADD FOR 2 BYTE STATS AREA:
            else
            {
                return 0;
            }
        }
        public static int StatsGetRSSI(ref Byte[] OTABuffer)
        {
            try
            {
                if (!CheckPackValidity(ref OTABuffer))
                {
                    // -107 is the value returned for "no data": invalid length, no stats block, or
                    // an exception.
                    return -107;
                }

                int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                             PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
                if (stats_ptr == Globals.TAG_NOT_FOUND)
                {
                    return -107;
                }
                // The sbyte cast makes the byte signed, so 0xC8 becomes -56.
                return ((sbyte)SimpleDataObjects.GetByteFromBuffer(1, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD));
            }
            catch 
            {
                return -107;
            }
        }

        public static Int32 StatsGetTxPwr(ref Byte[] OTABuffer)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }
            // Returned unsigned, 0..255, with no sign conversion, unlike RSSI and CCA level.
            return (SimpleDataObjects.GetByteFromBuffer(2, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD));
        }

        public static Int32 StatsGetRxRepeats(ref Byte[] OTABuffer)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }
            return (SimpleDataObjects.GetByteFromBuffer(3, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD));
        }

        public static int StatsGetCCALevel(ref Byte[] OTABuffer)
        { 
            if (!CheckPackValidity(ref OTABuffer))
            {
                // Same -107 "no data" value as StatsGetRSSI.
                return -107;
            }

            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return -107;
            }
            // Byte field 4 read as signed, for example 0xA0 gives -96.
            return ((sbyte)SimpleDataObjects.GetByteFromBuffer(4, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD));
        }

        // GET How many new channels the node has started using.....  
        public static Int32 StatsGetActiveUpChanNo(ref Byte[] OTABuffer, int datalen)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }                 

            // Unlike the other stats getters, this one searches only up to the caller's datalen,
            // not 128.
            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, datalen);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }
            return (SimpleDataObjects.GetByteFromBuffer(0, OTABuffer, stats_ptr, datalen));
        }

        // GET No of good messages node has done uptil now.
        public static UInt32 StatsGetNoGoodMsgs(ref Byte[] OTABuffer)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }
            // Good count is extended field 0 and bad count field 1. Both are read as 32-bit
            // without a layout check.
            return (SimpleDataObjects.GetLongFromBuffer(0, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD));
        }

        // GET No of bad messages node has had.
        public static UInt32 StatsGetNoBadMsgs(ref Byte[] OTABuffer)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }
            
            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }
            return (SimpleDataObjects.GetLongFromBuffer(1, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD));
       } 

        // GET how many messages were lost because node was sleeping during packet can to node
        public static UInt32 StatsGetNoMsgsNotSent(ref Byte[] OTABuffer, Boolean is6lp = false)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }

            //THIS IS ADDED FOR 6LP AREA:
            if (is6lp && (System.Configuration.ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true"))
            {
                return (SimpleDataObjects.GetLongFromBuffer(6, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD));
            }
            else
            {
                // Short layout field 3 is widened to uint. A negative value would wrap to a large
                // number.
                return ((uint)SimpleDataObjects.GetIntFromBuffer(3, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD));
            }
           
        }

        // GET what is the radio links Quality Alreayd for 8 hops  
        public static Single StatsGetPER(ref Byte[] OTABuffer)
        {
            if (!CheckPackValidity(ref OTABuffer))
            {
                return 0;
            }

            Single per;
            UInt32 bad;
            UInt32 timeslots;
            UInt32 good;
            
            int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS,
                                                         PAYLOAD_OFFSET, OTAPACK_MAX_PAYLOAD);
            if (stats_ptr == Globals.TAG_NOT_FOUND)
            {
                return 0;
            }

            // PER = 100 * bad / (good + bad + timeslots). With 90 good, 5 bad and 5 timeslots this
            // gives 5.
            bad = SimpleDataObjects.GetLongFromBuffer(1, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            good = SimpleDataObjects.GetLongFromBuffer(0, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);
            timeslots = (UInt32)SimpleDataObjects.GetIntFromBuffer(3, OTABuffer, stats_ptr, OTAPACK_MAX_PAYLOAD);

            // Guards the division when all three counters are zero.
            if ((good + bad + timeslots) == 0)
            {
                return 0;
            }

            per = (Single)100 * bad;
            per = per / (good + bad + timeslots);
            return per;
        }


        // *** 17.4.2012 adde this mthod to prevent sensorvalue double handling in upper lavel
        // uuml ( must have seen data bytes walue ) 
        public static int CheckStatsPresentPOS(ref Byte[] OTABuffer, Int32 DataLen)
        {
            try
            {
                // Returns the stats block position, or -1 when it is absent or the search throws.
                int stats_ptr = SimpleDataObjects.GetDataStructPos(ref OTABuffer, Globals.STRK_ID_STATS, PAYLOAD_OFFSET, DataLen);
                if (stats_ptr == Globals.TAG_NOT_FOUND)
                    return -1;
                return stats_ptr; 
            }
            catch
            {
                return -1; 
            }
        }


        private static string ByteArrayToString(byte[] ba)
        {
            // BitConverter gives "0A-FF", and removing the dashes yields "0AFF".
            string hex = BitConverter.ToString(ba);
            return hex.Replace("-", "");
        }

        // Gets the value of sensor if present ( Type of sensor must be verified before this method can be called)
        public static List<string> GetSensorInformationStringType(ref Byte[] OTABuffer)
        {
            List<String> Strings = new List<String>(); 
       
            // IndexOf searches the whole buffer, header included, so a header byte equal to the
            // string mark ('s', 0x73) also starts the scan.
            int ptr = Array.IndexOf(OTABuffer, SimpleDataObjects.STR_MARK);
            if ( ptr > -1 )
            {
                for (int index = ptr; index < OTABuffer.Length; index++)
                {
                    if (OTABuffer[index] == SimpleDataObjects.STR_MARK)
                    {
                        int strLen = 0;
                        Strings.Add(getSensorString(OTABuffer, index, out strLen));
                        // The skip plus the loop's own ++ moves past the tag, the length byte and
                        // the string. A tag at 30 with length 3 resumes at 35.
                        index = index + strLen + 1; 
                    }
                }
                return Strings;
            }
            // Returns null, not an empty list, when no tag byte is present. Callers must handle
            // both.
            return null;  
        }

        // helper method to get String sensor value 
        private static string getSensorString(Byte[] OTABuffer, int Index, out int strLen)
        {
            strLen = 0; 
            try
            {
                 // The length byte follows the tag. If the copy runs past the buffer end, strLen
                 // keeps that length, an empty string is added, and the scan still skips ahead.
                 strLen = OTABuffer[Index + 1];

                byte[] bytes = new byte[strLen];

                Array.Copy(OTABuffer, (Index + 2), bytes, 0, strLen);
            
 
                // The copied bytes are read as UTF-8, with no terminator expected.
                return Encoding.UTF8.GetString(bytes);
            }
            catch (Exception)
            {
                return String.Empty; 
            }
        }
 

        // Gets the value of sensor if present ( Type of sensor must be verified before this method can be called)
        public static List<float> GetSensorInformationSingle(ref Byte[] OTABuffer)
        {
            List<float> floats = new List<float>();
      
            int ptr = Array.IndexOf(OTABuffer, SimpleDataObjects.SINGLE_MARK);
            if (ptr > -1)
            {
                for (int index = ptr; index < OTABuffer.Length; index++)
                {
                    if (OTABuffer[index] == SimpleDataObjects.SINGLE_MARK)
                    {
                        floats.Add(getSensorSingle(OTABuffer, index));
                        // Skips the tag and its 4 value bytes, together with the loop's ++.
                        index = index + 4; 
                    }
                }
                return floats;
            }
            return null; 
        }

        private static float getSensorSingle(Byte[] OTABuffer, int Index)
        {
            try
            {
                byte[] bytes = new byte[4];
                // Four bytes after the tag, read as a float in machine byte order. A read past the
                // end gives 0.
                Array.Copy(OTABuffer, (Index+1), bytes, 0, 4);

                return BitConverter.ToSingle(bytes, 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }
        

        public static List<short> GetSensorInformationInt16(ref Byte[] OTABuffer)
        {
            List<short> shorts = new List<short>();
            int ptr = Array.IndexOf(OTABuffer, SimpleDataObjects.LONG_MARK);
            if (ptr > -1)
            {
                for (int index = ptr; index < OTABuffer.Length; index++)
                {
                    if (OTABuffer[index] == SimpleDataObjects.LONG_MARK)
                    {
                        // Skips the tag and its 2 value bytes, together with the loop's ++.
                        shorts.Add(getSensorInt16(OTABuffer, index));
                        index = index + 2;
                    }
                }
                return shorts;
            }
            return null;
        }

        private static short getSensorInt16(Byte[] OTABuffer, int Index)
        {
            try
            {
                byte[] bytes = new byte[2];
                // Two bytes after the tag in machine byte order. A read past the end gives 0.
                Array.Copy(OTABuffer, (Index + 1), bytes, 0, 2);

                return BitConverter.ToInt16(bytes, 0);
            }
            catch (Exception)
            {
                return 0;
            }
        }



    // Parse the Return info from Master
    public static List<Sensor> updateSensorList(Byte[] SensorInfo)
    {
        // BitArray takes bit 0 of byte 0 first, so list entry n gets bit n%8 of byte n/8. The list
        // needs no more entries than 8 × SensorInfo.Length, or the indexer throws.
        BitArray bits = new BitArray(SensorInfo);
        List<Sensor> TmpSensorList = Sensor.InitSenors();

        int BitNo = 0;
        
        // nRF24SEN1  and WSNs2 commands
        foreach (var item in TmpSensorList)
        {
            item.isIncluded = bits[BitNo];
            BitNo++;
        }
        return TmpSensorList;
     }


// 20.6.2012      adding this methosd since it will be needed by MASTER 
// when GET SENSOR COMMAND is construected to Master.....
// the info will be sent only once after sensors can be divided to groups
 public static Byte[] getADDRESMESGcommand( Byte [] DataBuf )
 { 
    // The command is always 23 bytes. The constants sit at 0, 1, 10 and 15..20, and the copies
    // fill 2..9, 11..14 and 21..22. The regions do not overlap, so the order of steps does not
    // matter.
    Byte[] AdrsCmd = new Byte[23];
    try
    {
        AdrsCmd[0] = SimpleDataObjects.BYTEARY_MARK;
        AdrsCmd[1] = 0x08;
        AdrsCmd[10] = SimpleDataObjects.LONG_MARK;
        AdrsCmd[15] = SimpleDataObjects.BYTE_MARK;
        AdrsCmd[16] = 0x0F;
        
        AdrsCmd[17] = SimpleDataObjects.INT_MARK;
        AdrsCmd[18] = 0x01;
          
        // Same as the array's default zero, written out for the layout.
        AdrsCmd[19] = 0x00;
        AdrsCmd[20] = SimpleDataObjects.INT_MARK;

         // DataBuf bytes 3..10 go to 2..9, 11..14 to 11..14, and 15..16 to 21..22. DataBuf needs
         // at least 17 bytes. If it is shorter, the copy throws, the catch swallows it, and a
         // partly filled command is returned.
         Array.Copy(DataBuf, 3, 
                            AdrsCmd, 2,
                            8 );

         Array.Copy(DataBuf, 11, 
                            AdrsCmd, 11, 
                            4);

         Array.Copy(DataBuf, 15,
                             AdrsCmd, 21,
                             2);
    }
    catch { } 
    return AdrsCmd;
 }

     
    }
    
}
