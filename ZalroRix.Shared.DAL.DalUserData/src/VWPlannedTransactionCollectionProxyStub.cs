/*
 * Wraps a collection of VWPlannedTransaction entities into a plain list of per-row proxy stubs
 * that can be serialized, and rebuilds a collection from that list afterwards. The constructor
 * picks rows by row state and then appends the collection's deleted entities. GetCollection and
 * the implicit conversion turn the stubs back into one cached VWPlannedTransactionCollection.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[System.Xml.Serialization.XmlType("VWPlannedTransactionCollectionProxyStub")]
	[Serializable]
	public class VWPlannedTransactionCollectionProxyStub
	{
		protected VWPlannedTransactionCollectionProxyStub() : base() {}
		
		public VWPlannedTransactionCollectionProxyStub(esEntityCollection<VWPlannedTransaction> coll) : this(coll, false, false)
		{	
		}
		
		public VWPlannedTransactionCollectionProxyStub(esEntityCollection<VWPlannedTransaction> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{	
		}
		
		public static implicit operator VWPlannedTransactionCollection(VWPlannedTransactionCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(VWPlannedTransaction);
		}

		/// <summary>
		/// Example: with one Added row, one Unchanged row and one deleted row, and dirtyRowsOnly
		/// true, Collection ends up holding the Added stub followed by the deleted stub.
		/// </summary>
		public VWPlannedTransactionCollectionProxyStub(esEntityCollection<VWPlannedTransaction> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(VWPlannedTransaction obj in coll)
			{
				// Rows in any other state are skipped here; deleted rows come in through
				// DeletedEntities below.
				switch(obj.RowState)
				{
					case esDataRowState.Modified:
					case esDataRowState.Added:				
						this.Collection.Add(new VWPlannedTransactionProxyStub(obj, dirtyColumnsOnly));
						break;
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new VWPlannedTransactionProxyStub(obj, dirtyColumnsOnly));
						}
						break;
				}
			}
			
			if(coll.es.DeletedEntities != null)
			{
				foreach(VWPlannedTransaction obj in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWPlannedTransactionProxyStub(obj, dirtyColumnsOnly));
				}
			}
		}
		
		public VWPlannedTransactionCollection GetCollection()
		{
			// The collection is built on the first call and cached, so stubs added to Collection
			// afterwards are not attached to the returned collection.
			if(this._coll == null)
			{
				this._coll = new VWPlannedTransactionCollection();
				foreach(VWPlannedTransactionProxyStub s in Collection)
				{
					this._coll.AttachEntity(s.Entity);
				}
			}

			return this._coll;
		}
		
		public List<VWPlannedTransactionProxyStub> Collection = new List<VWPlannedTransactionProxyStub>();
		
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWPlannedTransactionCollection _coll;
	}
}
