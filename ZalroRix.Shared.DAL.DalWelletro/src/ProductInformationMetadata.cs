/*
 * Describes one database table's columns for the EntitySpaces framework and, for each provider map
 * name, the native column types, the table name and the stored procedure names. The static field
 * initializers at the end run both registration methods when the type is initialized. Each one
 * creates the shared singleton and delegate dictionary if they are missing, adds its map delegate
 * and calls it once, which builds and caches that provider's metadata. GetProviderMetadata later
 * looks up a delegate by map name and returns the cached result.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Xml.Serialization;

using System.ComponentModel;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalWelletro
{
	#region ProductInformationMetadata

	[Serializable]
	public class ProductInformationMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Singleton returned by Meta(). Whichever registration method runs first creates it, and
		/// both maps are cached on this one instance.
		/// </summary>
		private static ProductInformationMetadata meta;
		/// <summary>
		/// Maps a provider map name ("esDefault" or "SQLITE") to the method that builds its
		/// metadata. The registration methods fill it during type initialization.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

        /// <summary>
        /// Builds the column list once for the singleton. Each column's ordinal (0 to 10) matches
        /// the order it is added, and the same local variable is reused for every column.
        /// </summary>
        protected ProductInformationMetadata()
		{
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;
			
			c = new esColumnMetadata("Id", 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "Id";
			// Id is the only key column and is auto-increment, so the database supplies its value
			// on insert.
			c.IsInPrimaryKey = true;
			c.IsAutoIncrement = true;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
	
			// The database column is "GUID" while the property is "Guid". This is the only column
			// whose two names differ.
			c = new esColumnMetadata("GUID", 1, typeof(System.String), esSystemType.String);
			c.PropertyName = "Guid";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("SoftwareProduct", 2, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "SoftwareProduct";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Product", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "Product";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
	
			c = new esColumnMetadata("ProductXml", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "ProductXml";
			// 2147483647 is Int32.MaxValue, matching the "text" type both maps give this column.
			c.CharacterMaxLength = 2147483647;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("LicenseXml", 5, typeof(System.String), esSystemType.String);
			c.PropertyName = "LicenseXml";
			c.CharacterMaxLength = 2147483647;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("License", 6, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "License";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BankId", 7, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "BankId";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("LicenseKey", 8, typeof(System.String), esSystemType.String);
			c.PropertyName = "LicenseKey";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("InstallDate", 9, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = "InstallDate";
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("NbDemoDays", 10, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "NbDemoDays";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
		}
		
		/// <summary>
		/// Reading this static method first runs the static initializers, so the registrations have
		/// already set the singleton.
		/// </summary>
		public static ProductInformationMetadata Meta()
		{
			return meta;
		}
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		#region ColumnNames
		/// <summary>
		/// Database column names, used for column access. PropertyNames below differs only for
		/// Guid.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string Id = "Id";
			 public const string Guid = "GUID";
			 public const string SoftwareProduct = "SoftwareProduct";
			 public const string Product = "Product";
			 public const string ProductXml = "ProductXml";
			 public const string LicenseXml = "LicenseXml";
			 public const string License = "License";
			 public const string BankId = "BankId";
			 public const string LicenseKey = "LicenseKey";
			 public const string InstallDate = "InstallDate";
			 public const string NbDemoDays = "NbDemoDays";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
			 public const string Id = "Id";
			 public const string Guid = "Guid";
			 public const string SoftwareProduct = "SoftwareProduct";
			 public const string Product = "Product";
			 public const string ProductXml = "ProductXml";
			 public const string LicenseXml = "LicenseXml";
			 public const string License = "License";
			 public const string BankId = "BankId";
			 public const string LicenseKey = "LicenseKey";
			 public const string InstallDate = "InstallDate";
			 public const string NbDemoDays = "NbDemoDays";
		}
		#endregion	
	
		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a name that was never registered.
		/// The null branch applies only if a null delegate was stored.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}

		#region MAP esDefault

		/// <summary>
		/// Runs during type initialization and is guarded by a lock on the type object.
		/// Dictionary.Add throws on a duplicate key, so each registration can succeed only once.
		/// Calling the delegate right away builds the map eagerly. It returns 0 only so it can
		/// initialize a static field.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(ProductInformationMetadata))
			{
                if (ProductInformationMetadata.mapDelegates == null)
				{
					ProductInformationMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (ProductInformationMetadata.meta == null)
				{
					ProductInformationMetadata.meta = new ProductInformationMetadata();
				}

				// Bound to the singleton, so the cached map lives in the singleton's
				// m_providerMetadataMaps.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the map only on the first call. It is stored under the literal "esDefault", which
		/// equals mapName as registered, so later calls return the same object.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// Type maps are keyed by property name, so "Guid" is used here, not the column
				// name "GUID".
				meta.AddTypeMap("Id", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Guid", new esTypeMap("varchar", "System.String"));
				meta.AddTypeMap("SoftwareProduct", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Product", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ProductXml", new esTypeMap("text", "System.String"));
				meta.AddTypeMap("LicenseXml", new esTypeMap("text", "System.String"));
				meta.AddTypeMap("License", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("BankId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("LicenseKey", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InstallDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("NbDemoDays", new esTypeMap("int", "System.Int32"));			
				
				
				meta.Source = "ProductInformation";
				meta.Destination = "ProductInformation";
				
				// Procedure names the framework uses for the stored-procedure access path, for
				// example when loading by primary key.
				meta.spInsert = "proc_ProductInformationInsert";				
				meta.spUpdate = "proc_ProductInformationUpdate";		
				meta.spDelete = "proc_ProductInformationDelete";
				meta.spLoadAll = "proc_ProductInformationLoadAll";
				meta.spLoadByPrimaryKey = "proc_ProductInformationLoadByPrimaryKey";	
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion

		#region MAP SQLITE

		/// <summary>
		/// Same steps as the esDefault registration. Because esDefault runs first, this one reuses
		/// the existing dictionary and singleton.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(ProductInformationMetadata))
			{
                if (ProductInformationMetadata.mapDelegates == null)
				{
					ProductInformationMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

				if (ProductInformationMetadata.meta == null)
				{
					ProductInformationMetadata.meta = new ProductInformationMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}

		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// Differs from the esDefault map only in giving "integer" instead of "int" to the
				// Int32 columns. The source, destination and procedure names are the same.
				meta.AddTypeMap("Id", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Guid", new esTypeMap("varchar", "System.String"));
				meta.AddTypeMap("SoftwareProduct", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Product", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ProductXml", new esTypeMap("text", "System.String"));
				meta.AddTypeMap("LicenseXml", new esTypeMap("text", "System.String"));
				meta.AddTypeMap("License", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("BankId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("LicenseKey", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("InstallDate", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("NbDemoDays", new esTypeMap("integer", "System.Int32"));			
				
				
				meta.Source = "ProductInformation";
				meta.Destination = "ProductInformation";
				
				meta.spInsert = "proc_ProductInformationInsert";				
				meta.spUpdate = "proc_ProductInformationUpdate";		
				meta.spDelete = "proc_ProductInformationDelete";
				meta.spLoadAll = "proc_ProductInformationLoadAll";
				meta.spLoadByPrimaryKey = "proc_ProductInformationLoadByPrimaryKey";	
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion

		
		/// <summary>
		/// Static initializers run in textual order, so esDefault registers before SQLITE. These
		/// fields exist only to force the two registration calls.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
	#endregion
	
}
