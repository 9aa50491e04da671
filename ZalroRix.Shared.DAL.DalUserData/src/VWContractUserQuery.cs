/*
 * Query class for VWContractUser, used by the VWContractUser table helpers to build sorted loads.
 * It adds connection setup through DalDBManager, a Load that goes through
 * DalDBManager.LoadWithRetry, and explicit conversions between the query and its XML string form.
 */
using System;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class VWContractUserQuery : esVWContractUserQuery
	{
		public VWContractUserQuery()
			: base()
		{

		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWContractUserQuery(Core.KindOfDB kindOfDB)
			: base()
		{
            // Default open mode is ReadOnlyLockFree.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
        /// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWContractUserQuery(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		public VWContractUserQuery(string joinAlias)
			: base()
		{
			// Sets the alias this query uses when it takes part in a join.
			es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
            // base.Load goes in as a delegate, so the helper controls when it runs; its result is
            // returned unchanged.
            return Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
		}

        protected override string GetQueryName()
        {
            return "VWContractUserQuery";
        }

		public static explicit operator string(VWContractUserQuery query)
		{
			return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator VWContractUserQuery(string query)
		{
			// A result of another type from FromXml fails the cast with InvalidCastException.
			return (VWContractUserQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWContractUserQuery));
		}


	}

}
