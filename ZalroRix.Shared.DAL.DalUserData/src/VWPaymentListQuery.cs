using System;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")] 
	public partial class VWPaymentListQuery : esVWPaymentListQuery
	{
		/// <summary>
		/// Parameterless construction leaves the connection as the base class sets it up.
		/// </summary>
		public VWPaymentListQuery()
		{
		}

		/// <summary>
		/// Opens read-only by default; pass a DbOpenMode to get any other mode.
		/// </summary>
		public VWPaymentListQuery(KindOfDB kindOfDB)
		{
		    DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);		}

		public VWPaymentListQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
		    DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);		}

        /// <summary>
        /// The alias names this query inside a join; the connection is left untouched.
        /// </summary>
        public VWPaymentListQuery(string joinAlias)
		{
            es.JoinAlias = joinAlias;
		}

		#region Parameters
		#endregion

        override public bool Load()
        {
            // Every load goes through the retry wrapper, with base.Load as the actual loading
            // step.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

        protected override string GetQueryName()
        {
            // Returned as a literal, so it must be updated by hand if the class is renamed.
            return "VWPaymentListQuery";
        }
		#region Serialization
		/// <summary>
		/// Serializes the object to XML
		/// </summary>
		/// <param name="query">The object to serialize.</param>
		/// <returns>The XML as of type string</returns>
        /// <example>string xml = (string)myVWPaymentListQuery;</example>
		static public explicit operator string(VWPaymentListQuery query)
		{
			// XML round trip; the string operator below reads back what this one writes.
			return SerializeHelper.ToXml(query);
		}

		/// <summary>
		/// Deserializes the object
		/// </summary>
		/// <param name="query">The XML to be deserialized to the object.</param>
		/// <returns>An VWPaymentListQuery instance</returns>
        /// <example>VWPaymentListQuery myObject = (VWPaymentListQuery)xml;</example>
        static public explicit operator VWPaymentListQuery(string query)
		{
            // Throws InvalidCastException if the XML holds a different type.
            return (VWPaymentListQuery)SerializeHelper.FromXml(query, typeof(VWPaymentListQuery));
		}
		#endregion
	}
	
	
}
