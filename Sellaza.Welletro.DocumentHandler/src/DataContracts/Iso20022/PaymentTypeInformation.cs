using System;
using Sellaza.Welletro.Common.Constants;
using Enums = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class PaymentTypeInformation
    {
        /// <summary>
        /// The execution priority of whole payment information group
        /// </summary>
        public Enums.InstructionPriorityCode? InstructionPriority { get; set; }

        /// <summary>
        /// The clearing method for this payment group
        /// </summary>
        public Enums.ClearingChannelCode? ClearingChannel { get; set; }

        /// <summary>
        /// The service level used for the whole payment information group
        /// </summary>
        public CodeProprietary<Enums.ServiceLevelCode> ServiceLevel { get; set; }

        /// <summary>
        /// The local instrument used for the whole payment information group
        /// </summary>
        public CodeProprietary<Enums.LocalInstrumentCode> LocalInstrument { get; set; }

        /// <summary>
        /// The sequence type for direct debit payments. If MandateType = RCUR then SequnceType is set to RCUR for all payment group transactions
        /// </summary>
        public Enums.SequenceTypeCode? SequenceType { get; set; }

        /// <summary>
        /// The sub-system specification for the whole payment information group
        /// </summary>
        public Enums.CategoryPurposeCode? CategoryPurpose { get; set; }

        /// <summary>
        /// Enum values are copied directly. The two CodeProprietary members are cloned, so changing
        /// the clone leaves the source unchanged.
        /// </summary>
        public PaymentTypeInformation Clone()
        {
            PaymentTypeInformation clone = new PaymentTypeInformation();
            clone.InstructionPriority = InstructionPriority;
            clone.ClearingChannel = ClearingChannel;
            // A null ServiceLevel or LocalInstrument stays null in the clone.
            if (ServiceLevel != null)
            {
                clone.ServiceLevel = ServiceLevel.Clone();
            }

            if (LocalInstrument != null)
            {
                clone.LocalInstrument = LocalInstrument.Clone();
            }

            clone.SequenceType = SequenceType;
            clone.CategoryPurpose = CategoryPurpose;

            return clone;
        }
    }
}
