/*
 * Builds and runs QR invoice queries. The KindOfDB constructors configure the connection on
 * es2.Connection through DalDBManager, and the alias constructor prepares the query for joins.
 * Load goes through DalDBManager.LoadWithRetry, and explicit operators convert the query to and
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
	public class QrInvoiceQuery : esQrInvoiceQuery
	{
        public QrInvoiceQuery()
        {
        }

        public QrInvoiceQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, DbOpenMode.Standard);
        }

        public QrInvoiceQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

        public QrInvoiceQuery(string joinAlias)
        {
            // Sets only the join alias; no connection is configured.
            base.es.JoinAlias = joinAlias;
        }

        /// <summary>
        /// Load query (with retry)
        /// </summary>
        public override bool Load()
        {
            // base.Load is the operation the retry helper runs.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "QrInvoiceQuery";
        }

        public static explicit operator string(QrInvoiceQuery query)
        {
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator QrInvoiceQuery(string query)
        {
            // Throws InvalidCastException if the XML deserializes to another query type.
            return (QrInvoiceQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(QrInvoiceQuery));
        }
	}
}
