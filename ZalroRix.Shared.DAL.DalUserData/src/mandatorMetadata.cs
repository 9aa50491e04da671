/*
 * Describes the Mandator table for EntitySpaces. One shared instance holds sixteen column
 * descriptions, with ordinal, CLR type, key flags, length, nullability and defaults. Per-provider
 * maps give database type names, source and destination table names, and stored procedure names.
 * Two static field initializers register map builders under "esDefault" and "SQLITE". Each creates
 * the shared instance if needed, stores its delegate in the dictionary and runs it once to fill
 * the map. GetProviderMetadata looks up the builder by name and returns its cached map.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;

using EntitySpaces.DynamicQuery;
using EntitySpaces.Core; 
using EntitySpaces.Interfaces;
using System.Collections.Generic;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class MandatorMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Neither static field has an initializer, so nothing resets them after the register
		/// methods fill them during type initialization.
		/// </summary>
		private static MandatorMetadata meta;
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
	
		#region MandatorMetadata() (Constructor)
		
		protected MandatorMetadata()
		{
			// Ordinals run from 0 for MandatorId to 15 for Id, in the order the columns are added
			// here.
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			#region MandatorId
			// The only primary-key column. It is also marked auto-increment, so its value is
			// expected to come from the database on insert.
			c = new esColumnMetadata("MandatorId", 0, typeof(int), esSystemType.Int32);
			c.PropertyName = "MandatorId";
			c.IsInPrimaryKey = true;
			c.IsAutoIncrement = true;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			#endregion
			
			#region Name
			c = new esColumnMetadata("Name", 1, typeof(string), esSystemType.String);
			c.PropertyName = "Name";
			// CharacterMaxLength values vary by column: 100 here and for Description, 50 for
			// Password, the address lines and CMPassword, and 250 for DBConnectionString.
			c.CharacterMaxLength = 100;
			m_columns.Add(c);
				
			#endregion
			
			#region Number
			c = new esColumnMetadata("Number", 2, typeof(int), esSystemType.Int32);
			c.PropertyName = "Number";
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			#endregion
			
			#region Password
			c = new esColumnMetadata("Password", 3, typeof(string), esSystemType.String);
			c.PropertyName = "Password";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region Description
			c = new esColumnMetadata("Description", 4, typeof(string), esSystemType.String);
			c.PropertyName = "Description";
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region Address1
			c = new esColumnMetadata("Address1", 5, typeof(string), esSystemType.String);
			c.PropertyName = "Address1";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region Address2
			c = new esColumnMetadata("Address2", 6, typeof(string), esSystemType.String);
			c.PropertyName = "Address2";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region Address3
			c = new esColumnMetadata("Address3", 7, typeof(string), esSystemType.String);
			c.PropertyName = "Address3";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region Address4
			c = new esColumnMetadata("Address4", 8, typeof(string), esSystemType.String);
			c.PropertyName = "Address4";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region DBType
			c = new esColumnMetadata("DBType", 9, typeof(int), esSystemType.Int32);
			c.PropertyName = "DBType";
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
			#endregion
			
			#region DBConnectionString
			c = new esColumnMetadata("DBConnectionString", 10, typeof(string), esSystemType.String);
			c.PropertyName = "DBConnectionString";
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region FIBUType
			c = new esColumnMetadata("FIBUType", 11, typeof(int), esSystemType.Int32);
			c.PropertyName = "FIBUType";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region CMMandator
			c = new esColumnMetadata("CMMandator", 12, typeof(int), esSystemType.Int32);
			c.PropertyName = "CMMandator";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region CMPassword
			c = new esColumnMetadata("CMPassword", 13, typeof(string), esSystemType.String);
			c.PropertyName = "CMPassword";
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region Type
			c = new esColumnMetadata("Type", 14, typeof(int), esSystemType.Int32);
			c.PropertyName = "Type";
			c.NumericPrecision = 10;
			// Type and Id are the only columns declared with a database default.
			c.HasDefault = true;
			c.Default = @"((0))";
			c.IsNullable = true;
			m_columns.Add(c);
				
			#endregion
			
			#region Id
			c = new esColumnMetadata("Id", 15, typeof(Guid), esSystemType.Guid);
			c.PropertyName = "Id";
			c.HasDefault = true;
			c.Default = @"00000000-0000-0000-0000-000000000000";
			c.IsNullable = false;
			m_columns.Add(c);
				
			#endregion
			
		}
		#endregion
	
		/// <summary>
		/// Calling this static method first runs the static initializers, which build meta, so the
		/// returned instance is already populated.
		/// </summary>
		static public MandatorMetadata Meta()
		{
			return meta;
		}	
		
		
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

        public bool MultiProviderMode
		{
			// Always true, which tells EntitySpaces to choose a provider map by name rather than
			// use one fixed map.
			get { return true; }
		}
		
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}	
		
		#region ColumnNames
		/// <summary>
		/// Column names and property names are the same strings for every column of this table.
		/// Both sets are kept so that either kind of lookup has constants.
		/// </summary>
		public class ColumnNames
		{ 
            public const string MandatorId = "MandatorId";
            public const string Name = "Name";
            public const string Number = "Number";
            public const string Password = "Password";
            public const string Description = "Description";
            public const string Address1 = "Address1";
            public const string Address2 = "Address2";
            public const string Address3 = "Address3";
            public const string Address4 = "Address4";
            public const string DBType = "DBType";
            public const string DBConnectionString = "DBConnectionString";
            public const string FIBUType = "FIBUType";
            public const string CMMandator = "CMMandator";
            public const string CMPassword = "CMPassword";
            public const string Type = "Type";
            public const string Id = "Id";
		}
		#endregion
	
		#region PropertyNames
		public class PropertyNames
		{ 
            public const string MandatorId = "MandatorId";
            public const string Name = "Name";
            public const string Number = "Number";
            public const string Password = "Password";
            public const string Description = "Description";
            public const string Address1 = "Address1";
            public const string Address2 = "Address2";
            public const string Address3 = "Address3";
            public const string Address4 = "Address4";
            public const string DBType = "DBType";
            public const string DBConnectionString = "DBConnectionString";
            public const string FIBUType = "FIBUType";
            public const string CMMandator = "CMMandator";
            public const string CMPassword = "CMPassword";
            public const string Type = "Type";
            public const string Id = "Id";
		}
		#endregion
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for a name that was never
			// registered. The null branch applies only if a null delegate had been stored under
			// that name.
			MapToMeta mapMethod = mapDelegates[mapName];
			
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		#region MAP esDefault

		private static int RegisterDelegateesDefault() 
		{
			// This is only executed once per the life of the application		
			lock (typeof(MandatorMetadata))
			{
                // The lock on the type object lets the two register methods share these checks, so
                // whichever runs first creates the dictionary and the instance.
                if (MandatorMetadata.mapDelegates == null) 
				{
					MandatorMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
			
				if (MandatorMetadata.meta == null)
				{
					MandatorMetadata.meta = new MandatorMetadata();
				}
			
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                // Add throws ArgumentException on a duplicate name. This succeeds because the
                // registration runs once, from the static initializer.
                mapDelegates.Add("esDefault", mapMethod);
                // Invoked at once, so the map is built during type initialization instead of on
                // the first lookup.
                mapMethod("esDefault");
            }
            return 0;
		}		
	
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			#region esDefault
			
			// The check uses mapName while the store and the return use the fixed key "esDefault".
			// Registration only passes "esDefault", so the two match, and later calls return the
			// cached map.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
                
                // This map uses SQL Server type names such as int, nvarchar and uniqueidentifier.
                meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Password", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DBType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("DBConnectionString", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FIBUType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("CMMandator", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("CMPassword", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));			
			
				
				
				// Source and Destination both name the Mandator table, so reads and writes address
				// the same table.
				meta.Source = "Mandator";
				meta.Destination = "Mandator";
				
				// Both provider maps carry the same five stored procedure names.
				meta.spInsert = "proc_MandatorInsert";				
				meta.spUpdate = "proc_MandatorUpdate";		
				meta.spDelete = "proc_MandatorDelete";
				meta.spLoadAll = "proc_MandatorLoadAll";
				meta.spLoadByPrimaryKey = "proc_MandatorLoadByPrimaryKey";
			
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
			#endregion
		}	
		#endregion
		
		/// <summary>
		/// Static field initializers run in textual order, so the esDefault map is registered
		/// before the SQLITE map below. The int value itself is not used.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		#region MAP SQLITE

		private static int RegisterDelegateSQLITE() 
		{
			// This is only executed once per the life of the application		
			lock (typeof(MandatorMetadata))
			{
                if (MandatorMetadata.mapDelegates == null) 
				{
					MandatorMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}
			
				if (MandatorMetadata.meta == null)
				{
					MandatorMetadata.meta = new MandatorMetadata();
				}
			
                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                mapDelegates.Add("SQLITE", mapMethod);
                mapMethod("SQLITE");
            }
            return 0;
		}		
	
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			#region SQLITE
			
			// Same caching pattern as esDefault, keyed by "SQLITE".
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
                
                // The SQLite map uses integer where the default map uses int, and nvarchar for
                // text.
                meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Password", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DBType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("DBConnectionString", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FIBUType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("CMMandator", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("CMPassword", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));
				// Unlike the default map's uniqueidentifier/System.Guid, the SQLite map declares
				// Id as nvarchar with System.String.
				meta.AddTypeMap("Id", new esTypeMap("nvarchar", "System.String"));			
			
				
				
				meta.Source = "Mandator";
				meta.Destination = "Mandator";
				
				meta.spInsert = "proc_MandatorInsert";				
				meta.spUpdate = "proc_MandatorUpdate";		
				meta.spDelete = "proc_MandatorDelete";
				meta.spLoadAll = "proc_MandatorLoadAll";
				meta.spLoadByPrimaryKey = "proc_MandatorLoadByPrimaryKey";
			
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
			#endregion
		}	
		#endregion
		
		/// <summary>
		/// Runs after _esDefault, so by this point the dictionary and the shared instance already
		/// exist, and only the SQLITE delegate is added.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
