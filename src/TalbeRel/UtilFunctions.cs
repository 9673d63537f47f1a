using System;

namespace TalbeRel
{
    /// <summary>
    /// Small conversions shared by the configuration, display and over-the-air packet code.
    /// </summary>
    public static class UtilFunctions
    {
        /// <summary>
        /// Hex text to a number, "1F" gives 31. Text that is not hex throws, and the callers catch
        /// that as a rejected entry.
        /// </summary>
        public static UInt64 xtoi(string HexStr)
        {
            return Convert.ToUInt64(HexStr.Trim(), 16);
        }

        /// <summary>
        /// Whole seconds since 1970-01-01 UTC; the low four bytes go out as the message time.
        /// </summary>
        public static UInt32 ConvertToUnixTimestamp(DateTime Date)
        {
            return (UInt32)(Date.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        }

        /// <summary>
        /// Eight address bytes as "XX:XX:..", first byte first, the order in which
        /// OTAPacketParts.ConvertIPv6StringToAry reads the text back.
        /// </summary>
        public static string AdrAryToString(byte[] AdrAry)
        {
            return BitConverter.ToString(AdrAry, 0, 8).Replace("-", ":");
        }

        /// <summary>
        /// Spreads a 64-bit address over the 8-byte array, least significant byte first, as the
        /// device stores it.
        /// </summary>
        public static void ConvertIPv6NumberToAry(long AdrNumber, ref byte[] AdrAry)
        {
            Array.Copy(BitConverter.GetBytes(AdrNumber), AdrAry, 8);
        }
    }
}
