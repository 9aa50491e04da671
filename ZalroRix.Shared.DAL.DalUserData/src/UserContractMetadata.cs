/*
 * Describes the UserContract table to EntitySpaces. It has two Int32 columns that together form
 * the primary key, and each provider map adds its own type names, table name and stored procedure
 * names. During static initialization, each registration method creates the shared singleton and
 * delegate dictionary if they are missing, adds its delegate and calls it once. That call caches
 * the provider metadata before any use. GetProviderMetadata later looks up that delegate by map
 * name and returns the cached entry.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class UserContractMetadata : esMetadata, IMetadata
	{
		#region Meta Column Property Names 

		/// <summary>
		/// Entity property names. Here they match the column names in ColumnNames character for
		/// character.
		/// </summary>
		public class PropertyNames 
		{
            public const string UserId = "UserId";
            public const string ContractId = "ContractId";
		}
		#endregion

		#region Meta Data Property Names 

		public class ColumnNames 
		{
            public const string UserId = "UserId";
            public const string ContractId = "ContractId";
		}
		#endregion		
	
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

		#region Singleton
		/// <summary>
		/// Singleton instance. Whichever registration runs first during static initialization
		/// creates it; in this class that is the esDefault one, because _esDefault is declared
		/// above _SQLITE.
		/// </summary>
		static UserContractMetadata meta;

		/// <summary>
		/// Maps a provider map name ("esDefault" or "SQLITE") to the delegate that builds and
		/// caches that provider's metadata.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;

		public static UserContractMetadata Meta()
		{
			return meta;
		}

		/// <summary>
		/// Protected, so instances come only from the registration methods. The ordinals 0 and 1
		/// fix the column order.
		/// </summary>
		protected UserContractMetadata()
		{
		    #region Column Collection
		
	        m_columns = new esColumnMetadataCollection();
            esColumnMetadata c;

		    c = new esColumnMetadata(ColumnNames.UserId, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.UserId;
			c.IsInPrimaryKey = true;
			// A precision of 10 covers the ten digits of Int32.MaxValue, 2147483647.
			c.NumericPrecision = 10;
			m_columns.Add(c);

		    c = new esColumnMetadata(ColumnNames.ContractId, 1, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = PropertyNames.ContractId;
			// Both columns are in the key, so a row is identified by the pair, for example UserId
			// 5 with ContractId 7, and neither value alone is unique.
			c.IsInPrimaryKey = true;
			c.NumericPrecision = 10;
			m_columns.Add(c);

		    #endregion	
		}
		#endregion

		/// <summary>
		/// The dictionary indexer throws KeyNotFoundException for a map name that was never
		/// registered, so the else branch is reached only when a null delegate is stored.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
			else
				return null;
		}
		
        /// <summary>
        /// The returned 0 is not used. The initializer exists so that registration runs when the
        /// type is initialized.
        /// </summary>
        static int _esDefault = RegisterDelegateesDefault();
		static int RegisterDelegateesDefault()
		{
			lock (typeof(UserContractMetadata))
			{
                if (mapDelegates == null)
                    mapDelegates = new Dictionary<string, MapToMeta>();

                if (meta == null)
                    meta = new UserContractMetadata();

                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                // Dictionary.Add throws on a repeated key, so each map name can be registered only
                // once per type.
                mapDelegates.Add("esDefault", mapMethod);
                // Invoking the delegate here builds the provider metadata and stores it in the
                // base class cache up front.
                mapMethod("esDefault");
			}

            return 0;
		}
		
        static int _SQLITE = RegisterDelegateSQLITE();
        
        static int RegisterDelegateSQLITE()
		{
			lock (typeof(UserContractMetadata))
			{
                if (mapDelegates == null)
                    mapDelegates = new Dictionary<string, MapToMeta>();

                if (meta == null)
                    meta = new UserContractMetadata();

                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                mapDelegates.Add("SQLITE", mapMethod);
                mapMethod("SQLITE");
            }
            return 0;
		}

        private esProviderSpecificMetadata esDefault(string mapName)
        {
            // The delegate is registered under "esDefault" and invoked with that name, so the
            // checked key and the fixed key used for storing and reading are the same.
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();

           
			
			            meta.AddTypeMap(ColumnNames.UserId, new esTypeMap("int", typeof(System.Int32).ToString()));				
			            meta.AddTypeMap(ColumnNames.ContractId, new esTypeMap("int", typeof(System.Int32).ToString()));	
			

                meta.Source = "UserContract";
                meta.Destination = "UserContract";
                meta.spInsert = "proc_UserContractInsert";
                meta.spUpdate = "proc_UserContractUpdate";
                meta.spDelete = "proc_UserContractDelete";
                meta.spLoadAll = "proc_UserContractLoadAll";
                meta.spLoadByPrimaryKey = "proc_UserContractLoadByPrimaryKey";
                m_providerMetadataMaps["esDefault"] = meta;
            }

            return m_providerMetadataMaps["esDefault"];
        }
        private esProviderSpecificMetadata SQLITE(string mapName)
        {
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
            
			
			            // The SQLite map differs from esDefault only in naming the column type
			            // "integer" instead of "int".
			            meta.AddTypeMap(ColumnNames.UserId, new esTypeMap("integer", typeof(System.Int32).ToString()));				
			            meta.AddTypeMap(ColumnNames.ContractId, new esTypeMap("integer", typeof(System.Int32).ToString()));				

                meta.Source = "UserContract";
                meta.Destination = "UserContract";
                meta.spInsert = "proc_UserContractInsert";
                meta.spUpdate = "proc_UserContractUpdate";
                meta.spDelete = "proc_UserContractDelete";
                meta.spLoadAll = "proc_UserContractLoadAll";
                meta.spLoadByPrimaryKey = "proc_UserContractLoadByPrimaryKey";
                m_providerMetadataMaps["SQLITE"] = meta;
            }

            return m_providerMetadataMaps["SQLITE"];
        }

	}
}
