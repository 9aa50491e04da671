/*
 * Describes the EzagLand table to EntitySpaces: column order, types, key, lengths and nullability,
 * plus per-provider type maps, table name and stored-procedure names. The static field
 * initializers at the bottom run once per type. They build the single shared instance and register
 * one delegate per map name, "esDefault" then "SQLITE", in a shared dictionary. Each delegate is
 * invoked at once so its provider metadata is built and cached. Meta hands out the shared
 * instance, and GetProviderMetadata looks a map name up and lets its delegate return the cached
 * entry.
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
	public class EzagLandMetadata : esMetadata, IMetadata
	{
		#region Class Constants
		/// <summary>
		/// Database column names; each equals its PropertyNames entry, and the AddTypeMap calls
		/// repeat the same literals, so a rename has to touch all of them.
		/// </summary>
		public class ColumnNames
		{
			public const string EzagLandId = "EzagLandId";
			public const string Kennzeichen = "Kennzeichen";
			public const string LandG = "LandG";
			public const string LandF = "LandF";
			public const string LandI = "LandI";
			public const string LandE = "LandE";
		}
		public class PropertyNames
		{
			public const string EzagLandId = "EzagLandId";
			public const string Kennzeichen = "Kennzeichen";
			public const string LandG = "LandG";
			public const string LandF = "LandF";
			public const string LandI = "LandI";
			public const string LandE = "LandE";
		}
		#endregion

		/// <summary>
		/// Shared instance created by whichever registration runs first; mapDelegates holds one
		/// delegate per map name.
		/// </summary>
		static private EzagLandMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Protected, so instances come only from the registration methods. The second argument of
		/// each esColumnMetadata is the column's ordinal, 0 to 5 in table order.
		/// </summary>
		protected EzagLandMetadata()
		{
			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;
			// Auto-increment primary key, so the database assigns the id on insert; precision 10
			// is the digit count of an Int32.
			c = new esColumnMetadata(EzagLandMetadata.ColumnNames.EzagLandId, 0, typeof(System.Int32), EntitySpaces.DynamicQuery.esSystemType.Int32);
			c.PropertyName = EzagLandMetadata.PropertyNames.EzagLandId;
			c.IsInPrimaryKey = true;
			c.IsAutoIncrement = true;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			// Kennzeichen and LandG set no IsNullable, unlike the three later columns, so they
			// stay required; Kennzeichen holds at most 2 characters.
			c = new esColumnMetadata(EzagLandMetadata.ColumnNames.Kennzeichen, 1, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = EzagLandMetadata.PropertyNames.Kennzeichen;
			c.CharacterMaxLength = 2;
			m_columns.Add(c);

			c = new esColumnMetadata(EzagLandMetadata.ColumnNames.LandG, 2, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = EzagLandMetadata.PropertyNames.LandG;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);

			c = new esColumnMetadata(EzagLandMetadata.ColumnNames.LandF, 3, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = EzagLandMetadata.PropertyNames.LandF;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(EzagLandMetadata.ColumnNames.LandI, 4, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = EzagLandMetadata.PropertyNames.LandI;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(EzagLandMetadata.ColumnNames.LandE, 5, typeof(System.String), EntitySpaces.DynamicQuery.esSystemType.String);
			c.PropertyName = EzagLandMetadata.PropertyNames.LandE;
			c.CharacterMaxLength = 50;
			c.IsNullable = true;
			m_columns.Add(c);
		}

		/// <summary>
		/// Reading the static field runs the type's static initializers first, so the caller gets
		/// an instance with both maps registered.
		/// </summary>
		static public EzagLandMetadata Meta()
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
			// The indexer throws KeyNotFoundException for a name that was never registered, so the
			// null branch covers only a null delegate stored under a known key.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}
		#endregion
		
		#region MAP esDefault
		
		/// <summary>
		/// Runs from the initializer of _esDefault. The lock and null checks let the second
		/// registration reuse the dictionary and instance made here, and Dictionary.Add throws on a
		/// repeated name, so each map is registered once.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(EzagLandMetadata))
			{
				if(EzagLandMetadata.mapDelegates == null)
				{
					EzagLandMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (EzagLandMetadata.meta == null)
				{
					EzagLandMetadata.meta = new EzagLandMetadata();
				}
				
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapDelegate);
				// Invoked now so the provider metadata is built and cached during type
				// initialization rather than on first lookup.
				mapDelegate("esDefault");
			}
			return 0;
		}
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the entry only on the first call; it is stored under the literal "esDefault",
			// which matches mapName because only that name is bound to this delegate.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// Each type map pairs a column's database type with its .NET type; this default
				// map uses int and nvarchar.
				meta.AddTypeMap("EzagLandId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Kennzeichen", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LandG", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LandF", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LandI", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LandE", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "EzagLand";
				meta.Destination = "EzagLand";
				
				// Procedure names for insert, update, delete, load-all and load-by-key when access
				// goes through stored procedures.
				meta.spInsert = "proc_EzagLandInsert";				
				meta.spUpdate = "proc_EzagLandUpdate";		
				meta.spDelete = "proc_EzagLandDelete";
				meta.spLoadAll = "proc_EzagLandLoadAll";
				meta.spLoadByPrimaryKey = "proc_EzagLandLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		#region MAP SQLITE
		
		/// <summary>
		/// Same steps for the "SQLITE" name; it runs second because static fields initialize in
		/// textual order.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(EzagLandMetadata))
			{
				if(EzagLandMetadata.mapDelegates == null)
				{
					EzagLandMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (EzagLandMetadata.meta == null)
				{
					EzagLandMetadata.meta = new EzagLandMetadata();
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
			
				// Differs from the default map only in the id's database type, integer instead of
				// int.
				meta.AddTypeMap("EzagLandId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Kennzeichen", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LandG", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LandF", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LandI", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LandE", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "EzagLand";
				meta.Destination = "EzagLand";
				
				meta.spInsert = "proc_EzagLandInsert";				
				meta.spUpdate = "proc_EzagLandUpdate";		
				meta.spDelete = "proc_EzagLandDelete";
				meta.spLoadAll = "proc_EzagLandLoadAll";
				meta.spLoadByPrimaryKey = "proc_EzagLandLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		/// <summary>
		/// Held only to run the registrations; the first one creates the dictionary and shared
		/// instance the second reuses.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
