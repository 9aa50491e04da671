/*
 * Base query for EsrFile rows. Each property hands out a new query item bound to this query,
 * carrying the column name and its system type, so comparisons and selections built from it refer
 * to that column. Metadata comes from EsrFileMetadata, the same source the entity and collection
 * use.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esEsrFileQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get { return EsrFileMetadata.Meta(); }
		}
		
		public esQueryItem EsrFileId
		{
			get { return new esQueryItem(this, "EsrFileId", esSystemType.Guid); }
		} 
		
		public esQueryItem FileNumber
		{
			get { return new esQueryItem(this, "FileNumber", esSystemType.Int32); }
		} 
		
		public esQueryItem Type
		{
			get { return new esQueryItem(this, "Type", esSystemType.Int32); }
		} 
		
		public esQueryItem Created
		{
			get { return new esQueryItem(this, "Created", esSystemType.DateTime); }
		} 
		
		public esQueryItem UserName
		{
			get { return new esQueryItem(this, "UserName", esSystemType.String); }
		} 
		
		public esQueryItem Count
		{
			get { return new esQueryItem(this, "Count", esSystemType.Int32); }
		} 
		
		public esQueryItem TechBankName
		{
			get { return new esQueryItem(this, "TechBankName", esSystemType.String); }
		} 
		
		public esQueryItem FileData
		{
			get { return new esQueryItem(this, "FileData", esSystemType.ByteArray); }
		} 
		
	}
}
