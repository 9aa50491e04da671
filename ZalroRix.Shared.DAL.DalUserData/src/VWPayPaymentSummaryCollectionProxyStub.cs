/*
 * Packs an EntitySpaces collection of VWPayPaymentSummary entities into a serializable list of
 * per-entity proxy stubs, and rebuilds a collection from them on the receiving side. The worker
 * constructor picks entities by row state. Unchanged rows are copied only when dirtyRowsOnly is
 * false, added and modified rows are always copied, and then every entity in the collection's
 * deleted list is appended. GetCollection builds a VWPayPaymentSummaryCollection once by attaching
 * each stub's entity and caches it in a field that is not serialized. The implicit conversion
 * returns that cached collection.
 */
using System;
using System.Xml.Serialization;
using ZalroRix.Shared.DAL.DalUserData;

using System.Collections.Generic;
using EntitySpaces;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType(TypeName="VWPayPaymentSummaryCollectionProxyStub")]
	public class VWPayPaymentSummaryCollectionProxyStub
	{
		#region Collection Proxy Stub Constructors
		
		/// <summary>
		/// Leaves Collection as the empty list from its field initializer.
		/// </summary>
		protected VWPayPaymentSummaryCollectionProxyStub()
		{
		}
		
		/// <summary>
		/// With both flags false, every unchanged, added, modified and deleted entity is copied
		/// with all of its columns.
		/// </summary>
		public VWPayPaymentSummaryCollectionProxyStub(esEntityCollection<VWPayPaymentSummary> coll) : this(coll, false, false) { }

		public VWPayPaymentSummaryCollectionProxyStub(esEntityCollection<VWPayPaymentSummary> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) { }

		/// <summary>
		/// Returns the cached collection, so converting the same stub twice yields the same
		/// instance; a null stub throws NullReferenceException here.
		/// </summary>
		public static implicit  operator VWPayPaymentSummaryCollection(VWPayPaymentSummaryCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		#endregion	

        #region Helper Function

        public System.Type GetEntityType()
        {
            return typeof(VWPayPaymentSummary);
        }

        #endregion
			
		#region Collection Proxy Stub Constructor Worker
		
		public VWPayPaymentSummaryCollectionProxyStub(esEntityCollection<VWPayPaymentSummary> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
            foreach (VWPayPaymentSummary entity in coll)
			{						
                // Row states not listed below match no case and are skipped; deleted entities are
                // picked up from DeletedEntities after the loop.
                switch (entity.RowState)
                {                    
                    case esDataRowState.Unchanged:
                    {
                        // Example: two unchanged rows and one modified row with dirtyRowsOnly true
                        // give one stub; with it false they give three.
                        if (!dirtyRowsOnly)
                        {
                            this.Collection.Add(new VWPayPaymentSummaryProxyStub(entity, dirtyColumnsOnly));
                        }
                        break;
                    }
                    
                    case esDataRowState.Added:
                    case esDataRowState.Modified:
                    {                        
                        this.Collection.Add(new VWPayPaymentSummaryProxyStub(entity, dirtyColumnsOnly));
                        break;
                    }
                }
			}
			
			// Deleted entities are added whatever dirtyRowsOnly says, so deletions always travel
			// with the stub.
			if (coll.es.DeletedEntities != null)
			{
				foreach (VWPayPaymentSummary entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWPayPaymentSummaryProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		#endregion

	    #region GetCollection
	    
	    public VWPayPaymentSummaryCollection GetCollection()
	    {
	        // The collection is built only on the first call; stubs added to Collection afterwards
	        // are not attached.
	        if (this._coll == null)
            {
                this._coll = new VWPayPaymentSummaryCollection();
                
                foreach(VWPayPaymentSummaryProxyStub entity in this.Collection)
                {
                    this._coll.AttachEntity(entity.Entity);
                }
            }
            
            return this._coll;
        }
               
        /// <summary>
        /// Excluded from both binary and XML serialization, so after deserialization it is null and
        /// the first GetCollection call rebuilds it from Collection.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
	    private VWPayPaymentSummaryCollection _coll;
	    /// <summary>
	    /// A public field, so XmlSerializer writes and reads it; this list is the actual payload.
	    /// </summary>
	    public List<VWPayPaymentSummaryProxyStub> Collection = new List<VWPayPaymentSummaryProxyStub>();
	    
	    #endregion
	}
}
