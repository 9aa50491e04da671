/*
 * Describes the MainCategory table to the EntitySpaces framework: five column definitions plus two
 * provider maps, SQLITE and esDefault, that give each property's database type, the table name and
 * the stored procedure names. The single shared instance and the delegate dictionary are created
 * by whichever registration runs first during static initialization. GetProviderMetadata later
 * looks a map up by name, and each map method builds its map on the first call and caches it.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Xml.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class MainCategoryMetadata : esMetadata, IMetadata
	{
		private static MainCategoryMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;
		/// <summary>
		/// Static initializers run in textual order, so SQLITE is registered before esDefault; the
		/// null checks in both registration methods make either order work.
		/// </summary>
		static int _SQLITE = RegisterDelegateSQLITE();
		static int _esDefault = RegisterDelegateesDefault();
	
		#region Public Properties
		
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
			get	{ return	m_columns; }
		}
		
		#endregion
		
		static public MainCategoryMetadata Meta()
		{
			return meta;
		}
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// An unregistered name throws KeyNotFoundException here; only SQLITE and esDefault are
			// registered.
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		#region Properties			
		public class PropertyNames
		{ 
			public const string MainCategoryId = "MainCategoryId";
			public const string Type = "Type";
			public const string SubType = "SubType";
			public const string Name = "Name";
			public const string MandatorId = "MandatorId";
		}
		#endregion	

		#region ColumnNames
		/// <summary>
		/// Column names match the property names one to one.
		/// </summary>
		public class ColumnNames
		{ 
			public const string MainCategoryId = "MainCategoryId";
			public const string Type = "Type";
			public const string SubType = "SubType";
			public const string Name = "Name";
			public const string MandatorId = "MandatorId";
		}
		#endregion
		
		#region Ctor
		protected MainCategoryMetadata()
		{
			// Columns go in ordinal order 0 to 4; MainCategoryId is a Guid primary key and, unlike
			// DSN in GlobalSettings, is not marked auto-increment.
			m_columns = new esColumnMetadataCollection();
			
		
			// Column: MainCategoryId 
			esColumnMetadata c;
			c = new esColumnMetadata("MainCategoryId", 0, typeof(System.Guid),  esSystemType.Guid);
			c.PropertyName = PropertyNames.MainCategoryId;
			c.IsInPrimaryKey = true;				
			m_columns.Add(c);	
		
			
			// Column: Type 
			c = new esColumnMetadata("Type", 1, typeof(System.Int16),  esSystemType.Int16);
			c.PropertyName = PropertyNames.Type;
			c.NumericPrecision = 5;
			m_columns.Add(c);
				
		
			// Column: SubType 
			c = new esColumnMetadata("SubType", 2, typeof(System.Int16),  esSystemType.Int16);
			c.PropertyName = PropertyNames.SubType;
			c.NumericPrecision = 5;
            // SubType carries a database default kept as raw SQL text, and Name is the only column
            // marked nullable, up to 80 characters.
            c.HasDefault = true;
            c.Default = @"((0))";
			m_columns.Add(c);
				
		
			// Column: Name 
			c = new esColumnMetadata("Name", 3, typeof(System.String),  esSystemType.String);
			c.PropertyName = PropertyNames.Name;
			c.CharacterMaxLength = 80;		
			c.IsNullable = true;
			m_columns.Add(c);
				
		
			// Column: MandatorId 
			c = new esColumnMetadata("MandatorId", 4, typeof(System.Int32),  esSystemType.Int32);
			c.PropertyName = PropertyNames.MandatorId;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
		}
		#endregion	

		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(MainCategoryMetadata))
			{
				// Creates the shared dictionary and instance unless the esDefault registration has
				// already done so.
				if(MainCategoryMetadata.mapDelegates == null)
				{
					MainCategoryMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(MainCategoryMetadata.meta == null)
				{
					MainCategoryMetadata.meta = new MainCategoryMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(MainCategoryMetadata.meta.SQLITE);
				MainCategoryMetadata.mapDelegates.Add("SQLITE", mapMethod);
				// Calling the delegate once builds and caches the SQLITE map during type
				// initialization.
				mapMethod("SQLITE");
			}
			return 0;
		}		
		
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			// Built only on the first call and cached under SQLITE.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
			
				// In this map the Guid key is typed as nvarchar with System.String and both Int16
				// columns as integer with System.Int32, whereas the esDefault map keeps
				// uniqueidentifier, smallint and the constructor's .NET types.
				meta.AddTypeMap("MainCategoryId", new esTypeMap("nvarchar", "System.String"));
						
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));
						
				meta.AddTypeMap("SubType", new esTypeMap("integer", "System.Int32"));
						
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
						
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
									
				
				meta.Source = "MainCategory";
				meta.Destination = "MainCategory";
				
				meta.spInsert = "proc_MainCategoryInsert";				
				meta.spUpdate = "proc_MainCategoryUpdate";		
				meta.spDelete = "proc_MainCategoryDelete";
				meta.spLoadAll = "proc_MainCategoryLoadAll";
				meta.spLoadByPrimaryKey = "proc_MainCategoryLoadByPrimaryKey";
				
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}		
		
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(MainCategoryMetadata))
			{
				if(MainCategoryMetadata.mapDelegates == null)
				{
					MainCategoryMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(MainCategoryMetadata.meta == null)
				{
					MainCategoryMetadata.meta = new MainCategoryMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(MainCategoryMetadata.meta.esDefault);
				// Add would throw on a second registration under the same name; static
				// initialization runs this once per type.
				MainCategoryMetadata.mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}		
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Built only on the first call and cached under esDefault; its .NET types match those
			// declared in the constructor.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
			
				meta.AddTypeMap("MainCategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));
						
				meta.AddTypeMap("Type", new esTypeMap("smallint", "System.Int16"));
						
				meta.AddTypeMap("SubType", new esTypeMap("smallint", "System.Int16"));
						
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
						
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
									
				
				meta.Source = "MainCategory";
				meta.Destination = "MainCategory";
				
				meta.spInsert = "proc_MainCategoryInsert";				
				meta.spUpdate = "proc_MainCategoryUpdate";		
				meta.spDelete = "proc_MainCategoryDelete";
				meta.spLoadAll = "proc_MainCategoryLoadAll";
				meta.spLoadByPrimaryKey = "proc_MainCategoryLoadByPrimaryKey";
				
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}		
		
	}
}
