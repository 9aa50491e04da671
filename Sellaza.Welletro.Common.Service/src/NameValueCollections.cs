/*
 * Extension methods that look up a key in a NameValueCollection and fill a string, int or bool by
 * reference, returning whether the key was found and, for int and bool, whether it parsed.
 */
using Sellaza.Welletro.DotNetExtensions;
using System.Collections.Specialized;
using System.Linq;

namespace Sellaza.Welletro.Common.Service
{
    public static class NameValueCollections
    {
        public static bool ContainsKey(this NameValueCollection nameValueCollection, string key)
        {
            // Searches AllKeys linearly with default string equality, which is case-sensitive.
            return nameValueCollection.AllKeys.Contains(key);
        }

        public static bool TryGetValue(this NameValueCollection nameValueCollection, string key, ref string value)
        {
            if (nameValueCollection.ContainsKey(key))
            {
                value = nameValueCollection[key];
                return true;
            }
            else
            {
                // Unlike the int and bool overloads, a missing key clears value to null, so a
                // string default does not survive.
                value = null;
                return false;
            }
        }

        public static bool TryGetValue(this NameValueCollection nameValueCollection, string key, ref int value)
        {
            if (nameValueCollection.ContainsKey(key))
            {
                string v2 = nameValueCollection[key];
                // Returns the result of Ints.TryParse; a missing key returns false and leaves
                // value untouched, so a preset default survives.
                return Ints.TryParse(v2, ref value);
            }
            else
                return false;
        }

        public static bool TryGetValue(this NameValueCollection nameValueCollection, string key, ref bool value)
        {
            if (nameValueCollection.ContainsKey(key))
            {
                string v2 = nameValueCollection[key];
                return Bools.TryParse(v2, ref value);
            }
            else
                return false;
        }
    }
}
