/*
 * Reads and writes planned transactions and expands them into dated future events. The static
 * helpers open entities or collections on the NewBankingDB connection, read-write for changes, and
 * report failures through UserContext.Instance.LastErrorMessage instead of throwing. Both
 * GetPlanningDataTable overloads build the same six-column table, load plans by mandator or by
 * account, and pass each plan to AddPlannedTransactions. That method calls CalcNextEvent
 * repeatedly, feeding each found date back in as the next start. Save routes through
 * DalDBManager's retry helper, guarded by RetryOperations, and the navigation properties lazily
 * load related rows on this entity's connection.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable, DataContract, DebuggerDisplay("Data = {Debug}"), XmlType("PlannedTransaction")]
	public class PlannedTransaction : esPlannedTransaction
	{ 
        /// <summary>
        /// Backing field for the lazily created description collection; it stays null until the
        /// property getter first runs, and it returns to null when the setter is given null.
        /// </summary>
        private PlannedTransactionDescriptionCollection _PlannedTransactionDescriptionCollectionByPlannedTransactionId;

        #region definitions
        /// <summary>
        ///     Creates or updates a planned transaction and returns its id, or Guid.Empty on failure.
        /// </summary>
        public static Guid UpdateTransaction(Guid plannedTransactionId, string description, Guid accountId, int type, decimal amount, string comment, int periodeArt, string firstEvent)
        {
            // Any exception from loading or saving is caught below, so callers get Guid.Empty and
            // the message in LastErrorMessage.
            try
            {
                PlannedTransaction planned = new PlannedTransaction(KindOfDB.NewBankingDB, DbOpenMode.ReadWrite);
                // When no row has this id, AddNew assigns a fresh Guid, so a new plan gets a new
                // id and the passed id is not kept; callers must use the returned id.
                if (planned.LoadByPrimaryKey(plannedTransactionId) == false)
                {
                    planned.AddNew();
                }
                planned.AccountId = accountId;
                planned.Description = description;
                planned.Amount = amount ;
                planned.Periode = periodeArt;
                planned.FirstEvent = firstEvent;
                // The type argument is stored in the Flag column.
                planned.Flag = type;
                planned.Save();
                // The returned id differs from the argument whenever a new row was created.
                return (Guid) planned.PlannedTransactionId;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return Guid.Empty;
            }
        }
        /// <summary>
        ///     Removes planned transactions from the database
        /// </summary>
        public static bool DeleteCollection(Guid[] guids)
        {
            // The ids are converted to strings to build the IN list of the query.
            string[] sGuids = new string[guids.GetLength(0)];
            for (int i = 0; i < guids.GetLength(0); i++)
            {
                sGuids[i] = guids[i].ToString();
            }
            // Cleared before the work, so a message left by an earlier call does not survive a
            // success.
            UserContext.Instance.LastErrorMessage = string.Empty;
            try
            {
                PlannedTransactionCollection coll = new PlannedTransactionCollection(KindOfDB.NewBankingDB, DbOpenMode.ReadWrite);
                coll.Query.Where(coll.Query.PlannedTransactionId.In(sGuids));
                // Load returns false when no rows match, and that case still returns true, so true
                // means no exception occurred, not that anything was removed.
                if (coll.Query.Load() == true)
                {

                    // Every loaded row is marked, and one Save writes all the deletes.
                    coll.MarkAllAsDeleted();
                    coll.Save();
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
        /// Get all Planned Transactiones of the given account.
        /// </summary>
        public static PlannedTransactionCollection GetCollection(Guid accountId)
        {
            PlannedTransactionCollection coll = new PlannedTransactionCollection(KindOfDB.NewBankingDB);
            coll.Query.Where(coll.Query.AccountId.Equal(accountId));

            // Load is false when no rows match, so callers get null rather than an empty
            // collection and must check for it.
            if (coll.Query.Load() == true)
            {
                return coll;
            }
            return null;
        }
        /// <summary>
        ///     Builds a table with the upcoming events of all planned transactions of the accounts of the given mandator.
        /// </summary>
        public static DataTable GetPlanningDataTable(int mandatorId)
        {
            // Same column layout as the account overload; AddPlannedTransactions writes these
            // column names, so the two must stay in step.
            DataTable dt = new DataTable();
            dt.Columns.Add("AccountId", typeof(System.Guid));
            dt.Columns.Add("Month", typeof(int));
            dt.Columns.Add("Year", typeof(int));
            dt.Columns.Add("BookingDate", typeof(DateTime));
            dt.Columns.Add("Amount", typeof(decimal));
            dt.Columns.Add("BookingText1", typeof(string));

            PlannedTransactionCollection coll = new PlannedTransactionCollection(KindOfDB.NewBankingDB);
            // The aliases pt and acp name the two tables in the joined query.
            coll.Query.es.JoinAlias = "pt";
            AccountPerMandatorQuery accountPerMan = new AccountPerMandatorQuery(KindOfDB.NewBankingDB);
            accountPerMan.es.JoinAlias = "acp";
            // The inner join keeps only plans whose account has an AccountPerMandator row, and the
            // Where clause then narrows them to the given mandator.
            coll.Query.InnerJoin(accountPerMan).On(coll.Query.AccountId.Equal(accountPerMan.AccountId));
            coll.Query.Where(accountPerMan.MandatorId.Equal(mandatorId));

            // With no matching plans, the table is returned with its columns but no rows.
            if (coll.Query.Load() == true)
            {
                foreach (PlannedTransaction plan in coll)
                {
                    PlannedTransaction.AddPlannedTransactions(ref dt, plan);
                }
            }
            return dt;
        }


        /// <summary>
        ///     Builds a table with the upcoming events of all planned transactions of the given account.
        /// </summary>
        public static DataTable GetPlanningDataTable(Guid accountId)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("AccountId", typeof(System.Guid));
            dt.Columns.Add("Month", typeof(int));
            dt.Columns.Add("Year", typeof(int));
            dt.Columns.Add("BookingDate", typeof(DateTime));
            dt.Columns.Add("Amount", typeof(decimal));
            dt.Columns.Add("BookingText1", typeof(string));

            PlannedTransactionCollection coll = new PlannedTransactionCollection(KindOfDB.NewBankingDB);
            // Only plans of the given account are loaded, so no join is needed here.
            coll.Query.Where(coll.Query.AccountId.Equal(accountId));

            if (coll.Query.Load() == true)
            {
                foreach (PlannedTransaction plan in coll)
                {
                    PlannedTransaction.AddPlannedTransactions(ref dt, plan);
                }
            }
            return dt;
        }

        /// <summary>
        /// adding planned transactions to a specific table. Events are added up to the end of the month one year and one month ahead.
        /// </summary>
        public static void AddPlannedTransactions(ref DataTable dt, PlannedTransaction plan)
        {
            // GetSafeInt turns the stored period into the int that CalcNextEvent switches on.
            int peridodType = Utilities.GetSafeInt(plan.Periode);
            string firstTime = plan.FirstEvent;
            // The end date is the last day of the month one year and one month ahead. With today
            // on 15 March, adding a year and two months gives 15 May of next year, the first of
            // that month is 1 May, and one day earlier is 30 April.
            DateTime endTime = DateTime.Today.AddYears(1).AddMonths(2);
            endTime = new DateTime(endTime.Year, endTime.Month, 1).AddDays(-1);


            // Starts at today; CalcNextEvent only returns dates later than its start, so an event
            // falling on today is not listed.
            DateTime nextPeriodeDate = DateTime.Today;
            // The loop ends when CalcNextEvent returns DateTime.MinValue, meaning no further event
            // or unusable data, or when the next date passes the end date. Each found date becomes
            // the start of the next call, so a one-time plan yields at most one row.
            while ((nextPeriodeDate != DateTime.MinValue) && (nextPeriodeDate <= endTime))
            {
                nextPeriodeDate = PlannedTransaction.CalcNextEvent(peridodType, firstTime, nextPeriodeDate);
                // The test is repeated so that the date which ended the loop is not added.
                if ((nextPeriodeDate != DateTime.MinValue) && (nextPeriodeDate <= endTime))
                {
                    DataRow dr = dt.NewRow();
                    dr["AccountId"] = Utilities.GetSafeGuid(plan.AccountId);
                    dr["Month"] = nextPeriodeDate.Month;
                    dr["Year"] = nextPeriodeDate.Year;
                    dr["Amount"] = plan.Amount;
                    dr["BookingDate"] = nextPeriodeDate;
                    dr["BookingText1"] = plan.Description;
                    dt.Rows.Add(dr);
                }
            }
         }

        /// <summary>
        /// calculates the next event time and date of a planned transaction.
        /// </summary>
        public static DateTime CalcNextEvent(int peridodType, string firstTime, DateTime startTime)
        {
            DateTime dt;
            try
            {
                // MinValue marks that no first date could be taken from firstTime.
                dt = DateTime.MinValue;
                // An eight-character firstTime is read as a full first date in yyyyMMdd form; if
                // parsing fails, dt becomes MinValue.
                if (firstTime.Length == 8)
                {
                    DateTime.TryParseExact(firstTime, "yyyyMMdd", System.Globalization.CultureInfo.CurrentCulture, System.Globalization.DateTimeStyles.None, out dt);
                }
                int day = 1;
                // Shorter values are a day number. TryParse leaves day at 0 when the text is not a
                // number, and for an eight-character date the parsed number is replaced by the
                // date's day below.
                int.TryParse(firstTime, out day);
                if (firstTime.Length == 8)
                {
                    day = dt.Day;
                }
                // A bare day number gives a start date only for monthly and two-weekly plans; for
                // types 0 to 5, dt stays MinValue and they return MinValue.
                if (firstTime.Length <= 2)
                {
                    if ((peridodType == 6) || (peridodType == 7))
                    {
                        try
                        {
                            // Day 31 in a 30-day month throws, and the catch takes the last day of
                            // the current month, so 31 in April becomes 30 April; day 0 falls back
                            // the same way.
                            dt = new DateTime(DateTime.Today.Year, DateTime.Today.Month, day);
                        }
                        catch
                        {
                            dt = new DateTime(DateTime.Today.Year, DateTime.Today.Month, 1).AddMonths(1).AddDays(-1);
                        }
                    }
                }
                // Types 1 to 5 step a full first date forward by a fixed span until it is later
                // than startTime.
                switch (peridodType)
                {
                    case 0: // one time
                        if (dt == DateTime.MinValue)
                        {
                            return DateTime.MinValue;
                        }
                        // A one-time event at or before startTime is already over, so MinValue is
                        // returned and ends the caller's loop.
                        if (dt <= startTime)
                        {
                            return DateTime.MinValue;
                        }
                        return dt;
                    case 1: // yearly
                        if (dt == DateTime.MinValue)
                        {
                            return DateTime.MinValue;
                        }
                        // Steps by whole years from the first date; AddYears moves a 29 February
                        // date to 28 February in years without that day.
                        while (dt <= startTime)
                        {
                            dt = dt.AddYears(1);
                        }
                        return dt;
                    case 2: // every six months
                        if (dt == DateTime.MinValue)
                        {
                            return DateTime.MinValue;
                        }
                        while (dt <= startTime)
                        {
                            dt = dt.AddMonths(6);
                        }
                        return dt;
                    case 3: // every four months
                        if (dt == DateTime.MinValue)
                        {
                            return DateTime.MinValue;
                        }
                        while (dt <= startTime)
                        {
                            dt = dt.AddMonths(4);
                        }
                        return dt;
                    case 4: // every three months
                        if (dt == DateTime.MinValue)
                        {
                            return DateTime.MinValue;
                        }
                        while (dt <= startTime)
                        {
                            dt = dt.AddMonths(3);
                        }
                        return dt;
                    case 5: // every two months
                        if (dt == DateTime.MinValue)
                        {
                            return DateTime.MinValue;
                        }
                        while (dt <= startTime)
                        {
                            dt = dt.AddMonths(2);
                        }
                        return dt;
                    case 6: // monthly
                        // Steps by months until the date is later than startTime; AddMonths clamps
                        // to the month's length, so a date on the 31st can land on an earlier day.
                        while (dt <= startTime)
                        {
                            dt = dt.AddMonths(1);
                        }
                        // Restores the wanted day after clamping. With day 31, a result of 30 May
                        // becomes 31 May; in June the new date throws, and the catch takes the
                        // month's last day, 30 June.
                        if (dt.Day < day)
                        {
                            try
                            {
                                dt = new DateTime(dt.Year, dt.Month, day);
                            }
                            catch
                            {
                                dt = new DateTime(dt.Year, dt.Month, 1).AddMonths(1).AddDays(-1);
                            }
                        }
                        return dt;
                    case 7: // every two weeks
                        // Two-weekly plans step 14 days from the first date until the date is
                        // later than startTime.
                        while (dt <= startTime)
                        {
                            dt = dt.AddDays(14);
                        }
                        return dt;
                    case 8: // weekly on the given day of week
                        // The search starts the day after startTime, so the result is never
                        // startTime itself.
                        dt = startTime.AddDays(1);
                        // The day number is read as a DayOfWeek value, 0 being Sunday through 6
                        // being Saturday.
                        DayOfWeek dayOfWeek = (DayOfWeek)Enum.Parse(typeof(DayOfWeek), day.ToString());
                        while (dt.DayOfWeek != dayOfWeek)
                        {
                            dt = dt.AddDays(1);
                        }
                        return dt;
                    default:
                        // Unknown period codes give the next day, so AddPlannedTransactions adds
                        // one row per day up to its end date.
                        return startTime.AddDays(1);
                }
            }
            catch
            {
                // Any exception, such as one from a null firstTime, yields MinValue, which stops
                // the caller's loop.
                return DateTime.MinValue;
            }
        }
        #endregion
        /// <summary>
        /// Read by Save: while it is true, the next Save goes through the retry helper; Save sets
        /// it to false only for the duration of that helper call.
        /// </summary>
        public bool RetryOperations = true;
        #region Constructors
        /// <summary>
        /// New Plannedtransaction()
        /// </summary>
        public PlannedTransaction() : base()
        {
        }
        /// <summary>
        /// Plannedtransaction(KindOfDB kindOfDB)
        /// </summary>
        public PlannedTransaction(KindOfDB kindOfDB)
        {
            // Points the connection at the chosen database through DalDBManager; the parameterless
            // constructor leaves the default connection.
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
        }
        /// <summary>
        /// Plannedtransaction(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        /// </summary>
        public PlannedTransaction(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion
        #region AddNew()
        /// <summary>
        /// Assigns a new primary key to this entity
        /// </summary>
        public virtual void AddNew()
        {
            // Gives the entity a new Guid key before it is saved; UpdateTransaction relies on this
            // for new rows.
            PlannedTransactionId = Guid.NewGuid();
        }
        #endregion
        #region IEntitySerialize Members
        /// <summary>
        /// Debugger view of this entity.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }
        /// <summary>
        /// Factory the base classes use to get new instances of this type.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new PlannedTransaction();
        }
        public override void Save()
        {
            // The flag is cleared before the retry helper runs, so any Save reached during that
            // call goes straight to base.Save instead of wrapping again; the finally block
            // restores the flag even when saving throws.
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


        #endregion
        /// <summary>
        /// Returns null both when the key is not found and on error. LastErrorMessage is cleared
        /// first, so an empty message after a null result means the key was not found.
        /// </summary>
        public static PlannedTransaction Load(Guid plannedTransactionId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = "";
            PlannedTransaction entity = new PlannedTransaction(KindOfDB.NewBankingDB, dbOpenMode);
            try
            {
                if (entity.LoadByPrimaryKey(plannedTransactionId) == true)
                {
                    return entity;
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

        public static bool Delete(Guid plannedTransactionId)
        {
            UserContext.Instance.LastErrorMessage = "";
            PlannedTransaction entity = new PlannedTransaction(KindOfDB.NewBankingDB, DbOpenMode.ReadWrite);
            try
            {
                if (entity.LoadByPrimaryKey(plannedTransactionId) == true)
                {
                    // The loaded row is marked deleted, and the Save that follows runs through the
                    // retry override.
                    entity.MarkAsDeleted();
                    entity.Save();
                    return true;
                }
                // When the key is not found, a message from Strings is set and false is returned,
                // unlike Load, which leaves the message empty in that case.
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

        #region DeleteOptimistic()
        /// <summary>
        /// Deletes an entity from the database using the supplied primary key
        /// </summary>
        public static void DeleteOptimistic(Guid plannedTransactionId)
        {
            // Builds an entity that holds only the key, without reading the row. The parameterless
            // constructor is used, so the connection is not set through DalDBManager.
            PlannedTransaction entity = new PlannedTransaction()
            {
                PlannedTransactionId = plannedTransactionId
            };
            // AcceptChanges makes the key-only entity count as an unchanged existing row, so
            // MarkAsDeleted turns it into a delete by key.
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <summary>
        /// Deletes an entity from the database using the supplied primary key
        /// </summary>
        public static void DeleteOptimistic(Guid plannedTransactionId, esSqlAccessType sqlAccessType)
        {
            // Same key-only delete as above, but saved with the caller's esSqlAccessType.
            PlannedTransaction entity = new PlannedTransaction()
            {
                PlannedTransactionId = plannedTransactionId
            };
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }
        #endregion
        #region IHierarchical Members

        public static implicit operator PlannedTransactionProxyStub(PlannedTransaction entity)
        {
            // Wraps this entity in a new PlannedTransactionProxyStub wherever a stub is expected.
            return new PlannedTransactionProxyStub(entity);
        }

        #region Collection Properties

        public static esPrefetchMap Prefetch_PlannedTransactionDescriptionCollectionByPlannedTransactionId
        {
            get
            {
                // Describes the prefetch link: child rows match on their PlannedTransactionId
                // column against this entity's PlannedTransactionId, a single-column key.
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = PlannedTransactionDescriptionCollectionByPlannedTransactionId_Delegate;
                map.PropertyName = "PlannedTransactionDescriptionCollectionByPlannedTransactionId";
                map.MyColumnName = "PlannedTransactionId";
                map.ParentColumnName = "PlannedTransactionId";
                map.IsMultiPartKey = false;
                return map;
            }
        }

        /// <summary>
        /// Adds one join step to a prefetch chain. The child query is the one passed in as You or a
        /// new one; the first step makes it the Root, the root is joined to a new parent query on
        /// the id, and the parent becomes You for the next step.
        /// </summary>
        private static void PlannedTransactionDescriptionCollectionByPlannedTransactionId_Delegate(esPrefetchParameters data)
        {
            PlannedTransactionQuery parent = new PlannedTransactionQuery(data.NextAlias());

            PlannedTransactionDescriptionQuery me = data.You != null ? data.You as PlannedTransactionDescriptionQuery : new PlannedTransactionDescriptionQuery(data.NextAlias());

            if (data.Root == null)
            {
                // Only the first step sets the Root; later steps join onto that same root query.
                data.Root = me;
            }

            data.Root.InnerJoin(parent).On(parent.PlannedTransactionId == me.PlannedTransactionId);

            // Hands the parent query on to the next prefetch step.
            data.You = parent;

        }

        [XmlIgnore]
        public PlannedTransactionDescriptionCollection PlannedTransactionDescriptionCollectionByPlannedTransactionId
        {
            get
            {
                // The collection is created once per entity and then reused.
                if (this._PlannedTransactionDescriptionCollectionByPlannedTransactionId == null)
                {
                    this._PlannedTransactionDescriptionCollectionByPlannedTransactionId = new PlannedTransactionDescriptionCollection();
                    // Copies this entity's connection so the child rows are read and saved against
                    // the same database.
                    this._PlannedTransactionDescriptionCollectionByPlannedTransactionId.es.Connection.Name = this.es.Connection.Name;
                    this._PlannedTransactionDescriptionCollectionByPlannedTransactionId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    // The post-save registration makes the child rows save after this entity.
                    this.SetPostSave("PlannedTransactionDescriptionCollectionByPlannedTransactionId", this._PlannedTransactionDescriptionCollectionByPlannedTransactionId);
                      
                    if (this.PlannedTransactionId != null)
                    {
                        // With lazy loading disabled, the collection stays empty but still
                        // receives the foreign key below.
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            this._PlannedTransactionDescriptionCollectionByPlannedTransactionId.Query.Where(this._PlannedTransactionDescriptionCollectionByPlannedTransactionId.Query.PlannedTransactionId == this.PlannedTransactionId);
                            this._PlannedTransactionDescriptionCollectionByPlannedTransactionId.Query.Load();
                        }

                        // Records this entity's id as the collection's foreign key value for
                        // PlannedTransactionId.
                        this._PlannedTransactionDescriptionCollectionByPlannedTransactionId.fks.Add(PlannedTransactionDescriptionMetadata.ColumnNames.PlannedTransactionId, this.PlannedTransactionId);
                    }
                }

                return this._PlannedTransactionDescriptionCollectionByPlannedTransactionId;
            }

            set
            {
                // Only null is accepted. It detaches the collection and drops its post-save
                // registration, so the next get creates and loads a fresh one.
                if (value != null) throw new Exception("'value' Must be null");

                if (this._PlannedTransactionDescriptionCollectionByPlannedTransactionId != null)
                {
                    this.RemovePostSave("PlannedTransactionDescriptionCollectionByPlannedTransactionId");
                    this._PlannedTransactionDescriptionCollectionByPlannedTransactionId = null;
                }
            }
        }
 
        #endregion

        #region Parent Properties

        #region UpToAccountByAccountId
 
        [XmlIgnore]
        public Account UpToAccountByAccountId
        {
            get
            {
                // Returns null whenever lazy loading is disabled, even if an account was assigned
                // through the setter.
                if(this.es.IsLazyLoadDisabled)
                {
                    return null;
                }
                
                if (_UpToAccountByAccountId == null)
                {
                    // When AccountId is null, no account is loaded and the result stays null.
                    if (AccountId != null)
                    {
                        _UpToAccountByAccountId = new Account();
                        _UpToAccountByAccountId.es.Connection.Name = this.es.Connection.Name;
                        _UpToAccountByAccountId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                        // The pre-save registration makes the account save before this entity.
                        this.SetPreSave("UpToAccountByAccountId", _UpToAccountByAccountId);
                        _UpToAccountByAccountId.Query.Where(_UpToAccountByAccountId.Query.AccountId == AccountId);
                        // Loaded once; later gets return the cached account.
                        _UpToAccountByAccountId.Query.Load();
                    }
                }

                return _UpToAccountByAccountId;
            }
            
            set
            {
                // Any earlier pre-save registration is dropped before the new value is applied.
                this.RemovePreSave("UpToAccountByAccountId");
                

                // Setting null clears both the foreign key and the cached account; a non-null
                // value copies its AccountId and is registered for pre-save.
                if (value == null)
                {
                    this.AccountId = null;
                    this._UpToAccountByAccountId = null;
                }
                else
                {
                    this.AccountId = value.AccountId;
                    this._UpToAccountByAccountId = value;
                    this.SetPreSave("UpToAccountByAccountId", this._UpToAccountByAccountId);
                }
            }
        }
        #endregion

        #endregion

        protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
        {
            esEntityCollectionBase coll = null;
            
            // Only the description collection is known here; any other name gives null.
            if (name == "PlannedTransactionDescriptionCollectionByPlannedTransactionId")
            {
                coll = this.PlannedTransactionDescriptionCollectionByPlannedTransactionId;
            }
             
            return coll;
        }
         
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();
            
			// Exposes the description collection as a hierarchical property, with a new
			// PlannedTransactionDescription as the template for its item type.
			props.Add(new esPropertyDescriptor(this, "PlannedTransactionDescriptionCollectionByPlannedTransactionId", typeof(PlannedTransactionDescriptionCollection), new PlannedTransactionDescription()));
 
            return props;
        }        
        #endregion

 
    }
}
