/*
 * Builds dynamic queries over booking texts, as BookingText.GetDistinctBuchungstexte does.
 * Constructors set the connection from a KindOfDB, loading goes through DalDBManager's retry
 * helper, and explicit operators convert a query to and from an XML string.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;



namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class BookingTextQuery : esBookingTextQuery
	{
		public BookingTextQuery()
		{

		}
        public BookingTextQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }
        public BookingTextQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Sets only the join alias; the connection stays unconfigured.
        /// </summary>
        public BookingTextQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        #region Loading Methods - With Retry
        /// <summary>
        /// Passes base.Load as a delegate to LoadWithRetry and returns its result unchanged.
        /// </summary>
        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }
        #endregion

        #region StartQueryPartial

        protected override string GetQueryName()
        {
            return "BookingTextQuery";
        }

        #endregion

        #region SerializationHelper
		
		/// <summary>
		/// Paired with the reverse operator, so a query can be sent as XML text and rebuilt by
		/// SerializeHelper.
		/// </summary>
		public static explicit operator string(BookingTextQuery query)
		{
			return (string)SerializeHelper.ToXml(query);
		}

		public static explicit operator BookingTextQuery(string query)
		{
            return (BookingTextQuery)SerializeHelper.FromXml(query, typeof(BookingTextQuery));
		}

        #endregion
	}
}
