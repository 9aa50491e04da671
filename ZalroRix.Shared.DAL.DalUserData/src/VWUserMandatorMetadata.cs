/*
 * Describes the VWUserMandator view to the EntitySpaces runtime. The constructor lists its
 * seventeen columns with position, CLR type, length or precision and nullability. Two provider
 * maps add the database type names, the source and destination name and the stored procedure
 * names. Static initializers build one shared instance, register the esDefault and SQLITE builders
 * in mapDelegates and call each builder once, so both maps are cached before Meta() can be
 * reached. GetProviderMetadata finds the builder by map name and returns the map it cached.
 */
using System;
using System.Collections.Generic;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWUserMandatorMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
		
		/// <summary>
		/// Protected, so code outside this class gets the instance from Meta(). The second argument
		/// to each esColumnMetadata is the column's position, running 0 to 16 in the order added; a
		/// new column takes the next number.
		/// </summary>
		protected VWUserMandatorMetadata()
		{
			// m_columns is inherited from esMetadata and read back through Columns. This
			// constructor runs when a registration method finds meta still null.
			this.m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			//
			// Column "UserId"
			//
			c =  new esColumnMetadata(ColumnNames.UserId, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName			= PropertyNames.UserId;
			// Int32 columns carry a precision of 10 digits, the number of digits in the largest
			// Int32, 2,147,483,647.
			c.NumericPrecision		= 10;
			this.m_columns.Add(c);

			//
			// Column "Name"
			//
			c =  new esColumnMetadata(ColumnNames.Name, 1, typeof(System.String), esSystemType.String);
			c.PropertyName			= PropertyNames.Name;
			// String columns carry their maximum length: 100 here and for Mandator and
			// Description, 50 for Password, Address1 to Address4 and CMPassword, and 250 for
			// DBConnectionString.
			c.CharacterMaxLength	= 100;
			this.m_columns.Add(c);

			//
			// Column "MandatorId"
			//
			c =  new esColumnMetadata(ColumnNames.MandatorId, 2, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName			= PropertyNames.MandatorId;
			c.NumericPrecision		= 10;
			this.m_columns.Add(c);

			//
			// Column "Mandator"
			//
			c =  new esColumnMetadata(ColumnNames.Mandator, 3, typeof(System.String), esSystemType.String);
			c.PropertyName			= PropertyNames.Mandator;
			c.CharacterMaxLength	= 100;
			this.m_columns.Add(c);

			//
			// Column "Number"
			//
			c =  new esColumnMetadata(ColumnNames.Number, 4, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName			= PropertyNames.Number;
			c.NumericPrecision		= 10;
			this.m_columns.Add(c);

			//
			// Column "Password"
			//
			c =  new esColumnMetadata(ColumnNames.Password, 5, typeof(System.String), esSystemType.String);
			c.PropertyName			= PropertyNames.Password;
			c.CharacterMaxLength	= 50;
			// UserId, Name, MandatorId, Mandator, Number and DBType are the six columns left
			// without IsNullable set.
			c.IsNullable			= true;
			this.m_columns.Add(c);

			//
			// Column "Description"
			//
			c =  new esColumnMetadata(ColumnNames.Description, 6, typeof(System.String), esSystemType.String);
			c.PropertyName			= PropertyNames.Description;
			c.CharacterMaxLength	= 100;
			c.IsNullable			= true;
			this.m_columns.Add(c);

			//
			// Column "Address1"
			//
			c =  new esColumnMetadata(ColumnNames.Address1, 7, typeof(System.String), esSystemType.String);
			c.PropertyName			= PropertyNames.Address1;
			c.CharacterMaxLength	= 50;
			c.IsNullable			= true;
			this.m_columns.Add(c);

			//
			// Column "Address2"
			//
			c =  new esColumnMetadata(ColumnNames.Address2, 8, typeof(System.String), esSystemType.String);
			c.PropertyName			= PropertyNames.Address2;
			c.CharacterMaxLength	= 50;
			c.IsNullable			= true;
			this.m_columns.Add(c);

			//
			// Column "Address3"
			//
			c =  new esColumnMetadata(ColumnNames.Address3, 9, typeof(System.String), esSystemType.String);
			c.PropertyName			= PropertyNames.Address3;
			c.CharacterMaxLength	= 50;
			c.IsNullable			= true;
			this.m_columns.Add(c);

			//
			// Column "Address4"
			//
			c =  new esColumnMetadata(ColumnNames.Address4, 10, typeof(System.String), esSystemType.String);
			c.PropertyName			= PropertyNames.Address4;
			c.CharacterMaxLength	= 50;
			c.IsNullable			= true;
			this.m_columns.Add(c);

			//
			// Column "DBType"
			//
			c =  new esColumnMetadata(ColumnNames.DBType, 11, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName			= PropertyNames.DBType;
			c.NumericPrecision		= 10;
			this.m_columns.Add(c);

			//
			// Column "DBConnectionString"
			//
			c =  new esColumnMetadata(ColumnNames.DBConnectionString, 12, typeof(System.String), esSystemType.String);
			c.PropertyName			= PropertyNames.DBConnectionString;
			c.CharacterMaxLength	= 250;
			c.IsNullable			= true;
			this.m_columns.Add(c);

			//
			// Column "FIBUType"
			//
			c =  new esColumnMetadata(ColumnNames.FIBUType, 13, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName			= PropertyNames.FIBUType;
			c.NumericPrecision		= 10;
			// FIBUType, CMMandator and Type are the Int32 columns marked nullable; the other Int32
			// columns are not.
			c.IsNullable			= true;
			this.m_columns.Add(c);

			//
			// Column "CMMandator"
			//
			c =  new esColumnMetadata(ColumnNames.CMMandator, 14, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName			= PropertyNames.CMMandator;
			c.NumericPrecision		= 10;
			c.IsNullable			= true;
			this.m_columns.Add(c);

			//
			// Column "CMPassword"
			//
			c =  new esColumnMetadata(ColumnNames.CMPassword, 15, typeof(System.String), esSystemType.String);
			c.PropertyName			= PropertyNames.CMPassword;
			c.CharacterMaxLength	= 50;
			c.IsNullable			= true;
			this.m_columns.Add(c);

			//
			// Column "Type"
			//
			c =  new esColumnMetadata(ColumnNames.Type, 16, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName			= PropertyNames.Type;
			c.NumericPrecision		= 10;
			c.IsNullable			= true;
			this.m_columns.Add(c);
		}
		#endregion

		/// <summary>
		/// The type initializer runs before this first call and sets meta, so the returned instance
		/// is the one built during registration.
		/// </summary>
		static public VWUserMandatorMetadata Meta()
		{
			return meta;
		}

		#region Properties
		/// <summary>
		/// Returns the identity value held by esMetadata; this class does not assign it.
		/// </summary>
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Constant true; the class holds separate esDefault and SQLITE maps, which are reached
		/// through GetProviderMetadata.
		/// </summary>
		public bool MultiProviderMode
		{
			get {return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		#endregion

		#region ColumnNames
		/// <summary>
		/// Column names used for esColumnMetadata and by the query items. They equal PropertyNames,
		/// and the type maps repeat them as literals, so a rename has to change all three places.
		/// </summary>
		public class ColumnNames
		{
			public const string UserId = "UserId";
			public const string Name = "Name";
			public const string MandatorId = "MandatorId";
			public const string Mandator = "Mandator";
			public const string Number = "Number";
			public const string Password = "Password";
			public const string Description = "Description";
			public const string Address1 = "Address1";
			public const string Address2 = "Address2";
			public const string Address3 = "Address3";
			public const string Address4 = "Address4";
			public const string DBType = "DBType";
			public const string DBConnectionString = "DBConnectionString";
			public const string FIBUType = "FIBUType";
			public const string CMMandator = "CMMandator";
			public const string CMPassword = "CMPassword";
			public const string Type = "Type";
		}
		#endregion

		#region PropertyNames
		/// <summary>
		/// Entity property names, assigned to each column's PropertyName in the constructor.
		/// </summary>
		public class PropertyNames
		{
			public const string UserId = "UserId";
			public const string Name = "Name";
			public const string MandatorId = "MandatorId";
			public const string Mandator = "Mandator";
			public const string Number = "Number";
			public const string Password = "Password";
			public const string Description = "Description";
			public const string Address1 = "Address1";
			public const string Address2 = "Address2";
			public const string Address3 = "Address3";
			public const string Address4 = "Address4";
			public const string DBType = "DBType";
			public const string DBConnectionString = "DBConnectionString";
			public const string FIBUType = "FIBUType";
			public const string CMMandator = "CMMandator";
			public const string CMPassword = "CMPassword";
			public const string Type = "Type";
		}
		#endregion

		#region ProviderMetadata
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// This class registers "esDefault" and "SQLITE". Any name missing from mapDelegates
			// makes the Dictionary indexer throw KeyNotFoundException. The delegate is then called
			// with the same name and returns the map its builder cached.
			MapToMeta mapMethod = mapDelegates[mapName];
			
			if(mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
		#region MAP esDefault
		
		/// <summary>
		/// Runs once, as the initializer of _esDefault; the int result exists only so it can
		/// initialize a static field. The lock and the null checks let either registration method
		/// run first and create the shared dictionary and instance.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock(typeof(VWUserMandatorMetadata))
			{
				if(VWUserMandatorMetadata.mapDelegates == null)
				{
					VWUserMandatorMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				

				if(VWUserMandatorMetadata.meta == null)
				{
					VWUserMandatorMetadata.meta = new VWUserMandatorMetadata();
				}

				// Binds the builder to the shared instance, so it fills that instance's
				// m_providerMetadataMaps.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				// Dictionary.Add throws ArgumentException when the key already exists, so this
				// registration may run only once.
				mapDelegates.Add("esDefault", mapMethod);
				// Calling the builder now builds and caches the map up front, so later lookups
				// only read it.
				mapMethod("esDefault");

			}
			return 0;
		}		
		
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// Builds the map on the first call and returns the cached one after that. The check
			// uses mapName, but storing and reading use the fixed key "esDefault"; these agree
			// when the builder is called through the delegate registered under that name.
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				// Pairs each column with the provider's type name and its CLR type, using int and
				// nvarchar in this map.
				meta.AddTypeMap("UserId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Mandator", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Password", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DBType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("DBConnectionString", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FIBUType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("CMMandator", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("CMPassword", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("int", "System.Int32"));			
				
				
				
				// The map reads from and writes to the same object, VWUserMandator.
				meta.Source = "VWUserMandator";
				meta.Destination = "VWUserMandator";
				
				// Stored procedure names for insert, update, delete, loading all rows and loading
				// by primary key.
				meta.spInsert = "proc_VWUserMandatorInsert";				
				meta.spUpdate = "proc_VWUserMandatorUpdate";		
				meta.spDelete = "proc_VWUserMandatorDelete";
				meta.spLoadAll = "proc_VWUserMandatorLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWUserMandatorLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
				
		#endregion

		#region MAP SQLITE
		
		/// <summary>
		/// Follows the same steps as RegisterDelegateesDefault, for the SQLITE map. It runs second
		/// because _SQLITE is declared after _esDefault.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock(typeof(VWUserMandatorMetadata))
			{
				if(VWUserMandatorMetadata.mapDelegates == null)
				{
					VWUserMandatorMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				

				if(VWUserMandatorMetadata.meta == null)
				{
					VWUserMandatorMetadata.meta = new VWUserMandatorMetadata();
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
			
				// Holds the same columns as esDefault, but the Int32 columns use the integer type
				// name here. Source, destination and procedure names match the default map.
				meta.AddTypeMap("UserId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Name", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Mandator", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Number", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Password", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address1", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address2", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address3", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Address4", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DBType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("DBConnectionString", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("FIBUType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("CMMandator", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("CMPassword", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Type", new esTypeMap("integer", "System.Int32"));			
				
				
				
				meta.Source = "VWUserMandator";
				meta.Destination = "VWUserMandator";
				
				meta.spInsert = "proc_VWUserMandatorInsert";				
				meta.spUpdate = "proc_VWUserMandatorUpdate";		
				meta.spDelete = "proc_VWUserMandatorDelete";
				meta.spLoadAll = "proc_VWUserMandatorLoadAll";
				meta.spLoadByPrimaryKey = "proc_VWUserMandatorLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
				
		#endregion

		/// <summary>
		/// Static field initializers run in declaration order before the type is first used; these
		/// two carry out the registration.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	#endregion	
		/// <summary>
		/// meta and mapDelegates have no initializers, so although they are declared later, they do
		/// not reset the values the registration set.
		/// </summary>
		static private VWUserMandatorMetadata meta;
		
		protected static Dictionary<string, MapToMeta> mapDelegates;
	}
}
