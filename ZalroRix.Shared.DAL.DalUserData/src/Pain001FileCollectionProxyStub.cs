/*
 * Packs a Pain001File collection into an XML-serializable list of per-row stubs and rebuilds a
 * collection from that list. The constructor walks the live rows and then the deleted list,
 * wrapping each chosen row in a Pain001FileProxyStub and passing the column filter through.
 * GetCollection, or the implicit conversion, later attaches every stub's entity to a new
 * collection, which is built once and then cached.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// Serves as a Proxy Stub for 'Pain001File' table
/// Allows only dirty columns to be serialized to XML
/// </summary>
[Serializable]
[XmlType(TypeName = "Pain001FileCollectionProxyStub")]
public class Pain001FileCollectionProxyStub
{
    #region Internal
    /// <summary>
    /// Cache for the rebuilt collection; it is kept out of both binary and XML serialization, so
    /// only Collection travels.
    /// </summary>
    [NonSerialized, XmlIgnore]
    private Pain001FileCollection _coll;
    /// <summary>
    /// The serialized payload: one stub per kept row, with live rows first and deleted rows after
    /// them.
    /// </summary>
    public List<Pain001FileProxyStub> Collection = new List<Pain001FileProxyStub>();

    protected Pain001FileCollectionProxyStub()
    {
    }

	public Pain001FileCollectionProxyStub(esEntityCollection<Pain001File> coll) : this(coll, false, false)
    {
	}

    public Pain001FileCollectionProxyStub(esEntityCollection<Pain001File> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
    {
	}

	/// <summary>
	/// Goes through GetCollection, so repeated conversions return the same cached instance;
	/// converting a null stub throws NullReferenceException.
	/// </summary>
	public static implicit operator Pain001FileCollection(Pain001FileCollectionProxyStub proxyStubCollection)
	{
		return proxyStubCollection.GetCollection();
	}

	public Type GetEntityType()
	{
		return typeof(Pain001File);
	}
	#endregion


    public Pain001FileCollectionProxyStub(esEntityCollection<Pain001File> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
    {
        foreach (Pain001File entity in coll)
        {
            // Added and Modified rows are always kept, Unchanged rows only when dirtyRowsOnly is
            // false, and rows in any other state are skipped here. Example: one Added, one
            // Unchanged and one Modified row with dirtyRowsOnly true give two stubs.
            switch (entity.RowState)
            {
                case esDataRowState.Modified:
                case esDataRowState.Added:
                {
                    this.Collection.Add(new Pain001FileProxyStub(entity, dirtyColumnsOnly));
                    break;
                }
                case esDataRowState.Unchanged:
                {
                    if (!dirtyRowsOnly)
                    {
                        this.Collection.Add(new Pain001FileProxyStub(entity, dirtyColumnsOnly));
                    }
                    break;
                }
            }
        }  
        
		// Deleted rows are held apart from the enumerated rows, so they are appended from
		// DeletedEntities; they are kept even when dirtyRowsOnly is true.
		if(coll.es.DeletedEntities != null)
		{
			foreach(Pain001File entity in coll.es.DeletedEntities)
			{
                this.Collection.Add(new Pain001FileProxyStub(entity, dirtyColumnsOnly));
			}
		}
    }

    public Pain001FileCollection GetCollection()
    {
        // The collection is built only on the first call; stubs added to Collection afterwards do
        // not appear in the cached result.
        if (_coll == null)
        {
            _coll = new Pain001FileCollection();

            foreach (Pain001FileProxyStub pe in this.Collection)
            {
                // Entities are attached in the order of Collection, so deleted rows follow live
                // ones.
                _coll.AttachEntity(pe.Entity);
            }            
        }

        return _coll;
    }    
}
}
