/*
 * Wraps an EntitySpaces collection of VWArchiv entities as a serializable list of per-entity proxy
 * stubs, and turns that list back into a live collection. The main constructor chooses rows by
 * their row state and then appends deleted entities. GetCollection, or the implicit conversion,
 * attaches each stub's entity to a new collection and caches it in a field that serialization
 * skips.
 */
using System;
using System.Collections.Generic;


using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[XmlType(TypeName = "VWArchivCollectionProxyStub")]
    [Serializable]
	public class VWArchivCollectionProxyStub
	{
		protected VWArchivCollectionProxyStub()
		{
		}
		
		public VWArchivCollectionProxyStub(esEntityCollection<VWArchiv> coll)
			: this(coll, false, false)
		{
		}

		public VWArchivCollectionProxyStub(esEntityCollection<VWArchiv> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator VWArchivCollection(VWArchivCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		public Type GetEntityType()
		{
			return typeof(VWArchiv);
		}
		
		/// <summary>
		/// Added and Modified rows are always kept, Unchanged rows only when dirtyRowsOnly is
		/// false, and other states are dropped; for example, 2 added and 3 unchanged rows with
		/// dirtyRowsOnly true give 2 stubs.
		/// </summary>
		public VWArchivCollectionProxyStub(esEntityCollection<VWArchiv> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(VWArchiv entity in coll)
			{
				switch(entity.RowState)
				{
					case esDataRowState.Added:
						this.Collection.Add(new VWArchivProxyStub(entity, dirtyColumnsOnly));
						break;
					
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
							this.Collection.Add(new VWArchivProxyStub(entity, dirtyColumnsOnly));
						break;
					
					case esDataRowState.Modified:
						this.Collection.Add(new VWArchivProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
		
			// Deleted entities are appended after the live rows whatever dirtyRowsOnly says.
			if(coll.es.DeletedEntities != null)
			{
				foreach(VWArchiv entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWArchivProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		public VWArchivCollection GetCollection()
		{
			// The collection is built once and cached, so stubs added to Collection afterwards do
			// not appear in it.
			if(this._coll == null)
			{
				this._coll = new VWArchivCollection();
				
				foreach(VWArchivProxyStub entity in this.Collection)
				{
					this._coll.AttachEntity(entity.Entity);
				}
			}

			return this._coll;
		}
		
		/// <summary>
		/// Excluded from serialization, so a deserialized stub rebuilds the collection on its first
		/// GetCollection call.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private VWArchivCollection _coll;
		
		public List<VWArchivProxyStub> Collection = new List<VWArchivProxyStub>();
	}
}
