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
            // The running CRC is held as two bytes: crc_no is the low byte and crc_mh the high
            // byte. crc_ml is the table index for the current byte.
            byte crc_ml = 0;
            byte crc_mh = 0;
            byte crc_no = 0;
            // Calculate CRC. 2 bytes must be reserved at the end for CRC.
            for (a = 0; a < (EndPos - 2); a++)
            {
                // Each step XORs the data byte into the low byte, shifts the high byte down with
                // the table's low part folded in, then loads the new high byte from the table.
                crc_ml = (byte)(crc_no ^ Buffer[a]);
                crc_no = (byte)(crc_mh ^ crc_lut_low[crc_ml]);
                crc_mh = crc_lut_high[crc_ml];
            }
            // Add CRC if flag is 1
            if (Add > 0)
            {
                // The CRC is stored low byte first, in the two bytes just before EndPos. They are
                // not part of the covered data, so adding and later checking give the same result.
                // EndPos must be at least 2 and no greater than Buffer.Length.
                Buffer[EndPos - 2] = crc_no;      // CRC LOW
                Buffer[EndPos - 1] = crc_mh;      // CRC HIGH
                return (1);
            }
            else
            { // check
                // Any Add of zero or below means check. Returns 1 only when both stored bytes
                // match, otherwise 0.
                if ((Buffer[EndPos - 2] == crc_no) && (Buffer[EndPos - 1] == crc_mh))
                    return (1);
                else
                    return (0);
            }
        }
        // BUYPASS look up table candidate
        static byte[] crc_lut_low = new byte[]{ 
	0, 137, 18, 155, 36, 173, 54, 191, 72, 193, 90, 211, 108, 229, 126, 247, 
	129, 8, 147, 26, 165, 44, 183, 62, 201, 64, 219, 82, 237, 100, 255, 118, 
	2, 139, 16, 153, 38, 175, 52, 189, 74, 195, 88, 209, 110, 231, 124, 245, 
	131, 10, 145, 24, 167, 46, 181, 60, 203, 66, 217, 80, 239, 102, 253, 116, 
	4, 141, 22, 159, 32, 169, 50, 187, 76, 197, 94, 215, 104, 225, 122, 243, 
	133, 12, 151, 30, 161, 40, 179, 58, 205, 68, 223, 86, 233, 96, 251, 114, 
	6, 143, 20, 157, 34, 171, 48, 185, 78, 199, 92, 213, 106, 227, 120, 241, 
	135, 14, 149, 28, 163, 42, 177, 56, 207, 70, 221, 84, 235, 98, 249, 112, 
	8, 129, 26, 147, 44, 165, 62, 183, 64, 201, 82, 219, 100, 237, 118, 255, 
	137, 0, 155, 18, 173, 36, 191, 54, 193, 72, 211, 90, 229, 108, 247, 126, 
	10, 131, 24, 145, 46, 167, 60, 181, 66, 203, 80, 217, 102, 239, 116, 253, 
	139, 2, 153, 16, 175, 38, 189, 52, 195, 74, 209, 88, 231, 110, 245, 124, 
	12, 133, 30, 151, 40, 161, 58, 179, 68, 205, 86, 223, 96, 233, 114, 251, 
	141, 4, 159, 22, 169, 32, 187, 50, 197, 76, 215, 94, 225, 104, 243, 122, 
	14, 135, 28, 149, 42, 163, 56, 177, 70, 207, 84, 221, 98, 235, 112, 249, 
	143, 6, 157, 20, 171, 34, 185, 48, 199, 78, 213, 92, 227, 106, 241, 120 };
        /// <summary>
        /// The high-byte table, indexed by the same byte as crc_lut_low. The two tables must be
        /// changed together.
        /// </summary>
        static byte[] crc_lut_high = new byte[]{ 
	0, 17, 35, 50, 70, 87, 101, 116, 140, 157, 175, 190, 202, 219, 233, 248, 
	16, 1, 51, 34, 86, 71, 117, 100, 156, 141, 191, 174, 218, 203, 249, 232, 
	33, 48, 2, 19, 103, 118, 68, 85, 173, 188, 142, 159, 235, 250, 200, 217, 
	49, 32, 18, 3, 119, 102, 84, 69, 189, 172, 158, 143, 251, 234, 216, 201, 
	66, 83, 97, 112, 4, 21, 39, 54, 206, 223, 237, 252, 136, 153, 171, 186, 
	82, 67, 113, 96, 20, 5, 55, 38, 222, 207, 253, 236, 152, 137, 187, 170, 
	99, 114, 64, 81, 37, 52, 6, 23, 239, 254, 204, 221, 169, 184, 138, 155, 
	115, 98, 80, 65, 53, 36, 22, 7, 255, 238, 220, 205, 185, 168, 154, 139, 
	132, 149, 167, 182, 194, 211, 225, 240, 8, 25, 43, 58, 78, 95, 109, 124, 
	148, 133, 183, 166, 210, 195, 241, 224, 24, 9, 59, 42, 94, 79, 125, 108, 
	165, 180, 134, 151, 227, 242, 192, 209, 41, 56, 10, 27, 111, 126, 76, 93, 
	181, 164, 150, 135, 243, 226, 208, 193, 57, 40, 26, 11, 127, 110, 92, 77, 
	198, 215, 229, 244, 128, 145, 163, 178, 74, 91, 105, 120, 12, 29, 47, 62, 
	214, 199, 245, 228, 144, 129, 179, 162, 90, 75, 121, 104, 28, 13, 63, 46, 
	231, 246, 196, 213, 161, 176, 130, 147, 107, 122, 72, 89, 45, 60, 14, 31, 
	247, 230, 212, 197, 177, 160, 146, 131, 123, 106, 88, 73, 61, 44, 30, 15 };
    }
}
