/*
 * Holds one booked, pending or informational account movement with its amounts, dates, codes,
 * charges, interests and errors, and builds independent copies of it. Clone copies value and
 * string members by assignment and rebuilds each nested object and list through the members' own
 * Clone methods, so editing a copy leaves the source unchanged. Null nested members and null lists
 * stay null in the copy.
 */
using System;
using System.Collections.Generic;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class Movement
    {
        /// <summary>
        /// A new Movement has State Booked, because Booked is the first member and so the enum's
        /// default value.
        /// </summary>
        public enum MovementState
        {
            Booked,
            Information,
            Pending
        }
        public string Reference { get; set; }
        public decimal Amount { get; set; }
        public string Currency { get; set; }
        public bool? IsReversal { get; set; }
        public MovementState State { get; set; }
        public DateTime? BookingDate { get; set; }
        public DateTime? ValueDate { get; set; }
        public string ServicerReference { get; set; }
        public List<Availability> Availabilities { get; set; }
        public BankTransactionCode TrxCode { get; set; }
        public bool? HasNoCommission { get; set; }
        public string MsgNameIdentification { get; set; }
        public string MsgId { get; set; }
        public AmountDetails AmountDetails { get; set; }
        public List<ChargesInformation> Charges { get; set; }
        public List<TransactionInterest> Interests { get; set; }
        public string AdditionalInfo { get; set; }
        public Attachment Attachement { get; set; }
        /// <summary>
        /// Error messages can only be generated if there exists an xml_path. The xml_path is used to
        /// tie the errors to a specific in the message.
        /// </summary>
        public List<Error> ErrorList { get; set; }
        /// <summary>
        /// Starting ErrorList as an empty list lets code add errors without a null check. Clone
        /// relies on this: when the source has no errors, the copy keeps the list its own
        /// constructor made.
        /// </summary>
        public Movement()
        {
            ErrorList = new List<Error>();
        }

        public Movement Clone()
        {
            var clone = new Movement
            {
                Reference = Reference,
                Amount = Amount,
                Currency = Currency,
                IsReversal = IsReversal,
                State = State,
                BookingDate = BookingDate,
                ValueDate = ValueDate,
                ServicerReference = ServicerReference
            };
            // Each list is rebuilt element by element, so every element must be non-null, since
            // Clone is called on it.
            if (Availabilities != null)
            {
                clone.Availabilities = new List<Availability>();
                Availabilities.ForEach(x => clone.Availabilities.Add(x.Clone()));
            }
            if (TrxCode != null)
                clone.TrxCode = TrxCode.Clone();
            clone.HasNoCommission = HasNoCommission;
            clone.MsgNameIdentification = MsgNameIdentification;
            clone.MsgId = MsgId;
            // This has the same null handling as the if blocks, written with the null-conditional
            // operator.
            clone.AmountDetails = AmountDetails?.Clone();
            if (Charges != null)
            {
                clone.Charges = new List<ChargesInformation>();
                Charges.ForEach(x => clone.Charges.Add(x.Clone()));
            }
            if (Interests != null)
            {
                clone.Interests = new List<TransactionInterest>();
                Interests.ForEach(x => clone.Interests.Add(x.Clone()));
            }
            clone.AdditionalInfo = AdditionalInfo;
            if (Attachement != null)
                clone.Attachement = Attachement.Clone();
            if (ErrorList.HasData())
            {
                clone.ErrorList = new List<Error>();
                ErrorList.ForEach(x => clone.ErrorList.Add(x.Clone()));
            }
            return clone;
        }
    }
}
