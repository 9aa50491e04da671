/*
 * Entity for rows that record the order ids issued for a contract, with static helpers that add,
 * list and delete those rows in the user database and purge rows older than a configured number of
 * months. Instance saves go through DalDBManager.SaveEntityWithRetry under the RetryOperations
 * guard, and the static Load and Delete report failures through
 * UserContext.Instance.LastErrorMessage instead of throwing. UpToContractByContractId lazily loads
 * the owning Contract on the same connection and registers it for pre-save, so ApplyPreSaveKeys
 * copies its ContractId into this row before it is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [DebuggerDisplay("Data = {Debug}")]
    [DataContract]
    [XmlType("ContractDtaOrder")]
    public class ContractDtaOrder : esContractDtaOrder
    {
        /// <summary>
        /// While true, Save routes through the retry helper; Save clears it for the length of that
        /// call, so a nested Save on this entity goes straight to base.Save.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Inserts one row per id, each saved on its own with its own Issued time, then deletes
        /// this contract's rows issued before today minus DTAProtocol/KeepMonth months (3 if
        /// unset). With 3, a row issued four months ago is removed and one from two months ago
        /// stays. The purge runs even when contractId is not positive or the list is null, and
        /// duplicate ids in the list become duplicate rows.
        /// </summary>
        public static void AddDtaOrderIdList(int contractId, List<string> listOrderId)
        {
            if (contractId > 0 && listOrderId != null)
            {
                foreach (string orderId in listOrderId)
                {
                    ContractDtaOrder contractDtaOrder = new ContractDtaOrder(KindOfDB.DatabaseUser, DbOpenMode.Modify);
                    contractDtaOrder.AddNew();
                    contractDtaOrder.ContractId = contractId;
                    contractDtaOrder.Issued = DateTime.Now;
                    contractDtaOrder.DtaOrderId = orderId;
                    contractDtaOrder.Save();
                }
            }

            using (ContractDtaOrderCollection contractDtaOrderCollection = new ContractDtaOrderCollection(KindOfDB.DatabaseUser, DbOpenMode.Modify))
            {
                // Both Where conditions apply together, so only this contract's rows older than
                // the cutoff are loaded and deleted.
                contractDtaOrderCollection.Query.Where(contractDtaOrderCollection.Query.ContractId.Equal(contractId));
                contractDtaOrderCollection.Query.Where(contractDtaOrderCollection.Query.Issued.LessThan(DateTime.Today.AddMonths((-1) *   GlobalSettings.GetProfileInt("DTAProtocol", "KeepMonth", 3))));
                if (contractDtaOrderCollection.Query.Load())
                {
                    contractDtaOrderCollection.MarkAllAsDeleted();
                    contractDtaOrderCollection.Save();                    
                }
            }
        }

        /// <summary>
        /// Returns null rather than an empty list when the contract has no rows.
        /// </summary>
        public static List<string> GetDtaOrderIdList(int contractId)
        {
            List<string> result = null;

            using (ContractDtaOrderCollection contractDtaOrderCollection = new ContractDtaOrderCollection(KindOfDB.DatabaseUser))
            {
                contractDtaOrderCollection.Query.Where(contractDtaOrderCollection.Query.ContractId.Equal(contractId));
                if (contractDtaOrderCollection.Query.Load())
                {
                    result = new List<string>();
                    foreach (ContractDtaOrder contractDtaOrder in contractDtaOrderCollection)
                    {
                        result.Add(contractDtaOrder.DtaOrderId);
                    }
                }
            }

            return result;
        }


        /// <summary>
        /// Removes every row matching both the contract and the order id, so duplicates of one id
        /// go together; no match does nothing.
        /// </summary>
        public static void DeleteDtaOrderId(int contractId, string orderId)
        {
            using (ContractDtaOrderCollection contractDtaOrderCollection = new ContractDtaOrderCollection(KindOfDB.DatabaseUser, DbOpenMode.Modify))
            {
                contractDtaOrderCollection.Query.Where(contractDtaOrderCollection.Query.ContractId.Equal(contractId));
                contractDtaOrderCollection.Query.Where(contractDtaOrderCollection.Query.DtaOrderId.Equal(orderId));
                if (contractDtaOrderCollection.Query.Load())
                {
                    contractDtaOrderCollection.MarkAllAsDeleted();
                    contractDtaOrderCollection.Save();
                }
            }
        }

        public ContractDtaOrder()
        {
            ;
        }

        public ContractDtaOrder(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.DatabaseDefault);
        }

        public ContractDtaOrder(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Hides the base AddNew; called through a ContractDtaOrder reference it only assigns a
        /// fresh Guid primary key.
        /// </summary>
        public new virtual void AddNew()
        {
            this.ContractDtaOrderId = Guid.NewGuid();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        public override esEntity CreateInstance()
        {
            return new ContractDtaOrder();
        }

        /// <summary>
        /// The finally block restores RetryOperations even when the retried save throws, so later
        /// saves still use the retry path.
        /// </summary>
        public override void Save()
        {
            if (this.RetryOperations)
            {
                this.RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    this.RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        /// <summary>
        /// Null covers both a missing key and a caught exception; an empty LastErrorMessage after a
        /// null result means the row was not found.
        /// </summary>
        public static ContractDtaOrder Load(Guid contractDtaOrderId, DbOpenMode dbOpenMode = DbOpenMode.DatabaseDefault)
        {
            UserContext.Instance.LastErrorMessage = "";
            ContractDtaOrder entity = new ContractDtaOrder(KindOfDB.DatabaseUser, dbOpenMode);
            try
            {
                if (entity.LoadByPrimaryKey(contractDtaOrderId))
                {
                    return entity;
                }
                return null;
            }
            catch (Exception eX)
            {
                UserContext.Instance.LastErrorMessage = eX.Message;
                Utilities.LogException(eX);
                return null;
            }
        }

        /// <summary>
        /// Returns true only after loading and deleting the row; a missing key sets
        /// LastErrorMessage to Strings.String1 and an exception sets it to the exception message,
        /// both returning false.
        /// </summary>
        public static bool Delete(Guid contractDtaOrderId)
        {
            UserContext.Instance.LastErrorMessage = "";
            ContractDtaOrder entity = new ContractDtaOrder(KindOfDB.DatabaseUser, DbOpenMode.Modify);
            try
            {
                if (entity.LoadByPrimaryKey(contractDtaOrderId))
                {
                    entity.MarkAsDeleted();
                    entity.Save();
                    return true;
                }
                UserContext.Instance.LastErrorMessage = Strings.String1;
                return false;
            }
            catch (Exception eX)
            {
                UserContext.Instance.LastErrorMessage = eX.Message;
                Utilities.LogException(eX);
                return false;
            }
        }

        /// <summary>
        /// Deletes by key without reading the row first: AcceptChanges makes the key-only entity
        /// count as unchanged so MarkAsDeleted can flag it. The parameterless constructor sets no
        /// connection here, and exceptions reach the caller.
        /// </summary>
        public static void DeleteOptimistic(Guid contractDtaOrderId)
        {
            ContractDtaOrder entity = new ContractDtaOrder { ContractDtaOrderId = contractDtaOrderId };
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <summary>
        /// Save(sqlAccessType) is not overridden in this class, so this delete skips the
        /// RetryOperations wrapper.
        /// </summary>
        public static void DeleteOptimistic(Guid contractDtaOrderId, esSqlAccessType sqlAccessType)
        {
            ContractDtaOrder entity = new ContractDtaOrder { ContractDtaOrderId = contractDtaOrderId };
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }

        public static implicit operator ContractDtaOrderProxyStub(ContractDtaOrder entity)
        {
            return new ContractDtaOrderProxyStub(entity);
        }

        /// <summary>
        /// The getter returns null when lazy loading is off or ContractId is unset; otherwise it
        /// loads once on this entity's connection name and string and keeps the result even if the
        /// query found no row.
        /// </summary>
        [XmlIgnore]
        public Contract UpToContractByContractId
        {
            get
            {
                if (this.es.IsLazyLoadDisabled)
                {
                    return null;
                }

                if (this._UpToContractByContractId == null && this.ContractId.HasValue)
                {
                    this._UpToContractByContractId = new Contract();
                    this._UpToContractByContractId.es.Connection.Name = this.es.Connection.Name;
                    this._UpToContractByContractId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    this.SetPreSave("UpToContractByContractId", this._UpToContractByContractId);
                    this._UpToContractByContractId.Query.Where(this._UpToContractByContractId.Query.ContractId == this.ContractId);
                    this._UpToContractByContractId.Query.Load();
                }

                return this._UpToContractByContractId;
            }
            set
            {
                // Drops any earlier pre-save registration so only the newly assigned Contract, or
                // none for null, supplies the key at save time.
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

        protected override void ApplyPreSaveKeys()
        {
            // Deleted rows keep their ContractId; otherwise the related Contract's id overwrites
            // this row's.
            if (!this.es.IsDeleted && this._UpToContractByContractId != null)
            {
                this.ContractId = this._UpToContractByContractId.ContractId;
            }
        }
    }
}
