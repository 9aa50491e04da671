/*
 * Describes the QrInvoice table to EntitySpaces: twelve columns with their .NET types, key,
 * nullability and defaults, plus two provider maps giving database type names, the table name and
 * stored procedure names. Type initialization runs both Register methods. They create the one
 * shared instance and a dictionary from map name to delegate, then call each delegate once so its
 * provider map is built and cached before any lookup. GetProviderMetadata later resolves a map
 * name through that dictionary, and the delegate hands back the cached map. The esDefault and
 * SQLITE maps differ only in the type name given to DueDatePeriod.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    public class QrInvoiceMetadata : esMetadata, IMetadata
    {
        #region Protected static readonly Dictionary Delegates

        /// <summary>
        /// Shared by both Register methods; whichever runs first creates it, and each adds one
        /// entry, so it ends up holding the keys esDefault and SQLITE.
        /// </summary>
        protected static Dictionary<string, esMetadata.MapToMeta> mapDelegates;
        /// <summary>
        /// Static initializers run in declaration order, so esDefault is registered before SQLITE;
        /// the int result only gives the registration a field to run from.
        /// </summary>
        private static int _esDefault = RegisterDelegateesDefault();
        private static int _SQLITE = RegisterDelegateSQLITE();

        #endregion	

        /// <summary>
        /// Carries no initializer; one added here would run after the two Register calls above and
        /// replace the instance they created.
        /// </summary>
        static QrInvoiceMetadata meta;

        /// <summary>
        /// Returns the instance built during type initialization, so every caller shares one column
        /// collection and one set of provider maps.
        /// </summary>
        public static QrInvoiceMetadata Meta()
        {
            return meta;
        }

        /// <summary>
        /// Protected; the Register methods create the shared instance through it. Each column gets
        /// a running position from 0 to 11 that matches the order it is added.
        /// </summary>
        protected QrInvoiceMetadata()
        {
            m_columns = new esColumnMetadataCollection();
            esColumnMetadata c;

            // Id is the only column marked IsInPrimaryKey.
            c = new esColumnMetadata("Id", 0, typeof(System.String), esSystemType.String);
            c.PropertyName = "Id";
            c.IsInPrimaryKey = true;
            m_columns.Add(c);

            c = new esColumnMetadata("MandatorId", 1, typeof(System.String), esSystemType.String);
            c.PropertyName = "MandatorId";
            c.HasDefault = true;
            // The verbatim literal holds two double-quote characters, passed on as the default
            // text; defaults here are text, like 0 and CURRENT_TIMESTAMP below, not typed values.
            c.Default = @"""""";
            c.IsNullable = true;
            m_columns.Add(c);

            // InvoiceNumber is typed as a string though its default text is 0, and unlike
            // MandatorId it is not marked nullable.
            c = new esColumnMetadata("InvoiceNumber", 2, typeof(System.String), esSystemType.String);
            c.PropertyName = "InvoiceNumber";
            c.HasDefault = true;
            c.Default = @"0";
            m_columns.Add(c);

            c = new esColumnMetadata("TemplateName", 3, typeof(System.String), esSystemType.String);
            c.PropertyName = "TemplateName";
            m_columns.Add(c);

            c = new esColumnMetadata("InvoiceDescription", 4, typeof(System.String), esSystemType.String);
            c.PropertyName = "InvoiceDescription";
            m_columns.Add(c);

            // DueDate, Created and Updated take the SQL expression CURRENT_TIMESTAMP as default
            // rather than a literal value.
            c = new esColumnMetadata("DueDate", 5, typeof(System.DateTime), esSystemType.DateTime);
            c.PropertyName = "DueDate";
            c.HasDefault = true;
            c.Default = @"CURRENT_TIMESTAMP";
            m_columns.Add(c);

            c = new esColumnMetadata("DueDatePeriod", 6, typeof(System.Int32), esSystemType.Int32);
            c.PropertyName = "DueDatePeriod";
            c.HasDefault = true;
            c.Default = @"0";
            m_columns.Add(c);

            c = new esColumnMetadata("InvoiceItems", 7, typeof(System.String), esSystemType.String);
            c.PropertyName = "InvoiceItems";
            c.HasDefault = true;
            c.Default = @"""""";
            c.IsNullable = true;
            m_columns.Add(c);

            c = new esColumnMetadata("InvoiceSeries", 8, typeof(System.String), esSystemType.String);
            c.PropertyName = "InvoiceSeries";
            c.HasDefault = true;
            c.Default = @"""""";
            c.IsNullable = true;
            m_columns.Add(c);

            // QrCode is nullable but, unlike the other nullable columns, has no default.
            c = new esColumnMetadata("QrCode", 9, typeof(System.String), esSystemType.String);
            c.PropertyName = "QrCode";
            c.IsNullable = true;
            m_columns.Add(c);

            c = new esColumnMetadata("Created", 10, typeof(System.DateTime), esSystemType.DateTime);
            c.PropertyName = "Created";
            c.HasDefault = true;
            c.Default = @"CURRENT_TIMESTAMP";
            m_columns.Add(c);

            c = new esColumnMetadata("Updated", 11, typeof(System.DateTime), esSystemType.DateTime);
            c.PropertyName = "Updated";
            c.HasDefault = true;
            c.Default = @"CURRENT_TIMESTAMP";
            m_columns.Add(c);
        }

        public  Guid DataID
        {
            get { return base.m_dataID; }
        }

        /// <summary>
        /// Always true; this class keeps separate provider maps keyed by name.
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

        /// <summary>
        /// Same strings as the names passed to esColumnMetadata in the constructor; a rename there
        /// must be mirrored here, since code that reads or writes columns by name uses these
        /// constants.
        /// </summary>
        public class ColumnNames
        { 
			 public const string Id = "Id"; 
			 public const string MandatorId = "MandatorId"; 
			 public const string InvoiceNumber = "InvoiceNumber"; 
			 public const string TemplateName = "TemplateName"; 
			 public const string InvoiceDescription = "InvoiceDescription"; 
			 public const string DueDate = "DueDate"; 
			 public const string DueDatePeriod = "DueDatePeriod"; 
			 public const string InvoiceItems = "InvoiceItems"; 
			 public const string InvoiceSeries = "InvoiceSeries"; 
			 public const string QrCode = "QrCode"; 
			 public const string Created = "Created"; 
			 public const string Updated = "Updated"; 
        }
        #endregion	
	
        #region PropertyNames

        /// <summary>
        /// Match the PropertyName set on each column, which here equals the column name.
        /// </summary>
        public class PropertyNames
        { 
			 public const string Id = "Id"; 
			 public const string MandatorId = "MandatorId"; 
			 public const string InvoiceNumber = "InvoiceNumber"; 
			 public const string TemplateName = "TemplateName"; 
			 public const string InvoiceDescription = "InvoiceDescription"; 
			 public const string DueDate = "DueDate"; 
			 public const string DueDatePeriod = "DueDatePeriod"; 
			 public const string InvoiceItems = "InvoiceItems"; 
			 public const string InvoiceSeries = "InvoiceSeries"; 
			 public const string QrCode = "QrCode"; 
			 public const string Created = "Created"; 
			 public const string Updated = "Updated"; 
        }
        #endregion	
		
        /// <summary>
        /// Looks up the delegate registered for mapName and calls it, which returns the map cached
        /// during registration; a name never registered, anything but esDefault or SQLITE, makes
        /// the dictionary indexer throw KeyNotFoundException before the null check is reached.
        /// </summary>
        public esProviderSpecificMetadata GetProviderMetadata(string mapName)
        {
            MapToMeta mapDelegate = mapDelegates[mapName];

            if (mapDelegate != null)
                return mapDelegate(mapName);
            else
                return null;
        }

        #region MAP esDefault

        /// <summary>
        /// Runs from a static field initializer; the lock covers the shared dictionary and
        /// singleton, and Dictionary.Add would throw if esDefault were registered twice.
        /// </summary>
        static private int RegisterDelegateesDefault()
        {
            // This is only executed once per the life of the application
            lock (typeof(QrInvoiceMetadata))
            {
                if (QrInvoiceMetadata.mapDelegates == null)
                {
                    QrInvoiceMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (QrInvoiceMetadata.meta == null)
                {
                    QrInvoiceMetadata.meta = new QrInvoiceMetadata();
                }

                // The delegate is bound to the shared instance, and calling it right away builds
                // and caches the esDefault map so later lookups only read it.
                MapToMeta mapMethod = new MapToMeta(meta.esDefault);
                mapDelegates.Add("esDefault", mapMethod);
                mapMethod("esDefault");
            }
            return 0;
        }	

        /// <summary>
        /// mapName arrives as the key the delegate was registered under, so the ContainsKey check
        /// and the fixed esDefault key below refer to the same entry; a second call returns the
        /// cached map.
        /// </summary>
        private esProviderSpecificMetadata esDefault(string mapName)
        {
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


                // Each entry pairs a column with a database type name and a .NET type; the names
                // must stay in step with the constructor's columns.
                meta.AddTypeMap("Id", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("MandatorId", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("InvoiceNumber", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("TemplateName", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("InvoiceDescription", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));
                meta.AddTypeMap("DueDatePeriod", new esTypeMap("int", "System.Int32"));
                meta.AddTypeMap("InvoiceItems", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("InvoiceSeries", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("QrCode", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Created", new esTypeMap("datetime", "System.DateTime"));
                meta.AddTypeMap("Updated", new esTypeMap("datetime", "System.DateTime"));			



                // The table read from and written to.
                meta.Source = "QrInvoice";
                meta.Destination = "QrInvoice";
                
                // Procedure names used when the connection works through stored procedures instead
                // of dynamic SQL, as in loading by primary key.
                meta.spInsert = "proc_QrInvoiceInsert";				
                meta.spUpdate = "proc_QrInvoiceUpdate";		
                meta.spDelete = "proc_QrInvoiceDelete";
                meta.spLoadAll = "proc_QrInvoiceLoadAll";
                meta.spLoadByPrimaryKey = "proc_QrInvoiceLoadByPrimaryKey";
                	
                this.m_providerMetadataMaps["esDefault"] = meta;
            }

            return this.m_providerMetadataMaps["esDefault"];
        }

        #endregion
		
        #region MAP SQLITE

        /// <summary>
        /// Same steps as the esDefault registration but run second, so it finds the dictionary and
        /// singleton already created and only adds the SQLITE entry.
        /// </summary>
        static private int RegisterDelegateSQLITE()
        {
            // This is only executed once per the life of the application
            lock (typeof(QrInvoiceMetadata))
            {
                if (QrInvoiceMetadata.mapDelegates == null)
                {
                    QrInvoiceMetadata.mapDelegates = new Dictionary<string, MapToMeta>();
                }

                if (QrInvoiceMetadata.meta == null)
                {
                    QrInvoiceMetadata.meta = new QrInvoiceMetadata();
                }

                MapToMeta mapMethod = new MapToMeta(meta.SQLITE);
                mapDelegates.Add("SQLITE", mapMethod);
                mapMethod("SQLITE");
            }
            return 0;
        }	

        private esProviderSpecificMetadata SQLITE(string mapName)
        {
            if (!m_providerMetadataMaps.ContainsKey(mapName))
            {
                esProviderSpecificMetadata meta = new esProviderSpecificMetadata();


                meta.AddTypeMap("Id", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("MandatorId", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("InvoiceNumber", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("TemplateName", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("InvoiceDescription", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("DueDate", new esTypeMap("datetime", "System.DateTime"));
                // DueDatePeriod is named integer here where the esDefault map says int; every
                // other entry matches that map.
                meta.AddTypeMap("DueDatePeriod", new esTypeMap("integer", "System.Int32"));
                meta.AddTypeMap("InvoiceItems", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("InvoiceSeries", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("QrCode", new esTypeMap("nvarchar", "System.String"));
                meta.AddTypeMap("Created", new esTypeMap("datetime", "System.DateTime"));
                meta.AddTypeMap("Updated", new esTypeMap("datetime", "System.DateTime"));			



                meta.Source = "QrInvoice";
                meta.Destination = "QrInvoice";
                
                meta.spInsert = "proc_QrInvoiceInsert";				
                meta.spUpdate = "proc_QrInvoiceUpdate";		
                meta.spDelete = "proc_QrInvoiceDelete";
                meta.spLoadAll = "proc_QrInvoiceLoadAll";
                meta.spLoadByPrimaryKey = "proc_QrInvoiceLoadByPrimaryKey";
                	
                this.m_providerMetadataMaps["SQLITE"] = meta;
            }

            return this.m_providerMetadataMaps["SQLITE"];
        }

        #endregion
		
    }
}
