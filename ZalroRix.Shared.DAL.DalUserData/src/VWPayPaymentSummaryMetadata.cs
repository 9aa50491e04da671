/*
 * Describes a five-column view to the EntitySpaces layer: column order, .NET types, lengths and
 * nullability, plus, for each provider name, the database type names, the source and target name,
 * and the stored-procedure names. Type initialization runs the two registration methods in field
 * order, so one shared instance and one name-to-delegate dictionary exist before any caller
 * reaches Meta or GetProviderMetadata. Each registration also invokes its delegate once, so the
 * "SQLITE" and "esDefault" maps are built and cached at load time. Later lookups call the delegate
 * registered under the requested name and get back the cached map.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
#pragma warning disable 1591

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public class VWPayPaymentSummaryMetadata : esMetadata, IMetadata
	{
		#region Constructor
	
		/// <summary>
		/// Shared instance, created by whichever registration method runs first and handed out by
		/// Meta.
		/// </summary>
		private static VWPayPaymentSummaryMetadata meta;
		
		/// <summary>
		/// Provider name to map-building delegate. It has no initializer of its own, so nothing
		/// later in type initialization resets it after the registration methods have filled it.
		/// </summary>
		protected static Dictionary<string, MapToMeta> mapDelegates;

		/// <summary>
		/// The returned 0 only gives the initializer a value; the call is what matters. Declared
		/// before _esDefault, so the SQLITE entry is registered first.
		/// </summary>
		private static int _SQLITE = RegisterDelegateSQLITE();
		
		#region SQLITE
		private static int RegisterDelegateSQLITE()
		{
			lock (typeof(VWPayPaymentSummaryMetadata))
			{
				// These null checks let either registration method run first: the first one
				// creates the dictionary and instance, and the second reuses them.
				if(mapDelegates == null)
				{
					mapDelegates = new Dictionary<string, MapToMeta>();
				}
				if(meta == null)
				{
					meta = new VWPayPaymentSummaryMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
				// Dictionary.Add throws on a repeated key, so each name can be registered only
				// once; type initialization runs this once per name.
				mapDelegates.Add("SQLITE", mapMethod);
				// Invoking the delegate here builds and caches the SQLITE map, so later calls
				// return the stored object.
				mapMethod("SQLITE");
			}
			return 0;
		}
		
		/// <summary>
		/// Builds the SQLITE map on the first call and returns the cached one afterwards. The check
		/// uses mapName, but the store and return use the literal "SQLITE"; these agree because
		/// this delegate is only registered and invoked under that key.
		/// </summary>
		private esProviderSpecificMetadata SQLITE(string mapName) 
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata mapMeta = new esProviderSpecificMetadata();
				mapMeta.AddTypeMap("PayTechBankName", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("PayValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("PayBankDescription", new esTypeMap("nvarchar", "System.String"));
				// This map uses the SQLite type names "integer" and "numeric", while the esDefault
				// map uses "int" and "decimal" for the same two columns; the .NET types are the
				// same in both.
				mapMeta.AddTypeMap("Anzahl", new esTypeMap("integer", "System.Int32"));
				mapMeta.AddTypeMap("Total", new esTypeMap("numeric", "System.Decimal"));			
				mapMeta.Source = "VWPayPaymentSummary";
				mapMeta.Destination = "VWPayPaymentSummary";
				
				mapMeta.spInsert = "proc_VWPayPaymentSummaryInsert";				
				mapMeta.spUpdate = "proc_VWPayPaymentSummaryUpdate";		
				mapMeta.spDelete = "proc_VWPayPaymentSummaryDelete";
				mapMeta.spLoadAll = "proc_VWPayPaymentSummaryLoadAll";
				mapMeta.spLoadByPrimaryKey = "proc_VWPayPaymentSummaryLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["SQLITE"] = mapMeta;
			}
			
			return this.m_providerMetadataMaps["SQLITE"];
		}
		#endregion

		
		#region esDefault
        private static int _esDefault = RegisterDelegateesDefault();
		static private int RegisterDelegateesDefault()
		{
			lock (typeof(VWPayPaymentSummaryMetadata))
			{
				if(VWPayPaymentSummaryMetadata.mapDelegates == null)
				{
					VWPayPaymentSummaryMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
				}
				if(VWPayPaymentSummaryMetadata.meta == null)
				{
					VWPayPaymentSummaryMetadata.meta = new VWPayPaymentSummaryMetadata();
				}
				
				MapToMeta mapMethod = new MapToMeta(meta.esDefault);
				mapDelegates.Add("esDefault", mapMethod);
				mapMethod("esDefault");
			}
			return 0;
		}
		
		/// <summary>
		/// Has the same shape as SQLITE but is cached under "esDefault" and uses the default
		/// provider's type names.
		/// </summary>
		private esProviderSpecificMetadata esDefault(string mapName) 
		{
			if(!m_providerMetadataMaps.ContainsKey(mapName))
			{
				esProviderSpecificMetadata mapMeta = new esProviderSpecificMetadata();
				mapMeta.AddTypeMap("PayTechBankName", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("PayValnerelClearingNo", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("PayBankDescription", new esTypeMap("nvarchar", "System.String"));
				mapMeta.AddTypeMap("Anzahl", new esTypeMap("int", "System.Int32"));
				mapMeta.AddTypeMap("Total", new esTypeMap("decimal", "System.Decimal"));	
				mapMeta.Source = "VWPayPaymentSummary";
				mapMeta.Destination = "VWPayPaymentSummary";
				
				mapMeta.spInsert = "proc_VWPayPaymentSummaryInsert";				
				mapMeta.spUpdate = "proc_VWPayPaymentSummaryUpdate";		
				mapMeta.spDelete = "proc_VWPayPaymentSummaryDelete";
				mapMeta.spLoadAll = "proc_VWPayPaymentSummaryLoadAll";
				mapMeta.spLoadByPrimaryKey = "proc_VWPayPaymentSummaryLoadByPrimaryKey";
				
				this.m_providerMetadataMaps["esDefault"] = mapMeta;
			}
			
			return this.m_providerMetadataMaps["esDefault"];
		}
		#endregion
		
		#endregion

		
		/// <summary>
		/// Fills the provider-independent column list. The second constructor argument is the
		/// zero-based ordinal, 0 to 4 here, in view order.
		/// </summary>
		protected VWPayPaymentSummaryMetadata()
		{
		
			m_columns = new esColumnMetadataCollection();
	
			esColumnMetadata c;
			
			
			// PayTechBankName is the only column here that is not marked nullable.
			c = new esColumnMetadata(VWPayPaymentSummaryMetadata.ColumnNames.PayTechBankName, 0, typeof(string), esSystemType.String);
			c.PropertyName = VWPayPaymentSummaryMetadata.PropertyNames.PayTechBankName;
			c.CharacterMaxLength = 50;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPayPaymentSummaryMetadata.ColumnNames.PayValnerelClearingNo, 1, typeof(string), esSystemType.String);
			c.PropertyName = VWPayPaymentSummaryMetadata.PropertyNames.PayValnerelClearingNo;
			c.CharacterMaxLength = 10;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPayPaymentSummaryMetadata.ColumnNames.PayBankDescription, 2, typeof(string), esSystemType.String);
			c.PropertyName = VWPayPaymentSummaryMetadata.PropertyNames.PayBankDescription;
			c.CharacterMaxLength = 100;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPayPaymentSummaryMetadata.ColumnNames.Anzahl, 3, typeof(int), esSystemType.Int32);
			c.PropertyName = VWPayPaymentSummaryMetadata.PropertyNames.Anzahl;
			c.NumericPrecision = 10;
			c.IsNullable = true;
			m_columns.Add(c);	
			c = new esColumnMetadata(VWPayPaymentSummaryMetadata.ColumnNames.Total, 4, typeof(decimal), esSystemType.Decimal);
			c.PropertyName = VWPayPaymentSummaryMetadata.PropertyNames.Total;
			// Precision 38 with scale 2 allows up to 36 digits before the decimal point and 2
			// after it, for example 1234.56.
			c.NumericPrecision = 38;
			c.NumericScale = 2;
			c.IsNullable = true;
			m_columns.Add(c);	
		}
        
		/// <summary>
		/// The value is set during type initialization, which the runtime completes before this
		/// method runs.
		/// </summary>
		static public VWPayPaymentSummaryMetadata Meta()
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
			
		public esProviderSpecificMetadata GetProviderMetadata(string mapName)
		{
			// The dictionary indexer throws KeyNotFoundException for any name other than "SQLITE"
			// or "esDefault" before the null check is reached.
			MapToMeta mapMethod = mapDelegates[mapName];
            if (mapMethod != null)
				return mapMethod(mapName);
            else
				return null;
		}
	
		#region ColumnNames
        /// <summary>
        /// Database column names, which match PropertyNames one for one in this view.
        /// </summary>
        public class ColumnNames
        {
            public const string PayTechBankName = "PayTechBankName";
            public const string PayValnerelClearingNo = "PayValnerelClearingNo";
            public const string PayBankDescription = "PayBankDescription";
            public const string Anzahl = "Anzahl";
            public const string Total = "Total";        }
		#endregion
	
		#region PropertyNames
        public class PropertyNames
        {
            public const string PayTechBankName = "PayTechBankName";
            public const string PayValnerelClearingNo = "PayValnerelClearingNo";
            public const string PayBankDescription = "PayBankDescription";
            public const string Anzahl = "Anzahl";
            public const string Total = "Total";        }
		#endregion

	}

}
