/*
 * Builds dynamic queries over AccountParameter and sets their connection through es2 from a
 * KindOfDB, or sets a join alias for use inside joins. Load wraps the base loader in the retry
 * helper, and explicit string casts convert a query to and from XML.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Diagnostics;
	using System.Data.SqlClient;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;

	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class AccountParameterQuery : esAccountParameterQuery
	{
		public AccountParameterQuery()
		{

		}

		public AccountParameterQuery(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB,
				DbOpenMode.ForReadOnly);
		}

		public AccountParameterQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}
		

		public AccountParameterQuery(string joinAlias)
		{
			// Only the alias is set; the connection comes later, for example from an entity's
			// InitQuery when the query has none.
			this.es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
			return DalDBManager.LoadWithRetry(this, base.Load);
		}


		protected override string GetQueryName()
		{
			return "AccountParameterQuery";
		}


		#region Explicit Casts (Xml Serialization helpers)
		public static explicit operator string(AccountParameterQuery query)
		{
			return SerializeHelper.ToXml(query);
		}

		public static explicit operator AccountParameterQuery(string query)
		{
			return (AccountParameterQuery)SerializeHelper.FromXml(query, typeof(AccountParameterQuery ));
		}
        #endregion

	}
}
