/*
 * Builds dynamic queries on the user-contract table, and its Load runs through DalDBManager's
 * retry wrapper. Constructors either point the query at a database kind and open mode, or give it
 * an alias for use in joins. Explicit string conversions serialize a query to XML and back.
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
	public class UserContractQuery : esUserContractQuery
	{
        #region Constructors
        public UserContractQuery()
        {
        }

        /// <summary>
        /// Sets es2.Connection, whereas the entity and collection classes set es.Connection.
        /// </summary>
        public UserContractQuery(KindOfDB kindOfDB)
		{
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
		}

        public UserContractQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// The alias names this query when it is joined with other queries. No connection is set
        /// here.
        /// </summary>
        public UserContractQuery(string joinAlias)
        {
            this.es.JoinAlias = joinAlias;
        }

        #endregion Constructors


        #region Load
        public override bool Load()
        {
            // The base Load is wrapped in a delegate so the retry helper controls when it runs.
            DalDBManager.LoadMethod loadMethod = base.Load;
            return DalDBManager.LoadWithRetry(this, loadMethod);
        }
        #endregion Load


        #region IQuerable Members
        override protected string GetQueryName()
		{
			return "UserContractQuery";
		}
        #endregion IQuerable Members

        #region Serialize Helpers

        /// <summary>
        /// Casting a query to string gives XML, and casting that string back rebuilds a
        /// UserContractQuery from it.
        /// </summary>
        public static explicit operator string(UserContractQuery query)
		{
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

        public static explicit operator UserContractQuery(string query)
        {
            return (UserContractQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(UserContractQuery));
        }
        #endregion Serialize Helpers
    }
}
