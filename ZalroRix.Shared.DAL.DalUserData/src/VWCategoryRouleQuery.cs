/*
 * Dynamic query over category-rule rows. The constructors set the connection through es2, in
 * read-only or a given mode, or set only a join alias. Load runs through
 * DalDBManager.LoadWithRetry with base.Load as the operation, and the explicit string operators
 * convert the query to XML and back.
 */
using System;
using ZalroRix.Shared.DAL.DalShared;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
	public class VWCategoryRouleQuery : esVWCategoryRouleQuery
	{
		#region Simple Constructors

		public VWCategoryRouleQuery()
		{
		}

		public VWCategoryRouleQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.Readonly);
        }

        public VWCategoryRouleQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// Sets only the alias used when this query is joined to another; no connection is set
		/// here.
		/// </summary>
		public VWCategoryRouleQuery(string joinAlias) 
        {
			this.es.JoinAlias = joinAlias;
		}
        #endregion

        public override bool Load()
        {
            // base.Load is passed as a delegate so that the retry helper performs the load.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }
        
        #region Dynamic Source

        protected override string GetQueryName()
		{
			return "VWCategoryRouleQuery";
		}

        public static explicit operator string(VWCategoryRouleQuery query)
        {
            // Serializes with the esDynamicQuerySerializable helper into XML; the operator below
            // parses that XML back into this type.
            return (string)esDynamicQuerySerializable.SerializeHelper.ToXml((esDynamicQuerySerializable)query);
        }

        public static explicit operator VWCategoryRouleQuery(string query)
        {
            return (VWCategoryRouleQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWCategoryRouleQuery));
        }
        #endregion        
	}
}
