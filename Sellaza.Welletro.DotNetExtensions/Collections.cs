using System.Collections.Generic;
using System.Linq;

namespace Sellaza.Welletro.DotNetExtensions
{
    public static class Collections
    {
        /// <summary>
        /// True when the list exists and holds at least one item.
        /// </summary>
        public static bool HasData<T>(this List<T> list)
        {
            return list != null && list.Count > 0;
        }

        /// <summary>
        /// True when every item of required is in source.
        /// </summary>
        public static bool ContainsAll<T>(this IEnumerable<T> source, IEnumerable<T> required)
        {
            return required.All(source.Contains);
        }
    }
}
