/*
 * Holds download options as plain values: a type value, start and end dates kept as text, and a
 * UseStartEndDate flag.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking
{
    public class DownloadParameter
    {
        public bool UseStartEndDate { get; set; }

        public string TypeValue { get; set; }

        public string StartDate { get; set; }

        public string EndDate { get; set; }
    }
}
