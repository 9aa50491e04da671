/*
 * Carries a binary value as a byte array and converts between bytes and hexadecimal text. TryParse
 * strips spaces, tabs and line breaks and reads the rest as two-digit hex pairs. Format writes
 * bytes as upper-case hex pairs grouped into blocks and lines. The instance overloads apply both
 * to Data. Clone and CopyTo give the target its own copy of the array, and Accept sends the entry
 * to the visitor's binary handler.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using Sellaza.Welletro.Valnerel.DataContracts.MetaData;

namespace Sellaza.Welletro.Valnerel.DataContracts
{
    [DataContract]
    public class MetaDataBinaryDTO : MetaDataBaseDTO
    {
        private byte[] data;


        [DataMember]
        public byte[] Data
        {
            get
            {
                return data;
            }
            set
            {
                // Compares array references, so changing bytes in place raises no notification.
                if (value != data)
                {
                    data = value;
                    NotifyPropertyChanged();
                }
            }
        }

        #region - Copy functionality
        public override MetaDataBaseDTO Clone()
        {
            var tgt = new MetaDataBinaryDTO();

            CopyTo(tgt);

            return tgt;
        }

        public void CopyTo(MetaDataBinaryDTO tgt)
        {
            base.CopyTo(tgt);

            if (Data == null)
            {
                tgt.Data = null;
            }
            else
            {
                // A fresh array keeps the clone's bytes apart from the source's.
                tgt.Data = new byte[Data.Length];
                Data.CopyTo(tgt.Data, 0);
            }
        }
        #endregion

        #region - IVisitor pattern
        public override void Accept(IMetaDataVisitor v)
        {
            v?.HandleBinary(this);
        }
        #endregion

        #region - General utilities
        public bool TryParse(string s)
        {
            byte[] data;

            var result = TryParse(s, out data);

            // Data is assigned whatever the outcome, so a failed parse clears it to null, just as
            // blank input does.
            Data = data;

            return result;
        }

        public static bool TryParse(string s, out byte[] data)
        {
            // Blank or whitespace-only input counts as success with null data, not as an empty
            // array.
            if (string.IsNullOrWhiteSpace(s))
            {
                data = null;

                return true;
            }

            var tmpStr = s.Replace(" ", "");
            tmpStr = tmpStr.Replace("\t", "");
            tmpStr = tmpStr.Replace("\r", "");
            tmpStr = tmpStr.Replace("\n", "");


            // After stripping, an odd length cannot form whole pairs. For example, "A 1F" becomes
            // "A1F", three characters, and fails here.
            if ((tmpStr.Length % 2) != 0)
            {
                data = null;

                return false;
            }

            // For "0a ff", the stripped text "0aff" gives the two bytes 0x0A and 0xFF; lower-case
            // hex digits parse as well.
            var a = new byte[tmpStr.Length / 2];
            var j = 0;
            try
            {
                for (int i = 0, n = tmpStr.Length; i < n; i += 2)
                {
                    // A non-hex pair makes Convert.ToByte throw, which is reported as false.
                    a[j++] = Convert.ToByte(tmpStr.Substring(i, 2), 16);
                }
            }
            catch (Exception ex) when (ex is FormatException || ex is ArgumentException)
            {
                data = null;

                return false;
            }

            data = a;

            return true;
        }

        public string Format(int bytesPerBlock, int blocksPerLine)
        {
            return Format(Data, bytesPerBlock, blocksPerLine);
        }

        public static string Format(byte[] data, int bytesPerBlock, int blocksPerLine)
        {
            if ((data == null) || (data.Length == 0))
            {
                return string.Empty;
            }

            var sb = new System.Text.StringBuilder();
            bool firstByteInLine = true;
            int blockCounter = 0;
            int byteCounter = 0;

            foreach (var b in data)
            {
                // A new block starts only when the previous one is full and another byte follows,
                // so no separator trails the last byte. A zero bytesPerBlock never matches, which
                // puts all bytes on one line separated by single spaces.
                if ((bytesPerBlock != 0)  &&
                    (byteCounter == bytesPerBlock))
                {
                    firstByteInLine = true;
                    byteCounter = 0;

                    blockCounter++;

                    // A zero blocksPerLine keeps every block on one line. With bytesPerBlock 2 and
                    // blocksPerLine 2, the bytes 01 to 05 give "01 02   03 04\n05".
                    if ((blocksPerLine != 0) && (blockCounter == blocksPerLine))
                    {
                        blockCounter = 0;
                        sb.Append("\n");
                    }
                    else
                    {
                        sb.Append("   ");
                    }
                }

                byteCounter++;


                // The first byte of each block gets no single space, because the block separator
                // already precedes it.
                if (firstByteInLine)
                {
                    firstByteInLine = false;
                }
                else
                {
                    sb.Append(" ");
                }

                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }
        #endregion
    }
}
