using System.Collections.Generic;

namespace SELLAZA.CoreLib
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// The items in lists of size items each, the last one holding the rest.
        /// </summary>
        public static IEnumerable<List<T>> Partition<T>(this IEnumerable<T> items, int size)
        {
            List<T> part = new List<T>(size);
            foreach (T item in items)
            {
                part.Add(item);
                if (part.Count == size)
                {
                    yield return part;
                    part = new List<T>(size);
                }
            }
            if (part.Count > 0)
                yield return part;
        }
    }
}
