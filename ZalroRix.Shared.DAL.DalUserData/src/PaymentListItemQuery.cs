/*
 * Builds dynamic queries over PaymentListItem records. Constructors either choose the connection
 * through DalDBManager or set a join alias. Load retries through DalDBManager.LoadWithRetry, and
 * explicit casts turn a query into XML and back.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data.SqlClient;
	using System.Data.Common;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Linq.Expressions;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;
    using ZalroRix.Shared.DAL.DalUserData;
	
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class PaymentListItemQuery : esPaymentListItemQuery
	{
		public PaymentListItemQuery()
		{
		}
		
		public PaymentListItemQuery(KindOfDB kindOfDB)
		{
			// Without a DbOpenMode argument, the connection on es2 is opened read-only.
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}
		
		public PaymentListItemQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}
		
		/// <summary>
		/// Only the alias is set here; no connection string is assigned.
		/// </summary>
		public PaymentListItemQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        /// <summary>
        /// base.Load is passed as a delegate, so the retry helper controls its execution.
        /// </summary>
        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }
		
		protected override string GetQueryName()
        {
            return "PaymentListItemQuery";
        }
        
		#region Parameters

        /// <summary>
        /// Round-trips the query through XML using esDynamicQuerySerializable.SerializeHelper.
        /// </summary>
        public static explicit operator string(PaymentListItemQuery query)
        {
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator PaymentListItemQuery(string query)
        {
            return (PaymentListItemQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(PaymentListItemQuery));
        }

		#endregion
	}
}
