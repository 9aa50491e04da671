namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// The kinds of e-bill an EbppPayment row holds (its DocType column): PayNet bills and credit
    /// notes, and PostFinance e-bills, in Swiss francs or as SEPA bills in euro.
    /// </summary>
    public class EbppPaymentGw
    {
        public enum DocType
        {
            PayNetInvoice = 1,
            PayNetCredit = 2,
            EBillInvoice = 3,
            EBillSepa = 4
        }
    }
}
