/*
 * Two string helpers: one cuts out the text between a start marker and the next end marker, and
 * the other splits a long code into groups of three characters counted from the right.
 */
using Sellaza.Welletro.Valnerel.DataContracts;
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Common.Util
{
    public static class StringUtil
    {
        public static string ExtractSubString(string str, string start, string end, int startIndex = 0)
        {
            // Returns null when either marker is missing. For example, str "a[bc]d" with start "["
            // and end "]" gives "bc".
            var startingPos = str.IndexOf(start, startIndex, StringComparison.Ordinal);
            if (startingPos == -1)
                return null;
            // The end search begins after the start marker, so the end cannot overlap it.
            var endingPost = str.IndexOf(end, startingPos + start.Length, StringComparison.Ordinal);
            if (endingPost == -1)
                return null;
            startingPos = startingPos + start.Length;
            // Guard only; the end search already starts after the start marker.
            if (startingPos > endingPost)
                return null;
            return str.Substring(startingPos, endingPost - startingPos);
        }

        public static string FormatLongChallengeCode(string code)
        {
            // Codes of five characters or fewer are returned unchanged.
            if (code.Length > 5)
            {
                var chArray = code.ToCharArray();
                Array.Reverse(chArray);
                code = new string(chArray);
                // The loop body is empty; the iterator inserts a space at index 3 of the reversed
                // text and then every 4 positions. The length test sees the lengthened string, so
                // no trailing space appears. For example, "1234567" reverses to "7654321", becomes
                // "765 432 1", and reverses back to "1 234 567".
                for (var index = 3; index < code.Length; code = code.Insert(index, " "), index = index + 4)
                {
                }
                var charArray = code.ToCharArray();
                Array.Reverse(charArray);
                code = new string(charArray);
            }
            return code;
        }
    }
}
