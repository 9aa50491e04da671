/*
 * Exposes the columns of the account view as typed EntitySpaces query items for building dynamic
 * queries over that view. The Meta override supplies the view's metadata from VWAccountMetadata.
 * Each column property pairs a column-name constant from VWAccountMetadata.ColumnNames with an
 * esSystemType that sets how values compared against it are typed. The class is abstract, so
 * queries run through a concrete subclass that inherits these accessors.
 */
using System;
using System.Data.Common;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Typed column accessors for building queries against the account view; each get returns a new
	/// query item bound to this query.
	/// </summary>
	[Serializable]
	abstract public class esVWAccountQuery : esDynamicQuery
	{
		/// <summary>
		/// The esDynamicQuery base reads column and table information through this property, so the
		/// column names used below must match what VWAccountMetadata.Meta() describes.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return VWAccountMetadata.Meta(); }
		}

		#region QueryItem Properties
		
		public esQueryItem AccountId
		{
			// Typed as Guid, so values compared against this column are Guid values, not strings.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.AccountId, esSystemType.Guid); }
		} 
	
		public esQueryItem HashValue
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HashValue, esSystemType.String); }
		} 
	
		public esQueryItem Number
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.Number, esSystemType.String); }
		} 
	
		public esQueryItem QRIban
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.QRIban, esSystemType.String); }
		} 
	
		public esQueryItem PropNumber
		{
			// Number, PropNumber and QRIban are separate string columns, each with its own
			// metadata constant.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.PropNumber, esSystemType.String); }
		} 
	
		public esQueryItem Bc
		{
			// The property is named Bc while the metadata column constant is BC.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.Bc, esSystemType.String); }
		} 
	
		public esQueryItem Type
		{
			// Type, MandatorId and HolderAddressType are queried as Int32; the proxy stub maps
			// HolderAddressType onto an address type enum.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.Type, esSystemType.Int32); }
		} 
	
		public esQueryItem HolderAddr1
		{
			// HolderAddr1 to HolderAddr4 are four separate free-text string columns, distinct from
			// the structured holder address columns further down.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderAddr1, esSystemType.String); }
		} 
	
		public esQueryItem Description
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.Description, esSystemType.String); }
		} 
	
		public esQueryItem HolderAddr2
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderAddr2, esSystemType.String); }
		} 
	
		public esQueryItem HolderAddr3
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderAddr3, esSystemType.String); }
		} 
	
		public esQueryItem HolderAddr4
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderAddr4, esSystemType.String); }
		} 
	
		public esQueryItem Currency
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.Currency, esSystemType.String); }
		} 
	
		/// <summary>
		/// Balance is a Double column, so equality filters on it compare floating-point values.
		/// </summary>
		public esQueryItem Balance
		{
			// Because a new item is built on every get, reading Balance twice in one expression
			// yields two distinct item objects for the same column.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.Balance, esSystemType.Double); }
		} 
	
		public esQueryItem LastUpdate
		{
			// Typed as DateTime, so range filters on the last update compare date-time values.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.LastUpdate, esSystemType.DateTime); }
		} 
	
		public esQueryItem ESRInfo
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.ESRInfo, esSystemType.String); }
		} 
	
		public esQueryItem FibuAccountNo
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.FibuAccountNo, esSystemType.String); }
		} 
	
		public esQueryItem Active
		{
			// Active is Boolean, so filters compare it with true or false.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.Active, esSystemType.Boolean); }
		} 
	
		public esQueryItem MandatorId
		{
			// MandatorId is Int32, so it filters by integer equality or range like Type.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.MandatorId, esSystemType.Int32); }
		} 
	
		public esQueryItem HolderName
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderName, esSystemType.String); }
		} 
	
		public esQueryItem HolderStrtNm
		{
			// HolderStrtNm, HolderBldgNb, HolderPstCd, HolderTwnNm and HolderCtry split the holder
			// address into structured string parts.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderStrtNm, esSystemType.String); }
		} 
	
		public esQueryItem HolderBldgNb
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderBldgNb, esSystemType.String); }
		} 
	
		public esQueryItem HolderPstCd
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderPstCd, esSystemType.String); }
		} 
	
		public esQueryItem HolderTwnNm
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderTwnNm, esSystemType.String); }
		} 
	
		public esQueryItem HolderAdrLine1
		{
			// HolderAdrLine1 and HolderAdrLine2 are further string columns, kept apart from both
			// the HolderAddr columns and the structured parts.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderAdrLine1, esSystemType.String); }
		} 
	
		public esQueryItem HolderAdrLine2
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderAdrLine2, esSystemType.String); }
		} 
	
		public esQueryItem HolderCtry
		{
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderCtry, esSystemType.String); }
		} 
	
		public esQueryItem HolderAddressType
		{
			// Typed as Int32, so filters on the address type compare integer values.
			get { return new esQueryItem(this, VWAccountMetadata.ColumnNames.HolderAddressType, esSystemType.Int32); }
		} 
		
		#endregion
		
	}
}
