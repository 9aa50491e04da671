using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Tax details for a payment: both tax parties, totals, due date and one detail record.
    /// </summary>
    [Serializable]
    public class Tax
    {
        public TaxParty Creditor { get; set; }
        public TaxParty Debitor { get; set; }
        /// <summary>
        /// Provides further details of the date, and/or tax, administration zone as per local administration.
        /// </summary>
        public string AdminZone { get; set; }
        /// <summary>
        /// Unique reference, as assigned by the tax party initiating the payment order.
        /// </summary>
        public string ReferenceNumber { get; set; }
        /// <summary>
        /// Method used to indicate the total amounts for the underlying taxable base amount and the individual tax records.
        /// </summary>
        public string Method { get; set; }
        /// <summary>
        /// Sum of the total taxable base amounts of the underlying amount details tax records.
        /// </summary>
        public decimal? TotalTaxableBaseAmount { get; set; }
        /// <summary>
        /// If different currencies are not allowed, this currency is compared with the currency element 
        /// in Active or Historic Currency and Amount for controlling business rules.
        /// </summary>
        public string TotalTaxableBaseCurrency { get; set; }
        /// <summary>
        /// Total amount to which the Cd controls. When convenient to do so, this is the correct element 
        /// that relates to the Control Sum element in a structured remittance advice.
        /// </summary>
        public decimal? TotalTaxAmount { get; set; }
        /// <summary>
        /// If different currencies are not allowed, this currency is compared with the currency element
        /// in Active or Historic Currency and Amount for controlling business rules.
        /// </summary>
        public string TotalTaxCurrency { get; set; }
        /// <summary>
        /// Nullable, so an unset due date stays null.
        /// </summary>
        public DateTime? DueOn { get; set; }
        /// <summary>
        /// Indicates the position of the tax record in a sequence of tax records.
        /// </summary>
        public int? SequenceNumber { get; set; }
        public TaxRecord Details { get; set; }

        /// <summary>
        /// Deep copy. Both parties and Details are cloned only when present.
        /// </summary>
        public Tax Clone()
        {
            var t = new Tax();
            if (Creditor != null)
                t.Creditor = Creditor.Clone();
            if(Debitor != null)
                t.Debitor = Debitor.Clone();
            t.AdminZone = AdminZone;
            t.ReferenceNumber = ReferenceNumber;
            t.Method = Method;
            t.TotalTaxableBaseAmount = TotalTaxableBaseAmount;
            t.TotalTaxableBaseCurrency = TotalTaxableBaseCurrency;
            t.TotalTaxAmount = TotalTaxAmount;
            t.TotalTaxCurrency = TotalTaxCurrency;
            t.DueOn = DueOn;
            t.SequenceNumber = SequenceNumber;
            if (Details != null)
                t.Details = Details.Clone();
            return t;
        }
    }
}
