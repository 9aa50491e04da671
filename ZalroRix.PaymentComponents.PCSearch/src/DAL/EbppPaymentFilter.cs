/*
 * Searches the current mandator's EBPP payments for a regular expression and queues one search
 * result per payment with at least one matching field. All of the mandator's payments are loaded
 * in one query, and each field is then tested on its own. The stored XmlData bytes are decoded as
 * UTF-8 and matched as one text. Rows whose Text1 is non-empty get the due date, amount, payment
 * type, image and translated columns before they are enqueued, and the token is checked before
 * each row.
 */
using System.Collections.Concurrent;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCSearch.DAL
{
    /// <summary>
    /// Implements IFilter directly and restricts by MandatorId, and its Translate is declared after
    /// LoadAllWithFilter.
    /// </summary>
    internal class EbppPaymentFilter : IFilter
    {
        #region IFilter Members

        public string Name
        {
            get { return Strings.EbppPayment; }
        }

        public int SearchOrder
        {
            get { return 196; }
        }

        public string TableName
        {
            get { return nameof(EbppPayment); }
        }

        public Image GetImage(SearchResult result)
        {
            return result.GetPaymentTypeImage();
        }

        public void LoadAllWithFilter(CancellationToken token, string searchText, Regex filterPattern, ConcurrentQueue<SearchResult> results)
        {
            // A null pattern or empty search text ends the search before any query runs, and
            // searchText serves only as this guard.
            if (filterPattern == null || string.IsNullOrEmpty(searchText)) return;

            var contacts = new EbppPaymentCollection(KindOfDB.UserData);
            contacts.Query.Where(contacts.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (contacts.LoadAll())
            {
                foreach (var contact in contacts)
                {
                    // Checked before each payment after the collection has loaded, and results
                    // already enqueued remain in the queue.
                    if (token.IsCancellationRequested)
                    {
                        // important to avoid additional queries without acceptance that everything is still needed
                        return;
                    }

                    var result = new SearchResult(TableName, contact.PaymentId.Value);

                    if (contact.UniqueKey.Matches(filterPattern))
                    {
                        result.AddText(contact.UniqueKey, nameof(contact.UniqueKey));
                    }

                    // The amount is tested on its stored value but added in AsCurrencyValue form.
                    if (contact.Amount.Matches(filterPattern))
                    {
                        result.AddText(contact.Amount.AsCurrencyValue(), nameof(contact.Amount));
                    }

                    // DocType and BankBc are turned into text with ToString before matching, so
                    // the pattern sees their string form.
                    if (contact.DocType.ToString().Matches(filterPattern))
                    {
                        result.AddText(contact.DocType.ToString(), nameof(contact.DocType));
                    }

                    if (contact.BankBc.ToString().Matches(filterPattern))
                    {
                        result.AddText(contact.BankBc.ToString(), nameof(contact.DocType));
                    }

                    if (contact.BankBic.Matches(filterPattern))
                    {
                        result.AddText(contact.BankBic, nameof(contact.BankBic));
                    }

                    if (contact.CodeLine.Matches(filterPattern))
                    {
                        result.AddText(contact.CodeLine, nameof(contact.CodeLine));
                    }

                    if (contact.InDate.Matches(filterPattern))
                    {
                        result.AddText(contact.InDate.ToString(), nameof(contact.InDate));
                    }

                    if (contact.InvoiceType.Matches(filterPattern))
                    {
                        result.AddText(contact.InvoiceType, "IvoiceType");
                    }

                    // Null or zero-length XmlData is skipped without decoding. Otherwise the bytes
                    // are read as UTF-8, and on a match the whole decoded text is added, not just
                    // the part that matched.
                    if (contact.XmlData != null && contact.XmlData.Length > 0)
                    {
                        string xmlData = Encoding.UTF8.GetString(contact.XmlData);
                        if (xmlData.Matches(filterPattern))
                        {
                            result.AddText(xmlData, nameof(contact.XmlData));
                        }
                    }

                    if (contact.DetailLink1.Matches(filterPattern))
                    {
                        result.AddText(contact.DetailLink1, nameof(contact.DetailLink1));
                    }

                    if (contact.DetailLink2.Matches(filterPattern))
                    {
                        result.AddText(contact.DetailLink2, nameof(contact.DetailLink2));
                    }

                    if (contact.BankAccount.Matches(filterPattern))
                    {
                        result.AddText(contact.BankAccount, nameof(contact.BankAccount));
                    }

                    // Addresses are tested as objects and shown as display text joined with ", ",
                    // so each getter is called once to test and once to format.
                    if (contact.GetBeneficiaryAddress().Matches(filterPattern))
                    {
                        result.AddText(contact.GetBeneficiaryAddress().ToDisplayText(", "), "BeneficiaryAddress");
                    }

                    if (contact.GetBankAddress().Matches(filterPattern))
                    {
                        result.AddText(contact.GetBankAddress().ToDisplayText(", "), "BankAddress");
                    }

                    if (contact.BenAccount.Matches(filterPattern))
                    {
                        result.AddText(contact.BenAccount, nameof(contact.BenAccount));
                    }

                    // Only payments with a non-empty Text1 are completed and queued. Unlike
                    // account movements, no credit or debit subtype is set here.
                    if (!string.IsNullOrEmpty(result.Text1))
                    {
                        result.Date = contact.DueDate;
                        result.Amount = contact.Amount;
                        result.ObjectName = Name;
                        result.ObjectType = contact.PaymentType.Value;
                        result.Image = GetImage(result);
                        Translate(result);
                        results.Enqueue(result);
                    }
                }
            }
        }

        /// <summary>
        /// Same behaviour as FilterBase.Translate, declared here because this class does not
        /// inherit from FilterBase.
        /// </summary>
        public void Translate(SearchResult result)
        {
            result.TranslateColumns();
        }

        #endregion // IFilter Members
    }
}
