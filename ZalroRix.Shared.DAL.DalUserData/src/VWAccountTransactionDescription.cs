/*
 * Reads and saves rows of the VWAccountTransactionDescription view through an entity, a collection
 * and a query type, each of which passes its database work to DalDBManager. The entity's Save uses
 * the RetryOperations flag to choose between DalDBManager.SaveEntityWithRetry and the plain base
 * save. The collection's LoadAll and the query's Load hand their base methods to DalDBManager
 * retry helpers as callbacks. Constructors that take a KindOfDB let DalDBManager set the
 * connection string, read-only unless a DbOpenMode is given, and conversion operators produce
 * proxy stubs, WCF packets and XML query text.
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
	[XmlType("VWAccountTransactionDescription")]
	[DebuggerDisplay("Data = {Debug}")]
	public class VWAccountTransactionDescription : esVWAccountTransactionDescription
	{
		/// <summary>
		/// Chooses the save path: true goes through DalDBManager.SaveEntityWithRetry, and false
		/// calls the EntitySpaces base Save directly.
		/// </summary>
		public bool RetryOperations = true;
		
		/// <summary>
		/// Default constructor - creates an empty instance
		/// </summary>
		public VWAccountTransactionDescription()
		{
		}

		/// <summary>
		/// Defaults to read-only, so an entity built with this constructor needs the DbOpenMode
		/// overload instead if it is meant to be saved.
		/// </summary>
		public VWAccountTransactionDescription(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionDescription(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public virtual void AddNew()
        {
        }

		/// <summary>
		/// Returns the base debugger view unchanged. RootHidden shows its elements without the
		/// array node, and the class-level DebuggerDisplay reads this property.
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
		/// Returns a new "clean" <see cref="VWAccountTransactionDescription"/> instance.
		/// </summary>
		/// <returns>new instance</returns>
		public override esEntity CreateInstance()
		{
			// The default constructor sets no connection string, so instances made here do not
			// inherit the KindOfDB chosen for this one.
			return new VWAccountTransactionDescription();
		}

		/// <summary>
		/// Clearing the flag first means any Save call on this entity while SaveEntityWithRetry
		/// runs falls through to base.Save rather than re-entering the helper. The finally block
		/// sets the flag back even when the helper throws, so later saves use the retry path again.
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
		/// Converts an instance of VWAccountTransactionDescription into a Proxy Stub instance.
		/// Normally you should never make a direct call.
		/// </summary>
		public static implicit operator VWAccountTransactionDescriptionProxyStub(VWAccountTransactionDescription entity)
		{
			return new VWAccountTransactionDescriptionProxyStub(entity);
		}

		
		#endregion Generated Conversion Methods

	}

	[Serializable()]
	[XmlType("VWAccountTransactionDescriptionCollection")]
	[CollectionDataContract]
	[ToolboxItem(false)]
    [DebuggerDisplay("Count = {Count}")]
	public class VWAccountTransactionDescriptionCollection : esVWAccountTransactionDescriptionCollection, IEnumerable<VWAccountTransactionDescription>
	{
		public VWAccountTransactionDescriptionCollection()
		{

		}

        /// <summary>
        /// Opens the collection's connection on the chosen database in read-only mode.
        /// </summary>
        public VWAccountTransactionDescriptionCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionDescriptionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        
        public override bool LoadAll()
        {
                // DalDBManager.LoadAllWithRetry receives base.LoadAll and the dynamic SQL access
                // type and runs the actual load, and its result is returned unchanged.
                return DalDBManager.LoadAllWithRetry(this, EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL, base.LoadAll);
        }
		#region Generated Conversion Methods

		/// <summary>
		/// Converts an instance of VWAccountTransactionDescriptionCollection into a Proxy Stub instance.
		/// Normally you should never make a direct call.
		/// </summary>
		public static implicit operator VWAccountTransactionDescriptionCollectionProxyStub(VWAccountTransactionDescriptionCollection coll)
		{
			return new VWAccountTransactionDescriptionCollectionProxyStub(coll);
		}

		/// <summary>
		/// Internal class for wrapping the collection in data contained in an Entity Collection
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWAccountTransactionDescription))]
		public class VWAccountTransactionDescriptionCollectionWCFPacket : esCollectionWCFPacket<VWAccountTransactionDescriptionCollection>
		{
			/// <summary>
			/// Dereferences the packet without a check, so converting null throws a
			/// NullReferenceException.
			/// </summary>
			public static implicit operator VWAccountTransactionDescriptionCollection(VWAccountTransactionDescriptionCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator VWAccountTransactionDescriptionCollectionWCFPacket(VWAccountTransactionDescriptionCollection collection)
			{
				return new VWAccountTransactionDescriptionCollectionWCFPacket() { Collection = collection };
			}
		}
		#endregion Generated Conversion Methods
	}

	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class VWAccountTransactionDescriptionQuery : esVWAccountTransactionDescriptionQuery
	{
		public VWAccountTransactionDescriptionQuery()
		{

		}

        /// <summary>
        /// Queries keep their connection on es2.Connection, unlike the entity and collection types,
        /// which use es.Connection.
        /// </summary>
        public VWAccountTransactionDescriptionQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionDescriptionQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// Sets only the join alias, and leaves the connection to whatever the query is later
		/// joined with or configured by.
		/// </summary>
		public VWAccountTransactionDescriptionQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        public override bool Load()
        {
                // base.Load is passed to DalDBManager.LoadWithRetry as the operation to run, and
                // the helper's result is returned.
                return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "VWAccountTransactionDescriptionQuery";
		}

		#region Explicit Casts
        /// <summary>
        /// Converts the query definition to XML text with the EntitySpaces serialize helper, and
        /// the opposite cast parses that text back into this query type.
        /// </summary>
        public static explicit operator string(VWAccountTransactionDescriptionQuery query)
        {
            return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator VWAccountTransactionDescriptionQuery(string query)
        {
            return (VWAccountTransactionDescriptionQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWAccountTransactionDescriptionQuery));
        }
		#endregion

	}
}
