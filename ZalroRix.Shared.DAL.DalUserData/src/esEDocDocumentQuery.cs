/*
 * Defines the abstract query base for EDocDocument. Each column property returns a new esQueryItem
 * bound to this query, carrying the column name from EDocDocumentMetadata.ColumnNames and its
 * EntitySpaces system type. These items are meant for Where and other clauses, as in
 * query.DocumentId == documentId in esEDocDocument.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esEDocDocumentQuery : esDynamicQuery
	{
	    override protected IMetadata Meta
        {
            get
            {
                return EDocDocumentMetadata.Meta();
            }
        }	
		
		public esQueryItem DocumentId
		{
			get
			{
				// A new item is built on each access. The system types match the entity's nullable
				// properties: Guid for the four Id columns, Int32 for DocumentType, Language and
				// FileType, Boolean for ReadState, and DateTime for the four date columns.
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.DocumentId, esSystemType.Guid);
			}
		}
		
		public esQueryItem PackageId
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.PackageId, esSystemType.Guid);
			}
		}
		
		public esQueryItem AccountId
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.AccountId, esSystemType.Guid);
			}
		}
		
		public esQueryItem NodeId
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.NodeId, esSystemType.Guid);
			}
		}
		
		public esQueryItem DocumentType
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.DocumentType, esSystemType.Int32);
			}
		}
		
		public esQueryItem ReadState
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.ReadState, esSystemType.Boolean);
			}
		}
		
		public esQueryItem DateTimeCreation
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.DateTimeCreation, esSystemType.DateTime);
			}
		}
		
		public esQueryItem Language
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.Language, esSystemType.Int32);
			}
		}
		
		public esQueryItem FileType
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.FileType, esSystemType.Int32);
			}
		}
		
		public esQueryItem StartDate
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.StartDate, esSystemType.DateTime);
			}
		}
		
		public esQueryItem EndDate
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.EndDate, esSystemType.DateTime);
			}
		}
		
		public esQueryItem DueDate
		{
			get
			{
				return new esQueryItem(this, EDocDocumentMetadata.ColumnNames.DueDate, esSystemType.DateTime);
			}
		}
		
	}
}
