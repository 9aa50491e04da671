/*
 * Holds the detailed description of one transaction: references, amounts and their breakdown,
 * availability, bank transaction codes, charges, interest, related parties and agents, dates,
 * prices, quantities, tax, return and corporate action data, and an attachment. Clone makes a new
 * instance and hands it to CopyTo, which does the actual copying, so the two share one member
 * list. CopyTo clones each nested object and each list element through its own Clone and assigns
 * strings, amounts and Purpose directly.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    #region TransactionDetails

    [Serializable]
    public class TransactionDetails
    {
        
        public TransactionReferences References { get; set; }

       
        public string ReferenceParent { get; set; }

       
        public decimal? Amount { get; set; }

        
        public string Currency { get; set; }


        /// <summary>
        /// Full amount details, including Fee and Tax
        /// </summary>
        public AmountDetails AmountDet { get; set; }

        
        public List<Availability> Availabilities { get; set; }

        
        public BankTransactionCode TrxCode { get; set; }

        
        public BankTransactionCode TrxCodeParent { get; set; }

        
        public List<ChargesInformation> Charges { get; set; }

        
        public List<TransactionInterest> Interests { get; set; }

        /// <summary>
        /// May be different from the main message account (if tha main message is "Account Statement", then it should be null)
        /// </summary>
        
        public TransactionParties RelatedParties { get; set; }

        
        public RelatedAgents RelatedAgents { get; set; }

        /// <summary>
        /// Standard Purpose from code
        /// </summary>
        public PaymentPurpose Purpose { get; set; }

        /// <summary>
        /// Detailed purpose given as text
        /// </summary>
        public string PurposeText { get; set; }
        
        public List<PaymentInformation> RelatedPaymentReasons { get; set; }
        
        public PaymentInformation PaymentReason { get; set; }

        
        public RelatedDates RelDates { get; set; }

        
        public RelatedPrice RelPrice { get; set; }

        public RelatedQuantities RelQuantities { get; set; }

        
        public FinacialInstrumentId FinInstrId { get; set; }

        
        public Tax Tax { get; set; }

        
        public ReturnInformation ReturnInfo { get; set; }

        
        public CorporateAction CorpAction { get; set; }

        
        public Account SafeKeepingAcc { get; set; }

        
        public string AdditionalInfo { get; set; }

        /// <summary>
        /// Payment Transaction attachments
        /// Usually it contains a "Voucher"
        /// </summary>
        public Attachment Attachement {get;set;}

        /// <summary>
        /// Relies on CopyTo to write every member into the empty new instance. A member added to
        /// the class but not to CopyTo is left unset in clones.
        /// </summary>
        public TransactionDetails Clone()
        {
            var result = new TransactionDetails();
            CopyTo(result);
            return result;
        }

        /// <summary>
        /// Overwrites the target in place. ReferenceParent, Amount, Currency, Purpose, PurposeText
        /// and AdditionalInfo are assigned even when null. Each nested object or list is replaced
        /// only when the source has one: a target that already holds a Tax keeps it when this
        /// instance's Tax is null.
        /// </summary>
        public void CopyTo(TransactionDetails tgt)
        {
            tgt.ReferenceParent = ReferenceParent;
            if (References != null)
                tgt.References = References.Clone();
            tgt.Amount = Amount;
            tgt.Currency = Currency;
            if (AmountDet != null)
                tgt.AmountDet = AmountDet.Clone();
            // Lists are rebuilt as new List instances holding clones, so adding to or removing
            // from the target's list leaves the source's list unchanged. An empty source list
            // gives an empty target list, not null.
            if (Availabilities != null)
            {
                tgt.Availabilities = new List<Availability>();
                Availabilities.ForEach(x => tgt.Availabilities.Add(x.Clone()));
            }
            if (TrxCode != null)
                tgt.TrxCode = TrxCode.Clone();
            if (TrxCodeParent != null)
                tgt.TrxCodeParent = TrxCodeParent.Clone();
            if (Charges != null)
            {
                tgt.Charges = new List<ChargesInformation>();
                Charges.ForEach(x => tgt.Charges.Add(x.Clone()));
            }
            if (Interests != null)
            {
                tgt.Interests = new List<TransactionInterest>();
                Interests.ForEach(x => tgt.Interests.Add(x.Clone()));
            }
            if (RelatedParties != null)
                tgt.RelatedParties = RelatedParties.Clone();
            if (RelatedAgents != null)
                tgt.RelatedAgents = RelatedAgents.Clone();
            // Purpose is assigned without a Clone call, so the target holds the same value or
            // object as the source.
            tgt.Purpose = Purpose;
            tgt.PurposeText = PurposeText;
            if (RelatedPaymentReasons != null)
            {
                tgt.RelatedPaymentReasons = new List<PaymentInformation>();
                RelatedPaymentReasons.ForEach(x => tgt.RelatedPaymentReasons.Add(x.Clone()));
            }
            if (PaymentReason != null)
                tgt.PaymentReason = PaymentReason.Clone();
            if (RelDates != null)
                tgt.RelDates = RelDates.Clone();
            if (RelPrice != null)
                tgt.RelPrice = RelPrice.Clone();
            if (RelQuantities != null)
                tgt.RelQuantities = RelQuantities.Clone();
            if (FinInstrId != null)
                tgt.FinInstrId = FinInstrId.Clone();
            if (Tax != null)
                tgt.Tax = Tax.Clone();
            if (ReturnInfo != null)
                tgt.ReturnInfo = ReturnInfo.Clone();
            if (CorpAction != null)
                tgt.CorpAction = CorpAction.Clone();
            if (SafeKeepingAcc != null)
                tgt.SafeKeepingAcc = SafeKeepingAcc.Clone();
            tgt.AdditionalInfo = AdditionalInfo;
            if (Attachement != null)
                tgt.Attachement = Attachement.Clone();
        }

    }
    #endregion

}
