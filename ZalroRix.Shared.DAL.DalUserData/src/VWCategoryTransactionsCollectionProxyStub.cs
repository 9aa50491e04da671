/*
 * Converts an EntitySpaces collection of VWCategoryTransactions into a serializable list of
 * per-entity stubs, and back again. The three-argument constructor chooses which entities go into
 * Collection by row state and then appends the collection's deleted entities. GetCollection
 * rebuilds a VWCategoryTransactionsCollection from the stubs in Collection and caches it in _coll.
 * The implicit conversion also reads that cache, so once it is built, later changes to Collection
 * do not reach it.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using EntitySpaces.Interfaces;
	using EntitySpaces.Core;

	[Serializable]
	[XmlType("VWCategoryTransactionsCollectionProxyStub")]
	public class VWCategoryTransactionsCollectionProxyStub
	{
		#region ProxyStub - Private Constructors
		/// <summary>
		/// Cache filled by GetCollection. It is not serialized, so a deserialized stub starts with
		/// null here and rebuilds the collection from Collection on first use.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private VWCategoryTransactionsCollection _coll;
	
		public List<VWCategoryTransactionsProxyStub> Collection = new List<VWCategoryTransactionsProxyStub>();
	
		protected VWCategoryTransactionsCollectionProxyStub()
		{

		}

		public VWCategoryTransactionsCollectionProxyStub(esEntityCollection<VWCategoryTransactions> coll) : this(coll, false, false)
		{
		}
		
		public VWCategoryTransactionsCollectionProxyStub(esEntityCollection<VWCategoryTransactions> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
		#endregion
		
		#region ProxyStub - static Conversion Operator
		public static implicit operator VWCategoryTransactionsCollection(VWCategoryTransactionsCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		#endregion

		public System.Type GetEntityType()
		{
			return typeof(VWCategoryTransactions);
		}
		#region ProxyStub - public Private Constructors
		public VWCategoryTransactionsCollectionProxyStub(esEntityCollection<VWCategoryTransactions> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(VWCategoryTransactions entity in coll)
			{
				EntitySpaces.Interfaces.esDataRowState rowState = entity.RowState;

				// Added and Modified entities are always kept, and Unchanged ones only when
				// dirtyRowsOnly is false. Any other row state matches no case and is skipped in
				// this loop.
				switch(rowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new VWCategoryTransactionsProxyStub(entity, dirtyColumnsOnly));
						break;
					
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new VWCategoryTransactionsProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}

			// Deleted entities come from es.DeletedEntities rather than the main enumeration, and
			// they are added whatever dirtyRowsOnly says.
			if(coll.es.DeletedEntities != null)
			{
				foreach(VWCategoryTransactions entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWCategoryTransactionsProxyStub(entity, dirtyColumnsOnly));
				}
			}			
		}
		#endregion
		
		#region ProxyStub - Conversion Operator
		public VWCategoryTransactionsCollection GetCollection()
		{
			// Built once and reused, so repeated conversions return the same collection instance.
			if(this._coll == null)
			{
				this._coll = new VWCategoryTransactionsCollection();
				
				foreach(VWCategoryTransactionsProxyStub stub in this.Collection)
				{
					this._coll.AttachEntity(stub.Entity);
				}
			}
			
			return this._coll;
		}
		#endregion
	}
}
