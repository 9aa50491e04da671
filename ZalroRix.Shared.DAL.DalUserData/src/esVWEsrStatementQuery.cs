/*
 * Defines typed column handles for building dynamic queries against the VWEsrStatement view. The
 * class is abstract and derives from esDynamicQuery. Meta hands the base query its column
 * metadata, and each column property returns a fresh esQueryItem bound to this query, carrying the
 * column name and its system type for use in query expressions.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	[System.Serializable]
	abstract public class esVWEsrStatementQuery : EntitySpaces.Interfaces.esDynamicQuery
	{
		/// <summary>
		/// The base query reads column and type information from the metadata returned here.
		/// </summary>
		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return VWEsrStatementMetadata.Meta();
			}
		}
	
		/// <summary>
		/// A new item is built on every access, so two reads give separate objects bound to the
		/// same query; the string is the same column name the proxy stub passes to IncludeColumn.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem EsrStatementId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "EsrStatementId", EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem AccountId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "AccountId", EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem EsrFileId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "EsrFileId", EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem Type
		{
			// String is the type of all text columns here, including CustomerNo, ReferenceNo and
			// BesrId.
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Type", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem Description
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Description", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem CustomerNo
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "CustomerNo", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem ReferenceNo
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "ReferenceNo", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem BesrId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "BesrId", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem Currency
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Currency", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem Amount
		{
			// Amount and FeesAmount use Decimal, matching the nullable decimal properties of the
			// entity.
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Amount", EntitySpaces.DynamicQuery.esSystemType.Decimal); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem TransactionId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "TransactionId", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem DatwelleTro
		{
			// Date columns use DateTime, in line with the nullable DateTime values the proxy stub
			// exposes for them.
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "DatwelleTro", EntitySpaces.DynamicQuery.esSystemType.DateTime); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem DateProcessing
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "DateProcessing", EntitySpaces.DynamicQuery.esSystemType.DateTime); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem DateCrediting
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "DateCrediting", EntitySpaces.DynamicQuery.esSystemType.DateTime); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem MicrofilmNo
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "MicrofilmNo", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem RejectCode
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "RejectCode", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem CurrencyFees
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "CurrencyFees", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem FeesAmount
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "FeesAmount", EntitySpaces.DynamicQuery.esSystemType.Decimal); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem OrigianlData
		{
			// OrigianlData is the only ByteArray column, matching the byte array the proxy stub
			// exposes for it.
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "OrigianlData", EntitySpaces.DynamicQuery.esSystemType.ByteArray); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem FileNumber
		{
			// FileNumber, like RejectCode, is an Int32 column, matching their nullable int
			// properties in the proxy stub.
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "FileNumber", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		} 
		
	}

}
