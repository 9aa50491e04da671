using System;
using System.Data.Common;
using System.Diagnostics;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;


using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class CategoryQuery : esCategoryQuery
	{
		public CategoryQuery() : base()	 { }    
		public CategoryQuery(KindOfDB kindOfDB) : base()
		{
			// Queries keep their connection on es2, not on es as the entities and collections do.
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB);
		}
		public CategoryQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode) : base()
		{
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// For use in joins; the alias names this table in the generated SQL, and the connection is
		/// left unset.
		/// </summary>
		public CategoryQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
		
		/// <summary>
		/// Loads the tables contained on this Query object
		/// </summary>
		public override bool Load()
        {
            // Loading goes through the retry helper with base.Load as the operation to repeat.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            // The name under which this query is identified, for example when it is serialized.
            return "CategoryQuery";
        }

        #region Explicit Converter

        public static explicit operator string(CategoryQuery query)
        {
            // Serializes the query to XML so it can be sent as a string; the next operator
            // reverses this.
            return SerializeHelper.ToXml(query);
        }

        public static explicit operator CategoryQuery(string query)
        {
            return (CategoryQuery)SerializeHelper.FromXml(query, typeof(CategoryQuery));
        }

        #endregion               
	}
}
