/*
 * Supplies the SQLite collation UTF8CS, which orders text by Swiss German culture rules with case
 * significant.
 */
using System.Data.SQLite;
using System.Globalization;

namespace Melbetra.SQLiteExtensions
{
    [SQLiteFunction(Name = "UTF8CS", FuncType = FunctionType.Collation)]
    public class CaseSensitiveCollation : SQLiteFunction
    {
        private static readonly CultureInfo CultureInfo = CultureInfo.CreateSpecificCulture("de-CH");

        public override int Compare(string x, string y)
        {
            // The comparison is culture-aware rather than ordinal, and 'a' and 'A' compare
            // unequal.
            return string.Compare(x, y, CultureInfo, CompareOptions.None);
        }
    }
}
