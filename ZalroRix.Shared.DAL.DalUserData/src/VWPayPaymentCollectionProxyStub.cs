using System;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.DAL;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serves as a proxy stub for when writing/reading a collection as XML. Contains an array of proxy objects.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "VWPayPaymentCollectionProxyStub")]
	public class VWPayPaymentCollectionProxyStub
	{
		/// <summary>
		/// Hidden default constructor. Must not be used for serialization, use: new VWPayPaymentCollectionProxyStub( collection ); instead.
		/// </summary>
		protected VWPayPaymentCollectionProxyStub()
		{
		}
		
		/// <summary>
		/// Contructor for serialization of the collection.
		/// </summary>
		/// <param name="coll">The collection to serialize.</param>
		public VWPayPaymentCollectionProxyStub(esEntityCollection<VWPayPayment> coll)
			: this(coll, false, false)
		{
		}
		
		/// <summary>
		/// Contructor for serialization of the collection.
		/// </summary>
		/// <param name="coll">The collection to serialize.</param>
		/// <param name="dirtyRowsOnly">True to serialize changes only.</param>
		public VWPayPaymentCollectionProxyStub(esEntityCollection<VWPayPayment> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}
		
		/// <summary>
		/// Casts a VWPayPaymentCollectionProxyStub into a VWPayPaymentCollection.
		/// </summary>
		/// <param name="proxyStubCollection">The collection to cast.</param>
		/// <returns></returns>
		public static implicit operator VWPayPaymentCollection(VWPayPaymentCollectionProxyStub proxyStubCollection)
		{
			// The result is cached by GetCollection, so repeated casts return the same collection.
			return proxyStubCollection.GetCollection();
		}
		
		public Type GetEntityType()
		{
			return typeof(VWPayPayment);
		}
		
		/// <summary>
		/// Built lazily from Collection after deserialization and never serialized itself.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWPayPaymentCollection _coll;
		
		/// <summary>
		/// Public field so XmlSerializer writes and reads the row stubs; order is live rows in
		/// collection order, then deleted rows.
		/// </summary>
		public System.Collections.Generic.List<VWPayPaymentProxyStub> Collection = new System.Collections.Generic.List<VWPayPaymentProxyStub>();
		
		/// <summary>
		/// Contructor for serialization of the collection.
		/// </summary>
		/// <param name="coll">The collection to serialize.</param>
		/// <param name="dirtyRowsOnly">True to serialize changes only.</param>
		/// <param name="dirtyColumnsOnly">True to serialize only the modified columns of each row.</param>
		public VWPayPaymentCollectionProxyStub(esEntityCollection<VWPayPayment> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
            // Added and Modified rows are always sent; Unchanged rows are sent only when
            // dirtyRowsOnly is false. Any other state is skipped here.
            foreach (VWPayPayment entity in coll)
            {
                switch (entity.RowState)
                {
                    case esDataRowState.Added:
                    case esDataRowState.Modified:
                    {
                        Collection.Add(new VWPayPaymentProxyStub(entity, dirtyColumnsOnly));
                        break;
                    }
                    case esDataRowState.Unchanged:
                    {
                        if (dirtyRowsOnly == false)
                        {
                            Collection.Add(new VWPayPaymentProxyStub(entity, dirtyColumnsOnly));
                        }
                        break;
                    }
                    default:
                    {
                        break;
                    }
                }
            }
			
			// Deleted entities live outside the main enumeration and are appended regardless of
			// dirtyRowsOnly. Each keeps its Deleted state via esRowState, so the receiver can
			// apply the delete.
			if(coll.es.DeletedEntities != null)
			{
				foreach(VWPayPayment entity in coll.es.DeletedEntities)
				{
					Collection.Add(new VWPayPaymentProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// Gets the serialized VWPayPaymentCollection
		/// </summary>
		/// <returns></returns>
		public VWPayPaymentCollection GetCollection()
		{
			// Built once; stubs added to Collection after the first call are not reflected in the
			// cached collection.
			if (_coll == null)
			{
				_coll = new VWPayPaymentCollection();

                foreach (VWPayPaymentProxyStub collection in Collection)
                {
                    // AttachEntity keeps each entity's own row state, whereas adding it as new
                    // would mark every row Added.
                    _coll.AttachEntity(collection.Entity);
                }
			}
			
			return _coll;
		}
	}
}
