/*
 * Wraps an EntitySpaces collection of EsrFile entities in a serializable list of EsrFileProxyStub
 * items and turns it back into a collection. The constructor copies added and modified rows,
 * copies unchanged rows unless dirtyRowsOnly is set, then appends deleted entities. GetCollection
 * rebuilds the collection by attaching each stub's entity, and caches it.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System.Xml.Serialization;


namespace ZalroRix.Shared.DAL.DalUserData
{
[Serializable]
[XmlType(TypeName = @"EsrFileCollectionProxyStub")]
public class EsrFileCollectionProxyStub 
{
	/// <summary>Data contract namespace of the EsrFile types.</summary>
	public const string Library = "http://schemas.datacontract.org/2004/07/ZalroRix.Shared.DAL.DalUserData";
	
	/// <summary>
	/// Holds the result of GetCollection. It is excluded from serialization, so a deserialized
	/// instance rebuilds it on the first call.
	/// </summary>
	[NonSerialized]
	[XmlIgnore]
	private EsrFileCollection _coll;
	
	public List<EsrFileProxyStub> Collection = new List<EsrFileProxyStub>();

	protected EsrFileCollectionProxyStub() { }
	
	public EsrFileCollectionProxyStub(esEntityCollection<EsrFile> coll) : this(coll, false, false) { }
	
	public EsrFileCollectionProxyStub(esEntityCollection<EsrFile> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) { }
	
	
	public static implicit operator EsrFileCollection(EsrFileCollectionProxyStub proxyStubCollection)
	{
		return proxyStubCollection.GetCollection();
	}	
	
    public System.Type GetEntityType()
    {
        return typeof(EsrFile);
    }	
	
	public EsrFileCollectionProxyStub(esEntityCollection<EsrFile> coll, 
		bool dirtyRowsOnly, 
		bool dirtyColumnsOnly) 
	{		
		foreach(EsrFile entity in coll)
		{
		    switch(entity.RowState)
		    {
				case esDataRowState.Unchanged:
					if(dirtyRowsOnly == false)
						this.Collection.Add(new EsrFileProxyStub(entity, dirtyColumnsOnly));
					break;
		        case esDataRowState.Added:
		        case esDataRowState.Modified:
						this.Collection.Add(new EsrFileProxyStub(entity, dirtyColumnsOnly));
					break;
		    }
		}
		
		// Deleted entities are not seen by the loop above, so they are appended after the live
		// rows.
		if(coll.es.DeletedEntities != null)
		{
			foreach(EsrFile entity in coll.es.DeletedEntities)
			{
				this.Collection.Add(new EsrFileProxyStub(entity, dirtyColumnsOnly));
			}
		}

	}
	
	
	public EsrFileCollection GetCollection()
	{
		// The collection is built only once, so stubs added to Collection after this call are not
		// attached.
		if(_coll == null)
		{
			_coll = new EsrFileCollection();
		
			foreach(EsrFileProxyStub stub in this.Collection)
			{				
				_coll.AttachEntity(stub.Entity);
			}
		}
		
		return _coll;			
	}	
	
}

}
