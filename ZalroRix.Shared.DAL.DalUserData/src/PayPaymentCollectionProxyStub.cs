/*
 * Converts an EntitySpaces collection of PayPayment rows into a serializable list of per-row proxy
 * stubs, and turns that list back into a collection on the receiving side. The constructor filters
 * live rows by row state, then appends the collection's deleted entities so deletions travel in
 * the same list. GetCollection builds the collection the first time it is called by attaching each
 * stub's entity, and the implicit conversion just calls it.
 */
using System;
using System.Data.Common;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
    [XmlType("PayPaymentCollectionProxyStub")]
	public class PayPaymentCollectionProxyStub
	{
        /// <summary>
        /// Holds the collection built by GetCollection; it is excluded from both serializers, so
        /// after deserialization it is null and is rebuilt from Collection.
        /// </summary>
        [NonSerialized, XmlIgnore]
        private PayPaymentCollection _coll;

		public List<PayPaymentProxyStub> Collection = new List<PayPaymentProxyStub>();
		
		protected PayPaymentCollectionProxyStub()
		{
		}
		
		public PayPaymentCollectionProxyStub(esEntityCollection<PayPayment> coll) : 
					this(coll, false, false) { }
		
		public PayPaymentCollectionProxyStub(esEntityCollection<PayPayment> coll, bool dirtyRowsOnly) : 
					this(coll, dirtyRowsOnly, false) { }
		
		public PayPaymentCollectionProxyStub(esEntityCollection<PayPayment> coll, 
            bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (PayPayment entity in coll)
			{
                // Added and Modified rows are kept, Unchanged rows are kept only when
                // dirtyRowsOnly is false, and any other state is skipped here.
                switch (entity.RowState)
                {
                    case esDataRowState.Added:
                    case esDataRowState.Modified:
						break;
                    case esDataRowState.Unchanged:
                        if (dirtyRowsOnly)
                            continue;
                        else
                            break;
                    default:
                        continue;
                } 
            	
                this.Collection.Add(new PayPaymentProxyStub(entity, dirtyColumnsOnly));
			}

            // Deleted entities are appended whatever dirtyRowsOnly is, so a deletion is never
            // filtered out.
            if (coll.es.DeletedEntities != null)
            {
                foreach (PayPayment entity in coll.es.DeletedEntities)
                {
                    this.Collection.Add(new PayPaymentProxyStub(entity, dirtyColumnsOnly));
                }
            }
		}
		
		public static implicit operator PayPaymentCollection(PayPaymentCollectionProxyStub proxyStubCollection)
		{
            return proxyStubCollection.GetCollection();
		}

        public PayPaymentCollection GetCollection()
        {
            // The collection is built only once, so stubs added to Collection after the first call
            // are not attached.
            if (this._coll == null)
            {
                this._coll = new PayPaymentCollection();
                foreach (PayPaymentProxyStub proxy in this.Collection)
                {
                    this._coll.AttachEntity(proxy.Entity);
                }
            }

            return this._coll;
        }
        #region Runtime Bound Entity Mapping
        public System.Type GetEntityType()
        {
            return typeof(PayPayment);
        }
        #endregion
    }
}
