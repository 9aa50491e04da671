/*
 * Maps rows of planned transaction descriptions in the user data database to EntitySpaces entities
 * and offers static helpers to load, insert and delete them, singly or by their owning planned
 * transaction. Every constructor that takes a KindOfDB hands the connection to
 * DalDBManager.SetConnectionString, and the write helpers open with DbOpenMode.ForWriting. Save
 * runs through DalDBManager.SaveEntityWithRetry, using the RetryOperations flag to pick the path.
 * Helpers that catch exceptions report them through UserContext.Instance.LastErrorMessage and a
 * bool or null result instead of throwing. The UpTo properties lazily load the related Category,
 * CostCenter and PlannedTransaction over this entity's own connection.
 */
using System;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{

	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[DataContract]
	[XmlType("PlannedTransactionDescription")]
	public class PlannedTransactionDescription : esPlannedTransactionDescription
	{
        /// <summary>
        /// Get planned transactions description from PlannedTransactionId
        /// </summary>
        public static PlannedTransactionDescriptionCollection GetCollectionFromPlannedTransactionId(Guid plannedTransactionId, DbOpenMode dbOpenMode = DbOpenMode.Standard)
        {
            // The collection reads from UserDataDB in the caller's mode, so DeleteAssignments can
            // pass ForWriting and delete through the same object.
            var result = new PlannedTransactionDescriptionCollection(KindOfDB.UserDataDB, dbOpenMode);
            result.Query.Where(result.Query.PlannedTransactionId.Equal(plannedTransactionId));
            // When Load returns false the method returns null rather than an empty collection, so
            // callers must check for null before using the result.
            if (result.Query.Load())
            {
                return result;
            }
            return null;
        }

        public static void DeleteAssignments(Guid plannedTransactionId)
        {
            // A null result means no rows matched, so there is nothing to delete; the using block
            // disposes the collection either way.
            using (var descriptions = PlannedTransactionDescription.GetCollectionFromPlannedTransactionId(plannedTransactionId, DbOpenMode.ForWriting))
            {
                if (descriptions != null)
                {
                    // Every loaded row is flagged and then removed in a single Save of the
                    // collection.
                    descriptions.MarkAllAsDeleted();
                    descriptions.Save();
                }
            }
        }

        /// <summary>
        /// Inserts one new description row for the planned transaction, storing type in Flag and
        /// index in Index. It returns false and sets LastErrorMessage if any step throws.
        /// </summary>
        public static bool SaveAssignment(Guid plannedTransactionId, Guid category, string text, Guid? costCenterId, decimal amount, int type, int index)
        {
            // Cleared first so that a message left by an earlier call isn't read as this call's
            // failure.
            UserContext.Instance.LastErrorMessage = string.Empty;
            try
            {
                var item = new PlannedTransactionDescription(KindOfDB.UserDataDB, DbOpenMode.ForWriting); 
                // This is the entity's own AddNew, which only gives the row a fresh Guid key, so
                // repeated calls with the same arguments create separate rows.
                item.AddNew();
                item.PlannedTransactionId = plannedTransactionId;
                item.CategoryId = category;
                item.Comment = text;
                item.CostCenterId = costCenterId;
                item.Amount = amount;
                item.Flag = type;
                item.Index = index;
                item.Save();
                return true;
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed; callers learn of it only through the
                // false result and LastErrorMessage.
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// True makes Save go through the retry helper. Save clears it for the duration of that
        /// call and restores it afterwards.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Leaves the connection unset. CreateInstance and the DeleteOptimistic helpers build
        /// entities this way.
        /// </summary>
        public PlannedTransactionDescription()
        {
        }

        public PlannedTransactionDescription(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.Standard);
        }

        public PlannedTransactionDescription(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Add new item with a new primary key
        /// </summary>
        public virtual void AddNew()
        {
            // Only the key is assigned; no other field is reset.
            PlannedTransactionDescriptionId = Guid.NewGuid();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get { return base.Debug; }
        }

        /// <summary>
        /// The returned instance has no connection configured by this class.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new PlannedTransactionDescription();
        }

        /// <summary>
        /// Save entity (with retry)
        /// </summary>
        public override void Save()
        {
            // The flag is cleared before the helper runs, so any Save on this entity during that
            // call goes straight to base.Save instead of re-entering the helper.
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Restored in finally so that a thrown exception doesn't leave the entity
                    // skipping the retry path on later saves.
                    RetryOperations = true;
                }
            }
            else
            {
                // Reached while the retry helper is running, or when a caller has set
                // RetryOperations to false.
                base.Save();
            }
        }

        /// <summary>
        /// Get planned transaction description from primary key
        /// </summary>
        public static PlannedTransactionDescription Load(Guid plannedTransactionDescriptionId, DbOpenMode dbOpenMode = DbOpenMode.Standard)
        {
            UserContext.Instance.LastErrorMessage = "";

            var item = new PlannedTransactionDescription(KindOfDB.UserDataDB, dbOpenMode);
            try
            {
                // A missing row gives null with an empty LastErrorMessage, while an exception
                // gives null with the message set, so callers can tell the two apart.
                if (item.LoadByPrimaryKey(plannedTransactionDescriptionId))
                {
                    return item;
                }

                return null;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Deletes the row with the given key. It returns false with Strings.String1 as the message
        /// when the key isn't found, and false with the exception message on failure.
        /// </summary>
        public static bool Delete(Guid plannedTransactionDescriptionId)
        {
            UserContext.Instance.LastErrorMessage = "";

            var item = new PlannedTransactionDescription(KindOfDB.UserDataDB, DbOpenMode.ForWriting);
            try
            {
                if (item.LoadByPrimaryKey(plannedTransactionDescriptionId))
                {
                    item.MarkAsDeleted();
                    item.Save();
                    return true;
                }

                UserContext.Instance.LastErrorMessage = Strings.String1;
                return false;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        public static void DeleteOptimistic(Guid plannedTransactionDescriptionId)
        {
            // Deletes without reading the row first: AcceptChanges makes the key-only object look
            // like an unchanged loaded row, so MarkAsDeleted can flag it. No connection is set
            // here, and exceptions propagate to the caller.
            var item = new PlannedTransactionDescription { PlannedTransactionDescriptionId = plannedTransactionDescriptionId };
            item.AcceptChanges();
            item.MarkAsDeleted();
            item.Save();
        }

        public static void DeleteOptimistic(Guid plannedTransactionDescriptionId, esSqlAccessType sqlAccessType)
        {
            var item = new PlannedTransactionDescription { PlannedTransactionDescriptionId = plannedTransactionDescriptionId };
            item.AcceptChanges();
            item.MarkAsDeleted();
            // This calls the base overload that takes an access type; the class overrides only the
            // parameterless Save.
            item.Save(sqlAccessType);
        }

        public static implicit operator PlannedTransactionDescriptionProxyStub(PlannedTransactionDescription entity)
        {
            return new PlannedTransactionDescriptionProxyStub(entity);
        }

        [XmlIgnore]
        public Category UpToCategoryByCategoryId
        {
            get
            {
                // With lazy loading disabled this returns null even when a related object is
                // already cached.
                if (base.es.IsLazyLoadDisabled)
                {
                    return null;
                }

                // Loaded at most once. The cached object is kept until the setter replaces it,
                // even if CategoryId is later changed directly.
                if (_UpToCategoryByCategoryId == null && CategoryId.HasValue)
                {
                    _UpToCategoryByCategoryId = new Category();
                    // Copying the name and connection string makes the related row come from the
                    // same database and open mode as this entity.
                    _UpToCategoryByCategoryId.es.Connection.Name = base.es.Connection.Name;
                    _UpToCategoryByCategoryId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    // The new object is registered with the base under the property's name before
                    // the query runs.
                    base.SetPreSave("UpToCategoryByCategoryId", _UpToCategoryByCategoryId);
                    _UpToCategoryByCategoryId.Query.Where(_UpToCategoryByCategoryId.Query.CategoryId == CategoryId);
                    _UpToCategoryByCategoryId.Query.Load();
                }

                return _UpToCategoryByCategoryId;
            }
            set
            {
                // The old registration is removed first, so only the value being assigned, or
                // none, stays registered.
                base.RemovePreSave("UpToCategoryByCategoryId");

                // Assigning null clears both the foreign key and the cached object.
                if (value == null)
                {
                    CategoryId = null;
                    _UpToCategoryByCategoryId = null;
                    return;
                }

                // The foreign key is taken from the assigned object, so the two stay consistent.
                CategoryId = value.CategoryId;
                _UpToCategoryByCategoryId = value;
                base.SetPreSave("UpToCategoryByCategoryId", _UpToCategoryByCategoryId);
            }
        }

        [XmlIgnore]
        public CostCenter UpToCostCenterByCostCenterId
        {
            get
            {
                // Same rule as the category property: disabled lazy loading yields null.
                if (base.es.IsLazyLoadDisabled)
                {
                    return null;
                }

                // Runs only when CostCenterId has a value; otherwise the property stays null.
                if (_UpToCostCenterByCostCenterId == null && CostCenterId.HasValue)
                {
                    _UpToCostCenterByCostCenterId = new CostCenter();
                    _UpToCostCenterByCostCenterId.es.Connection.Name = base.es.Connection.Name;
                    _UpToCostCenterByCostCenterId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    base.SetPreSave("UpToCostCenterByCostCenterId", _UpToCostCenterByCostCenterId);
                    _UpToCostCenterByCostCenterId.Query.Where(_UpToCostCenterByCostCenterId.Query.CostCenterId == CostCenterId);
                    _UpToCostCenterByCostCenterId.Query.Load();
                }

                return _UpToCostCenterByCostCenterId;
            }
            set
            {
                // The setter follows the category pattern: unregister, copy the key or clear it,
                // then re-register.
                base.RemovePreSave("UpToCostCenterByCostCenterId");

                if (value == null)
                {
                    CostCenterId = null;
                    _UpToCostCenterByCostCenterId = null;
                    return;
                }

                CostCenterId = value.CostCenterId;
                _UpToCostCenterByCostCenterId = value;
                base.SetPreSave("UpToCostCenterByCostCenterId", _UpToCostCenterByCostCenterId);
            }
        }

        [XmlIgnore]
        public PlannedTransaction UpToPlannedTransactionByPlannedTransactionId
        {
            get
            {
                // Disabled lazy loading yields null here as well.
                if (base.es.IsLazyLoadDisabled)
                {
                    return null;
                }

                // The planned transaction is loaded over this entity's connection and cached on
                // first access.
                if (_UpToPlannedTransactionByPlannedTransactionId == null && PlannedTransactionId.HasValue)
                {
                    _UpToPlannedTransactionByPlannedTransactionId = new PlannedTransaction();
                    _UpToPlannedTransactionByPlannedTransactionId.es.Connection.Name = base.es.Connection.Name;
                    _UpToPlannedTransactionByPlannedTransactionId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    base.SetPreSave("UpToPlannedTransactionByPlannedTransactionId", _UpToPlannedTransactionByPlannedTransactionId);
                    _UpToPlannedTransactionByPlannedTransactionId.Query.Where(_UpToPlannedTransactionByPlannedTransactionId.Query.PlannedTransactionId == PlannedTransactionId);
                    _UpToPlannedTransactionByPlannedTransactionId.Query.Load();
                }

                return _UpToPlannedTransactionByPlannedTransactionId;
            }
            set
            {
                // Assigning null clears PlannedTransactionId, which detaches this description from
                // its planned transaction.
                base.RemovePreSave("UpToPlannedTransactionByPlannedTransactionId");

                if (value == null)
                {
                    PlannedTransactionId = null;
                    _UpToPlannedTransactionByPlannedTransactionId = null;
                    return;
                }

                PlannedTransactionId = value.PlannedTransactionId;
                _UpToPlannedTransactionByPlannedTransactionId = value;
                base.SetPreSave("UpToPlannedTransactionByPlannedTransactionId", _UpToPlannedTransactionByPlannedTransactionId);
            }
        }
	}
}
