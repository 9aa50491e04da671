/*
 * Contract is an EntitySpaces entity for one contract row in the user-data database, together with
 * static helpers that create, update, look up and delete contracts and maintain the Mandator and
 * User link tables beside it. Each helper builds its own Contract or ContractCollection on the
 * SQLSERVER_UserData connection. No state is shared between calls apart from UserContext.Instance,
 * whose LastErrorMessage several helpers clear on entry and fill from a caught exception. The
 * parameterless Save is routed through DalDBManager.SaveEntityWithRetry, guarded by the
 * RetryOperations flag. The lower half wires child collections: lazy getters that load rows by
 * ContractId, prefetch maps that join those rows to Contract, and ApplyPostSaveKeys, which copies
 * a freshly saved ContractId into child rows that were added before the save.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serializable for binary and XML transport. DebuggerDisplay shows the Debug view in the
	/// debugger as "Data = ...".
	/// </summary>
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
	[System.Runtime.Serialization.DataContract]
	[System.Xml.Serialization.XmlType("Contract")]
	public class Contract : esContract
	{
        /// <summary>
        /// Public switch read by Save. While it is true, Save takes the retry path. Setting it to
        /// false makes every Save on this instance call base.Save directly.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Leaves the connection as the base class sets it up. CreateInstance, DeleteOptimistic and
        /// the child rows created in the link methods use this form.
        /// </summary>
        public Contract(){}

        /// <summary>
        /// Points this entity's connection at the database chosen by kindOfDB, using
        /// DbOpenMode.None. The lookup helpers use this for read-only work.
        /// </summary>
        public Contract(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.None);
        }

        /// <summary>
        /// Same as the one-argument constructor, but passes the open mode through. The write
        /// helpers pass DbOpenMode.ReadWrite.
        /// </summary>
        public Contract(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// RootHidden makes the debugger list the array elements directly instead of showing the
        /// property as a node.
        /// </summary>
        [global::System.Diagnostics.DebuggerBrowsableAttribute(global::System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get 
            { 
                return base.Debug; 
            }
        }

        public virtual void AddNew()
        { }

        /// <summary>
        /// Factory the framework calls when it needs a fresh Contract. The result uses the
        /// parameterless constructor, so it gets no kindOfDB connection setup.
        /// </summary>
        public override esEntity CreateInstance()
		{
			return new Contract();
		}

        /// <summary>
        /// The flag is cleared before the retry helper runs. Any Save call that reaches this entity
        /// during the retry therefore goes straight to base.Save and cannot start another retry
        /// loop. The finally block restores the flag even when the helper throws, so the next
        /// top-level Save retries again.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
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
                base.Save();
        }

        #region High Level Methods

        /// <summary>
        /// Returns false both when the id is not found and on an exception. Only the exception case
        /// sets LastErrorMessage. Bank connection type and technical name are always written as
        /// "VALNEREL" and the password is always cleared, whatever strTechBankName and strBankConnName
        /// hold.
        /// </summary>
        static public bool UpdateContract(int nContractID, string strContract, string strTechBankName, string strBankConnName, 
            string strDescription, string configInfo, string valnerelContractId, string valnerelClearingNo, string valnerelContractName)
        {
            // Cleared up front so that a caller who sees false can tell a missing id (empty
            // message) from a failure (exception text).
            UserContext.Instance.LastErrorMessage = string.Empty;

            try
            {
                // ReadWrite is requested because the loaded row is changed and saved on this same
                // instance.
                Contract entity = new Contract(KindOfDB.SQLSERVER_UserData, DbOpenMode.ReadWrite);
                if (!entity.LoadByPrimaryKey(nContractID))
                    return false;

                // strTechBankName and strBankConnName are accepted but never read. Both bank
                // columns get the fixed text instead.
                entity.ContractNo = strContract;
                entity.BankConnectionTypeName = "VALNEREL";
                entity.BankTechnicalName = "VALNEREL";

                entity.Password = null;
                entity.Description = strDescription;
                entity.ConfigInfo = configInfo;
                entity.ValnerelContractId = valnerelContractId;
                entity.ValnerelClearingNo = valnerelClearingNo;
                entity.ContractName = valnerelContractName;

                // Goes through the overridden Save, so the write is retried by DalDBManager while
                // RetryOperations is true.
                entity.Save();

                // Two change notifications go out after a successful save: the parameterless one,
                // and one that carries the id and the Modified mode. The id falls back to -1 if
                // ContractId is null.
                EventCenter.FireContractChanged();
                int contractId = entity.ContractId ?? -1;
                EventCenter.FireContractChanged2(contractId, EventCenter.ChangeMode.Modified);
                return true;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Returns the new ContractId, or 0 on an exception. Field values follow the same rules as
        /// UpdateContract, with "VALNEREL" fixed and the password cleared.
        /// </summary>
        static public int InsertContract(string strContract, string strTechBankName, string strBankConnName,
            string strDescription, string configInfo, string valnerelContractId, string valnerelClearingNo, string valnerelContractName)
        {
            // Cleared first, so on success LastErrorMessage stays empty. On failure it holds the
            // exception text and the method returns 0.
            UserContext.Instance.LastErrorMessage = string.Empty;
            
            try
            {
                // A new entity opened for writing. No row is loaded, so Save inserts.
                Contract entity = new Contract(KindOfDB.SQLSERVER_UserData, DbOpenMode.ReadWrite);
                entity.AddNew();

                entity.ContractNo = strContract;
                entity.BankConnectionTypeName = "VALNEREL";
                entity.BankTechnicalName = "VALNEREL";

                entity.Password = null;
                entity.Description = strDescription;
                entity.ConfigInfo = configInfo;
                entity.ValnerelContractId = valnerelContractId;
                entity.ValnerelClearingNo = valnerelClearingNo;
                entity.ContractName = valnerelContractName;

                // ContractId is read only after Save, because that is when the stored row's key is
                // available on the entity.
                entity.Save();

                EventCenter.FireContractChanged();
                // The event receives -1 if ContractId is still null. The .Value read two lines
                // below would then throw, and the catch turns that into a return of 0.
                int contractId = entity.ContractId ?? -1;
                EventCenter.FireContractChanged2(contractId, EventCenter.ChangeMode.New);

                contractId = entity.ContractId.Value;
                return contractId;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Deletes by primary key and raises both change events. lDSN is cast to int before the
        /// lookup. Delete further down removes a row the same way but fires no events.
        /// </summary>
        static public bool DeleteContract(long lDSN)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;

            // Created outside the try. A failure while building the connection therefore escapes
            // to the caller instead of becoming a false result.
            Contract oContract = new Contract(KindOfDB.SQLSERVER_UserData, DbOpenMode.ReadWrite) ;

            try
            {
                if (oContract.LoadByPrimaryKey((int)lDSN))
                {
                    // The id is captured before MarkAsDeleted and Save, and that captured value is
                    // what the Deleted event carries.
                    int cId = oContract.ContractId ?? -1;
                    oContract.MarkAsDeleted();
                    oContract.Save();

                    EventCenter.FireContractChanged();
                    EventCenter.FireContractChanged2(cId, EventCenter.ChangeMode.Deleted);
                    return true;
                }
                // A missing row returns false with the message from Strings.ConfigurationString1,
                // unlike UpdateContract, which returns false with an empty message.
                UserContext.Instance.LastErrorMessage = Strings.ConfigurationString1;
                return false;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Looks up a contract id by contract number and clearing number, optionally narrowed by
        /// valnerelContractId. Results: 0 when nothing matches, -1 for several matches, otherwise
        /// the single match's ContractId.
        /// </summary>
        static public int GetIdFromContract(string contractNo, string valnerelClearingNo, string valnerelContractId)
        {
            var myClass = new ContractCollection(KindOfDB.SQLSERVER_UserData);
            // Each Where call adds another condition to the same query, so the three filters must
            // all hold for a row to match.
            myClass.Query.Where(myClass.Query.ContractNo.Equal(contractNo));
            myClass.Query.Where(myClass.Query.ValnerelClearingNo.Equal(valnerelClearingNo));
            if (valnerelContractId != null)
                myClass.Query.Where(myClass.Query.ValnerelContractId.Equal(valnerelContractId));

            bool success = myClass.Query.Load();

            // Load returns false when no row matches, so 0 means not found and -1 means the match
            // is ambiguous. A null valnerelContractId leaves that column out of the filter, which can
            // raise the match count.
            if (success)
            {
                if (myClass.Count > 1)
                    return -1;

                // Exactly one row is left here, because Load succeeded and Count is not above 1.
                return myClass[0].ContractId.Value;
            }

            return 0;
        }

        /// <summary>
        /// Same lookup as GetIdFromContract, but it matches ContractName instead of ContractNo. It
        /// uses the same 0 and -1 conventions: for example, two rows with the same name and
        /// clearing number and a null valnerelContractId return -1.
        /// </summary>
        static public int GetIdFromContractName(string contractName, string valnerelClearingNo, string valnerelContractId)
        {
            var myClass = new ContractCollection(KindOfDB.SQLSERVER_UserData);
            myClass.Query.Where(myClass.Query.ContractName.Equal(contractName));
            myClass.Query.Where(myClass.Query.ValnerelClearingNo.Equal(valnerelClearingNo));
            if (valnerelContractId != null)
                myClass.Query.Where(myClass.Query.ValnerelContractId.Equal(valnerelContractId));

            bool success = myClass.Query.Load();

            if (success)
            {
                if (myClass.Count > 1)
                    return -1;

                return myClass[0].ContractId.Value;
            }

            return 0;
        }

        /// <summary>
        /// ContractNo takes precedence over the name filter. If both are empty, only the clearing
        /// number filters. The method returns null rather than an empty list when nothing matches,
        /// and the list can hold null ValnerelContractId values. techBankName is not used.
        /// </summary>
        static public List<String> GetListValnerelContractId(string contractNo, string techBankName, string valnerelClearingNo, string valnerelContractName)
        {
            // Only one of contractNo and valnerelContractName becomes a filter. With contractNo
            // "A1" and name "X", the query is ContractNo = "A1" AND clearing number, and the name
            // is ignored.
            var myClass = new ContractCollection(KindOfDB.SQLSERVER_UserData);
            if (!string.IsNullOrEmpty(contractNo))
                myClass.Query.Where(myClass.Query.ContractNo.Equal(contractNo));
            else if (!string.IsNullOrEmpty(valnerelContractName))
                myClass.Query.Where(myClass.Query.ContractName.Equal(valnerelContractName));
            myClass.Query.Where(myClass.Query.ValnerelClearingNo.Equal(valnerelClearingNo));
            
            List<String> strings = null;

            bool success = myClass.Query.Load();
            if (success)
            {
                // After a successful load, this guard only creates the list when there is at least
                // one row, which keeps the null result for the empty case.
                if (myClass.Count >= 1)
                {
                    strings = new List<string>();
                    foreach (Contract contract in myClass)
                    {
                        // One entry per loaded row, in the order the collection holds them.
                        // Duplicate ids are kept.
                        strings.Add(contract.ValnerelContractId);
                    }
                }
            }

            return strings;

        }

        /// <summary>
        /// Returns the loaded collection itself rather than a list of ids. Both filters are always
        /// applied, even when contractNo is null or empty. techBankName is not read, and an empty
        /// result comes back as null.
        /// </summary>
        static public ContractCollection GetCollectionValnerelContractId(string contractNo, string techBankName, string valnerelClearingNo)
        {
            var myClass = new ContractCollection(KindOfDB.SQLSERVER_UserData);
            myClass.Query.Where(myClass.Query.ContractNo.Equal(contractNo));
            myClass.Query.Where(myClass.Query.ValnerelClearingNo.Equal(valnerelClearingNo));

            bool success = myClass.Query.Load();

            if (success && myClass.Count >= 1)
                return myClass;

            return null;
        }

        /// <summary>
        /// Loads one contract by primary key in the given open mode, or returns null when the key
        /// is absent. Exceptions are not caught here. AutoSaveContract relies on the null result to
        /// decide between update and insert.
        /// </summary>
        static public Contract GetContract(int contractId, DbOpenMode dbOpenMode)
        {
            Contract contract = new Contract(KindOfDB.SQLSERVER_UserData, dbOpenMode);
            if (contract.LoadByPrimaryKey(contractId))
                return contract;

            return null;
        }

        /// <summary>
        /// Checks whether any contract uses the given clearing number.
        /// </summary>
        static public bool Exists(string valnerelClearingNo)
        {
            ContractCollection cfg = new ContractCollection(KindOfDB.SQLSERVER_UserData);
            // Only ContractId is selected, so the loaded entities carry just that column. Only the
            // row count is used.
            cfg.Query
				.Select(cfg.Query.ContractId)
				.Where(cfg.Query.ValnerelClearingNo.Equal(valnerelClearingNo));
            
            cfg.Load(cfg.Query);

            return cfg.Count > 0;
        }

        /// <summary>
        /// Creates or updates a contract, then adds a MandatorContract row for the current mandator
        /// and a UserContract row for the current user. All three rows are written in one
        /// transaction. Returns the contract id, or 0 on any exception, with the message left in
        /// LastErrorMessage.
        /// </summary>
        static public int AutoSaveContract(int contractId, string contractNumber, string valnerelContractId, string valnerelClearingNo, string valnerelContractName)
        {
            int newContractId = 0;
            UserContext.Instance.LastErrorMessage = string.Empty;

            try
            {
                // Transaction scope!
                EventCenter.ChangeMode changeMode = EventCenter.ChangeMode.Modified;
                // Every Save below joins this scope. Only scope.Complete marks the work for
                // commit, so an exception thrown before it leaves all three rows unwritten when
                // the scope is disposed.
                using (esTransactionScope scope = new esTransactionScope())
                {
                    Contract contractEntity = null;

                    // An id of 0 skips the lookup. For example, contractId 0, or 42 with no such
                    // row, both end in the insert branch with changeMode New. An existing row
                    // keeps Modified.
                    if (contractId != 0)
                        contractEntity = GetContract(contractId, DbOpenMode.ReadWrite);
                    
                    if (contractEntity == null)
                    {
                        contractEntity = new Contract(KindOfDB.SQLSERVER_UserData, DbOpenMode.ReadWrite);
                        contractEntity.AddNew();
                        changeMode = EventCenter.ChangeMode.New;
                    }

                    // Description is not touched here, so an updated contract keeps its stored
                    // description. UpdateContract overwrites it.
                    contractEntity.ContractNo = contractNumber;
                    contractEntity.BankConnectionTypeName = "VALNEREL";
                    contractEntity.BankTechnicalName = "VALNEREL";
                    contractEntity.Password = null;
                    contractEntity.ValnerelContractId = valnerelContractId;
                    contractEntity.ValnerelClearingNo = valnerelClearingNo;

                    // Speziell für VALNEREL wird das nicht benötigt
                    contractEntity.ConfigInfo = null;
                    // ConfigInfo and ConnectionInfo are cleared on every call, for new and
                    // existing contracts alike.
                    contractEntity.ConnectionInfo = null;

                    contractEntity.ContractName = valnerelContractName;
                    contractEntity.Save();

                    // The key is read after the contract's Save, because the two link rows below
                    // need it as their foreign key.
                    newContractId = contractEntity.ContractId.Value;


                    // Link rows are added on every call, including the update path, using the
                    // mandator and user currently held by UserContext.
                    MandatorContract mandContractEntity = new MandatorContract(KindOfDB.SQLSERVER_UserData, DbOpenMode.ReadWrite);
                    mandContractEntity.AddNew();
                    mandContractEntity.ContractId = newContractId;
                    mandContractEntity.MandatorId = UserContext.Instance.CurrentMandatorId;
                    mandContractEntity.Save();

                    UserContract userContractEntity = new UserContract(KindOfDB.SQLSERVER_UserData, DbOpenMode.ReadWrite);
                    userContractEntity.AddNew();
                    userContractEntity.ContractId = newContractId;
                    userContractEntity.UserId = UserContext.Instance.UserId;
                    userContractEntity.Save();

                    // Without this call the scope would not commit the contract and link rows.
                    scope.Complete();
                }
                // Raised only after the scope has ended without an exception. Unlike Insert and
                // Update, the parameterless FireContractChanged is not raised here.
                EventCenter.FireContractChanged2(newContractId, changeMode);
                return newContractId;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return 0;
            }
        }

        /// <summary>
        /// Loads a partial entity with the eleven listed columns. Columns outside the list, such as
        /// ContractName, stay unset on the returned object. Returns null when no row has the id.
        /// </summary>
        static public Contract GetContractLoginEntries(int contractId)
        {
            Contract entity = new Contract(KindOfDB.SQLSERVER_UserData);
            entity.Query.Select(
				entity.Query.ContractId,
				entity.Query.ContractNo,
				entity.Query.BankTechnicalName,
				entity.Query.BankConnectionTypeName,
				entity.Query.Password,
				entity.Query.Description,
				entity.Query.LoginInfo,
				entity.Query.ConfigInfo,
				entity.Query.ConnectionInfo,
				entity.Query.ValnerelContractId, 
                entity.Query.ValnerelClearingNo)
				.Where(entity.Query.ContractId.Equal(contractId));

            var loaded = entity.Query.Load();
            return loaded ? entity : null;
        }

        /// <summary>
        /// Returns the contract number, or an empty string when the id is absent. Exceptions are
        /// not caught.
        /// </summary>
        static public string GetContractNumber(int contractID)
        {
            Contract entity = new Contract(KindOfDB.SQLSERVER_UserData);
            bool success = entity.LoadByPrimaryKey(contractID);

            if (success)
                return entity.ContractNo;

            return string.Empty;
        }

        /// <summary>
        /// Same load as GetContract with DbOpenMode.None: the entity or null, with exceptions
        /// passed to the caller.
        /// </summary>
        static public Contract Get(int contractID)
        {
            Contract entity = new Contract(KindOfDB.SQLSERVER_UserData);
            bool success = entity.LoadByPrimaryKey(contractID);

            if (success)
                return entity;

            return null;
        }

        /// <summary>
        /// Fills a collection through the collection's own LoadAllRelevant method on the user-data
        /// connection.
        /// </summary>
        static public ContractCollection GetContractCollection()
        {
            ContractCollection contractEntities = new ContractCollection(KindOfDB.SQLSERVER_UserData);
            contractEntities.LoadAllRelevant();
            return contractEntities;
        }

        /// <summary>
        /// Sets Iso20022 to 2 on every contract where it differs, then writes all changed rows with
        /// one collection Save. An exception is recorded only in LastErrorMessage and is not
        /// logged.
        /// </summary>
        static public bool FixForIso20022()
        {
            try
            {
                ContractCollection contractCollection = new ContractCollection(KindOfDB.SQLSERVER_UserData);

                // Only rows not already at 2 are loaded, so a second run finds nothing and saves
                // nothing.
                contractCollection.Query.Where(contractCollection.Query.Iso20022.NotEqual(2));

                bool success = contractCollection.Query.Load();
                if (success)
                {
                    if (contractCollection.Count > 0)
                    {
                        foreach (Contract contract in contractCollection)
                        {
                            contract.Iso20022 = 2;
                        }

                        contractCollection.Save();
                    }
                }
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
            }

            return false;
        }

        /// <summary>
        /// Primary-key load that never throws. An exception is stored in LastErrorMessage, logged
        /// through Utilities.LogException, and ends as null, the same result as a missing row.
        /// </summary>
        static public Contract Load(int contractId, DbOpenMode dbOpenMode = ZalroRix.Shared.Core.DbOpenMode.None)
        {
            UserContext.Instance.LastErrorMessage = "";
            Contract contract = new Contract(KindOfDB.SQLSERVER_UserData, dbOpenMode);

            try
            {
                if (contract.LoadByPrimaryKey(contractId))
                    return contract;
                else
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
        /// Loads by id, then deletes. Returns false with Strings.String1 when the row is missing,
        /// or with the exception text (also logged) on failure. No change events are raised.
        /// </summary>
        static public bool Delete(int contractId)
        {
            UserContext.Instance.LastErrorMessage = "";
            
            // Built outside the try, so an exception from setting up the connection reaches the
            // caller.
            Contract oContractEntity = new Contract(KindOfDB.SQLSERVER_UserData, DbOpenMode.ReadWrite);

            try
            {
                if (oContractEntity.LoadByPrimaryKey(contractId))
                {
                    oContractEntity.MarkAsDeleted();
                    oContractEntity.Save();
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

        /// <summary>
        /// Deletes without reading the row first. AcceptChanges makes the entity with only
        /// ContractId set look like an unchanged stored row, and MarkAsDeleted then turns Save into
        /// a delete by key. There is no try block, so errors propagate.
        /// </summary>
        static public void DeleteOptimistic(int contractId)
        {
            // The parameterless constructor is used, so the delete runs on whatever connection the
            // base setup provides, not on one chosen through kindOfDB.
            Contract entity = new Contract();
            entity.ContractId = contractId;
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <summary>
        /// Same keyed delete, but it calls the Save overload that takes an access type, which is
        /// not the parameterless Save overridden above.
        /// </summary>
        static public void DeleteOptimistic(int contractId, esSqlAccessType sqlAccessType)
        {
            Contract entity = new Contract();
            entity.ContractId = contractId;
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }

        /// <summary>
        /// Lets a Contract be passed wherever a ContractProxyStub is expected, by wrapping the
        /// entity in a new stub.
        /// </summary>
        static public implicit operator ContractProxyStub(Contract entity)
        {
            return new ContractProxyStub(entity);
        }
        #endregion

        #region Query Logic
        /// <summary>
        /// Describes the four child collections for hierarchical binding. Each name string must
        /// match the property of the same name further down.
        /// </summary>
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
            props.Add(new esPropertyDescriptor(this, "ContractDtaOrderCollectionByContractId", typeof(ContractDtaOrderCollection), new ContractDtaOrder()));
            props.Add(new esPropertyDescriptor(this, "ContractDtaProtocolCollectionByContractId", typeof(ContractDtaProtocolCollection), new ContractDtaProtocol()));
            props.Add(new esPropertyDescriptor(this, "MandatorContractCollectionByContractId", typeof(MandatorContractCollection), new MandatorContract()));
            props.Add(new esPropertyDescriptor(this, "UserContractCollectionByContractId", typeof(UserContractCollection), new UserContract()));
            return props;
        }
        #endregion

        #region EntitySpaces Collections
		/// <summary>
		/// Prefetch description for ContractDtaOrder rows. The map names the collection property
		/// and says that the child's ContractId refers to the parent's ContractId through a
		/// single-column key.
		/// </summary>
		static public esPrefetchMap Prefetch_ContractDtaOrderCollectionByContractId
        {
            get
            {
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = ContractDtaOrderCollectionByContractId_Delegate;
                map.PropertyName = "ContractDtaOrderCollectionByContractId";
                map.MyColumnName = "ContractId";
                map.ParentColumnName = "ContractId";
                map.IsMultiPartKey = false;
                return map;
            }
        }

        /// <summary>
        /// One step in building a prefetch join chain. The child query is the one handed in through
        /// data.You, or a new aliased one at the first step. The first step also becomes data.Root.
        /// Root is then inner-joined to a fresh aliased Contract query on ContractId. That Contract
        /// query is stored in data.You, so a further step can join upward from it.
        /// </summary>
        static private void ContractDtaOrderCollectionByContractId_Delegate(esPrefetchParameters data)
        {
            ContractQuery parent = new ContractQuery(data.NextAlias());
            ContractDtaOrderQuery me = data.You != null ? data.You as ContractDtaOrderQuery : new ContractDtaOrderQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

			data.Root.InnerJoin(parent).On(parent.ContractId == me.ContractId);

            data.You = parent;
        }

        [System.Xml.Serialization.XmlIgnore]
        public ContractDtaOrderCollection ContractDtaOrderCollectionByContractId
        {
            get
            {
                // Created on first access and then cached. Later reads return the same instance
                // without querying again.
                if (this._ContractDtaOrderCollectionByContractId == null)
                {
                    this._ContractDtaOrderCollectionByContractId = new ContractDtaOrderCollection();
                    // The child collection copies this entity's connection name and string, so it
                    // reads and writes the same database this contract was opened on.
                    this._ContractDtaOrderCollectionByContractId.es.Connection.Name = this.es.Connection.Name;
                    this._ContractDtaOrderCollectionByContractId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					// Registers the collection to be saved after this entity, which is what lets
					// ApplyPostSaveKeys stamp a new ContractId into rows added here.
					this.SetPostSave("ContractDtaOrderCollectionByContractId", this._ContractDtaOrderCollectionByContractId); 

                    // A contract without a key (not yet saved) gets an empty collection. With a
                    // key, rows are queried unless lazy loading is turned off.
                    if (this.ContractId != null)
                    {
                         if (!this.es.IsLazyLoadDisabled)
                         {
                            this._ContractDtaOrderCollectionByContractId.Query.Where(this._ContractDtaOrderCollectionByContractId.Query.ContractId == this.ContractId);
                            this._ContractDtaOrderCollectionByContractId.Query.Load();
                        }

                        // Records ContractId as the foreign key value for this collection. This is
                        // recorded even when lazy loading is off.
                        this._ContractDtaOrderCollectionByContractId.fks.Add(ContractDtaOrderMetadata.ColumnNames.ContractId, this.ContractId);
                    }
                }
                return this._ContractDtaOrderCollectionByContractId;
            }
			
            // Only null is accepted. Assigning null drops the cache and the post-save
            // registration, so the next read builds and loads a fresh collection.
            set 
		    {  
				if (value != null)	
					throw new Exception("'value' Must be null");
					
				if (value == null && this._ContractDtaOrderCollectionByContractId != null)
				{
					this.RemovePostSave("ContractDtaOrderCollectionByContractId");
					this._ContractDtaOrderCollectionByContractId = null;
				}
		    }
        } 

        private ContractDtaOrderCollection _ContractDtaOrderCollectionByContractId;
		
        /// <summary>
        /// Prefetch description for ContractDtaProtocol rows, built the same way as the
        /// ContractDtaOrder map above.
        /// </summary>
        static public esPrefetchMap Prefetch_ContractDtaProtocolCollectionByContractId
        {
            get
            {
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = ContractDtaProtocolCollectionByContractId_Delegate;
                map.PropertyName = "ContractDtaProtocolCollectionByContractId";
                map.MyColumnName = "ContractId";
                map.ParentColumnName = "ContractId";
                map.IsMultiPartKey = false;
                return map;
            }
        }

        /// <summary>
        /// Same join-chain step as the ContractDtaOrder delegate, applied to ContractDtaProtocol
        /// queries.
        /// </summary>
        static private void ContractDtaProtocolCollectionByContractId_Delegate(esPrefetchParameters data)
        {
            ContractQuery parent = new ContractQuery(data.NextAlias());
            ContractDtaProtocolQuery me = data.You != null ? data.You as ContractDtaProtocolQuery : new ContractDtaProtocolQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

			data.Root.InnerJoin(parent).On(parent.ContractId == me.ContractId);

            data.You = parent;
        }

        [System.Xml.Serialization.XmlIgnore]
        public ContractDtaProtocolCollection ContractDtaProtocolCollectionByContractId
        {
            get
            {
                // Same lazy create, load and cache pattern as
                // ContractDtaOrderCollectionByContractId, for protocol rows.
                if (this._ContractDtaProtocolCollectionByContractId == null)
                {
                    this._ContractDtaProtocolCollectionByContractId = new ContractDtaProtocolCollection();
                    this._ContractDtaProtocolCollectionByContractId.es.Connection.Name = this.es.Connection.Name;
                    this._ContractDtaProtocolCollectionByContractId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPostSave("ContractDtaProtocolCollectionByContractId", this._ContractDtaProtocolCollectionByContractId); 

                    if (this.ContractId != null)
                    {
                         if (!this.es.IsLazyLoadDisabled)
                         {
                            this._ContractDtaProtocolCollectionByContractId.Query.Where(this._ContractDtaProtocolCollectionByContractId.Query.ContractId == this.ContractId);
                            this._ContractDtaProtocolCollectionByContractId.Query.Load();
                        }

                        this._ContractDtaProtocolCollectionByContractId.fks.Add(ContractDtaProtocolMetadata.ColumnNames.ContractId, this.ContractId);
                    }
                }
                return this._ContractDtaProtocolCollectionByContractId;
            }
			
            // As with the order collection, only null is accepted, and it resets the cached
            // collection.
            set 
		    {  
				if (value != null)	
					throw new Exception("'value' Must be null");
					
				if (value == null && this._ContractDtaProtocolCollectionByContractId != null)
				{
					this.RemovePostSave("ContractDtaProtocolCollectionByContractId");
					this._ContractDtaProtocolCollectionByContractId = null;
				}
		    }
        } 

        private ContractDtaProtocolCollection _ContractDtaProtocolCollectionByContractId;
		
        /// <summary>
        /// Mandators linked to this contract, reached through the MandatorContract join table.
        /// Unlike the direct child collections, no foreign key is recorded, since these rows do not
        /// carry ContractId.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public MandatorCollection UpToMandatorCollection
        {
            get
            {
                if (this._UpToMandatorCollection == null)
                {
                    this._UpToMandatorCollection = new MandatorCollection();
                    this._UpToMandatorCollection.es.Connection.Name = this.es.Connection.Name;
                    this._UpToMandatorCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    this.SetPostSave("UpToMandatorCollection", this._UpToMandatorCollection);

                    if (!this.es.IsLazyLoadDisabled)
                    {
                        if (this.ContractId != null)
                        {
                            // Selects every Mandator column, joined to MandatorContract on
                            // MandatorId, and filtered to link rows for this contract.
                            MandatorQuery m = new MandatorQuery("m");
                            MandatorContractQuery j = new MandatorContractQuery("j");
                            m.Select(m);
                            m.InnerJoin(j).On(m.MandatorId == j.MandatorId);
                            m.Where(j.ContractId == this.ContractId);
                            this._UpToMandatorCollection.Load(m);
                        }
                    }
                }

                return this._UpToMandatorCollection;
            }
			
            // Only null is accepted. It clears the cached mandator list so that the next read
            // queries again.
            set 
		    {  
				if (value != null)	
					throw new Exception("'value' Must be null");
					
				if (value == null && this._UpToMandatorCollection != null)
				{
					this.RemovePostSave("UpToMandatorCollection");
					this._UpToMandatorCollection = null;
				}
		    }
        } 
		
        /// <summary>
        /// Adds a pending link row to a collection separate from
        /// MandatorContractCollectionByContractId. The row is written when this contract is saved.
        /// If the contract is still new, ContractId is null here and ApplyPostSaveKeys fills it in
        /// after the contract's insert.
        /// </summary>
        public void AssociateMandatorCollection(Mandator entity)
        {
            if (this._MandatorContractCollection == null)
            {
                this._MandatorContractCollection = new MandatorContractCollection();
                this._MandatorContractCollection.es.Connection.Name = this.es.Connection.Name;
                this._MandatorContractCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                this.SetPostSave("MandatorContractCollection", this._MandatorContractCollection);
            }

            MandatorContract obj = this._MandatorContractCollection.AddNew();
            obj.ContractId = this.ContractId;
            obj.MandatorId = entity.MandatorId;
        }

        /// <summary>
        /// Queues removal of an existing link without loading it. The new row is marked accepted,
        /// so it looks like a stored row, and then deleted, so saving the contract issues a delete
        /// for this ContractId and MandatorId pair.
        /// </summary>
        public void DissociateMandatorCollection(Mandator entity)
        {
            if (this._MandatorContractCollection == null)
            {
                this._MandatorContractCollection = new MandatorContractCollection();
                this._MandatorContractCollection.es.Connection.Name = this.es.Connection.Name;
                this._MandatorContractCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                this.SetPostSave("MandatorContractCollection", this._MandatorContractCollection);
            }

            MandatorContract obj = this._MandatorContractCollection.AddNew();
            obj.ContractId = this.ContractId;
            obj.MandatorId = entity.MandatorId;
            obj.AcceptChanges();
            obj.MarkAsDeleted();
        }

        /// <summary>
        /// Cache behind UpToMandatorCollection, reset only through its null setter.
        /// </summary>
        private MandatorCollection _UpToMandatorCollection;
        /// <summary>
        /// Holds the link rows queued by the Associate and Dissociate mandator methods.
        /// ApplyPostSaveKeys covers it as well.
        /// </summary>
        private MandatorContractCollection _MandatorContractCollection;
		
        /// <summary>
        /// Prefetch description for MandatorContract link rows, keyed on ContractId like the other
        /// maps.
        /// </summary>
        static public esPrefetchMap Prefetch_MandatorContractCollectionByContractId
        {
            get
            {
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = MandatorContractCollectionByContractId_Delegate;
                map.PropertyName = "MandatorContractCollectionByContractId";
                map.MyColumnName = "ContractId";
                map.ParentColumnName = "ContractId";
                map.IsMultiPartKey = false;
                return map;
            }
        }
        /// <summary>
        /// Join-chain step for MandatorContract queries, following the same pattern as the other
        /// prefetch delegates.
        /// </summary>
        static private void MandatorContractCollectionByContractId_Delegate(esPrefetchParameters data)
        {
            ContractQuery parent = new ContractQuery(data.NextAlias());
            MandatorContractQuery me = data.You != null ? data.You as MandatorContractQuery : new MandatorContractQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

			data.Root.InnerJoin(parent).On(parent.ContractId == me.ContractId);

            data.You = parent;
        }

        [System.Xml.Serialization.XmlIgnore]
        public MandatorContractCollection MandatorContractCollectionByContractId
        {
            get
            {
                // Loads this contract's MandatorContract rows directly. This collection is
                // independent of the one used by AssociateMandatorCollection.
                if (this._MandatorContractCollectionByContractId == null)
                {
                    this._MandatorContractCollectionByContractId = new MandatorContractCollection();
                    this._MandatorContractCollectionByContractId.es.Connection.Name = this.es.Connection.Name;
                    this._MandatorContractCollectionByContractId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPostSave("MandatorContractCollectionByContractId", this._MandatorContractCollectionByContractId); 

                    if (this.ContractId != null)
                    {
                         if (!this.es.IsLazyLoadDisabled)
                         {
                            this._MandatorContractCollectionByContractId.Query.Where(this._MandatorContractCollectionByContractId.Query.ContractId == this.ContractId);
                            this._MandatorContractCollectionByContractId.Query.Load();
                        }

                        this._MandatorContractCollectionByContractId.fks.Add(MandatorContractMetadata.ColumnNames.ContractId, this.ContractId);
                    }
                }
                return this._MandatorContractCollectionByContractId;
            }
			
            // Null-only setter that drops the cached link rows and their post-save registration.
            set 
		    {  
				if (value != null)	
					throw new Exception("'value' Must be null");
					
				if (value == null && this._MandatorContractCollectionByContractId != null)
				{
					this.RemovePostSave("MandatorContractCollectionByContractId");
					this._MandatorContractCollectionByContractId = null;
				}
		    }
        } 

        private MandatorContractCollection _MandatorContractCollectionByContractId;
        /// <summary>
        /// Users linked to this contract through the UserContract join table, loaded in the same
        /// way as UpToMandatorCollection.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public UserCollection UpToUserCollection
        {
            get
            {
                if (this._UpToUserCollection == null)
                {
                    this._UpToUserCollection = new UserCollection();
                    this._UpToUserCollection.es.Connection.Name = this.es.Connection.Name;
                    this._UpToUserCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    this.SetPostSave("UpToUserCollection", this._UpToUserCollection);

                    if (!this.es.IsLazyLoadDisabled)
                    {
                        if (this.ContractId != null)
                        {
                            // Selects every User column, joined to UserContract on UserId, and
                            // filtered to this contract's link rows.
                            UserQuery m = new UserQuery("m");
                            UserContractQuery j = new UserContractQuery("j");
                            m.Select(m);
                            m.InnerJoin(j).On(m.UserId == j.UserId);
                            m.Where(j.ContractId == this.ContractId);
                            this._UpToUserCollection.Load(m);
                        }
                    }
                }

                return this._UpToUserCollection;
            }
			
            // Null-only setter that clears the cached user list.
            set 
		    {  
				if (value != null)	
					throw new Exception("'value' Must be null");
					
				if (value == null && this._UpToUserCollection != null)
				{
					this.RemovePostSave("UpToUserCollection");
					this._UpToUserCollection = null;
				}
		    }
        } 
		
        /// <summary>
        /// Queues a new UserContract link for the given user. It is saved with the contract, and
        /// its ContractId is filled after saving if the contract was new.
        /// </summary>
        public void AssociateUserCollection(User entity)
        {
            if (this._UserContractCollection == null)
            {
                this._UserContractCollection = new UserContractCollection();
                this._UserContractCollection.es.Connection.Name = this.es.Connection.Name;
                this._UserContractCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                this.SetPostSave("UserContractCollection", this._UserContractCollection);
            }

            UserContract obj = this._UserContractCollection.AddNew();
            obj.ContractId = this.ContractId;
            obj.UserId = entity.UserId;
        }

        /// <summary>
        /// Queues deletion of an existing user link by key, using the same accept-then-delete steps
        /// as DissociateMandatorCollection.
        /// </summary>
        public void DissociateUserCollection(User entity)
        {
            if (this._UserContractCollection == null)
            {
                this._UserContractCollection = new UserContractCollection();
                this._UserContractCollection.es.Connection.Name = this.es.Connection.Name;
                this._UserContractCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                this.SetPostSave("UserContractCollection", this._UserContractCollection);
            }

            UserContract obj = this._UserContractCollection.AddNew();
            obj.ContractId = this.ContractId;
            obj.UserId = entity.UserId;
            obj.AcceptChanges();
            obj.MarkAsDeleted();
        }

        /// <summary>
        /// Cache behind UpToUserCollection.
        /// </summary>
        private UserCollection _UpToUserCollection;
        /// <summary>
        /// Holds the user link rows queued by the Associate and Dissociate user methods.
        /// ApplyPostSaveKeys covers it as well.
        /// </summary>
        private UserContractCollection _UserContractCollection;
		
        /// <summary>
        /// Prefetch description for UserContract link rows, keyed on ContractId.
        /// </summary>
        static public esPrefetchMap Prefetch_UserContractCollectionByContractId
        {
            get
            {
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = UserContractCollectionByContractId_Delegate;
                map.PropertyName = "UserContractCollectionByContractId";
                map.MyColumnName = "ContractId";
                map.ParentColumnName = "ContractId";
                map.IsMultiPartKey = false;
                return map;
            }
        }
        /// <summary>
        /// Join-chain step for UserContract queries, following the same pattern as the other
        /// prefetch delegates.
        /// </summary>
        static private void UserContractCollectionByContractId_Delegate(esPrefetchParameters data)
        {
            ContractQuery parent = new ContractQuery(data.NextAlias());
            UserContractQuery me = data.You != null ? data.You as UserContractQuery : new UserContractQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

			data.Root.InnerJoin(parent).On(parent.ContractId == me.ContractId);

            data.You = parent;
        }

        [System.Xml.Serialization.XmlIgnore]
        public UserContractCollection UserContractCollectionByContractId
        {
            get
            {
                // Lazily loads this contract's UserContract rows, using the same rules for a null
                // key and for disabled lazy loading as the other child collections.
                if (this._UserContractCollectionByContractId == null)
                {
                    this._UserContractCollectionByContractId = new UserContractCollection();
                    this._UserContractCollectionByContractId.es.Connection.Name = this.es.Connection.Name;
                    this._UserContractCollectionByContractId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPostSave("UserContractCollectionByContractId", this._UserContractCollectionByContractId); 

                    if (this.ContractId != null)
                    {
                         if (!this.es.IsLazyLoadDisabled)
                         {
                            this._UserContractCollectionByContractId.Query.Where(this._UserContractCollectionByContractId.Query.ContractId == this.ContractId);
                            this._UserContractCollectionByContractId.Query.Load();
                        }

                        this._UserContractCollectionByContractId.fks.Add(UserContractMetadata.ColumnNames.ContractId, this.ContractId);
                    }
                }
                return this._UserContractCollectionByContractId;
            }
			
            // Null-only setter that drops the cached user link rows.
            set 
		    {  
				if (value != null)	
					throw new Exception("'value' Must be null");
					
				if (value == null && this._UserContractCollectionByContractId != null)
				{
					this.RemovePostSave("UserContractCollectionByContractId");
					this._UserContractCollectionByContractId = null;
				}
		    }
        } 

        private UserContractCollection _UserContractCollectionByContractId;

        /// <summary>
        /// Maps a prefetch property name to the matching collection through its getter, which
        /// creates the collection on first use. Unknown names return null.
        /// </summary>
        protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
        {
            esEntityCollectionBase coll = null;

            switch (name)
            {
                case "ContractDtaOrderCollectionByContractId":
                    coll = this.ContractDtaOrderCollectionByContractId;
                    break;
                case "ContractDtaProtocolCollectionByContractId":
                    coll = this.ContractDtaProtocolCollectionByContractId;
                    break;
                case "MandatorContractCollectionByContractId":
                    coll = this.MandatorContractCollectionByContractId;
                    break;
                case "UserContractCollectionByContractId":
                    coll = this.UserContractCollectionByContractId;
                    break;
                default:
                    break;
            }
            return coll;
        }

        /// <summary>
        /// Writes the value into the named column only for rows added since the last save. Rows
        /// already stored keep their own key.
        /// </summary>
        private void Apply(esEntityCollectionBase coll, string key, object value)
        { 	
            foreach (esEntity e in coll)
            {
                if (e.es.IsAdded)
                    e.SetColumn(key, value, false);
            }
        } 

        /// <summary>
        /// Runs after this contract has been saved. It copies the contract's ContractId into
        /// pending new rows of all six child and link collections that have been created. The two
        /// UpTo collections are left out because their rows are Mandator and User entities, which
        /// hold no ContractId.
        /// </summary>
        protected override void ApplyPostSaveKeys()
        {
            if (this._ContractDtaOrderCollectionByContractId != null)
            {
                Apply(this._ContractDtaOrderCollectionByContractId, "ContractId", this.ContractId);
            }
            if (this._ContractDtaProtocolCollectionByContractId != null)
            {
                Apply(this._ContractDtaProtocolCollectionByContractId, "ContractId", this.ContractId);
            }
            if (this._MandatorContractCollection != null)
            {
                Apply(this._MandatorContractCollection, "ContractId", this.ContractId);
            }
            if (this._MandatorContractCollectionByContractId != null)
            {
                Apply(this._MandatorContractCollectionByContractId, "ContractId", this.ContractId);
            }
            if (this._UserContractCollection != null)
            {
                Apply(this._UserContractCollection, "ContractId", this.ContractId);
            }
            if (this._UserContractCollectionByContractId != null)
            {
                Apply(this._UserContractCollectionByContractId, "ContractId", this.ContractId);
            }
        }
		
        #endregion
	}
}
