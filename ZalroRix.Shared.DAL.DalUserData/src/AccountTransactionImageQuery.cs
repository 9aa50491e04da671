/*
 * Builds dynamic queries over account transaction images, optionally bound to a connection for a
 * chosen kind of database and open mode. Load runs through DalDBManager with the base loader
 * passed in. The explicit string conversions serialize a query to XML and read it back, so it can
 * be passed as text.
 */
using System;
using ZalroRix.Shared.DAL.DalShared;

using EntitySpaces.Interfaces;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class AccountTransactionImageQuery : esAccountTransactionImageQuery
	{
        public AccountTransactionImageQuery()
		{

		}

        public AccountTransactionImageQuery(Core.KindOfDB kindOfDB)
        {
            // When only a database kind is given, the connection is opened read-only.
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, Core.DbOpenMode.ReadOnly);
        }

        public AccountTransactionImageQuery(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        public AccountTransactionImageQuery(string joinAlias)
		{
			// The alias names this query inside joins, and this constructor leaves the connection
			// as the base provides it.
			this.es.JoinAlias = joinAlias;
		}

        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "AccountTransactionImageQuery";
		}

        public static explicit operator string(AccountTransactionImageQuery query)
        {
            return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml((EntitySpaces.DynamicQuery.esDynamicQuerySerializable)query);
        }

        public static explicit operator AccountTransactionImageQuery(string query)
        {
            return (AccountTransactionImageQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(AccountTransactionImageQuery));
        }


    }

}
