/*
 * Tells EntitySpaces how the LkpPaymentMethod table looks: an integer key with a default of 0, two
 * text columns, a decimal percentage and a boolean flag. It also supplies per-provider type maps
 * and stored-procedure names. Static initializers at the bottom create one shared instance and
 * register "esDefault" and "SQLITE" delegates, running each once so its provider metadata is
 * cached. Meta returns the shared instance to the entity, collection and query classes, and
 * GetProviderMetadata dispatches on the map name.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public class LkpPaymentMethodMetadata : esMetadata, IMetadata
	{
		#region Class Constants
		/// <summary>
		/// Column names; each equals its property name, and the type-map calls repeat the same
		/// literals.
		/// </summary>
		public class ColumnNames
		{
			public const string IdPaymentMethod = "IdPaymentMethod";
			public const string Code = "Code";
			public const string Description = "Description";
			public const string Percentage = "Percentage";
			public const string IsDownloadMinUsages = "IsDownloadMinUsages";
		}
		public class PropertyNames
		{
			public const string IdPaymentMethod = "IdPaymentMethod";
			public const string Code = "Code";
			public const string Description = "Description";
			public const string Percentage = "Percentage";
			public const string IsDownloadMinUsages = "IsDownloadMinUsages";
		}
		#endregion

		static private LkpPaymentMethodMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Ordinals 0 to 4 give the column order; every column after the key is nullable.
		/// </summary>
		public LkpPaymentMethodMetadata()
		{
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;
			// The key is not auto-increment; HasDefault with Default "0" records a database
			// default of 0 for it.
			c = new esColumnMetadata(LkpPaymentMethodMetadata.ColumnNames.IdPaymentMethod, 0, typeof(System.Int32), EntitySpaces.DynamicQuery.esSystemType.Int32);
			c.PropertyName = LkpPaymentMethodMetadata.PropertyNames.IdPaymentMethod;
			c.IsInPrimaryKey = true;
			c.HasDefault = true;
			c.Default = @"0";
			m_columns.Add(c);

			// Code allows 20 characters and Description 100.
			c = new esColumnMetadata(LkpPaymentMethodMetadata.ColumnNames.Code, 1, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = LkpPaymentMethodMetadata.PropertyNames.Code;
			c.IsNullable = true;
			c.CharacterMaxLength = 20;
			m_columns.Add(c);

			c = new esColumnMetadata(LkpPaymentMethodMetadata.ColumnNames.Description, 2, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = LkpPaymentMethodMetadata.PropertyNames.Description;
			c.IsNullable = true;
			c.CharacterMaxLength = 100;
			m_columns.Add(c);

			// Precision 6 with scale 4 leaves two digits before the point, so the largest value is
			// 99.9999.
			c = new esColumnMetadata(LkpPaymentMethodMetadata.ColumnNames.Percentage, 3, typeof(System.Decimal), EntitySpaces.DynamicQuery.esSystemType.Decimal);
			c.PropertyName = LkpPaymentMethodMetadata.PropertyNames.Percentage;
			c.IsNullable = true;
			c.NumericPrecision = 6;
			c.NumericScale = 4;
			c.Default = @"((1.00000000000000))";
			m_columns.Add(c);

			// Nullable boolean, so the flag can be true, false or unset.
			c = new esColumnMetadata(LkpPaymentMethodMetadata.ColumnNames.IsDownloadMinUsages, 4, typeof(System.Boolean), EntitySpaces.DynamicQuery.esSystemType.Boolean);
			c.PropertyName = LkpPaymentMethodMetadata.PropertyNames.IsDownloadMinUsages;
			c.IsNullable = true;
			m_columns.Add(c);
		}

		/// <summary>
		/// Accessing the static field runs the static initializers first, so both maps exist on
		/// return.
		/// </summary>
		static public LkpPaymentMethodMetadata Meta()
		{
			return meta;
		}
		
		public Guid DataID
		{
			get { return m_dataID; }
		}
		
		public Boolean MultiProviderMode
		{
			get { return true; }
		}
			
		public esColumnMetadataCollection Columns
		{
			get	{ return m_columns; }
		}

		#region ProviderMetadata
		/// <summary>
		/// This method will return the ProviderMetadata for the mapName passed in.
		/// </summary>
		/// <returns>
		/// Returns an esProviderSpecificMetadata or null.
		/// </returns>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{	
			// A name that was never registered makes the indexer throw KeyNotFoundException
			// instead of returning null.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		#endregion
		
		#region MAP esDefault
		
		/// <summary>
		/// First registration: under the type lock it creates the delegate dictionary and the
		/// shared instance, then adds "esDefault"; Dictionary.Add would throw if the name came
		/// again.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(LkpPaymentMethodMetadata))
			{
				if(LkpPaymentMethodMetadata.mapDelegates == null)
				{
					LkpPaymentMethodMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (LkpPaymentMethodMetadata.meta == null)
				{
					LkpPaymentMethodMetadata.meta = new LkpPaymentMethodMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);
				// Invoking it here builds and caches the default metadata during type
				// initialization.
				mapDelegate("esDefault");
			}
			return 0;
		}
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The entry is built only on the first call and stored under "esDefault", the only
			// name bound to this delegate.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// Default map types: int key, varchar text, money for Percentage and bit for the
				// flag.
				meta.AddTypeMap("IdPaymentMethod", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Code", new esTypeMap("varchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("varchar", "System.String"));
				meta.AddTypeMap("Percentage", new esTypeMap("money", "System.Decimal"));
				meta.AddTypeMap("IsDownloadMinUsages", new esTypeMap("bit", "System.Boolean"));			
				
				
				
				meta.Source = "LkpPaymentMethod";
				meta.Destination = "LkpPaymentMethod";
				
				meta.spInsert = "proc_LkpPaymentMethodInsert";				
				meta.spUpdate = "proc_LkpPaymentMethodUpdate";		
				meta.spDelete = "proc_LkpPaymentMethodDelete";
				meta.spLoadAll = "proc_LkpPaymentMethodLoadAll";
				meta.spLoadByPrimaryKey = "proc_LkpPaymentMethodLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		#region MAP SQLITE
		
		/// <summary>
		/// Registers "SQLITE" after the default map, reusing the dictionary and instance already
		/// created.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(LkpPaymentMethodMetadata))
			{
				if(LkpPaymentMethodMetadata.mapDelegates == null)
				{
					LkpPaymentMethodMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (LkpPaymentMethodMetadata.meta == null)
				{
					LkpPaymentMethodMetadata.meta = new LkpPaymentMethodMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapDelegate);
				mapDelegate("SQLITE");
			}
			return 0;
		}
		
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// This map uses integer for the key, nvarchar for text and decimal for Percentage;
				// the flag stays bit.
				meta.AddTypeMap("IdPaymentMethod", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Code", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Percentage", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("IsDownloadMinUsages", new esTypeMap("bit", "System.Boolean"));			
				
				
				
				meta.Source = "LkpPaymentMethod";
				meta.Destination = "LkpPaymentMethod";
				
				meta.spInsert = "proc_LkpPaymentMethodInsert";				
				meta.spUpdate = "proc_LkpPaymentMethodUpdate";		
				meta.spDelete = "proc_LkpPaymentMethodDelete";
				meta.spLoadAll = "proc_LkpPaymentMethodLoadAll";
				meta.spLoadByPrimaryKey = "proc_LkpPaymentMethodLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		/// <summary>
		/// Exist only to run the registrations during type initialization, default first.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
