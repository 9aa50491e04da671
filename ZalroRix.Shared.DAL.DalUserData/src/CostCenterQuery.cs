/*
 * Builds CostCenter queries on a DalDBManager connection, read-only by default, or as an aliased
 * part of a join, as the prefetch delegates in CostCenter do. Load goes through
 * DalDBManager.LoadWithRetry, and the explicit string conversions round-trip a query through XML.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;

    using EntitySpaces.DynamicQuery;

    using ZalroRix.Shared.DAL.DalShared;
    using ZalroRix.Shared.Core;

    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
    public class CostCenterQuery : esCostCenterQuery
    {
        public CostCenterQuery()
        {

        }

        public CostCenterQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public CostCenterQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Sets no connection, only the alias that tells this query's columns apart from the other
        /// tables in a joined statement.
        /// </summary>
        public CostCenterQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
        }

        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "CostCenterQuery";
        }

        /// <summary>
        /// Pairs with the conversion below, so a query cast to string and back yields a
        /// CostCenterQuery again.
        /// </summary>
        public static explicit operator string(CostCenterQuery query)
        {
            return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator CostCenterQuery(string query)
        {
            return (CostCenterQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(CostCenterQuery));
        }
    }
}
