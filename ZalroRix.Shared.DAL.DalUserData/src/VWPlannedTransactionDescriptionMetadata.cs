/*
 * Describes a five-column view of planned-transaction details to the EntitySpaces layer: ordinals,
 * .NET types, lengths and nullability, plus a per-provider map of database types, source and
 * target name, and stored-procedure names. The static field initializers register a map-building
 * delegate for "SQLITE" and then one for "esDefault", creating the shared instance and delegate
 * dictionary on the first call. Each delegate runs once during registration, so both maps are
 * cached before callers use Meta or GetProviderMetadata. GetProviderMetadata then resolves a
 * provider name to its delegate and returns the cached map.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
#pragma warning disable 1591

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWPlannedTransactionDescriptionMetadata : esMetadata, IMetadata
	{
		#region Constructor
	
		/// <summary>
		/// Singleton, built inside whichever registration method runs first, so the constructor
		/// runs during type initialization.
		/// </summary>
		private static VWPlannedTransactionDescriptionMetadata meta;
		
		/// <summary>
		/// Only the registration methods fill this; it has no field initializer that could run
		/// afterwards and clear their entries.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Runs the SQLITE registration during type initialization; the 0 only satisfies the
		/// initializer. Because it precedes _esDefault, SQLITE is registered first.
		/// </summary>
		private static int _SQLITE = RegisterDelegateSQLITE();
		
		#region SQLITE
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(VWPlannedTransactionDescriptionMetadata))
			{
				// The first registration to run creates the shared dictionary and instance; the
				// later one finds them already set.
				if(mapDelegates == null)
				{
					mapDelegates = new Dictionary<string, MapToMeta>();
				}
				if(meta == null)
				{
					meta = new VWPlannedTransactionDescriptionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Add throws ArgumentException for a duplicate key, so each provider name is
				// registered once.
				mapDelegates.Add("SQLITE", mapMethod);
				// This eager call builds the SQLITE map now, so GetProviderMetadata later finds it
				// cached.
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		/// <summary>
		/// Creates the SQLITE map once and then reuses it. The lookup key is mapName and the stored
		/// key is "SQLITE"; they match because the delegate is only called under "SQLITE".
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName) 
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata mapMeta = new esProviderSpecificMetadata();
				// Under SQLITE, PlannedTransactionId is mapped as nvarchar to System.String, while
				// the esDefault map uses uniqueidentifier to System.Guid, and the column list
				// types it as Guid.
				mapMeta.AddTypeMap("PlannedTransactionId", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("SplitCount", new esTypeMap("integer", "System.Int32"));
				mapMeta.AddTypeMap("Category", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("CostCenter", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));			
				mapMeta.Source = "VWPlannedTransactionDescription";
				mapMeta.Destination = "VWPlannedTransactionDescription";
				
				mapMeta.spInsert = "proc_VWPlannedTransactionDescriptionInsert";				
				mapMeta.spUpdate = "proc_VWPlannedTransactionDescriptionUpdate";		
				mapMeta.spDelete = "proc_VWPlannedTransactionDescriptionDelete";
				mapMeta.spLoadAll = "proc_VWPlannedTransactionDescriptionLoadAll";
				mapMeta.spLoadByPrimaryKey = "proc_VWPlannedTransactionDescriptionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = mapMeta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion

		
		#region esDefault
        private static int _esDefault = RegisterDelegateesDefault();
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(VWPlannedTransactionDescriptionMetadata))
			{
				if(VWPlannedTransactionDescriptionMetadata.mapDelegates == null)
				{
					VWPlannedTransactionDescriptionMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				if(VWPlannedTransactionDescriptionMetadata.meta == null)
				{
					VWPlannedTransactionDescriptionMetadata.meta = new VWPlannedTransactionDescriptionMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
		
		/// <summary>
		/// Mirrors SQLITE but is cached under "esDefault", with uniqueidentifier and int in place
		/// of nvarchar and integer.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName) 
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata mapMeta = new esProviderSpecificMetadata();
				mapMeta.AddTypeMap("PlannedTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));
				mapMeta.AddTypeMap("SplitCount", new esTypeMap("int", "System.Int32"));
				mapMeta.AddTypeMap("Category", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("CostCenter", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));	
				mapMeta.Source = "VWPlannedTransactionDescription";
				mapMeta.Destination = "VWPlannedTransactionDescription";
				
				mapMeta.spInsert = "proc_VWPlannedTransactionDescriptionInsert";				
				mapMeta.spUpdate = "proc_VWPlannedTransactionDescriptionUpdate";		
				mapMeta.spDelete = "proc_VWPlannedTransactionDescriptionDelete";
				mapMeta.spLoadAll = "proc_VWPlannedTransactionDescriptionLoadAll";
				mapMeta.spLoadByPrimaryKey = "proc_VWPlannedTransactionDescriptionLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = mapMeta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#endregion

		
		/// <summary>
		/// Builds the column list shared by both providers. Ordinals run 0 to 4, and each column's
		/// property name is taken from PropertyNames.
		/// </summary>
		protected VWPlannedTransactionDescriptionMetadata()
		{
		
			m_columns = new esColumnMetadataCollection();
	
			esColumnMetadata c;
			
			
			// PlannedTransactionId is the only column not marked nullable and has no length or
			// precision set.
			c = new esColumnMetadata(VWPlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionId, 0, typeof(Guid), esSystemType.Guid);
			c.PropertyName = VWPlannedTransactionDescriptionMetadata.PropertyNames.PlannedTransactionId;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionDescriptionMetadata.ColumnNames.SplitCount, 1, typeof(int), esSystemType.Int32);
			c.PropertyName = VWPlannedTransactionDescriptionMetadata.PropertyNames.SplitCount;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);	
			// Length limits are Category 100, CostCenter 50 and Comment 150 characters.
			c = new esColumnMetadata(VWPlannedTransactionDescriptionMetadata.ColumnNames.Category, 2, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionDescriptionMetadata.PropertyNames.Category;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionDescriptionMetadata.ColumnNames.CostCenter, 3, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionDescriptionMetadata.PropertyNames.CostCenter;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPlannedTransactionDescriptionMetadata.ColumnNames.Comment, 4, typeof(string), esSystemType.String);
			c.PropertyName = VWPlannedTransactionDescriptionMetadata.PropertyNames.Comment;
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);	
		}
        
		/// <summary>
		/// The singleton is created by type initialization, which the runtime finishes before this
		/// static method executes.
		/// </summary>
		static public VWPlannedTransactionDescriptionMetadata Meta()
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
			
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// Indexing with an unregistered name throws KeyNotFoundException, so valid names here
			// are "SQLITE" and "esDefault".
			MapToMeta mapMethod = mapDelegates[mapName];
            if (mapMethod != null)
				return mapMethod(mapName);
            else
				return null;
		}
	
		#region ColumnNames
        /// <summary>
        /// The database column names are identical to the property names in this view.
        /// </summary>
        public class ColumnNames
        {
            public const string PlannedTransactionId = "PlannedTransactionId";
            public const string SplitCount = "SplitCount";
            public const string Category = "Category";
            public const string CostCenter = "CostCenter";
            public const string Comment = "Comment";        }
		#endregion
	
		#region PropertyNames
        public class PropertyNames
        {
            public const string PlannedTransactionId = "PlannedTransactionId";
            public const string SplitCount = "SplitCount";
            public const string Category = "Category";
            public const string CostCenter = "CostCenter";
            public const string Comment = "Comment";        }
		#endregion

	}

}
