/*
 * Describes the Pain002File table to EntitySpaces: one shared instance holds three column
 * descriptions and, per provider map name, the table name, stored procedure names and column type
 * maps. Two static field initializers run when the type is first used; each creates the shared
 * instance and delegate dictionary if needed, registers one map builder and calls it once so that
 * map is cached. GetProviderMetadata then finds a builder by name and calls it.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class Pain002FileMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
		
		/// <summary>
		/// Called from the registration methods only while the shared instance is still null.
		/// Ordinals 0, 1 and 2 give the column order, and only Pain002FileId is marked as the
		/// primary key.
		/// </summary>
		protected Pain002FileMetadata()
		{
			m_columns                 = new  esColumnMetadataCollection();
			esColumnMetadata m;
			
			m = new esColumnMetadata(ColumnNames.Pain002FileId, 0, typeof(System.Guid), esSystemType.Guid);
			m.PropertyName  = PropertyNames.Pain002FileId;
			m.IsInPrimaryKey = true;
			m_columns.Add(m);
				
			m = new esColumnMetadata(ColumnNames.MessageIdentification, 1, typeof(System.String), esSystemType.String);
			m.PropertyName  = PropertyNames.MessageIdentification;
			m.CharacterMaxLength = 50; 
			m_columns.Add(m);
				
			m = new esColumnMetadata(ColumnNames.XmlData, 2, typeof(System.Byte[]), esSystemType.ByteArray);
			m.PropertyName  = PropertyNames.XmlData;
			// 2147483647 is int.MaxValue.
			m.CharacterMaxLength = 2147483647; 
			m_columns.Add(m);
		}
	
		#endregion
	
		/// <summary>
		/// Runs from the _esDefault initializer. The lock guards the lazy creation of the
		/// dictionary and the instance. Dictionary.Add throws if "esDefault" is already registered,
		/// so this must run only once, and calling the delegate right away builds and caches the
		/// map.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(Pain002FileMetadata))
			{
				if(Pain002FileMetadata.mapDelegates == null)
				{
					Pain002FileMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (Pain002FileMetadata.meta == null)
				{
					Pain002FileMetadata.meta = new Pain002FileMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}	
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map only on the first call, and later calls return the same cached
			// object. The check uses mapName but the store uses the literal key; these match
			// because the delegate is registered only under "esDefault".
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				
				meta.AddTypeMap("Pain002FileId", new esTypeMap("uniqueidentifier", "System.Guid"));				
				meta.AddTypeMap("MessageIdentification", new esTypeMap("nvarchar", "System.String"));				
				meta.AddTypeMap("XmlData", new esTypeMap("image", "System.Byte[]"));			
				
				
				
				meta.Source = "Pain002File";
				meta.Destination = "Pain002File";
				meta.spInsert = "proc_Pain002FileInsert";				
				meta.spUpdate = "proc_Pain002FileUpdate";		
				meta.spDelete = "proc_Pain002FileDelete";
				meta.spLoadAll = "proc_Pain002FileLoadAll";
				meta.spLoadByPrimaryKey = "proc_Pain002FileLoadByPrimaryKey";
				
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

	
		/// <summary>
		/// Works like RegisterDelegateesDefault for the "SQLITE" map. It runs second, so the shared
		/// instance and dictionary already exist.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(Pain002FileMetadata))
			{
				if(Pain002FileMetadata.mapDelegates == null)
				{
					Pain002FileMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (Pain002FileMetadata.meta == null)
				{
					Pain002FileMetadata.meta = new Pain002FileMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}	
		
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				
				
				
				// Unlike the default map, the Guid key maps to nvarchar text and the byte array
				// maps to blob. Table and procedure names are the same.
				meta.AddTypeMap("Pain002FileId", new esTypeMap("nvarchar", "System.String"));				
				meta.AddTypeMap("MessageIdentification", new esTypeMap("nvarchar", "System.String"));				
				meta.AddTypeMap("XmlData", new esTypeMap("blob", "System.Byte[]"));			
				
				
				
				meta.Source = "Pain002File";
				meta.Destination = "Pain002File";
				meta.spInsert = "proc_Pain002FileInsert";				
				meta.spUpdate = "proc_Pain002FileUpdate";		
				meta.spDelete = "proc_Pain002FileDelete";
				meta.spLoadAll = "proc_Pain002FileLoadAll";
				meta.spLoadByPrimaryKey = "proc_Pain002FileLoadByPrimaryKey";
				
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		
		#region Static Class Accessors
		public static Pain002FileMetadata Meta()
		{
			return meta;
		}	
		#endregion	
		
		
		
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
		
		#region Private Properties
		/// <summary>
		/// Static initializers run in textual order, so esDefault registers before SQLITE. meta and
		/// mapDelegates are declared below without initializers; giving either one an initializer
		/// would run after these lines and discard the registered state.
		/// </summary>
		private static int _esDefault = Pain002FileMetadata.RegisterDelegateesDefault();
		private static int _SQLITE = Pain002FileMetadata.RegisterDelegateSQLITE();
		#endregion	
		
		#region Private Fields
		private static Pain002FileMetadata meta;
		#endregion
		
		/// <summary>
		/// An unregistered map name makes the dictionary indexer throw KeyNotFoundException.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];
 
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		#region mapDelegates
		protected static Dictionary<string, MapToMeta> mapDelegates;
		#endregion

		#region ColumnNames
		/// <summary>
		/// These column names match PropertyNames one to one.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string Pain002FileId = "Pain002FileId";
			 public const string MessageIdentification = "MessageIdentification";
			 public const string XmlData = "XmlData";
		}
		#endregion	
	
		#region PropertyNames
		public class PropertyNames
		{ 
			 public const string Pain002FileId = "Pain002FileId";
			 public const string MessageIdentification = "MessageIdentification";
			 public const string XmlData = "XmlData";
		}
		#endregion	
	}
}
