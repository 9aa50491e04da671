/*
 * Column and provider metadata shared by the StandingOrderPayment entity, collection and query,
 * held in one static instance. The static field initializers at the end run the two registration
 * methods during type initialization. Each one creates the dictionary and the singleton if needed,
 * adds a named map delegate and calls it once, so the provider map is built up front.
 * GetProviderMetadata later looks maps up by name: "esDefault" types the key columns as
 * uniqueidentifier and "SQLITE" as nvarchar text.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;		

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class StandingOrderPaymentMetadata : esMetadata, IMetadata
	{
		/// <summary>
		/// Singleton returned by Meta(); it is assigned only inside the registration methods, under
		/// the type lock.
		/// </summary>
		private static StandingOrderPaymentMetadata meta;
		protected static Dictionary<string, MapToMeta> mapDelegates;

		#region Protected Constructor
		
		/// <summary>
		/// Both columns are flagged as primary key, so the key is the pair; ordinals 0 and 1 give
		/// their column order.
		/// </summary>
		protected StandingOrderPaymentMetadata()
		{
			this.m_columns = new esColumnMetadataCollection();			
			esColumnMetadata c;
			
		
			c = new esColumnMetadata(StandingOrderPaymentMetadata.ColumnNames.StandingOrderId, 0, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = StandingOrderPaymentMetadata.PropertyNames.StandingOrderId;			
			c.IsInPrimaryKey = true;
			this.m_columns.Add(c);
				
		
			c = new esColumnMetadata(StandingOrderPaymentMetadata.ColumnNames.PaymentId, 1, typeof(System.Guid), esSystemType.Guid);
			c.PropertyName = StandingOrderPaymentMetadata.PropertyNames.PaymentId;			
			c.IsInPrimaryKey = true;
			this.m_columns.Add(c);	
		}
        #endregion

		/// <summary>
		/// Reading the static field here ensures the static initializers, and with them both
		/// registrations, have already run.
		/// </summary>
		static public StandingOrderPaymentMetadata Meta()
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
			 public const string StandingOrderId = "StandingOrderId";
			 public const string PaymentId = "PaymentId";
		}
		#endregion

		#region PropertyNames
		public class PropertyNames
		{ 
			 public const string StandingOrderId = "StandingOrderId";
			 public const string PaymentId = "PaymentId";
		}
		#endregion
		
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The indexer throws KeyNotFoundException for any name other than the two registered
			// ones; the null branch only covers a stored null delegate.
			MapToMeta mapDelegate = mapDelegates[mapName];

			if (mapDelegate != null)
				return mapDelegate(mapName);
			else
				return null;
		}

		#region MAP esDefault
		
 		private static int  RegisterDelegateesDefault()
 		{
 			// Locking on the type keeps the two registrations from racing on the shared dictionary
 			// and singleton. Dictionary.Add would throw if the same name were registered twice.
 			lock (typeof(StandingOrderPaymentMetadata))
			{
                if(StandingOrderPaymentMetadata.mapDelegates == null)
                {
                    StandingOrderPaymentMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (StandingOrderPaymentMetadata.meta == null)
                {
                    StandingOrderPaymentMetadata.meta = new StandingOrderPaymentMetadata();
                }
		
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }
			return 0;
		}			

		private esProviderSpecificMetadata esDefault(string mapName)
		{
			// The map is built once and cached in m_providerMetadataMaps. The local meta below is
			// the provider map, not the static singleton. It is stored and returned under the
			// fixed key "esDefault", which matches the name passed at registration.
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			

				
				meta.AddTypeMap("StandingOrderId", new esTypeMap("uniqueidentifier", "System.Guid"));
				meta.AddTypeMap("PaymentId", new esTypeMap("uniqueidentifier", "System.Guid"));			
				
				
				meta.Source = "StandingOrderPayment";
				meta.Destination = "StandingOrderPayment";
				
				meta.spInsert = "proc_StandingOrderPaymentInsert";				
				meta.spUpdate = "proc_StandingOrderPaymentUpdate";		
				meta.spDelete = "proc_StandingOrderPaymentDelete";
				meta.spLoadAll = "proc_StandingOrderPaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_StandingOrderPaymentLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = meta;
			}

			return this.m_providerMetadataMaps["esDefault"];
		}

		#endregion
		
		#region MAP SQLITE
		
 		private static int  RegisterDelegateSQLITE()
 		{
 			lock (typeof(StandingOrderPaymentMetadata))
			{
                if(StandingOrderPaymentMetadata.mapDelegates == null)
                {
                    StandingOrderPaymentMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (StandingOrderPaymentMetadata.meta == null)
                {
                    StandingOrderPaymentMetadata.meta = new StandingOrderPaymentMetadata();
                }
		
                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                mapDelegates.Add("SQLITE", mapMethod);
                mapMethod("SQLITE");
            }
			return 0;
		}
			
		private esProviderSpecificMetadata SQLITE(string mapName)
		{
			// Same as esDefault except that both Guid key columns are typed nvarchar and
			// System.String, so on this provider the keys are handled as text.
			if (!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata meta = new esProviderSpecificMetadata();
			
				meta.AddTypeMap("StandingOrderId", new esTypeMap("nvarchar", "System.String"));
				meta.AddTypeMap("PaymentId", new esTypeMap("nvarchar", "System.String"));			
				
				
				meta.Source = "StandingOrderPayment";
				meta.Destination = "StandingOrderPayment";
				
				meta.spInsert = "proc_StandingOrderPaymentInsert";				
				meta.spUpdate = "proc_StandingOrderPaymentUpdate";		
				meta.spDelete = "proc_StandingOrderPaymentDelete";
				meta.spLoadAll = "proc_StandingOrderPaymentLoadAll";
				meta.spLoadByPrimaryKey = "proc_StandingOrderPaymentLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = meta;
			}

			return this.m_providerMetadataMaps["SQLITE"];
		}

		#endregion
		
		/// <summary>
		/// These initializers run in textual order during type initialization, so "esDefault" is
		/// registered before "SQLITE"; the int values only serve to make the methods run.
		/// </summary>
		static private int _esDefault = RegisterDelegateesDefault();
		static private int _SQLITE = RegisterDelegateSQLITE();
	}
}
