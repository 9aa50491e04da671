/*
 * Reads account transactions together with their assignment state from a database view, through an
 * entity, a collection and a query type that each send their database access to DalDBManager.
 * GetCollection builds one filtered and ordered query on a read-only Vault collection and loads it
 * through the query's Load override, which passes base.Load to DalDBManager.LoadWithRetry. Save on
 * the entity and LoadAll on the collection also hand their work to DalDBManager. Every constructor
 * that takes a KindOfDB lets DalDBManager set the connection string, read-only unless a DbOpenMode
 * is given. Conversion operators wrap instances as proxy stubs or WCF packets, or turn queries
 * into XML text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Data;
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
	[XmlType("VWAccountTransactionAssignments")]
	[DebuggerDisplay("Data = {Debug}")]
	public class VWAccountTransactionAssignments : esVWAccountTransactionAssignments
	{
		/// <summary>
		/// Gets collection of VWAccountTransactionAssignments-entities.
		/// </summary>
		/// <returns>collection (null if nothing was loaded)</returns>
		public static VWAccountTransactionAssignmentsCollection GetCollection(Guid accountId, DateTime dateFrom, DateTime dateTo, bool onlyUnassigned)
		{
			// The collection constructor opens a read-only Vault connection, and coll.Query is the
			// object that is loaded later, so every filter and the ordering must be added to it
			// before Load.
			VWAccountTransactionAssignmentsCollection coll = new VWAccountTransactionAssignmentsCollection(KindOfDB.Vault);
			// The four conditions are combined with AND: the account must match, the booking date
			// must lie within dateFrom and dateTo with both ends inclusive, and the booking flag
			// must be below 2 or missing. A row with BookingFlag 2 is dropped, while 0, 1 or null
			// pass.
			coll.Query.Where(
					coll.Query.AccountId == accountId,
					coll.Query.BookingDate >= dateFrom,
					coll.Query.BookingDate <= dateTo,
					coll.Query.BookingFlag < 2 || coll.Query.BookingFlag.IsNull());
					// When onlyUnassigned is true, a further AND clause keeps only rows whose Flag
					// is null, DeAssigned or Unassigned. When it is false, rows in any assignment
					// state come back.
					if(onlyUnassigned)
						coll.Query.Where(coll.Query.Or(coll.Query.Flag.IsNull(), coll.Query.Flag.Equal(AccountTransactionDescription.AssignmentType.DeAssigned), coll.Query.Flag.Equal(AccountTransactionDescription.AssignmentType.Unassigned)));
			// The newest booking date comes first, and rows on the same date are ordered by
			// TxIdIntraDay, then by Index, both ascending. For example, two rows on one day with
			// TxIdIntraDay 3 and 1 come back as 1, then 3.
			coll.Query.OrderBy(coll.Query.BookingDate.Descending, coll.Query.TxIdIntraDay.Ascending, coll.Query.Index.Ascending);

			// Load runs through the query's override and so through DalDBManager.LoadWithRetry,
			// and the filled collection is handed back only when that call reports true.
			if (coll.Query.Load())
                return coll;

            // Callers must check for null here rather than expect an empty collection.
            return null;
		}

		/// <summary>
		/// Public switch read by Save: true routes the save through
		/// DalDBManager.SaveEntityWithRetry, and false sends it straight to the EntitySpaces base
		/// save.
		/// </summary>
		public bool RetryOperations = true;
		
		/// <summary>
		/// Default constructor - creates an empty instance
		/// </summary>
		public VWAccountTransactionAssignments()
		{
		}

		/// <summary>
		/// Points this entity's connection at the chosen database in read-only mode, so the
		/// two-argument constructor is needed when the entity must be written.
		/// </summary>
		public VWAccountTransactionAssignments(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionAssignments(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public virtual void AddNew()
        {
        }

		/// <summary>
		/// Only passes through the base debugger view. RootHidden makes the debugger list the
		/// array's elements directly, and the class's DebuggerDisplay attribute reads this
		/// property.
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
		/// Returns a new "clean" <see cref="VWAccountTransactionAssignments"/> instance.
		/// </summary>
		/// <returns>new instance</returns>
		public override esEntity CreateInstance()
		{
			// Uses the parameterless constructor, so the new instance gets no connection string
			// from a KindOfDB, even when this instance was built with one.
			return new VWAccountTransactionAssignments();
		}

		/// <summary>
		/// The flag is cleared before delegating, so any Save call on this entity while the helper
		/// runs goes to base.Save instead of back into the helper. The finally block restores the
		/// flag even if the helper throws, so the next call takes the retry path again.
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
		/// Converts an instance of VWAccountTransactionAssignments into a Proxy Stub instance.
		/// Normally you should never make a direct call.
		/// </summary>
		public static implicit operator VWAccountTransactionAssignmentsProxyStub(VWAccountTransactionAssignments entity)
		{
			return new VWAccountTransactionAssignmentsProxyStub(entity);
		}

		
		#endregion Generated Conversion Methods

	}

	[Serializable()]
	[XmlType("VWAccountTransactionAssignmentsCollection")]
	[CollectionDataContract]
	[ToolboxItem(false)]
    [DebuggerDisplay("Count = {Count}")]
	public class VWAccountTransactionAssignmentsCollection : esVWAccountTransactionAssignmentsCollection, IEnumerable<VWAccountTransactionAssignments>
	{
		public VWAccountTransactionAssignmentsCollection()
		{

		}

        public VWAccountTransactionAssignmentsCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionAssignmentsCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        
        /// <summary>
        /// Passes base.LoadAll as a callback, together with the dynamic SQL access type, to
        /// DalDBManager.LoadAllWithRetry and returns that helper's result.
        /// </summary>
        public override bool LoadAll()
        {
                return DalDBManager.LoadAllWithRetry(this, EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL, base.LoadAll);
        }
		#region Generated Conversion Methods

		/// <summary>
		/// Converts an instance of VWAccountTransactionAssignmentsCollection into a Proxy Stub instance.
		/// Normally you should never make a direct call.
		/// </summary>
		public static implicit operator VWAccountTransactionAssignmentsCollectionProxyStub(VWAccountTransactionAssignmentsCollection coll)
		{
			return new VWAccountTransactionAssignmentsCollectionProxyStub(coll);
		}

		/// <summary>
		/// Internal class for wrapping the collection in data contained in an Entity Collection
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWAccountTransactionAssignments))]
		public class VWAccountTransactionAssignmentsCollectionWCFPacket : esCollectionWCFPacket<VWAccountTransactionAssignmentsCollection>
		{
			/// <summary>
			/// Reads packet.Collection directly, so converting a null packet throws a
			/// NullReferenceException.
			/// </summary>
			public static implicit operator VWAccountTransactionAssignmentsCollection(VWAccountTransactionAssignmentsCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator VWAccountTransactionAssignmentsCollectionWCFPacket(VWAccountTransactionAssignmentsCollection collection)
			{
				return new VWAccountTransactionAssignmentsCollectionWCFPacket() { Collection = collection };
			}
		}
		#endregion Generated Conversion Methods
	}

	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class VWAccountTransactionAssignmentsQuery : esVWAccountTransactionAssignmentsQuery
	{
		public VWAccountTransactionAssignmentsQuery()
		{

		}

        /// <summary>
        /// Query objects set their connection on es2.Connection, while the entity and collection
        /// use es.Connection.
        /// </summary>
        public VWAccountTransactionAssignmentsQuery(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VWAccountTransactionAssignmentsQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// Only sets the alias this query uses inside a join, and sets no connection string.
		/// </summary>
		public VWAccountTransactionAssignmentsQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        /// <summary>
        /// The real load is base.Load, which is passed to DalDBManager.LoadWithRetry as a callback,
        /// and the helper's result is returned.
        /// </summary>
        public override bool Load()
        {
                return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "VWAccountTransactionAssignmentsQuery";
		}

		#region Explicit Casts
        /// <summary>
        /// Serializes the query definition to XML with the EntitySpaces helper. The reverse cast
        /// below rebuilds a query of this type from such a string.
        /// </summary>
        public static explicit operator string(VWAccountTransactionAssignmentsQuery query)
        {
            return (string)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator VWAccountTransactionAssignmentsQuery(string query)
        {
            return (VWAccountTransactionAssignmentsQuery)EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(VWAccountTransactionAssignmentsQuery));
        }
		#endregion

	}
}
