/*
 * Reads a command list from XML laid out as /OTA_CMDS/CMD, shows it in grids and packs one
 * command's parameters into a transmit buffer. The constructor parses the XML. LoadCmdParams lists
 * each command's Descrp and port in the first two columns of a grid. FindCmd copies the chosen
 * command's CMDPARMS type and value pairs into a second grid and keeps that grid, and ReadUIParams
 * later reads the values back from it. All state sits in mRunParmas, whose FileOkay and CmdOkay
 * flags make later steps return early or report a problem when an earlier step failed.
 */
using System;
using ValnoLio;
using TalbeRel;
using System.Windows.Forms;
using System.Xml;

namespace TalbeRel
{
    internal class OTACmd
    {
        /// <summary>
        /// Working state shared by every method; ParamTable holds a reference to the grid, so
        /// ReadUIParams sees whatever the grid holds when it runs, not a copy taken by FindCmd.
        /// </summary>
        struct RunParms
        {
            public int NoOfCmds;
            public string CmdFileName;
            public bool FileOkay;
            public XmlDocument CmdFile;
            public int lineNo;
            public bool CmdOkay;
            public DataGridView ParamTable;
            public int NoOfParams;
            public short CmdPort;
        }

        RunParms mRunParmas;

        // constructors
        public OTACmd(string CmdFileName)
        {
            mRunParmas.CmdFile=new XmlDocument();
            // With no resolver, external entities and DTDs referenced by the XML are not fetched
            // while parsing.
            mRunParmas.CmdFile.XmlResolver = null;
            mRunParmas.CmdFileName = CmdFileName;
            try
            {
                // LoadXml parses the passed string itself as XML text; a parse error leaves
                // FileOkay false, which makes LoadCmdParams and FindCmd return early and so leaves
                // ReadUIParams reporting a problem.
                mRunParmas.CmdFile.LoadXml(CmdFileName);
                mRunParmas.FileOkay = true;
            }
            catch
            {
                mRunParmas.FileOkay = false;
            }
        }


        /// <summary>
        /// Fills at most RowCount rows, one per CMD node in document order, so commands beyond the
        /// grid's rows are neither listed nor counted in NoOfCmds.
        /// </summary>
        public void LoadCmdParams(string XMLFileName, DataGridView lTransDataViewGV)
        {
            if (mRunParmas.FileOkay == false)
                return;
            mRunParmas.NoOfCmds = 0;
            try
            {
                // Both columns of every row are blanked first so entries from a longer earlier
                // list do not remain.
                for (int ii = 0; ii < lTransDataViewGV.RowCount; ii++)
                {
                    lTransDataViewGV.Rows[ii].Cells[0].Value = "";
                    lTransDataViewGV.Rows[ii].Cells[1].Value = "";
                }

                XmlNodeList nodeLst = mRunParmas.CmdFile.SelectNodes("/OTA_CMDS/CMD");
                foreach (XmlNode CmdNode in nodeLst)
                {
                    if (mRunParmas.NoOfCmds < lTransDataViewGV.RowCount)
                    {
                        // A CMD without a Descrp or port child makes the indexer return null and
                        // throw here; the catch then zeroes NoOfCmds and clears FileOkay, though
                        // rows already written stay in the grid.
                        lTransDataViewGV.Rows[mRunParmas.NoOfCmds].Cells[0].Value = CmdNode["Descrp"].InnerText;
                        lTransDataViewGV.Rows[mRunParmas.NoOfCmds].Cells[1].Value = CmdNode["port"].InnerText;
                        mRunParmas.NoOfCmds++;
                    }
                    
                }
            }
            catch
            {
                mRunParmas.NoOfCmds = 0;
                mRunParmas.FileOkay = false;
            }
        }

        /// <summary>
        /// lineNo is a zero-based position among all CMD nodes, counted by jj below; a negative
        /// value passes the checks but matches no node, so the grid is cleared and CmdOkay stays
        /// false.
        /// </summary>
        public void FindCmd(int lineNo, DataGridView lParamsDataViewGV)
        {
            // Cleared first so every early return below leaves the command marked unusable for
            // ReadUIParams.
            mRunParmas.CmdOkay = false;
            if (lineNo > mRunParmas.NoOfCmds)
                return;
            if (mRunParmas.FileOkay == false)
                return;
            mRunParmas.ParamTable = lParamsDataViewGV;

            // ParamTable has already been replaced when this returns, while the stored lineNo
            // keeps its older value.
            if (mRunParmas.ParamTable.RowCount == 0)
                return;

            mRunParmas.lineNo = lineNo;
            for (int ii = 0; ii < mRunParmas.ParamTable.RowCount; ii++)
            {
                mRunParmas.ParamTable.Rows[ii].Cells[0].Value = "";
                mRunParmas.ParamTable.Rows[ii].Cells[1].Value = "";
            }
            int jj = 0;
            // NoOfParams counts the rows filled below and bounds the loop in ReadUIParams; for
            // example three CMDPARMS fill rows 0 to 2 and leave it at 3.
            mRunParmas.NoOfParams = 0;
            try
            {
                
                XmlNodeList nodeLst = mRunParmas.CmdFile.SelectNodes("/OTA_CMDS/CMD");
                foreach (XmlNode CmdNode in nodeLst)
                {
                    XmlNodeList parmLst = CmdNode.SelectNodes("CMDPARMS");

                    if (jj == lineNo)
                    {
                        mRunParmas.CmdOkay = true;
                        // CmdOkay is set before the port is parsed; a bad port string throws into
                        // the catch, which clears it again.
                        mRunParmas.CmdPort = Convert.ToInt16(CmdNode["port"].InnerText);
                        foreach (XmlNode parmVal in parmLst)
                        {
                            // There is no row-count check here, so a command with more CMDPARMS
                            // than grid rows throws on the extra parameter, and the catch marks
                            // the command not okay.
                            mRunParmas.ParamTable.Rows[mRunParmas.NoOfParams].Cells[0].Value = parmVal["ParamType"].InnerText;
                            mRunParmas.ParamTable.Rows[mRunParmas.NoOfParams++].Cells[1].Value = parmVal["ParamValue"].InnerText;
                        }
                    }
                    // jj advances for every node, matched or not, so the loop always walks the
                    // whole list.
                    jj++;
                }
            }
            catch
            {
                mRunParmas.CmdOkay = false;
            }
        }

        /// <summary>
        /// Gives the port parsed by the last FindCmd that got that far; it is 0 before any such
        /// call and keeps its older value when a later FindCmd stops before parsing.
        /// </summary>
        public short GetCmdPort()
        {
            return mRunParmas.CmdPort;
        }

        /// <summary>
        /// Returns an empty string both on success and when there is nothing to pack, and the
        /// problem text on failure. AddPos moves past each parameter only once it has packed, so
        /// after a failure it points just past the last parameter that packed. Buflen, not
        /// TxBuf.Length, is the limit used.
        /// </summary>
        public string ReadUIParams(ref byte[] TxBuf, ref int AddPos, int Buflen)
        {
            // CmdOkay is checked first, so a failed FindCmd gives the problem text even when the
            // file flag is also false.
            if (mRunParmas.CmdOkay == false)
                return "Problem with command\r\n";
            if (mRunParmas.FileOkay == false)
                return "";

            if (mRunParmas.NoOfParams == 0)
                return "";

            int TxBufAddPos = AddPos;

            // A start position at or past Buflen packs nothing and still returns an empty string.
            if (TxBufAddPos >= Buflen)
                return "";

            for (int kk = 0; kk < mRunParmas.NoOfParams; kk++)
            {
                byte bVal;
                int iVal;
                int lVal;

                float fVal;
                string CmdTxt;

                // Rows 0 to NoOfParams - 1 are the ones FindCmd filled; the type text must match a
                // case exactly, in upper case.
                string ParamType = mRunParmas.ParamTable.Rows[kk].Cells[0].Value.ToString();
                // A value that does not read as its type (text, or too large) is a problem with the
                // command too.
                try
                {
                switch (ParamType)
                {
                    case "BYTE":
                        // The value is written back in its normal form, so "007" shows as "7".
                        bVal = Convert.ToByte(mRunParmas.ParamTable.Rows[kk].Cells[1].Value);
                        TxBufAddPos=SimpleDataObjects.AddByteToBuffer(bVal, TxBuf, TxBufAddPos, Buflen);
                        mRunParmas.ParamTable.Rows[kk].Cells[1].Value = bVal.ToString();
                        // A parameter that ends exactly at Buflen is rejected as well as one that
                        // passes it.
                        if(TxBufAddPos>=Buflen)
                            return "Problem with command\r\n";
                        break;
                    case "INT":
                        // Read as a 16-bit value though held in an int, so "40000" overflows into
                        // the catch while "-5" packs as -5.
                        iVal = Convert.ToInt16(mRunParmas.ParamTable.Rows[kk].Cells[1].Value);
                        TxBufAddPos = SimpleDataObjects.AddIntToBuffer(iVal, TxBuf, TxBufAddPos, Buflen);
                        mRunParmas.ParamTable.Rows[kk].Cells[1].Value = iVal.ToString();
                        if (TxBufAddPos >= Buflen)
                            return "Problem with command\r\n";
                        break;
                    case "LONG":
                        // Any value in the 32-bit signed range is accepted here.
                        lVal = Convert.ToInt32(mRunParmas.ParamTable.Rows[kk].Cells[1].Value);
                        TxBufAddPos = SimpleDataObjects.AddLongToBuffer(lVal, TxBuf, TxBufAddPos, Buflen);
                        mRunParmas.ParamTable.Rows[kk].Cells[1].Value = lVal.ToString();
                        if (TxBufAddPos >= Buflen)
                            return "Problem with command\r\n";
                        break;
                    case "FLOAT":
                        // Parsed with the current culture, so the decimal separator follows the
                        // machine's settings; the written-back text is the float's own ToString.
                        fVal = Convert.ToSingle(mRunParmas.ParamTable.Rows[kk].Cells[1].Value);
                        TxBufAddPos = SimpleDataObjects.AddSingleToBuffer(fVal, TxBuf, TxBufAddPos, Buflen);
                        mRunParmas.ParamTable.Rows[kk].Cells[1].Value = fVal.ToString();
                        if (TxBufAddPos >= Buflen)
                            return "Problem with command\r\n";
                        break;
                    case "STRING":
                        // Convert.ToString turns a null cell into an empty string, which the
                        // length check below skips.
                        string sVal=Convert.ToString(mRunParmas.ParamTable.Rows[kk].Cells[1].Value);
                        int len = sVal.Length;
                        // An empty string is skipped without any error, and the packing goes on
                        // with the next parameter; one that would overrun the buffer (mark, length
                        // byte, text and null) is a problem with the command.
                        if (len <= 0)
                            break;
                        if (len + 3 + TxBufAddPos > Buflen)
                            return "Problem with command\r\n";
                        TxBufAddPos = SimpleDataObjects.AddStringToBuffer(sVal, len, TxBuf, TxBufAddPos, Buflen);
                        mRunParmas.ParamTable.Rows[kk].Cells[1].Value = sVal;
                        if (TxBufAddPos >= Buflen)
                            return "Problem with command\r\n";
                        break;
                    case "ARRAY":
                        CmdTxt=mRunParmas.ParamTable.Rows[kk].Cells[1].Value.ToString();
                        // Hex text is packed two characters per byte, high nibble first. For
                        // example, "1A2" gives 0x1A, 0x20. With an odd length, the final half byte
                        // is not counted in ByteCount and so is not sent. More than 2 * Buflen
                        // characters overruns gVal.
                        byte[] gVal=new byte[Buflen];
                        Int32 CharCount = 0;
                        Int32 ByteCount = 0;
                        foreach (char Ch in CmdTxt)
                        {
                            if (CharCount % 2 == 0)
                                gVal[ByteCount] = ConvertCharToNibble(Ch, false);
                            else
                            {
                                gVal[ByteCount] = (byte)(gVal[ByteCount] | ConvertCharToNibble(Ch, true));
                                ByteCount++;
                            }
                            CharCount++;
                        }
                        // Unlike the other types, the ARRAY cell is not written back after
                        // packing.
                        TxBufAddPos = SimpleDataObjects.AddByteAryToBuffer(gVal, ByteCount, TxBuf, TxBufAddPos, Buflen);
                        if (TxBufAddPos >= Buflen)
                            return "Problem with command\r\n";
                        break;

                    default:
                        // An unknown type string marks the command invalid, so later calls report
                        // the problem too until FindCmd runs again.
                        mRunParmas.CmdOkay = false;
                        return "Problem with command\r\n";

                }
                }
                catch (Exception ex) when (ex is FormatException || ex is OverflowException)
                {
                    // Only parse failures are caught; other exceptions leave the method.
                    return "Problem with command\r\n";
                }
                AddPos = TxBufAddPos;
            }
            return "";
        }

        /// <summary>
        /// Maps one hex digit to its value; with HiNibble false the value is shifted into the upper
        /// four bits, and with it true it stays in the lower four. Any other character gives 0, so
        /// 'g' packs as a zero nibble.
        /// </summary>
        private Byte ConvertCharToNibble(char ChVal, bool HiNibble)
        {
            Byte rt=new Byte();
            if (ChVal >= '0' && ChVal <= '9')
            {
                rt=(byte)(ChVal - '0');
            }
            if (ChVal >= 'a' && ChVal <= 'f')
                rt=(byte)(ChVal - 'a' + 10);
            if (ChVal >= 'A' && ChVal <= 'F')
                rt=(byte)(ChVal - 'A' + 10);
            if (HiNibble == false)
                rt = (byte)(rt << 4);
            return (rt);
        }

        /// <summary>
        /// Reads only the first one or two characters: "A" gives 10, "1F" gives 31, "1F3" also
        /// gives 31, and an empty string gives 0.
        /// </summary>
        public static byte StringToByte(string hex)
        {
            int len = hex.Length;
            if (len == 0)
                return 0;
            if (len == 1)
            {
                return (byte)GetHexVal(hex[0]);
            }
            else
            {
                return (byte)((GetHexVal(hex[0]) << 4) +
                            (GetHexVal(hex[1])));
            }
            
        }

        public static int GetHexVal(char hex)
        {
            int val = hex;
            // Subtracts by character range: below 58 ('0' to '9') takes off 48, below 97 ('A' to
            // 'F') takes off 55, otherwise ('a' to 'f') takes off 87, so 'B' (66) gives 11 and 'f'
            // (102) gives 15.
            return val - (val < 58 ? 48 : (val < 97 ? 55 : 87));
        }


    }
}
