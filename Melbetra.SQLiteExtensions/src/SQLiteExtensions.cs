/*
 * Registers both collations and the LEFT function with System.Data.SQLite, which reads each
 * class's SQLiteFunction attribute for its SQL name and kind.
 */
using System.Data.SQLite;

namespace Melbetra.SQLiteExtensions
{
    public static class SQLiteExtensions
    {
        public static void Activate()
        {
            SQLiteFunction.RegisterFunction(typeof(CaseSensitiveCollation));
            SQLiteFunction.RegisterFunction(typeof(CaseInsensitiveCollation));
            SQLiteFunction.RegisterFunction(typeof(LeftFunction));
        }
    }
}
