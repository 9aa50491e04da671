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
	public class MandatorContractQuery : esMandatorContractQuery
	{
		#region Static Quick Accessors
		/// <summary>
		/// Used to quickly load the default instance of MandatorContractQuery.
		/// </summary>
		public MandatorContractQuery() : base()
		{
		}

		/// <summary>
		/// Used to quickly load the default instance of MandatorContractQuery.
		/// </summary>
		public MandatorContractQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			// One-argument form is read-only and sets the connection through es2.Connection.
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadOnly);
		}

		/// <summary>
		/// Used to quickly load the default instance of MandatorContractQuery.
		/// </summary>
		public MandatorContractQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
		{
			// Pass DbOpenMode.ReadWrite here when loaded results are meant to be saved.
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}
		#endregion
		
		#region Constructor Overloads
		/// <summary>
		/// Used internally.
		/// </summary>
		public MandatorContractQuery(string joinAlias)
		{
			// Used for joins; only the alias is set, with no connection string.
			this.es.JoinAlias = joinAlias;
		}
		#endregion
		#region Custom Loading Methods
		public override bool Load()
		{
			// Every Load of this query, including the ones in the MandatorContract helpers, goes
			// through the retry wrapper.
			return DalDBManager.LoadWithRetry(this, base.Load);
		}
		#endregion
		
		#region WCF Serialization Helpers

		protected override string GetQueryName()
		{
			// Serialized queries carry this name, so renaming the class requires changing it too.
			return "MandatorContractQuery";
		}

		/// <summary>
		/// Converts a BusinessEntity.Query.MandatorContractQuery instance to a string.
		/// </summary>
		public static explicit operator string(MandatorContractQuery query)
		{
			return (string)(esDynamicQuerySerializable.SerializeHelper.ToXml(query));
		}
		
		/// <summary>
		/// Converts a string to an instance of BusinessEntity.Query.MandatorContractQuery.
		/// </summary>
		public static explicit operator MandatorContractQuery(string query)
		{
			// Reverses the string conversion above; the XML must describe a MandatorContractQuery.
			return (MandatorContractQuery)(esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(MandatorContractQuery)));
		}

	
		#endregion
		
	}



}
