/*
 * Builds dynamic queries over finance links, optionally on a chosen UserData connection or under a
 * join alias. Load runs through DalDBManager's retry helper, and explicit casts convert a query to
 * and from XML text.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Diagnostics;
	using System.Xml.Serialization;
	using System.Data.SqlClient;


	using EntitySpaces.Interfaces;
	using EntitySpaces.Core;
	using EntitySpaces.DynamicQuery;

	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;

	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class FinanceLinksQuery : esFinanceLinksQuery
	{
		public FinanceLinksQuery()
		{
		}

		public FinanceLinksQuery(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB);
		}

		public FinanceLinksQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// For use when this query takes part in a join; only the alias is set, not a connection.
		/// </summary>
		public FinanceLinksQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
			return DalDBManager.LoadWithRetry(this, base.Load);
		}

		protected override string GetQueryName()
		{
			return "FinanceLinksQuery";
		}

		/// <summary>
		/// Casting to string serializes the query to XML; casting that string back rebuilds a
		/// FinanceLinksQuery.
		/// </summary>
		public static explicit operator string(FinanceLinksQuery query)
		{
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		public static explicit operator FinanceLinksQuery(string query)
		{
			return (FinanceLinksQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(FinanceLinksQuery));
		}
	}
}
