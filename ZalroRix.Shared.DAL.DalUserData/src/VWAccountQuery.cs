/*
 * Defines a query over an account view on top of an EntitySpaces dynamic query. Constructors
 * either leave the connection alone, point it through DalDBManager at a database kind and open
 * mode, or set a join alias. Load hands the base load to DalDBManager's retry helper. Explicit
 * casts turn a query into XML and back.
 */
using System;
using System.Xml.Serialization;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
    public class VWAccountQuery : ZalroRix.Shared.DAL.DalUserData.esVWAccountQuery
    {
        public VWAccountQuery()
        {
        }

        /// <summary>
        /// Same as the two-argument constructor with DbOpenMode.NoToggle as the open mode.
        /// </summary>
        public VWAccountQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.NoToggle);
        }

        public VWAccountQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }


        /// <summary>
        /// Sets only the join alias and leaves the connection as the default constructor does.
        /// </summary>
        public VWAccountQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
        }

        #region LoadWithRetry

        /// <summary>
        /// base.Load is passed as a delegate so DalDBManager decides when and how often to call it.
        /// </summary>
        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }


        #endregion

        #region Query Name
        protected override string GetQueryName()
        {
            return "VWAccountQuery";
        }
        #endregion

        #region Serialize/Deserialize


        public static explicit operator string(VWAccountQuery query)
        {
            return (string)esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        /// <summary>
        /// Reverses the cast above, so casting a query to string and back gives a VWAccountQuery.
        /// </summary>
        public static explicit operator VWAccountQuery(string query)
        {
            return (VWAccountQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWAccountQuery));
        }
        #endregion
    }
}
