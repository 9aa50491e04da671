/*
 * Query type for the AccountTransactionDetail table, with constructors that pick the database
 * through DalDBManager on es2.Connection or set a join alias. Load runs through a retry helper
 * with base.Load as the actual load. Explicit string conversions turn a query into XML and back
 * with the EntitySpaces serialize helper.
 */
using System;
using System.Data.SqlClient;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using System.Diagnostics;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
	public class AccountTransactionDetailQuery : esAccountTransactionDetailQuery
	{
        #region Constructors

        public AccountTransactionDetailQuery()
        {

        }

        public AccountTransactionDetailQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            // Sets the connection on es2, unlike the entity and collection, which use es.
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB);
        }

        public AccountTransactionDetailQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
        }
        
        /// <summary>
        /// Sets only the join alias, for use of this query as a joined sub-query; the connection is
        /// left untouched.
        /// </summary>
        public AccountTransactionDetailQuery(string joinAlias)
        {
            es.JoinAlias = joinAlias;
        }

        #endregion

        #region Load

        public override bool Load()
        {
            // Passes base.Load as a delegate, so the retry helper decides when and how often the
            // actual load runs.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }
        #endregion

        protected override string GetQueryName()
        {
            return "AccountTransactionDetailQuery";
        }

        #region Static Quick Access Methods

        public static explicit operator string(AccountTransactionDetailQuery query)
        {
            // The XML form can be turned back into a query by the reverse conversion below, which
            // must read it as this query type.
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator AccountTransactionDetailQuery(string query)
        {
            return (AccountTransactionDetailQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(AccountTransactionDetailQuery));
        }

        #endregion
    }
}
