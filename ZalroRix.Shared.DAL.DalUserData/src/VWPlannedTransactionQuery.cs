using System;
using System.Diagnostics;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public partial class VWPlannedTransactionQuery : esVWPlannedTransactionQuery
	{
		/// <summary>
		/// Parameterless constructor leaves the connection to the base query, as needed for
		/// deserialization.
		/// </summary>
		public VWPlannedTransactionQuery()
		{
		}
		
		/// <summary>
		/// Sets the connection on es2 so Load runs against the chosen database.
		/// </summary>
		public VWPlannedTransactionQuery(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
		}
			
		public VWPlannedTransactionQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}
			
		/// <summary>
		/// Alias-only constructor for joined subqueries; the outer query supplies the connection.
		/// </summary>
		public VWPlannedTransactionQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
				
		/// <summary>
		/// Base Load is wrapped by the retry helper so failed reads are repeated.
		/// </summary>
		public override bool Load()
		{
			return DalDBManager.LoadWithRetry(this, base.Load);
		}

		/// <summary>
		/// Name the query reports for itself; it must match the class name.
		/// </summary>
		protected override string GetQueryName()
		{
			return "VWPlannedTransactionQuery";
		}
		

		#region Explicit Casts

		/// <summary>
		/// If you call an intrinsic function such as ToString() on a OrderByItem, and the
		/// OrderByItem is being used in an Array, for instance, a String array, the .NET Runtime
		/// does not automatically call our ToString() method; instead it returns the Type.ToString()
		/// value. However, providing a custom Explicit Cast allows the .NET Runtime call our ToString()
		/// method. That custom Explicit Cast is provided by this (operator string) method.
		/// </summary>
		/// <param name="query"></param>
		/// <returns>Returns the query serialized to XML</returns>
		public static explicit operator string(VWPlannedTransactionQuery query)
		{
			// Serializes the query, with its conditions and ordering, to XML.
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		
		/// <summary>
		/// By definiton a serializable query is in XML format. Therefore, we explicitly convert
		/// from an XML string into a serializable query object.
		/// </summary>
		/// <param name="query"></param>
		/// <returns>Returns a Deserialized VWPlannedTransactionQueryFromString(query))</returns>
		public static explicit operator VWPlannedTransactionQuery(string query)
		{
			// Deserializes XML made by the string cast back into this query type.
			return (VWPlannedTransactionQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWPlannedTransactionQuery));
		}
		
		#endregion

	}
}
