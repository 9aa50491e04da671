/*
 * Describes the Pain002Status table for EntitySpaces: eight columns with their .NET types, key and
 * nullable flags, plus one type map and set of stored procedure names per database provider. A
 * single shared instance is held in meta. Static field initializers run RegisterDelegateesDefault
 * and then RegisterDelegateSQLITE when the type is initialized. Each one creates the shared
 * dictionary and instance if they are missing, registers a delegate under its map name and calls
 * it once so that map is built at once. GetProviderMetadata later looks up the delegate by name,
 * and the delegate returns the cached map.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class Pain002StatusMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// The shared instance returned by Meta(); it is created by whichever register method runs
		/// first during type initialization.
		/// </summary>
		private static Pain002StatusMetadata meta;
		/// <summary>
		/// Maps a provider map name ("esDefault" or "SQLITE") to the delegate that builds and
		/// returns that provider's metadata.
		/// </summary>
		protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;

        protected Pain002StatusMetadata()
		{
			// The ordinal passed to each esColumnMetadata runs 0 to 7 in the same order the
			// columns are added.
			this.m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

            // The only column flagged as part of the primary key; it is left non-nullable.
            c = new esColumnMetadata(Pain002StatusMetadata.ColumnNames.Pain002StatusId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = Pain002StatusMetadata.PropertyNames.Pain002StatusId;
			c.IsInPrimaryKey = true;
			this.m_columns.Add(c);
				
            // Also left non-nullable, unlike the columns from StatusCreated onward, which all set
            // IsNullable.
            c = new esColumnMetadata(Pain002StatusMetadata.ColumnNames.Pain001CLevelId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = Pain002StatusMetadata.PropertyNames.Pain001CLevelId;			
			this.m_columns.Add(c);
				
            c = new esColumnMetadata(Pain002StatusMetadata.ColumnNames.StatusCreated, 2, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = Pain002StatusMetadata.PropertyNames.StatusCreated;
			c.IsNullable = true;		
			this.m_columns.Add(c);
				
            c = new esColumnMetadata(Pain002StatusMetadata.ColumnNames.StatusReceived, 3, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = Pain002StatusMetadata.PropertyNames.StatusReceived;
			c.IsNullable = true;		
			this.m_columns.Add(c);
				
            c = new esColumnMetadata(Pain002StatusMetadata.ColumnNames.SELLAZAStatusFlag, 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = Pain002StatusMetadata.PropertyNames.SELLAZAStatusFlag;
			// A precision of 10 digits fits any Int32 value.
			c.NumericPrecision = 10;
			c.IsNullable = true;		
			this.m_columns.Add(c);
				
            c = new esColumnMetadata(Pain002StatusMetadata.ColumnNames.Pain002FileId, 5, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = Pain002StatusMetadata.PropertyNames.Pain002FileId;
			c.IsNullable = true;		
			this.m_columns.Add(c);
				
            // 2147483647 is Int32.MaxValue, so no length limit is set on this binary column.
            c = new esColumnMetadata(Pain002StatusMetadata.ColumnNames.OriginalTransactionReference, 6, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = Pain002StatusMetadata.PropertyNames.OriginalTransactionReference;
			c.CharacterMaxLength = 2147483647;		
			c.IsNullable = true;		
			this.m_columns.Add(c);
				
            c = new esColumnMetadata(Pain002StatusMetadata.ColumnNames.SELLAZAStatusText, 7, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = Pain002StatusMetadata.PropertyNames.SELLAZAStatusText;
			c.CharacterMaxLength = 2147483647;		
			// The description text travels with the column metadata and does not change how values
			// are stored.
			c.Description = "Fehlermeldung (Null bei korrekter Zahlung)";
			c.IsNullable = true;		
			this.m_columns.Add(c);
		}
	
		/// <summary>
		/// Calling this static method triggers type initialization, so the register methods have
		/// run and the instance exists before it is returned.
		/// </summary>
		public static Pain002StatusMetadata Meta()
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
		/// ColumnNames holds the database column names, and PropertyNames the entity property
		/// names. The constructor pairs one with the other for each column; here they happen to be
		/// identical.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string Pain002StatusId = "Pain002StatusId";
			 public const string Pain001CLevelId = "Pain001CLevelId";
			 public const string StatusCreated = "StatusCreated";
			 public const string StatusReceived = "StatusReceived";
			 public const string SELLAZAStatusFlag = "SELLAZAStatusFlag";
			 public const string Pain002FileId = "Pain002FileId";
			 public const string OriginalTransactionReference = "OriginalTransactionReference";
			 public const string SELLAZAStatusText = "SELLAZAStatusText";
		}
		#endregion
	
		#region PropertyNames
		public class PropertyNames
		{ 
			 public const string Pain002StatusId = "Pain002StatusId";
			 public const string Pain001CLevelId = "Pain001CLevelId";
			 public const string StatusCreated = "StatusCreated";
			 public const string StatusReceived = "StatusReceived";
			 public const string SELLAZAStatusFlag = "SELLAZAStatusFlag";
			 public const string Pain002FileId = "Pain002FileId";
			 public const string OriginalTransactionReference = "OriginalTransactionReference";
			 public const string SELLAZAStatusText = "SELLAZAStatusText";
		}
		#endregion

		public EntitySpaces.Interfaces.esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for a map name that was never
			// registered, so the null branch only covers a null delegate stored under a known
			// name.
			esMetadata.MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
	
		#region MAP esDefault
		
		private static int RegisterDelegateesDefault()
		{
			// Locking on the type lets the dictionary and the shared instance be created only once
			// if these methods race.
			lock (typeof(Pain002StatusMetadata))
			{
				if(Pain002StatusMetadata.mapDelegates == null)
				{
					Pain002StatusMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

				if (Pain002StatusMetadata.meta == null)
				{
					Pain002StatusMetadata.meta = new Pain002StatusMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws if "esDefault" is already present, so this registration
				// must run only once; the static initializer below does that.
				Pain002StatusMetadata.mapDelegates.Add("esDefault", mapDelegate);
				// Invoking the delegate right away builds and caches the esDefault map during type
				// initialization, not on first use.
				mapDelegate("esDefault");
			}
			return 0;
		}		
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map only on the first call for a name; later calls return the cached
			// object.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// These are SQL Server column types: uniqueidentifier for the Guid columns,
				// datetime, int, and image for the byte-array columns.
				meta.AddTypeMap("Pain002StatusId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Pain001CLevelId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("StatusCreated", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("StatusReceived", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("SELLAZAStatusFlag", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Pain002FileId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("OriginalTransactionReference", new esTypeMap("image", "System.Byte[]"));
				meta.AddTypeMap("SELLAZAStatusText", new esTypeMap("image", "System.Byte[]"));			
				
				
				
				meta.Source = "Pain002Status";
				meta.Destination = "Pain002Status";
				
				// Procedure names used when the connection uses stored-procedure access rather
				// than dynamic SQL.
				meta.spInsert = "proc_Pain002StatusInsert";				
				meta.spUpdate = "proc_Pain002StatusUpdate";		
				meta.spDelete = "proc_Pain002StatusDelete";
				meta.spLoadAll = "proc_Pain002StatusLoadAll";
				meta.spLoadByPrimaryKey = "proc_Pain002StatusLoadByPrimaryKey";
				
	
		
				// The cache key is the literal "esDefault". It matches the ContainsKey check
				// because this delegate is only registered and invoked with that name.
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		#region MAP SQLITE
		
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(Pain002StatusMetadata))
			{
				if(Pain002StatusMetadata.mapDelegates == null)
				{
					Pain002StatusMetadata.mapDelegates = new Dictionary<string, esMetadata.MapToMeta>();
				}

				if (Pain002StatusMetadata.meta == null)
				{
					Pain002StatusMetadata.meta = new Pain002StatusMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.SQLITE);
				Pain002StatusMetadata.mapDelegates.Add("SQLITE", mapDelegate);
				mapDelegate("SQLITE");
			}
			return 0;
		}		
		
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// For SQLite the Guid columns map to nvarchar with System.String as the .NET type,
				// int maps to integer, and the byte arrays map to blob.
				meta.AddTypeMap("Pain002StatusId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Pain001CLevelId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("StatusCreated", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("StatusReceived", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("SELLAZAStatusFlag", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Pain002FileId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("OriginalTransactionReference", new esTypeMap("blob", "System.Byte[]"));
				meta.AddTypeMap("SELLAZAStatusText", new esTypeMap("blob", "System.Byte[]"));			
				
				
				
				meta.Source = "Pain002Status";
				meta.Destination = "Pain002Status";
				
				meta.spInsert = "proc_Pain002StatusInsert";				
				meta.spUpdate = "proc_Pain002StatusUpdate";		
				meta.spDelete = "proc_Pain002StatusDelete";
				meta.spLoadAll = "proc_Pain002StatusLoadAll";
				meta.spLoadByPrimaryKey = "proc_Pain002StatusLoadByPrimaryKey";
				
	
		
				// The literal "SQLITE" key matches the check above because the delegate is only
				// registered and invoked under that name.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		/// <summary>
		/// Static initializers run in the order written, so the esDefault map is registered and
		/// built before the SQLITE map.
		/// </summary>
		static int _esDefault = Pain002StatusMetadata.RegisterDelegateesDefault();
		static int _SQLITE = Pain002StatusMetadata.RegisterDelegateSQLITE();
	}
}
