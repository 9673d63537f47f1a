/*
 * Turns over-the-air packet buffers into text for display. DisplayStreamFormated writes a packet
 * as coloured hex into a RichTextBox, GetHeaderDescriptionString builds an address/port/orbit
 * summary, and GetNodeStatsString builds a tab-aligned statistics report. All three read fields
 * only through OTAPacketParts accessors, passing the buffer by ref. The one piece of shared state
 * is a static lock that guards writes to the rich text box. The ExtendedStatisticsBytes app
 * setting decides which statistics lines the report contains.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace TalbeRel
{
    public static class EzDispItems
    {
        /// <summary>
        /// Lets only one DisplayStreamFormated call at a time run its chain of selection-colour
        /// changes and text inserts, so two packets can't interleave their text or colours; other
        /// code that writes to the same control does not take this lock.
        /// </summary>
        private static readonly object lcklStreamDataRTB = new object();

        /// <summary>
        /// Each segment is written by setting SelectionColor and SelectionBackColor and then
        /// assigning SelectedText, which inserts the text at the current selection in those
        /// colours. The header is cut into byte ranges 0-6, 7-8, 9-11, 12-19 and 20-25, and the
        /// payload runs from 26 to the packet length.
        /// </summary>
        public static void DisplayStreamFormated(ref byte[] OTABuf, RichTextBox lStreamDataRTB, bool Is6LP)
        {
            // A nonzero hop-attempt count turns every segment red in non-6LoWPAN mode; a zero
            // count gives each segment its own blue shade.
            int hopatt = OTAPacketParts.GetLstHopAttempts(ref OTABuf);
            int i;
            // len sets where the payload loop stops; it is read once and reused.
            int len = OTAPacketParts.GetPacketLength(ref OTABuf);
            string str = string.Empty;

            lock (lcklStreamDataRTB)
            {
                // Packets of 9 bytes or fewer print nothing at all, not even the title line.
                if (len > 9)
                {
                    lStreamDataRTB.SelectionBackColor = Color.White;
                    lStreamDataRTB.SelectionColor = Color.Black;
                    // Writes a title line with the byte count, the source address and the local
                    // time; the trailing \r starts a new line for the hex dump.
                    lStreamDataRTB.SelectedText = "Message (" + OTAPacketParts.GetPacketLength(ref OTABuf).ToString() + "bytes)  from " + OTAPacketParts.GetIPv6AdrString(ref OTABuf) + "  <" + System.DateTime.Now.ToLongTimeString() + ">\r";

                    #region 6loWPAN header
                    for (i = 0; i < 7; i++)
                    {
                        str += string.Format("{0:X2} ", OTABuf[i]);
                    }
                    // When Is6LP is true, every text-colour branch is skipped and only the
                    // background changes take effect.
                    if (!Is6LP)
                    {
                        if (hopatt == 0)
                        {
                            lStreamDataRTB.SelectionColor = Color.DarkBlue;
                        }
                        else
                        {
                            lStreamDataRTB.SelectionColor = Color.Red;
                        }
                    }
                    lStreamDataRTB.SelectedText = str;
                    str = "";
                    // Bytes 7-8 get a PaleGoldenrod background, but only in non-6LoWPAN mode.
                    for (i = 7; i < 9; i++)
                    {
                        str += string.Format("{0:X2} ", OTABuf[i]);
                    }
                    if (!Is6LP)
                    {
                        if (hopatt == 0)
                        {
                            lStreamDataRTB.SelectionColor = Color.DarkBlue;
                        }
                        else
                        {
                            lStreamDataRTB.SelectionColor = Color.Red;
                        }
                        lStreamDataRTB.SelectionBackColor = Color.PaleGoldenrod;
                    }
                    lStreamDataRTB.SelectedText = str;
                    // str starts with \r, so bytes 9-11 begin a new line, and the background is
                    // reset to white first so the highlight ends after byte 8.
                    str = "\r";
                    lStreamDataRTB.SelectionBackColor = Color.White;
                    for (i = 9; i < 12; i++)
                    {
                        str += string.Format("{0:X2} ", OTABuf[i]);
                    }
                    if (!Is6LP)
                    {
                        if (hopatt == 0)
                        {
                            lStreamDataRTB.SelectionColor = Color.DarkBlue;
                        }
                        else
                        {
                            lStreamDataRTB.SelectionColor = Color.Red;
                        }
                    }
                    lStreamDataRTB.SelectedText = str;
                    str = "";
                    for (i = 12; i < 20; i++)
                    {
                        str += string.Format("{0:X2} ", OTABuf[i]);
                    }
                    if (!Is6LP)
                    {
                        if (hopatt == 0)
                        { lStreamDataRTB.SelectionColor = Color.BlueViolet; }
                        else {lStreamDataRTB.SelectionColor = Color.Red;
                        }
                    }
                    // This PaleGreen background for bytes 12-19 lies outside the Is6LP check, so
                    // it applies in both modes.
                    lStreamDataRTB.SelectionBackColor = Color.PaleGreen;

                    lStreamDataRTB.SelectedText = str;

                    // Resets the background to white so bytes 20-25 and the payload are not
                    // highlighted.
                    lStreamDataRTB.SelectionBackColor = Color.White;
                    str = "";
                    for (i = 20; i < 26; i++)
                    {
                        str += string.Format("{0:X2} ", OTABuf[i]);
                    }
                    if (!Is6LP)
                    {
                        if (hopatt == 0)
                        {
                            lStreamDataRTB.SelectionColor = Color.BlueViolet;
                        }
                        else
                        {
                            lStreamDataRTB.SelectionColor = Color.Red;
                        }
                    }
                    lStreamDataRTB.SelectedText = str;
                    // Starts the payload on its own line.
                    str = "\r";
                    #endregion

                    // Example: with len = 30 the payload is bytes 26..29, printed as four "XX "
                    // pairs.
                    for (i = 26; i < len; i++)
                    {
                        str += string.Format("{0:X2} ", OTABuf[i]);
                    }
                    if (!Is6LP)
                    {
                        if (hopatt == 0)
                        {
                            lStreamDataRTB.SelectionColor = Color.Blue;
                        }
                        else
                        {
                            lStreamDataRTB.SelectionColor = Color.Red;
                        }
                    }
                    lStreamDataRTB.SelectedText = str;

                    // The blank lines separate packets, and ScrollToCaret brings the latest insert
                    // into view.
                    lStreamDataRTB.SelectedText = "\r\n\n";
                    lStreamDataRTB.ScrollToCaret();
                }
            }
        }
        /// <summary>
        /// Builds a multi-line summary of the address, port and orbit number, with an " E2E ack."
        /// line only when that flag is set. Returns null if the address can't be read or if any
        /// step throws.
        /// </summary>
        public static string GetHeaderDescriptionString(ref byte[] OTABuf, bool Is6lp = false)
        {
            try
            {
                string result = string.Empty;
                // GetIPv6Adr fills this 8-byte buffer; a false return yields null rather than
                // partial text.
                byte[] adrBuf = new byte[8];
                if (!OTAPacketParts.GetIPv6Adr(ref OTABuf, ref adrBuf))
                { return null; }
                result = UtilFunctions.AdrAryToString(adrBuf);
                result += "\r\nPort = " + OTAPacketParts.GetPort(ref OTABuf).ToString();
                result += "\r\nOrbit no. = " + OTAPacketParts.GetOrbit(ref OTABuf).ToString();
                if (OTAPacketParts.E2EAck(ref OTABuf))
                {
                    result += "\r\n E2E ack.";
                }

                return result;
            }
            catch { return null; }
        }

        /// <summary>
        /// Returns "" for an invalid packet, when no statistics structure is found, or when any
        /// step throws.
        /// </summary>
        public static String GetNodeStatsString(ref byte[] OTABuf, int datalen, bool Is6lp = false)
        {
            // The validity check and the search below both run before the try block, so their
            // failures return "" without reaching the catch.
            int pos;
            if (!OTAPacketParts.CheckPackValidity(ref OTABuf)) { return ""; }
            // Looks for the statistics structure ID starting at the payload offset, passing 128 as
            // the last argument. pos is only compared with TAG_NOT_FOUND, so this is a presence
            // check.
            pos = SimpleDataObjects.GetDataStructPos(ref OTABuf, Globals.STRK_ID_STATS, OTAPacketParts.GetPayloadOffset, 128);
            if (pos == Globals.TAG_NOT_FOUND) { return ""; }
            try
            {
                double PER = 0;
                string result = string.Empty;

                // The packet error rate is bad/good × 100, computed only when the good count is
                // positive; otherwise it stays 0. Casting the numerator to double makes the
                // division floating-point.
                if (OTAPacketParts.StatsGetNoGoodMsgs(ref OTABuf) > 0)
                {
                    PER = ((double)OTAPacketParts.StatsGetNoBadMsgs(ref OTABuf) / OTAPacketParts.StatsGetNoGoodMsgs(ref OTABuf)) * 100;
                }
                result += string.Format("Total messsages   \t{0}\r\n", OTAPacketParts.StatsGetNoGoodMsgs(ref OTABuf));
                result += string.Format("Bad messages      \t{0}\r\n", OTAPacketParts.StatsGetNoBadMsgs(ref OTABuf));
                result += string.Format("Messages not sent \t{0}\r\n", OTAPacketParts.StatsGetNoMsgsNotSent(ref OTABuf, Is6lp));
                // Example: 3 bad out of 1200 gives 0.25, which is below 1 and prints as "0.2500%";
                // 15 out of 1000 gives 1.5, which prints as "1.50%".
                if (PER < 1)
                {
                    result += string.Format("Packet error rate \t{0:0.0000}% \r\n", PER);
                }
                else
                {
                    result += string.Format("Packet error rate \t{0:0.00}% \r\n", PER);
                }
                // The setting is lower-cased and trimmed before comparing, so " TRUE " counts as
                // true. A missing key gives a null whose ToString throws, and the catch then
                // returns "". With the setting off, RSSI appears here and Rx repeats and the
                // active channel appear further down.
                if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() != "true")
                {
                    result += string.Format("RSSI              \t{0}dBm\r\n", OTAPacketParts.StatsGetRSSI(ref OTABuf));
                }
                // Tx power has no % suffix in 6LoWPAN mode and a % suffix in the other mode.
                if (Is6lp)
                {
                    result += string.Format("Tx power level     \t{0}\r\n", OTAPacketParts.StatsGetTxPwr(ref OTABuf));
                }
                else
                {
                    result += string.Format("Tx power level    \t{0}%\r\n", OTAPacketParts.StatsGetTxPwr(ref OTABuf));
                }
                result += string.Format("CCA level         \t{0}dBm\r\n", OTAPacketParts.StatsGetCCALevel(ref OTABuf));
                if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() != "true")
                {
                    result += string.Format("Rx repeats        \t{0}\r\n", OTAPacketParts.StatsGetRxRepeats(ref OTABuf));
                    // datalen is passed only to the active up-channel accessor.
                    result += string.Format("Active up chan.   \tCh{0}\r\n", OTAPacketParts.StatsGetActiveUpChanNo(ref OTABuf, datalen));
                }
                #region msg Duration
                // In 6LoWPAN mode the timers are shown directly as seconds with no decimals. The
                // extended setting chooses four extra timers read through the _6LP accessors;
                // otherwise two timer lines are printed.
                if (Is6lp)
                {
                    result += string.Format("Message duration  \t{0:0}s\r\n", OTAPacketParts.StatsTotalMsgTime(ref OTABuf, Is6lp));
                    result += string.Format("Tx time           \t{0:0}s\r\n", OTAPacketParts.StatsRadioTxTime(ref OTABuf, Is6lp));
                    if (ConfigurationManager.AppSettings["ExtendedStatisticsBytes"].ToString().ToLower().Trim() == "true")
                    {
                        result += string.Format("Rx time          \t{0:0}s\r\n", OTAPacketParts.StatsGetRxTime_6LP(ref OTABuf, Is6lp));
                        result += string.Format("CCA time         \t{0:0}s\r\n", OTAPacketParts.StatsGetCCATime_6LP(ref OTABuf, Is6lp));
                        result += string.Format("Sleep time 1         \t{0:0}s\r\n", OTAPacketParts.StatsGetSleepTime1_6LP(ref OTABuf, Is6lp));
                        result += string.Format("Sleep time 2         \t{0:0}s\r\n", OTAPacketParts.StatsGetSleepTime2_6LP(ref OTABuf, Is6lp));
                    }
                    else
                    {
                        result += string.Format("Rx time          \t{0:0}s\r\n", OTAPacketParts.StatsGetCCATime(ref OTABuf, Is6lp));
                        result += string.Format("Sleep time           \t{0:0}s\r\n", OTAPacketParts.StatsGetRxTime(ref OTABuf, Is6lp));
                    }
                }
                else
                {
                    // Each non-6LoWPAN timer above 1000 is divided by 1000 and shown with an "s"
                    // suffix, and smaller values are shown in ms. For example, 2500 is shown in
                    // seconds, while exactly 1000 stays "1000ms" because the test is strict. Each
                    // accessor is called once for the test and again for the value.
                    if (OTAPacketParts.StatsTotalMsgTime(ref OTABuf, false) > 1000)
                    {
                        result += String.Format("Message duration  \t{0:0}s\r\n", (OTAPacketParts.StatsTotalMsgTime(ref OTABuf, false) / 1000));
                    }
                    else
                    {
                        result += string.Format("Message duration  \t{0:0}ms\r\n", OTAPacketParts.StatsTotalMsgTime(ref OTABuf, false));
                    }
                    if (OTAPacketParts.StatsRadioTxTime(ref OTABuf, false) > 1000)
                    {
                        result += string.Format("Tx time           \t{0:0}s\r\n", OTAPacketParts.StatsRadioTxTime(ref OTABuf, false) / 1000);
                    }
                    else
                    {
                        result += string.Format("Tx time           \t{0:0}ms\r\n", OTAPacketParts.StatsRadioTxTime(ref OTABuf, false));
                    }

                    if (OTAPacketParts.StatsGetCCATime(ref OTABuf, false) > 1000)
                    {
                        result += string.Format("CCA time          \t{0:0}s\r\n", OTAPacketParts.StatsGetCCATime(ref OTABuf, false) / 1000);
                    }
                    else
                    {
                        result += string.Format("CCA time          \t{0:0}ms\r\n", OTAPacketParts.StatsGetCCATime(ref OTABuf, false));
                    }

                    if ( OTAPacketParts.StatsGetRxTime(ref OTABuf, false)  > 1000)
                    {
                        result += string.Format("Rx time           \t{0:0}s\r\n", OTAPacketParts.StatsGetRxTime(ref OTABuf, false) / 1000);
                    }
                    else
                    {
                        result += string.Format("Rx time           \t{0:0}ms\r\n", OTAPacketParts.StatsGetRxTime(ref OTABuf, false));
                    }

                }
                #endregion
                return result;
            }
            catch { return ""; }
        }
    }
}
