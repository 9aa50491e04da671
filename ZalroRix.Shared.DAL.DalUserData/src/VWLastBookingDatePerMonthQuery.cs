/*
 * Dynamic query for the VWLastBookingDatePerMonth source. Constructors either select a database
 * through DalDBManager or set a join alias for use inside other queries. Load runs through the
 * manager's retry helper, and explicit string conversions turn the query into XML and back.
 */
using System;
using System.Data.SqlClient;
using System.Data.SQLite;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class VWLastBookingDatePerMonthQuery : esVWLastBookingDatePerMonthQuery
	{
		public VWLastBookingDatePerMonthQuery()
		{
		}
		
		public VWLastBookingDatePerMonthQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
            // Sets the connection on es2, while the join-alias constructor sets its value on es.
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadWrite);
		}
	
		public VWLastBookingDatePerMonthQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
		{
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}	

		public VWLastBookingDatePerMonthQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		public override bool Load()
		{
            // base.Load is passed as a callback, so the retry helper decides when it runs.
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
		}

		protected override string GetQueryName()
		{
			return "VWLastBookingDatePerMonthQuery";
		}

		public static explicit operator string(VWLastBookingDatePerMonthQuery query)
		{
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator VWLastBookingDatePerMonthQuery(string query)
		{
			// Reverses the conversion above, turning XML text back into a query of this type.
			return (VWLastBookingDatePerMonthQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWLastBookingDatePerMonthQuery));
		}


	}
}
