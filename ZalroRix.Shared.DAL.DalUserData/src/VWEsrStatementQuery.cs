/*
 * Query class for VWEsrStatement built on esVWEsrStatementQuery. It adds DalDBManager connection
 * setup, a Load that runs through DalDBManager.LoadWithRetry, and explicit conversions to and from
 * an XML string.
 */
using System;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class VWEsrStatementQuery : esVWEsrStatementQuery
	{
		public VWEsrStatementQuery()
			: base()
		{

		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWEsrStatementQuery(Core.KindOfDB kindOfDB)
			: base()
		{
            // ReadOnlyLockFree is the open mode when the caller names none.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
        /// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWEsrStatementQuery(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}

		public VWEsrStatementQuery(string joinAlias)
			: base()
		{
			// Gives the query its alias for use as one side of a join.
			es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
            // The base load is handed to the helper as a delegate; its boolean result is returned
            // as is.
            return Shared.DAL.DalShared.DalDBManager.LoadWithRetry(this, base.Load);
		}

        protected override string GetQueryName()
        {
            return "VWEsrStatementQuery";
        }

		public static explicit operator string(VWEsrStatementQuery query)
		{
			return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator VWEsrStatementQuery(string query)
		{
			// If FromXml returns another type, this direct cast throws InvalidCastException.
			return (VWEsrStatementQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWEsrStatementQuery));
		}


	}

}
