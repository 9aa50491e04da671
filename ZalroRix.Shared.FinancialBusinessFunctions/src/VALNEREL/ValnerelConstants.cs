namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    /// <summary>
    /// Names of the bank contract types, compared by exact, case-sensitive string match.
    /// </summary>
    public static class ValnerelConstants
    {
        public const string Intersys = "INTERSYS";
        public const string ELinkDatalink = "E-LINK DATALINK";
        public const string ELinkOnba = "E-LINK ONBA";
        public const string EFinance = "EFINANCE";
        public const string MIROTROBanking = "SELLAZA.E-BANKING";
        public const string SBSV5 = "SBS V5";
        public const string SBSV6 = "SBS V6";
        public const string OFX = "OFX";
        public const string Finnova = "FINNOVA";
        public const string EvvizaNet = "BCVNET";
        public const string Sobaco = "SOBACO";
        public const string DirectNet = "DIRECTNET";
        public const string Alvier = "ALVIER";
        public const string Avaloq = "AVALOQ";
        /// <summary>
        /// Same value as EvvizaNet, so tests against either name match the same contract type.
        /// </summary>
        public const string BCVNET = "BCVNET";
        public const string QuickLink = "QUICKLINK";
        public const string TORLEVEXConnect = "TORLEVEX_CONNECT";

        /// <summary>
        /// Returns true only for OFX, DIRECTNET, AVALOQ, BCVNET, QUICKLINK and TORLEVEX_CONNECT; null or
        /// any other value returns false.
        /// </summary>
        public static bool IsNewContractType(string contractType)
        {
            if (contractType == OFX || contractType == DirectNet ||
                contractType == Avaloq || contractType == BCVNET ||
                contractType == QuickLink || contractType == TORLEVEXConnect)
            {
                return true;
            }
            return false;
        }
    }
}
