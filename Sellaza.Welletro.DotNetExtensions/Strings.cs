using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Sellaza.Welletro.DotNetExtensions
{
    /// <summary>
    /// String helpers, most of them usable as extension methods.
    /// </summary>
    public static class Strings
    {
        /// <summary>
        /// True when the text holds at least one character that is not white space.
        /// </summary>
        public static bool IsVisible(this string text)
        {
            return !string.IsNullOrWhiteSpace(text);
        }

        public static bool IsInvisible(this string text)
        {
            return string.IsNullOrWhiteSpace(text);
        }

        /// <summary>
        /// The first length characters, or the whole text when it is shorter.
        /// </summary>
        public static string Left(this string text, int length)
        {
            if (text == null) return null;
            return text.Length <= length ? text : text.Substring(0, length);
        }

        /// <summary>
        /// The text in double quotes, inner double quotes doubled.
        /// </summary>
        public static string Quote(this string text)
        {
            return "\"" + (text ?? string.Empty).Replace("\"", "\"\"") + "\"";
        }

        /// <summary>
        /// Joins the visible values with the separator; null and blank values are left out.
        /// </summary>
        public static string Join(string separator, params object[] values)
        {
            return string.Join(separator, values.Select(v => Convert.ToString(v)).Where(v => v.IsVisible()));
        }

        /// <summary>
        /// Every line formatted with format (e.g. "{0}" or "- {0}"), one after the other.
        /// </summary>
        public static string ToText(this IEnumerable<string> lines, string format)
        {
            var text = new StringBuilder();
            foreach (var line in lines)
            {
                text.AppendFormat(format, line);
            }
            return text.ToString();
        }

        /// <summary>
        /// Replaces the leading blanks of every line: each indentation step of oldIndent blanks becomes newIndent blanks.
        /// </summary>
        public static string ChangeIndentation(string text, int oldIndent, int newIndent)
        {
            if (text == null) return null;
            var lines = text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
            for (var i = 0; i < lines.Length; i++)
            {
                var line = lines[i];
                var blanks = line.Length - line.TrimStart(' ').Length;
                var steps = oldIndent > 0 ? blanks / oldIndent : 0;
                var rest = blanks - steps * oldIndent;
                lines[i] = new string(' ', steps * newIndent + rest) + line.Substring(blanks);
            }
            return string.Join(Environment.NewLine, lines);
        }
    }
}
