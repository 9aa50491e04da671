/*
 * Base for filters that search by account. It supplies Translate and the current mandator's
 * account ids as strings, which AccountTransactionFilter uses to restrict its movement query.
 */
using System.Collections.Generic;
using ZalroRix.PaymentComponents.PCSearch.Managers;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCSearch.DAL
{
    internal class FilterBase
    {
        #region IFilter Members

        public void Translate(SearchResult result)
        {
            result.TranslateColumns();
        }

        /// <summary>
        /// Each read runs a new query. Accounts without an AccountId are skipped, and a failed or
        /// empty load gives an empty list, which makes AccountTransactionFilter return without
        /// searching.
        /// </summary>
        protected List<string> AllowedAccountIds
        {
            get
            {
                List<string> accountIds = new List<string>();
                VWAccountCollection accounts = new VWAccountCollection(KindOfDB.UserData);
                accounts.Query.Where(accounts.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
                if (accounts.LoadAll())
                {
                    foreach (VWAccount account in accounts)
                    {
                        if (account.AccountId.HasValue)
                        {
                            accountIds.Add(account.AccountId.Value.ToString());
                        }
                    }
                }

                return accountIds;
            }
        }

        #endregion // IFilter Members
    }
}
