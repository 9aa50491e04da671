/*
 * Describes the Permission table to EntitySpaces: four columns with their ordinals and key, length
 * and nullability settings, plus one provider map per supported provider naming the table and its
 * stored procedures. A single instance is created during static initialization. There the two
 * static int fields run their registration methods in textual order. Each method creates the
 * shared delegate dictionary and the singleton if they are still null, adds its map delegate, and
 * calls it once so the provider map is built and cached before first use. GetProviderMetadata
 * later resolves a provider name through that dictionary, and Meta returns the singleton.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared {
	[Serializable]
	public class PermissionMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Singleton returned by Meta; it is assigned by whichever registration method runs first,
		/// which is RegisterDelegateesDefault because its field is declared first.
		/// </summary>
		private static PermissionMetadata meta;
		
		/// <summary>
		/// Maps a provider name to the method that builds that provider's metadata; it is filled by
		/// the two static registration methods.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Static initializers run in declaration order, so the esDefault map is registered before
		/// the SQLITE one; the returned 0 only gives each call a field to initialize.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();
		
		#region Protected Constructor	
		/// <summary>
		/// Protected, so outside code reaches the instance through Meta; columns are added in
		/// ordinal order 0 to 3.
		/// </summary>
		protected PermissionMetadata()
		{
			this.m_columns = new esColumnMetadataCollection();

			esColumnMetadata cPermissionID = new esColumnMetadata("PermissionID", 0, typeof(System.Int32), esSystemType.Int32);
			cPermissionID.PropertyName = PermissionMetadata.PropertyNames.PermissionID;
			// PermissionID is the primary key and is marked auto-increment.
			cPermissionID.IsInPrimaryKey = true;
			cPermissionID.IsAutoIncrement = true;
			cPermissionID.NumericPrecision = 10;
			this.m_columns.Add(cPermissionID);				
	
			esColumnMetadata cDescription = new esColumnMetadata("Description", 1, typeof(System.String), esSystemType.String);
			cDescription.PropertyName = PermissionMetadata.PropertyNames.Description;
			// Description is limited to 50 characters.
			cDescription.CharacterMaxLength = 50;
			this.m_columns.Add(cDescription);
				
			esColumnMetadata cComponentPermission = new esColumnMetadata("ComponentPermission", 2, typeof(System.Int32), esSystemType.Int32);
			cComponentPermission.PropertyName = PermissionMetadata.PropertyNames.ComponentPermission;
			cComponentPermission.NumericPrecision = 10;
			this.m_columns.Add(cComponentPermission);
				
			esColumnMetadata cType = new esColumnMetadata("Type", 3, typeof(System.Int32), esSystemType.Int32);
			cType.PropertyName = PermissionMetadata.PropertyNames.Type;
			cType.NumericPrecision = 10;
			// Type is the one column here that sets IsNullable to true.
			cType.IsNullable = true;
			this.m_columns.Add(cType);
		}
		#endregion
	
		public static PermissionMetadata Meta()
		{
			return meta;
		}	
	
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			// Returns true unconditionally, declaring that this metadata keeps separate maps per
			// provider name.
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		#region ProviderMetadata
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The indexer throws KeyNotFoundException for a name that was never registered; only
			// "esDefault" and "SQLITE" are added, so the null branch applies only to a key mapped
			// to a null delegate.
			MapToMeta mapMethod = mapDelegates[mapName];
			
			if(mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region esDefault
	
		static private int RegisterDelegateesDefault()
		{
			// Both registration methods take this same lock, so the shared dictionary and the
			// singleton are created once even if registration is entered from more than one
			// thread.
			lock (typeof(PermissionMetadata))
			{
				if(PermissionMetadata.mapDelegates == null)
				{
					PermissionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(PermissionMetadata.meta == null)
				{
					PermissionMetadata.meta = new PermissionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws on a duplicate key, so each provider name can be
				// registered once.
				mapDelegates.Add("esDefault", mapMethod);
				// Called once here so the provider map is built and cached during type
				// initialization; the returned map is discarded.
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the default map on the first call and caches it in m_providerMetadataMaps; later
		/// calls return the cached object. The check uses mapName, but the store and the read use
		/// the fixed key "esDefault". These agree because the delegate is registered and invoked
		/// under that same name.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!base.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				// Each column is paired with a database type name and its .NET type; this map uses
				// int and nvarchar.
				meta.AddTypeMap("PermissionID", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ComponentPermission", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Type", new esTypeMap("int", "System.Int32"));			
				
				
				
				meta.Source = "Permission";
				meta.Destination = "Permission";
				
				// Stored procedure names used when a load or save goes through stored procedures
				// instead of dynamic SQL.
				meta.spInsert = "proc_PermissionInsert";				
				meta.spUpdate = "proc_PermissionUpdate";		
				meta.spDelete = "proc_PermissionDelete";
				meta.spLoadAll = "proc_PermissionLoadAll";
				meta.spLoadByPrimaryKey = "proc_PermissionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#region SQLITE
	
		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(PermissionMetadata))
			{
				if(PermissionMetadata.mapDelegates == null)
				{
					PermissionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if(PermissionMetadata.meta == null)
				{
					PermissionMetadata.meta = new PermissionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}

		/// <summary>
		/// Same build-once-and-cache pattern as esDefault, keyed by "SQLITE"; only the type names
		/// differ, with integer where the default map uses int.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!base.m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("PermissionID", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("ComponentPermission", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));			
				
				meta.Source = "Permission";
				meta.Destination = "Permission";
				
				meta.spInsert = "proc_PermissionInsert";				
				meta.spUpdate = "proc_PermissionUpdate";		
				meta.spDelete = "proc_PermissionDelete";
				meta.spLoadAll = "proc_PermissionLoadAll";
				meta.spLoadByPrimaryKey = "proc_PermissionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion
		
		#endregion
		
		
		/// <summary>
		/// Database column names, used in the proxy stub for GetOriginalColumnValue and the
		/// IncludeColumn checks; they hold the same strings as PropertyNames.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string PermissionID = "PermissionID";
			 public const string Description = "Description";
			 public const string ComponentPermission = "ComponentPermission";
			 public const string Type = "Type";			
		}
		
		
		
		/// <summary>
		/// Entity property names, assigned to each column's PropertyName in the constructor.
		/// </summary>
		public class PropertyNames
		{ 
			 public const string PermissionID = "PermissionID";
			 public const string Description = "Description";
			 public const string ComponentPermission = "ComponentPermission";
			 public const string Type = "Type";					
		}		
		
	}
	
}
