/*
 * Abstract query base for the EDocPackage table. Each property returns a column reference, typed
 * for use in query expressions, such as query.Where(query.PackageId == packageId) in the entity's
 * key lookup. Meta ties the query to the same EDocPackage metadata that the entity and the
 * collection use.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esEDocPackageQuery : esDynamicQuery
	{	
		#region Properties Collection

        /// <summary>
        /// Every access creates a new esQueryItem bound to this query, built from the column name
        /// in EDocPackageMetadata and the column's system type. Nothing is cached, so two reads
        /// return two separate items.
        /// </summary>
        public esQueryItem PackageId
        {
            get
            {
                return new esQueryItem(this, EDocPackageMetadata.ColumnNames.PackageId, esSystemType.Guid);
            }
        } 
		
        public esQueryItem ValnerelClearingNo
        {
            get
            {
                return new esQueryItem(this, EDocPackageMetadata.ColumnNames.ValnerelClearingNo, esSystemType.String);
            }
        } 
		
        public esQueryItem FileName
        {
            get
            {
                return new esQueryItem(this, EDocPackageMetadata.ColumnNames.FileName, esSystemType.String);
            }
        } 
		
        /// <summary>
        /// Typed as ByteArray, matching the entity's byte[] FileContent property.
        /// </summary>
        public esQueryItem FileContent
        {
            get
            {
                return new esQueryItem(this, EDocPackageMetadata.ColumnNames.FileContent, esSystemType.ByteArray);
            }
        } 
		
        public esQueryItem DateTimeCreation
        {
            get
            {
                return new esQueryItem(this, EDocPackageMetadata.ColumnNames.DateTimeCreation, esSystemType.DateTime);
            }
        } 
		
        public esQueryItem DateTimeDownload
        {
            get
            {
                return new esQueryItem(this, EDocPackageMetadata.ColumnNames.DateTimeDownload, esSystemType.DateTime);
            }
        } 
		
        public esQueryItem DateTimeImport
        {
            get
            {
                return new esQueryItem(this, EDocPackageMetadata.ColumnNames.DateTimeImport, esSystemType.DateTime);
            }
        } 
		
        public esQueryItem DeliveryType
        {
            get
            {
                return new esQueryItem(this, EDocPackageMetadata.ColumnNames.DeliveryType, esSystemType.Int32);
            }
        } 
		
        public esQueryItem Description
        {
            get
            {
                return new esQueryItem(this, EDocPackageMetadata.ColumnNames.Description, esSystemType.String);
            }
        } 
		
        public esQueryItem MandatorId
        {
            get
            {
                return new esQueryItem(this, EDocPackageMetadata.ColumnNames.MandatorId, esSystemType.Int32);
            }
        } 
		
		#endregion
		
		#region IMetadata Members

		/// <summary>
		/// Returns the same metadata singleton that the entity and the collection return.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return EDocPackageMetadata.Meta(); }
		}
		#endregion
	}
}
