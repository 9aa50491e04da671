/*
 * Query for ContractDtaOrder rows whose KindOfDB constructors set the connection string through
 * DalDBManager, whose Load goes through DalDBManager.LoadWithRetry, and whose explicit string
 * casts turn a query into XML and back through SerializeHelper.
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
	public class ContractDtaOrderQuery : esContractDtaOrderQuery
    {
        public ContractDtaOrderQuery()
        {
            ;
        }

        public ContractDtaOrderQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.DatabaseDefault);
        }

        public ContractDtaOrderQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Sets only a join alias and no connection string.
        /// </summary>
        public ContractDtaOrderQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
        }

        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return ("ContractDtaOrderQuery");
        }

        public static explicit operator string(ContractDtaOrderQuery query)
        {
            return (esDynamicQuerySerializable.SerializeHelper.ToXml(query));
        }

        /// <summary>
        /// The cast to ContractDtaOrderQuery fails if the XML holds a query of another type.
        /// </summary>
        public static explicit operator ContractDtaOrderQuery(string query)
        {
            return ((ContractDtaOrderQuery)(esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(ContractDtaOrderQuery))));
        }
    }
}
