/*
 * Entity for protocol texts received for a contract, stored with a name, the data and a Received
 * time; AddDtaProtocol writes one and then purges the contract's rows older than the
 * DTAProtocol/KeepMonth setting. Instance saves go through DalDBManager.SaveEntityWithRetry under
 * the RetryOperations guard, static Load and Delete report errors through
 * UserContext.Instance.LastErrorMessage, and UpToContractByContractId lazily loads the owning
 * Contract and feeds its key back through ApplyPreSaveKeys.
 */
using System;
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
    [XmlType("ContractDtaProtocol")]
    public class ContractDtaProtocol : esContractDtaProtocol
    {
        /// <summary>
        /// Cleared by Save while the retry helper runs, so a nested Save on this entity calls
        /// base.Save directly.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Saves a row only for a positive contractId, then deletes rows received before today
        /// minus KeepMonth months (3 if unset). The purge runs for any contractId; with 3 it
        /// removes a row received four months ago and keeps one from two months ago.
        /// </summary>
        public static void AddDtaProtocol(int contractId, string protocolName, string protocolData)
        {
            if (contractId > 0)
            {
                // This entity uses the default open mode, while the purge below opens its
                // collection in Modify mode.
                ContractDtaProtocol contractDtaProtocol = new ContractDtaProtocol(KindOfDB.DatabaseUser);
                contractDtaProtocol.AddNew();
                contractDtaProtocol.ContractId = contractId;
                contractDtaProtocol.Received = DateTime.Now;
                contractDtaProtocol.DtaProtocolName = protocolName;
                contractDtaProtocol.DtaProtocolData = protocolData;
                contractDtaProtocol.Save();
            }

            using (ContractDtaProtocolCollection contractDtaProtocolCollection = new ContractDtaProtocolCollection(KindOfDB.DatabaseUser, DbOpenMode.Modify))
            {
                contractDtaProtocolCollection.Query.Where(contractDtaProtocolCollection.Query.ContractId.Equal(contractId));
                contractDtaProtocolCollection.Query.Where(contractDtaProtocolCollection.Query.Received.LessThan(DateTime.Today.AddMonths((-1) * GlobalSettings.GetProfileInt("DTAProtocol", "KeepMonth", 3))));
                // With no rows older than the cutoff, Load returns false and nothing is saved.
                if (contractDtaProtocolCollection.Query.Load())
                {
                    contractDtaProtocolCollection.MarkAllAsDeleted();
                    contractDtaProtocolCollection.Save();
                }
            }
        }

        public ContractDtaProtocol()
        {
            ;
        }

        public ContractDtaProtocol(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.DatabaseDefault);
        }

        public ContractDtaProtocol(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Hides the base AddNew; called through a ContractDtaProtocol reference it only assigns a
        /// fresh Guid key.
        /// </summary>
        public new virtual void AddNew()
        {
            this.ContractDtaProtocolId = Guid.NewGuid();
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
            return new ContractDtaProtocol();
        }

        /// <summary>
        /// With RetryOperations set, the save is handed to the retry helper and the flag is
        /// restored in finally even on failure; otherwise base.Save runs.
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
        /// Returns null for a missing key and for a caught exception; only the latter puts the
        /// exception message into LastErrorMessage.
        /// </summary>
        public static ContractDtaProtocol Load(Guid contractDtaProtocolId, DbOpenMode dbOpenMode = DbOpenMode.DatabaseDefault)
        {
            UserContext.Instance.LastErrorMessage = "";
            ContractDtaProtocol entity = new ContractDtaProtocol(KindOfDB.DatabaseUser, dbOpenMode);
            try
            {
                if (entity.LoadByPrimaryKey(contractDtaProtocolId))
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
        /// Returns false with Strings.String1 in LastErrorMessage when no row has the key, or with
        /// the exception message when loading or saving throws.
        /// </summary>
        public static bool Delete(Guid contractDtaProtocolId)
        {
            UserContext.Instance.LastErrorMessage = "";
            ContractDtaProtocol entity = new ContractDtaProtocol(KindOfDB.DatabaseUser, DbOpenMode.Modify);
            try
            {
                if (entity.LoadByPrimaryKey(contractDtaProtocolId))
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
        /// Flags a key-only entity, made unchanged by AcceptChanges, for deletion without loading
        /// it; no connection is set here and exceptions reach the caller.
        /// </summary>
        public static void DeleteOptimistic(Guid contractDtaProtocolId)
        {
            ContractDtaProtocol entity = new ContractDtaProtocol { ContractDtaProtocolId = contractDtaProtocolId };
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <summary>
        /// Save(sqlAccessType) bypasses the overridden Save, so this path has no retry wrapper.
        /// </summary>
        public static void DeleteOptimistic(Guid contractDtaProtocolId, esSqlAccessType sqlAccessType)
        {
            ContractDtaProtocol entity = new ContractDtaProtocol { ContractDtaProtocolId = contractDtaProtocolId };
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }

        public static implicit operator ContractDtaProtocolProxyStub(ContractDtaProtocol entity)
        {
            return new ContractDtaProtocolProxyStub(entity);
        }

        [XmlIgnore]
        public Contract UpToContractByContractId
        {
            get
            {
                if (this.es.IsLazyLoadDisabled)
                {
                    return null;
                }

                // Loads the Contract once, on this entity's connection, and keeps it even if the
                // query found nothing; an unset ContractId leaves the getter returning null.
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
                // Assigning null clears both the id and the cached Contract; any other value sets
                // the id and registers the new Contract for pre-save.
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
            // Skipped for deleted rows so their key stays as loaded.
            if (!this.es.IsDeleted && this._UpToContractByContractId != null)
            {
                this.ContractId = this._UpToContractByContractId.ContractId;
            }
        }
    }
}
