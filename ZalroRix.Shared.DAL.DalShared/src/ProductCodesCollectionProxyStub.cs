/*
 * Wraps a ProductCodes entity collection as a serializable list of ProductCodesProxyStub items,
 * and rebuilds a collection from that list on demand. The constructor picks rows by their row
 * state, then appends the deleted entities after the live rows. GetCollection attaches each stub's
 * entity to a new ProductCodesCollection and caches the result in _coll. The implicit conversion
 * also goes through GetCollection.
 */
using System;
using System.Data.SqlTypes;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalShared
{
[Serializable]
[XmlType("ProductCodesCollectionProxyStub")]
public class ProductCodesCollectionProxyStub
{
	/// <summary>
	/// Neither serializer writes this field, so it is null after deserialization, and the first
	/// GetCollection call rebuilds it from Collection.
	/// </summary>
	[NonSerialized]
	[XmlIgnore]
	private ProductCodesCollection _coll;

	public List<ProductCodesProxyStub> Collection = new List<ProductCodesProxyStub>();
	
	protected ProductCodesCollectionProxyStub() { }

	public ProductCodesCollectionProxyStub(esEntityCollection<ProductCodes> coll)
		: this(coll, false, false) { }

	public ProductCodesCollectionProxyStub(esEntityCollection<ProductCodes> coll, bool dirtyRowsOnly)
		: this(coll, dirtyRowsOnly, false) { }

	public static implicit operator ProductCodesCollection(ProductCodesCollectionProxyStub proxyStubCollection)
	{
		return proxyStubCollection.GetCollection();
	}

	public System.Type GetEntityType()
	{
		return typeof(ProductCodes);
	}

	public ProductCodesCollectionProxyStub(esEntityCollection<ProductCodes> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
	{
		foreach (ProductCodes entity in coll)
		{
			switch(entity.RowState)
			{
				// Unchanged rows are kept only when dirtyRowsOnly is false; with dirtyRowsOnly
				// true, a collection of one Unchanged and one Modified row yields one stub. Row
				// states not listed here add nothing.
				case esDataRowState.Unchanged:
					if (!dirtyRowsOnly)
						this.Collection.Add(new ProductCodesProxyStub(entity, dirtyColumnsOnly));
					break;
					
				case esDataRowState.Added:
				case esDataRowState.Modified:
					this.Collection.Add(new ProductCodesProxyStub(entity, dirtyColumnsOnly));
					break;
			}
		}
		
		// Deleted entities are added whatever dirtyRowsOnly is.
		if (coll.es.DeletedEntities != null)
		{
			foreach (ProductCodes entity in coll.es.DeletedEntities)
			{
				this.Collection.Add(new ProductCodesProxyStub(entity, dirtyColumnsOnly));
			}
		}
	}
	
	public ProductCodesCollection GetCollection()
	{
		// The collection is built once, so stubs added to Collection after the first call do not
		// appear in it.
		if (this._coll == null)
		{
			this._coll = new ProductCodesCollection();
			
			foreach (ProductCodesProxyStub proxyStub in this.Collection)
			{
				this._coll.AttachEntity(proxyStub.Entity);
			}
		}
		
		return this._coll;
	}
}

}
