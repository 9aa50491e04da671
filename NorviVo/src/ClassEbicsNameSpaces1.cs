/*
 * Maps an EBICS version code (H003, H004 or H005) to its XML namespace string; any other code,
 * including null, throws.
 */
using System;

namespace NorviVo
{
	internal static class ClassEbicsNameSpaces1
    {
        public static string GetEbicsXmlns(string ebicsVersion)
        {
            switch (ebicsVersion)
            {
                case "H003": return "http://www.ebics.org/H003";
                case "H004": return "urn:org:ebics:H004";
				case "H005": return "urn:org:ebics:H005";
				default: throw new Exception(string.Format("Unknown ebicsVersion '{0}'.", ebicsVersion));
            }
        }
    }
}
