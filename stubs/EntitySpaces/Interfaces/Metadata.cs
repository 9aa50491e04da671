// Stand-in for EntitySpaces (EntitySpaces.Interfaces), written from its callers in this tree:
// the column and table metadata every generated XMetadata class fills, and the prefetch maps of the generated code.
using System;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;

namespace EntitySpaces.Interfaces
{
    public interface IMetadata
    {
        esColumnMetadataCollection Columns { get; }
        esProviderSpecificMetadata GetProviderMetadata(string mapName);
        bool MultiProviderMode { get; }
        Guid DataID { get; }
    }

    /// <summary>A column of a table's metadata (esColumnMetadata).</summary>
    public interface IColumn
    {
        string Name { get; }
        string PropertyName { get; }
        Type Type { get; }
    }

    [Serializable]
    public class esColumnMetadata : IColumn
    {
        public esColumnMetadata()
        {
        }

        public esColumnMetadata(string name, int ordinal, Type type, esSystemType esType)
        {
            Name = name;
            PropertyName = name;
            Ordinal = ordinal;
            Type = type;
            this.esType = esType;
        }

        public string Name { get; set; }
        public string PropertyName { get; set; }
        public int Ordinal { get; set; }
        public Type Type { get; set; }
        public esSystemType esType { get; set; }
        public bool IsNullable { get; set; }
        public long CharacterMaxLength { get; set; }
        public int NumericPrecision { get; set; }
        public int NumericScale { get; set; }
        public bool IsInPrimaryKey { get; set; }
        public bool IsAutoIncrement { get; set; }
        public bool HasDefault { get; set; }
        public string Default { get; set; }
        public string Description { get; set; }
    }

    [Serializable]
    public class esColumnMetadataCollection : IEnumerable<esColumnMetadata>
    {
        private readonly List<esColumnMetadata> columns = new List<esColumnMetadata>();

        public void Add(esColumnMetadata column)
        {
            columns.Add(column);
        }

        public int Count
        {
            get { return columns.Count; }
        }

        public esColumnMetadata this[int index]
        {
            get { return columns[index]; }
        }

        /// <summary>The column of that name, or null.</summary>
        public esColumnMetadata this[string columnName]
        {
            get { return columns.Find(c => string.Equals(c.Name, columnName, StringComparison.OrdinalIgnoreCase)); }
        }

        public esColumnMetadata FindByPropertyName(string propertyName)
        {
            return columns.Find(c => c.PropertyName == propertyName);
        }

        /// <summary>No column of this stand-in's tables is maintained by the database itself (row versions etc.).</summary>
        public bool IsSpecialColumn(esColumnMetadata column)
        {
            return false;
        }

        internal IEnumerable<esColumnMetadata> PrimaryKeys
        {
            get { return columns.FindAll(c => c.IsInPrimaryKey); }
        }

        public IEnumerator<esColumnMetadata> GetEnumerator()
        {
            return columns.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return columns.GetEnumerator();
        }
    }

    [Serializable]
    public class esTypeMap
    {
        public esTypeMap(string nativeType, string clrType)
        {
            NativeType = nativeType;
            ClrType = clrType;
        }

        public string NativeType { get; private set; }
        public string ClrType { get; private set; }
    }

    /// <summary>Table (Source/Destination) and native column types of one provider.</summary>
    [Serializable]
    public class esProviderSpecificMetadata
    {
        private readonly Dictionary<string, esTypeMap> typeMaps = new Dictionary<string, esTypeMap>();

        public string Source { get; set; }
        public string Destination { get; set; }
        public string spInsert { get; set; }
        public string spUpdate { get; set; }
        public string spDelete { get; set; }
        public string spLoadAll { get; set; }
        public string spLoadByPrimaryKey { get; set; }

        public void AddTypeMap(string columnName, esTypeMap typeMap)
        {
            typeMaps[columnName] = typeMap;
        }

        internal esTypeMap GetTypeMap(string columnName)
        {
            esTypeMap map;
            return typeMaps.TryGetValue(columnName, out map) ? map : null;
        }
    }

    public delegate void esPrefetchDelegate(esPrefetchParameters data);

    /// <summary>Describes how the generated code would join a child collection for prefetching.</summary>
    [Serializable]
    public class esPrefetchMap
    {
        public esPrefetchDelegate PrefetchDelegate;
        public string PropertyName;
        public string MyColumnName;
        public string ParentColumnName;
        public bool IsMultiPartKey;
    }

    public class esPrefetchParameters
    {
        private int aliasCount;

        public esDynamicQuery Root;
        public esDynamicQuery You;

        public string NextAlias()
        {
            return "p" + (++aliasCount);
        }
    }
}
