// Stand-in for EntitySpaces (EntitySpaces.Core), written from its callers in this tree:
// the base of every generated esXCollection: loading rows into entities, saving them, and serving as a
// WinForms data source (IBindingList, ITypedList with the extra/alias columns as properties).
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;

namespace EntitySpaces.Core
{
    public interface IEntityCollection
    {
        esConnection Connection { get; set; }
        IEnumerable DeletedEntities { get; }
        IMetadata Meta { get; }
    }

    public interface IEntityCollection<T> : IEntityCollection
    {
        new IEnumerable<T> DeletedEntities { get; }
    }

    [Serializable]
    public abstract class esEntityCollectionBase : IEntityCollection, IEnumerable, IComponent
    {
        private esConnection connection;

        [field: NonSerialized]
        public event EventHandler Disposed;

        public IEntityCollection es
        {
            get { return this; }
        }

        esConnection IEntityCollection.Connection
        {
            get { return connection ?? (connection = new esConnection()); }
            set { connection = value; }
        }

        protected esConnection Connection
        {
            get { return es.Connection; }
        }

        IEnumerable IEntityCollection.DeletedEntities
        {
            get { return DeletedList; }
        }

        IMetadata IEntityCollection.Meta
        {
            get { return Meta; }
        }

        protected abstract IMetadata Meta { get; }
        protected abstract esDynamicQuery GetDynamicQuery();

        protected virtual string GetCollectionName()
        {
            return GetType().Name;
        }

        protected virtual void HookupQuery(esDynamicQuery query)
        {
        }

        public abstract int Count { get; }
        internal abstract IEnumerable DeletedList { get; }
        internal abstract void SaveEntities();
        internal abstract void OnEntityDeleted(esEntity entity, bool wasAdded);
        internal abstract IEnumerator GetEntityEnumerator();

        /// <summary>Runs the collection's query as it stands; true when rows came back.</summary>
        public virtual bool LoadAll()
        {
            return LoadAll(es.Connection.SqlAccessType);
        }

        public virtual bool LoadAll(esSqlAccessType sqlAccessType)
        {
            if (sqlAccessType != esSqlAccessType.DynamicSQL)
                throw new NotSupportedException("Stored procedures are not available on SQLite (esSqlAccessType." + sqlAccessType + ").");
            return GetDynamicQuery().Load();
        }

        /// <summary>Saves deleted, added and modified entities (and their child collections) in one transaction.</summary>
        public virtual void Save()
        {
            using (var scope = new esTransactionScope())
            {
                SaveEntities();
                scope.Complete();
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEntityEnumerator();
        }

        [field: NonSerialized]
        public ISite Site { get; set; }

        public void Dispose()
        {
            var handler = Disposed;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        public override string ToString()
        {
            return GetCollectionName();
        }
    }

    [Serializable]
    public abstract class esEntityCollection<T> : esEntityCollectionBase, IEntityCollection<T>, IList<T>, IList, ITypedList, IBindingList, ICancelAddNew, IRaiseItemChangedEvents
        where T : esEntity, new()
    {
        private readonly List<T> entities = new List<T>();
        private readonly List<T> deletedEntities = new List<T>();
        [NonSerialized]
        private IQueryable<T> filter;
        [NonSerialized]
        private List<T> filtered;

        /// <summary>Foreign key values that AddNew puts into every new entity (set by the parent of a child collection).</summary>
        public Dictionary<string, object> fks = new Dictionary<string, object>();

        [field: NonSerialized]
        public event ListChangedEventHandler ListChanged;

        public new IEntityCollection<T> es
        {
            get { return this; }
        }

        IEnumerable<T> IEntityCollection<T>.DeletedEntities
        {
            get { return deletedEntities; }
        }

        private List<T> Visible
        {
            get { return filtered ?? entities; }
        }

        public override int Count
        {
            get { return Visible.Count; }
        }

        public T this[int index]
        {
            get { return Visible[index]; }
            set { throw new NotSupportedException(); }
        }

        public bool HasData
        {
            get { return entities.Count > 0; }
        }

        /// <summary>A LINQ view of the entities (filtered/sorted) the collection shows until it is set to null.</summary>
        public IQueryable<T> Filter
        {
            get { return filter; }
            set
            {
                filter = value;
                filtered = null;
                if (value != null)
                    filtered = value.ToList();
                OnListChanged(ListChangedType.Reset, -1);
            }
        }

        internal override IEnumerable DeletedList
        {
            get { return deletedEntities; }
        }

        public virtual T AddNew()
        {
            var entity = new T();
            entity.es.Connection.Name = es.Connection.Name;
            entity.es.Connection.ConnectionString = es.Connection.ConnectionString;
            Attach(entity);
            foreach (var fk in fks)
                entity.SetColumn(fk.Key, fk.Value);
            return entity;
        }

        public void Add(T entity)
        {
            Attach(entity);
        }

        /// <summary>Moves an entity (with its row state) from the collection it was in to this one.</summary>
        public T AttachEntity(T entity)
        {
            Attach(entity);
            return entity;
        }

        private void Attach(T entity)
        {
            var previous = entity.Collection as esEntityCollection<T>;
            if (previous != null && previous != this)
                previous.Detach(entity);
            entity.Collection = this;
            if (entity.es.IsDeleted)
            {
                if (!deletedEntities.Contains(entity))
                    deletedEntities.Add(entity);
                return;
            }
            if (entities.Contains(entity))
                return;
            entities.Add(entity);
            if (filtered != null)
                filtered.Add(entity);
            entity.PropertyChanged += EntityPropertyChanged;
            OnListChanged(ListChangedType.ItemAdded, Visible.IndexOf(entity));
        }

        private void Detach(T entity)
        {
            deletedEntities.Remove(entity);
            RemoveVisible(entity);
            entity.Collection = null;
        }

        private void RemoveVisible(T entity)
        {
            var index = Visible.IndexOf(entity);
            entities.Remove(entity);
            if (filtered != null)
                filtered.Remove(entity);
            entity.PropertyChanged -= EntityPropertyChanged;
            if (index >= 0)
                OnListChanged(ListChangedType.ItemDeleted, index);
        }

        internal override void OnEntityDeleted(esEntity entity, bool wasAdded)
        {
            var typed = (T)entity;
            RemoveVisible(typed);
            if (!wasAdded && !deletedEntities.Contains(typed))
                deletedEntities.Add(typed);
        }

        /// <summary>Moves the entities of another collection into this one.</summary>
        public void Combine(esEntityCollection<T> other)
        {
            foreach (var entity in other.entities.ToList())
                Attach(entity);
        }

        /// <summary>A collection of the same type holding copies of the entities (values and row state).</summary>
        public esEntityCollection<T> Clone()
        {
            var clone = (esEntityCollection<T>)Activator.CreateInstance(GetType());
            clone.es.Connection.Name = es.Connection.Name;
            clone.es.Connection.ConnectionString = es.Connection.ConnectionString;
            foreach (var entity in entities)
            {
                var copy = new T();
                entity.CopyTo(copy);
                clone.Attach(copy);
            }
            return clone;
        }

        public void MarkAllAsDeleted()
        {
            foreach (var entity in entities.ToList())
                entity.MarkAsDeleted();
        }

        /// <summary>Fills the collection with one entity per row; true when there were rows.</summary>
        protected bool OnQueryLoaded(esDynamicQuery query, DataTable table)
        {
            foreach (var entity in entities)
            {
                entity.PropertyChanged -= EntityPropertyChanged;
                entity.Collection = null;
            }
            entities.Clear();
            deletedEntities.Clear();
            filter = null;
            filtered = null;
            foreach (DataRow row in table.Rows)
            {
                var entity = new T();
                entity.Populate(row);
                entity.es.Connection.Name = es.Connection.Name;
                entity.es.Connection.ConnectionString = es.Connection.ConnectionString;
                entity.Collection = this;
                entity.PropertyChanged += EntityPropertyChanged;
                entities.Add(entity);
            }
            OnListChanged(ListChangedType.Reset, -1);
            return entities.Count > 0;
        }

        internal override void SaveEntities()
        {
            foreach (var entity in deletedEntities)
                entity.SaveHierarchy(es.Connection);
            deletedEntities.Clear();
            foreach (var entity in entities.ToList())
                entity.SaveHierarchy(es.Connection);
        }

        private void EntityPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var index = Visible.IndexOf((T)sender);
            if (index >= 0)
                OnListChanged(ListChangedType.ItemChanged, index);
        }

        private void OnListChanged(ListChangedType type, int index)
        {
            var handler = ListChanged;
            if (handler != null)
                handler(this, new ListChangedEventArgs(type, index));
        }

        internal override IEnumerator GetEntityEnumerator()
        {
            return GetEnumerator();
        }

        public IEnumerator<T> GetEnumerator()
        {
            return Visible.ToList().GetEnumerator();
        }

        #region IList<T>, IList
        public int IndexOf(T item) { return Visible.IndexOf(item); }
        public void Insert(int index, T item) { Attach(item); }
        public void RemoveAt(int index) { Visible[index].MarkAsDeleted(); }
        public void Clear() { MarkAllAsDeleted(); }
        public bool Contains(T item) { return Visible.Contains(item); }
        public void CopyTo(T[] array, int arrayIndex) { Visible.CopyTo(array, arrayIndex); }
        public bool Remove(T item) { var found = Visible.Contains(item); if (found) item.MarkAsDeleted(); return found; }
        public bool IsReadOnly { get { return false; } }
        bool IList.IsFixedSize { get { return false; } }
        object IList.this[int index] { get { return this[index]; } set { throw new NotSupportedException(); } }
        int IList.Add(object value) { Attach((T)value); return Visible.IndexOf((T)value); }
        bool IList.Contains(object value) { return value is T && Contains((T)value); }
        int IList.IndexOf(object value) { return value is T ? IndexOf((T)value) : -1; }
        void IList.Insert(int index, object value) { Insert(index, (T)value); }
        void IList.Remove(object value) { if (value is T) Remove((T)value); }
        void ICollection.CopyTo(Array array, int index) { ((ICollection)Visible).CopyTo(array, index); }
        bool ICollection.IsSynchronized { get { return false; } }
        object ICollection.SyncRoot { get { return this; } }
        #endregion

        #region IBindingList, ICancelAddNew, IRaiseItemChangedEvents
        object IBindingList.AddNew() { return AddNew(); }
        bool IBindingList.AllowNew { get { return true; } }
        bool IBindingList.AllowEdit { get { return true; } }
        bool IBindingList.AllowRemove { get { return true; } }
        bool IBindingList.SupportsChangeNotification { get { return true; } }
        bool IBindingList.SupportsSearching { get { return false; } }
        bool IBindingList.SupportsSorting { get { return false; } }
        bool IBindingList.IsSorted { get { return false; } }
        PropertyDescriptor IBindingList.SortProperty { get { return null; } }
        ListSortDirection IBindingList.SortDirection { get { return ListSortDirection.Ascending; } }
        void IBindingList.AddIndex(PropertyDescriptor property) { }
        void IBindingList.RemoveIndex(PropertyDescriptor property) { }
        void IBindingList.ApplySort(PropertyDescriptor property, ListSortDirection direction) { throw new NotSupportedException(); }
        void IBindingList.RemoveSort() { throw new NotSupportedException(); }
        int IBindingList.Find(PropertyDescriptor property, object key) { throw new NotSupportedException(); }

        void ICancelAddNew.CancelNew(int itemIndex)
        {
            if (itemIndex >= 0 && itemIndex < Visible.Count && Visible[itemIndex].es.IsAdded)
                Visible[itemIndex].MarkAsDeleted();
        }

        void ICancelAddNew.EndNew(int itemIndex) { }
        bool IRaiseItemChangedEvents.RaisesItemChangedEvents { get { return true; } }
        #endregion

        #region ITypedList
        string ITypedList.GetListName(PropertyDescriptor[] listAccessors)
        {
            return GetCollectionName();
        }

        /// <summary>The entity's browsable properties plus the extra (alias) columns the loaded rows hold.</summary>
        PropertyDescriptorCollection ITypedList.GetItemProperties(PropertyDescriptor[] listAccessors)
        {
            var properties = TypeDescriptor.GetProperties(typeof(T), new Attribute[] { BrowsableAttribute.Yes }).Cast<PropertyDescriptor>()
                .Where(p => p.ComponentType != typeof(esEntity) && !typeof(esDynamicQuery).IsAssignableFrom(p.PropertyType)).ToList();
            var first = entities.FirstOrDefault();
            if (first != null)
            {
                foreach (var column in first.GetExtraColumns())
                {
                    if (properties.Any(p => p.Name == column.Key))
                        continue;
                    var name = column.Key;
                    properties.Add(new esPropertyDescriptor(typeof(T), name, column.Value != null ? column.Value.GetType() : typeof(object),
                        component => ((esEntity)component).GetColumn(name),
                        (component, value) => ((esEntity)component).SetColumn(name, value)));
                }
            }
            return new PropertyDescriptorCollection(properties.ToArray());
        }
        #endregion
    }

    public delegate object DynamicGetValue(object component);
    public delegate void DynamicSetValue(object component, object value);

    /// <summary>A bindable property that is not a CLR property: an extra column or a child collection.</summary>
    public class esPropertyDescriptor : PropertyDescriptor
    {
        private readonly Type componentType;
        private readonly Type propertyType;
        private readonly DynamicGetValue getter;
        private readonly DynamicSetValue setter;

        /// <summary>A child collection property of <paramref name="containingEntity"/> holding entities like <paramref name="childEntity"/>.</summary>
        public esPropertyDescriptor(esEntity containingEntity, string name, Type propertyType, esEntity childEntity)
            : base(name, null)
        {
            componentType = containingEntity.GetType();
            this.propertyType = propertyType;
            var property = componentType.GetProperty(name);
            getter = component => property.GetValue(component, null);
        }

        public esPropertyDescriptor(Type componentType, string name, Type propertyType, DynamicGetValue getter, DynamicSetValue setter)
            : base(name, null)
        {
            this.componentType = componentType;
            this.propertyType = propertyType;
            this.getter = getter;
            this.setter = setter;
        }

        public override Type ComponentType { get { return componentType; } }
        public override Type PropertyType { get { return propertyType; } }
        public override bool IsReadOnly { get { return setter == null; } }
        public override bool CanResetValue(object component) { return false; }
        public override void ResetValue(object component) { }
        public override bool ShouldSerializeValue(object component) { return false; }
        public override object GetValue(object component) { return getter(component); }

        public override void SetValue(object component, object value)
        {
            if (setter == null)
                throw new NotSupportedException(Name + " is read-only.");
            setter(component, value);
            OnValueChanged(component, EventArgs.Empty);
        }
    }

    /// <summary>Carries a collection over WCF (the generated XCollectionWCFPacket classes derive from it).</summary>
    [DataContract]
    public class esCollectionWCFPacket<C>
    {
        [DataMember]
        public C Collection;
    }
}
