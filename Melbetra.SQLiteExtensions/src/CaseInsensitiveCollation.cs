/*
 * Supplies the SQLite collation UNACCENTED, which orders text case-insensitively under Swiss
 * German culture rules.
 */
using System.Data.SQLite;
using System.Globalization;

namespace Melbetra.SQLiteExtensions
{
    [SQLiteFunction(Name = "UNACCENTED", FuncType = FunctionType.Collation)]
    public class CaseInsensitiveCollation : SQLiteFunction
    {
        private static readonly CultureInfo CultureInfo = CultureInfo.CreateSpecificCulture("de-CH");

        public override int Compare(string x, string y)
        {
            // Only case is ignored: 'a' equals 'A', yet 'ä' still differs from 'a'.
            return string.Compare(x, y, CultureInfo, CompareOptions.IgnoreCase);
        }
    }
}
