/*
 * Query for ContractDtaProtocol rows: KindOfDB constructors set the connection string on
 * es2.Connection through DalDBManager, Load is routed through DalDBManager.LoadWithRetry, and the
 * explicit string casts serialize the query to XML and back through SerializeHelper.
 */
using System;
using System.Diagnostics;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
	public class ContractDtaProtocolQuery : esContractDtaProtocolQuery
    {
        public ContractDtaProtocolQuery()
        {
            ;
        }

        public ContractDtaProtocolQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.DatabaseDefault);
        }

        public ContractDtaProtocolQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Sets a join alias only; this constructor sets no connection string.
        /// </summary>
        public ContractDtaProtocolQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
        }

        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return ("ContractDtaProtocolQuery");
        }

        public static explicit operator string(ContractDtaProtocolQuery query)
        {
            return (esDynamicQuerySerializable.SerializeHelper.ToXml(query));
        }

        /// <summary>
        /// The result is cast to ContractDtaProtocolQuery, so XML describing another query type
        /// fails here.
        /// </summary>
        public static explicit operator ContractDtaProtocolQuery(string query)
        {
            return ((ContractDtaProtocolQuery)(esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(ContractDtaProtocolQuery))));
        }
    }
}
