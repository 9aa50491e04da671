/*
 * Turns a collection of PaymentList entities into a flat list of serializable per-entity stubs for
 * transport, and rebuilds an entity collection from that list on the other side. The constructor
 * chooses which rows become stubs by row state and appends deleted entities after the live rows.
 * GetCollection builds the collection once from the stubs, attaching each stub's entity, and
 * caches it; the implicit conversion goes through that cache.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("PaymentListCollectionProxyStub")]
	public class PaymentListCollectionProxyStub
	{
  		/// <summary>
  		/// Public so XML serialization writes and fills it; after deserialization GetCollection
  		/// builds the collection from this list.
  		/// </summary>
  		public List<PaymentListProxyStub> Collection = new List<PaymentListProxyStub>();

		#region Protected Constructor 
		protected PaymentListCollectionProxyStub() {}
		#endregion
	
		#region Constructors
		public PaymentListCollectionProxyStub(esEntityCollection<PaymentList> coll) : this(coll, false, false) {	}

		public PaymentListCollectionProxyStub(esEntityCollection<PaymentList> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) { }

		/// <summary>
		/// Returns the cached collection, so repeated conversions of one stub collection yield the
		/// same instance.
		/// </summary>
		public static implicit operator PaymentListCollection(PaymentListCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(PaymentList);
		}

		public PaymentListCollectionProxyStub(esEntityCollection<PaymentList> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{			
			foreach (PaymentList entity in coll)
			{
				// Row states not listed get no stub here; deleted entities are added from
				// DeletedEntities below.
				switch(entity.RowState)
				{
					case esDataRowState.Unchanged:
						// With dirtyRowsOnly, a five-row collection holding two edited rows yields
						// two stubs, plus any deleted ones.
						if (dirtyRowsOnly)
							continue;
						else
							this.Collection.Add(new PaymentListProxyStub(entity, dirtyColumnsOnly));
						break;

					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new PaymentListProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			if (coll.es.DeletedEntities != null)
			{
				foreach (PaymentList entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new PaymentListProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		#endregion
	
	
		#region Private Variables
		
		/// <summary>
		/// Not transported; the receiving side rebuilds it from Collection.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private PaymentListCollection _coll;
		
		#endregion
	
		#region Public Methods
		public PaymentListCollection GetCollection()
		{
			// Built only on the first call, so stubs added to Collection afterwards are not in the
			// returned collection.
			if ( _coll == null )
			{
				_coll = new PaymentListCollection();

				foreach (PaymentListProxyStub proxyStub in this.Collection)
				{
					_coll.AttachEntity(proxyStub.Entity);
				}
			}

			return _coll;
		}
		#endregion
		
	}
}
