/*
 * Lists the three Pain002File columns as typed esQueryItem values for dynamic queries, with table
 * details from the shared Pain002FileMetadata; esPain002File uses Pain002FileId to load by key.
 */
using System;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// Encapsulates the 'Pain002File' table
/// </summary>

[Serializable]
public abstract class esPain002FileQuery : esDynamicQuery
{
    override protected IMetadata Meta
    {
        get { return Pain002FileMetadata.Meta(); }
    }	

	#region QueryItem

	public esQueryItem Pain002FileId
	{
		get { return new esQueryItem(this,"Pain002FileId", esSystemType.Guid); }
	} 
	
	public esQueryItem MessageIdentification
	{
		get { return new esQueryItem(this,"MessageIdentification", esSystemType.String); }
	} 
	
	/// <summary>
	/// ByteArray matches the type XmlData has on the entity.
	/// </summary>
	public esQueryItem XmlData
	{
		get { return new esQueryItem(this,"XmlData", esSystemType.ByteArray); }
	} 
	
	#endregion
	
}
}
