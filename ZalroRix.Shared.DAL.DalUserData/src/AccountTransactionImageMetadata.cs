/*
 * Describes the AccountTransactionImage table to EntitySpaces. It lists five columns with their
 * CLR types, key flag and length limits, and holds one provider map per backend that names the
 * database types, the table and the stored procedures. During type initialization the two static
 * registration initializers run in declaration order. The first one creates the shared delegate
 * dictionary and the single metadata instance. Each initializer then adds its delegate and calls
 * it once, so that provider's map is built and cached on the instance. GetProviderMetadata later
 * looks a map name up in the dictionary and runs the delegate, which returns the cached map.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Data.SQLite;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class AccountTransactionImageMetadata : esMetadata, IMetadata
	{
		#region Meta Construction

		/// <summary>
		/// The one instance every caller shares; it stays null until the first registration
		/// initializer below creates it.
		/// </summary>
		private static    AccountTransactionImageMetadata meta;
		/// <summary>
		/// Maps a provider map name to its builder delegate, with the keys "esDefault" and
		/// "SQLITE". Dictionary.Add throws on a repeated key, so each registration may run only
		/// once.
		/// </summary>
		protected static  Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// Field initializers run in textual order during type initialization, so this one runs
		/// first and creates mapDelegates and meta, and the SQLITE line then finds both non-null.
		/// The int result only gives the call somewhere to run.
		/// </summary>
		static int _esDefault = RegisterDelegateesDefault();
		static int _SQLITE = RegisterDelegateSQLITE();
		/// <summary>
		/// Protected, so in this code only the registration methods construct it. Ordinals 0 to 4
		/// follow the order in which the columns are added.
		/// </summary>
		protected AccountTransactionImageMetadata()
		{
			m_columns      = new esColumnMetadataCollection();
			esColumnMetadata c;


			c             = new esColumnMetadata("AccountTransactionImageId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "AccountTransactionImageId";
			c.IsInPrimaryKey = true;
			m_columns.Add(c);

			c           = new esColumnMetadata("AccountTransactionId", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "AccountTransactionId";
			m_columns.Add(c);

			c             = new esColumnMetadata("Filename", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "Filename";
			c.CharacterMaxLength = 250;
			m_columns.Add(c);

			c             = new esColumnMetadata("Filetype", 3, typeof(System.String), esSystemType.String);
			c.PropertyName = "Filetype";
			c.CharacterMaxLength = 8;
			m_columns.Add(c);

			c             = new esColumnMetadata("SlipImage", 4, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = "SlipImage";
			// The largest Int32 value, so the slip bytes are bounded only by that length.
			c.CharacterMaxLength = 2147483647;
			c.IsNullable = true;
			m_columns.Add(c);
		}
		
		public static AccountTransactionImageMetadata Meta()
		{
			return meta;
		}

		static int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(AccountTransactionImageMetadata))
			{
				if (AccountTransactionImageMetadata.mapDelegates == null)
				{
					AccountTransactionImageMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
			
				if (AccountTransactionImageMetadata.meta == null)
				{
					AccountTransactionImageMetadata.meta = new AccountTransactionImageMetadata();
				}
			
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}

			return 0;
		}
		
		/// <summary>
		/// Builds the default map with uniqueidentifier for both Guid keys and image for the slip
		/// bytes. The first call stores the map under "esDefault" and later calls return the same
		/// object. The delegate is registered and invoked under the name "esDefault", which is the
		/// key it stores to.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				meta.AddTypeMap("AccountTransactionImageId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Filename", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Filetype", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SlipImage", new esTypeMap("image", "System.Byte[]"));

				
				
				meta.Source = "AccountTransactionImage";
				meta.Destination = "AccountTransactionImage";
				
				meta.spInsert = "proc_AccountTransactionImageInsert";				
				meta.spUpdate = "proc_AccountTransactionImageUpdate";		
				meta.spDelete = "proc_AccountTransactionImageDelete";
				meta.spLoadAll = "proc_AccountTransactionImageLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountTransactionImageLoadByPrimaryKey";
				

				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		static int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(AccountTransactionImageMetadata))
			{
				if (AccountTransactionImageMetadata.mapDelegates == null)
				{
					AccountTransactionImageMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
			
				if (AccountTransactionImageMetadata.meta == null)
				{
					AccountTransactionImageMetadata.meta = new AccountTransactionImageMetadata();
				}
			
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}

			return 0;
		}
		
		/// <summary>
		/// The SQLite map types both Guid columns as nvarchar/System.String and SlipImage as blob,
		/// while the column metadata above still declares the keys as Guid.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
				meta.AddTypeMap("AccountTransactionImageId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Filename", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Filetype", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("SlipImage", new esTypeMap("blob", "System.Byte[]"));

				
				
				meta.Source = "AccountTransactionImage";
				meta.Destination = "AccountTransactionImage";
				
				meta.spInsert = "proc_AccountTransactionImageInsert";				
				meta.spUpdate = "proc_AccountTransactionImageUpdate";		
				meta.spDelete = "proc_AccountTransactionImageDelete";
				meta.spLoadAll = "proc_AccountTransactionImageLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountTransactionImageLoadByPrimaryKey";
				

				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		#region Properties	
			
		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		public bool MultiProviderMode
		{
			get { return true; }
		}
		
		public esColumnMetadataCollection  Columns
		{
			get	{ return base.m_columns; }
		}
		
		#endregion		

		#region MAP esDefault	
			
		/// <summary>
		/// The Dictionary indexer throws KeyNotFoundException for any name other than "esDefault"
		/// or "SQLITE". The null branch is reached only if a null delegate had been stored.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
			{
				return mapDelegate(mapName);
			}
			else
			{
				return null;
			}
		}
		


		#endregion

		#region ColumnNames
		/// <summary>
		/// Database column names; the constructor sets each PropertyName to the same string, so
		/// these match PropertyNames.
		/// </summary>
		public class ColumnNames
		{ 
			 public const string AccountTransactionImageId = "AccountTransactionImageId";
			 public const string AccountTransactionId = "AccountTransactionId";
			 public const string Filename = "Filename";
			 public const string Filetype = "Filetype";
			 public const string SlipImage = "SlipImage";
		}
		#endregion	
		
		#region PropertyNames
		public class PropertyNames
		{ 
			 public const string AccountTransactionImageId = "AccountTransactionImageId";
			 public const string AccountTransactionId = "AccountTransactionId";
			 public const string Filename = "Filename";
			 public const string Filetype = "Filetype";
			 public const string SlipImage = "SlipImage";
		}
		#endregion		
	}
}
