/*
 * Computes CRC-32 checksums with the reflected polynomial 0xEDB88320 and a 256-entry lookup table
 * that each instance builds once in its constructor. The string and stream overloads start from
 * all ones, fold each char or byte through the table, and invert the result. The single-char
 * overload starts from zero and does not invert.
 */
using System;
using System.IO;

namespace Sellaza.Welletro.Valnerel.Implementation.Crypto
{
    #region "Class CRC32 Objektorientiert"

    public class Crc
    {
        // Hier werden die vorberechneten CRC32 Summen abgelegt
        private readonly UInt32[] myCrcTable = null;

        // im Konstruktor wird die Tabelle myCrcTable gefüllt
        public Crc()
        {
            UInt32 polynom = 0xEDB88320;

            this.myCrcTable = new UInt32[256];

            for(UInt32 i = 0; i < 256; i++)
            {
                UInt32 remainder = i;
                // Each table entry shifts its index right eight times, xoring in the polynomial
                // whenever the dropped bit was 1; for example, index 0 stays 0.
                for(UInt32 bit = 8; bit > 0; bit--)
                {
                    if((remainder & 1) != 0)
                    {
                        remainder = (remainder >> 1) ^ polynom;
                    }
                    else
                    {
                        remainder = (remainder >> 1);
                    }
                }
                this.myCrcTable[i] = remainder;
            }
        }

        public uint CalcCrc32(char c)
        {
            return CalcCrc32(c, 0);
        }

        private uint CalcCrc32(char c, uint crc)
        {
            // Only the low 8 bits of a char are meant to index the table. Higher bits of a char
            // above 255 are masked off.
            return (crc >> 8) ^ this.myCrcTable[(c ^ (int)(crc)) & 0xFF];
        }

        public uint CalcCrc32(string s)
        {
            uint crc = 0xFFFFFFFF;
            foreach(char c in s)
            {
                crc = CalcCrc32(c, crc);
            }
            crc = ~crc;
            return crc;
        }

        public uint CalcCrc32(System.IO.Stream s)
        {
            uint crc = 0xFFFFFFFF;
            byte[] by = new byte[4096];
            // Reads in 4096-byte blocks until Read returns 0, so an empty stream gives
            // ~0xFFFFFFFF, which is 0.
            int bytesread = s.Read(by, 0, 4096);
            while(bytesread != 0)
            {
                for(int i = 0; i < bytesread; i++)
                {
                    // Each byte is widened to char so it can share the char path; values from 0 to
                    // 255 index the table unchanged.
                    crc = CalcCrc32(Convert.ToChar(by[i]), crc);
                }
                bytesread = s.Read(by, 0, 4096);
            }
            crc = ~crc;
            return crc;
        }
    }
    #endregion
}
