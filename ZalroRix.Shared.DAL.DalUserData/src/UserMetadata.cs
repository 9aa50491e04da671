/*
 * Describes the User table to EntitySpaces: its columns with types, keys, lengths and defaults,
 * and per-provider maps with database type names, the table name and stored procedure names. One
 * shared instance is built by the static field initializers at the end of the class. Those
 * initializers register a delegate for each provider map name, "esDefault" first and then
 * "SQLITE", in a static dictionary, and build each map at once. Callers reach the instance through
 * Meta(), and GetProviderMetadata finds a map by name through its registered delegate.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core; 
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    public class UserMetadata : esMetadata, IMetadata
    {
        #region Protected Constructor
		
		/// <summary>
		/// Builds the column list in ordinal order 0 through 9. Each entry pairs a ColumnNames
		/// constant with its CLR and EntitySpaces type, and its key, length, nullability and
		/// default are set on the same object before it is added.
		/// </summary>
		protected UserMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata m;

			// UserId is the only primary key column and is generated by the database, so inserts
			// do not supply it.
			m = new esColumnMetadata(ColumnNames.UserId, 0, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "UserId";
			m.IsInPrimaryKey = true;
			m.IsAutoIncrement = true;			
			m.NumericPrecision = 10;
			
			m_columns.Add(m);

			m = new esColumnMetadata(ColumnNames.Name, 1, typeof(System.String), esSystemType.String);
			m.PropertyName = "Name";
			m.CharacterMaxLength = 100;
			
			m_columns.Add(m);

			m = new esColumnMetadata(ColumnNames.PasswordHash, 2, typeof(System.String), esSystemType.String);
			m.PropertyName = "PasswordHash";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			
			m_columns.Add(m);

			m = new esColumnMetadata(ColumnNames.Description, 3, typeof(System.String), esSystemType.String);
			m.PropertyName = "Description";
			m.CharacterMaxLength = 100;
			m.IsNullable = true;
			
			m_columns.Add(m);

			// Type and OTPWOptions carry a database default, kept as the raw SQL text in Default,
			// and IsNullable is not set on them.
			m = new esColumnMetadata(ColumnNames.Type, 4, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "Type";
			m.NumericPrecision = 10;
			m.HasDefault = true;
			m.Default = @"((0))";
			
			m_columns.Add(m);

			m = new esColumnMetadata(ColumnNames.ResetPassword, 5, typeof(System.String), esSystemType.String);
			m.PropertyName = "ResetPassword";
			m.CharacterMaxLength = 50;
			m.IsNullable = true;
			
			m_columns.Add(m);

			// Id is explicitly not nullable and has a database default.
			m = new esColumnMetadata(ColumnNames.Id, 6, typeof(System.Guid), esSystemType.Guid);
			m.PropertyName = "Id";
			m.HasDefault = true;
			m.Default = @"00000000-0000-0000-0000-000000000000";
			m.IsNullable = false;
			
			m_columns.Add(m);

			m = new esColumnMetadata(ColumnNames.OTPWSecret, 7, typeof(System.String), esSystemType.String);
			m.PropertyName = "OTPWSecret";
			m.CharacterMaxLength = 20;
			m.IsNullable = true;
			
			m_columns.Add(m);

			m = new esColumnMetadata(ColumnNames.OTPWInitialPassword, 8, typeof(System.String), esSystemType.String);
			m.PropertyName = "OTPWInitialPassword";
			m.CharacterMaxLength = 20;
			m.IsNullable = true;
			
			m_columns.Add(m);

			m = new esColumnMetadata(ColumnNames.OTPWOptions, 9, typeof(System.Int32), esSystemType.Int32);
			m.PropertyName = "OTPWOptions";
			m.NumericPrecision = 10;
			m.HasDefault = true;
			m.Default = @"((0))";
			
			m_columns.Add(m);
		}
		#endregion  
		
        #region Private Constructor
		
        /// <summary>
        /// The single shared metadata instance; it stays null until the first registration method
        /// creates it during type initialization.
        /// </summary>
        private static UserMetadata meta;

        /// <summary>
        /// Maps a provider map name to the method that builds that map; only the registration
        /// methods fill it.
        /// </summary>
        protected static Dictionary<string, MapToMeta> mapDelegates;
		
        /// <summary>
        /// Reading the static field makes the runtime run the static initializers first, so callers
        /// get the built instance.
        /// </summary>
        public static UserMetadata Meta()
		{
			return meta;
		}
				
		#endregion
		
		#region Properties

        public  Guid DataID
        {
            get { return base.m_dataID; }
        }

        /// <summary>
        /// Always true; the provider maps below are chosen by name through GetProviderMetadata.
        /// </summary>
        public  bool MultiProviderMode
        {
            get { return true; }
        }

        public  esColumnMetadataCollection Columns
        {
            get { return base.m_columns; }
        }

        #endregion		

        #region ColumnNames
        
		/// <summary>
		/// Database column names, passed to esColumnMetadata here and to GetOriginalColumnValue and
		/// IncludeColumn in the proxy stub.
		/// </summary>
		public class ColumnNames
        {
            public const string UserId = "UserId";
            public const string Name = "Name";
            public const string PasswordHash = "PasswordHash";
            public const string Description = "Description";
            public const string Type = "Type";
            public const string ResetPassword = "ResetPassword";
            public const string Id = "Id";
            public const string OTPWSecret = "OTPWSecret";
            public const string OTPWInitialPassword = "OTPWInitialPassword";
            public const string OTPWOptions = "OTPWOptions";
		}
        #endregion	

        #region PropertyNames
		
		/// <summary>
		/// Property names used in change notifications; each one equals its column name.
		/// </summary>
		public class PropertyNames
        {
            public const string UserId = "UserId";
            public const string Name = "Name";
            public const string PasswordHash = "PasswordHash";
            public const string Description = "Description";
            public const string Type = "Type";
            public const string ResetPassword = "ResetPassword";
            public const string Id = "Id";
            public const string OTPWSecret = "OTPWSecret";
            public const string OTPWInitialPassword = "OTPWInitialPassword";
            public const string OTPWOptions = "OTPWOptions";
		}
        #endregion		
		
		/// <summary>
		/// Uses the dictionary indexer, so a name that was never registered throws
		/// KeyNotFoundException. For "esDefault" or "SQLITE" the delegate returns the map that was
		/// cached at registration.
		/// </summary>
		public EntitySpaces.Interfaces.esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if(mapDelegate != null)
				return mapDelegate(mapName);

			return null;
		}
		
		#region MAP esDefault
		
		/// <summary>
		/// Runs once, from the static field initializer _esDefault. The lock serializes it with the
		/// SQLITE registration, and whichever runs first creates the dictionary and the shared
		/// instance. Calling the delegate right away builds and caches the map, so later lookups
		/// only read it. A second Add with the same key would throw ArgumentException.
		/// </summary>
		private static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(UserMetadata))
			{
                if(UserMetadata.mapDelegates == null)
                {
                    UserMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
            
    			if(UserMetadata.meta == null)
				{
					UserMetadata.meta = new UserMetadata();
				}
			
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
			}
			
			return 0;
		}
		
		/// <summary>
		/// Builds the default map only if it is not cached yet, then returns the cached entry. Each
		/// AddTypeMap pairs a column with its database type and CLR type. The map names the User
		/// table as both the read source and the write destination, plus the stored procedures for
		/// insert, update, delete, load all and load by key.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata  meta = new esProviderSpecificMetadata();
				
				
				meta.AddTypeMap("UserId", new esTypeMap("int", "System.Int32"));

				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("PasswordHash", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("Type", new esTypeMap("int", "System.Int32"));

				meta.AddTypeMap("ResetPassword", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("Id", new esTypeMap("uniqueidentifier", "System.Guid"));

				meta.AddTypeMap("OTPWSecret", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("OTPWInitialPassword", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("OTPWOptions", new esTypeMap("int", "System.Int32"));

				
				
				meta.Source = "User";
				meta.Destination = "User";
				
				meta.spInsert = "proc_UserInsert";
				meta.spUpdate = "proc_UserUpdate";
				meta.spDelete = "proc_UserDelete";
				meta.spLoadAll = "proc_UserLoadAll";
				meta.spLoadByPrimaryKey = "proc_UserLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion	
		
		#region MAP SQLITE
		
		/// <summary>
		/// Same registration as for esDefault; it runs second because static field initializers run
		/// in textual order.
		/// </summary>
		private static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(UserMetadata))
			{
                if(UserMetadata.mapDelegates == null)
                {
                    UserMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }
            
    			if(UserMetadata.meta == null)
				{
					UserMetadata.meta = new UserMetadata();
				}
			
                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                mapDelegates.Add("SQLITE", mapMethod);
                mapMethod("SQLITE");
			}
			
			return 0;
		}
		
		/// <summary>
		/// Differs from the default map only in type names: integer columns use "integer", and Id
		/// is stored as nvarchar mapped to System.String instead of a Guid type. The table and
		/// procedure names are the same.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata  meta = new esProviderSpecificMetadata();
				
				
				meta.AddTypeMap("UserId", new esTypeMap("integer", "System.Int32"));

				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("PasswordHash", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));

				meta.AddTypeMap("ResetPassword", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("Id", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("OTPWSecret", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("OTPWInitialPassword", new esTypeMap("nvarchar", "System.String"));

				meta.AddTypeMap("OTPWOptions", new esTypeMap("integer", "System.Int32"));

				
				
				meta.Source = "User";
				meta.Destination = "User";
				
				meta.spInsert = "proc_UserInsert";
				meta.spUpdate = "proc_UserUpdate";
				meta.spDelete = "proc_UserDelete";
				meta.spLoadAll = "proc_UserLoadAll";
				meta.spLoadByPrimaryKey = "proc_UserLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion	
		
        /// <summary>
        /// These run in this order when the type is initialized; their return values are ignored
        /// and they exist only to trigger the registrations.
        /// </summary>
        static int _esDefault = RegisterDelegateesDefault();
        static int _SQLITE = RegisterDelegateSQLITE();
	}
}
