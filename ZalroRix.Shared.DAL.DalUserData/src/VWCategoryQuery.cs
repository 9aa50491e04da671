/*
 * Dynamic query over category rows. The constructors set the connection through es2 in read-only
 * or a given mode, or set a join alias. Load runs through DalDBManager.LoadWithRetry with
 * base.Load as the operation, and the explicit string operators turn the query into XML and back.
 */
using System;
using ZalroRix.Shared.DAL.DalShared;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class VWCategoryQuery : esVWCategoryQuery
	{
		#region Simple Constructors

		public VWCategoryQuery()
		{
		}

		public VWCategoryQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.Readonly);
        }

        public VWCategoryQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// Sets only the alias used when this query is joined to another; no connection is set
		/// here.
		/// </summary>
		public VWCategoryQuery(string joinAlias) 
        {
			this.es.JoinAlias = joinAlias;
		}
        #endregion

        public override bool Load()
        {
            // base.Load is handed over as a delegate so that the retry helper performs the load.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }
        
        #region Dynamic Source

        protected override string GetQueryName()
		{
			return "VWCategoryQuery";
		}

        public static explicit operator string(VWCategoryQuery query)
        {
            // Serializes with the esDynamicQuerySerializable helper into XML; the operator below
            // parses such XML back into this type.
            return (string)esDynamicQuerySerializable.SerializeHelper.ToXml((esDynamicQuerySerializable)query);
        }

        public static explicit operator VWCategoryQuery(string query)
        {
            return (VWCategoryQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWCategoryQuery));
        }
        #endregion        
	}
}
