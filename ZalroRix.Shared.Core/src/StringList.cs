using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace ZalroRix.Shared.Core
{
    /// <summary>
    /// A list of strings.
    /// </summary>
    [Serializable]
    public class StringList : List<string>, ICloneable
    {
        #region Operators

        public static StringList operator +(StringList left, StringList right)
        {
            StringList result = new StringList(left);
            // Plain concatenation: duplicates are kept, unlike Union.
            result.AddRange(right, "{0}");

            return (result);
        }

        public static StringList operator -(StringList left, StringList right)
        {
            StringList result = new StringList(left);
            // Removes one occurrence for each item on the right, so duplicates on the left can
            // remain.
            result.RemoveAll(right, "{0}");

            return (result);
        }

        public static implicit operator string[](StringList list)
        {
            string[] result = new string[list.Count];

            int index = 0;
            foreach (var s in list)
            {
                result[index] = s;
                index++;
            }

            return (result);
        }
        #endregion

        #region Methods

        /// <summary>
        /// The default constructor.
        /// </summary>
        public StringList()
            : base()
        {
        }

        /// <summary>
        /// The standard constructor.
        /// </summary>
        public StringList(int capacity)
            : base(capacity)
        {
        }

        /// <summary>
        /// A constructor that adds the objects of the IEnumerable to this list.
        /// </summary>
        public StringList(IEnumerable enumerable, string itemFormat = "{0}")
            : base()
        {
            this.AddRange(enumerable, itemFormat);
        }

        /// <summary>
        /// A constructor that creates a StringList from an array of strings.
        /// </summary>
        public StringList(params string[] stringArray)
            : base()
        {
            this.AddRange(stringArray, "{0}");
        }

        /// <summary>
        /// A constructor that copies from another StringList.
        /// </summary>
        public StringList(StringList stringList)
            : base()
        {
            this.AddRange(stringList, "{0}");
        }

        /// <summary>
        /// A method that adds all objects.
        /// </summary>
        /// <param name="enumerable">An IEnumerable.</param>
        public void AddRange(IEnumerable enumerable, string itemFormat = "{0}")
        {
            foreach (var obj in enumerable)
            {
                // Every item is formatted with itemFormat, so a null item becomes an empty string.
                this.Add(string.Format(itemFormat, obj));
            }
        }

        /// <summary>
        /// A methods that display every comma-separated term of a comma-separated-list in a separate list item.
        /// </summary>
        /// <param name="commaList">The comma-separated list as string.</param>
        public void AddCommaList(string commaList)
        {
            foreach (var str in commaList.Split(','))
            {
                if (str.IsVisible())
                {
                    this.Add(str.Trim());
                }
            }
        }

        /// <summary>
        /// A method that adds all objects.
        /// ($x in(left) + ($x in right)), e.g. Is.Union[{"A", "B"}, {"B", "C"}] = {"A", "B", "C"}
        /// </summary>
        /// <param name="enumerable">An IEnumerable.</param>
        public void Union(IEnumerable enumerable, string itemFormat = "{0}")
        {
            foreach (var obj in enumerable)
            {
                string t = string.Format(itemFormat, obj);
                // Linear Contains makes Union O(n*m), and only new items are deduplicated, not
                // items already present.
                if (!this.Contains(t))
                {
                    this.Add(t);
                }
            }
        }


        /// <summary>
        /// A method that keeps only the objects also contained in the enumerable.
        /// ($x in(left) * ($x in right)), e.g. Is.Intersect[{"A", "B"}, {"B", "C"}] = {"B"}
        /// </summary>
        /// <param name="enumerable">An IEnumerable.</param>
        public void Intersect(IEnumerable enumerable, string itemFormat = "{0}")
        {
            int index = 0;
            while (index < this.Count)
            {
                string t = this[index];
                bool found = false;
                // The enumerable is enumerated again for every element kept or removed, so it must
                // be re-enumerable.
                foreach (object obj in enumerable)
                {
                    if (string.Format(itemFormat, obj) == t)
                    {
                        found = true;
                        break;
                    }
                }

                if (!found)
                {
                    // The index does not advance after a removal, because the next element moves
                    // into this slot.
                    this.RemoveAt(index);
                }
                else
                {
                    index++;
                }
            }
        }

        /// <summary>
        /// A methods that remove all objects.
        /// </summary>
        /// <param name="enumerable">An IEnumerable.</param>
        public void RemoveAll(IEnumerable enumerable, string itemFormat = "{0}")
        {
            foreach (var obj in enumerable)
            {
                string t = string.Format(itemFormat, obj);
                this.Remove(t);
            }
        }

        /// <summary>
        /// Find the first element in the list that satisfies the specified predicate.
        /// </summary>
        /// <param name="predicate">The predicate which an element of the list must satisfy.</param>
        /// <returns>The zero-based index of the first element that satisfies the predicate; -1 if no element satisfies the predicate.</returns>
        public int IndexOf(Predicate<string> predicate)
        {
            for (int i = 0; i < this.Count; i++)
            {
                if (predicate(this[i]))
                {
                    return (i);
                }
            }

            return (-1);
        }

        /// <summary>
        /// A method to calculate the length max length of all strings in this list.
        /// </summary>
        /// <returns>The max. length of all strings in this list.</returns>
        public int CalcMaxLength()
        {
            int result = 0;
            foreach (var s in this)
            {
                // Throws if the list holds a null string.
                result = Math.Max(result, s.Length);
            }

            return (result);
        }

        /// <summary>
        /// A method to create a copy of this list.
        /// </summary>
        /// <returns>A copy of this list.</returns>
        public StringList Copy()
        {
            return (new StringList(this));
        }

        /// <summary>
        /// A method to convert the string to a human readable form.
        /// </summary>
        /// <returns>The string list in the form of "{"s1", "s2", ..., "sn"}</returns>
        public string ToSymbolString()
        {
            StringBuilder result = new StringBuilder("{");
            for (int index = 0; index < this.Count; index++)
            {
                if (index > 0)
                {
                    result.Append(", ");
                }
                // Each item is quoted and escaped via StringEx.ToSymbolString, while ToString
                // lists the items unquoted.
                result.Append(this[index].ToSymbolString());
            }
            result.Append("}");

            return (result.ToString());
        }

        /// <summary>
        /// A method to convert the string to a human readable form.
        /// </summary>
        /// <returns>The string list in the form of "{s1, s2, ..., sn}</returns>
        public override string ToString()
        {
            return IEnumerables.ToString(this, "{", ", ", "}");
        }
        #endregion

        #region ICloneable

        public virtual object Clone()
        {
            return new StringList(this);
        }
        #endregion
    }
}
