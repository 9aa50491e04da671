/*
 * Query class for VWLastTxPerMonth built on esVWLastTxPerMonthQuery. It adds DalDBManager
 * connection setup, a Load that goes through DalDBManager.LoadWithRetry, and explicit conversions
 * to and from XML strings.
 */
using System;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class VWLastTxPerMonthQuery : esVWLastTxPerMonthQuery
	{
		public VWLastTxPerMonthQuery()
			: base()
		{

		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWLastTxPerMonthQuery(Core.KindOfDB kindOfDB)
			: base()
		{
            // ReadOnlyLockFree is used when no open mode is passed.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
        /// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWLastTxPerMonthQuery(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		public VWLastTxPerMonthQuery(string joinAlias)
			: base()
		{
			// Sets the alias used when this query is joined, as GetAll in VWLastTxPerMonth does
			// with "tx".
			es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
            // Passes base.Load to the helper as a delegate and returns whatever the helper
            // reports.
            return Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
		}

        protected override string GetQueryName()
        {
            return "VWLastTxPerMonthQuery";
        }

		public static explicit operator string(VWLastTxPerMonthQuery query)
		{
			return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator VWLastTxPerMonthQuery(string query)
		{
			// The direct cast throws InvalidCastException if FromXml produces any other type.
			return (VWLastTxPerMonthQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWLastTxPerMonthQuery));
		}


	}

}
