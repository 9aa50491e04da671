/*
 * Builds and runs queries over planned transaction descriptions. The constructors either configure
 * the connection through DalDBManager or set only a join alias for use inside another query. Load
 * goes through DalDBManager.LoadWithRetry. The explicit string operators convert a query to and
 * from XML.
 */
using System;
using System.Diagnostics;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
    public class PlannedTransactionDescriptionQuery : esPlannedTransactionDescriptionQuery
    {
        public PlannedTransactionDescriptionQuery()
        {
        }

        public PlannedTransactionDescriptionQuery(KindOfDB kindOfDB)
        {
            // The connection lives on es2.Connection for queries, unlike entities, which use
            // es.Connection.
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, DbOpenMode.Standard);
        }

        public PlannedTransactionDescriptionQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

        public PlannedTransactionDescriptionQuery(string joinAlias)
        {
            // Sets only the join alias and no connection, so this query is meant to join another
            // query rather than load on its own.
            base.es.JoinAlias = joinAlias;
        }

        /// <summary>
        /// Load query (with retry)
        /// </summary>
        public override bool Load()
        {
            // base.Load is handed to the helper as the operation to run.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "PlannedTransactionDescriptionQuery";
        }

        public static explicit operator string(PlannedTransactionDescriptionQuery query)
        {
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator PlannedTransactionDescriptionQuery(string query)
        {
            // The direct cast throws InvalidCastException if the XML deserializes to another query
            // type.
            return (PlannedTransactionDescriptionQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(PlannedTransactionDescriptionQuery));
        }
    }
}
