using System;
using System.Data.SqlClient;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalWelletro
{
    /// <summary>
    /// Represents the ProductInformationQuery class.
    /// </summary>
    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
    public class ProductInformationQuery : esProductInformationQuery
    {
        #region Methods

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        public ProductInformationQuery() { }

        /// <summary>
        /// Creates a new instance and binds it to the given KindOfDB enumeration.
        /// </summary>
        public ProductInformationQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            // A query's connection lives on es2, not es. Without a KindOfDB argument the access is
            // read-only.
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.RO);
        }

        /// <summary>
        /// Creates a new instance and binds it to the given KindOfDB enumeration.
        /// </summary>
        /// <param name="kindOfDB">Enumeration value of the database.</param>
        /// <param name="dbOpenMode">Enumeration (Read only or write access of database).</param>
        public ProductInformationQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Creates a new instance and sets a join alias for this query.
        /// </summary>
        /// <param name="joinAlias">Join alias.</param>
        public ProductInformationQuery(string joinAlias)
        {
            // Sets only the join alias and no connection. The connection is taken from the owning
            // entity when InitQuery runs.
            base.es.JoinAlias = joinAlias;
        }

        /// <summary>
        /// Loads are routed through the shared retry helper.
        /// </summary>
        public override bool Load() => DalDBManager.LoadWithRetry(this, base.Load);

        /// <summary>
        /// Name used when the query is serialized.
        /// </summary>
        protected override string GetQueryName()
        {
            return "ProductInformationQuery";
        }

        /// <summary>
        /// Returns the xml string representation of the supplied ProductInformationQuery instance.
        /// </summary>
        public static explicit operator string(ProductInformationQuery query)
        {
            // Round-trips the query through XML. The cast back must name this query type.
            return (esDynamicQuerySerializable.SerializeHelper.ToXml(query));
        }

        /// <summary>
        /// Returns the ProductInformationQuery instance represented by the supplied xml string.
        /// </summary>
        public static explicit operator ProductInformationQuery(string query)
        {
            return (ProductInformationQuery)(esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(ProductInformationQuery)));
        }

        #endregion
    }
}
