/*
 * Supplies one column handle per EsrStatement column for building dynamic queries. Each handle
 * names its database column and esSystemType, so conditions and selections built from it are typed
 * against EsrStatementMetadata. Every getter builds a new esQueryItem on each access, so a handle
 * holds no state between uses.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	[Serializable]
	abstract public class esEsrStatementQuery : esDynamicQuery
	{
		/// <summary>
		/// Gives the base query the table's column metadata, which is used to resolve the column
		/// names passed to the handles below.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return EsrStatementMetadata.Meta(); }
		}
		
		/// <summary>
		/// The query uses the column name string, not the property name. Renaming a property alone
		/// leaves the query column unchanged.
		/// </summary>
		public esQueryItem EsrStatementId
		{
			get { return new esQueryItem(this, "EsrStatementId", esSystemType.Guid); }
		} 
		
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
		} 
		
		public esQueryItem EsrFileId
		{
			get { return new esQueryItem(this, "EsrFileId", esSystemType.Guid); }
		} 
		
		public esQueryItem Type
		{
			get { return new esQueryItem(this, "Type", esSystemType.String); }
		} 
		
		public esQueryItem Description
		{
			get { return new esQueryItem(this, "Description", esSystemType.String); }
		} 
		
		public esQueryItem CustomerNo
		{
			get { return new esQueryItem(this, "CustomerNo", esSystemType.String); }
		} 
		
		public esQueryItem ReferenceNo
		{
			get { return new esQueryItem(this, "ReferenceNo", esSystemType.String); }
		} 
		
		public esQueryItem BesrId
		{
			get { return new esQueryItem(this, "BesrId", esSystemType.String); }
		} 
		
		public esQueryItem Currency
		{
			get { return new esQueryItem(this, "Currency", esSystemType.String); }
		} 
		
		public esQueryItem Amount
		{
			get { return new esQueryItem(this, "Amount", esSystemType.Double); }
		} 
		
		public esQueryItem TransactionId
		{
			get { return new esQueryItem(this, "TransactionId", esSystemType.String); }
		} 
		
		public esQueryItem DatwelleTro
		{
			get { return new esQueryItem(this, "DatwelleTro", esSystemType.DateTime); }
		} 
		
		public esQueryItem DateProcessing
		{
			get { return new esQueryItem(this, "DateProcessing", esSystemType.DateTime); }
		} 
		
		public esQueryItem DateCrediting
		{
			get { return new esQueryItem(this, "DateCrediting", esSystemType.DateTime); }
		} 
		
		public esQueryItem MicrofilmNo
		{
			get { return new esQueryItem(this, "MicrofilmNo", esSystemType.String); }
		} 
		
		public esQueryItem RejectCode
		{
			get { return new esQueryItem(this, "RejectCode", esSystemType.Int32); }
		} 
		
		public esQueryItem CurrencyFees
		{
			get { return new esQueryItem(this, "CurrencyFees", esSystemType.String); }
		} 
		
		public esQueryItem FeesAmount
		{
			get { return new esQueryItem(this, "FeesAmount", esSystemType.Double); }
		} 
		
		public esQueryItem OrigianlData
		{
			get { return new esQueryItem(this, "OrigianlData", esSystemType.ByteArray); }
		} 
		
	}
}
