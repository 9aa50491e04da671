/*
 * Describes the AccountTransactionDetail table to EntitySpaces. It lists eight columns with their
 * ordinals, CLR types, sizes and key flag. It also builds two provider maps that give each column
 * a database type, along with the table name and stored procedure names. One instance is built
 * during type initialization: the two static field initializers at the bottom run in order, and
 * each registers a map-building delegate in the shared dictionary and calls it at once, so the map
 * is cached before use. Meta() hands out that instance, and GetProviderMetadata finds maps by name
 * through the delegates.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class AccountTransactionDetailMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Shared instance, assigned only inside the lock in the register methods.
		/// </summary>
		static private AccountTransactionDetailMetadata meta;
		/// <summary>
		/// Maps a map name to its builder delegate. Dictionary.Add throws on a duplicate key, so
		/// each name can be registered only once.
		/// </summary>
		static protected Dictionary<string, MapToMeta> mapDelegates;

		#region Protected Constructor
		/// <summary>
		/// Protected, so instances come from the register methods here or from subclasses. It fills
		/// the inherited m_columns, and the ordinal given to each column (0 through 7) matches its
		/// position in the list.
		/// </summary>
		protected AccountTransactionDetailMetadata()
		{

			m_columns = new esColumnMetadataCollection();

			esColumnMetadata c;

			c = new esColumnMetadata("AccountTransactionDetailId", 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "AccountTransactionDetailId";
			c.IsInPrimaryKey = true;
			m_columns.Add(c);
			c = new esColumnMetadata("AccountTransactionId", 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = "AccountTransactionId";			
			m_columns.Add(c);
			c = new esColumnMetadata("Currency", 2, typeof(System.String), esSystemType.String);
			c.PropertyName = "Currency";
			// Three characters at most. Like the columns that follow, it is marked nullable, while
			// the two Guid columns and TransactionDetailData leave IsNullable unset.
			c.CharacterMaxLength = 3;
			c.IsNullable = true;
			m_columns.Add(c);
			c = new esColumnMetadata("Amount", 3, typeof(System.Decimal), esSystemType.Decimal);
			c.PropertyName = "Amount";
			// Precision 18 with scale 2 leaves 16 digits before the point, so the largest value is
			// 9999999999999999.99.
			c.NumericPrecision = 18;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);
			c = new esColumnMetadata("Description", 4, typeof(System.String), esSystemType.String);
			c.PropertyName = "Description";
			c.CharacterMaxLength = 150;
			c.IsNullable = true;
			m_columns.Add(c);
			c = new esColumnMetadata("DetailType", 5, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "DetailType";
			c.NumericPrecision = 10;
			c.IsNullable = true;			
			m_columns.Add(c);
			c = new esColumnMetadata("Seq", 6, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = "Seq";
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);
			c = new esColumnMetadata("TransactionDetailData", 7, typeof(System.Byte[]), esSystemType.ByteArray);
			c.PropertyName = "TransactionDetailData";
			// 2147483647 is int.MaxValue, used as the length limit of the binary column.
			c.CharacterMaxLength = 2147483647;
			m_columns.Add(c);

		}
		#endregion
	
		/// <summary>
		/// Reading the static field triggers the field initializers first, so callers get the
		/// instance they created.
		/// </summary>
		static public AccountTransactionDetailMetadata Meta()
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

		#region ColumnNames
		public class ColumnNames
		{ 
			public const string AccountTransactionDetailId = "AccountTransactionDetailId";
			public const string AccountTransactionId = "AccountTransactionId";
			public const string Currency = "Currency";
			public const string Amount = "Amount";
			public const string Description = "Description";
			public const string DetailType = "DetailType";
			public const string Seq = "Seq";
			public const string TransactionDetailData = "TransactionDetailData";
		}
		#endregion	

		#region PropertyNames
		public class PropertyNames
		{ 
			public const string AccountTransactionDetailId = "AccountTransactionDetailId";
			public const string AccountTransactionId = "AccountTransactionId";
			public const string Currency = "Currency";
			public const string Amount = "Amount";
			public const string Description = "Description";
			public const string DetailType = "DetailType";
			public const string Seq = "Seq";
			public const string TransactionDetailData = "TransactionDetailData";
		}
		#endregion

		/// <summary>
		/// Runs the builder registered under mapName and returns the cached map it yields. The
		/// dictionary indexer throws KeyNotFoundException for a name that was never registered.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}

		#region MAP esDefault
		
		/// <summary>
		/// Runs once, from the _esDefault initializer. The lock and the null checks let it share
		/// setup with RegisterDelegateSQLITE: whichever runs first creates the dictionary and the
		/// instance, and the other reuses them.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(AccountTransactionDetailMetadata))
			{
                if(AccountTransactionDetailMetadata.mapDelegates == null)
				{
					AccountTransactionDetailMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (AccountTransactionDetailMetadata.meta == null)
				{
					AccountTransactionDetailMetadata.meta = new AccountTransactionDetailMetadata();
				}

				// The delegate is bound to the shared instance, so the map it builds lands in that
				// instance's m_providerMetadataMaps. Invoking it right away caches the map during
				// type initialization.
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			// The value only gives the static field initializer something to assign.
			return 0;
		}	

		/// <summary>
		/// Builds the map on the first call and caches it under "esDefault"; later calls return the
		/// cached object. It is reached with mapName "esDefault", so the ContainsKey check and the
		/// stored key agree.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				// Each entry pairs a column with its database type name and CLR type. Here the
				// Guid keys use uniqueidentifier and the binary column uses image.
				meta.AddTypeMap("AccountTransactionDetailId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("decimal", "System.Decimal"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DetailType", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("Seq", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("TransactionDetailData", new esTypeMap("image", "System.Byte[]"));			
				meta.Source = "AccountTransactionDetail";
				meta.Destination = "AccountTransactionDetail";
				
				meta.spInsert = "proc_AccountTransactionDetailInsert";				
				meta.spUpdate = "proc_AccountTransactionDetailUpdate";		
				meta.spDelete = "proc_AccountTransactionDetailDelete";
				meta.spLoadAll = "proc_AccountTransactionDetailLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountTransactionDetailLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}
		
		#endregion
		
		#region MAP SQLITE
		
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(AccountTransactionDetailMetadata))
			{
                if(AccountTransactionDetailMetadata.mapDelegates == null)
				{
					AccountTransactionDetailMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (AccountTransactionDetailMetadata.meta == null)
				{
					AccountTransactionDetailMetadata.meta = new AccountTransactionDetailMetadata();
				}

				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}	
		
		/// <summary>
		/// Differs from the default map only in type names. The Guid columns become nvarchar mapped
		/// to System.String, the decimal becomes numeric, the integers become integer and the
		/// binary column becomes blob. Table and procedure names are the same.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

				meta.AddTypeMap("AccountTransactionDetailId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("AccountTransactionId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Currency", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("Amount", new esTypeMap("numeric", "System.Decimal"));
				meta.AddTypeMap("Description", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("DetailType", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("Seq", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("TransactionDetailData", new esTypeMap("blob", "System.Byte[]"));			
				meta.Source = "AccountTransactionDetail";
				meta.Destination = "AccountTransactionDetail";
				
				meta.spInsert = "proc_AccountTransactionDetailInsert";				
				meta.spUpdate = "proc_AccountTransactionDetailUpdate";		
				meta.spDelete = "proc_AccountTransactionDetailDelete";
				meta.spLoadAll = "proc_AccountTransactionDetailLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountTransactionDetailLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		
		#endregion
		
		/// <summary>
		/// Static initializers run in textual order, so the default map is registered before the
		/// SQLITE map.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
