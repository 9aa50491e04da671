/*
 * Packs an entity collection into a list of per-entity proxy stubs that can be serialized, and
 * turns that list back into a collection. The three-argument constructor chooses rows by row state
 * and passes the column filter to each stub. GetCollection, also reached through the implicit
 * conversion, rebuilds the collection and caches it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("VWCategoryRouleCollectionProxyStub")]
	public class VWCategoryRouleCollectionProxyStub
	{
		[NonSerialized]
		[XmlIgnore]
		private VWCategoryRouleCollection _coll;
		
		protected VWCategoryRouleCollectionProxyStub()
		{
		}
		
		public VWCategoryRouleCollectionProxyStub( esEntityCollection<VWCategoryRoule> coll)
		 : this(coll, false, false)
		{
		}
		
		public VWCategoryRouleCollectionProxyStub( esEntityCollection<VWCategoryRoule> coll, bool dirtyRowsOnly)
		 : this(coll, dirtyRowsOnly, false)
		{
		}
				
		public static implicit operator VWCategoryRouleCollection(VWCategoryRouleCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		public Type GetEntityType()
		{
			return typeof(VWCategoryRoule);
		}
		
		public VWCategoryRouleCollectionProxyStub( esEntityCollection<VWCategoryRoule> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (VWCategoryRoule entity in coll)
			{
				// Rows in states not listed here are skipped. For example, with 2 Unchanged rows,
				// 1 Modified row and 1 deleted entity, dirtyRowsOnly true gives 2 stubs and false
				// gives 4.
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new VWCategoryRouleProxyStub(entity, dirtyColumnsOnly));
						}
						break;
					case esDataRowState.Added:
					case esDataRowState.Modified:	
						this.Collection.Add(new VWCategoryRouleProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			
			// Deleted entities are not in the enumerated rows, so they are appended after them
			// whatever dirtyRowsOnly says.
			if (coll.es.DeletedEntities != null)
			{
				foreach (VWCategoryRoule entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWCategoryRouleProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		public List<VWCategoryRouleProxyStub> Collection = new List<VWCategoryRouleProxyStub>();
		
		public VWCategoryRouleCollection GetCollection()
		{
			// The collection is built only once, so stubs added to Collection after the first call
			// are not attached. _coll is not serialized, so a deserialized stub rebuilds it.
			if (this._coll == null)
			{
				this._coll = new VWCategoryRouleCollection();
				foreach (VWCategoryRouleProxyStub entityProxyStub in Collection)
				{
					this._coll.AttachEntity(entityProxyStub.Entity);
				}
			}
			return this._coll;
		}
	}
}
