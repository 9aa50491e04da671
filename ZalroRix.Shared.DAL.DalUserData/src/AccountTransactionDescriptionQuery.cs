/*
 * Builds dynamic queries over AccountTransactionDescription rows: constructors either set the
 * query's connection for a database kind through DalDBManager or give the query a join alias. Load
 * runs through DalDBManager's retry helper, and explicit conversions turn a query into an XML
 * string and back.
 */
using System;
using System.Diagnostics;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class AccountTransactionDescriptionQuery : esAccountTransactionDescriptionQuery
	{
		public AccountTransactionDescriptionQuery()
		{

		}

		public AccountTransactionDescriptionQuery(KindOfDB kindOfDB) {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB);
        }

        public AccountTransactionDescriptionQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// The alias names this table in joins; the description helpers create it as "atd" and pass
		/// it to a collection's Load rather than loading it directly.
		/// </summary>
		public AccountTransactionDescriptionQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "AccountTransactionDescriptionQuery";
		}
		
		public static explicit operator string(AccountTransactionDescriptionQuery query)
		{
			return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		public static explicit operator AccountTransactionDescriptionQuery(string query)
		{
			// FromXml is given this query type, so its result can be cast back to
			// AccountTransactionDescriptionQuery.
			return (AccountTransactionDescriptionQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(AccountTransactionDescriptionQuery));
		}
		
	}
}
