// Stand-in for EntitySpaces (EntitySpaces.Core), written from its callers in this tree:
// the base of every generated esX entity: column values, row state, loading, and saving (insert/update/delete)
// together with the parents and child collections the generated code registers for pre- and post-save.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace EntitySpaces.Core
{
    /// <summary>What an entity tells about itself through its "es" property.</summary>
    public interface IEntity
    {
        esConnection Connection { get; set; }
        IEntity es { get; }
        List<string> ModifiedColumns { get; }
        esDataRowState RowState { get; set; }
        bool IsAdded { get; }
        bool IsDeleted { get; }
        bool IsLazyLoadDisabled { get; set; }
        string RowError { get; set; }
        string spLoadByPrimaryKey { get; }
        string Destination { get; }
        IMetadata Meta { get; }
    }

    /// <summary>Base of the generated XMetadata classes.</summary>
    [Serializable]
    public class esMetadata
    {
        public delegate esProviderSpecificMetadata MapToMeta(string mapName);

        protected esColumnMetadataCollection m_columns;
        protected Dictionary<string, esProviderSpecificMetadata> m_providerMetadataMaps = new Dictionary<string, esProviderSpecificMetadata>();
        protected Guid m_dataID = Guid.NewGuid();

        public esMetadata()
        {
        }
    }

    /// <summary>One property/value pair shown in the debugger.</summary>
    public class esEntityDebuggerView
    {
        public string Property;
        public object Value;
    }

    [Serializable]
    [DataContract]
    public abstract class esEntity : IEntity, IEditableObject, INotifyPropertyChanged, IDataErrorInfo
    {
        private Dictionary<string, object> values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
        private Dictionary<string, object> originalValues;
        [NonSerialized]
        private Dictionary<string, object> editValues;
        private esDataRowState rowState = esDataRowState.Added;
        private readonly List<string> modifiedColumns = new List<string>();
        private esConnection connection;
        [NonSerialized]
        private Dictionary<string, esEntity> preSaves;
        [NonSerialized]
        private Dictionary<string, esEntityCollectionBase> postSaves;
        [NonSerialized]
        internal esEntityCollectionBase Collection;

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected abstract IMetadata Meta { get; }

        public IEntity es
        {
            get { return this; }
        }

        public esDataRowState RowState
        {
            get { return rowState; }
        }

        #region IEntity
        esConnection IEntity.Connection
        {
            get { return connection ?? (connection = new esConnection()); }
            set { connection = value; }
        }

        IEntity IEntity.es
        {
            get { return this; }
        }

        protected esConnection Connection
        {
            get { return es.Connection; }
        }

        List<string> IEntity.ModifiedColumns
        {
            get { return modifiedColumns; }
        }

        esDataRowState IEntity.RowState
        {
            get { return rowState; }
            set { rowState = value; }
        }

        bool IEntity.IsAdded { get { return rowState == esDataRowState.Added; } }
        bool IEntity.IsDeleted { get { return rowState == esDataRowState.Deleted; } }
        bool IEntity.IsLazyLoadDisabled { get; set; }
        string IEntity.RowError { get; set; }
        string IEntity.spLoadByPrimaryKey { get { return Table.spLoadByPrimaryKey; } }
        string IEntity.Destination { get { return Table.Destination; } }
        IMetadata IEntity.Meta { get { return Meta; } }
        #endregion

        private esProviderSpecificMetadata Table
        {
            get { return esDataAccess.Table(Meta, es.Connection); }
        }

        #region Overridden by the generated code
        public virtual esEntity CreateInstance()
        {
            return (esEntity)Activator.CreateInstance(GetType());
        }

        public virtual void SetProperties(IDictionary values)
        {
            foreach (string name in values.Keys)
                SetProperty(name, values[name]);
        }

        public virtual void SetProperty(string name, object value)
        {
            SetColumn(name, value);
        }

        protected virtual esEntityDebuggerView[] Debug
        {
            get { return values.Select(v => new esEntityDebuggerView { Property = v.Key, Value = v.Value }).ToArray(); }
        }

        protected virtual esEntityCollectionBase CreateCollectionForPrefetch(string name)
        {
            return null;
        }

        protected virtual List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            return new List<esPropertyDescriptor>();
        }

        /// <summary>Copies the keys of parents registered with SetPreSave into this entity before it is saved.</summary>
        protected virtual void ApplyPreSaveKeys()
        {
        }

        /// <summary>Copies this entity's keys into the child collections registered with SetPostSave.</summary>
        protected virtual void ApplyPostSaveKeys()
        {
        }

        protected virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region Typed column access
        private T? Get<T>(string column) where T : struct
        {
            object value;
            values.TryGetValue(column, out value);
            return (T?)esValueConverter.ToType(value, typeof(T));
        }

        /// <summary>Stores the value; true when it differs from the one held. A change marks the column as modified.</summary>
        private bool Set(string column, object value)
        {
            object old;
            values.TryGetValue(column, out old);
            if (Equals(old, value) || (old is byte[] && value is byte[] && ((byte[])old).SequenceEqual((byte[])value)))
            {
                if (!values.ContainsKey(column))
                    values[column] = value;
                return false;
            }
            values[column] = value;
            if (!modifiedColumns.Contains(column))
                modifiedColumns.Add(column);
            if (rowState == esDataRowState.Unchanged)
                rowState = esDataRowState.Modified;
            return true;
        }

        protected string GetSystemString(string column) { object value; values.TryGetValue(column, out value); return (string)esValueConverter.ToType(value, typeof(string)); }
        protected byte[] GetSystemByteArray(string column) { object value; values.TryGetValue(column, out value); return (byte[])esValueConverter.ToType(value, typeof(byte[])); }
        protected bool? GetSystemBoolean(string column) { return Get<bool>(column); }
        protected short? GetSystemInt16(string column) { return Get<short>(column); }
        protected int? GetSystemInt32(string column) { return Get<int>(column); }
        protected long? GetSystemInt64(string column) { return Get<long>(column); }
        protected decimal? GetSystemDecimal(string column) { return Get<decimal>(column); }
        protected double? GetSystemDouble(string column) { return Get<double>(column); }
        protected DateTime? GetSystemDateTime(string column) { return Get<DateTime>(column); }
        protected Guid? GetSystemGuid(string column) { return Get<Guid>(column); }

        protected bool SetSystemString(string column, string value) { return Set(column, value); }
        protected bool SetSystemByteArray(string column, byte[] value) { return Set(column, value); }
        protected bool SetSystemBoolean(string column, bool? value) { return Set(column, value); }
        protected bool SetSystemInt16(string column, short? value) { return Set(column, value); }
        protected bool SetSystemInt32(string column, int? value) { return Set(column, value); }
        protected bool SetSystemInt64(string column, long? value) { return Set(column, value); }
        protected bool SetSystemDecimal(string column, decimal? value) { return Set(column, value); }
        protected bool SetSystemDouble(string column, double? value) { return Set(column, value); }
        protected bool SetSystemDateTime(string column, DateTime? value) { return Set(column, value); }
        protected bool SetSystemGuid(string column, Guid? value) { return Set(column, value); }
        #endregion

        #region Any column, also the extra ones a query selected under an alias
        private object Typed(string column, object value)
        {
            var meta = Meta.Columns[column];
            return meta == null ? value : esValueConverter.ToType(value, meta.Type);
        }

        /// <summary>The value of a table column (in the column's type) or of an extra column; null when there is none.</summary>
        public object GetColumn(string column)
        {
            object value;
            values.TryGetValue(column, out value);
            return Typed(column, value == DBNull.Value ? null : value);
        }

        public object GetColumn(string column, object defaultValue)
        {
            return GetColumn(column) ?? defaultValue;
        }

        public void SetColumn(string column, object value)
        {
            SetColumn(column, value, true);
        }

        /// <summary>Sets a column; a table column counts as modified unless <paramref name="markAsModified"/> is false.</summary>
        public void SetColumn(string column, object value, bool markAsModified)
        {
            if (value == DBNull.Value)
                value = null;
            if (Meta.Columns[column] != null && markAsModified)
                Set(column, value);
            else
                values[column] = value;
        }

        public bool ContainsColumn(string column)
        {
            return values.ContainsKey(column);
        }

        public object GetOriginalColumnValue(string column)
        {
            object value = null;
            if (originalValues != null)
                originalValues.TryGetValue(column, out value);
            return Typed(column, value);
        }

        /// <summary>The columns held that are not columns of the table.</summary>
        public Dictionary<string, object> GetExtraColumns()
        {
            return values.Where(v => Meta.Columns[v.Key] == null).ToDictionary(v => v.Key, v => v.Value);
        }

        public void SetExtraColumns(Dictionary<string, object> extraColumns)
        {
            if (extraColumns == null)
                return;
            foreach (var column in extraColumns)
                values[column.Key] = column.Value;
        }
        #endregion

        internal void CopyTo(esEntity copy)
        {
            copy.values = new Dictionary<string, object>(values, StringComparer.OrdinalIgnoreCase);
            copy.originalValues = originalValues == null ? null : new Dictionary<string, object>(originalValues, StringComparer.OrdinalIgnoreCase);
            copy.rowState = rowState;
            copy.modifiedColumns.AddRange(modifiedColumns);
            copy.es.Connection.Name = es.Connection.Name;
            copy.es.Connection.ConnectionString = es.Connection.ConnectionString;
        }

        #region Row state
        public virtual void AcceptChanges()
        {
            modifiedColumns.Clear();
            originalValues = new Dictionary<string, object>(values, StringComparer.OrdinalIgnoreCase);
            rowState = esDataRowState.Unchanged;
        }

        /// <summary>Marks the row for DELETE on the next Save; in a collection it moves to the collection's deleted entities.</summary>
        public virtual void MarkAsDeleted()
        {
            var wasAdded = rowState == esDataRowState.Added;
            rowState = esDataRowState.Deleted;
            if (Collection != null)
                Collection.OnEntityDeleted(this, wasAdded);
        }
        #endregion

        #region Loading
        /// <summary>Takes the first row of a query result; true when there was one.</summary>
        protected bool OnQueryLoaded(esDynamicQuery query, DataTable table)
        {
            if (table.Rows.Count == 0)
                return false;
            Populate(table.Rows[0]);
            return true;
        }

        internal void Populate(DataRow row)
        {
            values = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
            foreach (DataColumn column in row.Table.Columns)
                values[column.ColumnName] = Typed(column.ColumnName, row[column] == DBNull.Value ? null : row[column]);
            AcceptChanges();
        }

        /// <summary>Loads by plain SQL (esQueryType.Text); SQLite has no stored procedures.</summary>
        public bool Load(esQueryType queryType, string sql, esParameters parameters)
        {
            RequireText(queryType);
            var table = esDataAccess.Provider(es.Connection).FillDataTable(es.Connection, sql, parameters);
            return OnQueryLoaded(null, table);
        }

        public int ExecuteNonQuery(esQueryType queryType, string sql, esParameters parameters)
        {
            RequireText(queryType);
            return esDataAccess.Provider(es.Connection).ExecuteNonQuery(es.Connection, sql, parameters);
        }

        private static void RequireText(esQueryType queryType)
        {
            if (queryType != esQueryType.Text)
                throw new NotSupportedException("Stored procedures are not available on SQLite (esQueryType." + queryType + ").");
        }
        #endregion

        #region Hierarchical save
        protected void SetPreSave(string name, esEntity entity)
        {
            (preSaves ?? (preSaves = new Dictionary<string, esEntity>()))[name] = entity;
        }

        protected void RemovePreSave(string name)
        {
            if (preSaves != null)
                preSaves.Remove(name);
        }

        protected void SetPostSave(string name, esEntityCollectionBase collection)
        {
            (postSaves ?? (postSaves = new Dictionary<string, esEntityCollectionBase>()))[name] = collection;
        }

        protected void RemovePostSave(string name)
        {
            if (postSaves != null)
                postSaves.Remove(name);
        }

        /// <summary>Sets a foreign key column on every entity of a child collection (used by ApplyPostSaveKeys).</summary>
        protected void Apply(esEntityCollectionBase collection, string column, object value)
        {
            foreach (esEntity entity in collection)
            {
                if (!entity.es.IsDeleted && !Equals(entity.GetColumn(column), value))
                    entity.Set(column, value);
            }
        }
        #endregion

        #region Saving
        public virtual void Save()
        {
            Save(es.Connection.SqlAccessType);
        }

        public virtual void Save(esSqlAccessType sqlAccessType)
        {
            // This stub saves only with DynamicSQL and throws for any other access type, whereas
            // EntitySpaces also offers saving through stored procedures; SQLite has no stored
            // procedures.
            if (sqlAccessType != esSqlAccessType.DynamicSQL)
                throw new NotSupportedException("Stored procedures are not available on SQLite (esSqlAccessType." + sqlAccessType + ").");
            using (var scope = new esTransactionScope())
            {
                SaveHierarchy(Collection != null ? Collection.es.Connection : es.Connection);
                scope.Complete();
            }
        }

        internal void SaveHierarchy(esConnection connection)
        {
            if (preSaves != null)
            {
                foreach (var parent in preSaves.Values.ToList())
                {
                    if (parent != null && parent.rowState != esDataRowState.Unchanged)
                        parent.SaveHierarchy(parent.es.Connection);
                }
            }
            ApplyPreSaveKeys();
            if (rowState == esDataRowState.Deleted)
            {
                SaveChildren();
                SaveRow(connection);
            }
            else
            {
                SaveRow(connection);
                ApplyPostSaveKeys();
                SaveChildren();
            }
        }

        private void SaveChildren()
        {
            if (postSaves == null)
                return;
            foreach (var collection in postSaves.Values.ToList())
            {
                if (collection != null)
                    collection.SaveEntities();
            }
        }

        private void SaveRow(esConnection connection)
        {
            var table = esDataAccess.Table(Meta, connection);
            var provider = esDataAccess.Provider(connection);
            var parameters = new esParameters();
            switch (rowState)
            {
                case esDataRowState.Added:
                    var columns = Meta.Columns.Where(c => values.ContainsKey(c.Name) && !(c.IsAutoIncrement && values[c.Name] == null)).ToList();
                    var sql = "INSERT INTO [" + table.Destination + "] " + (columns.Count == 0 ? "DEFAULT VALUES" :
                        "(" + string.Join(", ", columns.Select(c => "[" + c.Name + "]")) + ") VALUES (" +
                        string.Join(", ", columns.Select(c => Parameter(parameters, c.Name, values[c.Name]))) + ")");
                    provider.ExecuteNonQuery(connection, sql, parameters);
                    var autoIncrement = Meta.Columns.FirstOrDefault(c => c.IsAutoIncrement);
                    if (autoIncrement != null)
                        values[autoIncrement.Name] = esValueConverter.ToType(provider.ExecuteScalar(connection, "SELECT last_insert_rowid()", null), autoIncrement.Type);
                    AcceptChanges();
                    break;
                case esDataRowState.Modified:
                    var modified = Meta.Columns.Where(c => modifiedColumns.Contains(c.Name, StringComparer.OrdinalIgnoreCase)).ToList();
                    if (modified.Count > 0)
                    {
                        var update = "UPDATE [" + table.Destination + "] SET " +
                            string.Join(", ", modified.Select(c => "[" + c.Name + "] = " + Parameter(parameters, c.Name, values[c.Name]))) +
                            " WHERE " + KeyCondition(parameters);
                        provider.ExecuteNonQuery(connection, update, parameters);
                    }
                    AcceptChanges();
                    break;
                case esDataRowState.Deleted:
                    if (originalValues != null)
                        provider.ExecuteNonQuery(connection, "DELETE FROM [" + table.Destination + "] WHERE " + KeyCondition(parameters), parameters);
                    break;
            }
        }

        private string KeyCondition(esParameters parameters)
        {
            var keys = Meta.Columns.PrimaryKeys.ToList();
            if (keys.Count == 0)
                throw new InvalidOperationException(GetType().Name + " has no primary key; it cannot be updated or deleted.");
            return string.Join(" AND ", keys.Select(c =>
            {
                object value;
                if (originalValues == null || !originalValues.TryGetValue(c.Name, out value))
                    values.TryGetValue(c.Name, out value);
                return "[" + c.Name + "] = " + Parameter(parameters, c.Name, value);
            }));
        }

        private static string Parameter(esParameters parameters, string column, object value)
        {
            var name = "@" + column + (parameters.Count + 1).ToString(CultureInfo.InvariantCulture);
            parameters.Add(name, esValueConverter.ToParameter(value));
            return name;
        }
        #endregion

        #region IEditableObject, IDataErrorInfo
        void IEditableObject.BeginEdit()
        {
            if (editValues == null)
                editValues = new Dictionary<string, object>(values, StringComparer.OrdinalIgnoreCase);
        }

        void IEditableObject.EndEdit()
        {
            editValues = null;
        }

        void IEditableObject.CancelEdit()
        {
            if (editValues != null)
            {
                values = editValues;
                editValues = null;
            }
        }

        string IDataErrorInfo.Error
        {
            get { return es.RowError; }
        }

        string IDataErrorInfo.this[string columnName]
        {
            get { return string.Empty; }
        }
        #endregion
    }
}
