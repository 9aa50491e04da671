/*
 * Describes the ClientRegistration table to EntitySpaces. It defines four columns with their
 * ordinals, types and lengths. It also defines, for each provider, a map of database type names,
 * the table name and stored-procedure names. A single shared instance is built when the class is
 * first touched: the static initializers at the bottom run RegisterDelegateesDefault and then
 * RegisterDelegateSQLITE, and each stores a delegate under its provider name and builds that
 * provider's map at once. GetProviderMetadata later finds the delegate by name, and the collection
 * and query classes reach the instance through Meta().
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Collections.Generic;

using EntitySpaces;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalWelletro
{
	[Serializable]
	public class ClientRegistrationMetadata : esMetadata, IMetadata
	{
		#region ColumnNames
		public class ColumnNames
		{
			 public const string Id = "Id";
			 public const string MachineName = "MachineName";
			 public const string LastAccess = "LastAccess";
			 public const string LastUser = "LastUser";
		}
		#endregion
		
		#region PropertyNames
		public class PropertyNames
		{
			 public const string Id = "Id";
			 public const string MachineName = "MachineName";
			 public const string LastAccess = "LastAccess";
			 public const string LastUser = "LastUser";
		}
		#endregion		

		/// <summary>
		/// Protected, so the only instance is the one the register methods create. Ordinals 0 to 3
		/// follow the order the columns are added. Id is the auto-increment primary key with
		/// precision 10. MachineName is capped at 200 characters and LastUser at 100. LastAccess
		/// has no length and no description.
		/// </summary>
		protected ClientRegistrationMetadata()
		{
			m_columns = new esColumnMetadataCollection();
			esColumnMetadata c;

			c = new esColumnMetadata(ClientRegistrationMetadata.ColumnNames.Id, 0, typeof(System.Int32), esSystemType.Int32);
			c.PropertyName = ClientRegistrationMetadata.PropertyNames.Id;
			c.IsInPrimaryKey = true;
			c.IsAutoIncrement = true;
			c.NumericPrecision = 10;
			c.Description = "Identifie";
			m_columns.Add(c);

			c = new esColumnMetadata(ClientRegistrationMetadata.ColumnNames.MachineName, 1, typeof(System.String), esSystemType.String);
			c.PropertyName = ClientRegistrationMetadata.PropertyNames.MachineName;
			c.CharacterMaxLength = 200;
			c.Description = "Rechnername";
			m_columns.Add(c);

			c = new esColumnMetadata(ClientRegistrationMetadata.ColumnNames.LastAccess, 2, typeof(System.DateTime), esSystemType.DateTime);
			c.PropertyName = ClientRegistrationMetadata.PropertyNames.LastAccess;
			m_columns.Add(c);

			c = new esColumnMetadata(ClientRegistrationMetadata.ColumnNames.LastUser, 3, typeof(System.String), esSystemType.String);
			c.PropertyName = ClientRegistrationMetadata.PropertyNames.LastUser;
			c.CharacterMaxLength = 100;
			c.Description = "Windowsuser, welcher als letzter den Zugriff gemacht macht.";
			m_columns.Add(c);
		}

		/// <summary>
		/// Returns the shared instance, which is already set because the static initializers run
		/// before any static member is used.
		/// </summary>
		static public ClientRegistrationMetadata Meta()
		{
			return meta;
		}	

		public Guid DataID
		{
			get { return base.m_dataID; }
		}

		/// <summary>
		/// Always true; the class carries maps for two providers, esDefault and SQLITE.
		/// </summary>
		public bool MultiProviderMode
		{
			get { return true; }
		}

		public esColumnMetadataCollection Columns
		{
			get	{ return base.m_columns; }
		}

		#region ProviderMetadataMaps

		/// <summary>
		/// Looks up the delegate registered for mapName and calls it, which returns the cached map
		/// for that provider.
		/// </summary>
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			MapToMeta mapMethod = mapDelegates[mapName];

			if (mapMethod != null)
				return mapMethod(mapName);
            else
                return null;
		}

		#region esDefault

		/// <summary>
		/// Runs once, from the _esDefault initializer. The lock and null checks let whichever
		/// register method runs first create the dictionary and the shared instance, and the other
		/// method reuses them. Calling the delegate right away builds and caches the map before any
		/// lookup needs it.
		/// </summary>
		static private int RegisterDelegateesDefault()
		{
			// This is only executed once per the life of the application
			lock (typeof(ClientRegistrationMetadata))
			{
				if(ClientRegistrationMetadata.mapDelegates == null)
				{
					ClientRegistrationMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (ClientRegistrationMetadata.meta == null)
				{
					ClientRegistrationMetadata.meta = new ClientRegistrationMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}

			return 0;
		}
		
		/// <summary>
		/// Builds the default map on the first call and caches it in m_providerMetadataMaps; later
		/// calls return the same object. Each column is paired with a database type name (int,
		/// nvarchar or datetime) and a CLR type, and stored procedures are named for insert,
		/// update, delete, load-all and load-by-key.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				meta.AddTypeMap("Id", new esTypeMap("int", "System.Int32"));
				meta.AddTypeMap("MachineName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LastAccess", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("LastUser", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "ClientRegistration";
				meta.Destination = "ClientRegistration";
				
				meta.spInsert = "proc_ClientRegistrationInsert";				
				meta.spUpdate = "proc_ClientRegistrationUpdate";		
				meta.spDelete = "proc_ClientRegistrationDelete";
				meta.spLoadAll = "proc_ClientRegistrationLoadAll";
				meta.spLoadByPrimaryKey = "proc_ClientRegistrationLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		#region SQLITE

		/// <summary>
		/// Same steps as RegisterDelegateesDefault, for the SQLITE key; it runs second, so the
		/// dictionary and the instance already exist.
		/// </summary>
		static private int RegisterDelegateSQLITE()
		{
			// This is only executed once per the life of the application
			lock (typeof(ClientRegistrationMetadata))
			{
				if(ClientRegistrationMetadata.mapDelegates == null)
				{
					ClientRegistrationMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				
				if (ClientRegistrationMetadata.meta == null)
				{
					ClientRegistrationMetadata.meta = new ClientRegistrationMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				mapDelegates.Add("SQLITE", mapMethod);
				mapMethod("SQLITE");
			}

			return 0;
		}
		
		/// <summary>
		/// Same map as esDefault, except that Id uses the integer type name; it is cached under
		/// SQLITE.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


				meta.AddTypeMap("Id", new esTypeMap("integer", "System.Int32"));
				meta.AddTypeMap("MachineName", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("LastAccess", new esTypeMap("datetime", "System.DateTime"));
				meta.AddTypeMap("LastUser", new esTypeMap("nvarchar", "System.String"));			
				
				
				
				meta.Source = "ClientRegistration";
				meta.Destination = "ClientRegistration";
				
				meta.spInsert = "proc_ClientRegistrationInsert";				
				meta.spUpdate = "proc_ClientRegistrationUpdate";		
				meta.spDelete = "proc_ClientRegistrationDelete";
				meta.spLoadAll = "proc_ClientRegistrationLoadAll";
				meta.spLoadByPrimaryKey = "proc_ClientRegistrationLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion

		#endregion

		/// <summary>
		/// Neither field has an initializer, so both start null and are filled by whichever
		/// register method runs first.
		/// </summary>
		static private ClientRegistrationMetadata meta;
		static protected Dictionary<string, MapToMeta> mapDelegates;
		
		/// <summary>
		/// Static initializers run in textual order, so the default map is registered before the
		/// SQLITE one; the int results exist only to trigger the calls.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
