/*
 * Implements a SQL LEFT scalar that returns the first N characters of a value, or the first N
 * bytes of a blob.
 */
using System;
using System.Data.SQLite;

namespace Melbetra.SQLiteExtensions
{
    /// <summary>
    /// Arguments = -1 lets SQLite accept any argument count, but only the first two are read.
    /// </summary>
    [SQLiteFunction(Name = "LEFT", Arguments = -1, FuncType = FunctionType.Scalar)]
    public class LeftFunction : SQLiteFunction
    {
        public override object Invoke(object[] args)
        {
            // A NULL value or a NULL length gives NULL.
            if (args[0] == DBNull.Value || args[1] == DBNull.Value)
            {
                return DBNull.Value;
            }
            int length = Convert.ToInt32(args[1]);
            
            if (args[0].GetType() == typeof(byte[]))
            {
                byte[] orig = (byte[])args[0];
                if (length >= orig.Length)
                {
                    // A length that reaches or passes the end returns the original array itself.
                    return orig;
                }

                byte[] res = new byte[length];
                Array.Copy(orig, res, length);
                return res;
            }
            else
            {
                // Non-blob values such as integers are turned into text first, so LEFT(12345, 2)
                // gives "12".
                string orig = Convert.ToString(args[0]);
                if (length >= orig.Length)
                {
                    return orig;
                }
                return orig.Substring(0, length);
            }
            
        }
    }

}
