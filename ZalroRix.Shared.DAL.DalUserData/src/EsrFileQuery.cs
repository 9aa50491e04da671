/*
 * Builds queries on the EsrFile table, either bound to a connection chosen by database kind and
 * mode or given a join alias for use inside joined queries. Load runs through the retry helper,
 * and explicit casts turn a query into XML text and back.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class EsrFileQuery : esEsrFileQuery
	{
		public EsrFileQuery()
		{
		}

		#region Constructors
		public EsrFileQuery(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public EsrFileQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
		}
		#endregion

		/// <summary>
		/// No connection string is set here; the alias names this table when it is joined, as the
		/// statement prefetch does.
		/// </summary>
		public EsrFileQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

		public override bool Load()
		{
			return DalDBManager.LoadWithRetry(this, base.Load);
		}

		#region Private Methods

		protected override string GetQueryName()
		{
			return "EsrFileQuery";
		} 
		#endregion
		

		#region Serialize/Deserialize

		public static explicit operator string(EsrFileQuery query)
		{
			return SerializeHelper.ToXml(query);
		}
		
		public static explicit operator EsrFileQuery(string query)
		{
			// Expects XML made by the string cast above; the deserialized object is cast to
			// EsrFileQuery.
			return (EsrFileQuery)SerializeHelper.FromXml(query, typeof(EsrFileQuery));
		}
		#endregion
				
	}
}
