/*
 * Describes one payment reported with an error, with every field kept as text. ToString turns it
 * into a log line that shows only the fields that have values.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking
{
    using System.Text;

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

        public override string ToString()
        {
            // Non-empty fields are appended in alphabetical order, not declaration order, each as
            // Name = "value" followed by a space, except the last field, so the text ends in a
            // space whenever PaymPaymentTypeCd is empty. Example: only PaymAccountNo "123" and
            // PaymAmount "10.00" give PaymAccountNo = "123" PaymAmount = "10.00" plus a trailing
            // space. With no fields set, the result is an empty string.
            var res = new StringBuilder();

            if (!string.IsNullOrEmpty(PaymAccountNo))
            {
                res.AppendFormat("PaymAccountNo = \"{0}\" ", PaymAccountNo);
            }

            if (!string.IsNullOrEmpty(PaymAmount))
            {
                res.AppendFormat("PaymAmount = \"{0}\" ", PaymAmount);
            }

            if (!string.IsNullOrEmpty(PaymBeneficiary1))
            {
                res.AppendFormat("PaymBeneficiary1 = \"{0}\" ", PaymBeneficiary1);
            }

            if (!string.IsNullOrEmpty(PaymCurrMnemonic))
            {
                res.AppendFormat("PaymCurrMnemonic = \"{0}\" ", PaymCurrMnemonic);
            }

            if (!string.IsNullOrEmpty(PaymErrorKeyCd))
            {
                res.AppendFormat("PaymErrorKeyCd = \"{0}\" ", PaymErrorKeyCd);
            }

            if (!string.IsNullOrEmpty(PaymExecuteAt))
            {
                res.AppendFormat("PaymExecuteAt = \"{0}\" ", PaymExecuteAt);
            }

            if (!string.IsNullOrEmpty(PaymExtlRefNr))
            {
                res.AppendFormat("PaymExtlRefNr = \"{0}\" ", PaymExtlRefNr);
            }

            if (!string.IsNullOrEmpty(PaymPaymentTypeCd))
            {
                res.AppendFormat("PaymPaymentTypeCd = \"{0}\"", PaymPaymentTypeCd);
            }

            return res.ToString();
        }
    }
}
