/*
 * Turns an EntitySpaces Payment collection into a serializable list of PaymentProxyStub entries
 * and rebuilds a PaymentCollection from that list. The constructor picks entities by row state and
 * then adds the deleted ones. GetCollection builds the collection once and caches it, and the
 * implicit conversion goes through it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[XmlType("PaymentCollectionProxyStub") ]	
	[Serializable]
	public class PaymentCollectionProxyStub
	{
		/// <summary>
		/// Not serialized, so after deserialization it is null and the first GetCollection rebuilds
		/// it from Collection.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private PaymentCollection _coll;

		public List<PaymentProxyStub> Collection = new List<PaymentProxyStub>();

		protected PaymentCollectionProxyStub()
		{
		}

		public PaymentCollectionProxyStub(esEntityCollection<Payment> coll) : this(coll, false, false)
		{
		}

		public PaymentCollectionProxyStub(esEntityCollection<Payment> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
   
		public static implicit operator PaymentCollection(
            PaymentCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
   
		public Type GetEntityType()
		{
			return typeof(Payment);
		}
        
        public PaymentCollectionProxyStub(esEntityCollection<Payment> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{  
			foreach (Payment entity in coll) 
			{	
				// Any other row state matches no case, so that entity is skipped.
				switch(entity.RowState)
				{
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new PaymentProxyStub(entity, dirtyColumnsOnly));
						break;
					
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new PaymentProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}
	        
            // Deleted entities are added whatever dirtyRowsOnly says.
            if (coll.es.DeletedEntities != null)
            {
                foreach (Payment entity in coll.es.DeletedEntities)
                {
                    this.Collection.Add(new PaymentProxyStub(entity, dirtyColumnsOnly));
                }
            }
		}  

		public PaymentCollection GetCollection()
		{
			// Built once, so entries added to Collection after the first call do not reach the
			// cached collection.
			if (this._coll == null)
			{
				this._coll = new PaymentCollection();
	           
				foreach(PaymentProxyStub proxy in this.Collection)
				{
					this._coll.AttachEntity(proxy.Entity);
				}
			}

			return this._coll;
		}
	}
}
