using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalShared
{
///<summary>
/// Serializable serialization proxy stub for the entity <c>TBFinanceLinksCollection</c>.
///</summary>
[Serializable]
[XmlType(TypeName = "TBFinanceLinksCollectionProxyStub")]
public class TBFinanceLinksCollectionProxyStub
{
	#region Constructors 
	/// <summary>Default constructor.</summary>
	protected TBFinanceLinksCollectionProxyStub()
	{
	}

	/// <summary>
	/// Use this constructor to create a Serializable TBFinanceLinksCollectionProxyStub 
	/// that can easily be sent accross the wire (.NET Remoting or Web Services)
	/// that represents the loaded / populated / hydrated collection of TBFinanceLinks.
	/// </summary>
	/// <param name="coll">The collection object to base the proxy stub on.</param>
	public TBFinanceLinksCollectionProxyStub(EntitySpaces.Core.esEntityCollection<TBFinanceLinks> coll) : this(coll, false, false)
	{
	}

	/// <summary>
	/// Use this constructor to create a Serializable TBFinanceLinksCollectionProxyStub 
	/// that can easily be sent accross the wire (.NET Remoting or Web Services)
	/// that represents the loaded / populated / hydrated collection of TBFinanceLinks.
	/// <para>dirtyRowsOnly = only rows that are either Added, Changed or Deleted.</para>
	/// </summary>
	/// <param name="coll">The collection object to base the proxy stub on.</param>
	/// <param name="dirtyRowsOnly">only dirty rows are included in the Collection.</param>
	public TBFinanceLinksCollectionProxyStub(EntitySpaces.Core.esEntityCollection<TBFinanceLinks> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
	{
	}
	
	#endregion
	
	#region Static operators
	/// <summary>
	/// Implicitly calls the GetCollection() method on the src class 
	/// to return the TBFinanceLinksCollection.
	/// </summary>
	public static implicit operator TBFinanceLinksCollection(TBFinanceLinksCollectionProxyStub proxyStubCollection)
	{
		// we use an implicit type conversion here so we don't have to call .GetCollection()
		// at the client side all the time.
		return proxyStubCollection.GetCollection();
	}
	#endregion
	
	/// <summary>
	/// Gets the type of entity in this collection.
	/// </summary>
	/// <returns>The entity type.</returns>

	public Type GetEntityType()
	{
		return typeof(TBFinanceLinks);
	}
	
	#region Constructors 
	/// <summary>
	/// Use this constructor to create a Serializable TBFinanceLinksCollectionProxyStub 
	/// that can easily be sent accross the wire (.NET Remoting or Web Services)
	/// that represents the loaded / populated / hydrated collection of TBFinanceLinks.
	/// <para>dirtyRowsOnly = only rows that are either Added, Changed or Deleted.</para>
	/// <para>dirtyColumnsOnly = only Columns that were dirty are included in the Proxy.</para>
	/// </summary>
	/// <param name="coll">The collection object to base the proxy stub on.</param>
	/// <param name="dirtyRowsOnly">only dirty rows are included in the Collection.</param>
	/// <param name="dirtyColumnsOnly">primary key columns are only included for deletes.</param>
	public TBFinanceLinksCollectionProxyStub(EntitySpaces.Core.esEntityCollection<TBFinanceLinks> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
	{
		// Rows that are Deleted or in any other state are skipped here. Deleted rows are taken
		// from DeletedEntities below, so the same row is not added twice.
		foreach (TBFinanceLinks entity in coll)
		{
			switch (entity.RowState)
			{
				case EntitySpaces.Interfaces.esDataRowState.Unchanged:
					if (!dirtyRowsOnly)
					{
						// Unchanged rows are sent only when the caller asked for the full set, not
						// only the changed rows.
						this.Collection.Add(new TBFinanceLinksProxyStub(entity, dirtyColumnsOnly));
					}
					break;
				case EntitySpaces.Interfaces.esDataRowState.Added:
				case EntitySpaces.Interfaces.esDataRowState.Modified:
					this.Collection.Add(new TBFinanceLinksProxyStub(entity, dirtyColumnsOnly));
					break;
				default :
					break;
			}
		}
		
		// Deleted entities are always appended, even when dirtyRowsOnly is false, so a receiver
		// can carry out the deletes.
		if (coll.es.DeletedEntities != null)
		{
			foreach (TBFinanceLinks entity in coll.es.DeletedEntities)
			{
				this.Collection.Add(new TBFinanceLinksProxyStub(entity, dirtyColumnsOnly));
			}
		}
		
   }
	#endregion
	
	#region Public Methods
	/// <summary>
	/// Returns a full TBFinanceLinksCollection from this proxy stub 
	/// that has been loaded with DataRowState entities of the exact same type 
	/// as the original collection. Useful for Web Services / Remoting.
	/// </summary>
	/// <returns>A fully loaded entity collection object.</returns>
	public  TBFinanceLinksCollection GetCollection()
	{
		// lazy loads the collection
		if (this._coll == null)
		{
			// The collection is built once and cached, so any stubs added to Collection after the
			// first call are not reflected.
			this._coll = new TBFinanceLinksCollection();
			
			foreach (TBFinanceLinksProxyStub entity in this.Collection)
			{
				// Each entity is attached with its row state unchanged, so saving the rebuilt
				// collection replays inserts, updates and deletes.
				this._coll.AttachEntity(entity.Entity);
			}
		}
		
		return this._coll;
	}

	#endregion

	#region privates
	
	[NonSerialized]
	[XmlIgnore]
	private TBFinanceLinksCollection _coll;
	
	/// <summary>
	/// This list is the only serialized state. The cached _coll is not serialized and is rebuilt on
	/// the receiving side.
	/// </summary>
	public List<TBFinanceLinksProxyStub> Collection = new List<TBFinanceLinksProxyStub>();
	
	#endregion
	
}
}
