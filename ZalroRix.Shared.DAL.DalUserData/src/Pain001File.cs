/*
 * Stores Pain001 payment files, one row per message identification with its transaction count,
 * control sum, target clearing number and raw XML bytes. AddFile writes a new row to the UserData
 * database. The lookups return the row or its XML content only when exactly one row matches.
 * Delete by database and key removes the file together with the Pain002 file that has the same
 * message identification, but only if no Pain001BLevel rows refer to it. Saves use
 * DalDBManager.SaveEntityWithRetry unless RetryOperations is false.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Encapsulates the 'Pain001File' table
    /// </summary>

    [Serializable, DebuggerDisplay("Data = {Debug}"), DataContract, XmlType("Pain001File")]
    public class Pain001File : esPain001File
    {
        //NOTE: default behavior for save with retry is active by default 
        //and try to realize the save with retry operation. If the property RetryOperations is set to false the save is executed without retry.

        public bool RetryOperations = true;

        /// <summary>
        /// Cache for the child Pain001BLevel collection. It is filled on the first read of
        /// Pain001BLevelCollectionByPain001FileId and cleared only by assigning null to that
        /// property.
        /// </summary>
        private Pain001BLevelCollection _Pain001BLevelCollectionByPain001FileId;

        #region Static Quick Access Methods
        /// <summary>
        /// Returns the Guid of the new entry for the pain001 file.
        /// </summary>
        /// <param name="painId">PainId of the pain001 file.</param>
        /// <param name="created">Pain file creation date.</param>
        /// <param name="nbOfTxs">Number of Ctrl-Txs.</param>
        /// <param name="ctrlSum">ControlSum of the Ctrl-Txs.</param>
        /// <param name="valnerelClearingNo">Clearing number of the debitor bank to send the pain file to.</param>
        /// <param name="xmlStream">Content of the xml pain file.</param>
        /// <returns></returns>
        public static Guid AddFile(string painId, DateTime created, int nbOfTxs, decimal ctrlSum, string valnerelClearingNo, Byte[] xmlStream)
        {
            // Creates and saves the row immediately through the retry-aware Save. The cast on the
            // return succeeds because AddNew assigned the key. painId is stored as MsgId, the
            // value later used as the message identification by GetPain001FileContent and Delete.
            Pain001File pain001File = new Pain001File(KindOfDB.UserData, DbOpenMode.ForWriting);
            pain001File.AddNew();
            pain001File.MsgId = painId;
            pain001File.Created = created;
            pain001File.NbOfTxs = nbOfTxs;
            pain001File.CtrlSum = ctrlSum;
            pain001File.ValnerelClearingNo = valnerelClearingNo;
            pain001File.XmlData = xmlStream;
            pain001File.Save();

            return (Guid)pain001File.Pain001FileId;
        }


        /// <summary>
        /// Returns pain 001 file content.
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="messageIdentification"></param>
        /// <returns></returns>
        public static Byte[] GetPain001FileContent(KindOfDB kindOfDB, string messageIdentification)
        {
            Byte[] pain001FileContent = null;

            Pain001FileCollection pain001FileCollection = new Pain001FileCollection(kindOfDB);

            pain001FileCollection.Query.Where(pain001FileCollection.Query.MsgId.Equal(messageIdentification));

            // Returns null when no row or several rows have this MsgId. Only the duplicate case is
            // logged, so a missing file leaves no log entry.
            if (pain001FileCollection.Query.Load())
            {
                if (pain001FileCollection.Count == 1)
                {
                    pain001FileContent = pain001FileCollection[0].XmlData;
                }
                else
                {
                    string message = string.Format("Pain001File: More than one entry with the MessageIdentification \"{0}\" exists!", messageIdentification);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DAL, message);
                }
            }

            return pain001FileContent;
        }

        /// <summary>
        /// Returns the entry for the Pain001File with the given pain001FileId.
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="pain001FileId"></param>
        /// <returns></returns>
        public static Pain001File Get(KindOfDB kindOfDB, Guid pain001FileId)
        {
            Pain001File pain001File = null;

            Pain001FileCollection pain001FileCollection = new Pain001FileCollection(kindOfDB);

            pain001FileCollection.Query.Where(pain001FileCollection.Query.Pain001FileId.Equal(pain001FileId));

            // Null unless exactly one row has the key, and nothing is logged in either case.
            if (pain001FileCollection.Query.Load() && pain001FileCollection.Count == 1)
            {
                pain001File = pain001FileCollection[0];
            }

            return pain001File;
        }


        /// <summary>
        /// Deletes the pain001File and the pain002 file with the same message identification, if no dependent pain001BLevel entries exist.
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="pain001FileId"></param>
        /// <returns></returns>
        public static bool Delete(KindOfDB kindOfDB, Guid pain001FileId)
        {
            // Any dependent Pain001BLevel row blocks the delete. GetByPain001FileId returns null
            // when none exist, and the test below treats that like an empty collection. An
            // exception from LoadByPrimaryKey is not caught in this method.
            Pain001BLevelCollection pain001BLevelCollection = Pain001BLevel.GetByPain001FileId(kindOfDB, pain001FileId);

            if ((pain001BLevelCollection == null) || (pain001BLevelCollection.Count == 0))
            {
                Pain001File pain001File = new Pain001File(kindOfDB, DbOpenMode.ForWriting);

                if (pain001File.LoadByPrimaryKey(pain001FileId))
                {
                    try
                    {
                        // MsgId is read before the row is marked deleted and saved, so it is still
                        // available for removing the matching Pain002 file.
                        string messageIdentification = pain001File.MsgId;

                        pain001File.MarkAsDeleted();
                        pain001File.Save();

                        // Runs after the Pain001File row has already been saved as deleted. If
                        // this call throws, the method returns false even though that row is gone.
                        Pain002File.DeleteByMessageIdentification(kindOfDB, messageIdentification);
                    }
                    catch (Exception ex)
                    {
                        UserContext.Instance.LastErrorMessage = ex.Message;
                        Utilities.LogException(ex);
                        return false;
                    }
                }
            }

            // Also reached when dependents exist or the key is unknown, so true does not mean a
            // row was deleted. False comes only from an exception caught around the delete.
            return true;
        }

        #endregion // Static Quick Access Methods

        #region Constructors
        public Pain001File()
        {
        }

        /// <summary>
        /// Connects for reading only. The write paths in this file pass DbOpenMode.ForWriting
        /// through the next overload.
        /// </summary>
        public Pain001File(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ForReading);
        }

        public Pain001File(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion // Constructors

        #region Members & Properties
        /// <summary>
        /// Creates new entry and sets new guid.
        /// </summary>
        public virtual void AddNew()
        {
            // Only assigns a fresh Guid as the primary key. AddFile sets the other columns
            // afterwards.
            this.Pain001FileId = Guid.NewGuid();
        }

        [DebuggerBrowsableAttribute(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        #endregion // Members & Properties

        #region Overridden database access methods
        /// <summary>
        /// Factory the EntitySpaces base uses to create new entities of this subclass.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new Pain001File();
        }

        public override void Save()
        {
            // The flag is cleared while DalDBManager.SaveEntityWithRetry runs, so any Save call on
            // this entity during that time goes to base.Save instead of re-entering the retry
            // path. The finally restores the flag even when the save throws.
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

        #endregion // Overridden database access methods

        #region Quick Access Methods

        /// <summary>
        /// Loads one UserData row by key. A null result with an empty LastErrorMessage means the
        /// key was not found. Null with a message means an exception was caught and logged.
        /// </summary>
        public static Pain001File Load(Guid pain001FileId, DbOpenMode dbOpenMode = DbOpenMode.ForReading)
        {
            UserContext.Instance.LastErrorMessage = "";

            Pain001File pain001File = new Pain001File(KindOfDB.UserData, dbOpenMode);

            try
            {
                if (pain001File.LoadByPrimaryKey(pain001FileId))
                {
                    return pain001File;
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

        /// <summary>
        /// Unlike Delete(KindOfDB, Guid), this overload neither checks for dependent Pain001BLevel
        /// rows nor removes the Pain002 file. It returns false with Strings.String1 when the key is
        /// absent, or with the exception text on failure.
        /// </summary>
        public static bool Delete(Guid pain001FileId)
        {
            UserContext.Instance.LastErrorMessage = "";

            Pain001File pain001File = new Pain001File(KindOfDB.UserData, DbOpenMode.ForWriting);

            try
            {
                if (pain001File.LoadByPrimaryKey(pain001FileId))
                {
                    pain001File.MarkAsDeleted();
                    pain001File.Save();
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
        /// Deletes by key without reading the row. AcceptChanges makes the key-only entity count as
        /// unchanged, and MarkAsDeleted then turns it into a delete. No connection is set through
        /// DalDBManager, and exceptions propagate to the caller.
        /// </summary>
        public static void DeleteOptimistic(Guid pain001FileId)
        {
            Pain001File pain001File = new Pain001File();
            pain001File.Pain001FileId = pain001FileId;
            pain001File.AcceptChanges();
            pain001File.MarkAsDeleted();
            pain001File.Save();
        }


        /// <summary>
        /// Same steps as above, but it saves through Save(esSqlAccessType) rather than the
        /// overridden parameterless Save; this class does not override that overload.
        /// </summary>
        public static void DeleteOptimistic(Guid pain001FileId, esSqlAccessType sqlAccessType)
        {
            Pain001File pain001File = new Pain001File();
            pain001File.Pain001FileId = pain001FileId;
            pain001File.AcceptChanges();
            pain001File.MarkAsDeleted();
            pain001File.Save(sqlAccessType);
        }
        #endregion

        #region Query Logic
        /// <summary>
        /// Converts to Pain001FileProxyStub; used for WCF services.
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public static implicit operator Pain001FileProxyStub(Pain001File entity)
        {
            // Wraps the entity in a new WCF proxy stub wherever a Pain001File is used in place of
            // a Pain001FileProxyStub.
            return new Pain001FileProxyStub(entity);
        }
        #endregion

        #region Esprefetch Methods

        /// <summary>
        /// Prefetch description for loading Pain001BLevel children in bulk, joined on the
        /// single-part Pain001FileId column on both sides. PropertyName matches the name handled in
        /// CreateCollectionForPrefetch.
        /// </summary>
        public static esPrefetchMap Prefetch_Pain001BLevelCollectionByPain001FileId
        {
            get
            {
                esPrefetchMap map = new esPrefetchMap();
                map.PrefetchDelegate = Pain001BLevelCollectionByPain001FileId_Delegate;
                map.PropertyName = "Pain001BLevelCollectionByPain001FileId";
                map.MyColumnName = "Pain001FileId";
                map.ParentColumnName = "Pain001FileId";
                map.IsMultiPartKey = false;
                return map;
            }
        }

        /// <summary>
        /// Adds one join step to a prefetch chain. The first step creates a Pain001BLevelQuery as
        /// root. Each step inner-joins a fresh Pain001FileQuery on Pain001FileId and stores it in
        /// data.You for a further step to join from.
        /// </summary>
        static private void Pain001BLevelCollectionByPain001FileId_Delegate(esPrefetchParameters data)
        {
            Pain001FileQuery parent = new Pain001FileQuery(data.NextAlias());
            Pain001BLevelQuery me = data.You != null ? data.You as Pain001BLevelQuery : new Pain001BLevelQuery(data.NextAlias());

            if (data.Root == null)
            {
                data.Root = me;
            }

            data.Root.InnerJoin(parent).On(parent.Pain001FileId == me.Pain001FileId);
            data.You = parent;
        }
        #endregion

        #region ForeignKeys
        #region CollectionProperties
        /// <summary>
        /// Represents the collection of Pain001BLevel for ForeignKey ByPain001FileId.
        /// </summary>
        [XmlIgnore]
        public Pain001BLevelCollection Pain001BLevelCollectionByPain001FileId
        {
            get
            {
                // Built once per entity with this entity's connection name and string. SetPostSave
                // registers the collection to be saved after the file row.
                if (this._Pain001BLevelCollectionByPain001FileId == null)
                {
                    this._Pain001BLevelCollectionByPain001FileId = new Pain001BLevelCollection();
                    this._Pain001BLevelCollectionByPain001FileId.es.Connection.Name = this.es.Connection.Name;
                    this._Pain001BLevelCollectionByPain001FileId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    this.SetPostSave("Pain001BLevelCollectionByPain001FileId", this._Pain001BLevelCollectionByPain001FileId);

                    // The children are queried only when a key exists and lazy loading is enabled.
                    // The key is recorded under Pain001FileId in fks whenever it is present.
                    if (this.Pain001FileId != null)
                    {
                        if (!this.es.IsLazyLoadDisabled)
                        {
                            this._Pain001BLevelCollectionByPain001FileId.Query.Where(this._Pain001BLevelCollectionByPain001FileId.Query.Pain001FileId == this.Pain001FileId);
                            this._Pain001BLevelCollectionByPain001FileId.Query.Load();
                        }

                        this._Pain001BLevelCollectionByPain001FileId.fks.Add("Pain001FileId", this.Pain001FileId);
                    }
                }

                return this._Pain001BLevelCollectionByPain001FileId;
            }
            set
            {
                // Only null is accepted; any other value throws. Null drops the cache and its
                // post-save registration, so the next read queries again.
                if (value != null) throw new Exception("'value' Must be null");

                if (this._Pain001BLevelCollectionByPain001FileId != null)
                {
                    this.RemovePostSave("Pain001BLevelCollectionByPain001FileId");
                    this._Pain001BLevelCollectionByPain001FileId = null;

                }
            }
        }

        #endregion

        #region Protected - ForeignKey Members

        /// <summary>
        /// Maps a prefetch property name to its collection. Only
        /// Pain001BLevelCollectionByPain001FileId is known, and reading it runs the lazy getter.
        /// Other names return null.
        /// </summary>
        protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
        {
            esEntityCollectionBase coll = null;

            switch (name)
            {
                case "Pain001BLevelCollectionByPain001FileId":
                    coll = this.Pain001BLevelCollectionByPain001FileId;
                    break;
                default:
                    break;
            }

            return coll;
        }

        #endregion

        #region Protected - HierarchicalProperties Members

        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();

            // Exposes the Pain001BLevel child collection as this entity's one hierarchical
            // property, with a new Pain001BLevel as its item template.
            props.Add(new esPropertyDescriptor(this, "Pain001BLevelCollectionByPain001FileId", typeof(Pain001BLevelCollection), new Pain001BLevel()));

            return props;
        }

        #endregion						
        #endregion
    }
}
