/*
 * Searches the permitted account records for a wildcard pattern and turns each account with at
 * least one matching field into a SearchResult for the result queue. LoadAllWithFilter limits the
 * query to the ids from AllowedAccountIds and loads them in descending id order. It then tests
 * each text and amount field with the Matches extensions from Extensions and records every hit
 * under a field key. Accounts with a hit get their date, type, subtype, amount and image filled in
 * and pass through Translate before being enqueued. Accounts without a hit are dropped.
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
using static ZalroRix.Shared.Core.Constants;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCSearch.DAL
{
    /// <summary>
    /// Searches all texts from Account for a search input query.
    /// </summary>
    internal class AccountFilter : FilterBase, IFilter
    {
        #region IFilter Members

        /// <inheritdoc/>
        public string Name
        {
            get
            {
                return Strings.Account;
            }
        }

        /// <inheritdoc/>
        public int SearchOrder
        {
            get
            {
                return 40;
            }
        }

        /// <inheritdoc/>
        public string TableName
        {
            get
            {
                // Each result built here carries this value as its TableName, and
                // DoubleClickManager and PopupMenuManager switch on that value, so it must stay
                // "Account".
                return "Account";
            }
        }

        /// <inheritdoc/>
        public Image GetImage(SearchResult result)
        {
            return Images.konten_24x24;
        }

        /// <inheritdoc/>
        public void LoadAllWithFilter(System.Threading.CancellationToken token, string searchText, Regex filterPattern, ConcurrentQueue<SearchResult> results)
        {
            // A null pattern comes from ToRegex receiving empty text or failing to build, and in
            // either case no results are produced and the queue is left untouched.
            if (filterPattern != null && !String.IsNullOrEmpty(searchText))
            {
                List<string> myAllowedAccounts = AllowedAccountIds;

                // With no permitted ids the database query is skipped entirely, so no query with
                // an empty id list is ever issued.
                if (myAllowedAccounts.Any())
                {
                    // search for the search string in all available texts of the Accounts...
                    // get all Accounts and check all texts for a match
                    var accounts = new AccountCollection(KindOfDB.PC20Accounts);

                    accounts.Query.Where(accounts.Query.AccountId.In(myAllowedAccounts));
                    // The loop below keeps this order, so results are enqueued in descending id
                    // order.
                    accounts.Query.OrderBy(accounts.Query.AccountId.Descending);

                    if (accounts.LoadAll())
                    {
                        foreach (Account account in accounts)
                        {
                            // Cancellation is checked once per account; results already enqueued
                            // stay in the queue and the remaining accounts are skipped.
                            if (token.IsCancellationRequested)
                            {
                                return;
                            }

                            SearchResult result = new SearchResult(TableName, (Guid)account.AccountId);

                            // Each matching field is added under its own key, so one account can
                            // carry several texts; keys such as Number, PropNumber and ESRInfo are
                            // names that GetTranslation also handles.
                            if (account.Number.Matches(filterPattern))
                            {
                                result.AddText(account.Number, "Number");
                            }

                            if (account.PropNumber.Matches(filterPattern))
                            {
                                result.AddText(account.PropNumber, "PropNumber");
                            }

                            if (account.ESRInfo.Matches(filterPattern))
                            {
                                result.AddText(account.ESRInfo, "ESRInfo");
                            }

                            if (account.Currency.Matches(filterPattern))
                            {
                                result.AddText(account.Currency, "Currency");
                            }

                            if (account.Bc.Matches(filterPattern))
                            {
                                result.AddText(account.Bc, "Bc");
                            }

                            if (account.Description.Matches(filterPattern))
                            {
                                result.AddText(account.Description, "Description");
                            }

                            // The holder address is built twice, once for the match test and once
                            // to render as comma-separated display text.
                            if (account.GetHolderAddress().Matches(filterPattern))
                            {
                                result.AddText(account.GetHolderAddress().ToDisplayText(", "), "AccountHolderAddress");
                            }

                            // The balance matches on either its grouped two-decimal form or its
                            // plain ToString form, while the text stored is always the grouped
                            // form.
                            if (account.Balance.Matches(filterPattern))
                            {
                                result.AddText(account.Balance.AsCurrencyValue(), "Balance");
                            }

                            // A non-empty Text1 is taken as the sign that at least one field was
                            // added; otherwise the account yields no result at all.
                            if (!String.IsNullOrEmpty(result.Text1))
                            {
                                result.Date = account.LastUpdate;
                                result.ObjectName = Name;
                                // The subtype falls back to the currency when the account has no
                                // description.
                                if (!String.IsNullOrEmpty(account.Description))
                                {
                                    result.ObjectSubTypeName = account.Description;
                                }
                                else
                                {
                                    result.ObjectSubTypeName = account.Currency;
                                }

                                // Amount is left unset for an account without a balance.
                                if (account.Balance.HasValue)
                                {
                                    result.Amount = Convert.ToDecimal(account.Balance.Value);
                                }

                                result.ObjectType = (int)account.Type;
                                result.Image = GetImage(result);
                                Translate(result);

                                results.Enqueue(result);
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
