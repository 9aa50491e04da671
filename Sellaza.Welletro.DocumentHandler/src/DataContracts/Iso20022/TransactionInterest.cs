/*
 * Defines several copyable data holders used around transactions: interest entries, the parties
 * and references of a transaction, summary counters, per-payment status information and named
 * argument values. Every type has a Clone that builds a new instance. Most copy strings and value
 * types directly and clone nested objects and list items when present, while Argument shares its
 * Value object. TransactionsSummary also looks up per-code counters by domain, family and
 * sub-family, and merges another summary's counts and sums into its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022 {
    #region TransactionInterest

    [Serializable]
    public class TransactionInterest
    {
        
        /// <summary>
        /// Amount is a non-nullable decimal, so an interest entry without an amount reads as 0,
        /// while Rate can be null.
        /// </summary>
        public Decimal Amount { get; set; }
        
        public string Currency { get; set; }
        
        public Decimal? Rate { get; set; }

        public string RateDescription { get; set; }
        
        public EInterestTypeCode? TypeCode { get; set; }
        
        public string Type { get; set; }
        
        public DateTime? FromDate { get; set; }
        
        public DateTime? ToDate { get; set; }
        
        public string Reason { get; set; }

        /// <summary>
        /// All nine members are strings or value types, so the copy shares no mutable state with
        /// the original; a null Rate, TypeCode or date stays null.
        /// </summary>
        public TransactionInterest Clone()
        {
            return new TransactionInterest
            {
                Amount = Amount,
                Currency = Currency,
                FromDate = FromDate,
                Rate = Rate,
                RateDescription = RateDescription,
                Reason = Reason,
                ToDate = ToDate,
                Type = Type,
                TypeCode = TypeCode
            };
        }

    }

    #endregion

    #region TransactionParties

    [Serializable]
    public class TransactionParties
    {

        /// <summary>
        /// If not null this party overrides the initiating party specified in GroupHeader
        /// and issues the message on behalf of another party! In this case the InitiatigParty in GroupHeader indicates
        /// a "Forwarding Agent" or a "Technical Initiator" in Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums.PartyIdentificationRoleCode
        /// </summary>
        public Party InitiatingParty { get; set; }

        /// <summary>
        /// Debitor party in a payment transaction
        /// </summary>
        public Party Debitor { get; set; }

        /// <summary>
        /// Debitor account in a payment transaction
        /// </summary>
        public Account DebitorAccount { get; set; }
                
        public Party UltimateDebitor { get; set; }

        /// <summary>
        /// Creditor party in a payment transaction
        /// </summary>
        public Party Creditor { get; set; }

        /// <summary>
        /// Creditor account in a payment transaction
        /// </summary>
        public Account CreditorAccount { get; set; }

        /// <summary>
        /// The recipient of the cheque
        /// </summary>
        public Party UltimateCreditor { get; set; }
        
        /// <summary>
        /// Usually the recipient of the security
        /// </summary>
        public Party TradingParty { get; set; }

        /// <summary>
        /// Any other party in the context of the transaction
        /// </summary>
        public List<Party> OtherParties { get; set; }

        /// <summary>
        /// Each party and account is cloned only when set. OtherParties is rebuilt as a new list of
        /// cloned parties, so adding to either list afterwards does not affect the other, and an
        /// empty OtherParties list gives an empty list in the copy.
        /// </summary>
        public TransactionParties Clone()
        {
            var result = new TransactionParties();
            if (this.InitiatingParty != null)
                result.InitiatingParty = this.InitiatingParty.Clone();
         
            if (Debitor != null)
                result.Debitor = Debitor.Clone();
            if (DebitorAccount != null)
                result.DebitorAccount = DebitorAccount.Clone();
            if (UltimateDebitor != null)
                result.UltimateDebitor = UltimateDebitor.Clone();
            
            if (Creditor != null)
                result.Creditor = Creditor.Clone();
            if (CreditorAccount != null)
                result.CreditorAccount = CreditorAccount.Clone();
            if (UltimateCreditor != null)
                result.UltimateCreditor = UltimateCreditor.Clone();
            if (TradingParty != null)
                result.TradingParty = TradingParty.Clone();
            if (OtherParties != null)
            {
                result.OtherParties = new List<Party>();
                OtherParties.ForEach(x => result.OtherParties.Add(x.Clone()));
            }
            return result;
        }

    }

    #endregion

    #region TransactionReferences

    [Serializable]
    public class TransactionReferences
    {
      
        public string MsgId { get; set; }

        /// <summary>
        /// the Account Servicer provides a unique reference to the account owner / entry initiator
        /// </summary>
        public string ServicerReference { get; set; }

        public string PaymentInfId { get; set; }

        public string InstructionId { get; set; }

        public string EndToEndId { get; set; }

        /// <summary>
        /// Unique code given by the BankerClient to identify a transaction
        /// </summary>
        public string TransactionId { get; set; }

        /// <summary>
        /// Unique citation as agreed between the parties
        /// </summary>
        public string MandateId { get; set; }

        public string ChequeNumber { get; set; }

        /// <summary>
        /// ID provided by the customer for who is executing a regulation (for example)
        /// </summary>
        public string ClearingSystemRef { get; set; }

        /// <summary>
        /// Can have the values "Bank" or "Customer"
        /// </summary>
        public string ReferenceType { get; set; }

        /// <summary>
        /// An unstructured reference
        /// </summary>
        public string Reference { get; set; }

        /// <summary>
        /// All eleven references are strings, so a member-wise copy is enough to make the clone
        /// independent.
        /// </summary>
        public TransactionReferences Clone()
        {
            return new TransactionReferences
            {
                MsgId = MsgId,
                ServicerReference = ServicerReference,
                PaymentInfId = PaymentInfId,
                InstructionId = InstructionId,
                EndToEndId = EndToEndId,
                TransactionId = TransactionId,
                MandateId = MandateId,
                ChequeNumber = ChequeNumber,
                ClearingSystemRef = ClearingSystemRef,
                ReferenceType = ReferenceType,
                Reference = Reference
            };
        }

    }

    #endregion

    #region TransactionsSummary

    /// <summary>
    /// This class can contain summaries for an account statement, a batch of transactions or a single transaction
    /// </summary>
    [Serializable]
    public class TransactionsSummary
    {
        /// <summary>
        /// Every count and sum is nullable so that an absent figure can be told apart from a real
        /// zero. Merge relies on this to leave a figure null when neither side has it.
        /// </summary>
        public int? NumberOfEntries { get; set; }
        public Decimal? Sum { get; set; }
        public Decimal? TotalNetAmount { get; set; }
        public int? NumberOfCredits { get; set; }
        public Decimal? SumCredits { get; set; }
        public int? NumberOfDebits { get; set; }
        public Decimal? SumDebits { get; set; }
        public List<TransactionCodeCounter> TxCodeSummaries { get; set; }

        /// <summary>
        /// Returns the first counter, in list order, whose TransactionCode matches each non-blank
        /// argument; blank or null arguments act as wildcards. Counters without a TransactionCode
        /// are skipped, and null comes back when TxCodeSummaries is null or nothing matches. For
        /// example, domainCode "X" with both other codes null returns the first counter whose
        /// DomainCode is "X", whatever its family.
        /// </summary>
        public TransactionCodeCounter GetTxCodeSummary(string domainCode, string familyCode, string subFamilyCode)
        {
            if (this.TxCodeSummaries == null)
            {
                return null;
            }
            // The Where filters are only composed here. LINQ runs them lazily when FirstOrDefault
            // enumerates, stopping at the first match.
            var filtered = TxCodeSummaries.Where(it => it.TransactionCode != null);
            if (!domainCode.IsNullOrWhiteSpace())
            {
                filtered = filtered.Where(it => it.TransactionCode.DomainCode == domainCode);
            }
            if (!familyCode.IsNullOrWhiteSpace())
            {
                filtered = filtered.Where(it => it.TransactionCode.DomainFamilyCode == familyCode);
            }
            if (!subFamilyCode.IsNullOrWhiteSpace())
            {
                filtered = filtered.Where(it => it.TransactionCode.DomainSubFamilyCode == subFamilyCode);
            }
            return filtered.FirstOrDefault();

        }

        /// <summary>
        /// Counts and sums the entries that share one bank transaction code, and carries a forecast
        /// indicator string.
        /// </summary>
        [Serializable]
        public class TransactionCodeCounter
        {
            public BankTransactionCode TransactionCode { get; set; }
            public int? NumberOfEntries { get; set; }
            public Decimal? Sum { get; set; }
            public Decimal? TotalNetAmount { get; set; }
            public string ForecastIndicator { get; set; }

            /// <summary>
            /// TransactionCode is cloned when set, so the copy does not share it. The counts, sums
            /// and indicator are values or strings and are assigned directly.
            /// </summary>
            public TransactionCodeCounter Clone()
            {
                var result = new TransactionCodeCounter();
                if (TransactionCode != null)
                {
                    result.TransactionCode = TransactionCode.Clone();
                }
                result.NumberOfEntries = NumberOfEntries;
                result.Sum = Sum;
                result.TotalNetAmount = TotalNetAmount;
                result.ForecastIndicator = ForecastIndicator;
                return result;
            }
        }

        /// <summary>
        /// Copies every count and sum and rebuilds TxCodeSummaries as a new list of cloned
        /// counters. Merging into the clone later therefore does not change the original's counter
        /// list.
        /// </summary>
        public TransactionsSummary Clone()
        {
            var result = new TransactionsSummary();
            result.NumberOfEntries = NumberOfEntries;
            result.Sum = Sum;
            result.TotalNetAmount = TotalNetAmount;
            result.NumberOfCredits = NumberOfCredits;
            result.SumCredits = SumCredits;
            result.NumberOfDebits = NumberOfDebits;
            result.SumDebits = SumDebits;
            if (TxCodeSummaries != null)
            {
                result.TxCodeSummaries = new List<TransactionCodeCounter>();
                TxCodeSummaries.ForEach(x => result.TxCodeSummaries.Add(x.Clone()));
            }
            return result;
        }

        /// <summary>
        /// Adds another summary's figures into this one in place; other's figures are not changed,
        /// and a null other leaves this unchanged. For example, a Sum of 10 merged with 5 gives 15,
        /// and a null SumCredits merged with 7 gives 7.
        /// </summary>
        public void Merge(TransactionsSummary other)
        {
            if (other == null)
            {
                return;
            }
            // A null on one side counts as zero; the result is null only when both sides are null.
            // For example, 3 + null gives 3.
            this.NumberOfCredits = this.NumberOfCredits == null ? other.NumberOfCredits : this.NumberOfCredits + (other.NumberOfCredits ?? 0);
            this.NumberOfDebits = this.NumberOfDebits == null ? other.NumberOfDebits : this.NumberOfDebits + (other.NumberOfDebits ?? 0);
            this.NumberOfEntries = this.NumberOfEntries == null ? other.NumberOfEntries : this.NumberOfEntries + (other.NumberOfEntries ?? 0);
            this.Sum = this.Sum == null ? other.Sum : this.Sum + (other.Sum ?? 0);
            this.SumCredits = this.SumCredits == null ? other.SumCredits : this.SumCredits + (other.SumCredits ?? 0);
            this.SumDebits = this.SumDebits == null ? other.SumDebits : this.SumDebits + (other.SumDebits ?? 0);
            this.TotalNetAmount = this.TotalNetAmount == null ? other.TotalNetAmount : this.TotalNetAmount + (other.TotalNetAmount ?? 0);
            // The counter list is not copied. When this summary has none, it takes other's list
            // object itself, so later changes to either summary's list show in both. Otherwise
            // other's counters are appended as the same objects, and counters with equal
            // transaction codes sit side by side rather than being combined; GetTxCodeSummary then
            // returns the first of them.
            if (this.TxCodeSummaries == null)
            {
                this.TxCodeSummaries = other.TxCodeSummaries;
            }
            else
            {
                if (other.TxCodeSummaries != null)
                {
                    this.TxCodeSummaries.AddRange(other.TxCodeSummaries);
                }
            }
        }
    }

    #endregion

    #region PaymentTransactionInformation

    /// <summary>
    /// Carries the status of one transaction, identified by status, instruction and end-to-end ids,
    /// together with the status reasons and the referenced transaction report.
    /// </summary>
    [Serializable]
    public class PaymentTransactionInformation
    {
        public string StatusId { get; set; }
        public string InstructionId { get; set; }
        public string EndToEndId { get; set; }
        public int? SequenceNumber { get; set; }
        public TransactionIndividualStatusCode? TransactionStatus { get; set; }
        public List<ReturnInformation> StatusReasonInformations { get; set; }
        public TransactionReferenceReport TransactionReference { get; set; }

        /// <summary>
        /// The status code and sequence number are nullable values and copy as they are. The reason
        /// list is rebuilt with cloned items, and the reference report is cloned only when set.
        /// </summary>
        public PaymentTransactionInformation Clone()
        {

            var result = new PaymentTransactionInformation();
            result.StatusId = StatusId;
            result.InstructionId = InstructionId;
            result.EndToEndId = EndToEndId;
            result.SequenceNumber = SequenceNumber;
            result.TransactionStatus = TransactionStatus;
            if (StatusReasonInformations != null)
            {
                result.StatusReasonInformations = new List<ReturnInformation>();
                StatusReasonInformations.ForEach(x => result.StatusReasonInformations.Add(x.Clone()));
            }
            if (TransactionReference != null)
            {
                result.TransactionReference = TransactionReference.Clone();
            }
            return result;
        }
    }
    #endregion 

    #region Argument
    /// <summary>
    /// Holds a name, an arbitrary value and an optional index, stored in private fields behind
    /// plain get and set properties.
    /// </summary>
    [Serializable]
    public class Argument
    {
        private string name;
        private object value;
        private int? index;

        public Argument() { }

        /// <summary>
        /// index defaults to null, so new Argument(name, value) leaves Index unset.
        /// </summary>
        public Argument(string name, object value, int? index = null)
        {
            this.name = name;
            this.value = value;
            this.index = index;
        }

        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                this.name = value;
            }
        }

        public object Value
        {
            get
            {
                return this.value;
            }
            set
            {
                this.value = value;
            }
        }

        public int? Index
        {
            get
            {
                return this.index;
            }
            set
            {
                this.index = value;
            }
        }

        /// <summary>
        /// Copies the three members only. Value is an object reference, so the clone refers to the
        /// same Value object, and when it holds a mutable object, changes made through one argument
        /// are seen through the other.
        /// </summary>
        public Argument Clone()
        {
            return new Argument
            {
                Name = Name, Value = Value, Index = Index
            };
        }
    }
    #endregion
}
