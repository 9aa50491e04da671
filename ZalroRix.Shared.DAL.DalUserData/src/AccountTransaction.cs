/*
 * Stores and maintains account transaction rows as an EntitySpaces entity and gathers the queries
 * and maintenance routines built around them. Two import paths feed rows in. One takes parsed
 * statement, movement and detail objects from the document handler; the other walks the
 * Transaction nodes of an XML document. Both clear intraday rows, stamp rows with an MD5-based
 * hash, fill eight booking text slots of at most 150 characters, and attach details and images
 * through AccountTransactionDetail and AccountTransactionImage inside an esTransactionScope.
 * Further routines recompute running balances and per-day ids, delete rows by date, id or hash,
 * mark duplicates per booking date, and move rows between accounts. Many static helpers report
 * failure through UserContext.Instance.LastErrorMessage and Utilities.LogException instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using Sellaza.Welletro.Common.Constants;
using FileFormat = Sellaza.Welletro.Common.Constants.FileFormat;
using Sellaza.Welletro.DocumentHandler;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using static Sellaza.Welletro.DocumentHandler.FileChecker;
using SELLAZA.CoreLib;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [DebuggerDisplay("Data = {Debug}")]
    [DataContract]
    [XmlType("AccountTransaction")]
    public class AccountTransaction : esAccountTransaction
    {
        #region Defines/types

        /// <summary>
        /// When true, Save goes through DalDBManager.SaveEntityWithRetry. Save clears the flag for
        /// the length of that call and restores it in a finally block, so any Save reached again
        /// from inside the retry helper falls through to base.Save instead of recursing. Setting it
        /// to false by hand turns every Save into a single plain base.Save.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Caches for the three child collections exposed below. Each stays null until its property
        /// getter runs once. It is cleared only by assigning null to that property, which also
        /// drops the matching post-save registration.
        /// </summary>
        private AccountTransactionDescriptionCollection _AccountTransactionDescriptionCollectionByAccountTransactionId;
        private AccountTransactionDetailCollection _AccountTransactionDetailCollectionByAccountTransactionId;
        private AccountTransactionImageCollection _AccountTransactionImageCollectionByAccountTransactionId;

        #endregion

        #region Constructors/Destructors

        /// <summary>
        /// Leaves the connection untouched, unlike the KindOfDB overloads. CreateInstance and
        /// DeleteOptimistic build entities through this constructor, so no
        /// DalDBManager.SetConnectionString call is made for them.
        /// </summary>
        public AccountTransaction()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountTransaction"/> class (Productive DB).
        /// </summary>
        /// <right>public</right>
        /// <param name="kindOfDB"></param>
        public AccountTransaction(KindOfDB kindOfDB)
        {
            // Configures the connection in DbOpenMode.ReadOnly. The delete, update and import
            // paths in this class use the two-argument overload with ReadWrite instead.
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AccountTransaction"/> class (variable DB).
        /// </summary>
        /// <right>public</right>
        /// <param name="kindOfDB"></param>
        /// <param name="dbOpenMode"></param>
        public AccountTransaction(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            // Lets the caller choose the open mode. Load, Delete, both import methods and the
            // lookup by hash pass it explicitly.
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion

        #region CRUD

        /// <right>public</right>
        public virtual void AddNew()
        {
            // Only assigns a fresh Guid as primary key, so the id exists on the client before
            // Save. The import methods read newTransaction.AccountTransactionId right after saving
            // to attach details and images, and UpdateTransaction returns it.
            AccountTransactionId = Guid.NewGuid();
        }

        #endregion

        #region Properties/Fields

        #region Debug

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            // Passes the base debug view through. RootHidden makes a debugger show its entries in
            // place of a Debug node, and the DebuggerDisplay attribute on the class builds the
            // summary from it.
            get { return base.Debug; }
        }

        #endregion

        #endregion

        #region Methods

        /// <summary>
        /// Creates a new instance.
        /// </summary>
        /// <right>public</right>
        /// <returns></returns>
        public override esEntity CreateInstance()
        {
            // Returns a bare instance from the parameterless constructor, so no DalDBManager
            // connection setup is applied to it.
            return new AccountTransaction();
        }

        /// <summary>
        /// Saves the entity
        /// </summary>
        /// <right>public</right>
        public override void Save()
        {
            // Clearing RetryOperations before calling the retry helper, and restoring it in
            // finally, keeps the flag true after both success and an exception. Meanwhile any
            // nested Save issued during SaveEntityWithRetry sees false and takes the base.Save
            // branch.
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

        /// <summary>
        /// loads transaction
        /// </summary>
        /// <param name="accountTransactionId"></param>
        /// <param name="dbOpenMode"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static AccountTransaction Load(Guid accountTransactionId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            // Resets the error text first so that a null result can be told apart. An empty
            // LastErrorMessage means no row with that key; a filled one carries the exception
            // message.
            UserContext.Instance.LastErrorMessage = "";
            AccountTransaction obj = new AccountTransaction(KindOfDB.Productive, dbOpenMode);
            try
            {
                if (obj.LoadByPrimaryKey(accountTransactionId))
                {
                    return obj;
                }
                // Not found and failure both yield null; only LastErrorMessage differs between
                // them.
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
        /// Markes obj for deletion on Save
        /// </summary>
        /// <param name="accountTransactionId"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static bool Delete(Guid accountTransactionId)
        {
            UserContext.Instance.LastErrorMessage = "";
            // Opens in read-write mode because the loaded row is marked and saved in the same
            // call.
            AccountTransaction obj = new AccountTransaction(KindOfDB.Productive, DbOpenMode.ReadWrite);
            try
            {
                if (obj.LoadByPrimaryKey(accountTransactionId))
                {
                    // MarkAsDeleted only flags the entity. The row goes away when Save runs, and
                    // here Save takes the retry branch of the overridden method.
                    obj.MarkAsDeleted();
                    obj.Save();
                    return true;
                }
                // A missing key returns false with Strings.String1 as the message. Exceptions
                // instead return false with their own message and are logged.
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
        /// Markes obj for deletion on Save (fast variant)
        /// </summary>
        /// <param name="accountTransactionId"></param>
        /// <right>public</right>
        public static void DeleteOptimistic(Guid accountTransactionId)
        {
            // Builds an entity that holds only the key, without reading the row first and without
            // DalDBManager connection setup.
            AccountTransaction obj = new AccountTransaction {AccountTransactionId = accountTransactionId};
            // AcceptChanges makes the freshly set key the entity's unchanged state, so
            // MarkAsDeleted treats it as an existing row and Save deletes by key. There is no
            // existence check and no try/catch, so a failing delete reaches the caller as an
            // exception.
            obj.AcceptChanges();
            obj.MarkAsDeleted();
            obj.Save();
        }

        /// <summary>
        /// Marks object for deletion on Save (fast variant)
        /// </summary>
        /// <param name="accountTransactionId"></param>
        /// <param name="sqlAccessType"></param>
        /// <right>public</right>
        public static void DeleteOptimistic(Guid accountTransactionId, esSqlAccessType sqlAccessType)
        {
            // Same key-only delete as the overload above. It calls the Save(esSqlAccessType)
            // overload, not the parameterless Save overridden in this class, and passes
            // sqlAccessType along.
            AccountTransaction obj = new AccountTransaction {AccountTransactionId = accountTransactionId};
            obj.AcceptChanges();
            obj.MarkAsDeleted();
            obj.Save(sqlAccessType);
        }

        /// <summary>
        /// Needed for serializer cast operations
        /// </summary>
        /// <param name="entity"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static implicit operator AccountTransactionProxyStub(AccountTransaction entity)
        {
            // Lets an AccountTransaction be passed or returned wherever an
            // AccountTransactionProxyStub is expected, wrapping it in a new stub without an
            // explicit conversion.
            return new AccountTransactionProxyStub(entity);
        }

        #endregion

        #region Preloads

        #region Prefetch_AccountTransactionDescriptionCollectionByAccountTransactionId

        /// <summary>
        /// Describes the description child relation for prefetching. The delegate builds the join,
        /// and PropertyName names the collection property that receives the rows. Both column names
        /// are AccountTransactionId because the child refers to this entity through that single key
        /// column.
        /// </summary>
        public static esPrefetchMap Prefetch_AccountTransactionDescriptionCollectionByAccountTransactionId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = AccountTransactionDescriptionCollectionByAccountTransactionId_Delegate,
                    PropertyName = "AccountTransactionDescriptionCollectionByAccountTransactionId",
                    MyColumnName = "AccountTransactionId",
                    ParentColumnName = "AccountTransactionId",
                    IsMultiPartKey = false
                };
            }
        }

        private static void AccountTransactionDescriptionCollectionByAccountTransactionId_Delegate(
            esPrefetchParameters data)
        {
            // Each call takes fresh aliases from data.NextAlias so that several prefetch levels
            // joined into one query do not collide.
            AccountTransactionQuery parent = new AccountTransactionQuery(data.NextAlias());
            // data.You holds the query of the level below when prefetches are chained. On the
            // first level it is null, and a new child query is created.
            AccountTransactionDescriptionQuery me = data.You != null
                ? data.You as AccountTransactionDescriptionQuery
                : new AccountTransactionDescriptionQuery(data.NextAlias());

            // The first level becomes the root query. Deeper levels keep the existing root and
            // only add a join to it.
            if (data.Root == null)
            {
                data.Root = me;
            }

            // Joins this level's AccountTransaction query into the root, matching each child row
            // to its parent transaction by AccountTransactionId.
            data.Root.InnerJoin(parent).On(parent.AccountTransactionId == me.AccountTransactionId);

            // Hands the parent query on as data.You, so a further prefetch level can join onto it.
            data.You = parent;
        }

        #endregion

        [XmlIgnore]
        public AccountTransactionDescriptionCollection
            AccountTransactionDescriptionCollectionByAccountTransactionId
        {
            get
            {
                // The collection is built on first access only. Later reads return the cached
                // object and do not query again, even if rows were added in the database since.
                if (_AccountTransactionDescriptionCollectionByAccountTransactionId == null)
                {
                    _AccountTransactionDescriptionCollectionByAccountTransactionId =
                        new AccountTransactionDescriptionCollection();
                    // The child collection copies the connection name and connection string from
                    // this entity's es.Connection, so its lazy load reads from the same database
                    // as the parent.
                    _AccountTransactionDescriptionCollectionByAccountTransactionId.es.Connection.Name =
                        es.Connection.Name;
                    _AccountTransactionDescriptionCollectionByAccountTransactionId.es.Connection.ConnectionString =
                        es.Connection.ConnectionString;
                    // SetPostSave registers the collection to be saved after this entity. The key
                    // is the property name, and the setter uses the same key with RemovePostSave.
                    SetPostSave("AccountTransactionDescriptionCollectionByAccountTransactionId",
                        _AccountTransactionDescriptionCollectionByAccountTransactionId);

                    // For an entity without a key, nothing is queried or linked; the collection
                    // stays empty and carries no foreign key value.
                    if (AccountTransactionId != null)
                    {
                        // With lazy loading disabled the collection is not queried, but the
                        // foreign key value below is still recorded.
                        if (!es.IsLazyLoadDisabled)
                        {
                            _AccountTransactionDescriptionCollectionByAccountTransactionId.Query.Where(
                                _AccountTransactionDescriptionCollectionByAccountTransactionId.Query
                                    .AccountTransactionId == AccountTransactionId);
                            _AccountTransactionDescriptionCollectionByAccountTransactionId.Query.Load();
                        }

                        // fks.Add records this transaction's key for the AccountTransactionId
                        // column, tying rows of this collection to this transaction.
                        _AccountTransactionDescriptionCollectionByAccountTransactionId.fks.Add(
                            AccountTransactionDescriptionMetadata.ColumnNames.AccountTransactionId,
                            AccountTransactionId);
                    }
                }

                return _AccountTransactionDescriptionCollectionByAccountTransactionId;
            }

            set
            {
                // Only null may be assigned; any other value throws. Assigning null drops the
                // cached collection and its post-save registration, so the next read builds and
                // loads it again.
                if (value != null) throw new Exception("'value' Must be null");

                if (_AccountTransactionDescriptionCollectionByAccountTransactionId != null)
                {
                    RemovePostSave("AccountTransactionDescriptionCollectionByAccountTransactionId");
                    _AccountTransactionDescriptionCollectionByAccountTransactionId = null;
                }
            }
        }

        #region Prefetch_AccountTransactionDetailCollectionByAccountTransactionId

        /// <summary>
        /// Prefetch map for the detail child relation, built the same way as the description map,
        /// with the same single key column on both sides.
        /// </summary>
        public static esPrefetchMap Prefetch_AccountTransactionDetailCollectionByAccountTransactionId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = AccountTransactionDetailCollectionByAccountTransactionId_Delegate,
                    PropertyName = "AccountTransactionDetailCollectionByAccountTransactionId",
                    MyColumnName = "AccountTransactionId",
                    ParentColumnName = "AccountTransactionId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Same join construction as the description delegate, using AccountTransactionDetailQuery
        /// for the child level.
        /// </summary>
        private static void AccountTransactionDetailCollectionByAccountTransactionId_Delegate(
            esPrefetchParameters data)
        {
            AccountTransactionQuery parent = new AccountTransactionQuery(data.NextAlias());
            AccountTransactionDetailQuery me = data.You != null
                ? data.You as AccountTransactionDetailQuery
                : new AccountTransactionDetailQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

            data.Root.InnerJoin(parent).On(parent.AccountTransactionId == me.AccountTransactionId);

            data.You = parent;
        }

        #endregion

        [XmlIgnore]
        public AccountTransactionDetailCollection AccountTransactionDetailCollectionByAccountTransactionId
        {
            get
            {
                // Same lazy build, connection copy, post-save registration and key binding as the
                // description collection, for detail rows.
                if (_AccountTransactionDetailCollectionByAccountTransactionId == null)
                {
                    _AccountTransactionDetailCollectionByAccountTransactionId =
                        new AccountTransactionDetailCollection();
                    _AccountTransactionDetailCollectionByAccountTransactionId.es.Connection.Name =
                        es.Connection.Name;
                    _AccountTransactionDetailCollectionByAccountTransactionId.es.Connection.ConnectionString =
                        es.Connection.ConnectionString;
                    SetPostSave("AccountTransactionDetailCollectionByAccountTransactionId",
                        _AccountTransactionDetailCollectionByAccountTransactionId);

                    if (AccountTransactionId != null)
                    {
                        if (!es.IsLazyLoadDisabled)
                        {
                            _AccountTransactionDetailCollectionByAccountTransactionId.Query.Where(
                                _AccountTransactionDetailCollectionByAccountTransactionId.Query
                                    .AccountTransactionId == AccountTransactionId);
                            _AccountTransactionDetailCollectionByAccountTransactionId.Query.Load();
                        }

                        _AccountTransactionDetailCollectionByAccountTransactionId.fks.Add(
                            AccountTransactionDetailMetadata.ColumnNames.AccountTransactionId, AccountTransactionId);
                    }
                }

                return _AccountTransactionDetailCollectionByAccountTransactionId;
            }

            set
            {
                // Same null-only reset rule as the description setter: any other value throws.
                if (value != null) throw new Exception("'value' Must be null");

                if (_AccountTransactionDetailCollectionByAccountTransactionId != null)
                {
                    RemovePostSave("AccountTransactionDetailCollectionByAccountTransactionId");
                    _AccountTransactionDetailCollectionByAccountTransactionId = null;
                }
            }
        }

        #region Prefetch_AccountTransactionImageCollectionByAccountTransactionId

        /// <summary>
        /// Prefetch map for the image child relation, with the same single key column on both
        /// sides.
        /// </summary>
        public static esPrefetchMap Prefetch_AccountTransactionImageCollectionByAccountTransactionId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = AccountTransactionImageCollectionByAccountTransactionId_Delegate,
                    PropertyName = "AccountTransactionImageCollectionByAccountTransactionId",
                    MyColumnName = "AccountTransactionId",
                    ParentColumnName = "AccountTransactionId",
                    IsMultiPartKey = false
                };
            }
        }

        /// <summary>
        /// Same join construction as the description delegate, using AccountTransactionImageQuery
        /// for the child level.
        /// </summary>
        private static void AccountTransactionImageCollectionByAccountTransactionId_Delegate(
            esPrefetchParameters data)
        {
            AccountTransactionQuery parent = new AccountTransactionQuery(data.NextAlias());
            AccountTransactionImageQuery me = data.You != null
                ? data.You as AccountTransactionImageQuery
                : new AccountTransactionImageQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

            data.Root.InnerJoin(parent).On(parent.AccountTransactionId == me.AccountTransactionId);

            data.You = parent;
        }

        #endregion

        [XmlIgnore]
        public AccountTransactionImageCollection AccountTransactionImageCollectionByAccountTransactionId
        {
            get
            {
                // Same lazy build, connection copy, post-save registration and key binding as the
                // description collection, for image rows.
                if (_AccountTransactionImageCollectionByAccountTransactionId == null)
                {
                    _AccountTransactionImageCollectionByAccountTransactionId = new AccountTransactionImageCollection();
                    _AccountTransactionImageCollectionByAccountTransactionId.es.Connection.Name = es.Connection.Name;
                    _AccountTransactionImageCollectionByAccountTransactionId.es.Connection.ConnectionString =
                        es.Connection.ConnectionString;
                    SetPostSave("AccountTransactionImageCollectionByAccountTransactionId",
                        _AccountTransactionImageCollectionByAccountTransactionId);

                    if (AccountTransactionId != null)
                    {
                        if (!es.IsLazyLoadDisabled)
                        {
                            _AccountTransactionImageCollectionByAccountTransactionId.Query.Where(
                                _AccountTransactionImageCollectionByAccountTransactionId.Query.AccountTransactionId ==
                                AccountTransactionId);
                            _AccountTransactionImageCollectionByAccountTransactionId.Query.Load();
                        }

                        _AccountTransactionImageCollectionByAccountTransactionId.fks.Add(
                            AccountTransactionImageMetadata.ColumnNames.AccountTransactionId, AccountTransactionId);
                    }
                }

                return _AccountTransactionImageCollectionByAccountTransactionId;
            }

            set
            {
                // Same null-only reset rule as the other child collection setters.
                if (value != null) throw new Exception("'value' Must be null");

                if (_AccountTransactionImageCollectionByAccountTransactionId != null)
                {
                    RemovePostSave("AccountTransactionImageCollectionByAccountTransactionId");
                    _AccountTransactionImageCollectionByAccountTransactionId = null;
                }
            }
        }

        [XmlIgnore]
        public Account UpToAccountByAccountId
        {
            get
            {
                // With lazy loading disabled, the getter returns null even when an Account was
                // assigned through the setter.
                if (es.IsLazyLoadDisabled)
                    return null;

                if (_UpToAccountByAccountId == null)
                {
                    // Without an AccountId nothing is loaded and null is returned. Because the
                    // field stays null, the next read tries again.
                    if (AccountId != null)
                    {
                        _UpToAccountByAccountId = new Account();
                        _UpToAccountByAccountId.es.Connection.Name = es.Connection.Name;
                        _UpToAccountByAccountId.es.Connection.ConnectionString = es.Connection.ConnectionString;
                        // SetPreSave registers the parent Account to be saved before this
                        // transaction. Its connection is copied from this entity the same way as
                        // for the child collections.
                        SetPreSave("UpToAccountByAccountId", _UpToAccountByAccountId);
                        _UpToAccountByAccountId.Query.Where(_UpToAccountByAccountId.Query.AccountId == AccountId);
                        _UpToAccountByAccountId.Query.Load();
                    }
                }

                return _UpToAccountByAccountId;
            }

            set
            {
                // Any earlier pre-save registration is dropped first. Assigning null also clears
                // AccountId. Assigning an Account copies its AccountId into this row and registers
                // that Account to be saved first.
                RemovePreSave("UpToAccountByAccountId");
                if (value == null)
                {
                    AccountId = null;
                    _UpToAccountByAccountId = null;
                }
                else
                {
                    AccountId = value.AccountId;
                    _UpToAccountByAccountId = value;
                    SetPreSave("UpToAccountByAccountId", _UpToAccountByAccountId);
                }
            }
        }

        /// <summary>
        /// Maps a prefetch property name to its collection by reading the matching property. That
        /// read creates the collection on first use and, unless lazy loading is disabled, runs its
        /// query. Any unknown name returns null.
        /// </summary>
        protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
        {
            esEntityCollectionBase coll = null;

            switch (name)
            {
                case "AccountTransactionDescriptionCollectionByAccountTransactionId":
                    coll = AccountTransactionDescriptionCollectionByAccountTransactionId;
                    break;
                case "AccountTransactionDetailCollectionByAccountTransactionId":
                    coll = AccountTransactionDetailCollectionByAccountTransactionId;
                    break;
                case "AccountTransactionImageCollectionByAccountTransactionId":
                    coll = AccountTransactionImageCollectionByAccountTransactionId;
                    break;
                default:
                    break;
            }

            return coll;
        }

        /// <summary>
        /// Lists the three child collections as hierarchical properties, each with its collection
        /// type and a blank child entity as template. The names must match the prefetch
        /// PropertyName values and the post-save keys used above.
        /// </summary>
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            return new List<esPropertyDescriptor>
            {
                new esPropertyDescriptor(this, "AccountTransactionDescriptionCollectionByAccountTransactionId",
                    typeof (AccountTransactionDescriptionCollection),
                    new AccountTransactionDescription()),
                new esPropertyDescriptor(this, "AccountTransactionDetailCollectionByAccountTransactionId",
                    typeof (AccountTransactionDetailCollection), new AccountTransactionDetail()),
                new esPropertyDescriptor(this, "AccountTransactionImageCollectionByAccountTransactionId",
                    typeof (AccountTransactionImageCollection), new AccountTransactionImage())
            };
        }

        #endregion

        #region Enums

        /// <summary>
        /// Specifies the type of date to be used for deletion.
        /// </summary>
        public enum DeleteDateTypeEnum
        {
            /// <summary>
            /// StartDate selects rows with a BookingDate on or after the given date, EndDate rows
            /// on or before it, as applied by DeleteStatementsByDate and GetStatementCount.
            /// </summary>
            StartDate,
            EndDate
        } ;

        /// <remarks>
        /// Use with BookingFlag column.
        /// </remarks>
        public enum TransactionType
        {
            /// <summary>
            /// Stored as an int in BookingFlag. Queries in this class test BookingFlag == 1 for
            /// booked rows, and DeleteIntradayTransactions removes every value from IntraDay (2)
            /// upward. The numeric values therefore decide what those queries select.
            /// </summary>
            Booked = 1,
            IntraDay = 2,
            PreBooking = 3,
            Planned = 4,
            Information = 5
        } ;

        /// <remarks>
        /// Use with OpeningBalance column.
        /// </remarks>
        public enum BalanceSource
        {
            /// <summary>
            /// Stored as an int in OpeningBalanceSource and ClosingBalanceSource. Both import
            /// methods carry the source as a member name string and compare it with the literals
            /// "FromBank" and "Calculated", so member names must keep matching those literals.
            /// </summary>
            Calculated = 0,
            FromBank = 1,
            NotProvided = 2
        } ;

        /// <remarks>
        /// Callback to update the progress
        /// </remarks>
        public delegate void ReportProgressDelegate(int step, int total);

        /// <summary>
        /// Selects which fields CalcHashForConsistencyCheck combines. Each non-default filter
        /// returns an empty string when the identifiers it needs are absent, and CheckConsistency
        /// treats that as not applicable.
        /// </summary>
        private enum ConsistencyCheckFilter
        {
            Default,
            BookingText,
            StatementNumber,
            StatementNumberIntra,
            TxIdBank,
            TxIdBankIntraDay
        } ;

        /// <summary>
        /// Konvertiert die Zahl zu einem string mit einem Punkt als Dezimaltrennzeichen.
        /// </summary>
        /// <param name="number">Die Zahl.</param>
        /// <right>public</right>
        /// <returns>Die Zahl als string.</returns>
        public static string ConvertNumberToStringWithPointAsDecimalSeparator(decimal number)
        {
            // A new NumberFormatInfo starts with culture-independent settings, so the F2 format
            // below writes a point and exactly two decimals whatever the thread culture. For
            // example, 1234.567 becomes "1234.57" and -5 becomes "-5.00". The import code parses
            // these strings back, so amounts passing through here are rounded to two places.
            var numberFormat =
                new NumberFormatInfo {CurrencyDecimalSeparator = ".", CurrencySymbol = ""};

            return number.ToString("F2", numberFormat);
        }

        /// <summary>
        /// Imports the transactions from document handler.
        /// </summary>
        /// <param name="kindOfDB">The kind of database.</param>
        /// <param name="accountId">The account identifier.</param>
        /// <param name="items">All object from an imported file.</param>
        /// <param name="dateFrom">Date of the transaction with the oldest date.</param>
        /// <param name="dateTo">Date of the transaction with the youngest date.</param>
        /// <param name="trxCount">The TRX count.</param>
        /// <param name="reportDelegate">Callback to update the progress.</param>
        /// <param name="fileType">Type of the file.</param>
        /// <param name="deletedAccounts"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static bool ImportTransactionsFromDocumentHandler(KindOfDB kindOfDB, Guid accountId, List<object> items,
            ref DateTime dateFrom, ref DateTime dateTo, ref int trxCount, ReportProgressDelegate reportDelegate,
            FileType fileType, ref List<Guid> deletedAccounts
        )
        {
            // Starts as an empty instance rather than null. If items holds several
            // AccountStatement objects, the last one wins.
            var accountStatement = new AccountStatement();
            var alMovements = new List<Movement>();

            #region Split result

            // filling accountstatement
            foreach (var item in items)
            {
                if (item is AccountStatement)
                {
                    accountStatement = (AccountStatement) item;
                }
                // filling movements
                if (item is Movement)
                {
                    // Movements keep their order from items here. The detail lookup further down
                    // scans items itself, because MovementDetails objects are matched by their
                    // position after a Movement.
                    alMovements.Add((Movement) item);
                }
            }


            // order for desc by booking date
            var movementsDesc = from item in alMovements
                orderby item.BookingDate descending
                select item;

            #endregion Split result

            // Transactions importieren
            try
            {
                var bookFlag = TransactionType.Booked;

                // A single scope covers the intraday purge, the hash-based cleanup and every
                // insert with its details and images. Complete is reached only after the last
                // movement has been written, and the finally block disposes the scope in every
                // case.
                var globalTransactionScope = new esTransactionScope();

                try
                {
                    // balance and its source used for the current transaction
                    var amountString = string.Empty;
                    // amountString and classBalanceSource carry the balance written into the
                    // current row. previousClosingBalance and balanceSource carry the value
                    // derived for the next, older row. accountBalanceString and
                    // accountBalanceSource hold the bank balance that only the newest movement
                    // receives.
                    var classBalanceSource = string.Empty;

                    // balance and its source calculated from the previous transaction
                    var previousClosingBalance = string.Empty;
                    var balanceSource = string.Empty;

                    var accountBalanceString = string.Empty;
                    var accountBalanceSource = BalanceSource.NotProvided.ToString();

                    // dailyCount numbers the movements within one booking date. It resets to 0
                    // when the date changes and drops by one after each insert, so the newest
                    // movement of a date gets TxIdIntraDay 0 and older ones get -1, -2 and so on.
                    // lastAddedBookingDate starts at default(DateTime), so the first dated
                    // movement always resets the counter.
                    var dailyCount = 0;
                    var lastAddedBookingDate = new DateTime();

                    // accountStatementHash receives the statement's ElectronicSequenceNumber, or
                    // an empty string. It feeds the import hash and is stored as TxIdBank on every
                    // inserted row.
                    var accountStatementId = string.Empty;
                    var accountStatementNumber = string.Empty;
                    var accountStatementHash = string.Empty;

                    Movement firstMovement = null;
                    Movement lastMovement = null;

                    // movementsDesc is a deferred LINQ query ordered by BookingDate descending, so
                    // each foreach runs the sort again. This pass makes firstMovement the newest
                    // movement and lastMovement the oldest. A null BookingDate sorts after all
                    // dated movements in descending order, so such a movement ends up as
                    // lastMovement.
                    foreach (var item in movementsDesc)
                    {
                        if (firstMovement == null)
                        {
                            firstMovement = item;
                        }

                        lastMovement = item;
                    }

                    // Here closingBalance collects the balance before the oldest movement, and
                    // openingBalance the balance after the newest one. closingBalance fixes
                    // dateFrom below, and openingBalance fixes dateTo.
                    Balance closingBalance = null;
                    Balance openingBalance = null;
                    // Becomes true only when the statement carries an OpeningBooked or
                    // PreviouslyClosedBooked balance. It enables the removal of earlier rows that
                    // have the same hash.
                    var isStatementBalance = false;

                    // Account Statement
                    if (accountStatement != null)
                    {
                        // Closing Balance
                        if (accountStatement.Balances != null)
                        {
                            // Balances are read in their listed order, so a later balance of the
                            // same kind replaces an earlier one.
                            foreach (var balance in accountStatement.Balances)
                            {
                                // Balance before the oldest movement (the statement's opening balance)
                                if (balance.Type.Code == BalanceTypeCode.OpeningBooked ||
                                    balance.Type.Code == BalanceTypeCode.PreviouslyClosedBooked)
                                {
                                    // Set the current as valid balance
                                    closingBalance = balance;

                                    isStatementBalance = true;
                                }
                                    // Balance after the newest movement (the statement's closing booked balance)
                                else if (balance.Type.Code == BalanceTypeCode.ClosingBooked)
                                {
                                    openingBalance = balance;
                                    // Only a ClosingBooked balance marks the bank balance as
                                    // FromBank. Its amount, formatted with a point and two
                                    // decimals, becomes the balance of the newest movement.
                                    accountBalanceSource = BalanceSource.FromBank.ToString();
                                    accountBalanceString = ConvertNumberToStringWithPointAsDecimalSeparator(
                                        balance.Amount);

                                    // Set the current Good As Balance
                                    classBalanceSource = accountBalanceSource;
                                    amountString = accountBalanceString;
                                }
                                    // Forward Available Balance = Interims Booked and Interims Available
                                else if (balance.Type.Code == BalanceTypeCode.ForwardAvailable)
                                {
                                    // The first ForwardAvailable balance fills the older slot if
                                    // no opening balance was seen yet; otherwise it fills the
                                    // newer slot. An OpeningBooked balance listed later still
                                    // replaces it. A ForwardAvailable in the newer slot changes
                                    // only dateTo, not the FromBank amount.
                                    if (closingBalance == null)
                                    {
                                        closingBalance = balance;
                                    }
                                    else
                                    {
                                        openingBalance = balance;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Without a balance list no bank balance is known. The source becomes
                            // NotProvided and the amount null, so no opening or closing balance is
                            // written for any movement of this import.
                            accountBalanceSource = BalanceSource.NotProvided.ToString();
                            accountBalanceString = null;
                            classBalanceSource = accountBalanceSource;
                            amountString = accountBalanceString;
                        }
                    }

                    // For CAMT071 and CamtCaba files the hash-based cleanup is skipped, even when
                    // an opening balance was found.
                    if (fileType.Format == FileFormat.CAMT071 || fileType.Format == FileFormat.CamtCaba)
                    {
                        isStatementBalance = false;
                    }

                    #region Hash

                    // dateTo (ref) takes the newer balance's ValueDate, else the newest movement's
                    // BookingDate or ValueDate. When neither a balance nor a movement exists, the
                    // caller's value is kept. If the chosen movement has neither date,
                    // ValueDate.Value throws and the outer catch makes the method return false.
                    if (openingBalance != null)
                    {
                        dateTo = openingBalance.ValueDate;
                    }
                    else
                    {
                        if (firstMovement != null)
                        {
                            dateTo = firstMovement.BookingDate ?? firstMovement.ValueDate.Value;
                        }
                    }

                    // dateFrom follows the same rule, using the older balance and the oldest
                    // movement.
                    if (closingBalance != null)
                    {
                        dateFrom = closingBalance.ValueDate;
                    }
                    else
                    {
                        if (lastMovement != null)
                        {
                            dateFrom = lastMovement.BookingDate ?? lastMovement.ValueDate.Value;
                        }
                    }

                    if (accountStatement != null)
                    {
                        // A missing sequence number becomes an empty string, so such statements
                        // share one hash for the same account and dateTo.
                        accountStatementHash = string.IsNullOrEmpty(accountStatement.ElectronicSequenceNumber)
                            ? string.Empty
                            : accountStatement.ElectronicSequenceNumber;
                    }

                    // One hash covers every row of this import: the MD5 of the account id text,
                    // the sequence number and dateTo as yyyyMMdd, joined. A later import of the
                    // same statement finds these rows through it.
                    var hash = CalcHash(accountId.ToString(), accountStatementHash, dateTo.ToString("yyyyMMdd"));


                    // Intraday rows are purged only when there are movements to import. The ref
                    // list lets several imports in one run share the record, so each account is
                    // purged at most once per list. A null list is created here and handed back to
                    // the caller.
                    if (alMovements.Any())
                    {
                        if (deletedAccounts == null)
                        {
                            deletedAccounts = new List<Guid>();
                        }

                        if (!deletedAccounts.Contains(accountId))
                        {
                            DeleteIntradayTransactions(kindOfDB, accountId);
                            deletedAccounts.Add(accountId);
                        }
                    }

                    #endregion

                    //Entferne alle Tagsaldosalden, welche mit diesem Hash hinzu gefuegt wurden, damit die neue Balance Tages-Saldo geschrieben werden kann 
                    //wenn isStatementBalance = true
                    if (isStatementBalance)
                    {
                        // Removes all rows that carry this hash, left by an earlier import of the
                        // same statement, so the re-import writes fresh rows and balances. The
                        // filter is on Hash alone; the account id is already part of the hashed
                        // text.
                        var collAccountTransaction = new AccountTransactionCollection(kindOfDB, DbOpenMode.ReadWrite);
                        collAccountTransaction.Query.Where(collAccountTransaction.Query.Hash == hash);

                        if (collAccountTransaction.LoadAll())
                        {
                            collAccountTransaction.MarkAllAsDeleted();
                            collAccountTransaction.Save();
                        }
                    }

                    // Account Statement
                    if (accountStatement != null)
                    {
                        // CreatedAt is kept as its ToString text and parsed back for each row with
                        // DateTime.TryParse. If that parse fails, StatementDate stays null. The
                        // statement Id becomes StatementNumber unless it is empty.
                        accountStatementId = accountStatement.CreatedAt.ToString();
                        accountStatementNumber = accountStatement.Id;
                    }

                    // Items
                    if (firstMovement != null && lastMovement != null)
                    {
                        #region Single Transactions

                        foreach (var item in movementsDesc)
                        {
                            var am = ConvertNumberToStringWithPointAsDecimalSeparator(item.Amount);

                            #region Insert Transactions

                            // Each movement always becomes a new row. Unlike the XML import,
                            // nothing is looked up by hash here.
                            var newTransaction = new AccountTransaction(kindOfDB, DbOpenMode.ReadWrite);
                            newTransaction.AddNew();

                            newTransaction.AccountId = accountId;
                            newTransaction.Hash = hash;
                            // TxIdBank receives the statement's sequence number, so all rows of
                            // one statement share it.
                            newTransaction.TxIdBank = accountStatementHash;

                            #region BookFlag

                            // Booked maps to Booked (1), Pending to IntraDay (2), and Information
                            // or any other state to Information (5). PreBooking and Planned are
                            // never produced here.
                            switch (item.State)
                            {
                                case Movement.MovementState.Booked:
                                    bookFlag = TransactionType.Booked;
                                    break;
                                case Movement.MovementState.Pending:
                                    bookFlag = TransactionType.IntraDay;
                                    break;
                                case Movement.MovementState.Information:
                                default:
                                    bookFlag = TransactionType.Information;
                                    break;
                            }

                            #endregion

                            newTransaction.BookingFlag = (int) bookFlag;

                            // trxCount (ref) grows only for booked rows and is never reset here,
                            // so it accumulates across calls that pass the same variable.
                            if (bookFlag == TransactionType.Booked)
                            {
                                trxCount++;
                            }

                            var amount = 0M;

                            // am is the two-decimal text of item.Amount, so the stored amount is
                            // rounded to two places: 12.3456 becomes "12.35", then 12.35. A failed
                            // parse stores 0.
                            decimal.TryParse(am, NumberStyles.Number, Constants.GetNumberFormatDecimalPoint(),
                                out amount);

                            newTransaction.Amount = amount;
                            newTransaction.StatementDate = null;
                            var asd = new DateTime();

                            if (DateTime.TryParse(accountStatementId, out asd))
                            {
                                newTransaction.StatementDate = asd;
                            }

                            newTransaction.StatementNumber = string.IsNullOrEmpty(accountStatementNumber)
                                ? null
                                : accountStatementNumber;
                            // Set true for every row, then cleared further down for every row
                            // except the newest of its booking date.
                            newTransaction.LastTxPerDay = true;

                            // A null BookingDate neither resets dailyCount nor changes
                            // lastAddedBookingDate. Such a movement therefore continues the
                            // numbering of the previous date group, although its row is dated
                            // today below.
                            if (item.BookingDate != null)
                            {
                                if (item.BookingDate != lastAddedBookingDate)
                                {
                                    lastAddedBookingDate = (DateTime) item.BookingDate;
                                    dailyCount = 0;
                                }
                            }

                            if (item.BookingDate != null)
                            {
                                newTransaction.BookingDate = item.BookingDate;
                            }
                            else
                            {
                                // A movement without a booking date is stored with today's date.
                                // ValutaDate is left unset when the movement has none.
                                newTransaction.BookingDate = DateTime.Today;
                            }

                            if(item.ValueDate != null)
                            {
                                newTransaction.ValutaDate = (DateTime) item.ValueDate;
                            }

                            #region Booktext

                            // Eight booking text slots, all set to empty strings, so the TrimStart
                            // and Length calls below never meet null.
                            var bookTextArray = new string[8];

                            for (var i = 0; i < 8; i++)
                            {
                                bookTextArray[i] = string.Empty;
                            }

                            if (item.AdditionalInfo == null)
                            {
                                // A null AdditionalInfo is replaced in the movement object itself,
                                // not only in a local copy.
                                item.AdditionalInfo = "";
                            }

                            // Lines are split on LF or CRLF, with empty lines dropped. If nothing
                            // remains, because the text is empty or holds only line breaks, the
                            // raw text goes to slot 0. Otherwise lines fill slots 0 to 7 in order.
                            // A second line equal to the first is skipped without using a slot,
                            // and any line after the eighth is appended to slot 7. Example: lines
                            // A, A, B, C give slots A, B, C.
                            var msgAdditionalInfo =
                                item.AdditionalInfo.Split(new[] {"\n", "\r\n"}, StringSplitOptions.RemoveEmptyEntries);

                            if (msgAdditionalInfo.Count() == 0)
                            {
                                bookTextArray[0] = item.AdditionalInfo;
                            }
                            else
                            {
                                var counterBookText = 0;
                                for (var i = 0; i < msgAdditionalInfo.Count(); i++)
                                {
                                    if (i == 1 && msgAdditionalInfo[0] == msgAdditionalInfo[i])
                                    {
                                        continue;
                                    }

                                    // Example with ten distinct lines L1 to L10: slots 0 to 6
                                    // receive L1 to L7, and slot 7 becomes L8, CRLF, L9, CRLF, L10
                                    // before it is trimmed and cut.
                                    if (counterBookText > 7)
                                    {
                                        bookTextArray[7] += $"\r\n{msgAdditionalInfo[i]}";
                                    }
                                    else
                                    {
                                        bookTextArray[counterBookText] = msgAdditionalInfo[i];
                                    }

                                    counterBookText++;
                                }
                            }

                            // Each slot is left-trimmed and then cut to at most 150 characters.
                            newTransaction.BookingText1 = bookTextArray[0].TrimStart();
                            if (newTransaction.BookingText1.Length > 150)
                            {
                                newTransaction.BookingText1 = newTransaction.BookingText1.Substring(0, 150);
                            }

                            newTransaction.BookingText2 = bookTextArray[1].TrimStart();
                            if (newTransaction.BookingText2.Length > 150)
                            {
                                newTransaction.BookingText2 = newTransaction.BookingText2.Substring(0, 150);
                            }

                            newTransaction.BookingText3 = bookTextArray[2].TrimStart();
                            if (newTransaction.BookingText3.Length > 150)
                            {
                                newTransaction.BookingText3 = newTransaction.BookingText3.Substring(0, 150);
                            }

                            newTransaction.BookingText4 = bookTextArray[3].TrimStart();
                            if (newTransaction.BookingText4.Length > 150)
                            {
                                newTransaction.BookingText4 = newTransaction.BookingText4.Substring(0, 150);
                            }

                            newTransaction.BookingText5 = bookTextArray[4].TrimStart();
                            if (newTransaction.BookingText5.Length > 150)
                            {
                                newTransaction.BookingText5 = newTransaction.BookingText5.Substring(0, 150);
                            }

                            newTransaction.BookingText6 = bookTextArray[5].TrimStart();
                            if (newTransaction.BookingText6.Length > 150)
                            {
                                newTransaction.BookingText6 = newTransaction.BookingText6.Substring(0, 150);
                            }

                            newTransaction.BookingText7 = bookTextArray[6].TrimStart();
                            if (newTransaction.BookingText7.Length > 150)
                            {
                                newTransaction.BookingText7 = newTransaction.BookingText7.Substring(0, 150);
                            }

                            newTransaction.BookingText8 = bookTextArray[7].TrimStart();
                            if (newTransaction.BookingText8.Length > 150)
                            {
                                newTransaction.BookingText8 = newTransaction.BookingText8.Substring(0, 150);
                            }

                            // When only the first slot has text, that untrimmed line is split
                            // again into 150-character chunks over BookingText1 to BookingText8,
                            // each chunk left-trimmed. Example: a 400-character line gives chunks
                            // of 150, 150 and 100 characters in texts 1 to 3. Text beyond 1200
                            // characters is dropped because the switch has no case above 8.
                            if (newTransaction.BookingText2.Length + newTransaction.BookingText3.Length +
                                newTransaction.BookingText4.Length + newTransaction.BookingText5.Length +
                                newTransaction.BookingText6.Length + newTransaction.BookingText7.Length +
                                newTransaction.BookingText8.Length == 0)
                            {
                                var text = bookTextArray[0].TrimStart();

                                var length = 150;

                                var totalLength = text.Length;
                                var counter = 0;

                                for (int i = 0; i < totalLength; i += length)
                                {
                                    counter++;

                                    // Shortens the final chunk to what is left, so Substring stays
                                    // inside the string.
                                    if ((i + length) > totalLength)
                                    {
                                        length = totalLength - i;
                                    }

                                    switch (counter)
                                    {
                                        case 1:
                                            newTransaction.BookingText1 = text.Substring(i, length).TrimStart();
                                            break;
                                        case 2:
                                            newTransaction.BookingText2 = text.Substring(i, length).TrimStart();
                                            break;
                                        case 3:
                                            newTransaction.BookingText3 = text.Substring(i, length).TrimStart();
                                            break;
                                        case 4:
                                            newTransaction.BookingText4 = text.Substring(i, length).TrimStart();
                                            break;
                                        case 5:
                                            newTransaction.BookingText5 = text.Substring(i, length).TrimStart();
                                            break;
                                        case 6:
                                            newTransaction.BookingText6 = text.Substring(i, length).TrimStart();
                                            break;
                                        case 7:
                                            newTransaction.BookingText7 = text.Substring(i, length).TrimStart();
                                            break;
                                        case 8:
                                            newTransaction.BookingText8 = text.Substring(i, length).TrimStart();
                                            break;
                                    }
                                }
                            }

                            #endregion

                            //Oeffnendes Saldo: wird nur von der ersten Buchung geholt -> globaler storage nicht noetig da 
                            //Es wird sortiert und zwar so dass die erste Buchung die neuste ist. 
                            if (item == firstMovement)
                            {
                                // The newest movement receives the statement balance. Every older
                                // movement receives the value derived from its newer neighbour at
                                // the end of the previous iteration.
                                amountString = accountBalanceString;
                                classBalanceSource = accountBalanceSource;
                            }
                            else
                            {
                                amountString = previousClosingBalance;
                                classBalanceSource = balanceSource;
                            }

                            // OpeningBalance and ClosingBalance of a row are both set from the
                            // same amountString. The source integers follow the source name and
                            // default to NotProvided, and no amount is written while the source is
                            // NotProvided.
                            newTransaction.OpeningBalanceSource = (int) BalanceSource.NotProvided;

                            if (classBalanceSource == "FromBank")
                            {
                                newTransaction.OpeningBalanceSource = (int) BalanceSource.FromBank;
                            }
                            else if (classBalanceSource == "Calculated")
                            {
                                newTransaction.OpeningBalanceSource = (int) BalanceSource.Calculated;
                            }

                            if (classBalanceSource != BalanceSource.NotProvided.ToString())
                            {
                                decimal dAmount;
                                decimal.TryParse(amountString, NumberStyles.Number,
                                    Constants.GetNumberFormatDecimalPoint(), out dAmount);
                                newTransaction.OpeningBalance = dAmount;
                                // The balance type is always written as 0, together with the
                                // amount.
                                newTransaction.OpeningBalanceType = 0;
                            }

                            //Meistens Tages Saldos
                            newTransaction.ClosingBalanceSource = (int) BalanceSource.NotProvided;

                            if (classBalanceSource == "FromBank")
                            {
                                newTransaction.ClosingBalanceSource = (int) BalanceSource.FromBank;
                            }
                            else if (classBalanceSource == "Calculated")
                            {
                                newTransaction.ClosingBalanceSource = (int) BalanceSource.Calculated;
                            }

                            if (classBalanceSource != BalanceSource.NotProvided.ToString())
                            {
                                decimal dAmount;

                                decimal.TryParse(amountString, NumberStyles.Number,
                                    Constants.GetNumberFormatDecimalPoint(), out dAmount);

                                newTransaction.ClosingBalance = dAmount;
                                newTransaction.ClosingBalanceType = 0;
                            }

                            // TxIdIntraDay takes the current dailyCount (0, -1, -2 and so on
                            // within a date). Only the row with 0 keeps LastTxPerDay true.
                            newTransaction.TxIdIntraDay = dailyCount;

                            if (dailyCount != 0)
                            {
                                newTransaction.LastTxPerDay = false;
                            }

                            // The row is saved before images and details, which are written by id
                            // through their own helpers.
                            newTransaction.Save();

                            #endregion Transactions

                            #region Images

                            //images importieren
                            var imageFilename = String.Empty;
                            var imageFileformat = String.Empty;
                            var base64Image = String.Empty;

                            // The attachment content goes through Base64 and back unchanged. An
                            // attachment with empty content yields an empty string, and no image
                            // is stored. The format is the lower-cased extension without its dot;
                            // an extension longer than eight characters is cut with Left(3), and a
                            // file name without an extension gives an empty format.
                            if (item.Attachement != null)
                            {
                                imageFilename = item.Attachement.Filename;
                                base64Image = Convert.ToBase64String(item.Attachement.Content);
                                imageFileformat = Path.GetExtension(item.Attachement.Filename.ToLower())
                                    .Replace(".", "");


                                if(imageFileformat.Length > 8)
                                {
                                    imageFileformat = imageFileformat.Left(3);
                                }
                                    
                            }

                            if (!String.IsNullOrEmpty(base64Image))
                            {
                                var base64ImageBytes = Convert.FromBase64String(base64Image);
                                AccountTransactionImage.UpdateImage(kindOfDB,
                                    newTransaction.AccountTransactionId.GetSafeGuid(), imageFilename,
                                    imageFileformat, base64ImageBytes);
                            }

                            #endregion Images

                            #region Details

                            // Removes any details already stored under this id before the new ones
                            // are imported.
                            AccountTransactionDetail.RemoveDetails(kindOfDB,
                                newTransaction.AccountTransactionId.GetSafeGuid());

                            Movement movement = null;
                            MovementDetails transactionDetails = null;

                            #region ISO20022_2

                            // Finds this movement's details by position in the original items
                            // list. movement tracks the most recent Movement seen, and a
                            // MovementDetails object is taken only while that equals this
                            // movement, that is, after it and before the next Movement. If several
                            // follow, the last one wins; if none do, transactionDetails stays null
                            // and no details are imported.
                            foreach(var obj in items)
                            {
                                if(obj is Movement)
                                {
                                    movement = (Movement)obj;
                                }

                                if(item == movement && obj is MovementDetails)
                                {
                                    transactionDetails = (MovementDetails) obj;
                                }
                            }
                            #endregion

                            if (transactionDetails != null)
                            {
                                AccountTransactionDetail.ImportDetailsFromDocumentHandler(kindOfDB,
                                    newTransaction.AccountTransactionId.GetSafeGuid(), transactionDetails);
                            }

                            // Decremented after the row is saved, so the next movement on the same
                            // date gets the next lower TxIdIntraDay.
                            dailyCount--;

                            #endregion Details

                            decimal currentClosingBalance;
                            decimal currentAmount;

                            // Derives the balance for the next, older row as this row's balance
                            // minus its amount. Example: a statement balance of 1000.00 and a
                            // newest amount of 200.00 give 800.00 for the next row, now marked
                            // Calculated; if that row's amount is -50.00, the one after it gets
                            // 850.00. Without a known balance the chain stays NotProvided. A
                            // failed parse counts as 0.
                            decimal.TryParse(amountString, NumberStyles.Number, Constants.GetNumberFormatDecimalPoint(),
                                out currentClosingBalance);

                            decimal.TryParse(am, NumberStyles.Number, Constants.GetNumberFormatDecimalPoint(),
                                out currentAmount);

                            if (classBalanceSource == "FromBank" || classBalanceSource == "Calculated")
                            {
                                previousClosingBalance = ConvertNumberToStringWithPointAsDecimalSeparator(
                                    currentClosingBalance - currentAmount);
                                balanceSource = BalanceSource.Calculated.ToString();
                            }
                            else
                            {
                                previousClosingBalance = null;
                                balanceSource = BalanceSource.NotProvided.ToString();
                            }
                        }

                        #endregion Single Transactions
                    }

                    globalTransactionScope.Complete();
                }
                finally
                {
                    globalTransactionScope?.Dispose();
                }

                // Also returns true when there were no movements. Any exception, including one
                // from the detail or image helpers, is logged and turned into false.
                return true;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Imports the transactions from a xml file.
        /// </summary>
        /// <param name="kindOfDB">The kind of database.</param>
        /// <param name="accountId">The account identifier.</param>
        /// <param name="xmlData">The file data.</param>
        /// <param name="dateFrom">Date of the transaction with the oldest date.</param>
        /// <param name="dateTo">Date of the transaction with the youngest date.</param>
        /// <param name="trxCount">The TRX count.</param>
        /// <param name="reportDelegate">Callback to update the progress.</param>
        /// <right>public</right>
        /// <returns></returns>
        public static bool ImportTransactionsFromXml(KindOfDB kindOfDB, Guid accountId, XmlNode xmlData,
            ref DateTime dateFrom, ref DateTime dateTo, ref int trxCount, ReportProgressDelegate reportDelegate)
        {
            // Noting to import
            if (xmlData == null)
            {
                // A null node counts as success: nothing is imported, and the ref values stay
                // unchanged.
                return true;
            }

            try
            {
                // Only direct Transaction children of xmlData are read, in document order.
                var xmlTransactions = xmlData.SelectNodes("Transaction");

                var currentDateValuta = string.Empty;
                var currentDateBooking = string.Empty;

                var array = new string[8];

                var currentAmountString = string.Empty;
                var currentClosingBalanceString = string.Empty;
                var currentClosingBalanceSource = string.Empty;
                var currentOpeningBalanceString = string.Empty;
                var currentOpeningBalanceSource = string.Empty;
                var currentTransactionIdBank = string.Empty;
                var currentTransactionIdPerBookign = string.Empty;
                // Not reset per transaction. A Transaction without a Type attribute inherits the
                // previous transaction's type, and the first one defaults to Booked.
                var currentTransactionType = TransactionType.Booked;
                // currentDailyCount and currentLastAccountTransactionId remember the previous
                // transaction's TransactionIdPerBookingDate and saved id. They are used to clear
                // LastTxPerDay on that row when the numbering rises.
                var currentDailyCount = 0;

                var currentLastAccountTransactionId = Guid.Empty;
                var currentXmlNodeList = default(XmlNodeList);

                var currentStatementDate = "";
                var currentStatementNumber = "";

                var currentPictureName = "";
                var currentPictureFormat = "";
                var currentPicture = "";

                // All deletes and writes of this import run while this scope is open. Complete is
                // reached only after the last transaction, and the finally block disposes the
                // scope either way.
                var scope = new esTransactionScope();

                try
                {
                    #region cleanup

                    //from
                    if (dateFrom != DateTime.MinValue && dateTo != DateTime.MinValue)
                    {
                        // Only when the caller passes both dates (neither DateTime.MinValue) are
                        // the account's existing rows with a BookingDate between them, inclusive,
                        // deleted before the import. The same ref variables are then widened by
                        // each imported booking date.
                        var coll = new AccountTransactionCollection(kindOfDB, DbOpenMode.ReadWrite);

                        // accid
                        coll.Query.Where(coll.Query.AccountId == accountId);

                        // von
                        coll.Query.Where(coll.Query.BookingDate >= dateFrom);

                        // bis
                        coll.Query.Where(coll.Query.BookingDate <= dateTo);

                        if (coll.LoadAll())
                        {
                            coll.MarkAllAsDeleted();
                            coll.Save();
                        }
                    }

                    #endregion

                    #region import

                    // actionCounter advances only when a progress callback is given.
                    var actionCounter = 0;
                    var intraDayDeleted = false;

                    //Transactions
                    foreach (XmlNode item in xmlTransactions)
                    {
                        //Ggf. laeuft die neue WebService Schnittstelle keine Intraday Buchungsdaten.
                        //EBICS liefer aber auch eventuell nur CRef Umsaetze. Dann muss man ggf.
                        //Intraday Daten manuell entfernen. Das allerdings nur *einmal*
                        if (intraDayDeleted == false)
                        {
                            // The intraday purge runs once, before the first Transaction, and not
                            // at all when the list is empty.
                            DeleteIntradayTransactions(kindOfDB, accountId);
                            intraDayDeleted = true;
                        }

                        if (reportDelegate != null)
                        {
                            actionCounter++;
                            // The total passed is the node count plus one, so the callback never
                            // reports the final step itself: with four transactions it receives
                            // 1/5 up to 4/5.
                            reportDelegate.Invoke(actionCounter, xmlTransactions.Count + 1);
                        }

                        // Every per-transaction value is reset, so a missing element never carries
                        // over from the previous Transaction. The type is the exception noted
                        // above.
                        currentAmountString = string.Empty;
                        currentDateValuta = string.Empty;
                        currentDateBooking = string.Empty;

                        for (var i = 0; i < 8; i++)
                        {
                            array[i] = string.Empty;
                        }

                        currentOpeningBalanceString = string.Empty;
                        currentOpeningBalanceSource = string.Empty;
                        currentClosingBalanceString = string.Empty;
                        currentClosingBalanceSource = string.Empty;
                        currentTransactionIdBank = string.Empty;
                        currentTransactionIdPerBookign = string.Empty;

                        currentStatementDate = string.Empty;
                        currentStatementNumber = string.Empty;

                        currentPictureName = string.Empty;
                        currentPictureFormat = string.Empty;
                        currentPicture = string.Empty;

                        currentXmlNodeList = null;

                        var tmpTransactionType = XmlHelper.GetSafeAttributeString(item, "Type");

                        if (tmpTransactionType.Length > 0)
                        {
                            try
                            {
                                // Enum.Parse accepts a member name such as "IntraDay" or a numeric
                                // string such as "2". A value it cannot parse falls back to
                                // Booked.
                                currentTransactionType = (TransactionType) Enum.Parse(typeof(TransactionType),
                                    tmpTransactionType);
                            }
                            catch
                            {
                                currentTransactionType = TransactionType.Booked;
                            }
                        }

                        //Attributes
                        foreach (XmlNode n in item.ChildNodes)
                        {
                            // Child elements are matched by exact name. Unknown elements are
                            // ignored, and a repeated element overwrites the earlier one, except
                            // Description entries, which fill the booking text slots.
                            if (n.Name == "ValutaDate")
                            {
                                currentDateValuta = n.InnerText;
                            }
                            else if (n.Name == "BookingDate")
                            {
                                // Only the nested Date element counts; text placed directly inside
                                // BookingDate is ignored.
                                if (n.SelectSingleNode("Date") != null)
                                {
                                    currentDateBooking = n.SelectSingleNode("Date").InnerText;
                                }
                            }
                            else if (n.Name == "StatementDescriptions")
                            {
                                var enumStatementDescription = n.ChildNodes;

                                var statementDescirptionCount = 0;

                                // Up to eight Description children fill array[0] to array[7]. The
                                // loop stops after the eighth, so further descriptions are
                                // dropped. Other child names inside StatementDescriptions are
                                // skipped without using a slot.
                                foreach (XmlNode desc in enumStatementDescription)
                                {
                                    if (desc.Name == "Description")
                                    {
                                        array[statementDescirptionCount] = desc.InnerText;

                                        if (statementDescirptionCount >= 7)
                                        {
                                            break;
                                        }

                                        statementDescirptionCount++;
                                    }
                                }
                            }
                            else if (n.Name == "Amount")
                            {
                                currentAmountString = n.InnerText;
                            }
                            else if (n.Name == "OpeningBalance")
                            {
                                if (n.SelectSingleNode("Balance") != null)
                                {
                                    currentOpeningBalanceString = n.SelectSingleNode("Balance").InnerText;
                                }

                                if (n.SelectSingleNode("BalanceSource") != null)
                                {
                                    currentOpeningBalanceSource = n.SelectSingleNode("BalanceSource").InnerText;
                                }
                            }
                            else if (n.Name == "ClosingBalance")
                            {
                                if (n.SelectSingleNode("Balance") != null)
                                {
                                    currentClosingBalanceString = n.SelectSingleNode("Balance").InnerText;
                                }

                                if (n.SelectSingleNode("BalanceSource") != null)
                                {
                                    currentClosingBalanceSource = n.SelectSingleNode("BalanceSource").InnerText;
                                }
                            }
                            else if (n.Name == "TransactionIdBank")
                            {
                                currentTransactionIdBank = n.InnerText;
                            }
                            else if (n.Name == "TransactionIdPerBookingDate")
                            {
                                currentTransactionIdPerBookign = n.InnerText;
                            }
                            else if (n.Name == "Details")
                            {
                                // Keeps the child nodes of Details for ImportDetailsFromXml, which
                                // runs after the row is saved.
                                currentXmlNodeList = n.ChildNodes;
                            }
                            else if (n.Name == "StatementDate")
                            {
                                currentStatementDate = n.InnerText;
                            }
                            else if (n.Name == "StatementNumber")
                            {
                                currentStatementNumber = n.InnerText;
                            }
                            else if (n.Name == "Picture")
                            {
                                if (n.SelectSingleNode("Name") != null)
                                {
                                    currentPictureName = n.SelectSingleNode("Name").InnerText;
                                }

                                if (n.SelectSingleNode("Format") != null)
                                {
                                    currentPictureFormat = n.SelectSingleNode("Format").InnerText;
                                }

                                if (n.SelectSingleNode("Image") != null)
                                {
                                    // Image holds Base64 text, which is decoded only after the row
                                    // is saved.
                                    currentPicture = n.SelectSingleNode("Image").InnerText;
                                }
                            }
                        }

                        var currentAmount = 0M;
                        var currentClosingBalance = 0M;

                        // A missing or unparsable amount or closing balance becomes 0, and these
                        // zeros also enter the hash.
                        decimal.TryParse(currentAmountString, NumberStyles.Number,
                            Constants.GetNumberFormatDecimalPoint(), out currentAmount);

                        decimal.TryParse(currentClosingBalanceString, NumberStyles.Number,
                            Constants.GetNumberFormatDecimalPoint(), out currentClosingBalance);

                        var currentDateBookingString = string.Empty;
                        DateTime currentDateBookingObj;

                        if (currentDateBooking.Length > 0)
                        {
                            // Dates are parsed with the provider from
                            // Constants.GetDateTimeFormatWithPointSeparator(). A failed parse
                            // leaves DateTime.MinValue, which is still stored and formatted as
                            // "00010101". A missing booking date means today.
                            DateTime.TryParse(currentDateBooking, Constants.GetDateTimeFormatWithPointSeparator(),
                                DateTimeStyles.AssumeLocal, out currentDateBookingObj);

                            currentDateBookingString = currentDateBookingObj.ToString("yyyyMMdd");
                        }
                        else
                        {
                            currentDateBookingObj = DateTime.Today;
                            currentDateBookingString = currentDateBookingObj.ToString("yyyyMMdd");
                        }

                        var currentDateValutaString = string.Empty;
                        var currentDateValutaObj = default(DateTime);

                        // A missing valuta date leaves the string empty, so ValutaDate is not set,
                        // but the hash below still formats default(DateTime) as "00010101".
                        if (currentDateValuta.Length > 0)
                        {
                            DateTime.TryParse(currentDateValuta, Constants.GetDateTimeFormatWithPointSeparator(),
                                DateTimeStyles.AssumeLocal, out currentDateValutaObj);

                            currentDateValutaString = currentDateValutaObj.ToString("yyyyMMdd");
                        }

                        // dateFrom and dateTo (ref) widen to cover every booking date seen, with
                        // MinValue treated as unset.
                        if (dateFrom == DateTime.MinValue || dateFrom > currentDateBookingObj)
                        {
                            dateFrom = new DateTime(currentDateBookingObj.Ticks);
                        }

                        if (dateTo == DateTime.MinValue || dateTo < currentDateBookingObj)
                        {
                            dateTo = new DateTime(currentDateBookingObj.Ticks);
                        }

                        // Identifies the transaction by amount, closing balance, booking and
                        // valuta dates and both bank ids, in the same field order as the instance
                        // CalcHash. Importing the same transaction again gives the same hash, so
                        // the existing row is updated instead of a new one being added.
                        var hash = CalcHash(currentAmount.ToString(), currentClosingBalance.ToString(),
                            currentDateBookingObj.ToString("yyyyMMdd"), currentDateValutaObj.ToString("yyyyMMdd"),
                            currentTransactionIdBank, currentTransactionIdPerBookign);

                        // Looks for a row of this account with the same hash. An existing row is
                        // overwritten field by field; otherwise a new row with a fresh id is
                        // created.
                        var newTransaction = GetTransactionFromHash(kindOfDB, DbOpenMode.ReadWrite, accountId, hash);

                        if (newTransaction == null)
                        {
                            newTransaction = new AccountTransaction(kindOfDB, DbOpenMode.ReadWrite);
                            newTransaction.AddNew();
                        }

                        //Core data
                        newTransaction.AccountId = accountId;
                        newTransaction.Amount = currentAmount;

                        if (currentDateBookingString.Length > 0)
                        {
                            newTransaction.BookingDate = currentDateBookingObj;
                        }

                        // currentDateBookingString is always filled above, so only ValutaDate can
                        // be skipped. An updated row then keeps its stored ValutaDate.
                        if (currentDateValutaString.Length > 0)
                        {
                            newTransaction.ValutaDate = currentDateValutaObj;
                        }

                        //booking text
                        newTransaction.BookingText1 = array[0].TrimStart();
                        if (newTransaction.BookingText1.Length > 150)
                        {
                            newTransaction.BookingText1 = newTransaction.BookingText1.Substring(0, 150);
                        }

                        newTransaction.BookingText2 = array[1].TrimStart();
                        if (newTransaction.BookingText2.Length > 150)
                        {
                            newTransaction.BookingText2 = newTransaction.BookingText2.Substring(0, 150);
                        }

                        newTransaction.BookingText3 = array[2].TrimStart();
                        if (newTransaction.BookingText3.Length > 150)
                        {
                            newTransaction.BookingText3 = newTransaction.BookingText3.Substring(0, 150);
                        }

                        newTransaction.BookingText4 = array[3].TrimStart();
                        if (newTransaction.BookingText4.Length > 150)
                        {
                            newTransaction.BookingText4 = newTransaction.BookingText4.Substring(0, 150);
                        }

                        newTransaction.BookingText5 = array[4].TrimStart();
                        if (newTransaction.BookingText5.Length > 150)
                        {
                            newTransaction.BookingText5 = newTransaction.BookingText5.Substring(0, 150);
                        }

                        newTransaction.BookingText6 = array[5].TrimStart();
                        if (newTransaction.BookingText6.Length > 150)
                        {
                            newTransaction.BookingText6 = newTransaction.BookingText6.Substring(0, 150);
                        }

                        newTransaction.BookingText7 = array[6].TrimStart();
                        if (newTransaction.BookingText7.Length > 150)
                        {
                            newTransaction.BookingText7 = newTransaction.BookingText7.Substring(0, 150);
                        }

                        newTransaction.BookingText8 = array[7].TrimStart();
                        if (newTransaction.BookingText8.Length > 150)
                        {
                            newTransaction.BookingText8 = newTransaction.BookingText8.Substring(0, 150);
                        }

                        //balance
                        newTransaction.ClosingBalance = currentClosingBalance;
                        newTransaction.ClosingBalanceType = 0;
                        newTransaction.ClosingBalanceSource = (int) BalanceSource.NotProvided;

                        if (currentClosingBalanceSource == "FromBank")
                        {
                            newTransaction.ClosingBalanceSource = (int) BalanceSource.FromBank;
                        }
                        else if (currentClosingBalanceSource == "Calculated")
                        {
                            newTransaction.ClosingBalanceSource = (int) BalanceSource.Calculated;
                        }

                        // OpeningBalance is always written; when missing or unparsable it is 0,
                        // with the source taken from the XML or NotProvided.
                        decimal tmpOpeningBalance;

                        decimal.TryParse(currentOpeningBalanceString, NumberStyles.Number,
                            Constants.GetNumberFormatDecimalPoint(), out tmpOpeningBalance);

                        newTransaction.OpeningBalance = tmpOpeningBalance;
                        newTransaction.OpeningBalanceType = 0;
                        newTransaction.OpeningBalanceSource = (int) BalanceSource.NotProvided;

                        if (currentOpeningBalanceSource == "FromBank")
                        {
                            newTransaction.OpeningBalanceSource = (int) BalanceSource.FromBank;
                        }
                        else if (currentOpeningBalanceSource == "Calculated")
                        {
                            newTransaction.OpeningBalanceSource = (int) BalanceSource.Calculated;
                        }

                        //Ids
                        newTransaction.TxIdBank = currentTransactionIdBank;

                        int tmpInt;

                        // A missing or non-numeric TransactionIdPerBookingDate gives 0, which is
                        // stored as TxIdIntraDay.
                        int.TryParse(currentTransactionIdPerBookign, out tmpInt);

                        newTransaction.TxIdIntraDay = tmpInt;

                        newTransaction.Hash = hash;
                        newTransaction.BookingFlag = (int) currentTransactionType;

                        newTransaction.StatementDate = null;
                        var statementDate = new DateTime();

                        // StatementDate is parsed with plain DateTime.TryParse, not with the
                        // point-separator format used for booking dates. A failed parse leaves it
                        // null.
                        if (DateTime.TryParse(currentStatementDate, out statementDate))
                        {
                            newTransaction.StatementDate = statementDate;
                        }

                        newTransaction.StatementNumber = string.IsNullOrEmpty(currentStatementNumber)
                            ? null
                            : currentStatementNumber;
                        newTransaction.LastTxPerDay = true;

                        // When this id is greater than the previous transaction's, the previous
                        // row is no longer last of its day and gets LastTxPerDay false. Example:
                        // ids 1, 2, 3 leave only the third row true. When the numbering falls or
                        // stays equal, as at the start of a new day, the previous row keeps true.
                        // On the first transaction the stored id is Guid.Empty, which
                        // SetLastTxPerDay fails to load, so nothing changes.
                        if (tmpInt > currentDailyCount)
                        {
                            SetLastTxPerDay(kindOfDB, currentLastAccountTransactionId, false);
                        }

                        //Done
                        newTransaction.Save();

                        // Remembered after the save, so the next transaction can clear
                        // LastTxPerDay on this row.
                        currentLastAccountTransactionId = newTransaction.AccountTransactionId.GetSafeGuid();

                        currentDailyCount = tmpInt;

                        if (currentTransactionType == TransactionType.Booked)
                        {
                            trxCount++;
                        }

                        #region New details entries

                        // Existing details are removed first, so an updated row ends up with
                        // exactly the details of this import, or with none when the Details
                        // element is missing.
                        AccountTransactionDetail.RemoveDetails(kindOfDB,
                            newTransaction.AccountTransactionId.GetSafeGuid());

                        if (currentXmlNodeList != null)
                        {
                            AccountTransactionDetail.ImportDetailsFromXml(kindOfDB,
                                newTransaction.AccountTransactionId.GetSafeGuid(), currentXmlNodeList);
                        }

                        #endregion

                        #region Picture

                        if (!string.IsNullOrEmpty(currentPicture))
                        {
                            // Invalid Base64 throws here and aborts the whole import: the scope is
                            // not completed and the method returns false.
                            var pictureBytes = Convert.FromBase64String(currentPicture);

                            AccountTransactionImage.UpdateImage(kindOfDB,
                                newTransaction.AccountTransactionId.GetSafeGuid(), currentPictureName, currentPictureFormat,
                                pictureBytes);
                        }

                        #endregion
                    }

                    scope.Complete();

                    #endregion
                }
                finally
                {
                    scope?.Dispose();
                }

                return true;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// gets the transaction boundaries dates
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static DateTime GetTopTransactionDate(KindOfDB kindOfDB)
        {
            // Reads the latest BookingDate over all rows, with no account filter. An empty result
            // or a null maximum gives today.
            using (var coll = new AccountTransactionCollection(kindOfDB))
            {
                coll.Query.Select(coll.Query.BookingDate.Max());
                if (coll.LoadAll())
                {
                    if (coll[0].BookingDate != null)
                    {
                        return (DateTime) coll[0].BookingDate;
                    }
                }
                return DateTime.Today;
            }
        }

        /// <summary>
        /// gets the transaction boundaries dates
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static DateTime GetBottomTransactionDate(KindOfDB kindOfDB)
        {
            // Counterpart of GetTopTransactionDate using the earliest BookingDate, with the same
            // fallback to today.
            using (var coll = new AccountTransactionCollection(kindOfDB))
            {
                coll.Query.Select(coll.Query.BookingDate.Min());
                if (coll.LoadAll())
                {
                    if (coll[0].BookingDate != null)
                    {
                        return (DateTime) coll[0].BookingDate;
                    }
                }
                return DateTime.Today;
            }
        }

        /// <summary>
        /// Deletes all account statements from startingDate or before endingDate
        /// </summary>
        /// <param name="dateType">start or ending date</param>
        /// <param name="accountId"></param>
        /// <param name="date"></param>
        /// <right>public</right>
        public static bool DeleteStatementsByDate(DeleteDateTypeEnum dateType, Guid accountId, DateTime date)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;

            try
            {
                // Always works on the productive database in read-write mode, with selection and
                // deletion inside one transaction scope.
                using (var scope = new esTransactionScope())
                {
                    using (var coll = new AccountTransactionCollection(KindOfDB.Productive, DbOpenMode.ReadWrite))
                    {
                        coll.Query.Where(coll.Query.AccountId == accountId);

                        // StartDate removes rows with a BookingDate on or after date, EndDate rows
                        // on or before it. Both bounds are inclusive and compare the full DateTime
                        // value, so a time part in date shifts the boundary.
                        if (dateType == DeleteDateTypeEnum.StartDate)
                        {
                            coll.Query.Where(coll.Query.BookingDate >= date);
                        }
                        else
                        {
                            coll.Query.Where(coll.Query.BookingDate <= date);
                        }

                        if (coll.LoadAll())
                        {
                            coll.MarkAllAsDeleted();
                        }
                        // Save runs even when nothing was loaded, and the method returns true in
                        // that case as well.
                        coll.Save();
                    }
                    scope.Complete();
                    return true;
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                UserContext.Instance.LastErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Gets no of lines to be deleted
        /// </summary>
        /// <param name="dateType"></param>
        /// <param name="accountId"></param>
        /// <param name="date"></param>
        /// <right>public</right>
        public static int GetStatementCount(DeleteDateTypeEnum dateType, Guid accountId, DateTime date)
        {
            try
            {
                // Uses the same filter as DeleteStatementsByDate, so it counts the rows that
                // method would delete. A failure is logged and returns 0, which looks the same as
                // having no matching rows.
                using (var coll = new AccountTransactionCollection(KindOfDB.Productive))
                {
                    coll.Query.Where(coll.Query.AccountId == accountId);

                    if (dateType == DeleteDateTypeEnum.StartDate)
                    {
                        coll.Query.Where(coll.Query.BookingDate >= date);
                    }
                    else
                    {
                        coll.Query.Where(coll.Query.BookingDate <= date);
                    }

                    if (coll.LoadAll())
                    {
                        return coll.Count;
                    }
                    return 0;
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return 0;
            }
        }

        /// <summary>
        /// gets AccountTransactionCollection for account as given by accountId
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="accountId"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static AccountTransactionCollection GetCollectionFromAccountId(KindOfDB kindOfDB, Guid accountId)
        {
            // Returns null, not an empty collection, when the account has no rows, so callers must
            // check for null.
            var coll = new AccountTransactionCollection(kindOfDB);
            coll.Query.Where(coll.Query.AccountId == accountId);
            if (coll.Query.Load())
            {
                return coll;
            }
            return null;
        }

        /// <summary>
        /// Sets LastTxPerDay of the given transaction
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="lastAddedAccountTransactionId"></param>
        /// <param name="isLast"></param>
        private static void SetLastTxPerDay(KindOfDB kindOfDB, Guid lastAddedAccountTransactionId, bool isLast)
        {
            try
            {
                // Loads by key and saves only when the row is found, so a missing id such as
                // Guid.Empty does nothing. Exceptions are logged and swallowed, so the calling
                // import continues.
                var accTrans = new AccountTransaction(kindOfDB, DbOpenMode.ReadWrite);
                if (accTrans.LoadByPrimaryKey(lastAddedAccountTransactionId))
                {
                    accTrans.LastTxPerDay = isLast;
                    accTrans.Save();
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
            }
        }

        /// <summary>
        /// Calculate hash to identify transactions in import/merge operations
        /// </summary>
        /// <right>public</right>
        /// <returns></returns>
        public string CalcHash()
        {
            //MD5 is unsafe but fast enough
            var amount = string.Empty;

            var closingBalance = string.Empty;
            var bookingDate = string.Empty;
            var valutaDate = string.Empty;
            var txIdIntraDay = string.Empty;

            // A null field adds an empty string. Dates are formatted as yyyyMMdd and numbers with
            // their default ToString, and the parts go to the six-argument CalcHash in the order
            // amount, closing balance, booking date, valuta date, TxIdBank, TxIdIntraDay.
            if (Amount != null)
            {
                amount = Amount.ToString();
            }

            if (ClosingBalance != null)
            {
                closingBalance = ClosingBalance.ToString();
            }

            if (BookingDate != null)
            {
                bookingDate = BookingDate.Value.ToString("yyyyMMdd");
            }

            if (ValutaDate != null)
            {
                valutaDate = ValutaDate.Value.ToString("yyyyMMdd");
            }

            if(TxIdIntraDay != null)
            {
                txIdIntraDay = TxIdIntraDay.ToString();
            }

            return CalcHash(amount, closingBalance, bookingDate, valutaDate, TxIdBank, txIdIntraDay);
        }

        /// <summary>
        /// Builds one of six comparison keys for CheckConsistency and returns its MD5 text, or an
        /// empty string when the chosen filter does not apply to this row.
        /// </summary>
        private string CalcHashForConsistencyCheck(ConsistencyCheckFilter filter = ConsistencyCheckFilter.Default)
        {
            //MD5 is unsafe but fast enough
            var amount = string.Empty;

            var closingBalance = string.Empty;
            var bookingDate = string.Empty;
            var valutaDate = string.Empty;
            var txIdIntraDay = string.Empty;

            if (Amount != null)
            {
                amount = Amount.ToString();
            }

            if (ClosingBalance != null)
            {
                if (ClosingBalanceSource == 1)
                {
                    closingBalance = ClosingBalance.ToString();
                }
            }

            if (ClosingBalance != null)
            {
                closingBalance = ClosingBalance.ToString();
            }

            if (BookingDate != null)
            {
                bookingDate = BookingDate.Value.ToString("yyyyMMdd");
            }

            if (ValutaDate != null)
            {
                valutaDate = ValutaDate.Value.ToString("yyyyMMdd");
            }

            // txIdIntraDay is empty only when TxIdIntraDay is null; a stored 0 gives "0" and
            // counts as present.
            if(TxIdIntraDay != null)
            {
                txIdIntraDay = TxIdIntraDay.ToString();
            }


            string hashString = String.Empty;
            switch (filter)
                {
                case ConsistencyCheckFilter.Default:
                    // The default key combines the dates, amount, closing balance, its source and
                    // the trimmed first booking text. It is the only key that includes the
                    // balance.
                    hashString = $"{bookingDate}{valutaDate}{amount}{closingBalance}{ClosingBalanceSource}{BookingText1.Trim()}";
                    break;
                case ConsistencyCheckFilter.BookingText:
                    // The booking-text key covers all eight texts, but it is skipped for rows that
                    // carry both a bank id and an intraday id.
                    if (!String.IsNullOrEmpty(TxIdBank) && !String.IsNullOrEmpty(txIdIntraDay))
                    {
                        return String.Empty;
                    }
                    hashString = $"{bookingDate}{valutaDate}{amount}{BookingText1.Trim()}{BookingText2.Trim()}{BookingText3.Trim()}{BookingText4.Trim()}{BookingText5.Trim()}{BookingText6.Trim()}{BookingText7.Trim()}{BookingText8.Trim()}";
                    break;
                case ConsistencyCheckFilter.StatementNumber:
                    // Statement-number keys apply only to rows with a statement number and no bank
                    // id. The Intra variant below also requires an intraday id and appends it.
                    if (String.IsNullOrEmpty(StatementNumber) || !String.IsNullOrEmpty(TxIdBank))
                    {
                        return String.Empty;
                    }
                    hashString = $"{bookingDate}{valutaDate}{amount}{BookingText1.Trim()}{BookingText2.Trim()}{BookingText3.Trim()}{StatementNumber}";
                    break;
                case ConsistencyCheckFilter.StatementNumberIntra:
                    if (String.IsNullOrEmpty(StatementNumber) || !String.IsNullOrEmpty(TxIdBank) || String.IsNullOrEmpty(txIdIntraDay))
                    {
                        return String.Empty;
                    }
                    hashString = $"{bookingDate}{valutaDate}{amount}{BookingText1.Trim()}{BookingText2.Trim()}{BookingText3.Trim()}{StatementNumber}{txIdIntraDay}";
                    break;
                case ConsistencyCheckFilter.TxIdBank:
                    // Bank-id keys require TxIdBank. The IntraDay variant below also requires an
                    // intraday id and appends it.
                    if (String.IsNullOrEmpty(TxIdBank))
                    {
                        return String.Empty;
                    }
                    hashString = $"{bookingDate}{valutaDate}{amount}{BookingText1.Trim()}{BookingText2.Trim()}{BookingText3.Trim()}{TxIdBank}";
                    break;
                case ConsistencyCheckFilter.TxIdBankIntraDay:
                    if (String.IsNullOrEmpty(TxIdBank) || String.IsNullOrEmpty(txIdIntraDay))
                    {
                        return String.Empty;
                    }
                    hashString = $"{bookingDate}{valutaDate}{amount}{BookingText1.Trim()}{BookingText2.Trim()}{BookingText3.Trim()}{TxIdBank}{txIdIntraDay}";
                    break;
            }

            // The parts are joined without separators before hashing.
            return Utilities.GetMd5HashString(hashString);
        }

        /// <summary>
        /// Calculate hash for Account Transaction
        /// </summary>
        /// <param name="amount"></param>
        /// <param name="closingBalance"></param>
        /// <param name="bookingDate"></param>
        /// <param name="valutaDate"></param>
        /// <param name="txIdBank"></param>
        /// <param name="txIdIntraDay"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static string CalcHash(string amount, string closingBalance, string bookingDate, string valutaDate,
            string txIdBank, string txIdIntraDay)
        {
            // Joins the six texts without separators in this order and returns
            // Utilities.GetMd5HashString of the result. Null arguments add nothing, since string
            // concatenation treats null as empty.
            var hashString = amount + closingBalance + bookingDate + valutaDate + txIdBank + txIdIntraDay;
            return Utilities.GetMd5HashString(hashString);
        }

        /// <summary>
        /// Calculate hash for Account Transaction
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="txIdBank"></param>
        /// <param name="closingBalanceDate"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static string CalcHash(string accountId, string txIdBank, string closingBalanceDate)
        {
            // Statement-level key used by the document handler import: the account id text,
            // sequence number and date text, joined without separators and hashed. All rows of one
            // import share it.
            var hashString = accountId + txIdBank + closingBalanceDate;
            return Utilities.GetMd5HashString(hashString);
        }
        
        /// <summary>
        /// fetches balance from db
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="accountId"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static decimal GetLastBalance(KindOfDB kindOfDB, Guid accountId)
        {
            var coll = new AccountTransactionCollection(kindOfDB, DbOpenMode.ReadOnly);
            var query = new AccountTransactionQuery(kindOfDB);

            #region StatementNumber

            // Builds computed columns aliased StatementNumberString and TxIdBankString with
            // DalDBManager.GetRightFunctionString, using '0' and 20 and always the productive
            // database. They serve only as sort keys in the ordering below.
            var statementNumberStringFunction =
                DalDBManager.GetRightFunctionString(KindOfDB.Productive, AccountTransactionMetadata.ColumnNames.StatementNumber,
                    "StatementNumberString", '0', 20);

            #endregion

            #region TxIdBank

            var txIdBankStringFunction = DalDBManager.GetRightFunctionString(KindOfDB.Productive,
                AccountTransactionMetadata.ColumnNames.TxIdBank, "TxIdBankString", '0', 20);

            #endregion

            // Selects ClosingBalance plus the columns used for ordering.
            query.Select(query.ClosingBalance, query.BookingDate.As("BookingDate"),
                query.StatementNumber.As("StatementNumber"), query.TxIdIntraDay.As("TxIdIntraDay"),
                query.TxIdBank.As("TxIdBank"), statementNumberStringFunction, txIdBankStringFunction);

            query.Where(query.AccountId == accountId);
            // Only booked rows (BookingFlag 1) count. Ordering by booking date, then the two
            // computed strings, then TxIdIntraDay, all descending, with Top 1, picks the newest
            // booked row. Its ClosingBalance goes through GetSafeDecimal, and an account with no
            // booked rows gives 0.
            query.Where(query.BookingFlag == 1);
            query.OrderBy("BookingDate", esOrderByDirection.Descending);
            query.OrderBy("StatementNumberString", esOrderByDirection.Descending);
            query.OrderBy("TxIdBankString", esOrderByDirection.Descending);
            query.OrderBy("TxIdIntraDay", esOrderByDirection.Descending);

            query.es.Top = 1;
            if (coll.Load(query) && coll.Any())
            {
                return (coll.First().ClosingBalance).GetSafeDecimal();
            }
            return 0;
        }

        /// <summary>
        /// Fetches balance from db
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="accountId"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static decimal? SearchLastBalance(KindOfDB kindOfDB, Guid accountId)
        {
            var coll = new AccountTransactionCollection(kindOfDB, DbOpenMode.ReadOnly);
            var query = new AccountTransactionQuery(kindOfDB);

            #region StatementNumber

            var statementNumberStringFunction =
                DalDBManager.GetRightFunctionString(KindOfDB.Productive, AccountTransactionMetadata.ColumnNames.StatementNumber,
                    "StatementNumberString", '0', 20);

            #endregion

            #region TxIdBank

            var txIdBankStringFunction = DalDBManager.GetRightFunctionString(KindOfDB.Productive,
                AccountTransactionMetadata.ColumnNames.TxIdBank, "TxIdBankString", '0', 20);

            #endregion

            query.Select(query.ClosingBalance, query.BookingDate.As("BookingDate"),
                query.StatementNumber.As("StatementNumber"), query.TxIdIntraDay.As("TxIdIntraDay"),
                query.TxIdBank.As("TxIdBank"), statementNumberStringFunction, txIdBankStringFunction);

            // Unlike GetLastBalance, rows without a closing balance are skipped, and null is
            // returned when no row qualifies, so a real balance of 0 can be told apart from no
            // balance.
            query.Where(query.ClosingBalance.IsNotNull());
            query.Where(query.AccountId == accountId);
            query.Where(query.BookingFlag == 1);
            query.OrderBy("BookingDate", esOrderByDirection.Descending);
            query.OrderBy("StatementNumberString", esOrderByDirection.Descending);
            query.OrderBy("TxIdBankString", esOrderByDirection.Descending);
            query.OrderBy("TxIdIntraDay", esOrderByDirection.Descending);

            query.es.Top = 1;
            if (coll.Load(query) && coll.Any())
            {
                return coll.First().ClosingBalance;
            }
            return null;
        }

        /// <summary>
        /// Fetches date of the last transaction from db
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="accountId"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static DateTime? GetLastTransactionDate(KindOfDB kindOfDB, Guid accountId)
        {
            // A single entity loads the aggregate row, whose BookingDate holds the maximum over
            // all of the account's rows, of any booking flag. null is returned when Load reports
            // nothing.
            var coll = new AccountTransaction(kindOfDB);

            coll.Query.Select(coll.Query.BookingDate.Max());

            coll.Query.Where(coll.Query.AccountId == accountId);

            if (coll.Query.Load())
            {
                return coll.BookingDate;
            }
            return null;
        }

        /// <summary>
        /// Fetches date of the first transaction from db
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="accountId"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static DateTime? GetFirstTransactionDate(KindOfDB kindOfDB, Guid accountId)
        {
            // Same as GetLastTransactionDate, using the minimum booking date.
            var coll = new AccountTransaction(kindOfDB);

            coll.Query.Select(coll.Query.BookingDate.Min());

            coll.Query.Where(coll.Query.AccountId == accountId);

            if (coll.Query.Load())
            {
                return coll.BookingDate;
            }
            return null;
        }

        /// <summary>
        /// Fetches last account transaction date by bank code and number
        /// </summary>
        /// <param name="account"></param>
        /// <param name="bc"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static DateTime? GetLastTransactionDate(string account, string bc)
        {
            // Reads the MaxBookingDate column of the VWAccountTransactionMaxDate view on the
            // productive database.
            var coll = new VWAccountTransactionMaxDate(KindOfDB.Productive);

            coll.Query.Select(coll.Query.MaxBookingDate);

            // An account string that passes the IBAN checksum is matched on Number alone. Anything
            // else, including an IBAN with a wrong checksum, is matched on PropNumber together
            // with the bank code bc.
            if (IBANFunc.IsIBAN(account) == IBANType.MatchWithCorrectChecksum)
            {
                coll.Query.Where(coll.Query.Number == account);
            }
            else
            {
                coll.Query.Where(coll.Query.PropNumber == account);
                coll.Query.Where(coll.Query.Bc == bc);
            }
            if (coll.Query.Load())
            {
                return coll.MaxBookingDate;
            }
            return null;
        }
        
        /// <summary>
        /// Search for transaction with specific hash
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="dbOpenMode"></param>
        /// <param name="accountId"></param>
        /// <param name="hash"></param>
        /// <returns></returns>
        static public AccountTransaction GetTransactionFromHash(KindOfDB kindOfDB, DbOpenMode dbOpenMode, Guid accountId, string hash)
        {
            // An empty hash returns null without querying. The first row of the account with this
            // hash is read again by key into a new entity opened with dbOpenMode, so the object
            // can be saved when ReadWrite is passed. Any exception also yields null.
            if (hash.Length > 0)
            {
                try
                {
                    var coll = new AccountTransactionCollection(kindOfDB, dbOpenMode);

                    coll.Query.Where(coll.Query.AccountId == accountId);
                    coll.Query.Where(coll.Query.Hash == hash);

                    if ( coll.Query.Load() )
                    {
                        var transaction = new AccountTransaction(kindOfDB, dbOpenMode);
                        if ( transaction.LoadByPrimaryKey( (Guid) coll[0].AccountTransactionId ))
                        {
                            return transaction;
                        }
                    }
                }
                catch
                {
                    return null;
                }
            }
            return null;
        }

        /// <summary>
        /// Loads an account transaction
        /// </summary>
        /// <param name="accountTransactionId"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static AccountTransaction GetTransactionFromId(Guid accountTransactionId)
        {
            // Reads from the productive database in read-only mode. Returns null when the key is
            // not found; exceptions are not caught here.
            var trans = new AccountTransaction(KindOfDB.Productive);
            
            if (trans.LoadByPrimaryKey(accountTransactionId))
            {
                return trans;
            }
            return null;
        }

        /// <summary>
        /// Returns all transactions for account given by accountId
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <param name="bookingFlag"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static AccountTransactionCollection GetTransactionsForAccount(Guid accountId, DateTime? dateFrom, DateTime? dateTo, TransactionType? bookingFlag)
        {
            var coll = new AccountTransactionCollection(KindOfDB.Productive);

            coll.Query.Where(coll.Query.AccountId == accountId);

            // The date bounds apply to ValutaDate, not BookingDate, as the half-open range
            // [dateFrom, dateTo), so rows dated dateTo are excluded. A null bound or a null
            // bookingFlag drops that filter.
            if (dateFrom != null)
            {
                // valuta statt
                coll.Query.Where(coll.Query.ValutaDate >= dateFrom);
            }

            if (dateTo != null)
            {
                coll.Query.Where(coll.Query.ValutaDate < dateTo);
            }

            if (bookingFlag != null)
            {
                coll.Query.Where(coll.Query.BookingFlag == bookingFlag);
            }

            // Sorted by BookingDate and then TxIdIntraDay ascending, although the filter uses
            // ValutaDate. The collection is returned even when empty.
            coll.Query.OrderBy(coll.Query.BookingDate.Ascending, coll.Query.TxIdIntraDay.Ascending);

            coll.Query.Load();

            return coll;
        }

        /// <summary>
        /// Returns all transactions for account given by accountId in reverse order
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <param name="bookingFlag"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static AccountTransactionCollection GetTransactionsForAccountDescending(Guid accountId, DateTime? dateFrom, DateTime? dateTo, TransactionType? bookingFlag)
        {
            var coll = new AccountTransactionCollection(KindOfDB.Productive);

            coll.Query.Where(coll.Query.AccountId == accountId);

            // Same filters as GetTransactionsForAccount, sorted newest first by BookingDate and
            // TxIdIntraDay.
            if (dateFrom != null)
            {
                // valuta statt
                coll.Query.Where(coll.Query.ValutaDate >= dateFrom);
            }

            if (dateTo != null)
            {
                coll.Query.Where(coll.Query.ValutaDate < dateTo);
            }

            if (bookingFlag != null)
            {
                coll.Query.Where(coll.Query.BookingFlag == bookingFlag);
            }

            coll.Query.OrderBy(coll.Query.BookingDate.Descending, coll.Query.TxIdIntraDay.Descending);

            coll.Query.Load();

            return coll;
        }
        
        /// <summary>
        /// Get transaction table for account
        /// </summary>
        /// <param name="accountId"></param>
        /// <param name="dateFrom"></param>
        /// <param name="dateTo"></param>
        /// <param name="dataTable"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static bool GetTransactionTableForAccount(Guid accountId, DateTime dateFrom, DateTime dateTo, out DataTable dataTable)
        {
            dataTable = null;
            UserContext.Instance.LastErrorMessage = "";

            try
            {
                // Joins accounts to transactions on the productive database. Each row gives
                // account Number, PropNumber and Type with the booking date, amount and closing
                // balance.
                var trans = new AccountTransactionQuery(KindOfDB.Productive);
                var acc = new AccountQuery(KindOfDB.Productive);

                acc.Select(acc.Number, acc.PropNumber, acc.Type, trans.BookingDate, trans.Amount,
                    trans.ClosingBalance);

                acc.LeftJoin(trans).On(trans.AccountId == acc.AccountId);

                // The conditions are on transaction columns, so only rows with a booked
                // transaction of this account dated within [dateFrom, dateTo], both inclusive,
                // appear. Rows are ordered by BookingDate and then TxIdIntraDay.
                acc.Where(trans.AccountId == accountId & trans.BookingFlag == 1 & trans.BookingDate >= dateFrom &
                          trans.BookingDate <= dateTo);

                acc.OrderBy(trans.BookingDate.Ascending, trans.TxIdIntraDay.Ascending);

                dataTable = acc.LoadDataTable();
                // false means no rows or a failure. On failure dataTable stays null, and
                // LastErrorMessage combines Strings.String2 with the exception text.
                return dataTable.Rows.Count > 0;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = string.Format("{0}\n\n{1}", Strings.String2, ex.Message);
                Utilities.LogException(ex);
                return false;
            }
        }
        
        /// <summary>
        /// Save edited transaction
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="accountTransactionId"></param>
        /// <param name="accountId"></param>
        /// <param name="dtpDate"></param>
        /// <param name="bookText1"></param>
        /// <param name="bookText2"></param>
        /// <param name="amount"></param>
        /// <param name="accountBalance"></param>
        /// <param name="accountBalanceDateTime"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static Guid UpdateTransaction(KindOfDB kindOfDB, Guid accountTransactionId, Guid accountId, DateTime dtpDate, string bookText1, string bookText2, decimal amount, out double accountBalance, out DateTime accountBalanceDateTime)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            accountBalance = 0;
            accountBalanceDateTime = DateTime.Now;

            try
            {
                var trans = new AccountTransaction(kindOfDB, DbOpenMode.ReadWrite);

                // Guid.Empty creates a new row with a fresh id; any other id is loaded for
                // editing.
                if (accountTransactionId != Guid.Empty)
                {
                    trans.LoadByPrimaryKey(accountTransactionId);
                }
                else
                {
                    trans.AddNew();
                }
                trans.AccountId = accountId;
                // Booking and valuta date both take dtpDate.
                trans.BookingDate = trans.ValutaDate = dtpDate;
                trans.BookingText1 = bookText1;
                 
                // When bookText1 is empty, bookText2 moves into the first text and the second
                // becomes empty, so an entered text always lands in BookingText1.
                if(String.IsNullOrEmpty(bookText1))
                {
                    trans.BookingText1 = bookText2;
                    trans.BookingText2 = String.Empty;
                }
                else
                {
                    trans.BookingText2 = bookText2;
                }
                trans.Amount = amount;
                // ClosingBalance is set to the amount first, with source 0 (Calculated) and flag 1
                // (Booked). RecalcBalance then rewrites the running balance and TxIdIntraDay of
                // every row of the account, this one included.
                trans.ClosingBalanceSource = 0;
                trans.ClosingBalance = amount;
                trans.BookingFlag = 1;
                trans.Save();

                // accountBalance and accountBalanceDateTime come from RecalcBalance. Its boolean
                // result is ignored, so a recalculation failure shows only in LastErrorMessage
                // while the id is still returned.
                RecalcBalance(kindOfDB, accountId, out accountBalance, out accountBalanceDateTime);

                return trans.AccountTransactionId.Value;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                // A failure returns Guid.Empty with the exception message and is not logged.
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Recalculates the closing balances and intraday ids of all transactions of an account
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="accountId"></param>
        /// <param name="accountBalance"></param>
        /// <param name="accountBalanceDateTime"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static bool RecalcBalance(KindOfDB kindOfDB, Guid accountId, out double accountBalance, out DateTime accountBalanceDateTime)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            accountBalance = 0;
            decimal tmpClosingBalance = 0;
            accountBalanceDateTime = DateTime.Now;

            try
            {
                // Reloads every row of the account in read-write mode, whatever its BookingFlag.
                // Ordering by BookingDate and then the current TxIdIntraDay keeps the existing
                // order within a day.
                var allTransactions = new AccountTransactionCollection(kindOfDB, DbOpenMode.ReadWrite);

                allTransactions.Query.Where(allTransactions.Query.AccountId == accountId);

                allTransactions.Query.OrderBy(allTransactions.Query.BookingDate.Ascending,
                    allTransactions.Query.TxIdIntraDay.Ascending);

                if (allTransactions.Query.Load())
                {
                    var dayCounter = 0;
                    var tmpClosingBalanceDate = DateTime.MinValue;

                    foreach (var item in allTransactions)
                    {
                        // Rows are grouped by the calendar date of BookingDate, and the counter
                        // restarts at the first row of each date.
                        if (item.BookingDate.GetSafeDateTime().Date != tmpClosingBalanceDate.Date)
                        {
                            tmpClosingBalanceDate = item.BookingDate.Value.Date;
                            dayCounter = 0;
                        }

                        dayCounter++;

                        // A running sum starting from 0 at the oldest row. Example: day one with
                        // amounts 100 and -30, then day two with 50, gives ClosingBalance 100, 70,
                        // 120 and TxIdIntraDay 1, 2, 1.
                        tmpClosingBalance += item.Amount.GetSafeDecimal();

                        item.ClosingBalance = tmpClosingBalance;
                        item.TxIdIntraDay = dayCounter;
                    }

                    // All changed rows are written in one collection save.
                    allTransactions.Save();

                    accountBalance = (double)tmpClosingBalance;
                }

                // The account balance is updated even when the account has no rows, then with 0,
                // stamped with the time taken at the start of the method.
                Account.UpdateAccountBalance(kindOfDB, accountId, tmpClosingBalance, accountBalanceDateTime);

                return true;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Deletes transactions by account and guids
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="accountId"></param>
        /// <param name="guids"></param>
        /// <param name="accountBalance"></param>
        /// <param name="accountBalanceDateTime"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static bool DeleteTransactions(KindOfDB kindOfDB, Guid accountId, Guid[] guids, out double accountBalance, out DateTime accountBalanceDateTime)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            accountBalance = 0;
            accountBalanceDateTime = DateTime.Now;

            try
            {
                // build string array of guids for "in" selector
                var ids = new string[guids.GetLength(0)];
                // The ids are turned into strings for the In filter.
                for (var i = 0; i < guids.GetLength(0); i++)
                {
                    ids[i] = guids[i].ToString();
                }

                // delete transactions
                var delTransactions = new AccountTransactionCollection(kindOfDB, DbOpenMode.ReadWrite);
                // Restricting to accountId means ids belonging to other accounts are ignored.
                delTransactions.Query.Where(delTransactions.Query.AccountId == accountId);
                delTransactions.Query.Where(delTransactions.Query.AccountTransactionId.In(ids));
                if (delTransactions.Query.Load())
                {
                    delTransactions.MarkAllAsDeleted();
                    delTransactions.Save();
                }

                // Recalculate the balance
                RecalcBalance(kindOfDB, accountId, out accountBalance, out accountBalanceDateTime);

                // Returns true even when none of the ids matched. Balances and per-day ids are
                // recalculated either way, and a recalculation failure is only visible through
                // LastErrorMessage.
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
        /// Deletes all intraday and later transactions of an account
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="accountId"></param>
        /// <right>public</right>
        public static void DeleteIntradayTransactions(KindOfDB kindOfDB, Guid accountId)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;

            try
            {
                // delete intraday and preboking transactions
                var delTransactions = new AccountTransactionCollection(kindOfDB, DbOpenMode.ReadWrite);

                delTransactions.Query.Where(delTransactions.Query.AccountId == accountId);

                // BookingFlag from IntraDay (2) upward covers IntraDay, PreBooking, Planned and
                // Information rows, so only Booked rows remain.
                delTransactions.Query.Where(delTransactions.Query.BookingFlag >= (int)TransactionType.IntraDay);

                if (delTransactions.Query.Load())
                {
                    delTransactions.MarkAllAsDeleted();

                    delTransactions.Save();
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged. LastErrorMessage stays empty, and nothing is returned or
                // thrown.
                Utilities.LogException(ex);
            }
        }

        /// <summary>
        /// Checks account transactions collection and marks invalid collection members as deletable
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="openMode"></param>
        /// <param name="accountId"></param>
        /// <param name="coll"></param>
        /// <param name="total"></param>
        /// <param name="deleted"></param>
        /// <param name="error"></param>
        /// <right>public</right>
        /// <returns></returns>
        public static bool CheckConsistency(KindOfDB kindOfDB, DbOpenMode openMode, Guid? accountId, out AccountTransactionCollection coll, out int total, out int deleted, out string error)
        {
            // Initialize result values
            total = 0;
            deleted = 0;
            error = string.Empty;

            // coll is handed back to the caller. Duplicates are only marked as deleted in it, and
            // nothing leaves the database until the caller saves coll.
            coll = new AccountTransactionCollection(kindOfDB, openMode);
            // Equals DateTime.MinValue. Rows with that booking date are always marked for
            // deletion.
            var baseDate = new DateTime(1, 1, 1);

            try
            {
                coll.Query.Where(coll.Query.AccountId == accountId);
                if (coll.Query.Load())
                {
                    // total counts every loaded row of the account. When nothing loads, total and
                    // deleted stay 0 and the result is still true.
                    total = coll.Count;

                    var tmpTransactionHashString = string.Empty;
                    var tmpTransactionHashStringFilterBookingText = string.Empty;
                    var tmpTransactionHashStringFilterStatementNumber = string.Empty;
                    var tmpTransactionHashStringFilterStatementNumberIntra = string.Empty;
                    var tmpTransactionHashStringFilterTxIdBank = string.Empty;
                    var tmpTransactionHashStringFilterTxIdBankIntraDay = string.Empty;
                    var tmpList = new List<string>();
                    var tmpList2 = new List<string>();
                    var tmpList3 = new List<string>();
                    var tmpList4 = new List<string>();
                    var tmpList5 = new List<string>();
                    var tmpList6 = new List<string>();
                    var tmpList7 = new List<AccountTransaction>();

                    var isDeleted = false;

                    #region ConsistencyCheck with Hash

                    // Orders rows newest date first, then TxIdBank and StatementNumber descending,
                    // then TxIdIntraDay ascending with null as 0. This order decides which of two
                    // duplicates is seen first and kept.
                    List<AccountTransaction> accountTransactionCollection = coll.OrderByDescending(x => x.BookingDate).ThenByDescending(x => x.TxIdBank).ThenByDescending(x => x.StatementNumber).ThenBy(x => x.TxIdIntraDay ?? 0).ToList();
                    
                    DateTime? blockDate = null;

                    var dateGroupBuffer = new List<AccountTransaction>();
                    var dateGroups = new List<List<AccountTransaction>>();

                    // Splits the sorted rows into runs of equal BookingDate. Duplicates are only
                    // searched within one date, so a run of a single row is dropped.
                    foreach (var item in accountTransactionCollection)
                    {
                        if(item.BookingDate == baseDate)
                        {
                            tmpList7.Add(item);
                        }
                        else
                        {
                            if(!blockDate.HasValue)
                            {
                                blockDate = item.BookingDate;
                            }

                            if(blockDate != item.BookingDate)
                            {
                                if(dateGroupBuffer.Count > 1)
                                {
                                    dateGroups.Add(dateGroupBuffer);
                                }

                                blockDate = item.BookingDate;
                                dateGroupBuffer = new List<AccountTransaction>();
                            }

                            dateGroupBuffer.Add(item);
                        }
                    }

                    // Adds the final run, which the loop cannot close itself.
                    if(dateGroupBuffer.Count > 1)
                    {
                        dateGroups.Add(dateGroupBuffer);
                    }

                    foreach (var accTrx in dateGroups)
                    {
                        // Each date group starts with empty hash lists, so matches never cross
                        // dates.
                        tmpList = new List<string>();
                        tmpList2 = new List<string>();
                        tmpList3 = new List<string>();
                        tmpList4 = new List<string>();
                        tmpList5 = new List<string>();
                        tmpList6 = new List<string>();

                        foreach (AccountTransaction item in accTrx)
                        {
                            // Six keys are computed per row; an empty key means its filter does
                            // not apply and the check is skipped.
                            tmpTransactionHashString = item.CalcHashForConsistencyCheck();
                            tmpTransactionHashStringFilterBookingText = item.CalcHashForConsistencyCheck(ConsistencyCheckFilter.BookingText);
                            tmpTransactionHashStringFilterStatementNumber = item.CalcHashForConsistencyCheck(ConsistencyCheckFilter.StatementNumber);
                            tmpTransactionHashStringFilterStatementNumberIntra = item.CalcHashForConsistencyCheck(ConsistencyCheckFilter.StatementNumberIntra);
                            tmpTransactionHashStringFilterTxIdBank = item.CalcHashForConsistencyCheck(ConsistencyCheckFilter.TxIdBank);
                            tmpTransactionHashStringFilterTxIdBankIntraDay = item.CalcHashForConsistencyCheck(ConsistencyCheckFilter.TxIdBankIntraDay);

                            // Checks run from the strongest key down and stop at the first one
                            // that marks the row. A key found again is removed from its list
                            // rather than kept, so matches pair up: three identical rows in one
                            // date give keep, delete, keep, because the second row's match empties
                            // the list before the third.
                            isDeleted = false;

                            // Default
                            if (!isDeleted && !string.IsNullOrEmpty(tmpTransactionHashString))
                            {
                                // not present, create
                                if (tmpList.IndexOf(tmpTransactionHashString) != -1)
                                {
                                    // remove hash if present again, we need to delete this ...
                                    tmpList.Remove(tmpTransactionHashString);

                                    isDeleted = true;
                                }
                                else
                                {
                                    tmpList.Add(tmpTransactionHashString);
                                }
                            }

                            // bank transaction id with intraday id
                            if (!isDeleted && !string.IsNullOrEmpty(tmpTransactionHashStringFilterTxIdBankIntraDay))
                            {
                                // Same pairing rule for the key made of bank id plus intraday id:
                                // a repeat marks the row.
                                if (tmpList6.IndexOf(tmpTransactionHashStringFilterTxIdBankIntraDay) != -1)
                                {
                                    tmpList6.Remove(tmpTransactionHashStringFilterTxIdBankIntraDay);

                                    isDeleted = true;
                                }
                                else
                                {
                                    tmpList6.Add(tmpTransactionHashStringFilterTxIdBankIntraDay);
                                }
                            }
                            
                            // bank transaction id
                            if (!isDeleted && !string.IsNullOrEmpty(tmpTransactionHashStringFilterTxIdBank))
                            {
                                // A repeated bank-id key only toggles tmpList5 and never marks a
                                // row by itself. tmpList5 is also consulted by the
                                // statement-number check below.
                                if (tmpList5.IndexOf(tmpTransactionHashStringFilterTxIdBank) != -1)
                                {
                                    tmpList5.Remove(tmpTransactionHashStringFilterTxIdBank);
                                }
                                else
                                {
                                    tmpList5.Add(tmpTransactionHashStringFilterTxIdBank);
                                }
                            }

                            // account statement number with intraday id
                            if (!isDeleted && !string.IsNullOrEmpty(tmpTransactionHashStringFilterStatementNumberIntra))
                            {
                                // Statement number plus intraday id: a repeat marks the row.
                                if (tmpList4.IndexOf(tmpTransactionHashStringFilterStatementNumberIntra) != -1)
                                {
                                    tmpList4.Remove(tmpTransactionHashStringFilterStatementNumberIntra);

                                    isDeleted = true;
                                }
                                else
                                {
                                    tmpList4.Add(tmpTransactionHashStringFilterStatementNumberIntra);
                                }
                            }

                            // account statbement number
                            if (!isDeleted && !string.IsNullOrEmpty(tmpTransactionHashStringFilterStatementNumber))
                            {
                                // not present, create
                                if (tmpList3.IndexOf(tmpTransactionHashStringFilterStatementNumber) != -1)
                                {
                                    // remove hash if present again, we need to delete this ...
                                    tmpList3.Remove(tmpTransactionHashStringFilterStatementNumber);
                                }
                                else
                                {
                                    tmpList3.Add(tmpTransactionHashStringFilterStatementNumber);
                                }

                                // After tmpList3 is toggled, the row is marked when its
                                // statement-number key is present in tmpList5, the list of bank-id
                                // keys.
                                if (!isDeleted && tmpList5.IndexOf(tmpTransactionHashStringFilterStatementNumber) != -1)
                                {
                                    tmpList5.Remove(tmpTransactionHashStringFilterStatementNumber);
                                    isDeleted = true;
                                }
                            }

                            // booking text only
                            if (!isDeleted && !string.IsNullOrEmpty(tmpTransactionHashStringFilterBookingText))
                            {
                                // not present, create
                                if (tmpList2.IndexOf(tmpTransactionHashStringFilterBookingText) != -1)
                                {
                                    // remove hash if present again, we need to delete this ...
                                    tmpList2.Remove(tmpTransactionHashStringFilterBookingText);
                                }
                                else
                                {
                                    // A repeated booking-text key only toggles tmpList2 and never
                                    // marks a row for deletion.
                                    tmpList2.Add(tmpTransactionHashStringFilterBookingText);
                                }
                            }

                            if (isDeleted)
                            {
                                // Marked rows join the MinValue-dated rows collected earlier.
                                tmpList7.Add(item);
                            }
                        }
                    }

                    #endregion

                    // deleted ends up equal to the number of rows marked here.
                    foreach (var tmp in tmpList7)
                    {
                        // mark for deletion
                        tmp.MarkAsDeleted();

                        // inc counter
                        deleted++;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                error = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Copies all transactions from one account to another one
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="mergingAccountId"></param>
        /// <param name="withAccountId"></param>
        /// <right>public</right>
        public static void MergeAccountTransaction(KindOfDB kindOfDB, Guid mergingAccountId, Guid withAccountId)
        {
            // Reset
            UserContext.Instance.LastErrorMessage = string.Empty;

            try
            {
                // Transfer all transactions of with to merging account
                var copyTrans = new AccountTransactionCollection(kindOfDB, DbOpenMode.ReadWrite);

                // Every row of withAccountId moves to mergingAccountId by changing AccountId and
                // saving the collection; balances and per-day ids are not recalculated. The
                // mandator binding for withAccountId is then updated with false for
                // UserContext.Instance.CurrentMandatorId, even when there were no rows to move.
                copyTrans.Query.Where(copyTrans.Query.AccountId == withAccountId);

                if (copyTrans.Query.Load())
                {
                    foreach (var item in copyTrans)
                    {
                        item.AccountId = mergingAccountId;
                    }

                    copyTrans.Save();
                }

                // update all assignments
                AccountPerMandator.BindAccountPerMandator(withAccountId,
                    UserContext.Instance.CurrentMandatorId, false);
            }
            catch (Exception ex)
            {
                // A failure is logged and reported only through LastErrorMessage. Rows already
                // saved before the failure stay under mergingAccountId.
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
            }
        }

        #endregion
    }
}
