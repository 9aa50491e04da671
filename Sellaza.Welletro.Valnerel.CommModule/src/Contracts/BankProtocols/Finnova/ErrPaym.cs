/*
 * Describes one Finnova payment, with an error key and external reference, as text fields only.
 * ToString renders it as a single log fragment made of the fields that have values.
 */
using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class ErrPaym
    {
        public string PaymPaymentTypeCd { get; set; }
        public string PaymCurrMnemonic { get; set; }
        public string PaymBeneficiary1 { get; set; }
        public string PaymAmount { get; set; }
        public string PaymExecuteAt { get; set; }
        public string PaymAccountNo { get; set; }
        public string PaymErrorKeyCd { get; set; }
        public string PaymExtlRefNr { get; set; }

        /// <summary>
        /// Fields that are null or empty are skipped. Output follows the alphabetical field order,
        /// not the declaration order. Every entry except PaymPaymentTypeCd ends in a space. Values
        /// are inserted without escaping, so quotes inside a value appear raw. For example, only
        /// PaymAmount "100.00" and PaymCurrMnemonic "CHF" give PaymAmount = "100.00"
        /// PaymCurrMnemonic = "CHF", with a trailing space. When every field is empty, the result
        /// is an empty string.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();

            if (!string.IsNullOrEmpty(PaymAccountNo))
            {
                sb.AppendFormat("PaymAccountNo = \"{0}\" ", PaymAccountNo);
            }

            if (!string.IsNullOrEmpty(PaymAmount))
            {
                sb.AppendFormat("PaymAmount = \"{0}\" ", PaymAmount);
            }

            if (!string.IsNullOrEmpty(PaymBeneficiary1))
            {
                sb.AppendFormat("PaymBeneficiary1 = \"{0}\" ", PaymBeneficiary1);
            }

            if (!string.IsNullOrEmpty(PaymCurrMnemonic))
            {
                sb.AppendFormat("PaymCurrMnemonic = \"{0}\" ", PaymCurrMnemonic);
            }

            if (!string.IsNullOrEmpty(PaymErrorKeyCd))
            {
                sb.AppendFormat("PaymErrorKeyCd = \"{0}\" ", PaymErrorKeyCd);
            }

            if (!string.IsNullOrEmpty(PaymExecuteAt))
            {
                sb.AppendFormat("PaymExecuteAt = \"{0}\" ", PaymExecuteAt);
            }

            if (!string.IsNullOrEmpty(PaymExtlRefNr))
            {
                sb.AppendFormat("PaymExtlRefNr = \"{0}\" ", PaymExtlRefNr);
            }

            if (!string.IsNullOrEmpty(PaymPaymentTypeCd))
            {
                sb.AppendFormat("PaymPaymentTypeCd = \"{0}\"", PaymPaymentTypeCd);
            }

            return sb.ToString();
        }
    }
}
