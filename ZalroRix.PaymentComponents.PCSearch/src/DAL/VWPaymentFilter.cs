/*
 * Searches the current mandator's payments in the VWPayment view for a text pattern and turns each
 * hit into a SearchResult. LoadAllWithFilter loads all rows read-only, newest due date first, and
 * tests the fields against the regex. It adds every matching value as result text, with fallbacks
 * for beneficiary accounts and QR code data. A payment that produced text receives its date,
 * amount, type and image, is translated, and is then enqueued into the caller's concurrent queue.
 * The loop stops once the cancellation token is signalled.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Extensions;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.PaymentComponents.PCSearch.Managers;

namespace ZalroRix.PaymentComponents.PCSearch.DAL
{
    internal class VWPaymentFilter : IFilter
    {
        /// <summary>
        /// Display name, also written into each result's ObjectName.
        /// </summary>
        public string Name { get { return Strings.PendingPayment; } }
        /// <summary>
        /// Table key passed to every SearchResult created here.
        /// </summary>
        public string TableName { get { return "VWPayment"; } }
        public int SearchOrder { get { return 50; } }

        public System.Drawing.Image GetImage(SearchResult result)
        {
            return result.GetPaymentTypeImage();
        }

        public void Translate(SearchResult result)
        {
            result.TranslateColumns();
        }

        public void LoadAllWithFilter(CancellationToken token, string searchText, Regex filterPattern, ConcurrentQueue<SearchResult> results)
        {
            // Without a pattern or search text nothing is loaded, and the queue stays unchanged.
            if (filterPattern != null 
                && !String.IsNullOrEmpty(searchText))
            {
                var vwPayments = new VWPaymentCollection(KindOfDB.UserData, DbOpenMode.ReadOnly);
                // Restricting to the current mandator keeps other mandators' payments out of the
                // results.
                vwPayments.Query.Where(vwPayments.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
                // Descending due date makes this filter enqueue the newest payments first.
                vwPayments.Query.OrderBy(vwPayments.Query.DueDate.Descending);
                // If the load reports failure, no results are produced.
                if (vwPayments.LoadAll())
                {
                    // create account search pattern if applicable
                    string accountSearchPattern = searchText.ToBeneficiaryAccountSearchPattern(true);

                    foreach (var paymentData in vwPayments)
                    {
                        // Checked once per row, so cancelling stops within one payment; results
                        // already enqueued stay in the queue.
                        if (token.IsCancellationRequested)
                            return;

                        SearchResult result = new SearchResult(TableName, paymentData.PaymentId.Value);

                        // Each matching field adds its display value under the field's name, so
                        // one payment can contribute several texts.
                        if (paymentData.Bookingtext.Matches(filterPattern))
                            result.AddText(paymentData.Bookingtext, nameof(paymentData.Bookingtext));

                        // The amount is tested as stored but added formatted as a currency value.
                        if (paymentData.Amount.Matches(filterPattern))
                            result.AddText(paymentData.Amount.AsCurrencyValue(), nameof(paymentData.Amount));

                        if (paymentData.ComReference.Matches(filterPattern))
                            result.AddText(paymentData.ComReference, nameof(paymentData.ComReference));

                        if (paymentData.Message.Matches(filterPattern))
                            result.AddText(paymentData.Message, nameof(paymentData.Message));

                        if (paymentData.Currency.Matches(filterPattern))
                            result.AddText(paymentData.Currency, nameof(paymentData.Currency));

                        if (paymentData.CategoryName.Matches(filterPattern))
                            result.AddText(paymentData.CategoryName, nameof(paymentData.CategoryName));

                        if (paymentData.Country.Matches(filterPattern))
                            result.AddText(paymentData.Country, nameof(paymentData.Country));

                        if (paymentData.Number.Matches(filterPattern))
                            result.AddText(paymentData.Number, nameof(paymentData.Number));

                        if (paymentData.Bc.Matches(filterPattern))
                            result.AddText(paymentData.Bc, nameof(paymentData.Bc));

                        if (paymentData.BankAccount.Matches(filterPattern))
                            result.AddText(paymentData.BankAccount, nameof(paymentData.BankAccount));

                        if (paymentData.BankAccount.Matches(filterPattern))
                            result.AddText(paymentData.BankAccount, nameof(paymentData.BankAccount));

                        if (paymentData.GetBeneficiaryAddress().Matches(filterPattern))
                            result.AddText(paymentData.GetBeneficiaryAddress().ToDisplayText(", "), "BeneficiaryAddress");
                        
                        // If the raw account does not match, hyphens are stripped and the value is
                        // compared with the account pattern built from the search text. For
                        // example, a stored 12-345-6 becomes 123456 and is added only when it
                        // equals that pattern exactly.
                        if (paymentData.BenAccount.Matches(filterPattern))
                            result.AddText(paymentData.BenAccount, nameof(paymentData.BenAccount));
                        else if (accountSearchPattern != null && !String.IsNullOrWhiteSpace(paymentData.BenAccount))
                        {
                            string value = paymentData.BenAccount?.Replace("-", "");
                            if (value == accountSearchPattern)
                                result.AddText(paymentData.BenAccount, nameof(paymentData.BenAccount));
                        }

                        if (paymentData.BankBIC.Matches(filterPattern))
                            result.AddText(paymentData.BankBIC, nameof(paymentData.BankBIC));

                        if (paymentData.BankBC.Matches(filterPattern))
                            result.AddText(paymentData.BankBC.Value, nameof(paymentData.BankBC));

                        if (paymentData.Description.Matches(filterPattern))
                            result.AddText(paymentData.Description, nameof(paymentData.Description));

                        if (paymentData.GetHolderAddress().Matches(filterPattern))
                            result.AddText(paymentData.GetHolderAddress().ToDisplayText(", "), "AccountHolderAddress");

                        if (paymentData.GetBeneficiaryAddress().Matches(filterPattern))
                            result.AddText(paymentData.GetBeneficiaryAddress().ToDisplayText(", "), "BeneficiaryAddress");

                        if (paymentData.GetBankAddress().Matches(filterPattern))
                            result.AddText(paymentData.GetBankAddress().ToDisplayText(", "), "BankAddress");

                        if (paymentData.DueDate.Matches(filterPattern))
                            result.AddText(paymentData.DueDate.Value, nameof(paymentData.DueDate));

                        if (!String.IsNullOrWhiteSpace(paymentData.QRCode))
                        {
                            // When the QR data matches as a whole, only its CRLF-separated lines
                            // that match on their own are added, each as a separate text; the
                            // split drops empty lines.
                            if (paymentData.QRCode.Matches(filterPattern))
                            {
                                // extract only matched lines of QR code
                                var lines = paymentData.QRCode.Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                                foreach (string line in lines)
                                {
                                    if (line.Matches(filterPattern))
                                    {
                                        result.AddText(line, nameof(paymentData.QRCode));
                                    }
                                }
                            }
                            else
                            {
                                // Otherwise a regex built from the search text is tried on the
                                // whole QR data, so a hit may span lines; the matched text is
                                // added with its line breaks turned into spaces.
                                var match = searchText.ToQRCodeSearchRegex().Match(paymentData.QRCode);
                                if (match.Success)
                                    result.AddText(match.Value.Replace("\r\n", " "), "QRCode");
                            }
                        }

                        // Only a result whose Text1 was filled is completed and published; the
                        // other payments are dropped.
                        if (!String.IsNullOrEmpty(result.Text1))
                        {
                            result.Date = paymentData.DueDate;
                            result.Amount = paymentData.Amount;
                            result.ObjectName = Name;
                            result.ObjectType = paymentData.PaymentType.Value;
                            result.Image = GetImage(result);
                            Translate(result);
                            results.Enqueue(result);
                        }
                    }
                }
            }
        }
    }
}
