/*
 * Searches ESR statement rows for a regex and queues a SearchResult for each row where at least
 * one column matches. Rows are restricted to the accounts in the inherited AllowedAccountIds and
 * ordered by DatwelleTro, newest first. Numeric columns are converted to strings before matching,
 * and the customer number is matched in its DisplayFormatTN form. Matched rows get the processing
 * date, description, amount, a fixed ObjectType of -1 and a fixed ESR image before the inherited
 * Translate runs and the result is enqueued. Cancellation is checked before each row.
 */
using System.Collections.Concurrent;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using SELLAZA.CoreLib;
using System.Drawing;

namespace ZalroRix.PaymentComponents.PCSearch.DAL
{
    /// <summary>
    /// VWEsrStatement filter.
    /// </summary>
    class VWEsrStatementFilter: FilterBase, IFilter
    {
        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name => Strings.EsrStatement;

        /// <summary>
        /// Gets the search order.
        /// </summary>
        /// <value>
        /// The search order.
        /// </value>
        public int SearchOrder => 150;

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>
        /// The name of the table.
        /// </value>
        public string TableName => "EsrStatement";

        /// <summary>
        /// Gets the image.
        /// </summary>
        /// <param name="result">The result.</param>
        /// <returns></returns>
        public Image GetImage(SearchResult result) => Images.esr_16x16;

        /// <summary>
        /// Loads all with filter.
        /// </summary>
        /// <param name="token">The token.</param>
        /// <param name="searchText">The search text.</param>
        /// <param name="filterPattern">The filter pattern.</param>
        /// <param name="results">The results.</param>
        public void LoadAllWithFilter(CancellationToken token, string searchText, Regex filterPattern, ConcurrentQueue<SearchResult> results)
        {
            // Without a pattern or search text the method returns before any database work.
            if (filterPattern == null || string.IsNullOrEmpty(searchText))
            {
                return;
            }

            // Read once into a local, so the same snapshot drives both the empty check and the In
            // clause.
            var accountIds = AllowedAccountIds;

            // With no allowed accounts nothing could match, so the query is skipped.
            if (!accountIds.Any())
            {
                return;
            }

            var coll = new VWEsrStatementCollection(KindOfDB.UserData);
            coll.Query
                .Where(coll.Query.AccountId.In(accountIds));
            // Rows are enqueued in this order, so the latest DatwelleTro values come first.
            coll.Query.OrderBy(coll.Query.DatwelleTro.Descending);

            if (!coll.LoadAll())
            {
                return;
            }

            foreach (var obj in coll)
            {
                // Stops between rows; already enqueued results remain for the caller.
                if (token.IsCancellationRequested)
                {
                    return;
                }

                var si = new SearchResult(TableName, obj.EsrStatementId.Value);

                // find text matches
                if (obj.Type.Matches(filterPattern))
                {
                    // Type is recorded under the label "StatementType" rather than its property
                    // name.
                    si.AddText(obj.Type, "StatementType");
                }
                if (obj.Description.Matches(filterPattern))
                {
                    si.AddText(obj.Description, nameof(VWEsrStatement.Description));
                }
                if (obj.Currency.Matches(filterPattern))
                {
                    si.AddText(obj.Currency, nameof(VWEsrStatement.Currency));
                }
                if (obj.Amount.Matches(filterPattern))
                {
                    si.AddText(obj.Amount.AsCurrencyValue(), nameof(VWEsrStatement.Amount));
                }
                // Date columns are matched directly, but their text is added through ToString().
                if (obj.DatwelleTro.Matches(filterPattern))
                {
                    si.AddText(obj.DatwelleTro.ToString(), nameof(VWEsrStatement.DatwelleTro));
                }
                if (obj.DateCrediting.Matches(filterPattern))
                {
                    si.AddText(obj.DateCrediting.ToString(), nameof(VWEsrStatement.DateCrediting));
                }
                if (obj.DateProcessing.Matches(filterPattern))
                {
                    si.AddText(obj.DateProcessing.ToString(), nameof(VWEsrStatement.DateProcessing));
                }
                // RejectCode is converted with ToString() before matching, so the regex sees its
                // textual form; FileNumber is handled the same way below.
                if (obj.RejectCode.ToString().Matches(filterPattern))
                {
                    si.AddText(obj.RejectCode.ToString(), nameof(VWEsrStatement.RejectCode));
                }
                if (obj.FeesAmount.Matches(filterPattern))
                {
                    si.AddText(obj.FeesAmount.AsCurrencyValue(), nameof(VWEsrStatement.FeesAmount));
                }
                // A blank CustomerNo is skipped before formatting. Both the match test and the
                // stored text use the DisplayFormatTN form, so a search has to match that
                // formatted text.
                if (!string.IsNullOrWhiteSpace(obj.CustomerNo) && ESRFunc.DisplayFormatTN(obj.CustomerNo).Matches(filterPattern))
                {
                    si.AddText(ESRFunc.DisplayFormatTN(obj.CustomerNo), nameof(VWEsrStatement.CustomerNo));
                }
                if (obj.ReferenceNo.Matches(filterPattern))
                {
                    si.AddText(obj.ReferenceNo, nameof(VWEsrStatement.ReferenceNo));
                }
                if (obj.BesrId.Matches(filterPattern))
                {
                    si.AddText(obj.BesrId, nameof(VWEsrStatement.BesrId));
                }
                if (obj.TransactionId.Matches(filterPattern))
                {
                    si.AddText(obj.TransactionId, nameof(VWEsrStatement.TransactionId));
                }
                if (obj.MicrofilmNo.Matches(filterPattern))
                {
                    si.AddText(obj.MicrofilmNo, nameof(VWEsrStatement.MicrofilmNo));
                }
                if (obj.CurrencyFees.Matches(filterPattern))
                {
                    si.AddText(obj.CurrencyFees, nameof(VWEsrStatement.CurrencyFees));
                }
                if (obj.FileNumber.ToString().Matches(filterPattern))
                {
                    si.AddText(obj.FileNumber.ToString(), nameof(VWEsrStatement.FileNumber));
                }

                // An empty Text1 is treated as no column having matched, so the row is skipped.
                if (string.IsNullOrEmpty(si.Text1))
                {
                    continue;
                }

                // The shown date is DateProcessing, not the DatwelleTro column used for ordering.
                si.Date = obj.DateProcessing;
                si.ObjectName = Name;
                si.ObjectSubTypeName = obj.Description;
                si.Amount = obj.Amount;
                // Every statement gets ObjectType -1, regardless of its content.
                si.ObjectType = -1;

                // GetImage ignores the result and always returns Images.esr_16x16.
                si.Image = GetImage(si);

                // Translate is not defined in this class, so the call resolves to the FilterBase
                // hierarchy.
                Translate(si);

                results.Enqueue(si);
            }
        }

    }
}
