using System;

namespace TalbeRel
{
    /// <summary>
    /// CRC-16 with polynomial 0x8005, initial value 0, no reflection and no final XOR, worked one
    /// byte at a time through two 256-entry tables.
    /// </summary>
    public class CRCCheck
    {
        //
        // Full Payload Calculated using LUT implementation using Buypass Polynomial (Poly =0x8005, Init = 0x0000, RefIn = false, RefOut = false,XorOut = 0x0000) crc-16-buypass
        // https://crccalc.com/?crc=Disco&method=CRC-16/BUYPASS&datatype=ascii&outtype=0
        // 
        /// <summary>
        /// Calculate and add, or check CRC stored in array
        /// </summary>
        /// <param name="Add">Add or Check flag</param>
        /// <param name="Buffer">Byte array to add/check</param>
        /// <param name="EndPos">End position in array - CRC is added to ([EndPos-2],[EndPos-1])</param>
        /// <returns>If the flag Add is positive, a positive value is returned. If the flag is zero, a success indication is returned in the form of a positive number</returns>
        

        public static int CRCCheckOrAdd(int Add, byte[] Buffer, int EndPos)
        {
          
            // BUYPASS CRC implementation (Poly =0x8005, Init = 0x0000, RefIn = false, RefOut = false,XorOut = 0x0000) for UWB CRC
            // Check it here https://crccalc.com/?crc=7723452012000F00&method=CRC-16/BUYPASS&datatype=hex&outtype=0
            // One LUT consists of 2 9-bit subLUTs LUT_poly(n) = (LUT_low(n), LUT_high(n)) where LUT_low and LUT_high are:
            // for a=0;a<512;a++
            // LUT_low[a] = MASK16(a.5,a.4,a.3,a.2,a.1,a.0,0,a.8^a.7^a.6,0,0,0,0,0,0,0);
            // LUT_high[a] = MASK16(0,0,0,0,0,0,0,a.8,0,a.8^a.7,0,0,0,0,0,0);
            // And the loop is:
            // UBYTE j=0,k=0,m=0;
            // for (int i=0;i<full_precket_size;i++); {
            // j= packet[i]^m;
            // m=k^LUT_low[j];
            // k=LUT_high[j];
            // }
            int a;
            // The running CRC is held as two bytes: crc_low is the low byte and crc_high the high
            // byte. crc_index is the table index for the current byte.
            byte crc_index = 0;
            byte crc_high = 0;
            byte crc_low = 0;
            // Calculate CRC. 2 bytes must be reserved at the end for CRC.
            for (a = 0; a < (EndPos - 2); a++)
            {
                // Each step XORs the data byte into the high byte for the table index, shifts the
                // low byte up with the table's high part folded in, then loads the new low byte
                // from the table.
                crc_index = (byte)(crc_high ^ Buffer[a]);
                crc_high = (byte)(crc_low ^ crc_lut_high[crc_index]);
                crc_low = crc_lut_low[crc_index];
            }
            // Add CRC if flag is 1
            if (Add > 0)
            {
                // The CRC is stored low byte first, in the two bytes just before EndPos. They are
                // not part of the covered data, so adding and later checking give the same result.
                // EndPos must be at least 2 and no greater than Buffer.Length.
                Buffer[EndPos - 2] = crc_low;      // CRC LOW
                Buffer[EndPos - 1] = crc_high;      // CRC HIGH
                return (1);
            }
            else
            { // check
                // Any Add of zero or below means check. Returns 1 only when both stored bytes
                // match, otherwise 0.
                if ((Buffer[EndPos - 2] == crc_low) && (Buffer[EndPos - 1] == crc_high))
                    return (1);
                else
                    return (0);
            }
        }
        // BUYPASS look up table, the low bytes of its 256 entries
        static byte[] crc_lut_low = new byte[]{ 
	0, 5, 15, 10, 27, 30, 20, 17, 51, 54, 60, 57, 40, 45, 39, 34, 
	99, 102, 108, 105, 120, 125, 119, 114, 80, 85, 95, 90, 75, 78, 68, 65, 
	195, 198, 204, 201, 216, 221, 215, 210, 240, 245, 255, 250, 235, 238, 228, 225, 
	160, 165, 175, 170, 187, 190, 180, 177, 147, 150, 156, 153, 136, 141, 135, 130, 
	131, 134, 140, 137, 152, 157, 151, 146, 176, 181, 191, 186, 171, 174, 164, 161, 
	224, 229, 239, 234, 251, 254, 244, 241, 211, 214, 220, 217, 200, 205, 199, 194, 
	64, 69, 79, 74, 91, 94, 84, 81, 115, 118, 124, 121, 104, 109, 103, 98, 
	35, 38, 44, 41, 56, 61, 55, 50, 16, 21, 31, 26, 11, 14, 4, 1, 
	3, 6, 12, 9, 24, 29, 23, 18, 48, 53, 63, 58, 43, 46, 36, 33, 
	96, 101, 111, 106, 123, 126, 116, 113, 83, 86, 92, 89, 72, 77, 71, 66, 
	192, 197, 207, 202, 219, 222, 212, 209, 243, 246, 252, 249, 232, 237, 231, 226, 
	163, 166, 172, 169, 184, 189, 183, 178, 144, 149, 159, 154, 139, 142, 132, 129, 
	128, 133, 143, 138, 155, 158, 148, 145, 179, 182, 188, 185, 168, 173, 167, 162, 
	227, 230, 236, 233, 248, 253, 247, 242, 208, 213, 223, 218, 203, 206, 196, 193, 
	67, 70, 76, 73, 88, 93, 87, 82, 112, 117, 127, 122, 107, 110, 100, 97, 
	32, 37, 47, 42, 59, 62, 52, 49, 19, 22, 28, 25, 8, 13, 7, 2 };
        /// <summary>
        /// The high-byte table, indexed by the same byte as crc_lut_low. The two tables must be
        /// changed together.
        /// </summary>
        static byte[] crc_lut_high = new byte[]{ 
	0, 128, 128, 0, 128, 0, 0, 128, 128, 0, 0, 128, 0, 128, 128, 0, 
	128, 0, 0, 128, 0, 128, 128, 0, 0, 128, 128, 0, 128, 0, 0, 128, 
	128, 0, 0, 128, 0, 128, 128, 0, 0, 128, 128, 0, 128, 0, 0, 128, 
	0, 128, 128, 0, 128, 0, 0, 128, 128, 0, 0, 128, 0, 128, 128, 0, 
	129, 1, 1, 129, 1, 129, 129, 1, 1, 129, 129, 1, 129, 1, 1, 129, 
	1, 129, 129, 1, 129, 1, 1, 129, 129, 1, 1, 129, 1, 129, 129, 1, 
	1, 129, 129, 1, 129, 1, 1, 129, 129, 1, 1, 129, 1, 129, 129, 1, 
	129, 1, 1, 129, 1, 129, 129, 1, 1, 129, 129, 1, 129, 1, 1, 129, 
	131, 3, 3, 131, 3, 131, 131, 3, 3, 131, 131, 3, 131, 3, 3, 131, 
	3, 131, 131, 3, 131, 3, 3, 131, 131, 3, 3, 131, 3, 131, 131, 3, 
	3, 131, 131, 3, 131, 3, 3, 131, 131, 3, 3, 131, 3, 131, 131, 3, 
	131, 3, 3, 131, 3, 131, 131, 3, 3, 131, 131, 3, 131, 3, 3, 131, 
	2, 130, 130, 2, 130, 2, 2, 130, 130, 2, 2, 130, 2, 130, 130, 2, 
	130, 2, 2, 130, 2, 130, 130, 2, 2, 130, 130, 2, 130, 2, 2, 130, 
	130, 2, 2, 130, 2, 130, 130, 2, 2, 130, 130, 2, 130, 2, 2, 130, 
	2, 130, 130, 2, 130, 2, 2, 130, 130, 2, 2, 130, 2, 130, 130, 2 };
    }
}
