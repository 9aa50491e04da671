/*
 * Packs a collection of VWCategory entities into a serializable list of per-entity proxy stubs,
 * and rebuilds a collection from that list. The constructor walks the source collection and adds a
 * stub for each added or modified row, plus each unchanged row unless only dirty rows are wanted.
 * It then appends the collection's deleted entities, so deletions travel with the list.
 * GetCollection, also used by the implicit conversion, turns the stubs back into a
 * VWCategoryCollection once and caches it.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{    
	[Serializable]
	[System.Xml.Serialization.XmlType("VWCategoryCollectionProxyStub")]
	public class VWCategoryCollectionProxyStub
	{
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWCategoryCollection _coll;
		
		public List<VWCategoryProxyStub> Collection = new List<VWCategoryProxyStub>();

		protected VWCategoryCollectionProxyStub() { }

		public VWCategoryCollectionProxyStub(esEntityCollection<VWCategory> coll) : this(coll, false, false) { }

		public VWCategoryCollectionProxyStub(esEntityCollection<VWCategory> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) { }
		
		public static implicit operator VWCategoryCollection(VWCategoryCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		public Type GetEntityType()
		{
			return typeof(VWCategory);
		}

		public VWCategoryCollectionProxyStub(esEntityCollection<VWCategory> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(VWCategory entity in coll)
			{
				// Row states not listed here are not added in this loop; deleted rows are taken
				// from DeletedEntities below.
				switch(entity.RowState)
				{
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new VWCategoryProxyStub(entity, dirtyColumnsOnly));
						}
						break;
						
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new VWCategoryProxyStub(entity, dirtyColumnsOnly));
						break;
				}	
			}
			
			// Deleted entities are held apart from the enumerated rows, so they are appended after
			// the live rows, whatever dirtyRowsOnly says.
			if(coll.es.DeletedEntities != null)
			{
				foreach(VWCategory entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWCategoryProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		public VWCategoryCollection GetCollection()
		{
			// The collection is built only on the first call; stubs added to Collection after that
			// are not in the cached result.
			if(this._coll == null)
			{
				this._coll = new VWCategoryCollection();
				foreach(VWCategoryProxyStub proxy in this.Collection)
				{
					this._coll.AttachEntity(proxy.Entity);
				}
			}	
			return this._coll;	
		}	
	}
}
