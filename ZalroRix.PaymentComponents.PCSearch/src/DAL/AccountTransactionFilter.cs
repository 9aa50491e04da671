/*
 * Searches the account movements of the current mandator's accounts for a regular expression and
 * queues one search result per movement with a hit. It takes the allowed account ids from
 * FilterBase, loads every movement on those accounts, and builds one id-to-comment lookup before
 * walking the rows. Each field of a row is tested on its own, and each matching field is added
 * with a column key. Only rows whose Text1 ends up non-empty get a date, amount, credit or debit
 * subtype, image and translated columns before they are enqueued.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces.Core;

namespace ZalroRix.PaymentComponents.PCSearch.DAL
{
    /// <summary>
    /// Takes Translate and AllowedAccountIds from FilterBase, while the other filters here declare
    /// their own Translate.
    /// </summary>
    internal class AccountTransactionFilter : FilterBase, IFilter
    {
        #region IFilter Members

        public string Name
        {
            get { return Strings.AccountMovement; }
        }

        public int SearchOrder
        {
            get { return 190; }
        }

        public string TableName
        {
            get { return "AccountMovement"; }
        }

        public Image GetImage(SearchResult result)
        {
            return Images.info;
        }

        /// <summary>
        /// Each read runs a new query for description rows whose Comment is not null. Rows with an
        /// empty comment or no transaction id are skipped, and when two rows share an id the later
        /// one wins because the indexer overwrites.
        /// </summary>
        private Dictionary<Guid, string> CommentByAccountTransactionId
        {
            get
            {
                var dico = new Dictionary<Guid, string>();

                var comments = new VWAccountTransactionDescriptionCollection(KindOfDB.UserData);
                comments.Query.Where(comments.Query.Comment.IsNotNull());

                // If LoadAll returns false, the empty dictionary is returned, so no movement can
                // match on its comment.
                if (comments.LoadAll())
                {
                    foreach (var comment in comments)
                    {
                        var commentInput = comment.Comment;
                        if (!string.IsNullOrEmpty(commentInput))
                        {
                            if (comment.AccountTransactionId.HasValue) dico[comment.AccountTransactionId.Value] = commentInput;
                        }
                    }
                }

                return dico;
            }
        }

        public void LoadAllWithFilter(CancellationToken token, string searchText, Regex filterPattern, ConcurrentQueue<SearchResult> results)
        {
            // searchText only acts as a guard here and all matching goes through filterPattern, so
            // a null pattern or empty text ends the search before any query runs.
            if (filterPattern == null || string.IsNullOrEmpty(searchText)) return;

            var accountIds = AllowedAccountIds;
            // With no accounts for the current mandator, the movement query is never built or run.
            if (!accountIds.Any()) return;

            var contacts = new VWAccountTransactionCollection(KindOfDB.UserData);
            contacts.Query.Where(contacts.Query.AccountId.In(accountIds));
            // Newest value date first, so this filter enqueues its results in that order.
            contacts.Query.OrderBy(contacts.Query.ValutaDate.Descending);

            if (contacts.LoadAll())
            {
                // Read once before the loop, so a search costs one comment query rather than one
                // per row.
                var commentDictionary = CommentByAccountTransactionId;
                foreach (var at in contacts)
                {
                    // Checked before each row, after the movement query has already loaded.
                    // Returning leaves any results already enqueued in the shared queue.
                    if (token.IsCancellationRequested)
                    {
                        // important to avoid additional queries without acceptance that everything is still needed
                        return;
                    }

                    var result = new SearchResult(TableName, at.AccountTransactionId.Value);

                    if (at.BookingText1.Matches(filterPattern))
                    {
                        result.AddText(at.BookingText1, nameof(at.BookingText1));
                    }

                    if (at.BookingText2.Matches(filterPattern))
                    {
                        result.AddText(at.BookingText2, nameof(at.BookingText2));
                    }

                    if (at.BookingText3.Matches(filterPattern))
                    {
                        result.AddText(at.BookingText3, nameof(at.BookingText3));
                    }

                    if (at.BookingText4.Matches(filterPattern))
                    {
                        result.AddText(at.BookingText4, nameof(at.BookingText4));
                    }

                    if (at.BookingText5.Matches(filterPattern))
                    {
                        result.AddText(at.BookingText5, nameof(at.BookingText5));
                    }

                    if (at.BookingText6.Matches(filterPattern))
                    {
                        result.AddText(at.BookingText6, "Bookingtext");
                    }

                    if (at.BookingText8.Matches(filterPattern))
                    {
                        result.AddText(at.BookingText8, nameof(at.BookingText8));
                    }

                    // Amounts and balances are tested on the stored value but added in their
                    // AsCurrencyValue form.
                    if (at.Amount.Matches(filterPattern))
                    {
                        result.AddText(at.Amount.AsCurrencyValue(), nameof(at.Amount));
                    }

                    if (at.Category.Matches(filterPattern))
                    {
                        result.AddText(at.Category, "CategoryName");
                    }

                    if (at.CostCenter.Matches(filterPattern))
                    {
                        result.AddText(at.CostCenter, nameof(at.CostCenter));
                    }

                    // Comments come from a separate view, so they are looked up by transaction id
                    // in the dictionary, and movements without a comment skip this test.
                    string comment;
                    if (commentDictionary.TryGetValue(at.AccountTransactionId.Value, out comment))
                    {
                        if (comment.Matches(filterPattern))
                        {
                            result.AddText(comment, "Comment");
                        }
                    }

                    if (at.OpeningBalance.Matches(filterPattern))
                    {
                        result.AddText(at.OpeningBalance.AsCurrencyValue(), nameof(at.OpeningBalance));
                    }

                    if (at.ClosingBalance.Matches(filterPattern))
                    {
                        result.AddText(at.ClosingBalance.AsCurrencyValue(), nameof(at.ClosingBalance));
                    }

                    if (at.StatementNumber.Matches(filterPattern))
                    {
                        result.AddText(at.StatementNumber, nameof(at.StatementNumber));
                    }

                    if (at.ValutaDate.Matches(filterPattern))
                    {
                        result.AddText(at.ValutaDate.ToString(), nameof(at.ValutaDate));
                    }

                    if (at.BookingDate.Matches(filterPattern))
                    {
                        result.AddText(at.BookingDate.ToString(), nameof(at.BookingDate));
                    }

                    if (at.TxIdBank.Matches(filterPattern))
                    {
                        result.AddText(at.TxIdBank, nameof(at.TxIdBank));
                    }

                    if (at.TxIdIntraDay.Matches(filterPattern))
                    {
                        result.AddText(at.TxIdIntraDay.ToString(), nameof(at.TxIdIntraDay));
                    }

                    // A non-empty Text1 is the test this code uses for whether any field was
                    // added. Rows that fail it are dropped without further work.
                    if (!string.IsNullOrEmpty(result.Text1))
                    {
                        // The value date is preferred, and when it is null the booking date is
                        // used instead.
                        result.Date = at.ValutaDate != null ? at.ValutaDate : at.BookingDate;
                        result.ObjectName = Name;
                        result.Amount = at.Amount;
                        // A null amount leaves the subtype unset. An amount of 0.00 gives Credit
                        // and -12.50 gives Debit.
                        if (at.Amount != null)
                        {
                            if (at.Amount.Value >= 0.0m)
                            {
                                result.ObjectSubTypeName = Strings.Credit;
                            }
                            else
                            {
                                result.ObjectSubTypeName = Strings.Debit;
                            }
                        }

                        // ObjectType is set only when OpeningBalanceType has a value, and
                        // otherwise keeps what SearchResult already holds.
                        if (at.OpeningBalanceType != null)
                        {
                            result.ObjectType = at.OpeningBalanceType.Value;
                        }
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
