/*
 * One statement page, as a Document with a recipient, page number and last-page flag. Clone adds
 * these to the inherited two-argument copy.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class StatementDocument : Document
    {
        public MessageRecipient Recipient { get; set; }
        public int PageNumber { get; set; }
        public bool IsLastPage { get; set; }
        public StatementDocument Clone()
        {
            var t = new StatementDocument();
            Clone(this, t);
            // MessageRecipient.Clone also copies the address and the contact strings.
            if (Recipient != null)
                t.Recipient = Recipient.Clone();
            t.PageNumber = PageNumber;
            t.IsLastPage = IsLastPage;
            t.AdditionalInfo = AdditionalInfo;
            return t;
        }
    }
}
