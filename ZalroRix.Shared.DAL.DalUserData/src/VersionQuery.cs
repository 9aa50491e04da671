/*
 * Builds dynamic queries on the version table, shaped like the other query classes. Its Load goes
 * through DalDBManager's retry helper. Constructors set a database kind and open mode, or a join
 * alias. Explicit conversions turn a query into XML text and back.
 */
using System;
using System.Diagnostics;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System.Xml.Serialization;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable, DebuggerDisplay("Query = {Parse()}")]
	public class VersionQuery : esVersionQuery
	{
        #region Constructors
        public VersionQuery()
        {
        }

        /// <summary>
        /// Sets the connection on es2.Connection, as the other query classes do.
        /// </summary>
        public VersionQuery(KindOfDB kindOfDB)
		{
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
		}

        public VersionQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Gives the query an alias for use in joins and sets no connection.
        /// </summary>
        public VersionQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
        }
        #endregion Constructors


        #region Load
        /// <summary>
        /// LoadWithRetry receives base.Load as a delegate and decides when it runs.
        /// </summary>
        public override bool Load()
        {
            DalDBManager.LoadMethod loadMethod = base.Load;
            return DalDBManager.LoadWithRetry(this, loadMethod);
        }
        #endregion Load


        #region IQuerable Members
        override protected string GetQueryName()
		{
			return "VersionQuery";
		}
        #endregion IQuerable Members

        #region Serialize Helpers

        /// <summary>
        /// The XML produced here is the input the string-to-VersionQuery cast below expects.
        /// </summary>
        public static explicit operator string(VersionQuery query)
		{
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

        public static explicit operator VersionQuery(string query)
        {
            return (VersionQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VersionQuery));
        }
        #endregion Serialize Helpers
    }
}
