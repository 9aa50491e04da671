/*
 * Defines the dynamic query for archive rows. Constructors choose either the database connection
 * or a join alias, Load runs through DalDBManager.LoadWithRetry, and explicit casts turn a query
 * into XML text and back.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    #region Usings

    using System;
    using System.Diagnostics;
    using System.Linq.Expressions;
    using System.Xml.Serialization;

    using EntitySpaces.Core;
    using EntitySpaces.Interfaces;
    using EntitySpaces.DynamicQuery;

    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;
    #endregion

    [Serializable]
    [DebuggerDisplay("Query = {Parse()}")]
    public class VWArchivQuery : esVWArchivQuery
    {
        #region Constructors
        public VWArchivQuery()
        {
        }

        public VWArchivQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, DbOpenMode.ReadWriteWithRetriesNoTransaction);
        }

        public VWArchivQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Sets only the alias used when this query takes part in a join; no connection string is
        /// set.
        /// </summary>
        public VWArchivQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
        }
        #endregion

        #region Override Load
        public override bool Load()
        {
            // Load with Retry
            return DalDBManager.LoadWithRetry(this, base.Load);
        }
        #endregion

        #region GetQueryName
        /// <summary>
        /// Returns the fixed name VWArchivQuery to the base query machinery.
        /// </summary>
        protected override string GetQueryName()
        {
            return "VWArchivQuery";
        }
        #endregion

        #region Cast Operator
        /// <summary>
        /// Serializes the whole query, conditions included, to XML text.
        /// </summary>
        public static explicit operator string(VWArchivQuery query)
        {
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        /// <summary>
        /// Reverses the string cast by deserializing the XML as a VWArchivQuery.
        /// </summary>
        public static explicit operator VWArchivQuery(string query)
        {
            return (VWArchivQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWArchivQuery));
        }
        #endregion
    }
}
