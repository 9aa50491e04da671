/*
 * Serves as the base for typed dynamic queries over the VWUserMandator view. Each property returns
 * an esQueryItem bound to this query, naming one column from VWUserMandatorMetadata.ColumnNames
 * with the same esSystemType the metadata gives that column. Meta supplies the shared metadata
 * instance to esDynamicQuery. The class is abstract, so callers use a derived query type.
 */
using System;
using System.Data.Common;
using System.Data.SqlClient;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	[Serializable]
	abstract public class esVWUserMandatorQuery : esDynamicQuery
	{
		/// <summary>
		/// Returns the single shared instance, so every query of this type reads the same columns
		/// and provider maps.
		/// </summary>
		override protected IMetadata Meta
		{
			get { return VWUserMandatorMetadata.Meta(); }
		}
		
		#region QueryItem

		public esQueryItem UserId
		{
			// Each read creates a new item tied to this query, so two reads give two separate
			// objects.
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.UserId, esSystemType.Int32); }
		} 
		
		public esQueryItem Name
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.Name, esSystemType.String); }
		} 
		
		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.MandatorId, esSystemType.Int32); }
		} 
		
		public esQueryItem Mandator
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.Mandator, esSystemType.String); }
		} 
		
		public esQueryItem Number
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.Number, esSystemType.Int32); }
		} 
		
		public esQueryItem Password
		{
			// The esSystemType passed here has to match the column's type in the metadata
			// constructor; Password is String in both places.
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.Password, esSystemType.String); }
		} 
		
		public esQueryItem Description
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.Description, esSystemType.String); }
		} 
		
		public esQueryItem Address1
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.Address1, esSystemType.String); }
		} 
		
		public esQueryItem Address2
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.Address2, esSystemType.String); }
		} 
		
		public esQueryItem Address3
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.Address3, esSystemType.String); }
		} 
		
		public esQueryItem Address4
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.Address4, esSystemType.String); }
		} 
		
		public esQueryItem DBType
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.DBType, esSystemType.Int32); }
		} 
		
		public esQueryItem DBConnectionString
		{
			// DBConnectionString is a nullable String column with a maximum length of 250 in the
			// metadata.
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.DBConnectionString, esSystemType.String); }
		} 
		
		public esQueryItem FIBUType
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.FIBUType, esSystemType.Int32); }
		} 
		
		public esQueryItem CMMandator
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.CMMandator, esSystemType.Int32); }
		} 
		
		public esQueryItem CMPassword
		{
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.CMPassword, esSystemType.String); }
		} 
		
		public esQueryItem Type
		{
			// Type is a nullable Int32 column, at position 16 in the metadata.
			get { return new esQueryItem(this, VWUserMandatorMetadata.ColumnNames.Type, esSystemType.Int32); }
		} 
		
		#endregion
		
	}
}
