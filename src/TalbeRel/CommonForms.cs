/*
 * Static helpers for an application's forms. One group parses XML text into strings, counts or
 * string lists: ISM band entries, PHY profiles, channels and device types. Another group writes
 * device data into WinForms controls: a device configuration, decoded simple-data packets, devices
 * found on a UART link, and a 64-byte register block shown as a grid plus a decoded summary. The
 * class keeps no state. UpdateBBRAMTable calls UpdateBBRAMTextBox once it has filled the grid.
 * FindDeviceTypeInListBox reads back the item format that LoadDeviceType writes. Most methods
 * catch every exception and fall back to null, zero, an empty string or an added message item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using System.Xml.Linq;
using System.Management;

namespace TalbeRel
{
    /// <summary>
    /// CommonForms class
    /// </summary>
    public static class CommonForms
    {
        public const string Version = "Common forms lib. \t V1.0 - 04.04.2012 10:41";

        /// <summary>
        /// Returns the BandDescp of the ChanDetails entry at position BandNo in document order, or
        /// null if BandNo is negative, past the end, or the XML fails to parse. The index counts
        /// ChanDetails entries, not distinct bands. If the first band has three channel entries,
        /// BandNo 0, 1 and 2 all return that band's description.
        /// </summary>
        public static string GetISMBandString(string XMLFileName, int BandNo)
        {
            XmlDocument xDoc = new XmlDocument();
            // With no resolver, loading the document does not fetch external resources such as
            // DTDs or external entities.
            xDoc.XmlResolver = null;
            int ISMBandIndex = 0;

            try
            {
                // LoadXml parses the string argument as XML text. Every XML method in this class
                // therefore needs the document content itself, not a path to a file.
                xDoc.LoadXml(XMLFileName);
                XmlNodeList xnList = xDoc.SelectNodes("/ISMBandTab/ISMBand/ChanDetails");

                foreach (XmlNode xn in xnList)
                {
                    if (BandNo == ISMBandIndex)
                    {
                        return (xn["BandDescp"].InnerText);
                    }
                    ISMBandIndex++;
                }

                // Reached when BandNo is negative or not below the number of ChanDetails entries.
                return (null);
            }
            catch
            {
                return (null);
            }
        }

        /// <summary>
        /// Counts every ChanDetails entry under /ISMBandTab/ISMBand, duplicates included. This is
        /// the same range of indexes that GetISMBandString accepts. It returns 0 when parsing
        /// fails.
        /// </summary>
        public static int GetNoOfISMBands(string XMLFileName)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            int ISMBandIndex = 0;

            try
            {
                xDoc.LoadXml(XMLFileName);
                XmlNodeList xnList = xDoc.SelectNodes("/ISMBandTab/ISMBand/ChanDetails");

                foreach (XmlNode xn in xnList)
                {
                    ISMBandIndex++;
                }
                return (ISMBandIndex);
            }
            catch
            {
                return (0);
            }
        }

        /// <summary>
        /// Replaces TargetList with a new list of distinct band descriptions, but returns the count
        /// of all ChanDetails entries. With three entries for band A and two for band B, the list
        /// holds 2 items and the return value is 5.
        /// </summary>
        public static int LoadISMBandTypes(string XMLFileName, ref List<string> TargetList)
        {
            List<String> ISMBandTypes;
            ISMBandTypes = new List<String>();
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            int ISMBandTypeIndex = 0;

            try
            {
                xDoc.LoadXml(XMLFileName);
                XmlNodeList xnList = xDoc.SelectNodes("/ISMBandTab/ISMBand/ChanDetails");

                foreach (XmlNode xn in xnList)
                {
                    ISMBandTypes.Add(xn["BandDescp"].InnerText);
                    ISMBandTypeIndex++;
                }

                // Distinct keeps the first occurrence of each description, in document order.
                // Assigning through ref swaps the caller's list object instead of filling the old
                // one.
                TargetList = ISMBandTypes.Distinct().ToList();
                return (ISMBandTypeIndex);
            }
            catch
            {
                // On failure the caller's original list is kept and the message is appended to
                // whatever it already held.
                TargetList.Add("Configuration for ISM band not found");
                return (0);
            }
        }

        /// <summary>
        /// Fills TargetList with the ProfileDescp of every PHYProfile under each ChanDetails whose
        /// BandDescp matches strISMBand. Surrounding whitespace is ignored on both sides of the
        /// comparison. The return value counts every ChanDetails entry, not just the matches.
        /// </summary>
        public static int LoadPHYList6LP(string XMLFileName, ref List<string> TargetList, string strISMBand, out int MaxChannels)
        {
            MaxChannels = 0;
            List<String> OperatingModeList;
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            int ISMBandTypeIndex = 0;
            OperatingModeList = new List<String>();

            // This runs before the try block, so the list is emptied even when parsing later
            // fails. It then holds only the error message, or the profiles added before the
            // failure plus the message.
            TargetList.Clear();

            string strOpMode;
            XElement opModeName;

            try
            {
                xDoc.LoadXml(XMLFileName);
                XmlNodeList xnList = xDoc.SelectNodes("/ISMBandTab/ISMBand/ChanDetails");

                foreach (XmlNode xn in xnList)
                {
                    if (xn["BandDescp"].InnerText.Trim() == strISMBand.Trim())
                    {
                        strOpMode = xn["OperatingMode"].InnerXml;             // copy whole XML string within <OperatingMode>...</OperatingMode> to, e.g., Fill all PHY profiles into dropdown list
                        // The inner XML can hold several PHYProfile siblings. Wrapping them in one
                        // root element lets XElement.Parse accept them as a single element.
                        strOpMode = "<OperatingMode>" + strOpMode + "</OperatingMode>";
                        opModeName = XElement.Parse(strOpMode);
                        foreach (var dstElement in opModeName.Elements("PHYProfile"))
                        {
                            TargetList.Add(dstElement.Element("ProfileDescp").Value.Replace(',', ' '));
                            // Each matching profile overwrites MaxChannels. The caller gets the
                            // MaxChannel of the last profile read, or 0 if none matched. A
                            // non-numeric value throws and ends in the catch block.
                            MaxChannels = Convert.ToInt32(dstElement.Element("MaxChannel").Value);
                        }
                    }
                    ISMBandTypeIndex++;
                }
                return (ISMBandTypeIndex);
            }
            catch
            {
                TargetList.Add("Configuration for ISM band not found");
                return (0);
            }
        }

        /// <summary>
        /// Appends the ProfileDescp of each PHYProfile placed directly under /ISMBandTab and
        /// returns how many were added. The list is not cleared first, so repeated calls accumulate
        /// items.
        /// </summary>
        public static int LoadPHYList(string XMLFileName, ref List<string> TargetList)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;
            int ISMBandTypeIndex = 0;

            try
            {
                xDoc.LoadXml(XMLFileName);
                XmlNodeList xnList = xDoc.SelectNodes("/ISMBandTab/PHYProfile");

                foreach (XmlNode xn in xnList)
                {
                    TargetList.Add(xn["ProfileDescp"].InnerText);
                    ISMBandTypeIndex++;
                }
                return (ISMBandTypeIndex);
            }
            catch
            {
                TargetList.Add("No PHY configuration found");
                return (0);
            }
        }

        /// <summary>
        /// Clears TargetList, then adds the ChanDescp of every ChanDetails entry whose BandDescp
        /// equals BandName.
        /// </summary>
        public static void LoadISMChannels(string XMLFileName, string BandName, ref List<string> TargetList)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;

            try
            {
                TargetList.Clear();
                xDoc.LoadXml(XMLFileName);
                XmlNodeList xnList = xDoc.SelectNodes("/ISMBandTab/ISMBand/ChanDetails");

                foreach (XmlNode xn in xnList)
                {
                    // Unlike LoadPHYList6LP, this comparison is exact. A BandDescp with extra
                    // whitespace or different case is skipped.
                    if (BandName == xn["BandDescp"].InnerText)
                    {
                        TargetList.Add(xn["ChanDescp"].InnerText);
                    }
                }
            }
            catch
            {
                TargetList.Add("No channel configured");
            }
        }

        /// <summary>
        /// Appends one "IDNum -&gt; Label" item per Device element. Errors are ignored silently,
        /// and items added before a failure stay in the list.
        /// </summary>
        public static void LoadDeviceType(string XMLFileName, ref List<string> TargetList)
        {
            XmlDocument xDoc = new XmlDocument();
            xDoc.XmlResolver = null;

            try
            {
                xDoc.LoadXml(XMLFileName);
                XmlNodeList xnList = xDoc.SelectNodes("/DeviceType/Device");
                foreach (XmlNode xn in xnList)
                {
                    TargetList.Add(xn["IDNum"].InnerText + " -> " + xn["Label"].InnerText);
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Selects the first item whose leading eight characters, converted by UtilFunctions.xtoi,
        /// equal DeviceType. If nothing matches, the selection is left unchanged.
        /// </summary>
        public static void FindDeviceTypeInListBox(ListBox DispLB, UInt64 DeviceType)
        {
            string strVal = string.Empty;

            try
            {
                for (int i = 0; i < DispLB.Items.Count; i++)
                {
                    // This fits the "IDNum -> Label" items from LoadDeviceType when IDNum is eight
                    // characters long. An item shorter than eight characters makes Substring
                    // throw, and the catch ends the whole search at that item.
                    strVal = DispLB.Items[i].ToString().Substring(0, 8);
                    UInt64 val = UtilFunctions.xtoi(strVal);
                    if (val == DeviceType)
                    {
                        DispLB.SelectedIndex = i;
                        break;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Looks up the shortdescription of the Device whose IDNum matches DeviceType. It returns
        /// an empty string when there is no match or any error occurs.
        /// </summary>
        public static string GetDeviceTypeDescription(string XMLFileName, UInt64 DeviceType)
        {
            try
            {
                // The key is uppercase hex padded to eight digits, so 0x1A becomes "0000001A". The
                // comparison is exact, so an IDNum in lowercase or of a different width will not
                // match.
                string strDeviceType = string.Format("{0:X8}", DeviceType);
                XmlDocument xDoc = new XmlDocument();
                xDoc.XmlResolver = null;
                xDoc.LoadXml(XMLFileName);
                XmlNodeList xnList = xDoc.SelectNodes("/DeviceType/Device");
                foreach (XmlNode xn in xnList)
                {
                    if (strDeviceType == xn["IDNum"].InnerText)
                    {
                        return (xn["shortdescription"].InnerText);
                    }
                }
                return ("");
            }
            catch
            { return (""); }
        }

        /// <summary>
        /// Writes a text summary of DeviceConfig into DispBox, replacing its contents. The ISM band
        /// line uses GetISMBandString, so XMLFileName must also hold XML text. Is6LP changes the
        /// address label and adds the channel number and PAN ID lines.
        /// </summary>
        public static void DispDeviceConfiguration(DeviceConfig DeviceConfig, TextBox DispBox, string XMLFileName, bool Is6LP = false)
        {
            DispBox.Clear();
            DispBox.AppendText("Protocol version = " + DeviceConfig.DeviceVersion + "\r\n");

            // An unconfigured device shows only the version line and this message. Band, address
            // and role are not printed.
            if (DeviceConfig.DeviceFunction == Globals.NodeFunction.NF_UNCONFIGURED)
            {
                DispBox.AppendText("Protocol not configured");
                return;
            }

            DispBox.AppendText("ISM band = " + CommonForms.GetISMBandString(XMLFileName, DeviceConfig.ISMBand) + "\r\n");
            if (Is6LP)
            {
                DispBox.AppendText("MAC Address = " + UtilFunctions.AdrAryToString(DeviceConfig.GetAdressAry) + "\r\n");
            }
            else
            {
                DispBox.AppendText("EUI (64bit address) = " + UtilFunctions.AdrAryToString(DeviceConfig.GetAdressAry) + "\r\n");
            }
            if (Is6LP)
            {
                DispBox.AppendText("Channel number = " + DeviceConfig.DWChanNo_6LP + "\r\n");
                // The PAN ID is printed in hex without a 0x prefix.
                DispBox.AppendText("PAN ID = " + DeviceConfig.PANID.ToString("X") + "\r\n");
            }

            // Only these four roles add lines. Any other DeviceFunction value ends the output
            // after the address, or after the PAN ID when Is6LP is set.
            switch (DeviceConfig.DeviceFunction)
            {
                case Globals.NodeFunction.NF_ENDPOINT:
                    DispBox.AppendText("Device configured as end point\r\n");
                    DispBox.AppendText("Sleep time = " + DeviceConfig.SleepTime_s.ToString() + "s");
                    break;
                case Globals.NodeFunction.NF_ROUTER:
                    DispBox.AppendText("Device configured as router\r\n");
                    DispBox.AppendText("Heartbeat = " + DeviceConfig.SleepTime_s.ToString() + "s\r\n");
                    DispBox.AppendText("Orbit number = " + DeviceConfig.DispOrbit.ToString());
                    break;
                case Globals.NodeFunction.NF_CENTRALPOINT:
                    DispBox.AppendText("Device configured as center point");
                    break;
                case Globals.NodeFunction.NF_SNIFFER:
                    DispBox.AppendText("Device configured as sniffer");
                    break;
            }
        }

        /// <summary>
        /// Appends a framed dump of one packet to DispTB. Each value type is shown in its own
        /// section, in a fixed order: strings, bytes, integers, longs, singles. Each section asks
        /// SimpleDataObjects for a count and then fetches items 0 to count-1. An exception stops
        /// the dump silently and leaves the partial text without the end marker.
        /// </summary>
        public static void DispSimpleDataObjects(ref TextBox DispTB, byte[] DataBuffer, int DataStart, int DataLen, long MsgNo)
        {
            try
            {
                // MsgNo is padded to eight digits, so 42 is shown as 00000042.
                DispTB.AppendText(string.Format(">>>>>>>>>>>>>>>>>> PACKAGE <{0:00000000}> START <<<<<<<<<<<<<<<<<\r\n", MsgNo));
                int i;
                int j;

                j = SimpleDataObjects.GetNoOfStrings(DataBuffer, DataStart, DataLen);
                for (i = 0; i < j; i++)
                {
                    DispTB.AppendText("STRING[" + i + "] \t= " + SimpleDataObjects.GetStringFromBuffer(i, DataBuffer, DataStart, DataLen) + "\r\n");
                    DispTB.AppendText("\r\n");
                }

                j = SimpleDataObjects.GetNoOfBytes(DataBuffer, DataStart, DataLen);
                for (i = 0; i < j; i++)
                {
                    DispTB.AppendText(string.Format("BYTE[{0}] \t= {1}\r\n", i, SimpleDataObjects.GetByteFromBuffer(i, DataBuffer, DataStart, DataLen)));
                }

                j = SimpleDataObjects.GetNoOfInt(DataBuffer, DataStart, DataLen);
                for (i = 0; i < j; i++)
                {
                    DispTB.AppendText(string.Format("INTEGER[{0}] \t= {1}\r\n", i, SimpleDataObjects.GetIntFromBuffer(i, DataBuffer, DataStart, DataLen)));
                }

                j = SimpleDataObjects.GetNoOflong(DataBuffer, DataStart, DataLen);
                for (i = 0; i < j; i++)
                {
                    DispTB.AppendText(string.Format("LONG[{0}] \t= {1}\r\n", i, SimpleDataObjects.GetLongFromBuffer(i, DataBuffer, DataStart, DataLen)));
                }

                j = SimpleDataObjects.GetNoOfSingle(DataBuffer, DataStart, DataLen);
                for (i = 0; i < j; i++)
                {
                    DispTB.AppendText(string.Format("SINGLE[{0}] \t= {1}\r\n", i, SimpleDataObjects.GetSingleFromBuffer(i, DataBuffer, DataStart, DataLen)));
                }
                DispTB.AppendText(">>>>>>>>>>>>>>>>>>>>>>>> PACKAGE END <<<<<<<<<<<<<<<<<<<<<<<<\r\n\r\n");
            }
            catch { }
        }

        /// <summary>
        /// Builds the same sequence of sections as DispSimpleDataObjects, but appends it to RetStr
        /// and adds no start or end frame. If an exception occurs, RetStr keeps everything appended
        /// before it.
        /// </summary>
        public static void SimpleDataObjStr(ref string RetStr, byte[] DataBuffer, int DataStart, int DataLen, long MsgNo)
        {
            try
            {
                int i;
                int j;

                j = SimpleDataObjects.GetNoOfStrings(DataBuffer, DataStart, DataLen);
                for (i = 0; i < j; i++)
                {
                    // Strings are added bare. Unlike the other types, they get no index label.
                    RetStr = RetStr + (SimpleDataObjects.GetStringFromBuffer(i, DataBuffer, DataStart, DataLen) + "\r\n");
                }

                j = SimpleDataObjects.GetNoOfBytes(DataBuffer, DataStart, DataLen);
                for (i = 0; i < j; i++)
                {
                    RetStr = RetStr + (string.Format("BYTE[{0}] \t= {1}\r\n", i, SimpleDataObjects.GetByteFromBuffer(i, DataBuffer, DataStart, DataLen)));
                }

                j = SimpleDataObjects.GetNoOfInt(DataBuffer, DataStart, DataLen);
                for (i = 0; i < j; i++)
                {
                    RetStr = RetStr + (string.Format("INTEGER[{0}] \t= {1}\r\n", i, SimpleDataObjects.GetIntFromBuffer(i, DataBuffer, DataStart, DataLen)));
                }

                j = SimpleDataObjects.GetNoOflong(DataBuffer, DataStart, DataLen);
                for (i = 0; i < j; i++)
                {
                    RetStr = RetStr + (string.Format("LONG[{0}] \t= {1}\r\n", i, SimpleDataObjects.GetLongFromBuffer(i, DataBuffer, DataStart, DataLen)));
                }

                j = SimpleDataObjects.GetNoOfSingle(DataBuffer, DataStart, DataLen);
                for (i = 0; i < j; i++)
                {
                    RetStr = RetStr + (string.Format("SINGLE[{0}] \t= {1}\r\n", i, SimpleDataObjects.GetSingleFromBuffer(i, DataBuffer, DataStart, DataLen)));
                }
            }
            catch { }
        }

        /// <summary>
        /// Rebuilds DeviceLB from the devices the UART link has reported. Routers, center points
        /// and other roles are always listed with their channel. Endpoints and unconfigured nodes
        /// are listed only when IncEPs is set.
        /// </summary>
        public static void LoadDevicesFoundLB(ListBox DeviceLB, UARTComm CommPort, bool IncEPs)
        {
            DeviceLB.Items.Clear();

            for (int i = 0; i < CommPort.NoOfDevices; i++)
            {
                // Bits 0 to 3 of the reported function value hold the role code, and bits 4 to 7
                // hold the channel. A value of 0x32 gives role code 2 and channel 3.
                int devFunc = CommPort.GetDeviceFunction(i) & 0xF;
                if ((devFunc == (int)Globals.NodeFunction.NF_ENDPOINT) || (devFunc == (int)Globals.NodeFunction.NF_UNCONFIGURED))
                {
                    if (IncEPs)     // Add EPs if flag set, regardless if EP in block mode (portable OG)
                    {
                        DeviceLB.Items.Add(Globals.DeviceFunctions(devFunc));
                    }
                }
                else
                {
                    int chanNo = (CommPort.GetDeviceFunction(i) >> 4) & 0xF;
                    DeviceLB.Items.Add(Globals.DeviceFunctions(devFunc) + " (chan. " + chanNo + ")");
                }
            }

            // The enabled state depends on NoOfDevices, not on how many items were added. If only
            // endpoints were found and IncEPs is false, the box is enabled but empty.
            if (CommPort.NoOfDevices > 0)
            {
                DeviceLB.Enabled = true;
            }
            else
            {
                DeviceLB.Items.Add("No devices found");
                DeviceLB.Enabled = false;
            }
        }

        /// <summary>
        /// Lays out a 64-row grid. Column 0 holds the address, column 1 a label read line by line
        /// from ADF7023Strings, and column 2 the byte value. It then decodes the bytes into
        /// ParamValuesTB. Rows without a label line keep their previous label.
        /// </summary>
        public static void UpdateBBRAMTable(byte[] AryVal, int AryLen, ref DataGridView BBRAMDG, ref TextBox ParamValuesTB, string ADF7023Strings)
        {
            try
            {
                // Setup table

                BBRAMDG.RowCount = 64;
                int i;
                string strReadLine;
                StringReader srdr = new StringReader(ADF7023Strings);
                for (i = 0; i < BBRAMDG.RowCount; i++)
                {
                    // Addresses start at 256, so row 0 shows 0x100 and row 63 shows 0x13F. X2 sets
                    // a minimum width, which is why three digits appear.
                    BBRAMDG.Rows[i].Cells[0].Value = string.Format("0x{0:X2}", i + 256);
                    BBRAMDG.Rows[i].Cells[2].Value = " ";

                    if ((strReadLine = srdr.ReadLine()) != null)
                    {
                        BBRAMDG.Rows[i].Cells[1].Value = strReadLine;
                    }
                }
                srdr.Close();

                // When AryLen is zero, negative or over 64, the grid shows addresses and labels
                // with blank values, and the text box is left unchanged.
                if (AryLen <= 0 || AryLen > BBRAMDG.RowCount)
                {
                    return;
                }

                for (i = 0; i < AryLen; i++)
                {
                    BBRAMDG.Rows[i].Cells[2].Value = string.Format("0x{0:X2}", AryVal[i]);
                }

                // Translate and write selected values to text box

                UpdateBBRAMTextBox(AryVal, AryLen, ref ParamValuesTB);
            }
            catch { }
        }

        /// <summary>
        /// Decodes fixed byte offsets of the register block into readable settings in
        /// ParamValuesTB. AryLen is not used here. All multi-byte fields are read with
        /// BitConverter, which on the usual little-endian platforms takes the lowest address as the
        /// least significant byte.
        /// </summary>
        public static void UpdateBBRAMTextBox(byte[] AryVal, int AryLen, ref TextBox ParamValuesTB)
        {
            int FieldCode;
            string FieldText = " ";

            try
            {
                // Every array read up to index 41 happens before the first line is written. An
                // array shorter than 42 bytes throws into the catch and leaves the box empty after
                // Clear.
                int AddrOffset, PreambleLen;
                ParamValuesTB.Clear();

                // Synthesiser frequency

                double valChanFreq = (26.0 * (BitConverter.ToUInt32(AryVal, 9) & 0x00FFFFFF)) / 0x10000;

                // Baud rate

                double valBaud = ((BitConverter.ToInt16(AryVal, 12) & 0x0FFF) / 10.0);

                // Frequency deviation

                double valFreqDev = ((AryVal[14] + ((AryVal[13] & 0xF0) << 4)) / 10.0);

                // Post demodulator bandwidth

                int valPostDemodBW = AryVal[16] * 2;

                // Address offset

                AddrOffset = AryVal[41];

                // Synch words

                byte valSynch1 = AryVal[33];
                byte valSynch2 = AryVal[34];
                byte valSynch3 = AryVal[35];

                // Preamble length

                PreambleLen = AryVal[29];

                // Print it out in nice format

                byte valInterruptMask0 = AryVal[0];
                byte valInterruptMask1 = AryVal[1];
                ParamValuesTB.Clear();
                ParamValuesTB.AppendText(string.Format("Clock freq       = 26MHz\r\n"));
                ParamValuesTB.AppendText(string.Format("Interrupt mask 0 = 0x{0:X2}\r\n", valInterruptMask0));
                ParamValuesTB.AppendText(string.Format("Interrupt mask 1 = 0x{0:X2}\r\n", valInterruptMask1));
                ParamValuesTB.AppendText(string.Format("Address offset   = {0}\r\n", AddrOffset));
                ParamValuesTB.AppendText(string.Format("Preamble length  = {0}\r\n", PreambleLen));
                ParamValuesTB.AppendText(string.Format("Synch word (1)   = 0x{0:X2}\r\n", valSynch1));
                ParamValuesTB.AppendText(string.Format("           (2)   = 0x{0:X2}\r\n", valSynch2));
                ParamValuesTB.AppendText(string.Format("           (3)   = 0x{0:X2}\r\n", valSynch3));
                // The channel frequency is 26 MHz times the 24-bit value in bytes 9 to 11, divided
                // by 65536. A value of 0x210000 (2162688) gives 26 × 33 = 858.000 MHz.
                ParamValuesTB.AppendText(string.Format("Channel freq     = {0:0.000} MHz\r\n", valChanFreq));
                // The baud value takes byte 12 as the low eight bits and the low nibble of byte 13
                // as bits 8 to 11, then divides by 10. Byte 12 = 100 with a zero nibble gives 10.0
                // kbps.
                ParamValuesTB.AppendText(string.Format("Baud rate        = {0:0.0} kbps\r\n", valBaud));
                // The deviation takes byte 14 as the low bits and the high nibble of byte 13 as
                // bits 8 to 11, divided by 10. Byte 13 = 0x10 and byte 14 = 44 give (44 + 256) /
                // 10 = 30.0 kHz. Byte 13 is therefore shared with the baud rate.
                ParamValuesTB.AppendText(string.Format("Freq. deviation  = {0:0.0} kHz\r\n", valFreqDev));
                // The post-demodulator bandwidth is byte 16 times 2, so a raw value of 50 prints
                // as 100 kHz.
                ParamValuesTB.AppendText(string.Format("Post demod b/w   = {0:0} kHz\r\n", valPostDemodBW));

                // Bits 7 and 6 of byte 21 select one of four IF bandwidths. FieldText is reused
                // for several fields, so every code 0 to 3 must assign it.
                FieldCode = (AryVal[21] & 0xC0) >> 6;
                if (FieldCode == 0)
                {
                    FieldText = "100kHz";
                }
                if (FieldCode == 1)
                {
                    FieldText = "150kHz";
                }
                if (FieldCode == 2)
                {
                    FieldText = "200kHz";
                }
                if (FieldCode == 3)
                {
                    FieldText = "300kHz";
                }

                ParamValuesTB.AppendText(string.Format("IF bandwidth b/w = {0}\r\n", FieldText));

                // Bits 7 and 6 of byte 19 select the AGC lock mode. The mask leaves only values 0
                // to 3, so one branch always applies.
                FieldCode = (AryVal[19] & 0xC0) >> 6;
                if (FieldCode == 0)
                {
                    FieldText = "Free running";
                }
                if (FieldCode == 1)
                {
                    FieldText = "manual";
                }
                if (FieldCode == 2)
                {
                    FieldText = "hold";
                }
                if (FieldCode == 3)
                {
                    FieldText = "lock after preamble/synch word";
                }
                ParamValuesTB.AppendText(string.Format("AGC lock mode    = {0}\r\n", FieldText));

                ParamValuesTB.AppendText("Data whitening   = ");
                // Bits 3, 4, 5 and 6 of byte 28 are tested in turn for whitening, 8b/10b, CRC and
                // Manchester encoding.
                if ((AryVal[28] & 0x08) == 0x08)
                    ParamValuesTB.AppendText("enabled\r\n");
                else
                    ParamValuesTB.AppendText("disabled\r\n");

                ParamValuesTB.AppendText("8b/10b encoding  = ");
                if ((AryVal[28] & 0x10) == 0x10)
                    ParamValuesTB.AppendText("enabled\r\n");
                else
                    ParamValuesTB.AppendText("disabled\r\n");

                ParamValuesTB.AppendText("Programmable CRC = ");
                if ((AryVal[28] & 0x20) == 0x20)
                    ParamValuesTB.AppendText("enabled\r\n");
                else
                    ParamValuesTB.AppendText("disabled\r\n");

                ParamValuesTB.AppendText("Manchester encd. = ");
                if ((AryVal[28] & 0x40) == 0x40)
                    ParamValuesTB.AppendText("enabled\r\n");
                else
                    ParamValuesTB.AppendText("disabled\r\n");

                ParamValuesTB.AppendText("PA connfig.      = ");
                // Only bit 7 of byte 20 is tested here. When set it selects the differential text,
                // otherwise single-ended.
                if ((AryVal[20] & 0x80) == 0x80)
                    ParamValuesTB.AppendText("dfferential\r\n");
                else
                    ParamValuesTB.AppendText("single-ended\r\n");

                byte ModeControl = AryVal[26];

                ParamValuesTB.AppendText("Mode control     = ");
                // Byte 26 flags: 0x10 Tx to Rx turnaround, 0x08 Rx to Tx turnaround, 0x40 IF
                // filter calibration.
                if ((ModeControl & 0x10) == 0x10)
                    ParamValuesTB.AppendText("Tx -> Rx turnaround enabled\r\n");
                else
                    ParamValuesTB.AppendText("Tx -> Rx turnaround disabled\r\n");

                // The leading spaces line up this flag and the next under the "Mode control"
                // heading.
                ParamValuesTB.AppendText("                   ");
                if ((ModeControl & 0x08) == 0x08)
                    ParamValuesTB.AppendText("Rx -> Tx turnaround enabled\r\n");
                else
                    ParamValuesTB.AppendText("Rx -> Tx turnaround disabled\r\n");

                ParamValuesTB.AppendText("                   ");
                if ((ModeControl & 0x40) == 0x40)
                    ParamValuesTB.AppendText("IF filter calibration enabled\r\n");
                else
                    ParamValuesTB.AppendText("IF filter calibration disabled\r\n");
            }
            catch { }
        }
    }
}
