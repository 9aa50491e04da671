using System;
using System.Data.SqlClient;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalWelletro
{
    /// <summary>
    /// Represents the VersionQuery class.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
    public class VersionQuery : esVersionQuery
    {
        #region Methods

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public VersionQuery() { }

        /// <summary>
        /// Creates a new instance and binds it to the given KindOfDB enumeration.
        /// </summary>
        public VersionQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            // A query's connection lives on es2. Without a KindOfDB argument the access is
            // read-only.
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.RO);
        }

        /// <summary>
        /// Creates a new instance and binds it to the given KindOfDB enumeration.
        /// </summary>
        /// <param name="kindOfDB">Enumeration value of the database.</param>
        /// <param name="dbOpenMode">Enumeration (Read only or write access of database).</param>
        public VersionQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Creates a new instance and sets a join alias for this query.
        /// </summary>
        /// <param name="joinAlias">Join alias.</param>
        public VersionQuery(string joinAlias)
        {
            // Sets only the join alias and no connection. The owning entity supplies the
            // connection later.
            base.es.JoinAlias = joinAlias;
        }

        /// <summary>
        /// Loads are routed through the shared retry helper.
        /// </summary>
        public override bool Load() => DalDBManager.LoadWithRetry(this, base.Load);

        protected override string GetQueryName()
        {
            return "VersionQuery";
        }

        /// <summary>
        /// Returns the xml string representation of the supplied VersionQuery instance.
        /// </summary>
        public static explicit operator string(VersionQuery query)
        {
            // Round-trips the query through XML. The cast back must name this query type.
            return (esDynamicQuerySerializable.SerializeHelper.ToXml(query));
        }

        /// <summary>
        /// Returns the VersionQuery instance represented by the supplied xml string.
        /// </summary>
        public static explicit operator VersionQuery(string query)
        {
            return (VersionQuery)(esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VersionQuery)));
        }

        #endregion
    }
}
