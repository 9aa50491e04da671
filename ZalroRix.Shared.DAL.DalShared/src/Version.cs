/*
 * Stores version rows, each with a Guid key, a version number and a migration date.
 * GetMajorVersion reads the highest stored number, and UpdateVersion appends a new row. The static
 * Load, Delete and DeleteOptimistic helpers and the retry-guarded Save bind their connection
 * through DalDBManager.SetConnectionString. Load and Delete report errors in
 * UserContext.Instance.LastErrorMessage.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Data.SQLite;//****VISTAUPDATE****
using VistaDB.DDA; //****VISTAUPDATE****
using System.Data;
using System.Diagnostics;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[XmlType("Version"), DataContract()]
	[DebuggerDisplay("Data = {Debug}")]
	public class Version : esVersion
	{
	    public static int GetMajorVersion()
	    {
	        // Selects only MAX(Version) into this entity. It returns 0 when Load returns false or
	        // the maximum is null, as it is for an empty table. Example: rows holding 3 and 7
	        // yield 7.
	        var coll = new Version(KindOfDB.App);
	        coll.Query.Select(coll.Query.Version.Max());
	        return coll.Query.Load() ? (coll.Version.HasValue ? coll.Version.Value : 0) : 0;
	    }

        public static bool UpdateVersion(int versionNumber)
        {
            try
            {
                // Appends a row rather than updating one. AddNew gives the row a fresh Guid key,
                // and the current local time becomes MigrationDate. Any exception, including one
                // from the retrying Save, is swallowed without logging and returns false.
                var version = new Version(KindOfDB.App, DbOpenMode.ReadWrite);
                version.AddNew();
                version.Version = versionNumber;
                version.MigrationDate = DateTime.Now;
                version.Save();
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        public Version() 
		{
		}

        public Version(KindOfDB kindOfDB) 
		{
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

        public Version(KindOfDB kindOfDB, DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// Used internally for retrieving AutoIncrementing keys
		/// during hierarchical PreSave.
		/// </summary>
		virtual public void AddNew()
		{
			// Assigns a new Guid key before the row is saved, so each call gives a distinct key.
			this.VersionId = Guid.NewGuid();
		}


        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get { return base.Debug; }
        }

        /// <summary>
		/// Used internally to fetch the proper instance of esEntity for the esEntityCollection class
		/// esEntityCollection.LoadFromQuery(...).
		/// </summary>
		public override esEntity CreateInstance()
		{
			return new Version();
		}

        /// <summary>
        /// Public and true by default. Setting it to false makes Save call base.Save directly and
        /// skip the retry wrapper.
        /// </summary>
        public bool RetryOperations = true;

        public override void Save()
        {
            // The flag is cleared first so that a Save made back on this entity from inside
            // SaveEntityWithRetry reaches base.Save instead of re-entering the wrapper. The
            // finally block restores the flag even when saving throws.
            if (this.RetryOperations)
                {
                this.RetryOperations = false;//prevent recursion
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

		#region Static Quick Access Methods
		/// <summary>
		/// Returns null both for an unknown key and for an exception. LastErrorMessage is empty in
		/// the first case and holds the exception message in the second.
		/// </summary>
		public static Version Load(Guid versionId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
            UserContext.Instance.LastErrorMessage = "";
			var entity = new Version(KindOfDB.App, dbOpenMode);
			try
			{
                return entity.LoadByPrimaryKey(versionId) ? entity : null;
			}
			catch (Exception ex)
			{
                UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
			}
			return null;
		}

        /// <summary>
        /// Opens read-write and deletes only a row it could load first. An unknown key sets
        /// LastErrorMessage to Strings.String1 and returns false. Exceptions are logged, stored and
        /// returned as false.
        /// </summary>
        public static bool Delete(Guid versionId)
        {
            UserContext.Instance.LastErrorMessage = "";
            var entity = new Version(KindOfDB.App, DbOpenMode.ReadWrite);
            try
            {
                if (entity.LoadByPrimaryKey(versionId))
                    {
                    entity.MarkAsDeleted(); entity.Save();return true;
                    }
                else
                {
                    UserContext.Instance.LastErrorMessage = Strings.String1; return false;
                }
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
        }

		public static void DeleteOptimistic(Guid versionId)
		{
			// Deletes without reading the row. AcceptChanges makes the VersionId assignment count
			// as the original state, so MarkAsDeleted leaves only a delete pending. Exceptions are
			// not caught.
			var entity = new Version() { VersionId = versionId };
            entity.AcceptChanges(); // lets not track the load delta
			entity.MarkAsDeleted();
			entity.Save();
		}

		public static void DeleteOptimistic(Guid versionId, esSqlAccessType sqlAccessType)
		{
			var entity = new Version() { VersionId = versionId };
            entity.AcceptChanges(); // lets not track the load delta
            entity.MarkAsDeleted();
			// Calls the Save(sqlAccessType) overload, not the parameterless Save overridden above.
			entity.Save(sqlAccessType);
		}
		#endregion

		#region VersionProxyStub Converter
		/// <summary>
		/// Creates a new proxy stub around the entity on each conversion.
		/// </summary>
		public static implicit operator VersionProxyStub(Version entity)
		{
			return new VersionProxyStub(entity);
		}
		#endregion
	}
}
