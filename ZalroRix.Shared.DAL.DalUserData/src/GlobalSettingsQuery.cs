/*
 * Builds dynamic queries over GlobalSettings rows, optionally on a chosen UserData connection or
 * under a join alias. Load goes through DalDBManager's retry helper, and explicit casts turn a
 * query into XML text and back.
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
	public class GlobalSettingsQuery : esGlobalSettingsQuery
	{
		public GlobalSettingsQuery()
		{
		}

		public GlobalSettingsQuery(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB);
		}

		public GlobalSettingsQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Sets only the join alias; this constructor sets no connection.
		/// </summary>
		public GlobalSettingsQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
			return DalDBManager.LoadWithRetry(this, base.Load);
		}

		protected override string GetQueryName()
		{
			return "GlobalSettingsQuery";
		}

		/// <summary>
		/// Casting to string serializes the query to XML; casting that XML string back yields a new
		/// GlobalSettingsQuery.
		/// </summary>
		public static explicit operator string(GlobalSettingsQuery query)
		{
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		public static explicit operator GlobalSettingsQuery(string query)
		{
			return (GlobalSettingsQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(GlobalSettingsQuery));
		}
	}
}
