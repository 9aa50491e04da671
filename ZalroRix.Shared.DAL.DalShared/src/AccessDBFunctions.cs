using System;
using System.Data.OleDb;

using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// Helpers for Jet 4.0 databases that need a database password.
	/// </summary>
	public class AccessDBFunctions
	{
		/// <summary>
		/// Model - Jet 4.0; using empty password
		/// changes database default password from password to empty string
		/// </summary>
		/// <param name="destPath"></param>
		/// <param name="password"></param>
		/// <returns></returns>
		public static bool RemoveDatabasePassword(string destPath, string password)
		{
			// Mode=12 requests exclusive access, which Jet requires before it accepts ALTER
			// DATABASE PASSWORD.
			using (var conn = new OleDbConnection(string.Format("Provider=Microsoft.Jet.OLEDB.4.0;Data Source={0}; Jet OLEDB:Database Password={1};Mode=12", destPath, password)))
			{
				try
				{
					// Jet syntax is new password first, then old, so the empty first value clears
					// the password.
					var cmd = new OleDbCommand(string.Format("ALTER DATABASE PASSWORD [{0}] [{1}]", string.Empty, password), conn);
					conn.Open();
					cmd.ExecuteNonQuery();
					conn.Close();
					return true;
				}
				catch (Exception e)
				{
					Utilities.LogException(e);
					return false;
				}
			}
		}
	}
}
