/*
 * Extends the generated esVWContractMandatorUserQuery in three ways. DalDBManager can set its
 * connection string, its Load is routed through DalDBManager.LoadWithRetry, and the query can be
 * turned into an XML string and back. Connection setup happens only in the KindOfDB constructors,
 * so the constructor choice has to come before any Load. The joinAlias constructor instead
 * prepares the query to be one side of a join.
 */
using System;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class VWContractMandatorUserQuery : esVWContractMandatorUserQuery
	{
		public VWContractMandatorUserQuery()
			: base()
		{

		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWContractMandatorUserQuery(Core.KindOfDB kindOfDB)
			: base()
		{
            // When the caller gives no open mode, the connection is opened ReadOnlyLockFree.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWContractMandatorUserQuery(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		public VWContractMandatorUserQuery(string joinAlias)
			: base()
		{
			// Each query in a join needs its own alias so the generated SQL can tell their columns
			// apart.
			es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
			// base.Load is passed as a delegate rather than called. Whether and when the base load
			// runs is therefore up to LoadWithRetry, and its return value becomes the result.
			return Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
		}

        protected override string GetQueryName()
        {
            return "VWContractMandatorUserQuery";
        }

		public static explicit operator string(VWContractMandatorUserQuery query)
		{
			return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator VWContractMandatorUserQuery(string query)
		{
			// The direct cast means a FromXml result of any other type raises InvalidCastException
			// instead of giving null.
			return (VWContractMandatorUserQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWContractMandatorUserQuery));
		}


	}

}
