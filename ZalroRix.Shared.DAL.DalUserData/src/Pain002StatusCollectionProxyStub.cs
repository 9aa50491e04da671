/*
 * Turns an EntitySpaces collection of Pain002Status entities into a serializable list of
 * per-entity proxy stubs, and can rebuild a live collection from that list. The three-argument
 * constructor walks the live entities and then appends the collection's deleted entities, so one
 * list carries inserts, updates and deletes together. GetCollection builds the rebuilt collection
 * once, on first call, and caches it in _coll.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType(TypeName="Pain002StatusCollectionProxyStub")]
	public class Pain002StatusCollectionProxyStub
	{
		/// <summary>
		/// Not serialized, so after deserialization this is null and the first GetCollection call
		/// rebuilds it from Collection.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private Pain002StatusCollection _coll;

		public List<Pain002StatusProxyStub> Collection = new List<Pain002StatusProxyStub>();
		
		protected Pain002StatusCollectionProxyStub(){}

		public Pain002StatusCollectionProxyStub(esEntityCollection<Pain002Status> coll)
			: this(coll, false, false)
		{
		}
		
		public Pain002StatusCollectionProxyStub(esEntityCollection<Pain002Status> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		/// <summary>
		/// Goes through GetCollection, so repeated conversions of one stub return the same cached
		/// collection instance.
		/// </summary>
		public static implicit operator Pain002StatusCollection(Pain002StatusCollectionProxyStub proxyStubCollection)
	    {
			return proxyStubCollection.GetCollection();
		}
        public Type GetEntityType()
        {
            return typeof(Pain002Status);
        }
		
		public Pain002StatusCollectionProxyStub(esEntityCollection<Pain002Status> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(Pain002Status entity in coll)
			{
				// Unchanged rows are kept only when dirtyRowsOnly is false; Added and Modified
				// rows are always kept; any other row state is skipped here.
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new Pain002StatusProxyStub(entity, dirtyColumnsOnly));
						}
						break;

					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new Pain002StatusProxyStub(entity, dirtyColumnsOnly));
						break;				
				}
			}
			
			// Deleted entities are held apart from the enumerated rows, so they are added in a
			// separate pass after the live ones.
			if(coll.es.DeletedEntities != null)
			{
				foreach(Pain002Status entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new Pain002StatusProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		public Pain002StatusCollection GetCollection()
		{
			// Built only once, so stubs added to Collection after the first call are not reflected
			// in the returned collection.
			if(this._coll == null)
			{
				this._coll = new Pain002StatusCollection();
				foreach(Pain002StatusProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);
				}
			}
			
			return this._coll;
		}		
	}
}
