/*
 * Turns an entity collection of VWAccountTransactionAssignments rows into a serializable list of
 * per-row proxy stubs, and turns that list back into a collection. The constructor walks the live
 * rows, keeps or drops each by its row state, and then appends the collection's deleted entities.
 * GetCollection builds one collection from the stubs' entities on first call and caches it. The
 * cache is not serialized, so a deserialized stub rebuilds it from Collection the first time it is
 * asked.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [XmlType("VWAccountTransactionAssignmentsCollectionProxyStub")]
    public class VWAccountTransactionAssignmentsCollectionProxyStub
    {
		#region ProxyStubCollection

		[NonSerialized]
		[XmlIgnore]
		private VWAccountTransactionAssignmentsCollection _coll;
		
		public List<VWAccountTransactionAssignmentsProxyStub> Collection = new List<VWAccountTransactionAssignmentsProxyStub>();
		
		protected VWAccountTransactionAssignmentsCollectionProxyStub() { }
		
		public VWAccountTransactionAssignmentsCollectionProxyStub(esEntityCollection<VWAccountTransactionAssignments> coll)
			: this(coll, false, false) { }
			
		public VWAccountTransactionAssignmentsCollectionProxyStub(esEntityCollection<VWAccountTransactionAssignments> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false) { }
			
		/// <summary>
		/// Goes through GetCollection, so repeated conversions of one stub return the same cached
		/// collection.
		/// </summary>
		public static implicit operator VWAccountTransactionAssignmentsCollection(VWAccountTransactionAssignmentsCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		public System.Type GetEntityType()
		{
			return typeof(VWAccountTransactionAssignments);
		}
		
		public VWAccountTransactionAssignmentsCollectionProxyStub(esEntityCollection<VWAccountTransactionAssignments> coll, 
				bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(VWAccountTransactionAssignments entity in coll)
			{
				// Rows in any state other than Unchanged, Added or Modified, including Deleted,
				// are skipped here. Deleted rows are picked up from DeletedEntities below.
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if (dirtyRowsOnly == false)
							Collection.Add(new VWAccountTransactionAssignmentsProxyStub(entity, dirtyColumnsOnly));
						break;

					case EntitySpaces.Interfaces.esDataRowState.Added:
				    case EntitySpaces.Interfaces.esDataRowState.Modified:
						Collection.Add(new VWAccountTransactionAssignmentsProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			
			// Deleted entities are appended after the live rows whatever dirtyRowsOnly is. For
			// example, 2 unchanged, 1 modified and 1 deleted row with dirtyRowsOnly true give 2
			// stubs: the modified one, then the deleted one.
			if(coll.es.DeletedEntities != null)
			{
				foreach(VWAccountTransactionAssignments entity in coll.es.DeletedEntities)
				{
					Collection.Add(new VWAccountTransactionAssignmentsProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		public VWAccountTransactionAssignmentsCollection GetCollection()
		{
			// The collection is built only once, so stubs added to Collection after the first call
			// are not attached.
			if(this._coll == null)
			{
				this._coll = new VWAccountTransactionAssignmentsCollection();
				foreach(VWAccountTransactionAssignmentsProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);
				}
			}
			return this._coll;
		}
		
		#endregion ProxyStubCollection
    }
}
