/*
 * Wraps an EntitySpaces collection of VWAccountTransactionMaxDate entities as a serializable list
 * of per-entity proxy stubs, and turns that list back into a collection. The three-argument
 * constructor decides which rows are copied. GetCollection rebuilds the collection from the stubs
 * and caches it.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    using System;
    using System.Collections.Generic;
    using System.Xml.Serialization;
    using EntitySpaces.Interfaces;
    using EntitySpaces.Core;
    using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.DAL.DalUserData;

    [Serializable]
	[XmlType(TypeName="VWAccountTransactionMaxDateCollectionProxyStub")]
	public class VWAccountTransactionMaxDateCollectionProxyStub
	{
		/// <summary>
		/// Cache filled by GetCollection. It is excluded from serialization, so a deserialized stub
		/// starts with it null and rebuilds it on first use.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private VWAccountTransactionMaxDateCollection _coll;

		public List<VWAccountTransactionMaxDateProxyStub> Collection = new List<VWAccountTransactionMaxDateProxyStub>();

		protected VWAccountTransactionMaxDateCollectionProxyStub()
		{}
		
		public VWAccountTransactionMaxDateCollectionProxyStub(esEntityCollection<VWAccountTransactionMaxDate> coll) 
			: this(coll, false, false)
		{}
		
		public VWAccountTransactionMaxDateCollectionProxyStub(esEntityCollection<VWAccountTransactionMaxDate> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false )
		{}

		/// <summary>
		/// Converts the proxy stub to a collection
		/// </summary>
		public static implicit operator VWAccountTransactionMaxDateCollection(VWAccountTransactionMaxDateCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		/// <summary>
		/// Returns the Type of this Entity
		/// </summary>
		public Type GetEntityType()
		{
			return typeof(VWAccountTransactionMaxDate);
		}

		/// <summary>
		/// Initialize the ProxyStub with an Entity Collection
		/// specifying whether only dirty rows are copied and
		/// whether only dirty columns are copied
		/// </summary>
		public VWAccountTransactionMaxDateCollectionProxyStub(esEntityCollection<VWAccountTransactionMaxDate> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(VWAccountTransactionMaxDate entity in coll)
			{
				// Rows in any state other than the three listed here are skipped. Deleted rows are
				// picked up from DeletedEntities further down.
				switch( entity.RowState )
				{
					case esDataRowState.Unchanged:
						// With dirtyRowsOnly true, unchanged rows are dropped, so a collection of
						// 3 unchanged rows and 1 modified row yields 1 stub plus any deleted ones.
						if(!dirtyRowsOnly)
						{
							Collection.Add(new VWAccountTransactionMaxDateProxyStub(entity, dirtyColumnsOnly));
						}
						break;

					case esDataRowState.Added:
					case esDataRowState.Modified:
						Collection.Add(new VWAccountTransactionMaxDateProxyStub(entity, dirtyColumnsOnly));
						break;				
				}
			}

			// Deleted entities are added whatever dirtyRowsOnly says, and they come after the live
			// rows.
			if(coll.es.DeletedEntities != null)
			{
				foreach(VWAccountTransactionMaxDate entity in coll.es.DeletedEntities)
				{
					Collection.Add(new VWAccountTransactionMaxDateProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// Convert the Proxy Stub to an Entity Collection
		/// </summary>
		public VWAccountTransactionMaxDateCollection GetCollection()
		{
			// The collection is built only once, so stubs added to Collection after the first call
			// do not appear in the cached result.
			if(this._coll == null)
			{
				this._coll = new VWAccountTransactionMaxDateCollection();

				foreach(VWAccountTransactionMaxDateProxyStub entStub in this.Collection)
				{
					this._coll.AttachEntity(entStub.Entity);
				}
			}
			return this._coll;
		}
	}
}
