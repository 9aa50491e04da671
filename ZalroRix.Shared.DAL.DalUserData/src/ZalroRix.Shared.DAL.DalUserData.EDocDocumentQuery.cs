/*
 * Builds and runs EntitySpaces queries over document rows. The constructors that take a KindOfDB
 * set the es2 connection for that database and then the default join alias, while the
 * parameterless one leaves both untouched. Load wraps base.Load in DalDBManager.LoadWithRetry, and
 * the explicit string casts serialize a query to XML and rebuild it.
 */
using System;
using ZalroRix.Shared.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{			
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
    public class EDocDocumentQuery : esEDocDocumentQuery
    {
        public EDocDocumentQuery():base()
        {
        }

        public EDocDocumentQuery(KindOfDB kindOfDB):base()
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es2.Connection, kindOfDB, DbOpenMode.Default);
            Initialize();
        }

        public EDocDocumentQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode):base()
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }

        public EDocDocumentQuery(string joinAlias) : base()
        {
            // Initialize runs first so that the alias passed in, not the default, is the one kept.
            Initialize();
            this.es.JoinAlias = joinAlias;
        }

        private void Initialize()
        {
            this.es.JoinAlias = "aeDoc";
        }

        public override bool Load()
        {
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
        }

        #region Accessor

        protected override string GetQueryName()
        {
            return "EDocDocumentQuery";
        }

        public static explicit operator string(EDocDocumentQuery query)
        {
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator EDocDocumentQuery(string query)
        {
            return (EDocDocumentQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(EDocDocumentQuery));
        }

        #endregion
    }
}
