/*
 * Builds dynamic queries over EDocNode rows, either bound to a database by KindOfDB and DbOpenMode
 * or given a join alias for use inside another query. Load runs through DalDBManager's retry
 * wrapper, and explicit string conversions turn a query into XML and back.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    using System;
    using System.Diagnostics;
    using EntitySpaces.Core;
    using EntitySpaces.Interfaces;
    using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;


    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
    public class EDocNodeQuery : esEDocNodeQuery
    {
        public EDocNodeQuery()
        {

        }

        public EDocNodeQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB);
        }

        public EDocNodeQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
        }

        public EDocNodeQuery(string joinAlias)
        {
            // Meant for a query joined into another one; this constructor sets no connection.
            es.JoinAlias = joinAlias;
        }

        public override bool Load()
        {
            // base.Load is handed over as a delegate so the wrapper can run the load itself.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "EDocNodeQuery";
        }

        public static explicit operator string(EDocNodeQuery query)
        {
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator EDocNodeQuery(string query)
        {
            return (EDocNodeQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(EDocNodeQuery));
        }
    }
}
