/*
 * Exposes each Pain001File column as a typed esQueryItem for building dynamic queries, with the
 * table description taken from the shared Pain001FileMetadata instance. Each getter creates a new
 * item bound to this query for use in expressions such as query.Where(query.MsgId == value), the
 * same pattern the Pain002 entity uses to load by key.
 */
using System;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// Encapsulates the 'Pain001File' table
/// </summary>

[Serializable]
public abstract class esPain001FileQuery : esDynamicQuery
{
    override protected IMetadata Meta
    {
        get { return Pain001FileMetadata.Meta(); }
    }	

	#region QueryItem

	/// <summary>
	/// The column name and system type here must match the entries in Pain001FileMetadata.
	/// </summary>
	public esQueryItem Pain001FileId
	{
		get { return new esQueryItem(this,"Pain001FileId", esSystemType.Guid); }
	} 
	
	public esQueryItem MsgId
	{
		get { return new esQueryItem(this,"MsgId", esSystemType.String); }
	} 
	
	public esQueryItem Created
	{
		get { return new esQueryItem(this,"Created", esSystemType.DateTime); }
	} 
	
	public esQueryItem NbOfTxs
	{
		get { return new esQueryItem(this,"NbOfTxs", esSystemType.Int32); }
	} 
	
	public esQueryItem CtrlSum
	{
		get { return new esQueryItem(this,"CtrlSum", esSystemType.Decimal); }
	} 
	
	public esQueryItem ValnerelClearingNo
	{
		get { return new esQueryItem(this,"ValnerelClearingNo", esSystemType.String); }
	} 
	
	public esQueryItem XmlData
	{
		get { return new esQueryItem(this,"XmlData", esSystemType.ByteArray); }
	} 
	
	#endregion
	
}
}
