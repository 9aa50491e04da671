/*
 * Percent-encodes every byte of the string in the named encoding, not just reserved characters:
 * "A" in UTF-8 gives "%41", and "é" gives "%C3%A9".
 */
using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Common.IO
{
    public class TextUtil
    {
        public static string FullEncode(string encoding,string dataString)
        {      
            
            var bytes = Encoding.GetEncoding(encoding).GetBytes(dataString);
            var encodedString = new StringBuilder();

            foreach (var b in bytes)
                encodedString.Append('%').Append(b.ToString("X2"));

            return encodedString.ToString();
        }

    }    
}
