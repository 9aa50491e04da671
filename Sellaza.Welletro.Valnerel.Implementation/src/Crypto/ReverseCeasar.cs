/*
 * Maps each char code c to offset−c, or to 256+offset−c when c > offset. Codes above 256+offset
 * pass through unchanged. Applied twice, this gives back codes below 256, so Decrypt simply calls
 * Encrypt.
 */
namespace Sellaza.Welletro.Valnerel.Implementation.Crypto
{
    using System;
    using System.Text;

    public class ReverseCeasar
    {
        public static string Encrypt(string text, short offset)
        {
            if (string.IsNullOrEmpty(text))
            {
                return string.Empty;
            }

            StringBuilder strret = new StringBuilder();
            short tmp;

            foreach (char element in text)
            {
                int code = element;

                if (code > 256 + offset)
                {
                    strret.Append(element);
                    continue;
                }

                tmp = (short)code;

                if (tmp > offset)
                {
                    // Example with offset 10: 'A' (65) becomes 256+10−65 = 201, and 201 maps back
                    // to 266−201 = 65.
                    tmp = (short)(256 + offset - tmp);
                }
                else
                {
                    tmp = (short)(offset - tmp);
                }

                strret.Append(Convert.ToChar(tmp));
            }

            return strret.ToString();
        }

        public static string Decrypt(string text, short offset)
        {
            return Encrypt(text, offset);
        }
    }
}
