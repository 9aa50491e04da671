/*
 * Describes the EDocPackage table to EntitySpaces: a column list giving each column's ordinal, CLR
 * type, key flag, length and nullability, plus one provider map per database style ("esDefault"
 * and "SQLITE") giving type names, table name and stored procedure names. The two static field
 * initializers at the bottom run the Register methods in textual order during type initialization.
 * The first one creates the single shared instance and the delegate dictionary, and the second
 * reuses them. Each Register method stores a delegate under its map name and calls it once, so the
 * map is built and cached before GetProviderMetadata can be asked for it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class EDocPackageMetadata : esMetadata, IMetadata
	{
		#region Meta
		/// <summary>
		/// The single shared instance returned by Meta(). It is created by whichever Register
		/// method runs first, and both provider delegates are bound to it.
		/// </summary>
		private static EDocPackageMetadata meta;
		/// <summary>
		/// Maps a provider map name to the method that builds that map. Only the two Register
		/// methods fill it, so the only keys are "esDefault" and "SQLITE".
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
		
		/// <summary>
		/// Ordinals 0 to 9 follow the order in which columns are added here. Columns not marked
		/// IsNullable are PackageId, FileName, FileContent, DeliveryType and MandatorId.
		/// </summary>
		protected EDocPackageMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata(EDocPackageMetadata.ColumnNames.PackageId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = EDocPackageMetadata.PropertyNames.PackageId;
			// PackageId is the only column flagged as part of the primary key, so it alone
			// identifies a row.
			c.IsInPrimaryKey = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(EDocPackageMetadata.ColumnNames.ValnerelClearingNo, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = EDocPackageMetadata.PropertyNames.ValnerelClearingNo;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(EDocPackageMetadata.ColumnNames.FileName, 2, typeof(System.String), esSystemType.String);
			c.PropertyName = EDocPackageMetadata.PropertyNames.FileName;
			c.CharacterMaxLength = 512;
			m_columns.Add(c);
				
			c = new esColumnMetadata(EDocPackageMetadata.ColumnNames.FileContent, 3, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = EDocPackageMetadata.PropertyNames.FileContent;
			// 2147483647 is Int32.MaxValue, which leaves the byte array's length effectively
			// unbounded.
			c.CharacterMaxLength = 2147483647;
			m_columns.Add(c);
				
			c = new esColumnMetadata(EDocPackageMetadata.ColumnNames.DateTimeCreation, 4, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = EDocPackageMetadata.PropertyNames.DateTimeCreation;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(EDocPackageMetadata.ColumnNames.DateTimeDownload, 5, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = EDocPackageMetadata.PropertyNames.DateTimeDownload;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(EDocPackageMetadata.ColumnNames.DateTimeImport, 6, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = EDocPackageMetadata.PropertyNames.DateTimeImport;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(EDocPackageMetadata.ColumnNames.DeliveryType, 7, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = EDocPackageMetadata.PropertyNames.DeliveryType;
			// A precision of 10 matches the digit count of Int32.MaxValue (2147483647).
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			c = new esColumnMetadata(EDocPackageMetadata.ColumnNames.Description, 8, typeof(System.String), esSystemType.String);
			c.PropertyName = EDocPackageMetadata.PropertyNames.Description;
			c.CharacterMaxLength = 512;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata(EDocPackageMetadata.ColumnNames.MandatorId, 9, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = EDocPackageMetadata.PropertyNames.MandatorId;
			c.NumericPrecision = 10;
			m_columns.Add(c);
			
		}
	
		public static EDocPackageMetadata Meta()
		{
			return meta;
		}

		public Guid DataID
		{
			get { return m_dataID; }
		}

		public bool MultiProviderMode
		{
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return this.m_columns; }
		}

		/// <summary>
		/// The Dictionary indexer throws KeyNotFoundException for any name other than the two
		/// registered ones. The null branch is reached only if a null delegate was stored.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#endregion
		
		/// <summary>
		/// The lock on the type object serialises registration. Dictionary.Add throws if
		/// "esDefault" is already present, so this must run only once, which the static initializer
		/// guarantees.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
		  lock (typeof(EDocPackageMetadata))
		  {	
		  	if(EDocPackageMetadata.mapDelegates == null)
			{
				EDocPackageMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
			}

			
			if (meta == null)
			{
				meta = new EDocPackageMetadata();
			}

			// The delegate is bound to the shared meta instance, so the built map is cached in
			// that instance's m_providerMetadataMaps.
			MapToMeta mapMethod = new MapToMeta(meta.esDefault);
			mapDelegates.Add("esDefault", mapMethod);
			mapMethod("esDefault");
			}
			return 0;
		}		
		
		/// <summary>
		/// Builds the map only on the first call and returns the cached object afterwards. The
		/// cache key is the fixed string "esDefault"; the mapName argument is used only for the
		/// existence check, and registration passes that same string.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				meta.AddTypeMap("PackageId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("ValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FileName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FileContent", new esTypeMap("image", "System.Byte[]"));
				meta.AddTypeMap("DateTimeCreation", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DateTimeDownload", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DateTimeImport", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DeliveryType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));			
				// Source is the table used for reads and Destination the table used for writes;
				// both are EDocPackage.
				meta.Source = "EDocPackage";
				meta.Destination = "EDocPackage";
				
				// The stored procedure names are identical in both provider maps.
				meta.spInsert = "proc_EDocPackageInsert";				
				meta.spUpdate = "proc_EDocPackageUpdate";		
				meta.spDelete = "proc_EDocPackageDelete";
				meta.spLoadAll = "proc_EDocPackageLoadAll";
				meta.spLoadByPrimaryKey = "proc_EDocPackageLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		
		private static int RegisterDelegateSQLITE()
		{
		  lock (typeof(EDocPackageMetadata))
		  {
		  	if(EDocPackageMetadata.mapDelegates == null)
			{
				EDocPackageMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
			}

			
			if (meta == null)
			{
				meta = new EDocPackageMetadata();
			}

			MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
			mapDelegates.Add("SQLITE", mapMethod);
			mapMethod("SQLITE");
			}
			return 0;
		}	 
		
		/// <summary>
		/// Same build-once caching as esDefault, stored under the fixed key "SQLITE".
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				
				// Here PackageId is typed as an nvarchar String, while the column list above
				// declares it a Guid.
				meta.AddTypeMap("PackageId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FileName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FileContent", new esTypeMap("blob", "System.Byte[]"));
				meta.AddTypeMap("DateTimeCreation", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DateTimeDownload", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DateTimeImport", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("DeliveryType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));			
				meta.Source = "EDocPackage";
				meta.Destination = "EDocPackage";
				
				meta.spInsert = "proc_EDocPackageInsert";				
				meta.spUpdate = "proc_EDocPackageUpdate";		
				meta.spDelete = "proc_EDocPackageDelete";
				meta.spLoadAll = "proc_EDocPackageLoadAll";
				meta.spLoadByPrimaryKey = "proc_EDocPackageLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}	
		
		/// <summary>
		/// Static initializers run in textual order, so the esDefault registration creates meta and
		/// mapDelegates and the SQLITE registration then reuses them. The int results are always 0
		/// and exist only to trigger these calls.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();

		/// <summary>
		/// Database column names. They are the first argument of each esColumnMetadata and the keys
		/// passed to AddTypeMap.
		/// </summary>
		public class ColumnNames
		{
			public const string PackageId = "PackageId";
			public const string ValnerelClearingNo = "ValnerelClearingNo";
			public const string FileName = "FileName";
			public const string FileContent = "FileContent";
			public const string DateTimeCreation = "DateTimeCreation";
			public const string DateTimeDownload = "DateTimeDownload";
			public const string DateTimeImport = "DateTimeImport";
			public const string DeliveryType = "DeliveryType";
			public const string Description = "Description";
			public const string MandatorId = "MandatorId";			
		}

		/// <summary>
		/// Entity property names assigned to PropertyName. Every value is identical to its
		/// ColumnNames counterpart.
		/// </summary>
		public class PropertyNames
		{
			public const string PackageId = "PackageId";
			public const string ValnerelClearingNo = "ValnerelClearingNo";
			public const string FileName = "FileName";
			public const string FileContent = "FileContent";
			public const string DateTimeCreation = "DateTimeCreation";
			public const string DateTimeDownload = "DateTimeDownload";
			public const string DateTimeImport = "DateTimeImport";
			public const string DeliveryType = "DeliveryType";
			public const string Description = "Description";
			public const string MandatorId = "MandatorId";
		}
	}
}
