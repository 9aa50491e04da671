/*
 * Represents one cost center row of the user-data database, tied to the current mandator from
 * UserContext. Static helpers load that mandator's cost centers, sorted by name, into WinForms
 * controls or a DataTable, and also insert, rename, validate and delete rows. The list fillers and
 * Validate all start from NewCostCenterCollectionOfMandator and then call Query.Load. Entity
 * writes in Insert, Update and Delete go through the Save override, which sends the first call to
 * DalDBManager.SaveEntityWithRetry. Three child collections keyed by CostCenterId are created
 * lazily on this entity's connection and saved after it, while the Mandator parent is saved before
 * it and its key is copied in ApplyPreSaveKeys.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    using System;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    using EntitySpaces.Core;
    using EntitySpaces.Interfaces;

    using ZalroRix.Shared.DAL.DalShared;
    using ZalroRix.Shared.Core;

    [Serializable]
    [DebuggerDisplay("Data = {Debug}")]
    [XmlType("CostCenter")]
    [System.Runtime.Serialization.DataContract]
    public class CostCenter : esCostCenter
    {
        /// <summary>
        /// These three caches stay null until the matching collection property getter first runs,
        /// and that property's setter resets them to null.
        /// </summary>
        private AccountTransactionDescriptionCollection _AccountTransactionDescriptionCollectionByCostCenterId;
        private CategoryRouleCollection _CategoryRouleCollectionByCostCenterId;
        private PlannedTransactionDescriptionCollection _PlannedTransactionDescriptionCollectionByCostCenterId;

        #region

        /// <summary>
        /// List and combo boxes without a DisplayMember show an item's ToString, so the fill
        /// helpers below display each cost center by its Name.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Builds, but does not load, a read-only collection whose query is limited to
        /// UserContext.Instance.CurrentMandatorId and is optionally sorted by Name. Callers can add
        /// more Where conditions before calling Query.Load.
        /// </summary>
        public static CostCenterCollection NewCostCenterCollectionOfMandator(bool orderByName = false)
        {
            var coll = new CostCenterCollection(KindOfDB.UserData);
            coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            if (orderByName)
            {
                coll.Query.OrderBy(coll.Query.Name.Ascending);
            }
            return coll;
        }

        /// <summary>
        /// Appends the current mandator's cost centers, sorted by name, as CostCenter objects.
        /// Unlike the list box fillers it does not clear existing items first, and it adds nothing
        /// when the load finds no rows.
        /// </summary>
        public static void FillCombo(System.Windows.Forms.ComboBox comboBox)
        {
            var coll = NewCostCenterCollectionOfMandator(true);
            if (coll.Query.Load())
            {
                foreach (CostCenter entity in coll)
                {
                    comboBox.Items.Add(entity);
                }
            }
        }

        /// <summary>
        /// Reloads the list and selects the item whose CostCenterId equals guidFocus. When no item
        /// matches, or the load finds no rows, the list is left without a selection because it was
        /// just cleared.
        /// </summary>
        public static void FillListBox(System.Windows.Forms.ListBox listBox, System.Guid guidFocus)
        {
            listBox.Items.Clear();
            var coll = NewCostCenterCollectionOfMandator(true);
            // Stays -1 unless some loaded item's id equals guidFocus.
            var foundIndex = -1;
            System.Int32 itemIndex;

            if (coll.Query.Load())
            {
                foreach (CostCenter entity in coll)
                {
                    itemIndex = listBox.Items.Add(entity);
                    if (guidFocus == entity.CostCenterId.Value)
                    {
                        foundIndex = itemIndex;
                    }
                }
                if (foundIndex != -1)
                {
                    listBox.SelectedIndex = foundIndex;
                }
            }
        }

        /// <summary>
        /// Rebuilds the checked list but keeps the user's choices. It collects the ids of unchecked
        /// items before clearing, and after reloading it checks every item whose id is not in that
        /// list. On a first call with an empty list everything is checked, and cost centers added
        /// since the last call also come up checked. Example: items A (checked) and B (unchecked)
        /// become a placeholder plus A, B and a new C, with only B left unchecked.
        /// </summary>
        public static void FillCheckedListBox(System.Windows.Forms.CheckedListBox listBox)
        {
            var zuweisungsliste = new List<Guid>();
            System.Int32 itemIndex;

            // The check state must be read first, because Items.Clear below discards it.
            for (Int32 Index = 0; Index < listBox.Items.Count; Index++)
            {
                CostCenter entity = listBox.Items[Index] as CostCenter;
                if (listBox.GetItemChecked(Index) == false)
                {
                    zuweisungsliste.Add(entity.CostCenterId.Value);
                }
            }

            listBox.Items.Clear();

            // A placeholder entry with CostCenterId Guid.Empty always goes first. It is only
            // shown, never saved, and it is checked unless it was unchecked before the rebuild.
            CostCenter blankEntity = new CostCenter();
            blankEntity.CostCenterId = Guid.Empty;
            blankEntity.Name = Strings.String32;
            itemIndex = listBox.Items.Add(blankEntity);
            if (zuweisungsliste.Contains(Guid.Empty) == false)
            {
                listBox.SetItemChecked(itemIndex, true);
            }


            var coll = NewCostCenterCollectionOfMandator(true);

            if (coll.Query.Load())
            {
                foreach (CostCenter entity in coll)
                {
                    itemIndex = listBox.Items.Add(entity);

                    if (zuweisungsliste.Contains(entity.CostCenterId.Value) == false)
                    {
                        listBox.SetItemChecked(itemIndex, true);
                    }
                }
            }
        }

        /// <summary>
        /// Reloads the list and restores a selection by position. Index -1 leaves nothing selected,
        /// an index at or past the last item selects the last one, and any other index is selected
        /// as given. Example: with 5 rows, index 7 selects row 4 and index 2 selects row 2. When
        /// the load finds no rows, the list stays empty and no selection is set.
        /// </summary>
        public static void FillListBox(System.Windows.Forms.ListBox listBox, System.Int32 index)
        {
            listBox.Items.Clear();
            var coll = NewCostCenterCollectionOfMandator(true);

            if (coll.Query.Load())
            {
                foreach (CostCenter entity in coll)
                {
                    listBox.Items.Add(entity);
                }
                if (index != -1)
                {
                    if (index >= listBox.Items.Count - 1)
                    {
                        listBox.SelectedIndex = listBox.Items.Count - 1;
                    }
                    else
                    {
                        listBox.SelectedIndex = index;
                    }
                }
            }
        }

        /// <summary>
        /// Replaces the table's rows with a leading row holding Guid.Empty and the caller's
        /// keineZuweisung text, then adds one row per cost center sorted by name. The table must
        /// already have columns named 'CostCenterId' and 'CostCenter'.
        /// </summary>
        public static void FillDataTable(DataTable dataTable, string keineZuweisung)
        {
            dataTable.Rows.Clear();

            DataRow dataRow = dataTable.NewRow();
            dataRow["CostCenterId"] = System.Guid.Empty;
            dataRow["CostCenter"] = keineZuweisung;
            dataTable.Rows.Add(dataRow);

            var coll = NewCostCenterCollectionOfMandator(true);

            if (coll.Query.Load())
            {
                foreach (CostCenter entity in coll)
                {
                    dataRow = dataTable.NewRow();
                    dataRow["CostCenterId"] = entity.CostCenterId;
                    dataRow["CostCenter"] = entity.Name;
                    dataTable.Rows.Add(dataRow);
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Creates a cost center with a fresh Guid key and returns that key. The KindOfDB
        /// constructor supplies the current mandator's id, so only Name is set here. Any exception,
        /// including a failed save, is swallowed and reported as Guid.Empty.
        /// </summary>
        public static Guid Insert(string name)
        {
            try
            {
                CostCenter entity = new CostCenter(KindOfDB.UserData, DbOpenMode.WriteLazySave);
                entity.AddNew();
                entity.Name = name;
                entity.Save();
                return entity.CostCenterId.Value;
            }
            catch
            {
                // Do Nothing
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Renames the cost center with key guid and returns that key. It returns Guid.Empty both
        /// when no row has that key and when any exception is thrown.
        /// </summary>
        public static Guid Update(Guid guid, string name)
        {
            try
            {
                CostCenter entity = new CostCenter(KindOfDB.UserData, DbOpenMode.WriteLazySave);
                if (entity.LoadByPrimaryKey(guid))
                {
                    entity.Name = name;
                    entity.Save();
                    return entity.CostCenterId.Value;
                }
                else
                {
                    return Guid.Empty;
                }
            }
            catch
            {
                // Do Nothing
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Sets a MandatorId filter from mandatorNr on the query, then loads through the LoadAll
        /// override, which goes through DalDBManager.LoadAllWithRetry. Every loaded row is marked
        /// deleted, and all of them are written in one collection Save. Nothing is saved when the
        /// load returns false, and the using block disposes the collection afterwards.
        /// </summary>
        public static void DeleteAll(int mandatorNr)
        {
            using (var coll = new CostCenterCollection(KindOfDB.UserData, DbOpenMode.WriteLazySave))
            {
                coll.Query.Where(coll.Query.MandatorId.Equal(mandatorNr));
                if (coll.LoadAll())
                {
                    coll.MarkAllAsDeleted();
                    coll.Save();
                }
            }
        }

        /// <summary>
        /// Returns true when the load finds no cost center of the current mandator whose id differs
        /// from guid and whose Name equals name. Because the row's own id is excluded, keeping a
        /// row's current name still passes. Any exception returns false, the same result as a
        /// clash.
        /// </summary>
        public static bool Validate(Guid guid, string name)
        {
            try
            {
                // Left unsorted, since only whether a row exists matters.
                var coll = NewCostCenterCollectionOfMandator();
                coll.Query.Where(coll.Query.CostCenterId.NotEqual(guid));
                coll.Query.Where(coll.Query.Name.Equal(name));
                if (coll.Query.Load())
                {
                    return false;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                // Do Nothing
                return false;
            }
        }

        #endregion


        /// <summary>
        /// Guards Save against re-entry. True sends the next Save through SaveEntityWithRetry, and
        /// false sends it straight to base.Save.
        /// </summary>
        public Boolean RetryOperations = true;

        /// <summary>
        /// Sets no connection and no MandatorId. CreateInstance and DeleteOptimistic use this form.
        /// </summary>
        public CostCenter()
        {

        }

        /// <summary>
        /// Opens the given database read-only and sets the current mandator. Use the two-argument
        /// form when the entity must be saved.
        /// </summary>
        public CostCenter(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
            Initialize();
        }

        public CostCenter(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }

        /// <summary>
        /// Every entity made through the KindOfDB constructors starts with the current mandator's
        /// id, and this is where Insert gets its MandatorId.
        /// </summary>
        private void Initialize()
        {
            this.MandatorId = UserContext.Instance.CurrentMandatorId;
        }

        /// <summary>
        /// Only assigns a fresh Guid key. Insert relies on this for the key it returns.
        /// </summary>
        public virtual void AddNew()
        {
            this.CostCenterId = System.Guid.NewGuid();
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        /// <summary>
        /// Returns a bare instance from the parameterless constructor, so no connection string or
        /// mandator id is set on it here.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new CostCenter();
        }

        /// <summary>
        /// The first call clears RetryOperations and hands this entity to
        /// DalDBManager.SaveEntityWithRetry. If that helper calls Save again, the cleared flag
        /// sends the nested call to base.Save instead of recursing. The finally block restores the
        /// flag even when saving throws, so the next Save takes the retry path again.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        #region

        /// <summary>
        /// Returns the entity, or null. LastErrorMessage is cleared first so callers can tell 'not
        /// found' (null, empty message) from a failure (null, exception message set and logged).
        /// </summary>
        public static CostCenter Load(Guid costCenterId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            var entity = new CostCenter(KindOfDB.UserData, dbOpenMode);
            try
            {
                if (entity.LoadByPrimaryKey(costCenterId))
                {
                    return entity;
                }
                else
                {
                    return null;
                }
            }
            catch (System.Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads the row on a write connection, marks it deleted and saves it through the Save
        /// override. It returns false when the key is not found, with LastErrorMessage set to
        /// Strings.String1, and false on failure, with the exception message set and logged. True
        /// leaves the message empty.
        /// </summary>
        public static bool Delete(Guid costCenterId)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            var entity = new CostCenter(KindOfDB.UserData, DbOpenMode.WriteLazySave);
            try
            {
                if (entity.LoadByPrimaryKey(costCenterId))
                {
                    entity.MarkAsDeleted();
                    entity.Save();
                    return true;
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
                }
            }
            catch (System.Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Deletes by key without reading the row first. AcceptChanges makes the key-only object
        /// look like an unchanged existing row, which MarkAsDeleted then turns into a delete. It
        /// uses the parameterless constructor, so there is no SetConnectionString call and no
        /// mandator id, and exceptions are not caught.
        /// </summary>
        public static void DeleteOptimistic(Guid costCenterId)
        {
            var entity = new CostCenter()
            {
                CostCenterId = costCenterId
            };
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <summary>
        /// Performs the same key-only delete, but calls the base Save overload that takes an access
        /// type rather than this class's Save override, so the RetryOperations path is not entered
        /// here.
        /// </summary>
        public static void DeleteOptimistic(Guid costCenterId, esSqlAccessType sqlAccessType)
        {
            var entity = new CostCenter()
            {
                CostCenterId = costCenterId
            };
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }

        /// <summary>
        /// Lets a CostCenter be passed wherever a CostCenterProxyStub is expected by wrapping it in
        /// a new stub.
        /// </summary>
        public static implicit operator CostCenterProxyStub(CostCenter entity)
        {
            return new CostCenterProxyStub(entity);
        }

        #endregion

        #region Class Property Declarations

        #endregion

        #region

        #region

        /// <summary>
        /// Describes for prefetching how AccountTransactionDescription rows join to this table.
        /// Both sides use the single CostCenterId column, and the delegate builds the join.
        /// </summary>
        static public esPrefetchMap Prefetch_AccountTransactionDescriptionCollectionByCostCenterId
        {
            get
            {
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = AccountTransactionDescriptionCollectionByCostCenterId_Delegate;
                map.PropertyName = "AccountTransactionDescriptionCollectionByCostCenterId";
                map.MyColumnName = "CostCenterId";
                map.ParentColumnName = "CostCenterId";
                map.IsMultiPartKey = false;
                return map;
            }
        }

        /// <summary>
        /// Adds one level to a prefetch join chain. If data.You is set it is the query from the
        /// previous level; otherwise a new aliased child query is made, and it becomes Root on the
        /// first level. Root is inner-joined to a new aliased CostCenter query on CostCenterId, and
        /// that parent query is left in data.You for the next level to join onto.
        /// </summary>
        static private void AccountTransactionDescriptionCollectionByCostCenterId_Delegate(esPrefetchParameters data)
        {
            CostCenterQuery parent = new CostCenterQuery(data.NextAlias());
            AccountTransactionDescriptionQuery me = data.You != null ? data.You as AccountTransactionDescriptionQuery : new AccountTransactionDescriptionQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

            data.Root.InnerJoin(parent).On(parent.CostCenterId == me.CostCenterId);

            data.You = parent;
        }

        /// <summary>
        /// Holds the child rows whose CostCenterId equals this key. The collection is created on
        /// first access with this entity's connection name and string and registered for post-save,
        /// so it is written after this row. Rows are loaded only when CostCenterId has a value and
        /// lazy loading is enabled. The setter accepts only null, which drops the cache and its
        /// post-save hook so the next get builds and loads it again.
        /// </summary>
        [XmlIgnore]
        public AccountTransactionDescriptionCollection AccountTransactionDescriptionCollectionByCostCenterId
        {
            get
            {
                if (_AccountTransactionDescriptionCollectionByCostCenterId == null)
                {
                    _AccountTransactionDescriptionCollectionByCostCenterId = new AccountTransactionDescriptionCollection();
                    _AccountTransactionDescriptionCollectionByCostCenterId.es.Connection.Name = this.es.Connection.Name;
                    _AccountTransactionDescriptionCollectionByCostCenterId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    this.SetPostSave("AccountTransactionDescriptionCollectionByCostCenterId", _AccountTransactionDescriptionCollectionByCostCenterId);

                    if (CostCenterId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _AccountTransactionDescriptionCollectionByCostCenterId.Query.Where(_AccountTransactionDescriptionCollectionByCostCenterId.Query.CostCenterId == this.CostCenterId);
                            _AccountTransactionDescriptionCollectionByCostCenterId.Query.Load();
                        }

                        // Auto-hook up the collection so it gets deep saved
                        _AccountTransactionDescriptionCollectionByCostCenterId.fks.Add("CostCenterId", this.CostCenterId);
                    }
                }

                return _AccountTransactionDescriptionCollectionByCostCenterId;
            }

            set
            {
                // Any non-null value throws, so the collection can only be reset, not replaced.
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_AccountTransactionDescriptionCollectionByCostCenterId != null)
                {
                    this.RemovePostSave("AccountTransactionDescriptionCollectionByCostCenterId");
                    _AccountTransactionDescriptionCollectionByCostCenterId = null;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Works like the AccountTransactionDescription prefetch map, but for CategoryRoule rows
        /// joined on CostCenterId.
        /// </summary>
        static public esPrefetchMap Prefetch_CategoryRouleCollectionByCostCenterId
        {
            get
            {
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = CategoryRouleCollectionByCostCenterId_Delegate;
                map.PropertyName = "CategoryRouleCollectionByCostCenterId";
                map.MyColumnName = "CostCenterId";
                map.ParentColumnName = "CostCenterId";
                map.IsMultiPartKey = false;
                return map;
            }
        }

        /// <summary>
        /// Builds the same join step as the AccountTransactionDescription delegate, with a
        /// CategoryRoule query as the child side.
        /// </summary>
        static private void CategoryRouleCollectionByCostCenterId_Delegate(esPrefetchParameters data)
        {
            CostCenterQuery parent = new CostCenterQuery(data.NextAlias());
            CategoryRouleQuery me = data.You != null ? data.You as CategoryRouleQuery : new CategoryRouleQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

            data.Root.InnerJoin(parent).On(parent.CostCenterId == me.CostCenterId);

            data.You = parent;
        }

        /// <summary>
        /// Works like AccountTransactionDescriptionCollectionByCostCenterId, but for CategoryRoule
        /// rows: lazy creation, post-save registration, a load only with a key and lazy loading
        /// enabled, and a setter that accepts only null.
        /// </summary>
        [XmlIgnore]
        public CategoryRouleCollection CategoryRouleCollectionByCostCenterId
        {
            get
            {
                if (_CategoryRouleCollectionByCostCenterId == null)
                {
                    _CategoryRouleCollectionByCostCenterId = new CategoryRouleCollection();
                    _CategoryRouleCollectionByCostCenterId.es.Connection.Name = this.es.Connection.Name;
                    _CategoryRouleCollectionByCostCenterId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    this.SetPostSave("CategoryRouleCollectionByCostCenterId", _CategoryRouleCollectionByCostCenterId);

                    if (CostCenterId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _CategoryRouleCollectionByCostCenterId.Query.Where(_CategoryRouleCollectionByCostCenterId.Query.CostCenterId == this.CostCenterId);
                            _CategoryRouleCollectionByCostCenterId.Query.Load();
                        }

                        // Auto-hook up the collection so it gets deep saved
                        _CategoryRouleCollectionByCostCenterId.fks.Add("CostCenterId", this.CostCenterId);
                    }
                }

                return _CategoryRouleCollectionByCostCenterId;
            }

            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_CategoryRouleCollectionByCostCenterId != null)
                {
                    this.RemovePostSave("CategoryRouleCollectionByCostCenterId");
                    _CategoryRouleCollectionByCostCenterId = null;
                }
            }
        }

        #endregion

        #region

        /// <summary>
        /// Works like the AccountTransactionDescription prefetch map, but for
        /// PlannedTransactionDescription rows joined on CostCenterId.
        /// </summary>
        static public esPrefetchMap Prefetch_PlannedTransactionDescriptionCollectionByCostCenterId
        {
            get
            {
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = PlannedTransactionDescriptionCollectionByCostCenterId_Delegate;
                map.PropertyName = "PlannedTransactionDescriptionCollectionByCostCenterId";
                map.MyColumnName = "CostCenterId";
                map.ParentColumnName = "CostCenterId";
                map.IsMultiPartKey = false;
                return map;
            }
        }

        /// <summary>
        /// Builds the same join step as the AccountTransactionDescription delegate, with a
        /// PlannedTransactionDescription query as the child side.
        /// </summary>
        static private void PlannedTransactionDescriptionCollectionByCostCenterId_Delegate(esPrefetchParameters data)
        {
            CostCenterQuery parent = new CostCenterQuery(data.NextAlias());
            PlannedTransactionDescriptionQuery me = data.You != null ? data.You as PlannedTransactionDescriptionQuery : new PlannedTransactionDescriptionQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

            data.Root.InnerJoin(parent).On(parent.CostCenterId == me.CostCenterId);

            data.You = parent;
        }

        /// <summary>
        /// Works like AccountTransactionDescriptionCollectionByCostCenterId, but for
        /// PlannedTransactionDescription rows, with the same lazy creation, post-save hook and
        /// null-only setter.
        /// </summary>
        [XmlIgnore]
        public PlannedTransactionDescriptionCollection PlannedTransactionDescriptionCollectionByCostCenterId
        {
            get
            {
                if (_PlannedTransactionDescriptionCollectionByCostCenterId == null)
                {
                    _PlannedTransactionDescriptionCollectionByCostCenterId = new PlannedTransactionDescriptionCollection();
                    _PlannedTransactionDescriptionCollectionByCostCenterId.es.Connection.Name = this.es.Connection.Name;
                    _PlannedTransactionDescriptionCollectionByCostCenterId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    this.SetPostSave("PlannedTransactionDescriptionCollectionByCostCenterId", _PlannedTransactionDescriptionCollectionByCostCenterId);

                    if (CostCenterId.HasValue)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            _PlannedTransactionDescriptionCollectionByCostCenterId.Query.Where(_PlannedTransactionDescriptionCollectionByCostCenterId.Query.CostCenterId == this.CostCenterId);
                            _PlannedTransactionDescriptionCollectionByCostCenterId.Query.Load();
                        }

                        // Auto-hook up the collection so it gets deep saved
                        _PlannedTransactionDescriptionCollectionByCostCenterId.fks.Add("CostCenterId", this.CostCenterId);
                    }
                }

                return _PlannedTransactionDescriptionCollectionByCostCenterId;
            }

            set
            {
                if (value != null)
                    throw new Exception("'value' Must be null");

                if (_PlannedTransactionDescriptionCollectionByCostCenterId != null)
                {
                    this.RemovePostSave("PlannedTransactionDescriptionCollectionByCostCenterId");
                    _PlannedTransactionDescriptionCollectionByCostCenterId = null;
                }
            }
        }

        #endregion

        /// <summary>
        /// Gets the parent Mandator for MandatorId, loaded on first access and registered for
        /// pre-save so the parent is written before this row. When lazy loading is disabled the
        /// getter returns null, even if a parent was cached or assigned earlier.
        /// </summary>
        [XmlIgnore]
        public Mandator UpToMandatorByMandatorId
        {
            get
            {
                if (this.es.IsLazyLoadDisabled)
                {
                    return null;
                }

                if (_UpToMandatorByMandatorId == null && MandatorId.HasValue)
                {
                    _UpToMandatorByMandatorId = new Mandator();
                    _UpToMandatorByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    _UpToMandatorByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
                    _UpToMandatorByMandatorId.Query.Where(_UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
                    _UpToMandatorByMandatorId.Query.Load();

                }

                return _UpToMandatorByMandatorId;
            }

            // The old pre-save hook is removed first, so at most one stays registered. A Mandator
            // value copies its MandatorId and is registered again, while null clears both
            // MandatorId and the cache.
            set
            {
                this.RemovePreSave("UpToMandatorByMandatorId");

                if (value == null)
                {
                    this.MandatorId = null;
                    _UpToMandatorByMandatorId = null;
                }
                else
                {
                    this.MandatorId = value.MandatorId;
                    _UpToMandatorByMandatorId = value;
                    this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
                }

            }
        }

        /// <summary>
        /// Maps a prefetch property name to its collection through the property getter, which
        /// creates the collection and may load it. Any other name yields null.
        /// </summary>
        protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
        {
            esEntityCollectionBase coll = null;

            switch (name)
            {
                case "AccountTransactionDescriptionCollectionByCostCenterId":
                    coll = this.AccountTransactionDescriptionCollectionByCostCenterId;
                    break;
                case "CategoryRouleCollectionByCostCenterId":
                    coll = this.CategoryRouleCollectionByCostCenterId;
                    break;
                case "PlannedTransactionDescriptionCollectionByCostCenterId":
                    coll = this.PlannedTransactionDescriptionCollectionByCostCenterId;
                    break;

            }

            return coll;
        }

        /// <summary>
        /// Describes the three child collection properties, each with its collection type and a new
        /// instance of its element type.
        /// </summary>
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            return new List<esPropertyDescriptor>
            {
                new esPropertyDescriptor(this, "AccountTransactionDescriptionCollectionByCostCenterId", typeof(AccountTransactionDescriptionCollection), new AccountTransactionDescription()),
                new esPropertyDescriptor(this, "CategoryRouleCollectionByCostCenterId", typeof(CategoryRouleCollection), new CategoryRoule()),
                new esPropertyDescriptor(this, "PlannedTransactionDescriptionCollectionByCostCenterId", typeof(PlannedTransactionDescriptionCollection), new PlannedTransactionDescription())
            };
        }

        /// <summary>
        /// Runs before this row is written. Unless the row is being deleted, it copies the key of
        /// an assigned or loaded parent Mandator into MandatorId, so a parent saved first in the
        /// pre-save step passes its key on.
        /// </summary>
        protected override void ApplyPreSaveKeys()
        {
            if (!this.es.IsDeleted && this._UpToMandatorByMandatorId != null)
            {
                this.MandatorId = this._UpToMandatorByMandatorId.MandatorId;
            }
        }

        #endregion
    }
}
