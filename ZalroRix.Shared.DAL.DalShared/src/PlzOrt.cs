using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalShared
{
	using System;
	using System.ComponentModel;
	using System.Data;
	using System.Data.Common;
	using System.Runtime.Serialization;
	using System.Xml.Serialization;
	using System.Collections.Generic;
	using System.Diagnostics;
    using System.Linq;
    using global::EntitySpaces.Core;
    using global::EntitySpaces.Interfaces;
    using global::EntitySpaces.DynamicQuery;
	#region
	
	/// <summary>
	/// Encapsulates the 'PlzOrt' table
	/// </summary>

	[Serializable]
	[DataContract]
	[XmlType("PlzOrt")]
	[DebuggerDisplay("Data = {Debug}")]
	public class PlzOrt : esPlzOrt
	{
		/// <summary>
		/// Loads only the column layout of the table by fetching at most one row, so an empty table
		/// still yields a DataTable with its columns. Returns false and sets LastErrorMessage on
		/// any failure, leaving dataTable null.
		/// </summary>
		public static bool GetDataTableStructure(out DataTable dataTable)
        {
            dataTable = null;

            UserContext.Instance.LastErrorMessage = "";

            try
            {
                // The query is bound to the shared database in read-only locking mode through its
                // constructor.
                PlzOrtQuery query = new PlzOrtQuery(KindOfDB.DalShared);
                query.es.Top = 1;
                dataTable = query.LoadDataTable();

                return true;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = string.Format("{0}\n\n{1}", Strings.String2, ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Trailing blanks are cut from all three values before they are stored. A null argument
        /// throws here, before the try block, so the exception reaches the caller rather than
        /// LastErrorMessage.
        /// </summary>
        public static bool Update(int nID, string strPlz, string strOrt, string strKanton)
        {
            strPlz = strPlz.TrimEnd();
            strOrt = strOrt.TrimEnd();
            strKanton = strKanton.TrimEnd();

            UserContext.Instance.LastErrorMessage = "";

            try
            {
                PlzOrt dal = new PlzOrt(KindOfDB.DalShared, DbOpenMode.ReadWriteNoLocking);
                // An unknown ID is reported as a failure with Strings.String1, and nothing is
                // written.
                if (dal.LoadByPrimaryKey(nID))
                {
                    dal.Plz = strPlz;
                    dal.Ort = strOrt;
                    dal.Kanton = strKanton;

                    // Save goes through the retry path of this class, because RetryOperations
                    // starts out true.
                    dal.Save();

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
                return false;
            }
        }

        /// <summary>
        /// Unlike Update, the values are stored untrimmed. On failure the method returns 0 rather
        /// than null, so callers that test for null alone will not see the error.
        /// </summary>
        public static int? Insert(string strPlz, string strOrt, string strKanton)
        {
            UserContext.Instance.LastErrorMessage = "";

            try
            {
                var dal = new PlzOrt(KindOfDB.DalShared, DbOpenMode.ReadWriteNoLocking);
                dal.Plz = strPlz;
                dal.Ort = strOrt;
                dal.Kanton = strKanton;

                dal.Save();

                // The new key is read back after Save, so it holds the value given by the database
                // for the inserted row.
                return dal.PlzOrtID;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return 0;
            }            
        }

        /// <summary>
        /// Prefix search: "80" matches every Plz that begins with "80". The argument goes into the
        /// LIKE pattern unescaped, so % or _ in it act as wildcards. Returns null, not an empty
        /// collection, when nothing is found.
        /// </summary>
        public static PlzOrtCollection GetPlzOrtFromPlz(string plz)
        {
            PlzOrtCollection plzOrtCollection = new PlzOrtCollection(KindOfDB.DalShared);
            plzOrtCollection.Query
                .Where(plzOrtCollection.Query.Plz.Like(string.Format("{0}%", plz)));

            if (plzOrtCollection.LoadAll())
                return plzOrtCollection;

            return null;
        }
        
        /// <summary>
        /// Guards Save against re-entry: Save clears it while the retrying save runs, so a nested
        /// call falls through to base.Save.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Same prefix search as GetPlzOrtFromPlz, but it returns only four columns sorted by Ort.
        /// False means either no match or an error. Errors are swallowed here and LastErrorMessage
        /// is not set.
        /// </summary>
        public static bool GetPlzortByPlz(string strPlz, out DataTable dataTable)
        {
            dataTable = null;

            try
            {
                PlzOrtQuery plzOrtQuery = new PlzOrtQuery(KindOfDB.DalShared);
                plzOrtQuery.Select(plzOrtQuery.PlzOrtID, plzOrtQuery.Plz, plzOrtQuery.Ort, plzOrtQuery.Kanton);
                plzOrtQuery.Where(plzOrtQuery.Plz.Like(string.Format("{0}%", strPlz)));
                plzOrtQuery.OrderBy(plzOrtQuery.Ort.Ascending);
                dataTable = plzOrtQuery.LoadDataTable();

                return (dataTable.Rows.Count > 0);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a set of "PLZ ORT" strings, with the Ort in upper case, e.g. " 8000 " and
        /// "Zürich" give "8000 ZÜRICH". Rows with a blank Plz or Ort are skipped. Entries that
        /// become equal after trimming and upper-casing collapse into one.
        /// </summary>
        public static HashSet<string> GetAllPlzOrt()
        {
            HashSet<string> plzOrts = new HashSet<string>();

            PlzOrtCollection collection = new PlzOrtCollection(KindOfDB.DalShared);

            // ToUpper uses the current culture, so the same data can produce different keys on
            // machines with different culture settings.
            if (collection.LoadAll())
                foreach (var plzOrt in collection)
                    if (!(string.IsNullOrWhiteSpace(plzOrt.Ort) || string.IsNullOrWhiteSpace(plzOrt.Plz)))
                    {
                        string newEntry = string.Format(@"{0} {1}", plzOrt.Plz.Trim(), plzOrt.Ort.Trim().ToUpper());
                        plzOrts.Add(newEntry);
                    }

            return plzOrts;
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="PlzOrt"/> class.
		/// </summary>
		public PlzOrt()
		{
		}

		/// <summary>
		/// Without a mode the entity opens the shared database read-only with locking, so it must
		/// not be used for saving.
		/// </summary>
		public PlzOrt(KindOfDB kindOfDB)
		{
		    DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnlyWithLocking);
		}

        public PlzOrt(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

		public virtual void AddNew()
		{
		}

		#region DebuggerDisplay

		/// <summary>        
		/// Special for debugging allows you to view the data via the debugger's watches.
		/// The debugger will automatically call this property so we can see the contents
		/// of the class.  
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}
		#endregion

        public override esEntity CreateInstance()
        {
            return new PlzOrt();
        }

        /// <summary>
        /// Saves the PlzOrt object. If it is a new PlzOrt
        /// an Add Transaction will be created to Add the
        /// object to the database, if not, an Update Transaction
        /// is created to update the existing object.
        /// Will bypass regular Save mechanisms if it's RetryOperations property is true
        ///  and try to handle concurrency issues.
        /// </summary>
        public override void Save()
        {
            // The flag is cleared before the retry helper runs, so when that helper calls Save
            // again the call goes to base.Save instead of recursing. The finally block restores
            // the flag even when every retry fails.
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

        #region Logging, Catching Exceptions and Show messages

        /// <summary>
        /// Returns null both when the row does not exist and on error. Only an error sets
        /// LastErrorMessage and writes a log entry.
        /// </summary>
        public static PlzOrt Load(int plzOrtID, DbOpenMode dbOpenMode = DbOpenMode.ReadOnlyWithLocking)
        {
            UserContext.Instance.LastErrorMessage = "";

            PlzOrt dal = new PlzOrt(KindOfDB.DalShared, dbOpenMode);
            try
            {
                if (dal.LoadByPrimaryKey(plzOrtID))
                    return dal;
                else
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
        /// The row is loaded first so that a missing ID can be reported with Strings.String1
        /// instead of deleting nothing without notice.
        /// </summary>
        public static bool Delete(int plzOrtID)
        {
            UserContext.Instance.LastErrorMessage = "";

            PlzOrt dal = new PlzOrt(KindOfDB.DalShared, DbOpenMode.ReadWriteNoLocking);
            try
            {
                if (dal.LoadByPrimaryKey(plzOrtID))
                {
                    dal.MarkAsDeleted();
                    dal.Save();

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

        #endregion

        #region Deletion: Optimistic Deletion

        ///<summary>
        /// Deletes a specific PlzOrt using optimistic deletion (just sets the PlzOrtID property without loading the whole object)
        ///</summary> 
        ///<remarks>
        /// Use when you're absolutely certain about the PlzOrtID
        ///</remarks>
        public static void DeleteOptimistic(int plzOrtID)
        {
            // The parameterless constructor sets no connection string here, so the connection the
            // default framework setup chooses is used. AcceptChanges makes the bare entity count
            // as an unchanged existing row, so that MarkAsDeleted then issues a delete by key.
            PlzOrt dal = new PlzOrt();
            dal.PlzOrtID = plzOrtID;
            dal.AcceptChanges();
            dal.MarkAsDeleted();
            dal.Save();
        }

        ///<summary>
        /// Deletes a specific PlzOrt using optimistic deletion (just sets the PlzOrtID property without loading the whole object)
        ///</summary> 
        ///<remarks>
        /// Use when you're absolutely certain about the PlzOrtID
        ///</remarks>
        public static void DeleteOptimistic(int plzOrtID, esSqlAccessType sqlAccessType)
        {
            // Same as the overload above, but passes the given access type to Save. That goes
            // straight to the framework Save and bypasses the retry override.
            PlzOrt dal = new PlzOrt();
            dal.PlzOrtID = plzOrtID;
            dal.AcceptChanges();
            dal.MarkAsDeleted();
            dal.Save(sqlAccessType);
        }
        #endregion

        #region Stub
        /// <summary>
        /// Creates a default Stub object using this <see cref="T:PlzOrt"/> entity.
        /// </summary>
        /// <returns>An instance of the <see cref="T:PlzOrtProxyStub"/> class</returns>
        public static implicit operator PlzOrtProxyStub(PlzOrt entity)
        {
            return new PlzOrtProxyStub(entity);
        }
        #endregion
    }
	#endregion

    #region
    [Serializable]
    [CollectionDataContract]
    [ToolboxItem(false)]
    [XmlType("PlzOrtCollection")]
    [DebuggerDisplay("Count = {Count}")]
    public class PlzOrtCollection : esPlzOrtCollection, IEnumerable<PlzOrt>
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="PlzOrtCollection"/> class.
		/// </summary>
        public PlzOrtCollection()
        {
        }

        public PlzOrtCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnlyWithLocking);
        }

        public PlzOrtCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

        /// Will bypass regular LoadAll mechanisms
        /// and try to handle timeout issues due to db lockings.
        public override bool LoadAll()
        {
            // Routes the framework load through the retry helper, so a locked database is retried
            // instead of failing at once.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        #region Convenience Methods

        public PlzOrt FindByPrimaryKey(int plzOrtID)
        {
            // SingleOrDefault throws if the loaded rows contain the same ID twice.
            return this.SingleOrDefault(e => (e.PlzOrtID == plzOrtID));
        }

        #endregion

        #region Stub
        /// <summary>
        /// Creates a default Stub object using this <see cref="T:PlzOrtCollection"/> classes entities.
        /// </summary>
        /// <returns>An instance of the <see cref="T:PlzOrtCollectionProxyStub"/> class</returns>
        public static implicit operator PlzOrtCollectionProxyStub(PlzOrtCollection coll)
        {
            return new PlzOrtCollectionProxyStub(coll);
        }
        #endregion

        [DataContract]
        [KnownType(typeof(PlzOrt))]
        public class PlzOrtCollectionWCFPacket : esCollectionWCFPacket<PlzOrtCollection>
        {
            public static implicit operator PlzOrtCollection(PlzOrtCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator PlzOrtCollectionWCFPacket(PlzOrtCollection collection)
            {
                return new PlzOrtCollectionWCFPacket() { Collection = collection };
            }
        }
    }
	#endregion

	#region
	
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class PlzOrtQuery : esPlzOrtQuery
	{
        public PlzOrtQuery()
        {
        }

        public PlzOrtQuery(KindOfDB kindOfDB)
        {
            // Queries keep their connection in es2, not es as the entities do.
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, DbOpenMode.ReadOnlyWithLocking);
        }

        public PlzOrtQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode);
        }

		public PlzOrtQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        /// Will bypass regular Load mechanisms
        /// and try to handle timeout issues due to db lockings.
        public override bool Load()
        {
            // Every Load of this query, including LoadDataTable callers, goes through the retry
            // helper for locked databases.
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "PlzOrtQuery";
		}

		#region Serialization Code
	
		/// <summary>
		/// For Serialization
		/// </summary>		
		public static explicit operator string(PlzOrtQuery query)
		{
			return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
		}
		
		/// <summary>
		/// For Serialization
		/// </summary>		
		public static explicit operator PlzOrtQuery(string query)
		{
			return (PlzOrtQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(PlzOrtQuery));
		}

		#endregion
	}
	#endregion
}
