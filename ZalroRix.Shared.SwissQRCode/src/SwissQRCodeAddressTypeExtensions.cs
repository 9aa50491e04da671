/*
 * Maps the address type codes S and K to SwissQRCodeAddressType and back.
 */
namespace ZalroRix.Shared.SwissQRCode
{
    public enum SwissQRCodeAddressType { 
        Unknown, 
        Structured, 
        Combined 
    }

    public static class SwissQRCodeAddressTypeExtensions
    {
        //-----Constants
        public const string STRUCTURED_ADDRESS_TYPE = "S";
        public const string COMBINED_ADDRESS_TYPE = "K";

        public static SwissQRCodeAddressType AsEnum(this string addressType)
        {
            if (!string.IsNullOrWhiteSpace(addressType))
            {
                // The comparison is exact and case-sensitive, so s, k or any other text, like null
                // or whitespace, gives Unknown.
                if (addressType == STRUCTURED_ADDRESS_TYPE)
                    return SwissQRCodeAddressType.Structured;
                else if (addressType == COMBINED_ADDRESS_TYPE)
                    return SwissQRCodeAddressType.Combined;
                else
                    return SwissQRCodeAddressType.Unknown;
            }
            else
                return SwissQRCodeAddressType.Unknown;
        }

        public static string AsString(this SwissQRCodeAddressType addressType)
        {
            // Unknown and any value outside the enum give an empty string, so only S and K survive
            // a round trip.
            if (addressType == SwissQRCodeAddressType.Combined)
                return COMBINED_ADDRESS_TYPE;
            else if (addressType == SwissQRCodeAddressType.Structured)
                return STRUCTURED_ADDRESS_TYPE;
            else
                return string.Empty;
        }
    }
}
