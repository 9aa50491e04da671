using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("PlannedTransactionCollection")]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract] 	
	public class PlannedTransactionCollection : esPlannedTransactionCollection ,  IEnumerable<PlannedTransaction>
	{
		[DataContract, KnownType(typeof(PlannedTransaction))] 	
		public class PlannedTransactionCollectionWCFPacket : esCollectionWCFPacket<PlannedTransactionCollection>
		{
			/// <summary>
			/// Lets a WCF packet and the collection be used in place of each other without an
			/// explicit conversion.
			/// </summary>
			public static implicit operator PlannedTransactionCollection(PlannedTransactionCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			public static implicit operator PlannedTransactionCollectionWCFPacket(PlannedTransactionCollection collection)
			{
				return new PlannedTransactionCollectionWCFPacket() { Collection = collection };
			}
		}


		#region Constructors
		/// <summary>
        ///     Constructs a new PlannedTransactionCollection()
		/// </summary>
		public PlannedTransactionCollection() : base()
		{
		}
		
		/// <summary>
        ///     Constructs a new PlannedTransactionCollection(KindOfDB kindOfDB)
		/// </summary>
		public PlannedTransactionCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}
		
		/// <summary>
        ///     Constructs a new PlannedTransactionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		/// </summary>
		public PlannedTransactionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		#endregion

		#region LoadAll()
		/// <summary>
		/// Loads the collection with all rows.
		/// </summary>
		/// <returns>Bool - True if the collection is loaded successfully, false if it wasn't.</returns>
		public override bool LoadAll()
		{
			// Loading goes through DalDBManager's retry helper, with base.LoadAll as the actual
			// load.
			return DalDBManager.LoadAllWithRetry(this, new DalDBManager.LoadMethod(base.LoadAll));
		}
		#endregion

		#region AddNew()

		/// <summary>
		/// Creates and adds a new (unsaved) <see cref="PlannedTransaction"/> to the collection.
		/// </summary>
		public override PlannedTransaction AddNew()
		{
			PlannedTransaction entity = base.AddNew();
			// Every entity created through the collection gets a new Guid key at once, before it
			// is saved.
			entity.PlannedTransactionId = Guid.NewGuid();
			return entity;
		}

		#endregion

		#region FindByPrimaryKey()

		/// <summary>
		/// Finds the specified PlannedTransaction by primary key 
		/// </summary>
		/// <param name="plannedTransactionId">The primary key member variable value.</param>
		/// <returns>An instance of PlannedTransaction if successful, null if the key was not found.</returns>
		public PlannedTransaction FindByPrimaryKey(Guid plannedTransactionId)
		{
			// SingleOrDefault throws if the collection holds the same id more than once, and
			// returns null when the id is absent.
			return Enumerable.SingleOrDefault<PlannedTransaction>(this, e => e.PlannedTransactionId == plannedTransactionId);
		}

		#endregion

		#region Operators

		/// <summary>
		/// Converts a PlannedTransactionCollection to a PlannedTransactionCollectionProxyStub.
		/// </summary>
		/// <param name="coll">A PlannedTransactionCollection</param>
		/// <returns>A PlannedTransactionCollectionProxyStub</returns>
		public static implicit operator PlannedTransactionCollectionProxyStub(PlannedTransactionCollection coll)
		{
			return new PlannedTransactionCollectionProxyStub(coll);
		}
		#endregion

	}
}
