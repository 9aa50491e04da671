/*
 * Maps an EBICS protocol version code to the XML namespace its messages use, throwing for any
 * version not handled here.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics
{
    static class EbicsNameSpaces
    {
        #region public methods

        public static string GetEbicsXmlns(string ebicsVersion)
        {
            switch (ebicsVersion)
            {
                case "H003":
                    return "http://www.ebics.org/H003";
                case "H004":
                    return "urn:org:ebics:H004";
                default:
                    // Matching is exact and case-sensitive, so null or "h004" also throws.
                    throw new Exception($"Unknown ebicsVersion '{ebicsVersion}'.");
            }
        }

        #endregion
    }
}
