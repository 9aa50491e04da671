/*
 * Loads rows of the VWAccountTransaction view into a collection and builds queries over them, with
 * both types sending loads through DalDBManager so that base.LoadAll and base.Load run inside its
 * retry helpers. Constructors that take a KindOfDB let DalDBManager set the connection string,
 * read-only unless a DbOpenMode is given. Implicit operators turn a collection into a proxy stub
 * or a WCF packet and back, and explicit casts turn a query into XML text and back.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable()]
	[XmlType("VWAccountTransactionCollection")]
	[CollectionDataContract]
	[ToolboxItem(false)]
    [DebuggerDisplay("Count = {Count}")]

	public class VWAccountTransactionCollection : esVWAccountTransactionCollection, IEnumerable<VWAccountTransaction>
	{
		public VWAccountTransactionCollection()
		{

		}

        /// <summary>
        /// The connection opens read-only, so use the constructor that also takes a DbOpenMode when
        /// another mode is needed.
        /// </summary>
        public VWAccountTransactionCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        
        public override bool LoadAll()
        {
                // base.LoadAll runs only as a callback inside DalDBManager.LoadAllWithRetry, which
                // is told to use dynamic SQL, and that helper's result is returned.
                return DalDBManager.LoadAllWithRetry(this, EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL, base.LoadAll);
        }
		#region Generated Conversion Methods

		/// <summary>
		/// Converts an instance of VWAccountTransactionCollection into a Proxy Stub instance.
		/// Normally you should never make a direct call.
		/// </summary>
		public static implicit operator VWAccountTransactionCollectionProxyStub(VWAccountTransactionCollection coll)
		{
			return new VWAccountTransactionCollectionProxyStub(coll);
		}

		/// <summary>
		/// Internal class for wrapping the collection in data contained in an Entity Collection
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWAccountTransaction))]
		public class VWAccountTransactionCollectionWCFPacket : esCollectionWCFPacket<VWAccountTransactionCollection>
		{
			/// <summary>
			/// Returns the wrapped collection directly, so a null packet throws a
			/// NullReferenceException.
			/// </summary>
			public static implicit operator VWAccountTransactionCollection(VWAccountTransactionCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			/// <summary>
			/// Wraps the collection in a new packet with no copying in this code, so both refer to
			/// the same collection.
			/// </summary>
			public static implicit operator VWAccountTransactionCollectionWCFPacket(VWAccountTransactionCollection collection)
			{
				return new VWAccountTransactionCollectionWCFPacket() { Collection = collection };
			}
		}
		#endregion Generated Conversion Methods
	}

	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class VWAccountTransactionQuery : esVWAccountTransactionQuery
	{
		public VWAccountTransactionQuery()
		{

		}

        /// <summary>
        /// The connection string goes on es2.Connection, the query's own connection, rather than
        /// es.Connection.
        /// </summary>
        public VWAccountTransactionQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// A query built this way only carries a join alias and has no connection string set by
		/// this class.
		/// </summary>
		public VWAccountTransactionQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        /// <summary>
        /// The query's load is wrapped by DalDBManager.LoadWithRetry, which receives base.Load as
        /// the operation to run.
        /// </summary>
        public override bool Load()
        {
                return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "VWAccountTransactionQuery";
		}

		#region Explicit Casts
        /// <summary>
        /// XML round trip: this cast writes the query definition as XML text, and the opposite cast
        /// below parses such text back into a VWAccountTransactionQuery.
        /// </summary>
        public static explicit operator string(VWAccountTransactionQuery query)
        {
            return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator VWAccountTransactionQuery(string query)
        {
            return (VWAccountTransactionQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWAccountTransactionQuery));
        }
		#endregion

	}
}
