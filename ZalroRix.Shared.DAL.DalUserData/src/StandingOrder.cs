/*
 * Represents one standing order row in the user-data database and adds load, save, delete,
 * bulk-edit and duplicate helpers on top of the generated EntitySpaces base. Constructors that
 * take a KindOfDB point the connection at that database, read-only unless told otherwise, and
 * stamp the current mandator. The static helpers either build such an entity or load a collection
 * through GetCollectionFromGuidArray, change it and save it. Several of them clear
 * UserContext.Instance.LastErrorMessage first, catch exceptions, log them, store the message there
 * and return false, null or Guid.Empty. Save goes through DalDBManager.SaveEntityWithRetry while
 * RetryOperations is on, and the lazy Account and Mandator properties reuse this entity's
 * connection.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.BankHolidays;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.Core.StructuredAddress;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using SELLAZA.CoreLib;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable()]
    [XmlType("StandingOrder"), DataContract, System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
    public class StandingOrder : esStandingOrder, IPaymentAddresses, IBeneficiaryAddress, IBankAddress
    {
        #region Public Fields

        /// <summary>
        /// While true, Save hands the entity to DalDBManager.SaveEntityWithRetry; set it to false
        /// to make Save call the base save once, without that wrapper.
        /// </summary>
        public bool RetryOperations = true;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves the connection settings and MandatorId as the base sets them; CreateInstance and
        /// DeleteOptimistic use this form.
        /// </summary>
        public StandingOrder()
            : base()
        {
        }

        /// <summary>
        /// Same as the next constructor with DbOpenMode.ReadOnly.
        /// </summary>
        public StandingOrder(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
            this.Initialize();
        }

        public StandingOrder(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
            this.Initialize();
        }

        /// <summary>
        /// Defaults MandatorId to the current user's mandator; loading a row or Initialize(param)
        /// with a MandatorId overwrites it later.
        /// </summary>
        private void Initialize()
        {
            MandatorId = UserContext.Instance.CurrentMandatorId;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Copies a create-or-update request onto this entity. StandingOrderType, AccountId, QRCode
        /// and Amount are always overwritten; every other field changes only when the request
        /// carries a value, so a null nullable or an empty string keeps what is stored and cannot
        /// clear it. A null request changes nothing.
        /// </summary>
        public void Initialize(StandingOrderCreateOrUpdateParam param)
        {
            if (param != null)
            {
                this.StandingOrderType = (short)param.PaymentType;
                this.AccountId = param.AccountId;
                this.QRCode = param.QrCode;

                if (param.Active.HasValue)
                {
                    this.Active = param.Active.Value;
                }

                if (!string.IsNullOrEmpty(param.Bookingtext))
                {
                    this.Bookingtext = param.Bookingtext;
                }

                if (param.Flags.HasValue)
                {
                    this.Flag = param.Flags.Value;
                }

                if (!string.IsNullOrEmpty(param.BankAccount))
                {
                    this.BankAccount = param.BankAccount;
                }

                if (param.BankAddress != null)
                {
                    this.SetBankAddress(param.BankAddress);
                }

                if (param.BankBC.HasValue)
                {
                    this.BankBC = param.BankBC.Value;
                }

                if (!string.IsNullOrEmpty(param.BankBIC))
                {
                    this.BankBIC = param.BankBIC;
                }

                if (!string.IsNullOrEmpty(param.BenAccount))
                {
                    this.BenAccount = param.BenAccount;
                }

                if (param.BeneficiaryAddress != null)
                {
                    this.SetBeneficiaryAddress(param.BeneficiaryAddress);
                }

                if (!string.IsNullOrEmpty(param.Country))
                {
                    this.Country = param.Country;
                }

                if (!string.IsNullOrEmpty(param.Currency))
                {
                    this.Currency = param.Currency;
                }

                this.Amount = param.Amount;

                if (!string.IsNullOrEmpty(param.Message))
                {
                    this.Message = param.Message;
                }

                if (!string.IsNullOrEmpty(param.ComReference))
                {
                    this.ComReference = param.ComReference;
                }

                if (param.Abroad.HasValue)
                {
                    this.Abroad = param.Abroad.Value;
                }

                if (param.LastPer.HasValue)
                {
                    this.LastPer = param.LastPer.Value;
                }

                if (param.NextPer.HasValue)
                {
                    this.NextPer = param.NextPer.Value;
                }

                if (param.FirstTime.HasValue)
                {
                    this.FirstTime = param.FirstTime.Value;
                }

                if (param.LastTime.HasValue)
                {
                    this.LastTime = param.LastTime.Value;
                }

                if (!string.IsNullOrEmpty(param.Period))
                {
                    this.Period = param.Period;
                }

                if (param.MandatorId.HasValue)
                {
                    this.MandatorId = param.MandatorId.Value;
                }

                if (!string.IsNullOrEmpty(param.Description))
                {
                    this.Description = param.Description;
                }

                if (!string.IsNullOrEmpty(param.BankInstruction))
                {
                    this.BankInstruction = param.BankInstruction;
                }

                if (param.UpdateFibu.HasValue)
                {
                    this.UpdateFibu = param.UpdateFibu.Value;
                }

                // FibuData is checked with IsNullOrWhiteSpace, so a value made only of spaces is
                // ignored as well, unlike the other string fields.
                if (!string.IsNullOrWhiteSpace(param.FibuData))
                {
                    this.FibuData = param.FibuData;
                }
            }
        }

        /// <summary>
        /// Only gives the entity a fresh Guid key; UpdateStandingOrder calls it when the request's
        /// StandingOrderId is Guid.Empty.
        /// </summary>
        public virtual void AddNew()
        {
            this.Id = Guid.NewGuid();
        }

        #endregion

        #region Protected Methods

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        /// <summary>
        /// Factory override for the esEntity base; it uses the parameterless constructor, so no
        /// connection mode or mandator is set on the new instance.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new StandingOrder();
        }

        public override void Save()
        {
            // The flag is cleared before the hand-off so that any Save on this entity made during
            // SaveEntityWithRetry goes to base.Save instead of starting another retry wrapper;
            // finally restores it even when the save throws.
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
        /// LoadByPrimaryKey
        /// </summary>
        public static StandingOrder Load(Guid StandingOrderId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            // Returns null both when no row has the key and when loading throws; only the second
            // case leaves a message in LastErrorMessage, which is how a caller tells them apart.
            UserContext.Instance.LastErrorMessage = String.Empty;
            StandingOrder so = new StandingOrder(KindOfDB.UserData, dbOpenMode);
            try
            {
                return so.LoadByPrimaryKey(StandingOrderId) ? so : null;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Marks as deleted and saves the record.
        /// </summary>
        public static bool Delete(Guid StandingOrderId)
        {
            UserContext.Instance.LastErrorMessage = String.Empty;
            // Opened ReadWrite because the record is loaded and then deleted through the same
            // entity; a missing key returns false with Strings.String1 instead of issuing a
            // delete.
            StandingOrder so = new StandingOrder(KindOfDB.UserData, DbOpenMode.ReadWrite);
            try
            {
                if (so.LoadByPrimaryKey(StandingOrderId))
                {
                    so.MarkAsDeleted();
                    so.Save();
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
        /// Deletes by key without reading the row first. Any exception from Save reaches the
        /// caller, since nothing here catches it.
        /// </summary>
        public static void DeleteOptimistic(Guid StandingOrderId)
        {
            StandingOrder so = new StandingOrder() { Id = StandingOrderId };
            // AcceptChanges makes the new entity count as an existing unchanged row, so
            // MarkAsDeleted flags it for a delete by Id rather than discarding a pending insert.
            so.AcceptChanges();
            so.MarkAsDeleted();
            so.Save();
        }
        
        /// <summary>
        /// Same as the overload above, but calls the base Save overload that takes an access type,
        /// not the parameterless Save override of this class.
        /// </summary>
        public static void DeleteOptimistic(Guid StandingOrderId, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType)
        {
            StandingOrder so = new StandingOrder() { Id = StandingOrderId };
            so.AcceptChanges();
            so.MarkAsDeleted();
            so.Save(sqlAccessType);
        }

        public static bool DeleteCollection(Guid[] orderIds)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;

            try
            {
                // A null orderIds throws on Length here, inside the try, so the method returns
                // false with the message set.
                Utilities.LogDebug("Entering DeleteCollection", string.Format("Count = {0}", orderIds.Length));
                StandingOrderCollection soc = GetCollectionFromGuidArray(orderIds, DbOpenMode.ReadWrite);
                if (soc != null && soc.Count > 0)
                {
                    Utilities.LogDebug("DeleteCollection: Records found to be deleted", string.Empty);

                    foreach (var item in soc)
                    {
                        // Each order uses the collection's connection object so orders and
                        // collection share one connection.
                        item.es.Connection = soc.es.Connection;
                        Utilities.LogDebug("DeleteCollection: Record found:", item.Id.Value.ToString());
                        // The order's StandingOrderPayment rows are loaded and deleted before the
                        // orders themselves, so no payment row is left referring to a removed
                        // order.
                        StandingOrderPaymentCollection stordpaycoll = new StandingOrderPaymentCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
                        stordpaycoll.Query.Where(stordpaycoll.Query.StandingOrderId.Equal(item.Id));
                        stordpaycoll.LoadAll();
                        stordpaycoll.MarkAllAsDeleted();
                        stordpaycoll.Save();
                    }

                    // Orders are deleted in one save after all their payments are gone.
                    soc.MarkAllAsDeleted();
                    soc.Save();
                }
                else
                {
                    Utilities.LogDebug("DeleteCollection: No orders found to be deleted", string.Empty);
                    for (int i = 0; i < orderIds.Length; i++)
                    {
                        Utilities.LogDebug("DeleteCollection: Order NOT found:", orderIds[i].ToString());
                    }
                }
                // Also true when none of the ids matched; the unmatched ids are only written to
                // the debug log.
                return true;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }        
        #endregion
        #region Public Methods

        /// <summary>
        /// Wraps the entity in a StandingOrderProxyStub whenever one is expected, without an
        /// explicit cast.
        /// </summary>
        public static implicit operator StandingOrderProxyStub(StandingOrder entity)
        {
            return new StandingOrderProxyStub(entity);
        }

        /// <summary>
        /// Flips Active on every matched order and saves them together. Returns false when no id
        /// matched or when anything throws, with no log entry and no LastErrorMessage.
        /// </summary>
        public static bool ActivateOrInactivate(Guid[] selectedIds)
        {
            try
            {
                StandingOrderCollection soc = GetCollectionFromGuidArray(selectedIds, DbOpenMode.ReadOnly);
                if (soc != null)
                {
                    foreach (StandingOrder stord in soc)
                    {
                        // A null Active stays null; true becomes false and false becomes true.
                        // Example: an inactive order becomes active and has NextPer and LastPer
                        // cleared.
                        stord.Active = stord.Active == null ? (bool?)null : !stord.Active.Value;
                        if (stord.Active == true)
                        {
                            stord.NextPer = null;
                            stord.LastPer = null;
                        }
                    }

                    soc.Save();
                    return true;
                }
            }
            catch (Exception) { }

            return false;
        }

        /// <summary>
        /// Loads the order and saves it unchanged; sellazaStatusFlag is not read. Returns the Id, or
        /// Guid.Empty with LastErrorMessage set when the order is missing or the save throws.
        /// </summary>
        public static Guid UpdateStandingOrder(Guid StandingOrderId, int? sellazaStatusFlag)
        {
            UserContext.Instance.LastErrorMessage = String.Empty;
            try
            {
                StandingOrder so = new StandingOrder(KindOfDB.UserData, DbOpenMode.ReadWrite);

                if (!so.LoadByPrimaryKey(StandingOrderId))
                {
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return Guid.Empty;
                }

                so.Save();

                return so.Id.Value;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return Guid.Empty;
            }
        }

        public static Guid UpdateStandingOrder(StandingOrderCreateOrUpdateParam updateParam)
        {
            // The null check is outside the try, so this exception reaches the caller instead of
            // being turned into Guid.Empty.
            if (updateParam == null)
            {
                throw new ArgumentNullException("updateParam");
            }

            UserContext.Instance.LastErrorMessage = String.Empty;

            try
            {
                StandingOrder so = new StandingOrder(KindOfDB.UserData, DbOpenMode.ReadWrite);

                // Guid.Empty in the request means create: the entity gets a new key and keeps the
                // current mandator unless the request supplies one. Any other id must load, or
                // Guid.Empty is returned with Strings.String1.
                if (updateParam.StandingOrderId == Guid.Empty)
                {
                    so.AddNew();
                }
                else if (!so.LoadByPrimaryKey(updateParam.StandingOrderId))
                {
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return Guid.Empty;
                }

                // Request values are applied after the load, so fields the request leaves out keep
                // their stored values.
                so.Initialize(updateParam);

                so.Save();

                return so.Id.Value;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Read-only load returning null for an unknown key; unlike Load, exceptions are not caught
        /// and LastErrorMessage is not touched.
        /// </summary>
        public static StandingOrder Get(Guid StandingOrderId)
        {
            StandingOrder so = new StandingOrder(KindOfDB.UserData);

            if (!so.LoadByPrimaryKey(StandingOrderId))
                so = null;

            return so;
        }

        /// <summary>
        /// Loads every row without a filter through the retrying LoadAll override of
        /// StandingOrderCollection.
        /// </summary>
        public static StandingOrderCollection GetStandingOrderCollection()
        {
            StandingOrderCollection socoll = new StandingOrderCollection(KindOfDB.UserData);

            socoll.LoadAll();

            return socoll;
        }

        /// <summary>
        /// Builds an Id IN (...) query from the string forms of the guids. Returns null when the
        /// conversion yields null or when no row matches, so callers treat null as nothing found.
        /// </summary>
        private static StandingOrderCollection GetCollectionFromGuidArray(Guid[] guids, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            var soIds = guids.ToStrings();

            if (soIds != null)
            {
                StandingOrderCollection soc = new StandingOrderCollection(KindOfDB.UserData, dbOpenMode);
                soc.Query.Where(soc.Query.Id.In(soIds));
                if (soc.Query.Load())
                    return soc;
            }
            return null;
        }

        /// <summary>
        /// Bulk edit: for every matched order, each edit flag decides whether its value is written,
        /// and all orders are saved together. Returns true also when no id matched.
        /// </summary>
        public static bool UpdateStandingOrdersCollection(Guid[] DSNs,
                                            bool editDebit, Guid accountId,
                                            bool editCategory, Guid categoryId,
                                            bool editBookingtext, string bookingText,
                                            bool editDate, DateTime dueDate,
                                            bool editCurrency, string currency,
                                            bool editAmount, decimal amount)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            try
            {
                StandingOrderCollection soc = GetCollectionFromGuidArray(DSNs, DbOpenMode.ReadWrite);

                if (soc != null)
                {
                    foreach (StandingOrder so in soc)
                    {
                        if (editDebit) so.AccountId = accountId;
                        if (editBookingtext) so.Bookingtext = bookingText;
                        if (editCurrency) so.Currency = currency;
                        if (editAmount) so.Amount = amount;
                    }

                    soc.Save();
                }

                return true;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Copies each matched order into a new collection and saves the copies together. Returns
        /// the new ids, an empty array when nothing matched, or null on an exception.
        /// </summary>
        public static Guid[] DuplicateStandingOrders(Guid[] DSNs)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            try
            {
                StandingOrderCollection soc = GetCollectionFromGuidArray(DSNs, DbOpenMode.ReadWrite);
                StandingOrderCollection socNew = new StandingOrderCollection(KindOfDB.UserData);

                if (soc != null)
                {
                    foreach (StandingOrder so in soc)
                    {
                        StandingOrder soNew = socNew.AddNew();
                        DalDBManager.CopyValues(so, soNew, false);

                        // Concatenation treats a null description as empty. Example: "Rent"
                        // becomes "Rent " followed by Strings.DuplicatedText.
                        soNew.Description = soNew.Description + " " + Strings.DuplicatedText;
                        // The copy starts with no execution history: LastPer, NextPer and LastTime
                        // are cleared.
                        soNew.LastPer = null;
                        soNew.NextPer = null;
                        soNew.LastTime = null;
                        // The key is set after CopyValues, so whatever the copy wrote, each
                        // duplicate ends up with a key of its own.
                        soNew.Id = Guid.NewGuid();
                    }

                    socNew.Save();
                }

                Guid[] createdIds = new Guid[socNew.Count];

                for (int i = 0; i < socNew.Count; i++)
                {
                    createdIds[i] = socNew[i].Id.Value;
                }

                return createdIds;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Prefers the clearing number taken from the account text, then a positive stored value,
        /// then "0". Example: no clearing in the account and dbValue 1234 gives "1234"; dbValue
        /// null, 0 or -5 gives "0".
        /// </summary>
        public static string ClearingFromAccountOrDatabase(string account, int? dbValue)
        {
            string clearing = IBANFunc.ExtractClearing(account);

            if (!string.IsNullOrEmpty(clearing))
            {
                return clearing;
            }

            if (dbValue != null && dbValue.Value > 0)
            {
                return dbValue.Value.ToString();
            }

            return "0";
        }

        /// <summary>
        /// Get first possible time to execute current standing order.
        /// The same strategy as for Payment !!!
        /// </summary>
        /// <param name="nextPer">proposed value</param>
        public DateTime GetValidatedDueDate(DateTime nextPer)
        {
            DateTime result = nextPer;
            // The holiday calendar is built for the year of the proposed date, and AdjustToWorkDay
            // changes result in place through ref.
            BankHolidays banks = new BankHolidays(result.Year);
            banks.AdjustToWorkDay(IntPtr.Zero, ref result);
            return result;
        }

        /// <summary>
        /// Returns true only when the order loads and Active is exactly true. Any exception,
        /// including one raised for an id with no row, is logged at panic level and leaves the
        /// result false.
        /// </summary>
        public static bool IsActive(Guid id)
        {
            bool result = false;
            try
            {
                StandingOrder so = StandingOrder.Get(id);
                if (so.Active == true)
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Panic, LogManager.LogType.Exception, ex);
            }

            return result;
        }

        #endregion

          #region Properties

        /// <summary>
        /// Lazily loads the account named by AccountId and caches it. Returns null when lazy
        /// loading is disabled or AccountId is null; once cached, the object is returned as is,
        /// even if its query found no row.
        /// </summary>
        [XmlIgnore]
        public ZalroRix.Shared.DAL.DalUserData.Account UpToAccountByAccountId
        {
        	get
    		{
                if (base.es.IsLazyLoadDisabled) return null;

                if(this._UpToAccountByAccountId == null)
                {
                    if (this.AccountId != null)
                    {
                        this._UpToAccountByAccountId = new ZalroRix.Shared.DAL.DalUserData.Account();
                        // Connection name and string are copied so the account is read from the
                        // same database as this order.
                        this._UpToAccountByAccountId.es.Connection.Name = this.es.Connection.Name;
                        this._UpToAccountByAccountId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                        // Registers the account as a pre-save object of this entity under the
                        // property name.
                        this.SetPreSave("UpToAccountByAccountId", this._UpToAccountByAccountId);
                        this._UpToAccountByAccountId.Query.Where(this._UpToAccountByAccountId.Query.AccountId == this.AccountId);
                        this._UpToAccountByAccountId.Query.Load();
                    }
                }
                return this._UpToAccountByAccountId;
            }
            set
            {
                // The old registration is removed first so that a replaced or cleared account is
                // no longer tied to this entity's save.
                this.RemovePreSave("UpToAccountByAccountId");
                
                if (value == null)
                {
                    this.AccountId = null;
                    this._UpToAccountByAccountId = null;
                }
                else
                {
                    // AccountId and the cached object are set together, so the key and the
                    // navigation value agree after assignment.
                    this.AccountId = value.AccountId;
                    this._UpToAccountByAccountId = value;
                    this.SetPreSave("UpToAccountByAccountId", this._UpToAccountByAccountId);
                }
            }
        }
        /// <summary>
        /// Same lazy load, cache and setter pattern as UpToAccountByAccountId, applied to the
        /// mandator named by MandatorId.
        /// </summary>
        [XmlIgnore]
        public ZalroRix.Shared.DAL.DalUserData.Mandator UpToMandatorByMandatorId
        {
        	get
    		{
                if (base.es.IsLazyLoadDisabled) return null;

                if(this._UpToMandatorByMandatorId == null)
                {
                    if (this.MandatorId != null)
                    {
                        this._UpToMandatorByMandatorId = new ZalroRix.Shared.DAL.DalUserData.Mandator();
                        this._UpToMandatorByMandatorId.es.Connection.Name = this.es.Connection.Name;
                        this._UpToMandatorByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                        this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
                        this._UpToMandatorByMandatorId.Query.Where(this._UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
                        this._UpToMandatorByMandatorId.Query.Load();
                    }
                }
                return this._UpToMandatorByMandatorId;
            }
            set
            {
                this.RemovePreSave("UpToMandatorByMandatorId");
                
                if (value == null)
                {
                    this.MandatorId = null;
                    this._UpToMandatorByMandatorId = null;
                }
                else
                {
                    this.MandatorId = value.MandatorId;
                    this._UpToMandatorByMandatorId = value;
                    this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
                }
            }
        }

        #endregion

    	#region Housekeeping methods

        /// <summary>
        /// Before a save that is not a delete, copies the key of an attached mandator into
        /// MandatorId, so a mandator assigned through UpToMandatorByMandatorId decides the stored
        /// value.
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
