/*
 * Gives derived managers a lookup of a search result by id in SearchManager.SearchResultLookup,
 * returning null for Guid.Empty or an unknown id.
 */
using System;

namespace ZalroRix.PaymentComponents.PCSearch.Managers
{
    internal class ManagerBase
    {
        protected static SearchResult FindSearchResult(Guid id)
        {
            SearchResult result = null;
            if (id != Guid.Empty && SearchManager.SearchResultLookup.TryGetValue(id, out result))
            {
                return result;
            }

            return null;
        }
    }
}
