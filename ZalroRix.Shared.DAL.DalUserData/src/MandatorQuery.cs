namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;
	using EntitySpaces.DynamicQuery;
	
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class MandatorQuery : esMandatorQuery
	{
		#region Static Quick Accessors
		/// <summary>
		/// Used to quickly load the default instance of MandatorQuery.
		/// </summary>
		public MandatorQuery() : base()
		{
		}

		/// <summary>
		/// Used to quickly load the default instance of MandatorQuery.
		/// </summary>
		public MandatorQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			// Uses es2.Connection, unlike the entity and collection constructors, which use
			// es.Connection.
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadOnly);
		}

		/// <summary>
		/// Used to quickly load the default instance of MandatorQuery.
		/// </summary>
		public MandatorQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
		{
			// The open mode given here decides whether queries through this instance can write.
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}
		#endregion
		
		#region Constructor Overloads
		/// <summary>
		/// Used internally.
		/// </summary>
		public MandatorQuery(string joinAlias)
		{
			// Only the join alias is set; no connection string is chosen, so the default
			// connection is used.
			this.es.JoinAlias = joinAlias;
		}
		#endregion
		#region Custom Loading Methods
		public override bool Load()
		{
			// Passes base.Load so each retry runs the actual query and does not call this override
			// again.
			return DalDBManager.LoadWithRetry(this, base.Load);
		}
		#endregion
		
		#region WCF Serialization Helpers

		protected override string GetQueryName()
		{
			// Must stay equal to the class name so serialized queries can be matched back to this
			// type.
			return "MandatorQuery";
		}

		/// <summary>
		/// Converts a BusinessEntity.Query.MandatorQuery instance to a string.
		/// </summary>
		public static explicit operator string(MandatorQuery query)
		{
			return (string)(esDynamicQuerySerializable.SerializeHelper.ToXml(query));
		}
		
		/// <summary>
		/// Converts a string to an instance of BusinessEntity.Query.MandatorQuery.
		/// </summary>
		public static explicit operator MandatorQuery(string query)
		{
			// The string must be XML produced by the string conversion above; other input is
			// handed to the serializer as it stands.
			return (MandatorQuery)(esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(MandatorQuery)));
		}

	
		#endregion
		
	}



}
