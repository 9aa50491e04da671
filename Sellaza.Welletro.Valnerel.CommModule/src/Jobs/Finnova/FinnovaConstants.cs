namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova
{
    /// <summary>
    /// Has the same name as the MiroTroBanking class but lives in another namespace and uses
    /// ISO-8859-15, so check which one a using directive brings in.
    /// </summary>
    public static class SellazaConstants
    {
        #region General

        public const string VENDOR_APPLICATION = "SNOW 0.0.1Beta";
        public const string SECTION = "Melbetra";
        /// <summary>
        /// ISO-8859-15 differs from ISO-8859-1 in a few characters, such as the euro sign.
        /// </summary>
        public const string ENCODING = "ISO-8859-15";

        public const string EXECUTION_DATE = "Ausführungsdatum:";
        public const string FILE_TYPE_DTA = "AUTO.PTK.SELLAZA";

        #endregion
    }

    public static class FConstants
    {
        /// <summary>
        /// Key used to mark the first MT940 download.
        /// </summary>
        public const string FIRST940_DLD = "first940dld";
        
    }
    
    
}
