/*
 * Converts an entity collection into a serializable list of per-row proxy stubs, and back again.
 * The full constructor walks the source collection. It always wraps added and modified rows, wraps
 * unchanged rows only when dirtyRowsOnly is false, and wraps every entity in the deleted list;
 * each stub follows dirtyColumnsOnly. GetCollection, which the implicit conversion also calls,
 * builds a real collection once by attaching each stub's entity. It caches that collection in a
 * field that both binary and XML serialization skip.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Xml.Serialization;
	using System.Runtime.Remoting;

	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	
	/// <summary>
	/// Encapsulates an entire table as a ProxyStub
	/// </summary>
	[Serializable]
    [XmlType(TypeName = "PlannedTransactionDescriptionCollectionProxyStub")]
	public class PlannedTransactionDescriptionCollectionProxyStub
	{
		/// <summary>
		/// Filled on the first GetCollection call; stubs added to Collection after that are not
		/// attached to it.
		/// </summary>
		[NonSerialized]
        [XmlIgnore]
		private ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescriptionCollection _coll;
		
		protected PlannedTransactionDescriptionCollectionProxyStub()
		{
		}
		
		public PlannedTransactionDescriptionCollectionProxyStub(esEntityCollection<ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescription> coll)
			: this(coll, false, false)
		{
		}
		
		public PlannedTransactionDescriptionCollectionProxyStub(esEntityCollection<ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescription> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}		
		
		public static implicit operator ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescriptionCollection(PlannedTransactionDescriptionCollectionProxyStub proxyStubCollection)
    	{
	        return proxyStubCollection.GetCollection();
    	}
		
		public Type GetEntityType()
		{
			return typeof(PlannedTransactionDescription);
		}
		
		public PlannedTransactionDescriptionCollectionProxyStub(esEntityCollection<ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescription> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (ZalroRix.Shared.DAL.DalUserData.PlannedTransactionDescription entity in coll)
			{
				// Rows in any state other than the three named here are skipped in this loop.
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						Collection.Add(new PlannedTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
						break;
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
							Collection.Add(new PlannedTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			// Deleted entities are added even when dirtyRowsOnly is true, so removals still travel
			// with a dirty-only copy.
			if (coll.es.DeletedEntities != null)
			{
				foreach (PlannedTransactionDescription entity in coll.es.DeletedEntities)
				{	
					Collection.Add(new PlannedTransactionDescriptionProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		public PlannedTransactionDescriptionCollection GetCollection()
		{
			// Built only once; a later call returns the same instance even if Collection has
			// changed since.
			if (_coll == null)
			{
				_coll = new PlannedTransactionDescriptionCollection();
				
				foreach (PlannedTransactionDescriptionProxyStub entity in Collection)
				{					
					_coll.AttachEntity(entity.Entity);
				}
			}

            return _coll;
		}

		/// <summary>
		/// This public field is the only state of the class that is serialized, since _coll is
		/// excluded from both binary and XML serialization.
		/// </summary>
		public List<PlannedTransactionDescriptionProxyStub> Collection = new List<PlannedTransactionDescriptionProxyStub>();
	}
}
