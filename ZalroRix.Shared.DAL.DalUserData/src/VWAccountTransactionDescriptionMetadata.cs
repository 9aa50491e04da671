/*
 * Describes the five columns of the VWAccountTransactionDescription source for EntitySpaces and
 * keeps one shared instance of that description. When the type is first used, static initializers
 * run in textual order. The SQLITE registration creates the delegate dictionary and the instance,
 * and the esDefault registration reuses both and adds its entry. Each registration calls its
 * mapper once, so both provider maps are built and cached before Meta() or GetProviderMetadata is
 * called.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Holds the CLR column list plus one provider map per name. Its protected constructor leaves
	/// the static registrations as the only creators of an instance.
	/// </summary>
	[Serializable]
	public class VWAccountTransactionDescriptionMetadata : esMetadata, IMetadata
	{
		#region Constructor - see Meta() Method Below For Singleton Implementation
		/// <summary>
		/// Builds columns at ordinals 0 to 4; only AccountTransactionId is left without IsNullable
		/// set.
		/// </summary>
		protected VWAccountTransactionDescriptionMetadata()
		{	 		
			m_columns = new esColumnMetadataCollection();
            
		esColumnMetadata c;
		c = new esColumnMetadata("AccountTransactionId", 0, typeof(System.Guid), esSystemType.Guid);			
			c.PropertyName = "AccountTransactionId";

			m_columns.Add(c);
				
			// Precision 10 is the digit count of the Int32 range.
			c = new esColumnMetadata("SplitCount", 1, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = "SplitCount";
			c.NumericPrecision = 10;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Category", 2, typeof(System.String), esSystemType.String);			
			c.PropertyName = "Category";
			c.CharacterMaxLength = 100;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			// CostCenter is capped at 50 characters, Category at 100 and Comment at 150.
			c = new esColumnMetadata("CostCenter", 3, typeof(System.String), esSystemType.String);			
			c.PropertyName = "CostCenter";
			c.CharacterMaxLength = 50;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Comment", 4, typeof(System.String), esSystemType.String);			
			c.PropertyName = "Comment";
			c.CharacterMaxLength = 150;			
			c.IsNullable = true;
			m_columns.Add(c);
			
		}
		#endregion
		
		/// <summary>
		/// Returns the instance set during static initialization, which completes before any static
		/// member runs.
		/// </summary>
		static public VWAccountTransactionDescriptionMetadata Meta()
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
		
		#region Nested Class - Provider Specific Meta Properties

		/// <summary>
		/// Looks up and runs the named mapper. The Dictionary indexer throws KeyNotFoundException
		/// for a name other than "SQLITE" or "esDefault".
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
		/// First static initializer in textual order, so this method creates the dictionary and the
		/// singleton that the esDefault registration then reuses.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(VWAccountTransactionDescriptionMetadata))
			{
				if (VWAccountTransactionDescriptionMetadata.mapDelegates == null)
				{
					VWAccountTransactionDescriptionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWAccountTransactionDescriptionMetadata.meta == null)
				{
					VWAccountTransactionDescriptionMetadata.meta = new VWAccountTransactionDescriptionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Add throws on a duplicate key, so this registration can happen only once per
				// type.
				mapDelegates.Add("SQLITE", mapMethod);
				// Builds and caches the SQLITE map now; the returned object is not needed here.
				mapMethod("SQLITE");
			}
			
			return 0;
		}	

		/// <summary>
		/// On the first call, builds the SQLite map and stores it under "SQLITE", the name both
		/// callers pass; later calls return the stored object.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// AccountTransactionId is a Guid in the column list but nvarchar text mapped to
				// System.String in SQLite.
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("SplitCount", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("Category", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CostCenter", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));			
				meta.Source = "VWAccountTransactionDescription";
				meta.Destination = "VWAccountTransactionDescription";
				
				meta.spInsert = "proc_VWAccountTransactionDescriptionInsert";				
				meta.spUpdate = "proc_VWAccountTransactionDescriptionUpdate";		
				meta.spDelete = "proc_VWAccountTransactionDescriptionDelete";
				meta.spLoadAll = "proc_VWAccountTransactionDescriptionLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWAccountTransactionDescriptionLoadByPrimaryKey";
				

				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		/// <summary>
		/// Runs before _esDefault because initializers run in textual order; the int itself is
		/// never read.
		/// </summary>
		static private int _SQLITE = VWAccountTransactionDescriptionMetadata.RegisterDelegateSQLITE();
	

		#region Nested Class - Property Name
		
		/// <summary>
		/// Each constant equals the column name passed to esColumnMetadata in the constructor.
		/// </summary>
		public class ColumnNames
		{
            public const string AccountTransactionId = "AccountTransactionId";
            public const string SplitCount = "SplitCount";
            public const string Category = "Category";
            public const string CostCenter = "CostCenter";
            public const string Comment = "Comment";
		}
		#endregion
	
		#region Nested Class - Property Name
		/// <summary>
		/// Same strings as ColumnNames, because each PropertyName was set equal to its column name.
		/// </summary>
		public class PropertyNames
		{
            public const string AccountTransactionId = "AccountTransactionId";
            public const string SplitCount = "SplitCount";
            public const string Category = "Category";
            public const string CostCenter = "CostCenter";
            public const string Comment = "Comment";
		}
		#endregion
		
		#region Singleton Implementation
		
		#region Delegate Factories

		#region Factory esDefault
		/// <summary>
		/// Finds the dictionary and singleton already created and only adds the esDefault entry,
		/// then builds its map eagerly.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(VWAccountTransactionDescriptionMetadata))
			{
				if (VWAccountTransactionDescriptionMetadata.mapDelegates == null)
				{
					VWAccountTransactionDescriptionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWAccountTransactionDescriptionMetadata.meta == null)
				{
					VWAccountTransactionDescriptionMetadata.meta = new VWAccountTransactionDescriptionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");								
				
			}
			return 0;
		}	

		/// <summary>
		/// Builds the default map with uniqueidentifier for the Guid and int for SplitCount; source
		/// and procedure names match the SQLITE map.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();				
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("SplitCount", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("Category", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CostCenter", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));			
				
				meta.Source = "VWAccountTransactionDescription";
				meta.Destination = "VWAccountTransactionDescription";
				
				meta.spInsert = "proc_VWAccountTransactionDescriptionInsert";				
				meta.spUpdate = "proc_VWAccountTransactionDescriptionUpdate";		
				meta.spDelete = "proc_VWAccountTransactionDescriptionDelete";
				meta.spLoadAll = "proc_VWAccountTransactionDescriptionLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWAccountTransactionDescriptionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		
		#endregion

		
		/// <summary>
		/// Runs second because it appears after _SQLITE in the file.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		#endregion
		
		/// <summary>
		/// Has no initializer, since one would run after the registrations above and overwrite the
		/// instance they created.
		/// </summary>
		static private VWAccountTransactionDescriptionMetadata meta;
		/// <summary>
		/// Maps provider name to mapper delegate; only the two registration methods fill it.
		/// </summary>
		static protected Dictionary<string, MapToMeta> mapDelegates;
		#endregion
	}
}
