using System;
using System.Data.Common;
using System.Globalization;

namespace ZalroRix.Shared.Core
{
	public static class DbConnections
	{
		/// <summary>
		/// Возвращает строку с литеральным представлением значения переданного в СУБД.
		/// </summary>
		public static string GetSQLOfValue(this DbConnection connection, object clrValue)
		{
			if (clrValue is null)
				return "NULL";

			if ( clrValue.GetType() == typeof(string))
			{
				string s = ((string)clrValue).TrimEnd();
				s = StringEx.Apostrophize(s.Replace("'", "''"));
				return s;
			}
			if (clrValue.GetType() == typeof(DateTime))
			{
				return StringEx.Apostrophize(((DateTime)clrValue).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture));
			}
			if (clrValue.GetType() == typeof(Guid))
			{
				return StringEx.Apostrophize(((Guid)clrValue).ToString());
			}
			if (clrValue.GetType() == typeof(bool))
			{
				bool b = (bool)clrValue;
				return b ? "1" : "0";
			}
			return Convert.ToString(clrValue, CultureInfo.InvariantCulture);
		}
	}
}
