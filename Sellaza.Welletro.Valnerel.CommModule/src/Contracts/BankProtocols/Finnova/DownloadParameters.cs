/*
 * Holds the Finnova download settings: a contract number and an initial day count for 940 loads.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class DownloadParameters
    {
        public int Initial940LoadDays { get; set; }
        public string ContractNumber { get; set; }
    }
}
