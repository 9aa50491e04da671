/*
 * Entity class for client registration rows in the OLTP database, with static helpers that
 * register, load and delete them. RegistrateClient looks up the row for the current machine name.
 * If there is none, it inserts one while the number of rows stays below the licence count from the
 * lock manager. Instances built with a KindOfDB get their connection string from DalDBManager. The
 * parameterless Save goes through DalDBManager's retry helper, guarded by RetryOperations. Load
 * and Delete report errors through UserContext.LastErrorMessage instead of throwing.
 */
using System;
using System.Data;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.DAL.DalWelletro
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
	[System.Runtime.Serialization.DataContractAttribute]
	[System.Xml.Serialization.XmlType("ClientRegistration")]
	public class ClientRegistration : esClientRegistration
	{
        /// <summary>
        /// Inserts current machine name into Database if it doesn't exist yet.
        /// </summary>
        public static ClientRegistration RegistrateClient()
        {
            #region registration

            string thisMachineName = System.Environment .MachineName;
            ClientRegistrationCollection colClientRegistration = new ClientRegistrationCollection(KindOfDB.OLTP);
            // The filter matches on machine name only, so every user of the same machine maps to
            // the same row.
            colClientRegistration.Query.Where(colClientRegistration.Query.MachineName.Equal(thisMachineName));

            ClientRegistration currentClient = null;

            if (colClientRegistration.Query.Load())
            {
                // If several rows share the machine name, only the first one loaded is used.
                // LastAccess and LastUser change only on this object and nothing is saved here, so
                // the caller must call Save to persist them.
                currentClient = colClientRegistration[0];                
                currentClient.LastAccess = DateTime.Now;
                currentClient.LastUser = System.Environment.UserName;
            }
            else
            {
                // We don't have an entry with machinename in our (Network-)DB
                colClientRegistration = new ClientRegistrationCollection(KindOfDB.OLTP);
                // This second query is a single COUNT over MachineName, aliased as Count. Row 0 of
                // the collection therefore carries the total number of registrations rather than
                // an entity.
                colClientRegistration.Query.Select(colClientRegistration.Query.MachineName.Count().As("Count"));
                colClientRegistration.Query.Load();

                int entries = Convert.ToInt32(colClientRegistration[0].GetColumn("Count"));
                int maxLicenses = UserContext.Instance.LockManager.MaxLicenses;
                // Example: with 5 rows and MaxLicenses 5, the test 5 < 5 fails, no row is inserted
                // and the method returns null; with 4 rows this machine becomes the fifth.
                if (entries < maxLicenses)
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.INFO, LogManager.LogType.FILE, "Registrate Network-Client [" + thisMachineName + "]");
                    
                    ClientRegistration client = new ClientRegistration(KindOfDB.OLTP);
                    client.AddNew();
                    client.MachineName = thisMachineName;
                    client.LastAccess = DateTime.Now;
                    client.LastUser = System.Environment.UserName;
                    // This goes through the overridden Save, so the insert uses the retry helper.
                    client.Save();
                    currentClient = client;
                }
            }
            // Null means the machine had no row and no licence slot was free.
            return currentClient;

            #endregion
        }

        #region Delete and Get All
        /// <exclude></exclude>
        public static void DeleteRegistration(int id)
        {
            // Loads by id, marks the row deleted and saves through the retrying Save. Unlike
            // Delete, this method catches no exceptions.
            ClientRegistration client = new ClientRegistration(KindOfDB.OLTP);
                client.LoadByPrimaryKey(id);
                client.MarkAsDeleted();
                client.Save();
        }
        /// <exclude></exclude>
        public static ClientRegistrationCollection GetAll()
        {
            ClientRegistrationCollection colClientRegistration = new ClientRegistrationCollection(KindOfDB.OLTP);
            colClientRegistration.LoadAll();
            return colClientRegistration;
        }
        #endregion

        /// <exclude></exclude>
        public bool RetryOperations = true;

        #region Public Constructors
        /// <exclude></exclude>
        public ClientRegistration()
            :base()
        {
        }
        #endregion

        #region Public Methods
        /// <exclude></exclude>
        public ClientRegistration(KindOfDB kindOfDB)
            :base()
        {
            // Points this entity's connection at the database chosen by kindOfDB, in Normal open
            // mode; the parameterless constructor leaves the connection as the base sets it.
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Normal);
        }
        #endregion

        #region Public Methods
        /// <exclude></exclude>
        public ClientRegistration(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
            : base()
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion

        #region Initialize defaults
        /// <exclude></exclude>
        public virtual void AddNew()
        {
        }
        #endregion

        #region Debugger Display
        /// <summary>
        /// RootHidden makes the debugger show the debug view entries directly instead of under a
        /// Debug node.
        /// </summary>
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        /// <exclude></exclude>
        protected override esEntityDebuggerView[] Debug
        {
            get { return base.Debug; }        
        }
        #endregion

        /// <exclude></exclude>
        public override EntitySpaces.Core.esEntity CreateInstance()
        {
            // Uses the parameterless constructor, so instances created this way get no connection
            // string from DalDBManager.
            return new ClientRegistration();
        }

        #region DB Retry Methods

        /// <exclude></exclude>
        public override void Save()
        {
            // RetryOperations is cleared while SaveEntityWithRetry runs, so any Save call on this
            // entity during that time goes straight to base.Save and does not start another retry.
            // The finally block restores the flag even if the save throws.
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

        #region Public Static Methods

        #region LoadByPrimaryKey
        /// <exclude></exclude>
        public static ClientRegistration Load(int id, DbOpenMode dbOpenMode = DbOpenMode.Normal)
        {
            // The message is cleared first. A null result with an empty message then means not
            // found, and a null with text means an exception, which is also logged.
            UserContext.Instance.LastErrorMessage = "";
            ClientRegistration entity = new ClientRegistration(KindOfDB.OLTP, dbOpenMode);
            try
            {
                if (entity.LoadByPrimaryKey(id))
                {
                    return entity;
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
        #endregion

        #region DeleteByPrimaryKey
        /// <exclude></exclude>
        public static bool Delete(int id)
        {
            UserContext.Instance.LastErrorMessage = "";
            // Opens in ReadWrite mode, while Load defaults to Normal.
            ClientRegistration entity = new ClientRegistration(KindOfDB.OLTP, DbOpenMode.ReadWrite);
            try
            {
                if (entity.LoadByPrimaryKey(id))
                {
                    entity.MarkAsDeleted();
                    entity.Save();
                    return true;
                }
                else
                {
                    // When nothing is found, the method returns false with a message from Strings
                    // and writes nothing to the database.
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
        #endregion

        #region Optimistic Delete
        /// <exclude></exclude>
        public static void DeleteOptimistic(int id)
        {
            // Nothing is loaded: only Id is set, and AcceptChanges marks the entity as unchanged
            // so that MarkAsDeleted turns it into a delete by key. The parameterless constructor
            // is used, so no DalDBManager connection string is applied.
            ClientRegistration entity = new ClientRegistration();
            entity.Id = id;
            entity.AcceptChanges();

            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <exclude></exclude>
        public static void DeleteOptimistic(int id, esSqlAccessType sqlAccessType)
        {
            ClientRegistration entity = new ClientRegistration();
            entity.Id = id;
            entity.AcceptChanges();

            entity.MarkAsDeleted();
            // Passes the access type to the base Save overload instead of the overridden
            // parameterless Save.
            entity.Save(sqlAccessType);
        }
        #endregion

        /// <exclude></exclude>
        public static implicit operator ClientRegistrationProxyStub(ClientRegistration entity)
        {
            // Wraps the entity in a new proxy stub wherever a ClientRegistrationProxyStub is
            // expected.
            return new ClientRegistrationProxyStub(entity);
        }

        #endregion



    }
}
