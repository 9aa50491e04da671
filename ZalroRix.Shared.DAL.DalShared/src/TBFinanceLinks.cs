/*
 * Reads, saves and deletes rows of the finance-links table through a generated EntitySpaces base
 * class. Each static helper builds an entity or collection and points its connection at the App
 * database through DalDBManager.SetConnectionString, in read-only or read-write mode, before
 * loading or saving. The parameterless Save goes through DalDBManager.SaveEntityWithRetry, guarded
 * by the RetryOperations flag. Load and Delete clear UserContext.Instance.LastErrorMessage first
 * and report failures there instead of throwing.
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
	[XmlType("TBFinanceLinks"), DataContract()]
	[DebuggerDisplay("Data = {Debug}")]
	public class TBFinanceLinks : esTBFinanceLinks
	{
		/// <summary>
		/// Sorting happens after LoadAll, over the rows already in memory, by assigning an ordered
		/// query to Filter. The LoadAll result is not checked, so an empty table gives an empty
		/// collection.
		/// </summary>
		public static TBFinanceLinksCollection GetCollection()
		{
	        TBFinanceLinksCollection coll = new TBFinanceLinksCollection(KindOfDB.App);
            coll.LoadAll();
			coll.Filter = coll.AsQueryable().OrderBy(financialLink => financialLink.Bezeichnung);
            return coll;
		}

        /// <summary>
        /// The Load result is not checked, so an unknown clearing number gives an empty collection,
        /// never null.
        /// </summary>
        public static TBFinanceLinksCollection GetTBFinanceLinksFromClearingNo(string valnerelClearingNo)
        {
            var collection = new TBFinanceLinksCollection(KindOfDB.App);
            collection.Query.Where(collection.Query.VALNERELClearingNo == valnerelClearingNo);
            collection.Query.Load();
            return collection;
        }

        /// <summary>
        /// Constructor 
        /// </summary>
        public TBFinanceLinks() 
		{
		}

        public TBFinanceLinks(KindOfDB kindOfDB) 
		{
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

        public TBFinanceLinks(KindOfDB kindOfDB, DbOpenMode dbOpenMode) 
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
			return new TBFinanceLinks();
		}

        /// <summary>
        /// Public and true by default. Setting it to false makes Save call base.Save directly and
        /// skip the retry wrapper.
        /// </summary>
        public bool RetryOperations = true;

        public override void Save()
        {
            // The flag is cleared first so that, if SaveEntityWithRetry calls Save back on this
            // entity, the call goes to base.Save instead of re-entering the wrapper. The finally
            // block restores the flag even when saving throws.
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
		/// Returns null both when no row has this key and when loading throws. LastErrorMessage
		/// tells them apart: it stays empty for a missing row and holds the exception message
		/// otherwise. Example: Load(5) with no row 5 gives null and an empty message.
		/// </summary>
		public static TBFinanceLinks Load(int dsn, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
            UserContext.Instance.LastErrorMessage = "";
			var entity = new TBFinanceLinks(KindOfDB.App, dbOpenMode);
			try
			{
                return entity.LoadByPrimaryKey(dsn) ? entity : null;
			}
			catch (Exception ex)
			{
                UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
			}
			return null;
		}

        /// <summary>
        /// Opens read-write and deletes only a row it could load first. A missing key sets
        /// LastErrorMessage to Strings.String1 and returns false. Exceptions from load or save are
        /// logged, stored and returned as false.
        /// </summary>
        public static bool Delete(int dsn)
        {
            UserContext.Instance.LastErrorMessage = "";
            var entity = new TBFinanceLinks(KindOfDB.App, DbOpenMode.ReadWrite);
            try
            {
                if (entity.LoadByPrimaryKey(dsn))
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

		public static void DeleteOptimistic(int dsn)
		{
			// Deletes without reading the row. AcceptChanges makes the Dsn assignment count as the
			// original state, so MarkAsDeleted leaves only a delete pending. Unlike Delete,
			// exceptions are not caught here.
			var entity = new TBFinanceLinks() { Dsn = dsn };
            entity.AcceptChanges(); // lets not track the load delta
			entity.MarkAsDeleted();
			entity.Save();
		}

		public static void DeleteOptimistic(int dsn, esSqlAccessType sqlAccessType)
		{
			var entity = new TBFinanceLinks() { Dsn = dsn };
            entity.AcceptChanges(); // lets not track the load delta
            entity.MarkAsDeleted();
			// Calls the Save(sqlAccessType) overload, not the parameterless Save overridden above.
			entity.Save(sqlAccessType);
		}
		#endregion

		#region TBFinanceLinksProxyStub Converter
		/// <summary>
		/// Creates a new proxy stub around the entity on each conversion.
		/// </summary>
		public static implicit operator TBFinanceLinksProxyStub(TBFinanceLinks entity)
		{
			return new TBFinanceLinksProxyStub(entity);
		}
		#endregion
	}
}
