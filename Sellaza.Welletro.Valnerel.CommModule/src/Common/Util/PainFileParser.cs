/*
 * Pulls single values out of payment XML bytes and maps short advice codes to advice-type names.
 * ExtractFirstOf scans elements in document order and returns the text of the first element with
 * the searched name. It stops early, returning empty, once an element with the quit name appears
 * first.
 */
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace Sellaza.Welletro.Valnerel.CommModule.Common.Util
{
    public class PainFileParser
    {
        public static string ExtractFirstOf(byte[] contents, string tagToSearch, string tagToQuit)
        {
            var result = string.Empty;
            using (var reader = XmlReader.Create(new MemoryStream(contents)))
            {
                // MoveToContent stops on the root element and the first Read moves past it, so the
                // root element itself is never matched.
                reader.MoveToContent();
                while (reader.Read())
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // The quit name is checked before the search name, so when both are equal
                        // the result is empty.
                        if (reader.Name == tagToQuit) break;
                        if (reader.Name == tagToSearch)
                        {
                            // ReadFrom consumes the element with its children, and Value joins all
                            // their text; e.g. <Nm>A<x>B</x></Nm> gives "AB".
                            if (XNode.ReadFrom(reader) is XElement element)
                            {
                                result = element.Value;
                                break;
                            }
                        }
                    }
            }

            return result;
        }

        public static string XmlTagToAdviceType(string tagValue)
        {
            // Unknown or null codes fall through every case and keep NO_ADVICE, the same result as
            // NOA.
            var result = "NO_ADVICE";
            switch (tagValue)
            {
                case "NOA":
                    result = "NO_ADVICE";
                    break;
                case "SIA":
                    result = "DETAIL_ADVICE_SINGLE";
                    break;
                case "CWD":
                    result = "DETAIL_ADVICE_COLLECTIVE";
                    break;
                case "CND":
                    result = "COLLECTIVE_ADVICE";
                    break;
            }

            return result;
        }
    }
}
