/*
 * Packs a QrInvoice entity collection into a serializable list of per-row QrInvoiceProxyStub
 * objects and rebuilds a QrInvoiceCollection from that list. The three-argument constructor picks
 * rows by their row state and then appends the collection's deleted entities. The two shorter
 * constructors forward to it, passing false for each flag they omit. On the receiving side,
 * GetCollection, or the implicit conversion that calls it, attaches each stub's entity to a new
 * collection once and caches the result.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// QrInvoiceCollectionProxyStub provides a surrogate for the QrInvoiceCollection
	/// </summary>
	[Serializable]
	[XmlType("QrInvoiceCollectionProxyStub")]
	public class QrInvoiceCollectionProxyStub
	{
		
		#region Constructors
		protected QrInvoiceCollectionProxyStub() {}
				
		/// <summary>
		/// Called by the stub to wrap the frozen entity collection
		/// </summary>
		public QrInvoiceCollectionProxyStub(esEntityCollection<QrInvoice> coll) 
		: this(coll, false, false) {}
		
		
		/// <summary>
		/// Called by the stub to wrap the frozen entity collection
		/// </summary>
		public QrInvoiceCollectionProxyStub(esEntityCollection<QrInvoice> coll, bool dirtyRowsOnly)
		: this(coll, dirtyRowsOnly, false) {}
		#endregion
		
		#region Implicit Conversion Operator

		/// <summary>
		/// Public so that XML serialization carries it. It holds stubs in enumeration order,
		/// followed by the deleted entities.
		/// </summary>
		public List<QrInvoiceProxyStub> Collection = new List<QrInvoiceProxyStub>();
		
		public static implicit operator QrInvoiceCollection(QrInvoiceCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public System.Type GetEntityType()
		{
			return typeof(QrInvoice);
		}
		
		#endregion

		[NonSerialized]
		[XmlIgnore]
		private QrInvoiceCollection _coll;
		
		public QrInvoiceCollectionProxyStub(esEntityCollection<QrInvoice> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (QrInvoice entity in coll)
			{
				// With dirtyRowsOnly true, 3 unchanged, 1 modified and 2 deleted entities give 3
				// stubs: the modified one plus the 2 taken from DeletedEntities. With false, all 6
				// are kept.
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
					    if(!dirtyRowsOnly) Collection.Add(new QrInvoiceProxyStub(entity, dirtyColumnsOnly));
					    break;
					
					case esDataRowState.Added:
					case esDataRowState.Modified:
						Collection.Add(new QrInvoiceProxyStub(entity, dirtyColumnsOnly));
					    break;

					default:
					    break;
				}
			}
			
			if(((esEntityCollectionBase)coll).es.DeletedEntities != null)
			{
				foreach (QrInvoice entity in ((esEntityCollectionBase)coll).es.DeletedEntities)
				{
					Collection.Add(new QrInvoiceProxyStub(entity, dirtyColumnsOnly));
				}	
			}
		}

		public QrInvoiceCollection GetCollection()
		{
			// The collection is built only on the first call, so stubs added to Collection
			// afterwards do not appear in the cached collection.
			if (this._coll == null)
			{
				this._coll = new QrInvoiceCollection();
				
				foreach (QrInvoiceProxyStub stub in Collection)
				{
					this._coll.AttachEntity(stub.Entity);
				}
			}

			return this._coll;
		}
	}
}
