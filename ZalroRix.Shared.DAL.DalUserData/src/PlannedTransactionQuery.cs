/*
 * Builds and runs queries over planned transactions, following the same pattern as the description
 * query. The KindOfDB constructors set the connection via DalDBManager on es2.Connection. The
 * alias constructor prepares the query for joins. Load runs through the retry helper, and explicit
 * conversions round-trip the query as XML.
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
    public class PlannedTransactionQuery : esPlannedTransactionQuery
    {
        public PlannedTransactionQuery()
        {
        }

        public PlannedTransactionQuery(KindOfDB kindOfDB)
        {
            // Standard mode is used unless the two-argument constructor supplies another.
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, DbOpenMode.Standard);
        }

        public PlannedTransactionQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

        public PlannedTransactionQuery(string joinAlias)
        {
            // No connection is set; the alias names this query when it is joined to another.
            base.es.JoinAlias = joinAlias;
        }

        /// <summary>
        /// Load query (with retry)
        /// </summary>
        public override bool Load()
        {
            // base.Load is passed as a delegate so the helper, not this override, performs the
            // real load.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "PlannedTransactionQuery";
        }

        public static explicit operator string(PlannedTransactionQuery query)
        {
            // The XML from this operator is what the string-to-query operator below reads back.
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator PlannedTransactionQuery(string query)
        {
            // Throws InvalidCastException if the XML describes another query type.
            return (PlannedTransactionQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(PlannedTransactionQuery));
        }
    }
}
