using System.Linq;
using System.Linq.Dynamic.Core;

namespace Sellaza.Welletro.Common.Database
{
    public static class Queryables
    {
        /// <summary>
        /// Orders by a sort text of property names, each optionally followed by asc/desc ("BankName, Description desc");
        /// an empty text orders by the key Id, so that the Skip and Take the callers page with have a sorted input.
        /// </summary>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string sort)
        {
            return DynamicQueryableExtensions.OrderBy(source, string.IsNullOrWhiteSpace(sort) ? "Id" : sort);
        }
    }
}
