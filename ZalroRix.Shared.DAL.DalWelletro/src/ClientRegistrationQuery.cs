/*
 * Dynamic query type for client registration rows. Constructors taking a KindOfDB set the
 * connection on es2, and the joinAlias constructor only names the query for joins. Load runs the
 * base load through DalDBManager's retry helper. Explicit conversions turn a query into an XML
 * string and back.
 */
using System;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalWelletro
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
    public class ClientRegistrationQuery : esClientRegistrationQuery
    {
        #region Public Constructors

        /// <exclude></exclude>
        public ClientRegistrationQuery()
            : base()
        {
        }

        #endregion

        #region Public Constructors

        /// <exclude></exclude>
        public ClientRegistrationQuery(KindOfDB kindOfDB)
            : base()
        {
            // The connection is set on es2 here, while the join alias below is kept on es.
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.Normal);
        }

        #endregion

        #region Public Constructors

        /// <exclude></exclude>
        public ClientRegistrationQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
            : base()
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        #endregion

        #region Public Constructors

        /// <exclude></exclude>
        public ClientRegistrationQuery(string joinAlias)
            : base()
        {
            // Sets only the alias; this constructor applies no DalDBManager connection.
            this.es.JoinAlias = joinAlias;
        }

        #endregion

        #region Load with Retry

        /// <exclude></exclude>
        public override bool Load()
        {
            // base.Load is handed over as a delegate so the helper can retry the real load without
            // re-entering this override.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        #endregion

        #region Utility Methods

        #region GetQueryName

        /// <exclude></exclude>
        protected override string GetQueryName()
        {
            return "ClientRegistrationQuery";
        }

        #endregion



        #region Explicit Queries

        /// <exclude></exclude>
        public static explicit operator string(ClientRegistrationQuery query)
        {
            // Serializes the query to an XML string, which the reverse operator below turns back
            // into a query.
            return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        /// <exclude></exclude>
        public static explicit operator ClientRegistrationQuery(string query)
        {
            // The result of FromXml is cast, so an object of another type would raise
            // InvalidCastException.
            return (ClientRegistrationQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(ClientRegistrationQuery));
        }

        #endregion

        #endregion
    }
}
