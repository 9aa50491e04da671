using System.Linq;
using System.Linq.Dynamic.Core;

namespace Sellaza.Welletro.Common.Database
{
    public static class Queryables
    {
        /// <summary>
        /// Orders by a sort text of property names, each optionally followed by asc/desc ("BankName, Description desc");
        /// an empty text leaves the order as it is.
        /// </summary>
        public static IQueryable<T> OrderBy<T>(this IQueryable<T> source, string sort)
        {
            return string.IsNullOrWhiteSpace(sort) ? source : DynamicQueryableExtensions.OrderBy(source, sort);
        }
    }
}
