/*
 * Stores and manages the links between users and contracts in the UserData database, built on
 * EntitySpaces. Static helpers replace one side of the link set in a single call, check whether
 * the current user holds a contract, and load or delete one row by its user and contract key. Save
 * is routed through DalDBManager's retry wrapper and guarded by the RetryOperations flag. The
 * related Contract and User are loaded lazily and registered as pre-save entities, so
 * ApplyPreSaveKeys can copy their keys into this row before it is written.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable, XmlType("UserContract"), DataContract, DebuggerDisplay("Data = {Debug}")]
    public class UserContract : esUserContract
    {
        /// <summary>
        /// Result of GetUserContractStatus. ContractMissing is returned only for a contract id of
        /// 0, and no query is run for it.
        /// </summary>
        public enum UserContractStatus
        {
            ContractMissing,
            NoPermission,
            OK
        }

        /// <summary>
        /// Replaces every user linked to a contract with the users in items, taking each item's Id
        /// as a UserId. The old rows are loaded read-write, marked deleted and saved first. Only
        /// after that are the new rows added and saved in a second call. An empty items array
        /// leaves the contract with no users. If the second save throws, the deletions from the
        /// first save have already been written.
        /// </summary>
        public static void SaveUsersForContractId(int nContractId, PropertyListBoxItem[] items)
        {
            UserContractCollection collection = new UserContractCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);

            collection.Query.Where(collection.Query.ContractId.Equal(nContractId));

            // Load returns false when the contract has no links. In that case there is nothing to
            // delete and the first save is skipped.
            if (collection.Query.Load())
            {
                collection.MarkAllAsDeleted();
                collection.Save();
            }

            foreach (PropertyListBoxItem item in items)
            {
                UserContract userContract = collection.AddNew();

                userContract.ContractId = nContractId;
                userContract.UserId = item.Id;
            }

            // Inserts the rows added above. With no items this save has nothing to write.
            collection.Save();
        }

        /// <summary>
        /// Does the same as SaveUsersForContractId from the user's side: it removes every contract
        /// linked to the user, then links the user to each item's Id as a ContractId. Example: with
        /// existing links (5, 10) and (5, 11) and items with Ids 11 and 12, both old rows are
        /// deleted and rows (5, 11) and (5, 12) are inserted.
        /// </summary>
        public static void SaveContractsForUserId(int nUserId, PropertyListBoxItem[] items)
        {
            UserContractCollection collection = new UserContractCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);

            collection.Query.Where(collection.Query.UserId.Equal(nUserId));

            if (collection.Query.Load())
            {
                collection.MarkAllAsDeleted();
                collection.Save();
            }

            foreach (PropertyListBoxItem item in items)
            {
                UserContract userContract = collection.AddNew();

                userContract.ContractId = item.Id;
                userContract.UserId = nUserId;
            }

            collection.Save();
        }

        /// <summary>
        /// Checks whether the signed-in user from UserContext has a link row for the contract. The
        /// two Where calls are combined, so only a row matching both the contract and the user
        /// counts. For contract 7 and current user 3, a row (3, 7) gives OK and anything else gives
        /// NoPermission.
        /// </summary>
        public static UserContractStatus GetUserContractStatus(int contractId)
        {
            // A zero id means no contract and is answered without a query.
            if (contractId == 0)
                return UserContractStatus.ContractMissing;

            UserContractCollection collection = new UserContractCollection(KindOfDB.UserData);

            collection.Query.Where(collection.Query.ContractId.Equal(contractId));
            collection.Query.Where(collection.Query.UserId.Equal(UserContext.Instance.UserId));

            if (collection.Query.Load())
                return UserContractStatus.OK;

            return UserContractStatus.NoPermission;
        }


        /// <summary>
        /// Whether to retry the operations if deadlock occurs.
        /// </summary> 
        public bool RetryOperations = true;


        #region Constructors

        /// <summary>
        /// Sets no connection through DalDBManager. CreateInstance and the DeleteOptimistic helpers
        /// use this constructor.
        /// </summary>
        public UserContract()
        {
        }

        /// <summary>
        /// Points the connection at the given database through DalDBManager. The overload below
        /// also passes an open mode, which Load and Delete use to request read-only or read-write
        /// access.
        /// </summary>
        public UserContract(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

        public UserContract(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion Constructors
       
        #region AddNew & Save

        /// <summary>
        /// If AutoKeys are implemented, they are set in this method.
        /// </summary>
        public virtual void AddNew()
        {
        }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        /// <summary>
        /// Builds new instances with the parameterless constructor, so they get no DalDBManager
        /// connection setting.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new UserContract();
        }

        #region Save()
        /// <summary>
        /// Save method that calls the base class with assigned Retry.  If it fails
        /// for whatever reason, it will retry the save operation. May override for
        /// rules and transactional control.
        /// </summary>
        public override void Save()
        {
            // The flag also guards against re-entry. It is cleared before this entity is handed to
            // SaveEntityWithRetry. If that helper calls Save again, the nested call takes the else
            // branch and writes through base.Save instead of recursing.
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Restored in finally so that a failed save does not leave later saves
                    // bypassing the retry wrapper.
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }
        #endregion
        #endregion AddNew & Save

        #region Load

        /// <summary>
        /// Loads one link by its composite key of user and contract. Returns null both when no row
        /// exists and when an exception occurs. The message is cleared first, so null with an empty
        /// LastErrorMessage means not found. Null with a message set means the load threw and the
        /// exception was logged.
        /// </summary>
        public static UserContract Load(int userId, int contractId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = "";

            UserContract tmp = new UserContract(KindOfDB.UserData, dbOpenMode);

            try
            {
                if (tmp.LoadByPrimaryKey(userId, contractId))
                {
                    return tmp;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }

        }

        #endregion Load

        #region Deletes

        /// <summary>
        /// Loads the row read-write, marks it deleted, saves it and returns true. A missing row
        /// sets LastErrorMessage to Strings.String1 and returns false. An exception stores its
        /// message, is logged, and also returns false.
        /// </summary>
        public static bool Delete(int userId, int contractId)
        {
            UserContext.Instance.LastErrorMessage = "";

            UserContract tmp = new UserContract(KindOfDB.UserData, DbOpenMode.ReadWrite);

            try
            {
                if (tmp.LoadByPrimaryKey(userId, contractId))
                {
                    tmp.MarkAsDeleted();
                    tmp.Save();

                    return true;
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
                }
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }

        }

        /// <summary>
        /// Deletes without reading the row first. It builds an entity holding only the key values,
        /// and AcceptChanges makes it count as an unchanged stored row. MarkAsDeleted then turns
        /// the save into a delete by key. Whether the row exists is not checked here, and
        /// exceptions are not caught.
        /// </summary>
        public static void DeleteOptimistic(int userId, int contractId)
        {
            UserContract tmp = new UserContract();

            tmp.UserId = userId;
            tmp.ContractId = contractId;

            // Needed so that MarkAsDeleted treats the entity as a stored row rather than a newly
            // added one.
            tmp.AcceptChanges();

            tmp.MarkAsDeleted();
            tmp.Save();

        }

        /// <summary>
        /// Same as the overload above, but it calls the base Save overload that takes an access
        /// type instead of the parameterless Save overridden in this class.
        /// </summary>
        public static void DeleteOptimistic(int userId, int contractId, esSqlAccessType sqlAccessType)
        {
            UserContract tmp = new UserContract();

            tmp.UserId = userId;
            tmp.ContractId = contractId;

            tmp.AcceptChanges();

            tmp.MarkAsDeleted();
            tmp.Save(sqlAccessType);

        }
        #endregion Deletes

        #region Implicit stuff

        /// <summary>
        /// Lets a UserContract be passed wherever its proxy stub is expected by wrapping it in a
        /// new UserContractProxyStub.
        /// </summary>
        public static implicit operator UserContractProxyStub(UserContract entity)
        {
            return new UserContractProxyStub(entity);
        }
        #endregion Implicit stuff

        #region Properties

        [XmlIgnore]
        public Contract UpToContractByContractId
        {
            // Loads the Contract whose ContractId matches this row's and caches it. Returns null
            // when lazy loading is disabled. It also returns null when ContractId is null; nothing
            // is cached then, so the next call tries again. The new Contract copies this entity's
            // connection name and string so both read the same database, and it is registered for
            // pre-save before its query runs.
            get
            {
                if (es.IsLazyLoadDisabled) return null;

                if (this._UpToContractByContractId == null)
                {
                    if (this.ContractId != null)
                    {
                        this._UpToContractByContractId = new Contract();
                        this._UpToContractByContractId.es.Connection.Name = this.es.Connection.Name;
                        this._UpToContractByContractId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                        this.SetPreSave("UpToContractByContractId", this._UpToContractByContractId);
                        this._UpToContractByContractId.Query.Where(this._UpToContractByContractId.Query.ContractId == this.ContractId);
                        this._UpToContractByContractId.Query.Load();
                    }
                }

                return this._UpToContractByContractId;
            }
            // Removes the old pre-save registration first, so the previous Contract is no longer
            // saved with this row. Assigning null also clears ContractId. Assigning a Contract
            // copies its ContractId now and registers it, so ApplyPreSaveKeys copies the key again
            // at save time.
            set
            {
                this.RemovePreSave("UpToContractByContractId");


                if (value == null)
                {
                    this.ContractId = null;
                    this._UpToContractByContractId = null;
                }
                else
                {
                    this.ContractId = value.ContractId;
                    this._UpToContractByContractId = value;
                    this.SetPreSave("UpToContractByContractId", this._UpToContractByContractId);
                }
            }
        }


        [XmlIgnore]
        public User UpToUserByUserId
        {
            // Uses the same lazy loading, caching and null rules as UpToContractByContractId,
            // keyed on UserId and loading a User on this entity's connection.
            get
            {
                if (es.IsLazyLoadDisabled) return null;

                if (this._UpToUserByUserId == null)
                {
                    if (this.UserId != null)
                    {
                        this._UpToUserByUserId = new User();
                        this._UpToUserByUserId.es.Connection.Name = this.es.Connection.Name;
                        this._UpToUserByUserId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                        this.SetPreSave("UpToUserByUserId", this._UpToUserByUserId);
                        this._UpToUserByUserId.Query.Where(this._UpToUserByUserId.Query.UserId == this.UserId);
                        this._UpToUserByUserId.Query.Load();
                    }
                }

                return this._UpToUserByUserId;
            }
            // Follows the same rules as the Contract setter: null clears UserId, and otherwise the
            // User's UserId is copied and the User is registered for pre-save.
            set
            {
                this.RemovePreSave("UpToUserByUserId");


                if (value == null)
                {
                    this.UserId = null;
                    this._UpToUserByUserId = null;
                }
                else
                {
                    this.UserId = value.UserId;
                    this._UpToUserByUserId = value;
                    this.SetPreSave("UpToUserByUserId", this._UpToUserByUserId);
                }
            }
        }



		#endregion Properties


        #region Related Data
        #region OnApplyPreSaveKeys
        // Used internally to set keys and update foreign key lookups
        protected override void ApplyPreSaveKeys()
        {
            // Runs before this row is written. For a row that is not being deleted, each cached
            // related entity's key overwrites the matching foreign key column. Example: after a
            // new User is assigned, its UserId as it stands at save time replaces the earlier
            // value. Deleted rows keep their stored keys, so the delete targets the existing row.
            if (!this.es.IsDeleted && this._UpToContractByContractId != null)
            {
                this.ContractId = this._UpToContractByContractId.ContractId;
            }
            if (!this.es.IsDeleted && this._UpToUserByUserId != null)
            {
                this.UserId = this._UpToUserByUserId.UserId;
            }
        }
        #endregion OnApplyPreSaveKeys
        #endregion Related Data
    }
}
