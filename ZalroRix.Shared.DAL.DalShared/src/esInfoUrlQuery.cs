/*
 * Base dynamic query for the InfoUrl table, offering one query item per column and tied to
 * InfoUrlMetadata through Meta.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	/// <summary>
	/// Encapsulates the 'InfoUrl' table
	/// </summary>
	
	public abstract class esInfoUrlQuery : esDynamicQuery
	{
		/// <summary>
		/// The shared metadata tells the query which table and columns it targets.
		/// </summary>
		protected override IMetadata Meta
		{
			get{ return InfoUrlMetadata.Meta(); }
		}
		
		#region Properties Collection
			
		/// <summary>
		/// Each access returns a new item bound to this query with the column name and its type;
		/// conditions such as query.InfoUrlId == id are built from it, as LoadByPrimaryKeyDynamic
		/// does.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem InfoUrlId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "InfoUrlId", EntitySpaces.DynamicQuery.esSystemType.Guid); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem Key
		{
			// Text columns use the String system type, matching the metadata's column types.
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Key", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem Description
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Description", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem UrlDe
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "UrlDe", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem UrlFr
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "UrlFr", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem UrlIt
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "UrlIt", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem UrlEn
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "UrlEn", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		#endregion
		
	}
}
