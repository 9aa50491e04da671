/*
 * Query class for the VWContract view, built on esVWContractQuery. It adds DalDBManager-driven
 * connection setup, a Load that goes through DalDBManager.LoadWithRetry, and explicit conversions
 * to and from XML strings using the EntitySpaces serialize helper.
 */
using System;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class VWContractQuery : esVWContractQuery
	{
		public VWContractQuery()
			: base()
		{

		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWContractQuery(Core.KindOfDB kindOfDB)
			: base()
		{
            // Read-only, lock-free is the default open mode when none is given.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWContractQuery(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		public VWContractQuery(string joinAlias)
			: base()
		{
			// Used when this query joins another. The alias must differ from the other side's, as
			// with "tx" and "acp" in VWLastTxPerMonth.GetAll.
			es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
			// Hands base.Load over as a delegate instead of calling it, and returns the helper's
			// result.
			return Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
		}

        protected override string GetQueryName()
        {
            // A fixed literal: renaming the class does not change this string.
            return "VWContractQuery";
        }

		public static explicit operator string(VWContractQuery query)
		{
			return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator VWContractQuery(string query)
		{
			return (VWContractQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWContractQuery));
		}


	}

}
