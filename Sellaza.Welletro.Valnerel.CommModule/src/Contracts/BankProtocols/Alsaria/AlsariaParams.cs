namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Alsaria
{
    /// <summary>
    /// Connection settings for the Alsaria protocol, based on SellazaParams.
    /// </summary>
    public class AlsariaParams : SellazaParams
    {
        public int BankId { get; set; }
        public string BaseUrl { get; set; }
        public string Url { get; set; }
        public string BankName { get; set; }
    }
}
