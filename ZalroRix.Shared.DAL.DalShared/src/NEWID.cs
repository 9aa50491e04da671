using System;
using System.Data.SQLite;

namespace ZalroRix.Shared.DAL.DalShared
{
    /// <summary>
    /// Generates a new GUID in SQL-Form (lower case)
    /// </summary>
    [SQLiteFunction(Name = "NEWID", Arguments = 0, FuncType = FunctionType.Scalar)]
    public class NEWID : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            // Guid.ToString gives lowercase hex already; ToLower keeps the text form fixed, for
            // example "3f2504e0-4f89-11d3-9a0c-0305e82c3301".
            return Guid.NewGuid().ToString().ToLower();
        }

        public static void Register()
        {
            RegisterFunction(typeof(NEWID));
        }
    }
}
