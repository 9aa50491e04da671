/*
 * Column handles for querying finance links, each naming its column and esSystemType. Url targets
 * the column named URL, as the entity's Url property does.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	[Serializable]
	abstract public class esFinanceLinksQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get { return FinanceLinksMetadata.Meta(); }
		}
		
		public esQueryItem LinkId
		{
			get { return new esQueryItem(this, "LinkId", esSystemType.Guid); }
		} 
		
		public esQueryItem Bezeichnung
		{
			get { return new esQueryItem(this, "Bezeichnung", esSystemType.String); }
		} 
		
		public esQueryItem Url
		{
			get { return new esQueryItem(this, "URL", esSystemType.String); }
		}
		
		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); }
		} 
	}
}
