using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace TalbeRel
{
    /// <summary>
    /// Reads and writes tagged objects in a byte buffer. Each object is a one-byte type mark
    /// followed by its data; strings and byte arrays add a length byte. A scan can only step
    /// forward by each object's size, so one unknown mark stops every scan there.
    /// </summary>
    public static class SimpleDataObjects
    {
/*
 * Data Objects. This obj has constructors and methods to process data packets that
 * have a length (byte) and an arbitrary number of objects strings, uint/int/bytes/bytearrays
 * in any order of appearance.
 */
        public const String Version = "SO lib. \t V1.0 - 13.06.2012 16:59";


        internal const Byte INT_MARK = (byte)'i';
        internal const Byte STR_MARK = (byte)'s';
        internal const Byte SINGLE_MARK = (byte)'f';
        internal const Byte LONG_MARK = (byte)'l';
        internal const Byte BYTE_MARK = (byte)'c';
        internal const Byte BYTEARY_MARK = (byte)'a';
        private const Byte UNIT_MARK = (byte)'u';
        /// <summary>
        /// Sizes include the mark byte: float and long are 1+4, int and unit 1+2, byte 1+1; string
        /// and byte-array sizes are the header only, with the length added when read.
        /// </summary>
        private const int SINGLEOBJLEN = 5;  // object length of numeric data + length of string object header elements
        private const int LONGOBJLEN = 5;    // object length of numeric data + length of string object header elements
        private const int INTOBJLEN = 3;    // object length of numeric data + length of string object header elements
        private const int BYTEOJLEN = 2;    // object length of numeric data + length of string object header elements
        private const int STROBJLEN = 2;    // object length of numeric data + length of string object header elements
        private const int UNITOBJLEN = 3;    // object length of numeric data + length of string object header elements
        private const int BYTEARYOBJLEN = 2;    // object length of numeric data + length of string object header elements

        /// <summary>
        /// Returns the position just after the first byte equal to StructType, or 0xFFFF when it is
        /// absent or an unknown mark stops the scan.
        /// </summary>
        static public int GetDataStructPos(ref Byte[] DataBuffer, Byte StructType, int DataStart, int BufEnd)
        {
    // loop for the end of the buffer or return the position with the type marker, previous object boundaries are all known

            int dstart = DataStart;

            while(dstart < BufEnd)
            {
                if (DataBuffer[dstart] == StructType)
                {
                    return dstart + 1; // the next data the 1st obj after the type
                }
                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if(foundobjlen == 0)
                    return Globals.TAG_NOT_FOUND; // not found return on error
                dstart += foundobjlen;
            }
            return Globals.TAG_NOT_FOUND; // none found
    } // end GetDataStructPos

/*
 * Returns 0 if there are no strings of the type asked for in the object buffer or the
 * number of objects of that type if some are found
 */
        static public int GetNoOfStrings(Byte[] DataBuffer, int DataStart, int BufEnd)
        {                                           
        int dstart = DataStart;
        int objs = 0;
        
        // The shortest string, one character, takes four bytes, so a string starting up to four
        // bytes before BufEnd is counted, as GetStringFromBuffer reads it.
        while(dstart < (BufEnd - 3))
            {                                           
            if (DataBuffer[dstart] == STR_MARK)                          // is this a string ?
            {
                ++objs; 
            }                

            int foundobjlen = GetNextBufPos(dstart, DataBuffer);
            if(foundobjlen == 0)
                    return objs; // not found return how many had been discovered accurately

            dstart += foundobjlen;
        }
        return objs;
    } // end GetNoOfStrings


        /*
 * Gets the number of objects of any type from a data buffer, used to know what to ask for when
 * processing a datastructure - will return 0 or undefined for the SSD descriptor if
 * performed on that type of data structure.
 */
        static public int GetNoOfObjects(Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int foundobjlen;
            int objs = 0;

            while (dstart <= (BufEnd - BYTEOJLEN))
            {
                foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if (foundobjlen == 0)
                    return objs; // not found return how many had been discovered accurately

                ++objs;
                dstart += foundobjlen;
            }
            return objs;
        } // end GetNoOfObjects

        /*
         * Gets a datastructire object at a given position, the data from it is
         * retuirmed as a string for uniform handling 
         */
        static public string GetNextObjects(int ObjNo, Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int foundobjlen;
            int counter = 0;

            int objs = GetNoOfObjects(DataBuffer, DataStart, BufEnd);
 
            if(objs == 0) // return empty as warning of a failure
                return "";

            while(dstart <= (BufEnd - BYTEOJLEN))
            {
                foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if (foundobjlen == 0) return ""; // not found return how many had been discovered accurately - shoudl have objs by this time

                if (ObjNo == counter)
                {                                           // the obj asked for
                    // Keeps the value reads below inside the array even when the object claims to
                    // run past it.
                    if (dstart + foundobjlen > DataBuffer.Length)
                        return "";

                    if (DataBuffer[dstart] == LONG_MARK)    // deal with each prospective object
                    {
                        return BitConverter.ToUInt32(DataBuffer, dstart + 1).ToString();
                    }

                    if (DataBuffer[dstart] == STR_MARK)     // we have a match do parse the value to the return sting
                    {
                        int len = DataBuffer[dstart + 1];

                        // The stored length counts the trailing null, so zero is invalid and len-1
                        // characters are copied.
                        if (len == 0 || len > (BufEnd - DataStart))
                            return ""; // disposal of offending obj, maybe some outpu here to trace

                        // Each byte becomes one char, so only single-byte text comes back intact.
                        char[] s = new char[len - 1]; // last char arr spaces are not copied here & not counted in len

                        for (foundobjlen = 0; foundobjlen < len - 1; foundobjlen++) // the length includes buffer ob terminator
                            s[foundobjlen] = (char)DataBuffer[dstart + 2 + foundobjlen]; // the rest can be dealth with on the work side
                        return new string(s);
                    }

                    if (DataBuffer[dstart] == SINGLE_MARK)
                    {
                        return BitConverter.ToSingle(DataBuffer, dstart + 1).ToString();
                    }
                    if (DataBuffer[dstart] == INT_MARK)
                    {
                        return BitConverter.ToInt16(DataBuffer, dstart + 1).ToString();
                    }
                    if (DataBuffer[dstart] == BYTE_MARK)
                    {
                        return DataBuffer[dstart + 1].ToString();
                    }
                    return ""; // ok prob a byte ary, control needed not used at the moment, strictm ix that we want to discriminate against them
                }                                                 // objects of the wrong type
                ++counter;
                dstart += foundobjlen;
            }
            return "";
        } // endGetNextObject

        static public int GetNoOfBytes(Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int objs = 0;

            while (dstart <= (BufEnd - BYTEOJLEN))
            {
                if (DataBuffer[dstart] == BYTE_MARK)                          // is this a byte ?
                {
                    ++objs;
                }

                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if (foundobjlen == 0)
                    return objs; // not found return how many had been discovered accurately

                dstart += foundobjlen;
            }
            return objs;
        } // end GetNoOfBytes

    static public int GetNoOfInt(Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int objs = 0;
        
            while(dstart <= (BufEnd - INTOBJLEN))
            {                                           
                if (DataBuffer[dstart] == INT_MARK)                          // is this an int ?
                {
                    ++objs; 
                }                

                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if(foundobjlen == 0)
                    return objs; // not found return how many had been discovered accurately

                dstart += foundobjlen;
            }
            return objs;
    } // end GetNoOfInt

    static public int GetNoOflong(Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int objs = 0;
        
            while(dstart <= (BufEnd - LONGOBJLEN))
            {                                           
                if (DataBuffer[dstart] == LONG_MARK)                          // is this an long?
                {
                    ++objs; 
                }                

                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if(foundobjlen == 0)
                    return objs; // not found return how many had been discovered accurately

                dstart += foundobjlen;
            }
            return objs;
    } // end GetNoOflong

    static public int GetNoOfSingle(Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int objs = 0;
        
            while(dstart <= (BufEnd - SINGLEOBJLEN))
            {                                           
                if (DataBuffer[dstart] == SINGLE_MARK)                          // is this a float/single ?
                {
                    ++objs; 
                }                

                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if(foundobjlen == 0)
                    return objs; // not found return how many had been discovered accurately

                dstart += foundobjlen;
            }
            return objs;
    } // end GetNoOfSingle


    /// <summary>
    /// Returns the total size of the object at Pos, mark included; 0 means an unknown mark and
    /// every caller treats it as the end of the scan. A string of length byte 5 gives 2+5 = 7.
    /// </summary>
    static int GetNextBufPos(int Pos, Byte[] Buf)
        {
            switch (Buf[Pos])
            {
                case BYTE_MARK:
                    return BYTEOJLEN;                       // two bytes for this one
                case SINGLE_MARK:
                    return SINGLEOBJLEN;                       // 5 bytes for floats/singles
                case LONG_MARK:
                    return LONGOBJLEN;                   // five bytes again - nb an ARM is little-endian, least sig byte in the lower addr
                case STR_MARK:
                    // The length byte must exist before it can be read.
                    if (Pos + 1 >= Buf.Length) return 0;
                    return BYTEOJLEN + Buf[Pos + 1];           // the second byte has the length of the string including \0
                case INT_MARK:
                    return INTOBJLEN;                        // three bytes
                case UNIT_MARK:
                    return UNITOBJLEN;                        // three bytes
                case BYTEARY_MARK:
                    if (Pos + 1 >= Buf.Length) return 0;
                    return BYTEARYOBJLEN+Buf[Pos + 1];           // the second byte has the number of bytes in the array
                default:
                    break;
            }
            return 0; // buffer not recognised 
        } //end GetNextBufPos

    static public int AddByteToBuffer(Byte ChVal, Byte[] DataBuffer, int BufPos, int BufEnd)
        {
            // Every writer returns the next free position; when there is no room it returns BufPos
            // unchanged and writes nothing.
            if (BufPos + BYTEOJLEN > BufEnd) return BufPos; // no room
            DataBuffer[BufPos] = BYTE_MARK;                 // byte mark first  
            DataBuffer[BufPos+1] = ChVal;                    // byte following
            return BufPos + BYTEOJLEN;
        }

    static public int AddIntToBuffer(int iVal, Byte[] DataBuffer, int BufPos, int BufEnd)
        {
            if (BufPos + INTOBJLEN > BufEnd) return BufPos; // no room

            DataBuffer[BufPos] = INT_MARK;                               // iuint identifier
            // GetBytes gives four little-endian bytes; only the low two are stored, so values
            // outside 16 bits lose their upper part.
            Byte[] IntAsByteAry = BitConverter.GetBytes(iVal);    // interepret int wrt buffer endian-ness
            DataBuffer[BufPos + 1] = IntAsByteAry[0];                  // subsequent bytes
            DataBuffer[BufPos + 2] = IntAsByteAry[1];

            return BufPos + INTOBJLEN;
        } // end AddIntToBuffer

    static public int AddSingleToBuffer(float sVal, Byte[] DataBuffer, int BufPos, int BufEnd)
        {
             if(BufPos + SINGLEOBJLEN > BufEnd) return BufPos; // no room

            DataBuffer[BufPos] = SINGLE_MARK;                               // float (single) identifier
            Byte[] FloatAsByteAry = BitConverter.GetBytes(sVal);    // interepret float wrt buffer endian-ness
            for(int i = 0; i < BitConverter.GetBytes(sVal).Length; i++)
                DataBuffer[BufPos + 1 + i] = FloatAsByteAry[i];                    // the subsequent 4 bytes use chance to overlap buffer terminator

            return BufPos + SINGLEOBJLEN;
        } // end AddFloatToBuffer

    static public int AddLongToBuffer(long lVal, Byte[] DataBuffer, int BufPos, int BufEnd)
        {
            // Uses the float size check, which equals the long size of five bytes.
            if(BufPos + SINGLEOBJLEN > BufEnd) return BufPos; // no room           

            DataBuffer[BufPos] = LONG_MARK;                                   // unsigned long (uint32) identifier
            // Only the low four bytes are kept, so the value is stored as 32 bits.
            Byte[] ulongAsByteAry = BitConverter.GetBytes(lVal);
            for (int i = 0; i < 4; i++)
                DataBuffer[BufPos + 1 + i] = ulongAsByteAry[i];                    // the subsequent 4 bytes, least sig byte to the lower address

            return BufPos + SINGLEOBJLEN;
        } // end AddLongToBuffer

        static public int AddStringToBuffer(string StrVal, int StrLen, Byte[] DataBuffer, int BufPos, int BufEnd)
        {
            // Encoded as UTF-8, yet StrLen counts bytes copied, so StrLen must not exceed the
            // encoded byte count.
            Byte[] strToBytes = System.Text.Encoding.UTF8.GetBytes(StrVal);
            // Needs room for mark, length byte, StrLen bytes and the null: StrLen+3 bytes in all.
            if (BufPos > (BufEnd - StrLen - 3) || StrLen == 0) return BufPos; // room for a null byte at the end 1st,arg to tell the buffer processor to leave off working there and 2- end
            

            DataBuffer[BufPos++] = STR_MARK;                  // strings marked only
            // The length byte counts the null, matching what the readers subtract.
            DataBuffer[BufPos++] = (Byte)(StrLen + 1);        // length byte include null byte in the count for string obs

            int j;
            for (j = 0; j < StrLen; j++)
            {
                DataBuffer[BufPos + j] = strToBytes[j];    // copy str into buf after length   the push method
            }
            DataBuffer[BufPos + j] = 0x00;                  // null terminator
            // Returns the position after the null, e.g. a 4-character string at 10 returns 17.
            return (BufPos + StrLen + 1);                   // now a null terminated string - frees up and doesn't break compatibility with c generated structs
        } // end AddStringToBuffer

    static public int AddByteAryToBuffer(byte[] ByteAry, int AryLen, Byte[] DataBuffer, int BufPos, int BufEnd)
        {
            // Asks for one spare byte beyond mark, length and data, although no null is written.
            if(BufPos > (BufEnd - AryLen - 3) || AryLen == 0) return BufPos; // room for a null byte at the end 1st,arg to tell the buffer processor to leave off working there and 2- end

            DataBuffer[BufPos++] = BYTEARY_MARK;                  // 'a'
            // The length is one byte, so arrays longer than 255 bytes get a wrong length.
            DataBuffer[BufPos++] = (byte)AryLen;              // no of bytes marked with the object
            for(int j = 0; j < AryLen; j++)
                DataBuffer[BufPos + j] = ByteAry[j];            // copy the array bytes after the length

            return BufPos + AryLen;
       } // end AddByteAryToBuffer

// buffer searching routines for known types now
        /*
         * Gets a float from the byte buffer at a specified index
         */
        static public float GetSingleFromBuffer(int Index, Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int counter = 0;

            while(dstart <= (BufEnd-SINGLEOBJLEN))
            {                                           
                if (DataBuffer[dstart] == SINGLE_MARK)             // float (single) mark found 
                {
                    if(counter == Index)
                    {
                        return BitConverter.ToSingle(DataBuffer, dstart+1); // extract a float from the value bytes in the buffer
                    }
                    ++counter;
                }                

                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if(foundobjlen == 0)
                    return 0; // not found floats 

                dstart += foundobjlen; // next object scan
            }
    return 0;
    } // end GetSingleFromBuffer


    /// <summary>
    /// Reads back the four bytes AddLongToBuffer stores, as unsigned; 0 when absent.
    /// </summary>
    static public uint GetLongFromBuffer(int Index, Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int counter = 0;

            while(dstart <= (BufEnd-LONGOBJLEN))
            {                                           
                if (DataBuffer[dstart] == LONG_MARK)        // long mark found
                {
                    if(counter == Index)
                    {
                        return BitConverter.ToUInt32(DataBuffer, dstart + 1); // extract a long from the value bytes in the buffer
                    }
                    ++counter;
                }                

                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if(foundobjlen == 0)
                    return 0; // not found return on error

                dstart += foundobjlen; // next object scan
            }
    return 0;
    } // end GetlongFromBuffer

    /// <summary>
    /// Returns a BufEnd-sized array with the data at its start and zeros after it; null when absent
    /// or the length does not fit.
    /// </summary>
    static public Byte[] GetByteAryFromBuffer(int Index, Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int counter = 0;
            Byte[] SaryVal = new Byte[BufEnd]; // nb for c# is clean up the trailing spaces

            while(dstart < (BufEnd - 1))
            {                                           
                if (DataBuffer[dstart] == BYTEARY_MARK)             // byte mark found 
                {
                    if(counter == Index)
                    {  
                        int alen = DataBuffer[dstart + 1];
                        if (dstart + 2 + alen > DataBuffer.Length || alen > SaryVal.Length)
                            return null;
                        int i;
                        for (i = 0; i < alen; i++)
                            SaryVal[i] = DataBuffer[dstart + 2+i];

                        return SaryVal;                // a transfer takes see how it works out, should be n okay for 14 chars
                    }

                    ++counter;
                }                

                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if (foundobjlen == 0)
                {
                    return null; // not found string 
                }
                dstart += foundobjlen;
            }
            return null;
    } // end GetByteAryFromBuffer


        /// <summary>
        /// Returns null, not "", when the string is absent or its length is bad, so callers can
        /// tell the two apart.
        /// </summary>
        static public string GetStringFromBuffer(int Index, Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int counter = 0;

            while(dstart < (BufEnd - 3))
            {                                           
                if(DataBuffer[dstart] == STR_MARK)             // string mark found 
                {
                    if(counter == Index)
                    {
           
                        int len = DataBuffer[dstart + 1]; // med it should be 13, $ at the end same thing

                        // Rejects a zero length and one reaching past the array before any copy.
                        if (len == 0 || len > (BufEnd - DataStart) || dstart + len >= DataBuffer.Length) return null;
 /*
 * The length of the string stored in the string object determined from the 2nd byte of the
 * object, including a terminating \0 byte - we copy that string to a value to send it back * 
 */                     char[] arry = new char[len-1];   // minus the buffer terminator            
                        for(int i = 0; i < len-1; i++)
                        arry[i] = (char) DataBuffer[dstart + 2 + i]; // the rest can be dealth with on the work side
                        return new string(arry); // copied - ret null so dev code can test for pits
                   }
                    ++counter;
                }                

                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if(foundobjlen == 0)
                    return null; // not found string 

                dstart += foundobjlen;
            }
            return null;
    } // end GetStringFromBuffer

        /// <summary>
        /// The two bytes are read unsigned, so a negative value written by AddIntToBuffer comes
        /// back as 65536 plus that value.
        /// </summary>
        static public int GetIntFromBuffer(int Index, Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int counter = 0;

            while(dstart <= (BufEnd - INTOBJLEN))
            {                                           
                if (DataBuffer[dstart] == INT_MARK)             // int mark found 
                {
                    if(counter == Index)
                    {
                        return BitConverter.ToUInt16(DataBuffer, dstart + 1);
                    }
                    ++counter;
                }                

                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if(foundobjlen == 0)
                    return 0; 

                dstart += foundobjlen;
            }
            return 0;
    } // end GetIntFromBuffer

        /// <summary>
        /// Returns 0 when absent, the same as a stored zero byte.
        /// </summary>
        static public Byte GetByteFromBuffer(int Index, Byte[] DataBuffer, int DataStart, int BufEnd)
        {
            int dstart = DataStart;
            int counter = 0;

            while(dstart <= (BufEnd - BYTEOJLEN))
            {                                           
                if (DataBuffer[dstart] == BYTE_MARK)             // byte mark found 
                {
                    if(counter == Index)
                    {
                       return DataBuffer[dstart + 1];
                    }
                    ++counter;
                }                

                int foundobjlen = GetNextBufPos(dstart, DataBuffer);
                if(foundobjlen == 0)
                    return 0; 

                dstart += foundobjlen;
            }
            return 0;
    } // end GetByteFromBuffer
    } // end SimpleDataObjects
}
