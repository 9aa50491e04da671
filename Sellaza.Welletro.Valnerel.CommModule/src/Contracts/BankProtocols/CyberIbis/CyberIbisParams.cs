/*
 * Carries one bank's CyberIbis settings on top of SellazaParams: bank id, full and short name, URL
 * and a CyberIbis id.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.CyberIbis
{
    public class CyberIbisParams : SellazaParams
    {
        public int BankId { get; set; }

        public string BankName { get; set; }

        public string ShortName { get; set; }

        public string Url { get; set; }

        public int CyberIbisId { get; set; }
    }
}
