/*
 * Defines the SQLite collation UNACCENTED, which compares text by the invariant culture while
 * ignoring non-spacing marks, so "café" equals "cafe". Case still matters.
 */
using System;
using System.Data.SQLite;
using System.Globalization;

namespace ZalroRix.Shared.DAL.DalShared
{
	[SQLiteFunction(Name="UNACCENTED", FuncType=FunctionType.Collation)]
	public class UnaccentedCollation : SQLiteFunction
	{
		public override int Compare(string param1, string param2)
		{
			return String.Compare(param1, param2, CultureInfo.InvariantCulture, CompareOptions.IgnoreNonSpace);
		}

		public static void Register()
		{
			RegisterFunction(typeof(UnaccentedCollation));
		}
	}
}
