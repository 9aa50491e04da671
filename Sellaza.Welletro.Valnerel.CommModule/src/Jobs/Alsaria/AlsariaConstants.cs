namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Alsaria
{
    /// <summary>
    /// Holds the host names, paths and file type used for the ALSARIA exchange; the same host serves
    /// both the base and smartcard address for 8307.
    /// </summary>
    public static class AlsariaConstants
    {
        public const string VENDOR_APPLICATION = "PayMaker";

        public const string SW_VERSION_DEFAULT_VALUE = "2.1.50.0";

        /// <summary>
        /// Name of the text encoding applied to exchanged content; changing it alters how non-ASCII
        /// characters are written and read.
        /// </summary>
        public const string ENCODING = "ISO-8859-1";

        public const string DEFAULT_APPLICATION_VERSION = "VALNEREL (Ver: 4,0,0,0)";

        public const string BaseUrl_8307 = "sellaza.alsaria.ch";
        public const string Smartcard_Url_8307 = "sellaza.alsaria.ch";
        public const string Url_8307 = "/auto_fct.eval";
        public const string BankName_8307 = "ALSARIA";

        public const string BaseUrl_6808 = "sellaza.sparhafen.ch";
        public const string Url_6808 = "/auto_fct.eval";
        public const string BankName_6808 = "ALSARIA";

        public const string FILE_TYPE_DTA = "AUTO.PTK.SELLAZA";
    }
}
