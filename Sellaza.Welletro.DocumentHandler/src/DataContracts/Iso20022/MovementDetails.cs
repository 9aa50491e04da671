using Sellaza.Welletro.DotNetExtensions;
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Batch data and transaction details for a movement. Clone copies each element separately.
    /// </summary>
    [Serializable]
    public class MovementDetails
    {
        public BatchInformation BatchInfo { get; set; }
        public List<TransactionDetails> TrxDetails { get; set; }
        /// <summary>
        /// Contains free text that pertains to this payment instruction.
        /// </summary>
        public string AdditionalInfo { get; set; }
        /// <summary>
        /// Error messages can only be generated if there exists an xml_path. The xml_path is used to
        /// tie the errors to a specific in the message.
        /// </summary>
        public List<Error> ErrorList { get; set; }
        public MovementDetails()
        {
            // Starts empty rather than null, so callers can add errors straight away.
            ErrorList = new List<Error>();
        }

        public MovementDetails Clone()
        {
            var clone = new MovementDetails();
            if (BatchInfo != null)
                clone.BatchInfo = BatchInfo.Clone();
            if (TrxDetails != null)
            {
                clone.TrxDetails = new List<TransactionDetails>();
                TrxDetails.ForEach(x => clone.TrxDetails.Add(x.Clone()));
            }
            clone.AdditionalInfo = AdditionalInfo;
            // With no errors the clone keeps its own empty list from the constructor.
            if (ErrorList.HasData())
            {
                clone.ErrorList = new List<Error>();
                ErrorList.ForEach(x => clone.ErrorList.Add(x.Clone()));
            }
            return clone;
        }
    }
}
