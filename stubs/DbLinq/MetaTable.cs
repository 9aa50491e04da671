// Stand-in for DbLinq's attribute mapping, written from the callers in SELLAZA.DataMigration and ZalmeRo: the table and the
// columns of an entity class as its System.Data.Linq.Mapping attributes name them.
using System;
using System.Collections.Generic;
using System.Data.Linq.Mapping;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace DbLinq.Data.Linq
{
    internal sealed class MetaTable
    {
        private static readonly Dictionary<Type, MetaTable> cache = new Dictionary<Type, MetaTable>();

        public string Name { get; private set; }

        public List<MetaColumn> Columns { get; private set; }

        public static MetaTable Get(Type type)
        {
            lock (cache)
            {
                MetaTable meta;
                if (!cache.TryGetValue(type, out meta))
                {
                    var table = (TableAttribute)Attribute.GetCustomAttribute(type, typeof(TableAttribute), true);
                    meta = new MetaTable
                    {
                        Name = table != null && table.Name != null ? table.Name : type.Name,
                        Columns = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)
                            .Select(p => new { Property = p, Column = (ColumnAttribute)Attribute.GetCustomAttribute(p, typeof(ColumnAttribute), true) })
                            .Where(x => x.Column != null)
                            .Select(x => new MetaColumn(type, x.Property, x.Column))
                            .ToList()
                    };
                    cache.Add(type, meta);
                }
                return meta;
            }
        }

        /// <summary>
        /// The type and primary key values of a row, or null for a table without a primary key.
        /// </summary>
        public string IdentityKey(object entity)
        {
            var keys = Columns.Where(c => c.IsPrimaryKey).ToList();
            if (keys.Count == 0)
            {
                return null;
            }
            return Name + "|" + string.Join("|", keys.Select(c => Convert.ToString(c.GetValue(entity), CultureInfo.InvariantCulture)));
        }
    }

    /// <summary>
    /// A mapped column; its value is read and written through the Storage field where one is
    /// named, so loading raises no change notices.
    /// </summary>
    internal sealed class MetaColumn
    {
        private readonly FieldInfo field;
        private readonly PropertyInfo property;
        private readonly Type type;

        public MetaColumn(Type entityType, PropertyInfo property, ColumnAttribute column)
        {
            this.property = property;
            Name = column.Name ?? property.Name;
            IsPrimaryKey = column.IsPrimaryKey;
            IsDbGenerated = column.IsDbGenerated;
            for (Type t = entityType; t != null && field == null && column.Storage != null; t = t.BaseType)
            {
                field = t.GetField(column.Storage, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
            }
            type = field != null ? field.FieldType : property.PropertyType;
        }

        public string Name { get; private set; }

        public bool IsPrimaryKey { get; private set; }

        public bool IsDbGenerated { get; private set; }

        public object GetValue(object entity)
        {
            return field != null ? field.GetValue(entity) : property.GetValue(entity, null);
        }

        public void SetValue(object entity, object value)
        {
            object converted = Convert(value);
            if (converted == null && type.IsValueType && Nullable.GetUnderlyingType(type) == null)
            {
                return;
            }
            if (field != null)
            {
                field.SetValue(entity, converted);
            }
            else
            {
                property.SetValue(entity, converted, null);
            }
        }

        public bool IsDefault(object entity)
        {
            object value = GetValue(entity);
            return value == null || (type.IsValueType && value.Equals(Activator.CreateInstance(type)));
        }

        private object Convert(object value)
        {
            if (value == null || value is DBNull)
            {
                return null;
            }
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsInstanceOfType(value))
            {
                return value;
            }
            if (target.IsEnum)
            {
                return Enum.ToObject(target, System.Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (target == typeof(Guid))
            {
                return value is byte[] ? new Guid((byte[])value) : new Guid(value.ToString());
            }
            return System.Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
