/*
 * Gives queries over VWPlannedTransaction one typed query item per column, resolved against
 * VWPlannedTransactionMetadata. Each property returns a new esQueryItem on every access, which
 * pairs this query with the column name and its system type.
 */
#region Using directives

using System;
using System.Data.Common;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esVWPlannedTransactionQuery : esDynamicQuery
	{
		protected override IMetadata Meta { get { return VWPlannedTransactionMetadata.Meta(); } }
	
		public esQueryItem PlannedTransactionId
		{
			get { return new esQueryItem(this, "PlannedTransactionId", esSystemType.Guid); }
		} 		
	
		public esQueryItem Description
		{
			get { return new esQueryItem(this, "Description", esSystemType.String); }
		} 		
	
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
		} 		
	
		public esQueryItem Number
		{
			get { return new esQueryItem(this, "Number", esSystemType.String); }
		} 		
	
		public esQueryItem Currency
		{
			get { return new esQueryItem(this, "Currency", esSystemType.String); }
		} 		
	
		public esQueryItem PropNumber
		{
			get { return new esQueryItem(this, "PropNumber", esSystemType.String); }
		} 		
	
		/// <summary>
		/// The column name is "BC" while the property is Bc; the proxy stub checks the same "BC"
		/// name in IncludeColumn, so the two must change together.
		/// </summary>
		public esQueryItem Bc
		{
			get { return new esQueryItem(this, "BC", esSystemType.String); }
		} 		
	
		public esQueryItem Type
		{
			get { return new esQueryItem(this, "Type", esSystemType.Int32); }
		} 		
	
		/// <summary>
		/// Amount is the only Decimal column; Type, Periode, Flag and SplitCount are Int32, and the
		/// two Id columns are Guid.
		/// </summary>
		public esQueryItem Amount
		{
			get { return new esQueryItem(this, "Amount", esSystemType.Decimal); }
		} 		
	
		public esQueryItem Periode
		{
			get { return new esQueryItem(this, "Periode", esSystemType.Int32); }
		} 		
	
		/// <summary>
		/// FirstEvent uses esSystemType.String, which matches the string property on the proxy
		/// stub.
		/// </summary>
		public esQueryItem FirstEvent
		{
			get { return new esQueryItem(this, "FirstEvent", esSystemType.String); }
		} 		
	
		public esQueryItem Flag
		{
			get { return new esQueryItem(this, "Flag", esSystemType.Int32); }
		} 		
	
		public esQueryItem SplitCount
		{
			get { return new esQueryItem(this, "SplitCount", esSystemType.Int32); }
		} 		
	
		public esQueryItem Category
		{
			get { return new esQueryItem(this, "Category", esSystemType.String); }
		} 		
	
		public esQueryItem CostCenter
		{
			get { return new esQueryItem(this, "CostCenter", esSystemType.String); }
		} 		
	
		public esQueryItem Comment
		{
			get { return new esQueryItem(this, "Comment", esSystemType.String); }
		} 		
	
	}
}
