/*
 * Fixed settings for one online-banking service: a numeric vendor string, a default software
 * version, a host, major and minor versions held as the strings 7 and 4, ISO-8859-1 encoding and a
 * file type.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EFinance
{
    public static class EFinanceConstants
    {

        // config
        public const string VENDOR_APPLICATION = "572";
        public const string SW_VERSION_DEFAULT_VALUE = "4.40830(f)";

        public const string EFINANCE_URL = "e-finance.postfinance.ch";
        public const string EFINANCE_VERSION_MAJOR = "7";
        public const string EFINANCE_VERSION_MINOR = "4";
        public const string ENCODING = "ISO-8859-1";
        public const string FILE_TYPE_EFIN = "AUTO.PTK.EFIN";
    }
}
