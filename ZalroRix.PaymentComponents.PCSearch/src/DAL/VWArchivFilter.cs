/*
 * Searches the current mandator's archived payments for a regex and queues one SearchResult for
 * each row where at least one field matches. LoadAllWithFilter loads the whole VWArchivCollection
 * for that mandator, newest due date first. It then tests each field against filterPattern and
 * records every hit's display text under its column name. The beneficiary account and the QR code
 * each get a second test built from the raw search text when the regex misses. Matched rows get
 * their date, amount, name, payment type, image and translation before they are enqueued, and the
 * method checks for cancellation before each row.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.DAL.DalUserData;
using System.Drawing;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.PaymentComponents.PCSearch.DAL
{
    /// <summary>
    /// VWArchiv filter.
    /// </summary>
    class VWArchivFilter:IFilter
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name => Strings.ArchivedPayment;

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>
        /// The name of the table.
        /// </value>
        public string TableName => nameof(VWArchiv);

        /// <summary>
        /// Gets the search order.
        /// </summary>
        /// <value>
        /// The search order.
        /// </value>
        public int SearchOrder => 160;

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        public Image GetImage(SearchResult result) => result.GetPaymentTypeImage();

        /// <summary>
        /// Translates the specified result.
        /// </summary>
        /// <param name="result">The result.</param>
        public void Translate(SearchResult result) => result.TranslateColumns();

        /// <summary>
        /// Loads all with filter.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="filterPattern">The filter pattern.</param>
        /// <param name="results">The results.</param>
        public void LoadAllWithFilter(CancellationToken token, string searchText, Regex filterPattern, ConcurrentQueue<SearchResult> results)
        {
            // Without a pattern or search text nothing can match, so the method returns before any
            // database query.
            if (filterPattern == null || string.IsNullOrEmpty(searchText))
            {
                return;
            }

            var coll = new VWArchivCollection(KindOfDB.UserData, DbOpenMode.Default);
            // Only rows of the mandator currently set on UserContext are loaded, so other
            // mandators' payments never appear in results.
            coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            // Rows are enqueued in iteration order, so this sort makes the payments with the
            // latest due dates arrive first.
            coll.Query.OrderBy(coll.Query.DueDate.Descending);

            // A failed load ends the search for this table without enqueuing anything.
            if (!coll.LoadAll())
            {
                return;
            }

            // Depends only on searchText, so it is built once outside the loop; it may be null,
            // which turns off the account fallback below.
            var accountPattern = searchText.ToBeneficiaryAccountSearchPattern(true);

            foreach (var obj in coll)
            {
                // Cancellation is checked before each row; results already enqueued stay in the
                // queue, so the caller can be left with a partial set.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                // The result is keyed by TableName plus PaymentId, which the caller can use to
                // find the payment again.
                var si = new SearchResult(TableName, obj.PaymentId.Value);

                // find text matches
                if (obj.Bookingtext.Matches(filterPattern))
                {
                    si.AddText(obj.Bookingtext, nameof(VWArchiv.Bookingtext));
                }
                if (obj.Amount.Matches(filterPattern))
                {
                    si.AddText(obj.Amount.AsCurrencyValue(), nameof(VWArchiv.Amount));
                }
                if (obj.ComReference.Matches(filterPattern))
                {
                    si.AddText(obj.ComReference, nameof(VWArchiv.ComReference));
                }
                if (obj.Message.Matches(filterPattern))
                {
                    si.AddText(obj.Message, nameof(VWArchiv.Message));
                }
                if (obj.Currency.Matches(filterPattern))
                {
                    si.AddText(obj.Currency, nameof(VWArchiv.Currency));
                }
                if (obj.CategoryName.Matches(filterPattern))
                {
                    si.AddText(obj.CategoryName, nameof(VWArchiv.CategoryName));
                }
                if (obj.Country.Matches(filterPattern))
                {
                    si.AddText(obj.Country, nameof(VWArchiv.Country));
                }
                if (obj.Number.Matches(filterPattern))
                {
                    si.AddText(obj.Number, nameof(VWArchiv.Number));
                }
                if (obj.Bc.Matches(filterPattern))
                {
                    si.AddText(obj.Bc, nameof(VWArchiv.Bc));
                }
                if (obj.BankAccount.Matches(filterPattern))
                {
                    si.AddText(obj.BankAccount, nameof(VWArchiv.BankAccount));
                }
                // Each structured address is matched as an object, but its text is added as
                // ToDisplayText joined with ", ", under a fixed label rather than a property name.
                if (obj.GetBeneficiaryAddress().Matches(filterPattern))
                {
                    si.AddText(obj.GetBeneficiaryAddress().ToDisplayText(", "),
                        "BeneficiaryAddress");
                }
                if (obj.GetBankAddress().Matches(filterPattern))
                {
                    si.AddText(obj.GetBankAddress().ToDisplayText(", "),
                        "BankAddress");
                }
                // When the regex misses, the account gets an exact comparison with hyphens
                // removed. For example, "12-345-6" becomes "123456" and is added only if
                // accountPattern equals "123456".
                if (obj.BenAccount.Matches(filterPattern))
                {
                    si.AddText(obj.BenAccount, nameof(VWArchiv.BenAccount));
                }
                else if (accountPattern != null && !string.IsNullOrWhiteSpace(obj.BenAccount))
                {
                    var account = obj.BenAccount?.Replace("-", "");
                    if (account != null && account == accountPattern)
                    {
                        si.AddText(obj.BenAccount, nameof(VWArchiv.BenAccount));
                    }
                }
                if (obj.BankBIC.Matches(filterPattern))
                {
                    si.AddText(obj.BankBIC, nameof(VWArchiv.BankBIC));
                }
                if (obj.BankBC.Matches(filterPattern))
                {
                    si.AddText(obj.BankBC.Value, nameof(VWArchiv.BankBC));
                }

                if (obj.Description.Matches(filterPattern))
                {
                    si.AddText(obj.Description, nameof(VWArchiv.Description));
                }
                if (obj.GetHolderAddress().Matches(filterPattern))
                {
                    si.AddText(obj.GetHolderAddress().ToDisplayText(", "),
                        "AccountHolderAddress");
                }
                // Only DueDate.Value is added as text, while the nullable DueDate is used for the
                // match test.
                if (obj.DueDate.Matches(filterPattern))
                {
                    si.AddText(obj.DueDate.Value, nameof(VWArchiv.DueDate));
                }
                // Blank QR codes are skipped. When the whole code matches, it is split on CRLF and
                // each matching line is added on its own, so one payment can carry several QR
                // lines.
                if (!string.IsNullOrWhiteSpace(obj.QRCode))
                {
                    if (obj.QRCode.Matches(filterPattern))
                    {
                        foreach (var line in obj.QRCode.Split(new[] { "\r\n" }, System.StringSplitOptions.RemoveEmptyEntries))
                        {
                            if (line.Matches(filterPattern))
                            {
                                si.AddText(line, nameof(VWArchiv.QRCode));
                            }
                        }
                    }
                    else
                    {
                        // Otherwise a regex derived from searchText is tried; only its first match
                        // is used, with CRLF turned into spaces so the text stays on one line.
                        var qrRegEx = searchText.ToQRCodeSearchRegex();

                        var match = qrRegEx.Match(obj.QRCode);

                        if (match.Success)
                        {
                            si.AddText(match.Value.Replace("\r\n", " "), nameof(VWArchiv.QRCode));
                        }
                    }
                }

                // An empty Text1 is treated as no field having matched, so the row produces no
                // result.
                if (string.IsNullOrEmpty(si.Text1))
                {
                    continue;
                }

                // Display metadata is filled only for rows that will be enqueued.
                si.Date = obj.DueDate;
                si.Amount = obj.Amount;
                si.ObjectName = Name;
                si.ObjectType = obj.PaymentType.Value;

                si.Image = GetImage(si);

                Translate(si);

                // ConcurrentQueue is thread-safe, so other producers can enqueue into the same
                // results while this loop runs.
                results.Enqueue(si);
            }
        }
    }
}
