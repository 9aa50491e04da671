namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking
{
    /// <summary>
    /// E-banking server types as SellazaEbankingParams.ServerType holds them (also settable in
    /// isclnt.config.txt): 3 serves under root/, 4 under the client path, as the upload and
    /// download URLs are built.
    /// </summary>
    public enum ServerType
    {
        EbankingDefaultV3 = 3,
        EbankingSoftCertificateV3 = 4
    }

    public static class ServerTypeDTO
    {
        public const int BC = (int)ServerType.EbankingDefaultV3;
        public const int BC2 = (int)ServerType.EbankingSoftCertificateV3;
    }
}
