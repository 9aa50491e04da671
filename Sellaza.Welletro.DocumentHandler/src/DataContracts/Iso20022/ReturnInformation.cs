using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Why and by whom an original payment was returned.
    /// </summary>
    [Serializable]
    public class ReturnInformation
    {
        /// <summary>
        /// Original bank transaction code that was returned.
        /// </summary>
        public BankTransactionCode OriginalTxCode { get; set; }
        /// <summary>
        /// Party that returned the original payment instruction.
        /// </summary>
        public Party ReturnOriginator { get; set; }
        /// <summary>
        /// Specifies the reason for return coded format.
        /// </summary>
        public Enums.StatusReasonCode? ReturnReason { get; set; }
        /// <summary>
        /// Textual explanation on the reason for return
        /// </summary>
        public string ReasonText { get; set; }
        /// <summary>
        /// Further details about the reason of the return.
        /// </summary>
        public List<string> AdditionalInfo { get; set; }

        public ReturnInformation Clone()
        {
            var t = new ReturnInformation();
            if(OriginalTxCode != null)
                t.OriginalTxCode = OriginalTxCode.Clone();
            if(ReturnOriginator != null)
                t.ReturnOriginator = ReturnOriginator.Clone();

            // The reason code is nullable; null means no coded reason was given.
            t.ReturnReason = ReturnReason;
            t.ReasonText = ReasonText;

            // A new list of the same strings, so adding lines to the clone leaves the source
            // unchanged.
            if (AdditionalInfo != null)
                t.AdditionalInfo = new List<string>(AdditionalInfo);

            return t;
        }
    }
}
