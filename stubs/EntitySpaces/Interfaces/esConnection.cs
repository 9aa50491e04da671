// Stand-in for EntitySpaces (EntitySpaces.Interfaces), written from its callers in this tree:
// the connection an entity, collection or query uses, and the "EntitySpaces/connectionInfo" config section.
using System;
using System.Collections.Generic;
using System.Configuration;

namespace EntitySpaces.Interfaces
{
    public enum esSqlAccessType
    {
        StoredProcedure,
        DynamicSQL
    }

    public enum esDataRowState
    {
        Unchanged,
        Added,
        Modified,
        Deleted
    }

    /// <summary>
    /// Connection of one entity, collection or query. Setting Name copies provider, metadata key, access type
    /// and connection string from the config element of that name; ConnectionString set afterwards overrides.
    /// </summary>
    [Serializable]
    public class esConnection
    {
        private string name;

        public esConnection()
        {
            ProviderMetadataKey = "SQLITE";
            Provider = "EntitySpaces.SQLiteProvider";
            SqlAccessType = esSqlAccessType.DynamicSQL;
            var settings = esConfigSettings.ConnectionInfo;
            if (!string.IsNullOrEmpty(settings.Default))
                Name = settings.Default;
        }

        public string Name
        {
            get { return name; }
            set
            {
                name = value;
                var element = esConfigSettings.ConnectionInfo.Find(value);
                if (element != null)
                {
                    Provider = element.Provider;
                    ProviderMetadataKey = element.ProviderMetadataKey;
                    SqlAccessType = element.SqlAccessType;
                    ConnectionString = element.ConnectionString;
                }
            }
        }

        public string ConnectionString { get; set; }
        public string Provider { get; set; }
        public string ProviderMetadataKey { get; set; }
        public esSqlAccessType SqlAccessType { get; set; }
    }

    /// <summary>The "EntitySpaces/connectionInfo" section of the program's .config file.</summary>
    public class esConfigSettings : ConfigurationSection
    {
        private static esConfigSettings connectionInfo;

        public static esConfigSettings ConnectionInfo
        {
            get
            {
                if (connectionInfo == null)
                    connectionInfo = (ConfigurationManager.GetSection("EntitySpaces/connectionInfo") as esConfigSettings) ?? new esConfigSettings();
                return connectionInfo;
            }
        }

        [ConfigurationProperty("default", DefaultValue = "")]
        public string Default
        {
            get { return (string)this["default"]; }
        }

        [ConfigurationProperty("connections")]
        public esConnectionElementCollection Connections
        {
            get { return (esConnectionElementCollection)this["connections"]; }
        }

        internal esConnectionElement Find(string name)
        {
            if (name == null)
                return null;
            foreach (esConnectionElement element in Connections)
            {
                if (element.Name == name)
                    return element;
            }
            return null;
        }
    }

    public class esConnectionElementCollection : ConfigurationElementCollection
    {
        protected override ConfigurationElement CreateNewElement()
        {
            return new esConnectionElement();
        }

        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((esConnectionElement)element).Name;
        }
    }

    public class esConnectionElement : ConfigurationElement
    {
        [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
        public string Name { get { return (string)this["name"]; } }

        [ConfigurationProperty("providerMetadataKey", DefaultValue = "SQLITE")]
        public string ProviderMetadataKey { get { return (string)this["providerMetadataKey"]; } }

        [ConfigurationProperty("sqlAccessType", DefaultValue = esSqlAccessType.DynamicSQL)]
        public esSqlAccessType SqlAccessType { get { return (esSqlAccessType)this["sqlAccessType"]; } }

        [ConfigurationProperty("provider", DefaultValue = "EntitySpaces.SQLiteProvider")]
        public string Provider { get { return (string)this["provider"]; } }

        [ConfigurationProperty("providerClass", DefaultValue = "DataProvider")]
        public string ProviderClass { get { return (string)this["providerClass"]; } }

        [ConfigurationProperty("connectionString", DefaultValue = "")]
        public string ConnectionString { get { return (string)this["connectionString"]; } }
    }

    /// <summary>Runs SQL for one kind of database.</summary>
    public interface IDataProvider
    {
        System.Data.DataTable FillDataTable(esConnection connection, string sql, esParameters parameters);
        object ExecuteScalar(esConnection connection, string sql, esParameters parameters);
        int ExecuteNonQuery(esConnection connection, string sql, esParameters parameters);
    }

    /// <summary>Hands out the data provider a connection's config names.</summary>
    public interface IDataProviderFactory
    {
        IDataProvider GetDataProvider(string provider, string providerMetadataKey);
    }

    public static class esProviderFactory
    {
        public static IDataProviderFactory Factory { get; set; }
    }

    [Serializable]
    public class esParameter
    {
        public esParameter(string name, object value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }
        public object Value { get; set; }
    }

    [Serializable]
    public class esParameters : List<esParameter>
    {
        public esParameter Add(string name, object value)
        {
            var parameter = new esParameter(name, value);
            base.Add(parameter);
            return parameter;
        }
    }
}
