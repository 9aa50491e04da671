/*
 * Defines the query used to filter and load Pain001File rows. Its constructors either set the
 * database connection or give the query a join alias. Load is routed through DalDBManager, and
 * explicit operators convert the query to and from an XML string.
 */
using System;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class Pain001FileQuery : esPain001FileQuery
	{
		#region Constructors
		
		public Pain001FileQuery()
		{
			
		}

		public Pain001FileQuery(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB);
		}

		public Pain001FileQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(base.es2.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// This constructor is for a query used as one side of a join, where the alias names its
		/// table in the SQL. It sets no connection.
		/// </summary>
		public Pain001FileQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		#endregion
		#region Load 
		public override bool Load()
		{
			return DalDBManager.LoadWithRetry(this, base.Load);
		}
		#endregion
		
		protected override string GetQueryName()
		{
			return "Pain001FileQuery";
		}

		#region Explicit Type Conversions
		public static explicit operator string(Pain001FileQuery query)
		{
			// This operator and the one below let a query be kept or sent as XML text and then
			// rebuilt as a Pain001FileQuery.
			return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}

		public static explicit operator Pain001FileQuery(string query)
		{
			return (Pain001FileQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(Pain001FileQuery));
		}
		#endregion
	}
}
