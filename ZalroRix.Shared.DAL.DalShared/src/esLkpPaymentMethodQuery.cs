/*
 * Base dynamic query for the LkpPaymentMethod table, giving one query item per column and linked
 * to LkpPaymentMethodMetadata through Meta.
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
	/// Encapsulates the 'LkpPaymentMethod' table
	/// </summary>
	
	public abstract class esLkpPaymentMethodQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get{ return LkpPaymentMethodMetadata.Meta(); }
		}
		
		#region Properties Collection
			
		/// <summary>
		/// Each read returns a new item bound to this query, as used by query.IdPaymentMethod ==
		/// idPaymentMethod in the entity's key load.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem IdPaymentMethod
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "IdPaymentMethod", EntitySpaces.DynamicQuery.esSystemType.Int32); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem Code
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Code", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem Description
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Description", EntitySpaces.DynamicQuery.esSystemType.String); }
		} 
		
		/// <summary>
		/// Decimal and Boolean types here match the metadata's column types.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem Percentage
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "Percentage", EntitySpaces.DynamicQuery.esSystemType.Decimal); }
		} 
		
		public EntitySpaces.DynamicQuery.esQueryItem IsDownloadMinUsages
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, "IsDownloadMinUsages", EntitySpaces.DynamicQuery.esSystemType.Boolean); }
		} 
		
		#endregion
		
	}
}
