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
	public class CategoryRouleQuery : esCategoryRouleQuery
	{
		public CategoryRouleQuery() : base()	 { }    
		public CategoryRouleQuery(KindOfDB kindOfDB) : base()
		{
			// Queries keep their connection on es2, not on es.
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB);
		}
		public CategoryRouleQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode) : base()
		{
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// For joins; sets only the alias used in the generated SQL and leaves the connection
		/// unset.
		/// </summary>
		public CategoryRouleQuery(string joinAlias)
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
            return "CategoryRouleQuery";
        }

        #region Explicit Converter

        public static explicit operator string(CategoryRouleQuery query)
        {
            // Serializes the query to XML for transfer; the next operator parses it back into a
            // query.
            return SerializeHelper.ToXml(query);
        }

        public static explicit operator CategoryRouleQuery(string query)
        {
            return (CategoryRouleQuery)SerializeHelper.FromXml(query, typeof(CategoryRouleQuery));
        }

        #endregion               
	}
}
