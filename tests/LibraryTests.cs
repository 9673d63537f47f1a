/*
 * Tests TalbeRel helpers directly, without the running application. It covers CRC adding and
 * checking, the typed object encoding of SimpleDataObjects, DeviceConfig's parsing of an address
 * grid, and a packet address formatted as text and parsed back.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using TalbeRel;
using Xunit;

namespace Tests
{
    public class LibraryTests
    {
        [Fact]
        public void CrcAddedIsAcceptedAndAnyChangeIsRefused()
        {
            // The last two bytes are room for the CRC.
            byte[] frame = { 0x4A, 0x43, 9, 0x4C, 1, 2, 3, 0, 0 };
            // Mode 1 writes the CRC into the last two bytes; mode 0 then checks the frame and
            // returns 1 when it matches.
            Assert.Equal(1, CRCCheck.CRCCheckOrAdd(1, frame, frame.Length));
            Assert.Equal(1, CRCCheck.CRCCheckOrAdd(0, frame, frame.Length));
            frame[5] ^= 0x01;
            // Flipping one bit of a data byte makes the check return 0.
            Assert.Equal(0, CRCCheck.CRCCheckOrAdd(0, frame, frame.Length));
            // CRC-16/BUYPASS of "123456789" is 0xFEE8, stored low byte first.
            byte[] check = System.Text.Encoding.ASCII.GetBytes("123456789\0\0");
            CRCCheck.CRCCheckOrAdd(1, check, check.Length);
            Assert.Equal(new byte[] { 0xE8, 0xFE }, check.Skip(9));
        }

        [Fact]
        public void DataObjectsReadBackInTheirOwnTypeAndOrder()
        {
            byte[] buf = new byte[64];
            // Each Add call returns the position after the object it wrote, and that position is
            // passed to the next call.
            int pos = SimpleDataObjects.AddByteToBuffer(7, buf, 0, 64);
            pos = SimpleDataObjects.AddStringToBuffer("abc", 3, buf, pos, 64);
            pos = SimpleDataObjects.AddIntToBuffer(1000, buf, pos, 64);
            pos = SimpleDataObjects.AddLongToBuffer(70000, buf, pos, 64);
            pos = SimpleDataObjects.AddSingleToBuffer(2.5f, buf, pos, 64);
            pos = SimpleDataObjects.AddByteAryToBuffer(new byte[] { 9, 8 }, 2, buf, pos, 64);
            pos = SimpleDataObjects.AddByteToBuffer(5, buf, pos, 64);

            // The getters count only objects of their own type, so byte index 1 is the 5 written
            // last and the 7 is index 0.
            Assert.Equal(5, SimpleDataObjects.GetByteFromBuffer(1, buf, 0, pos));
            Assert.Equal("abc", SimpleDataObjects.GetStringFromBuffer(0, buf, 0, pos));
            Assert.Equal(1000, SimpleDataObjects.GetIntFromBuffer(0, buf, 0, pos));
            Assert.Equal(70000u, SimpleDataObjects.GetLongFromBuffer(0, buf, 0, pos));
            Assert.Equal(2.5f, SimpleDataObjects.GetSingleFromBuffer(0, buf, 0, pos));
            Assert.Equal(new byte[] { 9, 8 }, SimpleDataObjects.GetByteAryFromBuffer(0, buf, 0, pos).Take(2));
            // Two byte objects were written, the 7 and the 5; the byte array does not count as
            // one.
            Assert.Equal(2, SimpleDataObjects.GetNoOfBytes(buf, 0, pos));
            // An object that ends exactly at the buffer's end is counted and read: a byte, and a
            // one-character string.
            Assert.Equal(7, SimpleDataObjects.GetNoOfObjects(buf, 0, pos));
            // Object 6 is the last byte, 5, returned as text.
            Assert.Equal("5", SimpleDataObjects.GetNextObjects(6, buf, 0, pos));
            // Appends past pos; the scans below are given the new end, so the extra string is
            // seen.
            int end = SimpleDataObjects.AddStringToBuffer("z", 1, buf, pos, 64);
            Assert.Equal(2, SimpleDataObjects.GetNoOfStrings(buf, 0, end));
            Assert.Equal("z", SimpleDataObjects.GetStringFromBuffer(1, buf, 0, end));
            // An unknown mark ends every scan there.
            buf[0] = (byte)'?';
            // With the first mark unknown, the scan stops at once and finds no string.
            Assert.Null(SimpleDataObjects.GetStringFromBuffer(0, buf, 0, pos));
        }

        [Fact]
        public void AddressGridTakesTwoHexDigitsAndRefusesTheRest()
        {
            DeviceConfig config = new DeviceConfig();
            config.LoadDefaults(Globals.NodeFunction.NF_ENDPOINT);
            // Endpoint defaults set the address to the bytes of EUI_64_ADRBLOCK in BitConverter's
            // order.
            Assert.Equal(BitConverter.GetBytes(Globals.EUI_64_ADRBLOCK), config.GetAdressAry);

            DataGridView grid = new DataGridView();
            grid.ColumnCount = 8;
            // Lowercase and single-digit cells are accepted alongside two-digit uppercase ones.
            grid.Rows.Add("1a", "2B", "00", "FF", "0", "1", "2", "3");
            Assert.True(config.CheckAdr(Globals.ADRTYPE.ADR_MY, grid));
            Assert.Equal(new byte[] { 0x1A, 0x2B, 0, 0xFF, 0, 1, 2, 3 }, config.GetAdressAry);
            // Accepted cells are rewritten in uppercase.
            Assert.Equal("1A", grid.Rows[0].Cells[0].Value);

            grid.Rows[0].Cells[1].Value = "GZ";
            grid.Rows[0].Cells[2].Value = "123";
            // A non-hex pair and a three-digit value make CheckAdr return false.
            Assert.False(config.CheckAdr(Globals.ADRTYPE.ADR_MY, grid));
            Assert.Equal("2B", grid.Rows[0].Cells[1].Value);
            // The refused cells get back their last accepted values, "2B" and "00".
            Assert.Equal("00", grid.Rows[0].Cells[2].Value);
        }

        [Fact]
        public void AddressShownForAPacketIsReadBackAsTheSameAddress()
        {
            byte[] adr = { 0x00, 0x12, 0x4B, 0x00, 0xAB, 0xCD, 0xEF, 0x01 };
            byte[] packet = new byte[128];
            // Byte 0 holds the packet length, and the address sits from offset 12.
            packet[0] = 26;
            adr.CopyTo(packet, 12);
            // Only the first line of the description, up to '\r', is the address.
            string text = EzDispItems.GetHeaderDescriptionString(ref packet).Split('\r')[0];
            Assert.Equal("00:12:4B:00:AB:CD:EF:01", text);
            byte[] back = new byte[8];
            Assert.True(OTAPacketParts.ConvertIPv6StringToAry(text, ref back));
            Assert.Equal(adr, back);
        }
    }
}
