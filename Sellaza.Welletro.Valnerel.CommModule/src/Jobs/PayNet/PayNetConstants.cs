/*
 * Fixed strings for the PayNet job: vendor application name, default software version, account
 * suffix, text encoding and data file name.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.PayNet
{
    public static class PayNetConstants
    {
        public const string VENDOR_APPLICATION = "VALNEREL";

        public const string SW_VERSION_DEFAULT_VALUE = "2.1.50.0";

        public const string ACCOUNT_SUFIX = "_PM";

        public const string ENCODING = "ISO-8859-1";

        public const string FILE_NAME = "SwoxShipList.PayNet.dat";
    }
}
