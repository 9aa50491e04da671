namespace ZalroRix.Shared.Core
{
    using System;
    using System.Collections;

    /// <summary>
    /// Object Class with Extension Methods for <see cref="System.Collections.IEnumerable"/>.
    /// </summary>
    public static class IEnumerables
    {
        /// <summary>
        /// Returns a <see cref="String"/> representation of the <see cref="System.Collections.IEnumerable"/>
        /// instance by joining the string representations of the elements by <paramref name="delimiter"/>, where
        /// the whole String is preceded by <paramref name="start"/> and succeeded by <paramref name="end"/>.
        /// </summary>
        /// <param name="enumerable">The <see cref="IEnumerable"/> instance to be represented as <see cref="String"/>.</param>
        /// <param name="start">The start string of the result <see cref="String"/></param>
        /// <param name="delimiter">The delimiter used to split the <see cref="IEnumerable"/>'s elements in the resulting <see cref="String"/>.</param>
        /// <param name="end">The end string of the result <see cref="String"/></param>
        /// <returns>A <see cref="string"/> containing the string representations of the <see cref="IEnumerable"/> with its elements split by <paramref name="delimiter"/>. </returns>
        public static string ToString(this IEnumerable enumerable, string start, string delimiter, string end)
        {
            // The enumerable is read once and not checked for null, so a null receiver fails when
            // the loop starts.
            var sb = new System.Text.StringBuilder(start);

            var index = 0;
            foreach (var item in enumerable)
            {
                // The delimiter is written only between elements, so ("[", ", ", "]") over 1, 2, 3
                // gives "[1, 2, 3]" and over an empty sequence gives "[]".
                if (index > 0)
                {
                    sb.Append(delimiter);
                }

                // Each element goes through ToNonNullString before appending, so null elements do
                // not stop the join.
                sb.Append(item.ToNonNullString());

                index++;
            }

            sb.Append(end);

            return sb.ToString();
        }

        /// <summary>
        /// Returns a <see cref="String"/> representation of the <see cref="System.Collections.IEnumerable"/>
        /// instance by joining the string representations of the elements by <paramref name="delimiter"/>, where
        /// the whole String is preceded by <paramref name="start"/> and succeeded by <paramref name="end"/>.
        /// </summary>
        /// <param name="enumerable">The <see cref="IEnumerable"/> instance to be represented as <see cref="String"/>.</param>
        /// <param name="delimiter">The delimiter used to split the <see cref="IEnumerable"/>'s elements in the resulting <see cref="String"/>.</param>
        /// <returns>A <see cref="string"/> containing the string representations of the <see cref="IEnumerable"/> with its elements split by <paramref name="delimiter"/>. </returns>
        public static string ToString(this IEnumerable enumerable, string delimiter)
        {
            // Empty start and end strings give a plain join, for example "a;b" for a delimiter of
            // ";".
            return enumerable.ToString("", delimiter, "");
        }

        /// <summary>
        /// Convert a <see cref="System.Collections.IEnumerable"/> to single string with line breaks (CR-LF).
        /// </summary>
        /// <param name="enumerable">An <see cref="IEnumerable"/> instance just converted to a single <see cref="String"/>.</param>
        /// <returns>The string version of the <see cref="IEnumerable"/> instance containing the element's string representations with CR-LF delimiters between the elements.</returns>
        public static string ToText(this IEnumerable enumerable)
        {
            var sb = new System.Text.StringBuilder();
            var index = 0;
            foreach (var item in enumerable)
            {
                if (index > 0)
                {
                    // Together with AppendLine below, this leaves a blank line between elements,
                    // so two items produce item, break, blank line, item, break.
                    sb.AppendLine();
                }

                sb.AppendLine(item.ToSymbolString());
                index++;
            }
            // The count line is prepended only after the loop, since the total is known only then.
            // Empty input gives just "Count = 0" and a line break.
            sb.Insert(0, "Count = " + index.ToString() + Environment.NewLine);

            return sb.ToString();
        }

        /// <summary>
        /// Performs the specified <paramref name="action"/> on each element of the specified <paramref name="enumerable"/>.
        /// </summary>
        /// <param name="enumerable">The <see cref="IEnumerable"/> instance whose elements have to be performed with the specified <paramref name="action"/>.</param>
        /// <param name="action">The <see cref="Action{Object}"/> to perform on each element of the <see cref="IEnumerable"/>.</param>
        public static void ForEach(this IEnumerable enumerable, Action<object> action)
        {
            if (enumerable != null)
            {
                foreach (var item in enumerable)
                {
                    action(item);
                }
            }
        }

        /// <summary>
        /// Performs the specified <paramref name="action"/> passing each element of the <paramref name="enumerable"/> instance
        /// and the associated index of the element in the underlying collection.
        /// </summary>
        /// <param name="enumerable">The <see cref="IEnumerable"/> instance providing the <see cref="Object"/>s to be processed with the specified <paramref name="action"/>.</param>
        /// <param name="action">The <see cref="Action{Object int}"/> to be performed on each <see cref="Object"/> of the <paramref name="enumerable"/>. You can use <see cref="Object"/> as it's always boxed.</param>
        public static void ForEach(this IEnumerable enumerable, Action<object, int> action)
        {
            var index = 0;
            // A null enumerable is treated as empty: the action is never called and no exception
            // is raised.
            if (enumerable != null)
            {
                foreach (var item in enumerable)
                {
                    // The index counts positions in enumeration order, starting at 0, and rises by
                    // one per element whether or not the action uses it.
                    action(item, index++);
                }
            }
        }

        /// <summary>
        /// Returns the number of elements of the <paramref name="enumerable"/> instance.
        /// </summary>
        /// <param name="enumerable">The underlying <see cref="IEnumerable"/> instance, the number of elements have to be found.</param>
        /// <returns>an integral number specifying the number of element in the _underlying_IEnumerable_instance.</returns>
        public static int Count(this IEnumerable enumerable)
        {
            var numberOfElements = 0;
            // Counts by full enumeration, so a lazy sequence is run once more and may yield a
            // different number. A null enumerable gives 0, because ForEach skips null.
            enumerable.ForEach(item => numberOfElements ++);

            return numberOfElements;
        }
    }
}
