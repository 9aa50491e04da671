/*
 * Exposes each Pain002Status column as a query item for building dynamic queries, such as the
 * Where clause in LoadByPrimaryKeyDynamic.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esPain002StatusQuery : esDynamicQuery
	{
        /// <summary>
        /// Column names and types come from the same shared Pain002StatusMetadata instance that
        /// entities and collections use.
        /// </summary>
        override protected IMetadata Meta
		{
			get { return Pain002StatusMetadata.Meta(); }
		}
		
	
		#region PersistentObject QueryItems
		/// <summary>
		/// Each access creates a new item tied to this query. Comparing it with a value, as in
		/// query.Pain002StatusId == id, gives the condition passed to Where.
		/// </summary>
		public esQueryItem Pain002StatusId
		{
			get { return new esQueryItem(this, Pain002StatusMetadata.ColumnNames.Pain002StatusId, esSystemType.Guid); }
		}
		
		public esQueryItem Pain001CLevelId
		{
			get { return new esQueryItem(this, Pain002StatusMetadata.ColumnNames.Pain001CLevelId, esSystemType.Guid); }
		}
		
		public esQueryItem StatusCreated
		{
			get { return new esQueryItem(this, Pain002StatusMetadata.ColumnNames.StatusCreated, esSystemType.DateTime); }
		}
		
		public esQueryItem StatusReceived
		{
			get { return new esQueryItem(this, Pain002StatusMetadata.ColumnNames.StatusReceived, esSystemType.DateTime); }
		}
		
		public esQueryItem SELLAZAStatusFlag
		{
			get { return new esQueryItem(this, Pain002StatusMetadata.ColumnNames.SELLAZAStatusFlag, esSystemType.Int32); }
		}
		
		public esQueryItem Pain002FileId
		{
			get { return new esQueryItem(this, Pain002StatusMetadata.ColumnNames.Pain002FileId, esSystemType.Guid); }
		}
		
		public esQueryItem OriginalTransactionReference
		{
			// Byte array columns use esSystemType.ByteArray, matching the byte[] entity
			// properties.
			get { return new esQueryItem(this, Pain002StatusMetadata.ColumnNames.OriginalTransactionReference, esSystemType.ByteArray); }
		}
		
		public esQueryItem SELLAZAStatusText
		{
			get { return new esQueryItem(this, Pain002StatusMetadata.ColumnNames.SELLAZAStatusText, esSystemType.ByteArray); }
		}
		#endregion
		
	}
}
