/*
 * Builds EntitySpaces dynamic queries over Pain001CLevel. Its connection is pointed at a chosen
 * database through DalDBManager, and Load runs through DalDBManager's retry helper. A query can
 * also carry a join alias for prefetch joins, and explicit string casts turn it into XML text and
 * back.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable, DebuggerDisplay("Query = {Parse()}")]
	public class Pain001CLevelQuery : esPain001CLevelQuery
	{
        #region Constructors
        public Pain001CLevelQuery()
        {
            
        }

        public Pain001CLevelQuery(KindOfDB kindOfDB)
        {
            // These constructors set the connection through es2, while the alias constructor sets
            // only the alias through es.
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ForReading);
        }

        public Pain001CLevelQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Used by the prefetch delegates, which pass a fresh alias for each joined query.
        /// </summary>
        public Pain001CLevelQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
        }
        #endregion // Constructors

        #region Overridden database access methods
        public override bool Load()
        {

            // The base Load is handed over as a delegate, so DalDBManager.LoadWithRetry runs it.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }
        #endregion // Overridden database access methods

        #region Query Logic
        protected override string GetQueryName()
        {
            return "Pain001CLevelQuery";
        }
        /// <summary>
        /// Serializes the query to XML so it can be passed as a string. The explicit cast below
        /// rebuilds a Pain001CLevelQuery from that text.
        /// </summary>
        public static explicit operator string(Pain001CLevelQuery query)
        {
            return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator Pain001CLevelQuery(string query)
        {
            return (Pain001CLevelQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(Pain001CLevelQuery));
        }
        #endregion
	}
}
