/*
 * Holds payment counts by category. ToString prints DtaPaymentsCount, DtaErrorPaymentsCount,
 * DtaInvalidPaymentsCount and DtaSignMTanPaymentsCount in that order, each in quotes.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking
{
    public class DtaStatus
    {
        public int DtaPaymentsCount { get; set; }

        public int DtaValidPaymentsCount { get; set; }

        public int DtaSignMTanPaymentsCount { get; set; }

        public int DtaErrorPaymentsCount { get; set; }

        public int DtaInvalidPaymentsCount { get; set; }

        public override string ToString()
        {
            return string.Format("DtaPaymentsCount = \"{0}\" DtaErrorPaymentsCount = \"{1}\" DtaInvalidPaymentsCount = \"{2}\" DtaSignMTanPaymentsCount = \"{3}\"", DtaPaymentsCount, DtaErrorPaymentsCount, DtaInvalidPaymentsCount, DtaSignMTanPaymentsCount);
        }
    }
}
