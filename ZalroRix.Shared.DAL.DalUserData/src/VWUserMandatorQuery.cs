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
	public partial class VWUserMandatorQuery : esVWUserMandatorQuery
	{
		public VWUserMandatorQuery()
		{
		}
		
		/// <summary>
		/// Sets the connection on es2 so Load uses the chosen database.
		/// </summary>
		public VWUserMandatorQuery(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB);
		}
			
		public VWUserMandatorQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}
			
		/// <summary>
		/// For joins; the outer query supplies the connection.
		/// </summary>
		public VWUserMandatorQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}
				
		/// <summary>
		/// Retries failed loads.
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
			return "VWUserMandatorQuery";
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
		public static explicit operator string(VWUserMandatorQuery query)
		{
			// Serializes the query to XML.
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		
		/// <summary>
		/// By definiton a serializable query is in XML format. Therefore, we explicitly convert
		/// from an XML string into a serializable query object.
		/// </summary>
		/// <param name="query"></param>
		/// <returns>Returns a Deserialized VWUserMandatorQueryFromString(query))</returns>
		public static explicit operator VWUserMandatorQuery(string query)
		{
			// Rebuilds the query from XML made by the string cast.
			return (VWUserMandatorQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWUserMandatorQuery));
		}
		
		#endregion

	}
}
