/*
 * Tracks the UserData schema version as rows holding a version number and a migration date.
 * GetMajorVersion reads the highest stored number. UpdateVersion appends a new row after
 * DalDBManager has closed all open connections. Keys are Guids generated on the client. The usual
 * load, delete and retry-save members work on a single row by that Guid.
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
    [Serializable, XmlType("Version"), DataContract, DebuggerDisplay("Data = {Debug}")]
    public class Version : esVersion
    {
        /// <summary>
        /// Selects MAX(Version) into this entity instead of loading whole rows, so the single
        /// result lands in the Version property. An empty table or a null maximum gives 0.
        /// </summary>
        public static int GetMajorVersion()
        {
            Version nVersion = new Version(KindOfDB.UserData);


            nVersion.Query.Select(nVersion.Query.Version.Max());

            if (nVersion.Query.Load())
            {
                if (nVersion.Version != null)
                    return nVersion.Version.Value;
            }

            return 0;
        }


        /// <summary>
        /// Appends a row with the given number and the local time as MigrationDate. Every exception
        /// inside the try is caught and reported only by returning false; nothing is logged and
        /// LastErrorMessage is not set.
        /// </summary>
        public static bool UpdateVersion(int versionNumber)
        {
            // Runs before the try block, so an exception from closing connections is not turned
            // into false and reaches the caller.
            DalDBManager.CloseAllConnections();

            try
            {
                Version tmp = new Version(KindOfDB.UserData, DbOpenMode.ReadWrite);

                tmp.AddNew();
                tmp.Version = versionNumber;
                tmp.MigrationDate = DateTime.Now;

                tmp.Save();

                return true;
            }
            catch (Exception ex)
            {
                ex.Source = ex.Source;
                return false;
            }
        }

        /// <summary>
        /// Whether to retry the operations if deadlock occurs.
        /// </summary> 
        public bool RetryOperations = true;


        #region Constructors

        public Version()
        {
        }

        public Version(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

        public Version(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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
            // Keys are Guids created here, so a new row has a unique VersionId before it is saved
            // and needs no value from the database.
            this.VersionId = Guid.NewGuid();
        }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        public override esEntity CreateInstance()
        {
            return new Version();
        }

        #region Save()
        /// <summary>
        /// Save method that calls the base class with assigned Retry.  If it fails
        /// for whatever reason, it will retry the save operation. May override for
        /// rules and transactional control.
        /// </summary>
        public override void Save()
        {
            // The flag makes a Save re-entered from SaveEntityWithRetry go straight to base.Save.
            // It is reset in finally even when the save fails.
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
        #endregion AddNew & Save

        #region Load

        /// <summary>
        /// Loads one row by its Guid key and returns null when the row is missing or the load
        /// throws. LastErrorMessage is cleared first, so it is set only in the exception case,
        /// which is also logged.
        /// </summary>
        public static Version Load(Guid versionId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = "";

            Version tmp = new Version(KindOfDB.UserData, dbOpenMode);

            try
            {
                if (tmp.LoadByPrimaryKey(versionId))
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
        /// Loads the row read-write, then marks it deleted and saves it. A missing row sets
        /// LastErrorMessage to Strings.String1 and returns false. An exception stores its message,
        /// is logged, and returns false.
        /// </summary>
        public static bool Delete(Guid versionId)
        {
            UserContext.Instance.LastErrorMessage = "";

            Version tmp = new Version(KindOfDB.UserData, DbOpenMode.ReadWrite);

            try
            {
                if (tmp.LoadByPrimaryKey(versionId))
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
        /// Deletes by key without a prior read: AcceptChanges makes the key-only entity count as a
        /// stored row before MarkAsDeleted. Exceptions are not caught, and the parameterless
        /// constructor sets no DalDBManager connection.
        /// </summary>
        public static void DeleteOptimistic(Guid versionId)
        {
            Version tmp = new Version();

            tmp.VersionId = versionId;

            tmp.AcceptChanges();

            tmp.MarkAsDeleted();
            tmp.Save();

        }

        /// <summary>
        /// Same as the overload above, but it calls the base Save overload that takes an access
        /// type, not the parameterless Save overridden in this class.
        /// </summary>
        public static void DeleteOptimistic(Guid versionId, esSqlAccessType sqlAccessType)
        {
            Version tmp = new Version();

            tmp.VersionId = versionId;

            tmp.AcceptChanges();

            tmp.MarkAsDeleted();
            tmp.Save(sqlAccessType);

        }
        #endregion Deletes

        #region Implicit stuff

        public static implicit operator VersionProxyStub(Version entity)
        {
            return new VersionProxyStub(entity);
        }
        #endregion Implicit stuff
    }
}
