/*
 * Query class for VWMandator on top of esVWMandatorQuery. It adds DalDBManager connection setup, a
 * Load routed through DalDBManager.LoadWithRetry, and explicit conversions between the query and
 * an XML string.
 */
using System;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class VWMandatorQuery : esVWMandatorQuery
	{
		public VWMandatorQuery()
			: base()
		{

		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWMandatorQuery(Core.KindOfDB kindOfDB)
			: base()
		{
            // The open mode defaults to ReadOnlyLockFree.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
        /// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWMandatorQuery(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		public VWMandatorQuery(string joinAlias)
			: base()
		{
			// Gives the query an alias so it can be one side of a join.
			es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
            // base.Load goes to the helper as a delegate, and the helper's result is returned.
            return Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
		}

        protected override string GetQueryName()
        {
            return "VWMandatorQuery";
        }

		public static explicit operator string(VWMandatorQuery query)
		{
			return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator VWMandatorQuery(string query)
		{
			// InvalidCastException is raised if FromXml returns an object of another type.
			return (VWMandatorQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWMandatorQuery));
		}


	}

}
