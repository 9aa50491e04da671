/*
 * Manages rows that link a document id to a file id, each row keyed by that pair, and reads and
 * writes them through EntitySpaces on the Paliveo database. Static helpers create, look up, copy
 * and delete these links. DeleteAssignments removes every link of a document and then deletes each
 * file that no other document still links to. Save goes through DalDBManager's retry helper unless
 * RetryOperations is false, and the two Up-To properties lazily load the linked document and file
 * on this entity's own connection. Load, Delete and DeleteAssignments report failure through
 * UserContext.Instance.LastErrorMessage together with a null or false result instead of throwing.
 */
using System;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// The DebuggerDisplay attribute reads the Debug property overridden further down.
    /// </summary>
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
    [DataContract]
    [XmlType("EDocDocumentFile")]
    public class EDocDocumentFile : esEDocDocumentFile
    {
        /// <summary>
        /// The datalayer will call Save() retrying any database operations that fail. 
        /// This functionality can be turned off at user request.
        /// It defaults to true.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Opens a read-write Paliveo connection, sets both keys, and saves at once through the
        /// Save override below; the returned entity is the saved row.
        /// </summary>
        public static EDocDocumentFile CreateRelation(Guid documentId, Guid fileId)
        {
            EDocDocumentFile edf = new EDocDocumentFile(KindOfDB.Paliveo, DbOpenMode.ReadWrite);
            edf.AddNew();
            edf.DocumentId = documentId;
            edf.FileId = fileId;
            edf.Save();
            return edf;
        }

        /// <summary>
        /// Returns null, not an empty collection, when Query.Load returns false, so callers test
        /// for null before Count. The open mode is passed through; DeleteAssignments asks for
        /// ReadWrite because it saves the returned collection.
        /// </summary>
        public static EDocDocumentFileCollection GetCollectionFromDocumentId(Guid documentId, DbOpenMode dbOpenMode)
        {
            EDocDocumentFileCollection coll = new EDocDocumentFileCollection(KindOfDB.Paliveo, dbOpenMode);
            coll.Query.Where(coll.Query.DocumentId.Equal(documentId));
            if (coll.Query.Load())
            {
                return coll;
            }
            return null;
        }

        /// <summary>
        /// Unlike the document lookup, this uses the one-argument constructor and so opens with
        /// DbOpenMode.Default; DeleteAssignments only reads the result to test whether a file is
        /// still linked.
        /// </summary>
        public static EDocDocumentFileCollection GetCollectionFromFileId(Guid fileId)
        {
            EDocDocumentFileCollection coll = new EDocDocumentFileCollection(KindOfDB.Paliveo);
            coll.Query.Where(coll.Query.FileId.Equal(fileId));
            if (coll.Query.Load())
            {
                return coll;
            }
            return null;
        }

        /// <summary>
        /// Returns true once the links are removed. It returns false with DataCouldNotBeDeleted
        /// when the document has no links, and false with the exception message, after logging,
        /// when any step throws. Example: document D is linked to files F1 and F2, and F2 is also
        /// linked to document E. Both D rows are deleted; F1 has no row left and is deleted through
        /// EDocFile.DeleteEDocFile, while F2 still has E's row and is kept.
        /// </summary>
        public static bool DeleteAssignments(Guid documentId)
        {
            // Cleared first so a message left over from an earlier call can't be read as this
            // call's failure.
            UserContext.Instance.LastErrorMessage = string.Empty;
            try
            {
                EDocDocumentFileCollection coll = GetCollectionFromDocumentId(documentId, DbOpenMode.ReadWrite);
                if (coll != null && coll.Count > 0)
                {
                    // Cache all fileIds to delete them after deleting the assoiations        
                    Guid[] fileIds = new Guid[coll.Count];
                    int count = 0;
                    foreach (EDocDocumentFile edf in coll)
                    {
                        // A link without a FileId makes .Value throw before anything is deleted;
                        // the catch below then returns false.
                        fileIds[count] = edf.FileId.Value;
                        count++;
                    }

                    // Delete all assoiation
                    coll.MarkAllAsDeleted();
                    // The links must be saved as deleted before the loop below runs; otherwise
                    // each file would still find this document's own row and would never count as
                    // unlinked.
                    coll.Save();

                    // Delete all assisoated file after deleting the assoiation
                    foreach (Guid fileId in fileIds)
                    {
                        // Check if this file is still assigned to another document
                        EDocDocumentFileCollection coll2 = GetCollectionFromFileId(fileId);
                        // Null and zero rows both mean that no row links the file any more.
                        if (coll2 == null || coll2.Count == 0)
                        {
                            // File is no longer assigned. Delete it also
                            EDocFile.DeleteEDocFile(fileId);
                        }
                    }
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = ZalroRix.Shared.DAL.DalUserData.Properties.Resources.DataCouldNotBeDeleted;
                    return false;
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

        public static void CopyAssignmentsFromDocument(Guid fromDocument, Guid toDocument)
        {
            EDocDocumentFileCollection fileCollection = GetCollectionFromDocumentId(fromDocument, DbOpenMode.ReadWrite);
            if (fileCollection != null)
            {
                foreach (EDocDocumentFile documentFile in fileCollection)
                {
                    EDocDocumentFile fileDest = new EDocDocumentFile(KindOfDB.Paliveo, DbOpenMode.ReadWrite);
                    DalDBManager.CopyValues(documentFile, fileDest, false);
                    // Set after CopyValues, so this id is the one saved, whatever the copy wrote
                    // to DocumentId.
                    fileDest.DocumentId = toDocument;
                    fileDest.Save();
                }
            }
        }

        /// <summary>
        /// Leaves the connection as the base class sets it. The two constructors below point it at
        /// a given database, the first one with DbOpenMode.Default.
        /// </summary>
        public EDocDocumentFile()
            : base()
        {
        }

        public EDocDocumentFile(KindOfDB kindOfDB)
            : base()
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Default);
        }

        public EDocDocumentFile(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
            : base()
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

        public virtual void AddNew()
        {
        }

        /// <summary>
        /// Overridden only to add RootHidden, so the debugger lists the base entries directly
        /// instead of showing them under a Debug node.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        /// <summary>
        /// Returns this derived type, not the base entity, so instances created through it keep
        /// this class's Save override.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new EDocDocumentFile();
        }

        /// <summary>
        /// While the retry helper runs, RetryOperations is false, so any Save call on this entity
        /// during that time goes straight to base.Save and does not start a nested retry. The
        /// finally block restores true even when every attempt throws. Setting the field to false
        /// yourself makes every Save a single base.Save.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                try
                {
                    RetryOperations = false;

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

        ///<summary>
        /// Loads a particular record from the database.  If it does not exist it will return a null object.
        ///</summary>
        public static EDocDocumentFile Load(Guid documentId, Guid fileId, DbOpenMode dbOpenMode = DbOpenMode.Default)
        {
            // Cleared first, so a null result with an empty message means no row has this key
            // pair, while null with a message means the load threw and was logged.
            UserContext.Instance.LastErrorMessage = "";
            EDocDocumentFile entity = new EDocDocumentFile(KindOfDB.Paliveo, dbOpenMode);
            try
            {
                if (entity.LoadByPrimaryKey(documentId, fileId))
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

        /// <summary>
        /// Loads the row on a read-write connection first and deletes it through the Save override.
        /// A missing row gives false with DataCouldNotBeDeleted; an exception gives false with its
        /// message after logging.
        /// </summary>
        public static bool Delete(Guid documentId, Guid fileId)
        {
            UserContext.Instance.LastErrorMessage = "";
            EDocDocumentFile entity = new EDocDocumentFile(KindOfDB.Paliveo, DbOpenMode.ReadWrite);
            try
            {
                if (entity.LoadByPrimaryKey(documentId, fileId))
                {
                    entity.MarkAsDeleted();
                    entity.Save();
                    return true;
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = ZalroRix.Shared.DAL.DalUserData.Properties.Resources.DataCouldNotBeDeleted;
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
        /// Deletes by key without reading the row first. It uses the parameterless constructor, so
        /// no database is chosen here, and exceptions reach the caller.
        /// </summary>
        public static void DeleteOptimistic(Guid documentId, Guid fileId)
        {
            var entity = new EDocDocumentFile
                {
                    DocumentId = documentId,
                    FileId = fileId
                };

            // For optimistc delete, we shouldn't load or auto load any fileds
            // -> call AcceptChanges() to clear "IsDirty" and prevent switching from optimistic delete to delete with casual obtimistic lock (All fields in the where clause)
            entity.AcceptChanges();            
            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <summary>
        /// Works like the overload above, except that Save(sqlAccessType) is a different overload
        /// from the parameterless Save override, so the RetryOperations path is not used.
        /// </summary>
        public static void DeleteOptimistic(Guid documentId, Guid fileId, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType)
        {
            var entity = new EDocDocumentFile
                {
                    DocumentId = documentId,
                    FileId = fileId
                };

            // For optimistc delete, we shouldn't load or auto load any fileds
            // -> call AcceptChanges() to clear "IsDirty" and prevent switching from optimistic delete to delete with casual obtimistic lock (All fields in the where clause)
            entity.AcceptChanges();        
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }

        ///<summary>
        /// Casting to the Proxy, specifically for Windows Communication Foundation or Remoting.
        ///</summary>
        public static implicit operator EDocDocumentFileProxyStub(EDocDocumentFile entity)
        {
            return new EDocDocumentFileProxyStub(entity);
        }
        #region Navigate Properties

        ///<summary>
        /// The one-ToOne association that retrieves a 
        /// One-To-One related esEDocDocument
        ///</summary>
        [XmlIgnore]
        public EDocDocument UpToEDocDocumentByDocumentId
        {
            get
            {
                // With lazy loading disabled, this returns null without querying, even if an
                // entity was set or cached earlier.
                if (es.IsLazyLoadDisabled)
                {
                    return null;
                }

                if (_UpToEDocDocumentByDocumentId == null)
                {
                    // Without a DocumentId nothing is cached, so a later read made after the id is
                    // set still runs the load.
                    if (this.DocumentId.HasValue)
                    {
                        _UpToEDocDocumentByDocumentId = new EDocDocument();

                        // The connection name and string are copied so the related row is read
                        // from the same database as this entity.
                        _UpToEDocDocumentByDocumentId.es.Connection.Name = es.Connection.Name;
                        _UpToEDocDocumentByDocumentId.es.Connection.ConnectionString = es.Connection.ConnectionString;

                        this.SetPreSave("UpToEDocDocumentByDocumentId", _UpToEDocDocumentByDocumentId);
                        _UpToEDocDocumentByDocumentId.Query.Where(_UpToEDocDocumentByDocumentId.Query.DocumentId == this.DocumentId);
                        // The new entity is cached whether or not the load found a row, so later
                        // reads return it without querying again.
                        _UpToEDocDocumentByDocumentId.Query.Load();
                    }
                }

                return _UpToEDocDocumentByDocumentId;
            }

            set
            {
                // The old pre-save entry is dropped first so that only the entity assigned now
                // stays registered. A null value clears both DocumentId and the cache; any other
                // value copies its DocumentId into this row.
                this.RemovePreSave("UpToEDocDocumentByDocumentId");

                if (value == null)
                {
                    this.DocumentId = default(System.Guid?); 
                    _UpToEDocDocumentByDocumentId = null;
                    return;
                }
                else
                {
                    this.DocumentId = value.DocumentId;		
                }

                _UpToEDocDocumentByDocumentId = value;
                this.SetPreSave("UpToEDocDocumentByDocumentId", _UpToEDocDocumentByDocumentId);
            }
        }

        ///<summary>
        /// The one-ToOne association that retrieves a 
        /// One-To-One related esEDocFile
        ///</summary>
        [XmlIgnore]
        public EDocFile UpToEDocFileByFileId
        {
            get
            {
                // Works like UpToEDocDocumentByDocumentId, but is keyed by FileId and loads an
                // EDocFile.
                if (es.IsLazyLoadDisabled)
                {
                    return null;
                }

                if (_UpToEDocFileByFileId == null)
                {
                    if (this.FileId.HasValue)
                    {
                        _UpToEDocFileByFileId = new EDocFile();

                        _UpToEDocFileByFileId.es.Connection.Name = es.Connection.Name;
                        _UpToEDocFileByFileId.es.Connection.ConnectionString = es.Connection.ConnectionString;

                        this.SetPreSave("UpToEDocFileByFileId", _UpToEDocFileByFileId);
                        _UpToEDocFileByFileId.Query.Where(_UpToEDocFileByFileId.Query.FileId == this.FileId);
                        _UpToEDocFileByFileId.Query.Load();
                    }
                }

                return _UpToEDocFileByFileId;
            }

            set
            {
                // Mirrors the document setter: null clears FileId and the cache, and any other
                // value copies its FileId here and becomes the new pre-save entry.
                this.RemovePreSave("UpToEDocFileByFileId");

                if (value == null)
                {
                    this.FileId = default(System.Guid?); 
                    _UpToEDocFileByFileId = null;
                    return;
                }
                else
                {
                    this.FileId = value.FileId;		
                }

                _UpToEDocFileByFileId = value;
                this.SetPreSave("UpToEDocFileByFileId", _UpToEDocFileByFileId);
            }
        }
        #endregion
    }
}
