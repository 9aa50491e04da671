/*
 * Holds counts of DTA payments by state: total, valid, mTAN signing, error and invalid.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class DtaStatus
    {
        public int DtaPaymentsCount { get; set; }
        public int DtaValidPaymentsCount { get; set; }

        public int DtaSignMTanPaymentsCount { get; set; }
        public int DtaErrorPaymentsCount { get; set; }

        public int DtaInvalidPaymentsCount { get; set; }

        /// <summary>
        /// Prints four of the five counts, each as Name = "value". DtaValidPaymentsCount is not
        /// part of the output.
        /// </summary>
        public override string ToString()
        {
            return $"DtaPaymentsCount = \"{DtaPaymentsCount}\" " +
                   $"DtaErrorPaymentsCount = \"{DtaErrorPaymentsCount}\" " +
                   $"DtaInvalidPaymentsCount = \"{DtaInvalidPaymentsCount}\" " +
                   $"DtaSignMTanPaymentsCount = \"{DtaSignMTanPaymentsCount}\"";
        }
    }

}
