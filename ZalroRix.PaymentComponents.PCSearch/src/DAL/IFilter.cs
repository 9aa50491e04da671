/*
 * Contract for one searchable data source: a name, a table and an order value, plus methods that
 * decorate results and stream matching rows into a shared concurrent queue.
 */
using System.Collections.Concurrent;
using System.Text.RegularExpressions;
using System.Threading;

namespace ZalroRix.PaymentComponents.PCSearch.DAL
{
    public interface IFilter
    {
        string Name { get; }
        string TableName { get; }
        int SearchOrder { get; }

        System.Drawing.Image GetImage(SearchResult result);
        void Translate(SearchResult result);
        void LoadAllWithFilter(CancellationToken token, string searchText, Regex filterPattern, ConcurrentQueue<SearchResult> results);
    }
}
