/*
 * Describes the columns of the VWAccountTransactionAssignments source for EntitySpaces and serves
 * one shared instance of that description. When the type is first used, its static field
 * initializers run in textual order. The SQLITE registration creates the delegate dictionary and
 * the single instance. The esDefault registration then reuses both and adds its own entry. Each
 * registration also calls its mapper once, so both provider maps are built and cached in the base
 * class's map store before Meta() can be reached. Callers then get a provider's type maps, source
 * name and procedure names through GetProviderMetadata.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Holds a CLR-side column list shared by every provider, plus one esProviderSpecificMetadata
	/// per registered provider name. The constructor is protected, so the only instance is the one
	/// the static registrations create.
	/// </summary>
	[Serializable]
	public class VWAccountTransactionAssignmentsMetadata : esMetadata, IMetadata
	{
		#region Constructor - see Meta() Method Below For Singleton Implementation
		/// <summary>
		/// Builds the column list in ordinal order 0 to 22. These ordinals and property names must
		/// stay in step with ColumnNames, PropertyNames and the type maps below, which key on the
		/// same strings.
		/// </summary>
		protected VWAccountTransactionAssignmentsMetadata()
		{	 		
			// Replaces the base collection before any column is added, so the instance starts with
			// just the 23 columns added here.
			m_columns = new esColumnMetadataCollection();
            
		// One variable is reused for every column, and each column object is added to m_columns
		// right after its properties are set.
		esColumnMetadata c;
		// The identifier columns are typed System.Guid on the CLR side, even though the SQLITE map
		// below declares them as nvarchar with System.String.
		c = new esColumnMetadata("AccountTransactionId", 0, typeof(System.Guid), esSystemType.Guid);			
			c.PropertyName = "AccountTransactionId";

			m_columns.Add(c);
				
			c = new esColumnMetadata("AccountId", 1, typeof(System.Guid), esSystemType.Guid);			
			c.PropertyName = "AccountId";

			m_columns.Add(c);
				
			// BookingDate, like the two Guid columns before it, BookingText1 and Amount, is left
			// without IsNullable set.
			c = new esColumnMetadata("BookingDate", 2, typeof(System.DateTime), esSystemType.DateTime);			
			c.PropertyName = "BookingDate";

			m_columns.Add(c);
				
			c = new esColumnMetadata("BookingText1", 3, typeof(System.String), esSystemType.String);			
			c.PropertyName = "BookingText1";
			// The 150-character limit applies to all eight booking text fields, but only
			// BookingText1 is left without IsNullable = true.
			c.CharacterMaxLength = 150;

			m_columns.Add(c);
				
			c = new esColumnMetadata("BookingText2", 4, typeof(System.String), esSystemType.String);			
			c.PropertyName = "BookingText2";
			c.CharacterMaxLength = 150;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BookingText3", 5, typeof(System.String), esSystemType.String);			
			c.PropertyName = "BookingText3";
			c.CharacterMaxLength = 150;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BookingText4", 6, typeof(System.String), esSystemType.String);			
			c.PropertyName = "BookingText4";
			c.CharacterMaxLength = 150;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BookingText5", 7, typeof(System.String), esSystemType.String);			
			c.PropertyName = "BookingText5";
			c.CharacterMaxLength = 150;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BookingText6", 8, typeof(System.String), esSystemType.String);			
			c.PropertyName = "BookingText6";
			c.CharacterMaxLength = 150;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BookingText7", 9, typeof(System.String), esSystemType.String);			
			c.PropertyName = "BookingText7";
			c.CharacterMaxLength = 150;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BookingText8", 10, typeof(System.String), esSystemType.String);			
			c.PropertyName = "BookingText8";
			c.CharacterMaxLength = 150;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Amount", 11, typeof(System.Decimal), esSystemType.Decimal);			
			c.PropertyName = "Amount";
			// Precision 18 with scale 2 allows up to 16 digits before the point and 2 after, for
			// example 1234567.89. CategoryAmount uses the same shape but is nullable.
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			m_columns.Add(c);
				
			// Integer columns carry precision 10, the digit count of Int32's range, which tops out
			// at 2147483647.
			c = new esColumnMetadata("TxIdIntraDay", 12, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = "TxIdIntraDay";
			c.NumericPrecision = 10;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("BookingFlag", 13, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = "BookingFlag";
			c.NumericPrecision = 10;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("AccountTransactionDescriptionId", 14, typeof(System.Guid), esSystemType.Guid);			
			c.PropertyName = "AccountTransactionDescriptionId";			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("CategoryId", 15, typeof(System.Guid), esSystemType.Guid);			
			c.PropertyName = "CategoryId";			
			c.IsNullable = true;
			m_columns.Add(c);
				
			// Index and Flag reuse the nullable Int32 shape of TxIdIntraDay and BookingFlag.
			c = new esColumnMetadata("Index", 16, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = "Index";
			c.NumericPrecision = 10;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Flag", 17, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = "Flag";
			c.NumericPrecision = 10;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("Comment", 18, typeof(System.String), esSystemType.String);			
			c.PropertyName = "Comment";
			c.CharacterMaxLength = 150;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("CategoryAmount", 19, typeof(System.Decimal), esSystemType.Decimal);			
			c.PropertyName = "CategoryAmount";
			c.NumericPrecision = 18;
			c.NumericScale = 2;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			c = new esColumnMetadata("CostCenterId", 20, typeof(System.Guid), esSystemType.Guid);			
			c.PropertyName = "CostCenterId";			
			c.IsNullable = true;
			m_columns.Add(c);
				
			// CategoryName is the one text column here limited to 100 characters instead of 150.
			c = new esColumnMetadata("CategoryName", 21, typeof(System.String), esSystemType.String);			
			c.PropertyName = "CategoryName";
			c.CharacterMaxLength = 100;			
			c.IsNullable = true;
			m_columns.Add(c);
				
			// SplitCount takes the last ordinal, 22, which brings the collection to 23 columns.
			c = new esColumnMetadata("SplitCount", 22, typeof(System.Int32), esSystemType.Int32);			
			c.PropertyName = "SplitCount";
			c.NumericPrecision = 10;			
			c.IsNullable = true;
			m_columns.Add(c);
			
		}
		#endregion
		
		/// <summary>
		/// Returns the instance created during static initialization. The type initializer
		/// completes before any static member runs, so the field is already set when a caller gets
		/// here.
		/// </summary>
		static public VWAccountTransactionAssignmentsMetadata Meta()
		{
			return meta;
		}	
		
		/// <summary>
		/// Exposes the identifier stored in the base class; nothing in this class assigns it.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Reports true unconditionally; provider-specific data is kept per map name, as registered
		/// below for SQLITE and esDefault.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}		

		/// <summary>
		/// Returns the base collection the constructor filled, the same object each time.
		/// </summary>
		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}
		
		#region Nested Class - Provider Specific Meta Properties

		/// <summary>
		/// Resolves a map name to its registered mapper and runs it, which returns the cached
		/// esProviderSpecificMetadata for that provider. Only "SQLITE" and "esDefault" are added to
		/// the dictionary, and the Dictionary indexer throws KeyNotFoundException for any other
		/// name.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			// Null is returned only when a registered entry itself holds a null delegate.
			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		#endregion
		
		/// <summary>
		/// Called once, from the _SQLITE initializer. That is the first static initializer in
		/// textual order, so this call creates both the delegate dictionary and the singleton.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// Locking on the type object serializes this setup with the esDefault registration,
			// which touches the same two static fields.
			lock (typeof(VWAccountTransactionAssignmentsMetadata))
			{
				// The null checks let either registration run first without overwriting what the
				// other created.
				if (VWAccountTransactionAssignmentsMetadata.mapDelegates == null)
				{
					VWAccountTransactionAssignmentsMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWAccountTransactionAssignmentsMetadata.meta == null)
				{
					VWAccountTransactionAssignmentsMetadata.meta = new VWAccountTransactionAssignmentsMetadata();
				}
				
				// The delegate is bound to the singleton instance, so every later lookup builds
				// into and reads from that one instance's map store.
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Dictionary.Add throws on a duplicate key, so this registration can succeed only
				// once per type, which the one-time static initializer provides.
				mapDelegates.Add("SQLITE", mapMethod);
				// Calling the mapper now builds the SQLITE map eagerly. The return value is
				// discarded because the map stays cached inside the instance.
				mapMethod("SQLITE");
			}
			
			return 0;
		}	

		/// <summary>
		/// Builds the SQLite type map on the first call and returns the stored object afterwards.
		/// Both call sites pass "SQLITE", the key under which the result is stored and read.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				// For SQLite the Guid columns map to nvarchar with System.String, so identifiers
				// are held as text in that provider, while the esDefault map uses
				// uniqueidentifier.
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingDate", new esTypeMap("datetime", "System.DateTime"));			
				meta.AddTypeMap("BookingText1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText2", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText3", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText4", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText5", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText6", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText7", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText8", new esTypeMap("nvarchar", "System.String"));			
				// Decimal columns map to SQLite numeric, and Int32 columns to integer.
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));			
				meta.AddTypeMap("TxIdIntraDay", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("BookingFlag", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("AccountTransactionDescriptionId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CategoryId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Index", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("Flag", new esTypeMap("integer", "System.Int32"));			
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CategoryAmount", new esTypeMap("numeric", "System.Decimal"));			
				meta.AddTypeMap("CostCenterId", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CategoryName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("SplitCount", new esTypeMap("integer", "System.Int32"));			
				// Source is the name read from and Destination the name written to; here both are
				// the same name.
				meta.Source = "VWAccountTransactionAssignments";
				meta.Destination = "VWAccountTransactionAssignments";
				
				// The insert, update, delete, load-all and load-by-key procedure names all follow
				// one pattern built on the source name.
				meta.spInsert = "proc_VWAccountTransactionAssignmentsInsert";				
				meta.spUpdate = "proc_VWAccountTransactionAssignmentsUpdate";		
				meta.spDelete = "proc_VWAccountTransactionAssignmentsDelete";
				meta.spLoadAll = "proc_VWAccountTransactionAssignmentsLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWAccountTransactionAssignmentsLoadByPrimaryKey";
				

				// Stored under a fixed key, the same one read on the next line.
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		/// <summary>
		/// This initializer runs before _esDefault because static initializers run in textual
		/// order. The int only serves to run the registration and is never read.
		/// </summary>
		static private int _SQLITE = VWAccountTransactionAssignmentsMetadata.RegisterDelegateSQLITE();
	

		#region Nested Class - Property Name
		
		/// <summary>
		/// Constant names for columns of this source; each equals the column name passed to
		/// esColumnMetadata in the constructor.
		/// </summary>
		public class ColumnNames
		{
            public const string AccountTransactionId = "AccountTransactionId";
            public const string AccountId = "AccountId";
            public const string BookingDate = "BookingDate";
            public const string BookingText1 = "BookingText1";
            public const string BookingText2 = "BookingText2";
            public const string BookingText3 = "BookingText3";
            public const string BookingText4 = "BookingText4";
            public const string BookingText5 = "BookingText5";
            public const string BookingText6 = "BookingText6";
            public const string BookingText7 = "BookingText7";
            public const string BookingText8 = "BookingText8";
            public const string Amount = "Amount";
            public const string TxIdIntraDay = "TxIdIntraDay";
            public const string BookingFlag = "BookingFlag";
            public const string AccountTransactionDescriptionId = "AccountTransactionDescriptionId";
            public const string CategoryId = "CategoryId";
            public const string Index = "Index";
            public const string Flag = "Flag";
            public const string Comment = "Comment";
            public const string CategoryAmount = "CategoryAmount";
            public const string CostCenterId = "CostCenterId";
            public const string CategoryName = "CategoryName";
            public const string SplitCount = "SplitCount";
		}
		#endregion
	
		#region Nested Class - Property Name
		/// <summary>
		/// Same strings as ColumnNames, because every column's PropertyName was set equal to its
		/// column name.
		/// </summary>
		public class PropertyNames
		{
            public const string AccountTransactionId = "AccountTransactionId";
            public const string AccountId = "AccountId";
            public const string BookingDate = "BookingDate";
            public const string BookingText1 = "BookingText1";
            public const string BookingText2 = "BookingText2";
            public const string BookingText3 = "BookingText3";
            public const string BookingText4 = "BookingText4";
            public const string BookingText5 = "BookingText5";
            public const string BookingText6 = "BookingText6";
            public const string BookingText7 = "BookingText7";
            public const string BookingText8 = "BookingText8";
            public const string Amount = "Amount";
            public const string TxIdIntraDay = "TxIdIntraDay";
            public const string BookingFlag = "BookingFlag";
            public const string AccountTransactionDescriptionId = "AccountTransactionDescriptionId";
            public const string CategoryId = "CategoryId";
            public const string Index = "Index";
            public const string Flag = "Flag";
            public const string Comment = "Comment";
            public const string CategoryAmount = "CategoryAmount";
            public const string CostCenterId = "CostCenterId";
            public const string CategoryName = "CategoryName";
            public const string SplitCount = "SplitCount";
		}
		#endregion
		
		#region Singleton Implementation
		
		#region Delegate Factories

		#region Factory esDefault
		/// <summary>
		/// Runs second, from _esDefault. It finds the dictionary and singleton already created by
		/// the SQLITE registration, so it only adds its own entry.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(VWAccountTransactionAssignmentsMetadata))
			{
				if (VWAccountTransactionAssignmentsMetadata.mapDelegates == null)
				{
					VWAccountTransactionAssignmentsMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (VWAccountTransactionAssignmentsMetadata.meta == null)
				{
					VWAccountTransactionAssignmentsMetadata.meta = new VWAccountTransactionAssignmentsMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// The key "esDefault" must be unique in the dictionary; a second Add would throw.
				mapDelegates.Add("esDefault", mapMethod);
				// Builds and caches the default map eagerly, as the SQLITE registration does.
				mapMethod("esDefault");								
				
			}
			return 0;
		}	

		/// <summary>
		/// Builds the default type map with native Guid, decimal and int types on the first call
		/// and returns the stored object afterwards.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();				
				// Here Guid columns map to uniqueidentifier with System.Guid, matching the CLR
				// types declared in the constructor.
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("BookingDate", new esTypeMap("datetime", "System.DateTime"));			
				meta.AddTypeMap("BookingText1", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText2", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText3", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText4", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText5", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText6", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText7", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("BookingText8", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));			
				meta.AddTypeMap("TxIdIntraDay", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("BookingFlag", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("AccountTransactionDescriptionId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("CategoryId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("Index", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("Flag", new esTypeMap("int", "System.Int32"));			
				meta.AddTypeMap("Comment", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("CategoryAmount", new esTypeMap("decimal", "System.Decimal"));			
				meta.AddTypeMap("CostCenterId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				meta.AddTypeMap("CategoryName", new esTypeMap("nvarchar", "System.String"));			
				meta.AddTypeMap("SplitCount", new esTypeMap("int", "System.Int32"));			
				
				// Source, destination and procedure names match the SQLITE map; only the type maps
				// differ between the two providers.
				meta.Source = "VWAccountTransactionAssignments";
				meta.Destination = "VWAccountTransactionAssignments";
				
				meta.spInsert = "proc_VWAccountTransactionAssignmentsInsert";				
				meta.spUpdate = "proc_VWAccountTransactionAssignmentsUpdate";		
				meta.spDelete = "proc_VWAccountTransactionAssignmentsDelete";
				meta.spLoadAll = "proc_VWAccountTransactionAssignmentsLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWAccountTransactionAssignmentsLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		
		#endregion

		
		/// <summary>
		/// Runs after _SQLITE because it appears later in the file.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		#endregion
		
		/// <summary>
		/// Has no initializer; one here would run after the two registrations above, in textual
		/// order, and overwrite the instance they stored.
		/// </summary>
		static private VWAccountTransactionAssignmentsMetadata meta;
		/// <summary>
		/// Maps each provider name to the delegate that builds its metadata; only the two
		/// registration methods fill it.
		/// </summary>
		static protected Dictionary<string, MapToMeta> mapDelegates;
		#endregion
	}
}
