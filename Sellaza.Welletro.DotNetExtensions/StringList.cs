using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DotNetExtensions
{
    /// <summary>
    /// A list of strings that can be cloned.
    /// </summary>
    [Serializable]
    public class StringList : List<string>, ICloneable
    {
        public StringList()
        {
        }

        public StringList(params string[] values)
            : base(values)
        {
        }

        public StringList(IEnumerable<string> values)
            : base(values)
        {
        }

        public object Clone()
        {
            // Clone copies the list into a new StringList; the strings themselves are shared,
            // being immutable.
            return new StringList(this);
        }
    }
}
