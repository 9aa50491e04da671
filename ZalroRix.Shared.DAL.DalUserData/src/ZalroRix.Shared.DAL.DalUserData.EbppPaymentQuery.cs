/*
 * Builds EntitySpaces dynamic queries for EbppPayment. Constructors either set the connection
 * through DalDBManager, read-only by default, or set a join alias for use inside joins. Load is
 * routed through DalDBManager. Explicit casts turn a query into XML text and back.
 */
using System;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class EbppPaymentQuery : esEbppPaymentQuery
	{
		#region Constructors

		public EbppPaymentQuery()
		{
		}

		public EbppPaymentQuery(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public EbppPaymentQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Sets only the join alias and leaves the connection untouched.
		/// </summary>
		public EbppPaymentQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		#endregion
		
		#region Overrides

		public override bool Load()
		{
			return DalDBManager.LoadWithRetry(this, new DalDBManager.LoadMethod(base.Load));
		}

		protected override string GetQueryName()
		{
			return "EbppPaymentQuery";
		}
		#endregion

		#region Explicit Casts
		
		public static explicit operator string(EbppPaymentQuery query)
		{
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}


		public static explicit operator EbppPaymentQuery(string query)
		{
			// Reverses the string cast, rebuilding the query from its XML with the
			// EbppPaymentQuery type.
			return (EbppPaymentQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(EbppPaymentQuery));
		}
		#endregion
		
	}
}
