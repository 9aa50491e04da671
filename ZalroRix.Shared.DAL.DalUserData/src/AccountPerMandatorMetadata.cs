/*
 * Describes the AccountPerMandator table to EntitySpaces: its four columns with their types, order
 * and key, plus per-provider type maps, the table name and the stored procedure names. A single
 * AccountPerMandatorMetadata instance is created during static initialization. Each of the two
 * registration methods adds a delegate under its map name and calls it once, so that provider's
 * metadata is built and cached up front. GetProviderMetadata later looks up the delegate by name
 * and returns the cached map. The abstract query class binds its column items to the same
 * singleton through Meta.
 */
using System;

using System.Collections.Generic;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Each column property returns a new esQueryItem bound to this query, carrying the column name
	/// and its esSystemType, so reading a property twice yields two separate items.
	/// </summary>
	[Serializable]
	abstract public class esAccountPerMandatorQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get { return AccountPerMandatorMetadata.Meta(); }
		}
		
		public esQueryItem AccountPerMandatorId
		{
			get { return new esQueryItem(this, AccountPerMandatorMetadata.ColumnNames.AccountPerMandatorId, esSystemType.Guid); }
		}

		public esQueryItem MandatorId
		{
			get { return new esQueryItem(this, AccountPerMandatorMetadata.ColumnNames.MandatorId, esSystemType.Int32); }
		}

		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, AccountPerMandatorMetadata.ColumnNames.AccountId, esSystemType.Guid); }
		}

		public esQueryItem Active
		{
			get { return new esQueryItem(this, AccountPerMandatorMetadata.ColumnNames.Active, esSystemType.Boolean); }
		}

	}



	[Serializable]
	public class AccountPerMandatorMetadata : esMetadata, IMetadata
	{
		#region Protected Constructor
		/// <summary>
		/// Columns are added in ordinal order 0 to 3. ColumnNames and PropertyNames hold the same
		/// strings, so each column's name and property name coincide. Only AccountPerMandatorId is
		/// in the key, and only AccountId is marked nullable.
		/// </summary>
		protected AccountPerMandatorMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

            
			c = new esColumnMetadata(PropertyNames.AccountPerMandatorId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = ColumnNames.AccountPerMandatorId;
			c.IsInPrimaryKey = true;
			m_columns.Add(c);
				
            
			c = new esColumnMetadata(PropertyNames.MandatorId, 1, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = ColumnNames.MandatorId;
			c.NumericPrecision = 10;
			m_columns.Add(c);
				
            
			c = new esColumnMetadata(PropertyNames.AccountId, 2, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = ColumnNames.AccountId;
			c.IsNullable = true;
			m_columns.Add(c);
				
            
			c = new esColumnMetadata(PropertyNames.Active, 3, typeof(System.Boolean), esSystemType.Boolean);
			c.PropertyName = ColumnNames.Active;		
			m_columns.Add(c);
		}
		#endregion
		
		/// <summary>
		/// Returns the instance created by whichever registration method runs first; no other code
		/// here calls the protected constructor.
		/// </summary>
		static public AccountPerMandatorMetadata Meta()
		{
			return meta;
		}
		

        public Guid DataID
		{
			get { return base.m_dataID; } 
		}

		/// <summary>
		/// Always true, so EntitySpaces looks up metadata per provider map name through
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

		#region ColumnNames
		public class ColumnNames
		{ 
			 public const string AccountPerMandatorId = "AccountPerMandatorId";
			 public const string MandatorId = "MandatorId";
			 public const string AccountId = "AccountId";
			 public const string Active = "Active";
		}
		#endregion

		#region PropertyNames
		public class PropertyNames
		{ 
			 public const string AccountPerMandatorId = "AccountPerMandatorId";
			 public const string MandatorId = "MandatorId";
			 public const string AccountId = "AccountId";
			 public const string Active = "Active";
		}
		#endregion

		#region Provider Specific Metadata
		/// <summary>
		/// A name that was never registered throws KeyNotFoundException from the dictionary
		/// indexer; the registered names are esDefault and SQLITE.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];
	        return (mapMethod != null) ? mapMethod(mapName) : null;
		}

		/// <summary>
		/// Creates the delegate table and the singleton if they are still null, so it works
		/// whichever registration runs first. Dictionary.Add throws if esDefault is registered
		/// twice. It returns 0 so that it can serve as a static field initializer.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(AccountPerMandatorMetadata))
			{
				if (AccountPerMandatorMetadata.mapDelegates == null)
				{
					AccountPerMandatorMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

                if (AccountPerMandatorMetadata.meta == null)
                {
                    AccountPerMandatorMetadata.meta = new AccountPerMandatorMetadata();
                }
                
                
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}

		/// <summary>
		/// Builds the map once and stores it under esDefault; later calls return the cached
		/// instance. Inside this block, the local meta hides the static singleton field. Guid
		/// columns map to uniqueidentifier, MandatorId to int and Active to bit.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

                meta.AddTypeMap("AccountPerMandatorId", new esTypeMap("uniqueidentifier", "System.Guid"));
												meta.AddTypeMap("MandatorId", new esTypeMap("int", "System.Int32"));
												meta.AddTypeMap("AccountId", new esTypeMap("uniqueidentifier", "System.Guid"));
												meta.AddTypeMap("Active", new esTypeMap("bit", "System.Boolean"));
																
				meta.Source = "AccountPerMandator";
				meta.Destination = "AccountPerMandator";
				
				meta.spInsert = "proc_AccountPerMandatorInsert";				
				meta.spUpdate = "proc_AccountPerMandatorUpdate";		
				meta.spDelete = "proc_AccountPerMandatorDelete";
				meta.spLoadAll = "proc_AccountPerMandatorLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountPerMandatorLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		static private int RegisterDelegateSQLITE()
		{
			lock (typeof(AccountPerMandatorMetadata))
			{
				if (AccountPerMandatorMetadata.mapDelegates == null)
				{
					AccountPerMandatorMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}

                if (AccountPerMandatorMetadata.meta == null)
                {
                    AccountPerMandatorMetadata.meta = new AccountPerMandatorMetadata();
                }
                
                
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}
			return 0;
		}

		/// <summary>
		/// Same shape as esDefault, but for SQLITE: the two Guid columns map to nvarchar with
		/// System.String, MandatorId to integer and Active to boolean. The table and procedure
		/// names match the default map.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

                meta.AddTypeMap("AccountPerMandatorId", new esTypeMap("nvarchar", "System.String"));
												meta.AddTypeMap("MandatorId", new esTypeMap("integer", "System.Int32"));
												meta.AddTypeMap("AccountId", new esTypeMap("nvarchar", "System.String"));
												meta.AddTypeMap("Active", new esTypeMap("boolean", "System.Boolean"));
																
				meta.Source = "AccountPerMandator";
				meta.Destination = "AccountPerMandator";
				
				meta.spInsert = "proc_AccountPerMandatorInsert";				
				meta.spUpdate = "proc_AccountPerMandatorUpdate";		
				meta.spDelete = "proc_AccountPerMandatorDelete";
				meta.spLoadAll = "proc_AccountPerMandatorLoadAll";
				meta.spLoadByPrimaryKey = "proc_AccountPerMandatorLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion

		/// <summary>
		/// These fields have no initializers, so nothing resets what the registration methods below
		/// store in them.
		/// </summary>
		static private AccountPerMandatorMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;

        /// <summary>
        /// Static field initializers run in textual order, so esDefault registers before SQLITE;
        /// each field exists to run its registration method.
        /// </summary>
        static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
