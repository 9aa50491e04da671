/*
 * Exposes labels from Strings as instance properties so they can travel with LLQrInvoiceDataModel
 * through its Texts property. Each getter reads the matching Strings member when accessed and
 * stores nothing itself.
 */
namespace ZalroRix.PaymentComponents.PCQrInvoice.Classes
{
    public class LLStaticTexts
    {
        // static texts
        public string StaticInvAdditionalInfo { get { return Strings.InvAdditionalInfo; } }
        public string StaticInvAmount { get { return Strings.InvAmount; } }
        public string StaticInvCurrency { get { return Strings.InvCurrency; } }
        public string StaticInvTitle { get { return Strings.InvTitle; } }

        public string StaticInvPayableBy { get { return Strings.InvPayableBy; } }
        public string StaticInvPayableTo { get { return Strings.InvPayableTo; } }

        public string StaticInvQrIban { get { return Strings.InvQrIban; } }
        public string StaticInvRefNum { get { return Strings.InvRefNum; } }

        /// <summary>
        /// Like the others, this holds no value of its own and returns whatever Strings gives at
        /// that moment.
        /// </summary>
        public string StaticInvReceipt { get { return Strings.InvReceipt; } }
        public string StaticInvAcceptPoint { get { return Strings.InvAcceptPoint; } }
    }
}
