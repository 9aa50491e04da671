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
	public partial class VWPlannedTransactionDescriptionQuery : esVWPlannedTransactionDescriptionQuery
	{
		/// <summary>
		/// Parameterless constructor leaves the connection to the base query, as needed for
		/// deserialization.
		/// </summary>
		public VWPlannedTransactionDescriptionQuery()
		{
		}
		
		/// <summary>
		/// Sets the connection on es2, the query's own connection settings, so Load runs against
		/// the chosen database.
		/// </summary>
		public VWPlannedTransactionDescriptionQuery(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
		}
			
		public VWPlannedTransactionDescriptionQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}
			
		/// <summary>
		/// Alias-only constructor for use as a joined subquery; no connection is set here, the
		/// outer query supplies it.
		/// </summary>
		public VWPlannedTransactionDescriptionQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
				
		/// <summary>
		/// Runs the base Load through the retry helper so transient database failures are tried
		/// again.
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
			return "VWPlannedTransactionDescriptionQuery";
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
		public static explicit operator string(VWPlannedTransactionDescriptionQuery query)
		{
			// Serializes the whole query, including conditions and ordering, to XML.
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		
		/// <summary>
		/// By definiton a serializable query is in XML format. Therefore, we explicitly convert
		/// from an XML string into a serializable query object.
		/// </summary>
		/// <param name="query"></param>
		/// <returns>Returns a Deserialized VWPlannedTransactionDescriptionQueryFromString(query))</returns>
		public static explicit operator VWPlannedTransactionDescriptionQuery(string query)
		{
			// Rebuilds a query from XML produced by the string cast; the cast throws if the XML
			// holds another type.
			return (VWPlannedTransactionDescriptionQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWPlannedTransactionDescriptionQuery));
		}
		
		#endregion

	}
}
