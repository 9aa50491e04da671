/*
 * Builds dynamic queries over EDocPackage rows, optionally bound to a database through KindOfDB
 * and DbOpenMode. Every constructor except the parameterless one gives the query the join alias
 * "aePackage" unless an explicit alias replaces it. Load goes through DalDBManager's retry
 * wrapper, and explicit conversions serialize to and from XML.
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
    public class EDocPackageQuery : esEDocPackageQuery
    {
        public EDocPackageQuery()
        {

        }

        public EDocPackageQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB);
            Initialize();
        }

        public EDocPackageQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }

        public EDocPackageQuery(string joinAlias)
        {
            // Initialize must run before the assignment, or it would overwrite the caller's alias;
            // new EDocPackageQuery("p1") ends with JoinAlias "p1".
            Initialize();
            es.JoinAlias = joinAlias;
        }

        private void Initialize()
        {
            base.es.JoinAlias = "aePackage";
        }

        public override bool Load()
        {
            // base.Load is handed over as a delegate so the wrapper can run the load itself.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            return "EDocPackageQuery";
        }

        public static explicit operator string(EDocPackageQuery query)
        {
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator EDocPackageQuery(string query)
        {
            return (EDocPackageQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(EDocPackageQuery));
        }
    }
}
