/*
 * Turns an EntitySpaces collection of VWContractMandator rows into a serializable list of
 * VWContractMandatorProxyStub items, and back again. The three-argument constructor walks the live
 * collection and its deleted entities, wrapping each chosen row in a stub. GetCollection later
 * attaches the stubs' entities to a new VWContractMandatorCollection, which it builds once and
 * then caches. The implicit conversion goes through GetCollection, so it returns that same cached
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	/// <summary>
	/// Encapsulates a collection of VWContractMandator objects.
	/// </summary>
	
    [Serializable]
	[System.Xml.Serialization.XmlType("VWContractMandatorCollectionProxyStub")]
	public class VWContractMandatorCollectionProxyStub
	{		
		#region Consructors
		protected VWContractMandatorCollectionProxyStub() { }
		
		public VWContractMandatorCollectionProxyStub(esEntityCollection<VWContractMandator> coll)
			: this(coll, false, false) { }

		public VWContractMandatorCollectionProxyStub(esEntityCollection<VWContractMandator> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false) {}
		#endregion
		
		#region Operators
		public static implicit operator VWContractMandatorCollection(VWContractMandatorCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		#endregion

		#region Entity Type - For Serialization
		public Type GetEntityType()
		{
			return typeof(VWContractMandator);
		}
		#endregion
		
		/// <summary>
		/// Unchanged rows are kept only when dirtyRowsOnly is false, Added and Modified rows are
		/// always kept, and rows in any other state are skipped in this loop. For example, with
		/// dirtyRowsOnly true, a collection holding one Unchanged row and one Modified row yields a
		/// single stub.
		/// </summary>
		public VWContractMandatorCollectionProxyStub(esEntityCollection<VWContractMandator> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (VWContractMandator obj in coll)
			{
				switch (obj.RowState)
				{
					case esDataRowState.Unchanged:
                        if (!dirtyRowsOnly)
                        {
                            this.Collection.Add(new VWContractMandatorProxyStub(obj, dirtyColumnsOnly));
                        }
                        break;
					case esDataRowState.Added:
					case esDataRowState.Modified:
                        this.Collection.Add(new VWContractMandatorProxyStub(obj, dirtyColumnsOnly));
						break;
				}
			}

            // Deleted entities are appended after the live rows, and each is wrapped with the same
            // dirtyColumnsOnly setting.
            if (coll.es.DeletedEntities != null)
                foreach (VWContractMandator obj in coll.es.DeletedEntities)
                    this.Collection.Add(new VWContractMandatorProxyStub(obj, dirtyColumnsOnly));
		}
		
		public VWContractMandatorCollection GetCollection()
		{
			// The collection is built on the first call only, so stubs added to Collection
			// afterwards are not attached. _coll is not serialized, so a deserialized stub builds
			// it anew.
			if (this._coll == null)
			{
				this._coll = new VWContractMandatorCollection();
				
				foreach (VWContractMandatorProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);
				}
			}
			
			return this._coll;		
		}

		#region Collection
		public List<VWContractMandatorProxyStub> Collection = new List<VWContractMandatorProxyStub>();	
		#endregion	

		#region Private Members
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWContractMandatorCollection _coll;
		#endregion
	}
}
