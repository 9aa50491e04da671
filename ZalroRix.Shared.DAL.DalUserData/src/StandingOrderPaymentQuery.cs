using System;
using System.Diagnostics;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Typed dynamic query for StandingOrderPayment. Load retries through DalDBManager, and the
	/// query can be turned to and from an XML string.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class StandingOrderPaymentQuery : esStandingOrderPaymentQuery
	{
        //---------------------- constructors
        #region constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public StandingOrderPaymentQuery()
        {
        }
        
        /// <summary>
        /// constructor with additional DB
        /// </summary>
        /// <param name="kindOfDB"></param>
        public StandingOrderPaymentQuery(KindOfDB kindOfDB)
        {
            // The connection is set on es2, the query's own connection. InitQuery on an entity or
            // collection copies the owner's connection only when none is set here.
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB);
        }

        /// <summary>
        /// constructor with additional DB and DbOpenMode
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="dbOpenMode"></param>
        public StandingOrderPaymentQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// constructor with join alias
        /// </summary>
        /// <param name="joinAlias"></param>
        public StandingOrderPaymentQuery(string joinAlias)
        {
            // The join-alias constructor leaves the connection unset, so the query later takes the
            // connection of the entity or collection it is attached to.
            this.es.JoinAlias = joinAlias;
        }
        #endregion

        /// <summary>
        /// base loads query
        /// </summary>
        /// <returns></returns>
        public override bool Load()
        {
            // base.Load is passed as a delegate so that each retry runs the same query again.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        /// <summary>
        /// Gets name of this query and serialized version
        /// </summary>
        /// <returns></returns>
        protected override string GetQueryName()
        {
            return "StandingOrderPaymentQuery";
        }

        /// <summary>
        /// An explicit cast turns the query into XML text. The cast below rebuilds the query from
        /// that text, which has to describe a StandingOrderPaymentQuery.
        /// </summary>
        public static explicit operator string(StandingOrderPaymentQuery query)
        {
            return (String)(esDynamicQuerySerializable.SerializeHelper.ToXml(query));
        }

        public static explicit operator StandingOrderPaymentQuery(string query)
        {
            return (StandingOrderPaymentQuery)(esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(StandingOrderPaymentQuery)));
        }
	}
}
