/*
 * Reads and saves rows of the VWAccountTransactionMaxDate view through an entity, a collection and
 * a query type that hand their database work to DalDBManager. The entity's Save checks
 * RetryOperations: when it is true, the save goes through DalDBManager.SaveEntityWithRetry with
 * the flag cleared for the duration, and otherwise base.Save runs. LoadAll and Load pass their
 * base methods to DalDBManager retry helpers as callbacks. KindOfDB constructors let DalDBManager
 * set the connection string, read-only by default, and operators convert to proxy stubs, WCF
 * packets and XML query strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	[XmlType("VWAccountTransactionMaxDate")]
	[DebuggerDisplay("Data = {Debug}")]
	public class VWAccountTransactionMaxDate : esVWAccountTransactionMaxDate
	{
		/// <summary>
		/// Read by Save: true sends the save through DalDBManager's retry helper, and false calls
		/// base.Save directly.
		/// </summary>
		public bool RetryOperations = true;
		
		/// <summary>
		/// Default constructor - creates an empty instance
		/// </summary>
		public VWAccountTransactionMaxDate()
		{
		}

		/// <summary>
		/// This overload always asks for a read-only connection, and the DbOpenMode overload below
		/// lets the caller pick the mode.
		/// </summary>
		public VWAccountTransactionMaxDate(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionMaxDate(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public virtual void AddNew()
        {
        }

		/// <summary>
		/// Only returns the base debugger view. RootHidden makes the debugger show its elements in
		/// place, and the class's DebuggerDisplay reads this property.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug 
		{ 
			get 
			{
				return base.Debug;
			}
		}

		/// <summary>
		/// Returns a new "clean" <see cref="VWAccountTransactionMaxDate"/> instance.
		/// </summary>
		/// <returns>new instance</returns>
		public override esEntity CreateInstance()
		{
			// Built with the parameterless constructor, so no connection string from a KindOfDB is
			// set on the new instance.
			return new VWAccountTransactionMaxDate();
		}

		/// <summary>
		/// The flag is false while SaveEntityWithRetry runs, so a Save call on this entity during
		/// that time reaches base.Save instead of the helper. The finally block restores true even
		/// if the helper throws, so the next call retries again.
		/// </summary>
		public override void Save()
        {
            if (this.RetryOperations)
            {
                this.RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    this.RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

		#region Generated Conversion Methods

		/// <summary>
		/// Converts an instance of VWAccountTransactionMaxDate into a Proxy Stub instance.
		/// Normally you should never make a direct call.
		/// </summary>
		public static implicit operator VWAccountTransactionMaxDateProxyStub(VWAccountTransactionMaxDate entity)
		{
			return new VWAccountTransactionMaxDateProxyStub(entity);
		}

		
		#endregion Generated Conversion Methods

	}

	[Serializable()]
	[XmlType("VWAccountTransactionMaxDateCollection")]
	[CollectionDataContract]
	[ToolboxItem(false)]
    [DebuggerDisplay("Count = {Count}")]
	public class VWAccountTransactionMaxDateCollection : esVWAccountTransactionMaxDateCollection, IEnumerable<VWAccountTransactionMaxDate>
	{
		public VWAccountTransactionMaxDateCollection()
		{

		}

        /// <summary>
        /// Sets a read-only connection on the collection for the chosen database.
        /// </summary>
        public VWAccountTransactionMaxDateCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionMaxDateCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        
        public override bool LoadAll()
        {
                // The real load is base.LoadAll, run inside DalDBManager.LoadAllWithRetry with
                // dynamic SQL access, and the helper's result is returned.
                return DalDBManager.LoadAllWithRetry(this, EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL, base.LoadAll);
        }
		#region Generated Conversion Methods

		/// <summary>
		/// Converts an instance of VWAccountTransactionMaxDateCollection into a Proxy Stub instance.
		/// Normally you should never make a direct call.
		/// </summary>
		public static implicit operator VWAccountTransactionMaxDateCollectionProxyStub(VWAccountTransactionMaxDateCollection coll)
		{
			return new VWAccountTransactionMaxDateCollectionProxyStub(coll);
		}

		/// <summary>
		/// Internal class for wrapping the collection in data contained in an Entity Collection
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWAccountTransactionMaxDate))]
		public class VWAccountTransactionMaxDateCollectionWCFPacket : esCollectionWCFPacket<VWAccountTransactionMaxDateCollection>
		{
			/// <summary>
			/// Returns packet.Collection without a null check, so a null packet throws a
			/// NullReferenceException.
			/// </summary>
			public static implicit operator VWAccountTransactionMaxDateCollection(VWAccountTransactionMaxDateCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator VWAccountTransactionMaxDateCollectionWCFPacket(VWAccountTransactionMaxDateCollection collection)
			{
				return new VWAccountTransactionMaxDateCollectionWCFPacket() { Collection = collection };
			}
		}
		#endregion Generated Conversion Methods
	}

	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class VWAccountTransactionMaxDateQuery : esVWAccountTransactionMaxDateQuery
	{
		public VWAccountTransactionMaxDateQuery()
		{

		}

        /// <summary>
        /// The connection string is applied to es2.Connection, the query's connection, rather than
        /// es.Connection.
        /// </summary>
        public VWAccountTransactionMaxDateQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionMaxDateQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// Only sets the join alias, and no connection string is set for a query built this way.
		/// </summary>
		public VWAccountTransactionMaxDateQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        public override bool Load()
        {
                // Wraps base.Load in DalDBManager.LoadWithRetry and returns the helper's result.
                return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "VWAccountTransactionMaxDateQuery";
		}

		#region Explicit Casts
        /// <summary>
        /// Writes the query definition as XML through the EntitySpaces helper, and the cast below
        /// reads such XML back into a VWAccountTransactionMaxDateQuery.
        /// </summary>
        public static explicit operator string(VWAccountTransactionMaxDateQuery query)
        {
            return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator VWAccountTransactionMaxDateQuery(string query)
        {
            return (VWAccountTransactionMaxDateQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWAccountTransactionMaxDateQuery));
        }
		#endregion

	}
}
