/*
 * Describes the CategoryRoule table to EntitySpaces: its fourteen columns with their .NET types,
 * key, nullability and size limits, plus one type map for each of two provider names, "SQLITE" and
 * "esDefault". Static field initializers create the single shared instance and register one
 * delegate per provider name in a static dictionary. Each delegate is called once at registration,
 * so both provider maps are built before any caller asks for them. GetProviderMetadata later looks
 * up the delegate by map name and returns the cached map.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

#endregion

using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Holds column metadata in the base class's m_columns, filled once by the constructor, and
	/// caches provider maps in m_providerMetadataMaps, keyed by provider name.
	/// </summary>
	[Serializable]
	public class CategoryRouleMetadata : esMetadata, IMetadata
	{

		#region Protected Constructor

		/// <summary>
		/// Protected so that outside code reaches the single instance only through Meta(). The
		/// second argument to each esColumnMetadata is the column's ordinal, running 0 to 13 in
		/// table order, so a new column needs the next ordinal and entries in both provider maps.
		/// </summary>
		protected CategoryRouleMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			// CategoryRouleId is the only column marked as part of the primary key.
			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.CategoryRouleId, 0, typeof(System.Guid), esSystemType.Guid); c.PropertyName = CategoryRouleMetadata.PropertyNames.CategoryRouleId;   c.IsInPrimaryKey = true;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.AccountId, 1, typeof(System.Guid), esSystemType.Guid); c.PropertyName = CategoryRouleMetadata.PropertyNames.AccountId;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.CategoryId, 2, typeof(System.Guid), esSystemType.Guid); c.PropertyName = CategoryRouleMetadata.PropertyNames.CategoryId;
			m_columns.Add(c);

			// The columns that set IsNullable are CostCenterId, Amount1, Amount2, PositiveAmount,
			// BookingText, UseAnd and Comment; the others are left at the library default.
			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.CostCenterId, 3, typeof(System.Guid), esSystemType.Guid); c.PropertyName = CategoryRouleMetadata.PropertyNames.CostCenterId;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.RouleStatus, 4, typeof(System.Boolean), esSystemType.Boolean); c.PropertyName = CategoryRouleMetadata.PropertyNames.RouleStatus;
			m_columns.Add(c);

			// Precision 10 allows ten decimal digits, enough for every Int32 value; for example
			// int.MaxValue, 2147483647, has ten digits.
			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.RouleIndex, 5, typeof(System.Int32), esSystemType.Int32); c.PropertyName = CategoryRouleMetadata.PropertyNames.RouleIndex;
			c.NumericPrecision = 10;
			m_columns.Add(c);

			// RouleName is limited to 50 characters, BookingText to 100 and Comment to 250.
			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.RouleName, 6, typeof(System.String), esSystemType.String); c.PropertyName = CategoryRouleMetadata.PropertyNames.RouleName;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);

			// With precision 18 and scale 2, a value has at most 16 digits before the decimal
			// point and 2 after it, so the largest is 9999999999999999.99.
			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.Amount1, 7, typeof(System.Decimal), esSystemType.Decimal); c.PropertyName = CategoryRouleMetadata.PropertyNames.Amount1;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.Amount2, 8, typeof(System.Decimal), esSystemType.Decimal); c.PropertyName = CategoryRouleMetadata.PropertyNames.Amount2;
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.PositiveAmount, 9, typeof(System.Boolean), esSystemType.Boolean); c.PropertyName = CategoryRouleMetadata.PropertyNames.PositiveAmount;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.BookingText, 10, typeof(System.String), esSystemType.String); c.PropertyName = CategoryRouleMetadata.PropertyNames.BookingText;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.UseAnd, 11, typeof(System.Boolean), esSystemType.Boolean); c.PropertyName = CategoryRouleMetadata.PropertyNames.UseAnd;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.Comment, 12, typeof(System.String), esSystemType.String); c.PropertyName = CategoryRouleMetadata.PropertyNames.Comment;
			c.CharacterMaxLength = 250;
			c.IsNullable = true;
			m_columns.Add(c);

			c = new esColumnMetadata(CategoryRouleMetadata.ColumnNames.MandatorId, 13, typeof(System.Int32), esSystemType.Int32); c.PropertyName = CategoryRouleMetadata.PropertyNames.MandatorId;
			c.NumericPrecision = 10;
			m_columns.Add(c);

		}
		#endregion

		/// <summary>
		/// Returns the instance that the static initializers created; the entity and collection
		/// classes read their metadata through this.
		/// </summary>
		static public CategoryRouleMetadata Meta()
		{
			return meta;
		}

		/// <summary>
		/// Static field initializers run in declaration order, so SQLITE is registered before
		/// esDefault. meta and mapDelegates are declared later without initializers, so these calls
		/// do not overwrite them.
		/// </summary>
		static private int _SQLITE = RegisterDelegateSQLITE();
		static private int _esDefault = RegisterDelegateesDefault();


		#region MapToMeta Delegates
		/// <summary>
		/// The return value only serves to trigger registration from a static field initializer.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// Both registration methods lock on the type, so creating the dictionary and the
			// shared instance happens once even when the two methods run one after the other.
			lock (typeof(CategoryRouleMetadata))
			{
				if(CategoryRouleMetadata.mapDelegates == null)
				{
					CategoryRouleMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();
				}
			
				if (CategoryRouleMetadata.meta == null)
				{
					CategoryRouleMetadata.meta = new CategoryRouleMetadata();
				}
			
				// The delegate is bound to the shared instance, so the map it builds is cached on
				// that instance.
				MapToMeta mapDelegate = new MapToMeta(meta.SQLITE);

				// Dictionary.Add throws ArgumentException on a duplicate key, so each provider
				// name can be registered only once.
				CategoryRouleMetadata.mapDelegates.Add("SQLITE", mapDelegate);
				// Calling the delegate right away builds and caches the SQLITE map during type
				// initialization.
				mapDelegate("SQLITE");
			}
			return 0;
		}

		/// <summary>
		/// For SQLITE, Guid columns map to nvarchar with System.String, and the decimal columns map
		/// to numeric.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			// The map is built only on the first call; later calls return the cached map.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();				
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.CategoryRouleId, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.AccountId, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.CategoryId, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.CostCenterId, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.RouleStatus, new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.RouleIndex, new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.RouleName, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.Amount1, new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.Amount2, new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.PositiveAmount, new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.BookingText, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.UseAnd, new esTypeMap("boolean", "System.Boolean"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.Comment, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.MandatorId, new esTypeMap("integer", "System.Int32"));			
				// Source and Destination both name the CategoryRoule table, so reads and writes
				// use the same table.
				meta.Source = "CategoryRoule";
				meta.Destination = "CategoryRoule";
				
				// These names are used when the connection runs in stored-procedure mode; the
				// esDefault map uses the same names.
				meta.spInsert = "proc_CategoryRouleInsert";				
				meta.spUpdate = "proc_CategoryRouleUpdate";		
				meta.spDelete = "proc_CategoryRouleDelete";
				meta.spLoadAll = "proc_CategoryRouleLoadAll";
				meta.spLoadByPrimaryKey = "proc_CategoryRouleLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
	
			return this.m_providerMetadataMaps["SQLITE"];
		}

		/// <summary>
		/// Works the same way as RegisterDelegateSQLITE, but for the "esDefault" key.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(CategoryRouleMetadata))
			{
				if(CategoryRouleMetadata.mapDelegates == null)
				{
					CategoryRouleMetadata.mapDelegates = new System.Collections.Generic.Dictionary<string, esMetadata.MapToMeta>();
				}
			
				if (CategoryRouleMetadata.meta == null)
				{
					CategoryRouleMetadata.meta = new CategoryRouleMetadata();
				}
			
				MapToMeta mapDelegate = new MapToMeta(meta.esDefault);

				CategoryRouleMetadata.mapDelegates.Add("esDefault", mapDelegate);
				mapDelegate("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Maps the Guid columns to uniqueidentifier, the Boolean columns to bit and the amounts to
		/// decimal, with System.Guid as the .NET type for the Guid columns.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();				
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.CategoryRouleId, new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.AccountId, new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.CategoryId, new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.CostCenterId, new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.RouleStatus, new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.RouleIndex, new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.RouleName, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.Amount1, new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.Amount2, new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.PositiveAmount, new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.BookingText, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.UseAnd, new esTypeMap("bit", "System.Boolean"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.Comment, new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap(CategoryRouleMetadata.ColumnNames.MandatorId, new esTypeMap("int", "System.Int32"));			
				meta.Source = "CategoryRoule";
				meta.Destination = "CategoryRoule";
				
				meta.spInsert = "proc_CategoryRouleInsert";				
				meta.spUpdate = "proc_CategoryRouleUpdate";		
				meta.spDelete = "proc_CategoryRouleDelete";
				meta.spLoadAll = "proc_CategoryRouleLoadAll";
				meta.spLoadByPrimaryKey = "proc_CategoryRouleLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
	
			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion		
		
		/// <summary>
		/// Shared instance set by whichever registration method runs first.
		/// </summary>
		static private CategoryRouleMetadata meta;
		/// <summary>
		/// Maps a provider name to the delegate that builds its metadata; only "SQLITE" and
		/// "esDefault" are added here.
		/// </summary>
		static protected Dictionary<string, MapToMeta> mapDelegates;

		#region ColumnNames
		/// <summary>
		/// Database column names, passed to esColumnMetadata and to AddTypeMap.
		/// </summary>
		public class ColumnNames
		{ 
			public const string CategoryRouleId = "CategoryRouleId";
			public const string AccountId = "AccountId";
			public const string CategoryId = "CategoryId";
			public const string CostCenterId = "CostCenterId";
			public const string RouleStatus = "RouleStatus";
			public const string RouleIndex = "RouleIndex";
			public const string RouleName = "RouleName";
			public const string Amount1 = "Amount1";
			public const string Amount2 = "Amount2";
			public const string PositiveAmount = "PositiveAmount";
			public const string BookingText = "BookingText";
			public const string UseAnd = "UseAnd";
			public const string Comment = "Comment";
			public const string MandatorId = "MandatorId";
		}
		#endregion	

		#region PropertyNames
		/// <summary>
		/// Entity property names, assigned to PropertyName; each one currently matches its column
		/// name.
		/// </summary>
		public class PropertyNames
		{ 
			public const string CategoryRouleId = "CategoryRouleId";
			public const string AccountId = "AccountId";
			public const string CategoryId = "CategoryId";
			public const string CostCenterId = "CostCenterId";
			public const string RouleStatus = "RouleStatus";
			public const string RouleIndex = "RouleIndex";
			public const string RouleName = "RouleName";
			public const string Amount1 = "Amount1";
			public const string Amount2 = "Amount2";
			public const string PositiveAmount = "PositiveAmount";
			public const string BookingText = "BookingText";
			public const string UseAnd = "UseAnd";
			public const string Comment = "Comment";
			public const string MandatorId = "MandatorId";
		}
		#endregion	
		
		public System.Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Always true, which tells EntitySpaces to pick a provider map by name through
		/// GetProviderMetadata.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
		#region MAP esProvider, esDefault

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a name other than "SQLITE" or
		/// "esDefault", so a null result comes only from a registered null delegate.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}

		#endregion

		
	}
}
