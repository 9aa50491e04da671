/*
 * Searches the current mandator's beneficiaries for a regular expression and queues one search
 * result per beneficiary with at least one matching field. All of the mandator's beneficiaries are
 * loaded in one query. Each field is then tested on its own, including the beneficiary and bank
 * addresses, and each hit is added with its column key. Rows whose Text1 is non-empty take
 * LastDate as their date, the payment type as ObjectType, a payment-type image and translated
 * columns, and are then enqueued.
 */
using System.Collections.Concurrent;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Threading;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCSearch.DAL
{
    /// <summary>
    /// Implements IFilter directly, without FilterBase, so it restricts by MandatorId instead of by
    /// account ids and carries its own Translate.
    /// </summary>
    internal class BeneficiaryFilter : IFilter
    {
        #region IFilter Members

        public string Name
        {
            get { return Strings.Beneficiary; }
        }

        public string TableName
        {
            get { return nameof(Beneficiary); }
        }

        public int SearchOrder
        {
            get { return 150; }
        }

        public Image GetImage(SearchResult result)
        {
            // The image comes from the result itself, and LoadAllWithFilter calls this only after
            // ObjectType has been assigned.
            return result.GetPaymentTypeImage();
        }

        public void Translate(SearchResult result)
        {
            result.TranslateColumns();
        }

        public void LoadAllWithFilter(CancellationToken token, string searchText, Regex filterPattern, ConcurrentQueue<SearchResult> results)
        {
            // A null pattern or empty search text returns before the beneficiary query runs, and
            // searchText is not used beyond this guard.
            if (filterPattern == null || string.IsNullOrEmpty(searchText)) return;

            var contacts = new BeneficiaryCollection(KindOfDB.UserData);
            contacts.Query.Where(contacts.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            if (contacts.LoadAll())
            {
                foreach (var contact in contacts)
                {
                    // Checked before each beneficiary once the collection has loaded, and results
                    // already enqueued stay in the queue.
                    if (token.IsCancellationRequested)
                    {
                        // important to avoid additional queries without acceptance that everything is still needed
                        return;
                    }

                    // Every loaded beneficiary is expected to have a BeneficiaryID, since the
                    // result is keyed by it together with the table name.
                    var result = new SearchResult(TableName, contact.BeneficiaryID.Value);

                    if (contact.Bookingtext.Matches(filterPattern))
                    {
                        result.AddText(contact.Bookingtext, nameof(contact.Bookingtext));
                    }

                    if (contact.ComReference.Matches(filterPattern))
                    {
                        result.AddText(contact.ComReference, nameof(contact.ComReference));
                    }

                    if (contact.Currency.Matches(filterPattern))
                    {
                        result.AddText(contact.Currency, nameof(contact.Currency));
                    }

                    if (contact.Country.Matches(filterPattern))
                    {
                        result.AddText(contact.Country, nameof(contact.Country));
                    }

                    if (contact.BankAccount.Matches(filterPattern))
                    {
                        result.AddText(contact.BankAccount, nameof(contact.BankAccount));
                    }

                    // Addresses are tested as address objects but added as display text joined
                    // with ", ". Each address getter is called twice, once to test and once to
                    // format.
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

                    if (contact.BankBIC.Matches(filterPattern))
                    {
                        result.AddText(contact.BankBIC, nameof(contact.BankBIC));
                    }

                    if (contact.BankBC.Matches(filterPattern))
                    {
                        result.AddText(contact.BankBC.Value, nameof(contact.BankBC));
                    }

                    // Only beneficiaries with at least one added field, signalled by a non-empty
                    // Text1, are completed and queued, and PaymentType.Value is read from each of
                    // them.
                    if (!string.IsNullOrEmpty(result.Text1))
                    {
                        result.Date = contact.LastDate;
                        result.ObjectName = Name;
                        result.ObjectType = contact.PaymentType.Value;
                        result.Image = GetImage(result);
                        Translate(result);
                        results.Enqueue(result);
                    }
                }
            }
        }

        #endregion // IFilter Members
    }
}
