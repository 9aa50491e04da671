/*
 * Reads, creates, saves and deletes theme rows through a generated EntitySpaces base class. Static
 * helpers build a Theme or ThemeCollection bound to the App database through
 * DalDBManager.SetConnectionString, filter it on Name or ThemeId, and load it. The parameterless
 * Save goes through DalDBManager.SaveEntityWithRetry, guarded by RetryOperations, and both
 * SaveInstance and DeleteInstance end in it. Load and Delete clear
 * UserContext.Instance.LastErrorMessage first and report failures there instead of throwing.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Data.SQLite; //****VISTAUPDATE****
using VistaDB.DDA; //****VISTAUPDATE****
using System.Data;
using System.Diagnostics;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[XmlType("Theme"), DataContract()]
	[DebuggerDisplay("Data = {Debug}")]
	public class Theme : esTheme
	{
        public static Theme GetThemeFromName(string themeName, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
            // The open mode defaults to ReadOnly. The match is loaded into the entity built here,
            // which is returned, or null when Load reports no row.
            var theme = new Theme(KindOfDB.App, dbOpenMode);
            var query = theme.Query;
            query.Where(query.Name == themeName);
            return query.Load() ? theme : null;
		}

        public static string GetDefaultThemeName()
        {
            // Filters on ThemeId 40 and returns the Name of the first loaded row, or the empty
            // string when Load returns false.
            var theme = new ThemeCollection(KindOfDB.App);
            var query = theme.Query;
            query.Where(query.ThemeId == 40);
            return query.Load() ? theme[0].Name : string.Empty;
        }

	    public static ThemeCollection GetAllThemes()
	    {
            var coll = new ThemeCollection(KindOfDB.App);
            // Returns null rather than an empty collection when LoadAll returns false.
            return coll.LoadAll() ? coll : null;
	    }

	    public static Theme PrepareNewInstance()
	    {
	        // The entity is bound read-only, and every theme made here starts with Protected set
	        // to false before the caller fills it in.
	        var theme = new Theme(KindOfDB.App);
            theme.AddNew();
            theme.Protected = false;
            return theme;
	    }

	    public void SaveInstance()
	    {
	        this.Save();
	    }

	    public void DeleteInstance()
	    {
            // MarkAsDeleted must come before Save so that the save issues a delete rather than an
            // update. The save runs through the retry-guarded Save below.
            this.MarkAsDeleted(); this.Save();
	    }

        /// <summary>
        /// Constructor 
        /// </summary>
        public Theme() 
		{
		}

        public Theme(KindOfDB kindOfDB) 
		{
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

        public Theme(KindOfDB kindOfDB, DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// Used internally for retrieving AutoIncrementing keys
		/// during hierarchical PreSave.
		/// </summary>
		virtual public void AddNew()
		{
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
			return new Theme();
		}

        /// <summary>
        /// Public and true by default. Setting it to false makes Save call base.Save directly and
        /// skip the retry wrapper.
        /// </summary>
        public bool RetryOperations = true;

        public override void Save()
        {
            // The flag is cleared first so that, if SaveEntityWithRetry calls Save back on this
            // entity, the call reaches base.Save instead of looping. The finally block restores
            // the flag even when saving throws, so the next Save is retried again.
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
		/// Returns null both for a missing row and for an exception. LastErrorMessage stays empty
		/// in the first case and holds the exception message in the second. Example: Load(3) with
		/// no theme 3 gives null and an empty message.
		/// </summary>
		public static Theme Load(int themeId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
            UserContext.Instance.LastErrorMessage = "";
			var entity = new Theme(KindOfDB.App, dbOpenMode);
			try
			{
                return entity.LoadByPrimaryKey(themeId) ? entity : null;
			}
			catch (Exception ex)
			{
                UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
			}
			return null;
		}

        /// <summary>
        /// Opens read-write and deletes only a theme it could load first. A missing id sets
        /// LastErrorMessage to Strings.String1 and returns false. Exceptions from load or save are
        /// logged, stored and returned as false.
        /// </summary>
        public static bool Delete(int themeId)
        {
            UserContext.Instance.LastErrorMessage = "";
            var entity = new Theme(KindOfDB.App, DbOpenMode.ReadWrite);
            try
            {
                if (entity.LoadByPrimaryKey(themeId))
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

		public static void DeleteOptimistic(int themeId)
		{
			// Deletes without reading the row. AcceptChanges makes the ThemeId assignment count as
			// the original state, so MarkAsDeleted leaves only a delete pending. Exceptions
			// propagate to the caller.
			var entity = new Theme() { ThemeId = themeId };
            entity.AcceptChanges(); // lets not track the load delta
			entity.MarkAsDeleted();
			entity.Save();
		}

		public static void DeleteOptimistic(int themeId, esSqlAccessType sqlAccessType)
		{
			var entity = new Theme() { ThemeId = themeId };
            entity.AcceptChanges(); // lets not track the load delta
            entity.MarkAsDeleted();
			// Calls the Save(sqlAccessType) overload, not the parameterless Save overridden above.
			entity.Save(sqlAccessType);
		}
		#endregion

		#region ThemeProxyStub Converter
		/// <summary>
		/// Creates a new proxy stub around the entity on each conversion.
		/// </summary>
		public static implicit operator ThemeProxyStub(Theme entity)
		{
			return new ThemeProxyStub(entity);
		}
		#endregion
	}
}
