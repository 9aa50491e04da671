/*
 * Builds and runs EntitySpaces queries over the document-file link rows. The constructors that
 * take a KindOfDB point the query's es2 connection at that database and then set the default join
 * alias. The parameterless constructor changes neither. Load goes through
 * DalDBManager.LoadWithRetry, and the explicit string conversions turn a query into XML and back.
 */
using System;
using ZalroRix.Shared.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{			
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
    public class EDocDocumentFileQuery : esEDocDocumentFileQuery
    {
        public EDocDocumentFileQuery():base()
        {
        }

        public EDocDocumentFileQuery(KindOfDB kindOfDB):base()
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es2.Connection, kindOfDB, DbOpenMode.Default);
            Initialize();
        }

        public EDocDocumentFileQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode):base()
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }

        public EDocDocumentFileQuery(string joinAlias) : base()
        {
            // Initialize has to run before the assignment below, or it would replace the caller's
            // alias with the default.
            Initialize();
            this.es.JoinAlias = joinAlias;
        }

        private void Initialize()
        {
            this.es.JoinAlias = "aeDocDocumenFile";
        }

        public override bool Load()
        {
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
        }

        #region Accessor

        protected override string GetQueryName()
        {
            return "EDocDocumentFileQuery";
        }

        public static explicit operator string(EDocDocumentFileQuery query)
        {
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator EDocDocumentFileQuery(string query)
        {
            return (EDocDocumentFileQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(EDocDocumentFileQuery));
        }

        #endregion
    }
}
