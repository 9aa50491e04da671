/*
 * Builds dynamic queries over account transactions like the image query, but the constructors that
 * take a database kind or an alias also apply the default join alias "actq". Load goes through
 * DalDBManager with the base loader, and explicit string conversions serialize the query to XML
 * and back.
 */
using System;
using ZalroRix.Shared.DAL.DalShared;

using EntitySpaces.Interfaces;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class AccountTransactionQuery : esAccountTransactionQuery
	{
        /// <summary>
        /// This constructor skips Initialize, so no default alias is set.
        /// </summary>
        public AccountTransactionQuery()
		{

		}

        public AccountTransactionQuery(Core.KindOfDB kindOfDB)
        {
            // A database kind alone selects a read-only connection.
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, Core.DbOpenMode.ReadOnly);
            Initialize();
        }

        public AccountTransactionQuery(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }

        public AccountTransactionQuery(string joinAlias)
		{
			// Initialize runs first so that the caller's alias replaces the default; in the other
			// order every such query would end up aliased as actq.
			Initialize();
			this.es.JoinAlias = joinAlias;
		}

        private void Initialize()
        {
            this.es.JoinAlias = "actq";           
        }

        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "AccountTransactionQuery";
		}

        public static explicit operator string(AccountTransactionQuery query)
        {
            return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml((EntitySpaces.DynamicQuery.esDynamicQuerySerializable)query);
        }

        public static explicit operator AccountTransactionQuery(string query)
        {
            return (AccountTransactionQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(AccountTransactionQuery));
        }

    }

}
