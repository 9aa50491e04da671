/*
 * Query for Contract rows, used by ContractCollection.LoadAllRelevant, whose KindOfDB constructors
 * set the connection string through DalDBManager and whose Load goes through
 * DalDBManager.LoadWithRetry. Explicit string casts convert a query to XML and back through
 * SerializeHelper.
 */
using System;
using System.Diagnostics;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
    public class ContractQuery : esContractQuery
    {
        public ContractQuery()
        {
            ;
        }

        /// <summary>
        /// Uses DbOpenMode.DatabaseDefault; pass a DbOpenMode to the next constructor to choose
        /// another mode.
        /// </summary>
        public ContractQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.DatabaseDefault);
        }

        public ContractQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        public ContractQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
        }

        /// <summary>
        /// Every Load of this query type, filtered ones included, goes through the retry helper.
        /// </summary>
        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return ("ContractQuery");
        }

        public static explicit operator string(ContractQuery query)
        {
            return (esDynamicQuerySerializable.SerializeHelper.ToXml(query));
        }

        public static explicit operator ContractQuery(string query)
        {
            return ((ContractQuery)(esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(ContractQuery))));
        }
    }
}
