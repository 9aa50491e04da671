/*
 * Represents a booking text owned by a mandator and offers static helpers to find, create, update
 * and delete such entries. Almost every query filters on UserContext.Instance.CurrentMandatorId,
 * and entities built through the KindOfDB constructors take that mandator as owner. Most helpers
 * log exceptions through Utilities.LogException and return null, Guid.Empty, an empty string or
 * false; some also store the message in LastErrorMessage. Saves are routed through DalDBManager's
 * retry helper under the RetryOperations flag.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.DAL.DalShared;
    using ZalroRix.Shared.Core;

	[Serializable]
    [DebuggerDisplay("Data = {Debug}")]
	[DataContract]
	[XmlType("BookingText")]
	public partial class BookingText : esBookingText
	{
        #region 'Get' for Specific Query

        /// <summary>
        /// Loads read-only every booking text of the current mandator whose text is not empty.
        /// Returns null rather than an empty collection if anything throws, so callers must check
        /// for null.
        /// </summary>
        public static BookingTextCollection GetEditCollection()
        {
            try
            {
                BookingTextCollection coll = new BookingTextCollection(KindOfDB.UserDataDB);

                coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
                coll.Query.Where(coll.Query.Text.Length() > 0);

                // Load
                coll.LoadAll();

                return coll;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return null;
            }
        }

        #endregion


        /// <summary>
        /// Returns the id of the current mandator's booking text matching the trimmed input,
        /// creating the row when it is absent. Example: "  Rent " becomes "Rent". If a row with
        /// that text exists, its Text is written back, it is saved and its id is returned.
        /// Otherwise a new row gets a fresh Guid from the collection's AddNew plus the mandator id,
        /// and is saved. Blank input or any exception yields Guid.Empty.
        /// </summary>
        public static Guid FreshUpBookingText(String bookingText)
        {
            bookingText = bookingText.Trim();

            if (String.IsNullOrEmpty(bookingText))
                return Guid.Empty;

            try
            {

                using (BookingTextCollection coll = new BookingTextCollection(KindOfDB.UserDataDB, DbOpenMode.ReadWrite))
                {
                    coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
                    coll.Query.Where(coll.Query.Text.Equal(bookingText));

                    // When several rows match, only the first is rewritten and returned.
                    if (coll.Query.Load())
                    {
                        coll[0].Text = bookingText;
                        coll.Save();
                        return coll[0].BookingTextId.Value;
                    }
                    else
                    {
                        BookingText text = coll.AddNew();
                        text.Text = bookingText;
                        text.MandatorId = UserContext.Instance.CurrentMandatorId;
                        coll.Save();
                        return text.BookingTextId.Value;
                    }
                }

            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Creates a new row without checking for an existing one with the same text. MandatorId
        /// comes from Initialize in the constructor and the key from AddNew. Returns Guid.Empty for
        /// blank input or on failure.
        /// </summary>
        public static Guid Insert(String bookingText)
        {
            bookingText = bookingText.Trim();

            if (String.IsNullOrEmpty(bookingText))
                return Guid.Empty;

            try
            {

                BookingText b = new BookingText(KindOfDB.UserDataDB, DbOpenMode.ReadWrite);

                b.AddNew();
                b.Text = bookingText;
                b.Save();

                return b.BookingTextId.Value;

            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return Guid.Empty;
            }
        }
        
        /// <summary>
        /// Replaces the text of the row loaded read-write by GetEntityFromId. Returns false for
        /// blank text, an empty or unknown id, or an exception, and returns true only after Save
        /// completes.
        /// </summary>
        public static bool Update(Guid guid, string bookingText)
        {
            bookingText = bookingText.Trim();

            if (String.IsNullOrEmpty(bookingText))
                return false;

            try
            {
                var entity = GetEntityFromId(guid);
                if (entity != null)
                {
                    entity.Text = bookingText;
                    entity.Save();
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }
        
        /// <summary>
        /// Read-only lookup of the first row of the current mandator whose text equals the trimmed
        /// input; Guid.Empty means blank input, no match or an error.
        /// </summary>
        public static Guid GetIdFromText(String bookingText)
        {
            bookingText = bookingText.Trim();

            if (String.IsNullOrEmpty(bookingText))
                return Guid.Empty;

            try
            {
                using (BookingTextCollection coll = new BookingTextCollection(KindOfDB.UserDataDB))
                {
                    coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
                    coll.Query.Where(coll.Query.Text.Equal(bookingText));

                    if (coll.Query.Load())
                        return coll[0].BookingTextId.Value;
                    else
                        return Guid.Empty;
                }
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return Guid.Empty;
            }
        }

        /// <summary>
        /// Loads by primary key alone, with no mandator filter; an empty id, a missing row or an
        /// error all give an empty string.
        /// </summary>
        public static String GetTextFromId(Guid bookingTextId)
        {
            if (bookingTextId == Guid.Empty)
                return String.Empty;

            try
            {
                BookingText bk = new BookingText(KindOfDB.UserDataDB);
                if (bk.LoadByPrimaryKey(bookingTextId))
                    return bk.Text;
                else
                    return String.Empty;

            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return String.Empty;
            }
        }

        /// <summary>
        /// Opened read-write so the returned entity can be changed and saved, as Update does;
        /// returns null for an empty id, a missing row or an error.
        /// </summary>
        public static BookingText GetEntityFromId(Guid bookingTextId)
        {
            if (bookingTextId == Guid.Empty)
                return null;

            try
            {
                BookingText bk = new BookingText(KindOfDB.UserDataDB, DbOpenMode.ReadWrite);
                if (bk.LoadByPrimaryKey(bookingTextId))
                    return bk;
                else
                    return null;

            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Deletes, in one save, the rows with the given ids that belong to the current mandator.
        /// An empty array returns true at once. Ids that are not found or that belong to another
        /// mandator are skipped, so true does not mean every id was deleted. On an exception the
        /// message goes to LastErrorMessage and false is returned.
        /// </summary>
        public static bool DeleteEntities(Guid[] ids)
        {
            UserContext.Instance.LastErrorMessage = String.Empty;

            try
            {
                if (ids.GetLength(0) == 0)
                    return true;

                // The In condition receives the ids in their string form.
                String[] idsAsStrings = new String[ids.GetLength(0)];
                for (int i = 0; i < ids.GetLength(0); i++)
                {
                    idsAsStrings[i] = ids[i].ToString();
                }

                using (BookingTextCollection coll = new BookingTextCollection(KindOfDB.UserDataDB, DbOpenMode.ReadWrite))
                {
                    coll.Query.Where(coll.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
                    coll.Query.Where(coll.Query.BookingTextId.In(idsAsStrings));

                    if (coll.Query.Load())
                    {
                        coll.MarkAllAsDeleted();
                        coll.Save();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                UserContext.Instance.LastErrorMessage = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Fills the out table with the current mandator's texts in ascending order, one column,
        /// and returns true when it holds at least one row. Unlike the other helpers, this one does
        /// not catch exceptions.
        /// </summary>
        public static bool GetDistinctBuchungstexte(out DataTable dataTable)
        {
            dataTable = null;

            BookingTextQuery qry = new BookingTextQuery(KindOfDB.UserDataDB);

            qry.Select(qry.Text);
            qry.OrderBy(qry.Text.Ascending);
            qry.Where(qry.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));

            dataTable = qry.LoadDataTable();

            return (dataTable.Rows.Count > 0);
        }

        /// <summary>
        /// Reads the BUCHTEXT entry as a string and finds or creates the matching booking text
        /// through FreshUpBookingText.
        /// </summary>
        public static Guid AddFromHashtable(Hashtable fields)
        {
            return BookingText.FreshUpBookingText(fields["BUCHTEXT"].ToString());
        }

        #region RetryOperations

        /// <summary>
        /// While true, Save routes through SaveEntityWithRetry; Save clears the flag for the
        /// duration of that call.
        /// </summary>
        public Boolean RetryOperations = true;

        #endregion RetryOperations

        #region Constructors
        /// <summary>
        /// Leaves the connection unconfigured and MandatorId unset; the KindOfDB overloads set
        /// both, read-only unless a DbOpenMode is given.
        /// </summary>
        public BookingText()
        {
        }
        public BookingText(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
            Initialize();
        }
        public BookingText(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }

        /// <summary>
        /// Stamps the entity with the current mandator, so every entity built through the KindOfDB
        /// constructors starts owned by it.
        /// </summary>
        private void Initialize()
        {
            this.MandatorId = UserContext.Instance.CurrentMandatorId;
        }

        /// <summary>
        /// Only assigns a fresh Guid key to this entity; it does not call a base implementation.
        /// </summary>
        public virtual void AddNew()
        {
            this.BookingTextId = Guid.NewGuid();
        }

        #endregion

        #region Debug Members

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        #endregion

        /// <summary>
        /// Returns an instance made with the parameterless constructor, so it has no connection or
        /// mandator set.
        /// </summary>
        public override EntitySpaces.Core.esEntity CreateInstance()
        {
            return new BookingText();
        }

        #region Save With Retry

        /// <summary>
        /// When RetryOperations is true, the flag is cleared before this entity is handed to
        /// SaveEntityWithRetry, so any call back into Save from that helper goes straight to
        /// base.Save instead of looping. The finally block restores the flag even when the save
        /// throws.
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

        #endregion Save With Retry

        #region Find Functions

        /// <summary>
        /// Clears LastErrorMessage and loads by primary key in the given mode; returns null when
        /// the row is missing or loading throws, recording the message in the latter case.
        /// </summary>
        public static BookingText Load(Guid bookingTextId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = "";
            BookingText e = new BookingText(KindOfDB.UserDataDB, dbOpenMode);
            try
            {
                if (e.LoadByPrimaryKey(bookingTextId))
                    return e;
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
        #endregion

        #region Delete

        /// <summary>
        /// Loads read-write, marks the row deleted and saves. A missing row sets LastErrorMessage
        /// to Strings.String1; both that case and an exception return false.
        /// </summary>
        public static bool Delete(Guid bookingTextId)
        {
            UserContext.Instance.LastErrorMessage = "";

            BookingText e = new BookingText(KindOfDB.UserDataDB, DbOpenMode.ReadWrite);
            try
            {
                if (e.LoadByPrimaryKey(bookingTextId) == true)
                {
                    e.MarkAsDeleted();
                    e.Save();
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
        /// Deletes by key without reading the row first: AcceptChanges marks the key-only entity as
        /// unchanged, then MarkAsDeleted and Save act on that key. Exceptions are not caught.
        /// </summary>
        public static void DeleteOptimistic(Guid bookingTextId)
        {
            BookingText e = new BookingText();
            e.BookingTextId = bookingTextId;
            e.AcceptChanges();
            e.MarkAsDeleted();
            e.Save();
        }

        public static void DeleteOptimistic(Guid bookingTextId, esSqlAccessType sqlAccessType)
        {
            BookingText e = new BookingText();
            e.BookingTextId = bookingTextId;
            e.AcceptChanges();
            e.MarkAsDeleted();
            e.Save(sqlAccessType);
        }

        #endregion

        #region Static Quick Access Methods
	
		#endregion	
        	
		#region Static Cross Mapping Implicit Operator
		/// <summary>
		/// Allows a cross mapping between a Server Side BookingText  
		/// and a Proxy Side BookingTextProxyStub for seamless transparent 
		/// cross AppDomain communications.
		/// </summary>
        public static implicit operator BookingTextProxyStub(BookingText entity)
		{
            return new BookingTextProxyStub(entity);
		}
		#endregion


        #region 'Up-To' Properties/Methods

        /// <summary>
        /// Lazily loads the owning Mandator on first read, using this entity's connection name and
        /// string, and registers it with SetPreSave. Returns null when lazy loading is disabled,
        /// and runs no query while MandatorId is null.
        /// </summary>
        [XmlIgnore]
        public ZalroRix.Shared.DAL.DalUserData.Mandator UpToMandatorByMandatorId        
        {
            get
            {
                if(es.IsLazyLoadDisabled) return null;
        
                if(this._UpToMandatorByMandatorId == null && MandatorId != null)
                {
                    this._UpToMandatorByMandatorId = new ZalroRix.Shared.DAL.DalUserData.Mandator();
                    this._UpToMandatorByMandatorId.es.Connection.Name = this.es.Connection.Name;
                    this._UpToMandatorByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString; 
                    this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
                    this._UpToMandatorByMandatorId.Query.Where(this._UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
                    this._UpToMandatorByMandatorId.Query.Load();
                }

                return this._UpToMandatorByMandatorId;
            }
            
            // Drops the earlier pre-save registration first. Null clears both MandatorId and the
            // cache; a mandator copies its MandatorId and is registered again.
            set
            {
                this.RemovePreSave("UpToMandatorByMandatorId");
                
                if(value == null)
                {
                    this.MandatorId = null;
                    this._UpToMandatorByMandatorId = null;
                }
                else
                {
                    this.MandatorId = value.MandatorId;
                    this._UpToMandatorByMandatorId = value;
                    this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);    
                }
                
            }
        }

        /// <summary>
        /// Before saving a row that is not deleted, copies the cached mandator's id into
        /// MandatorId, so a key the mandator receives after the setter ran is still picked up.
        /// </summary>
        protected override void ApplyPreSaveKeys()
        {
            if (!this.es.IsDeleted && this._UpToMandatorByMandatorId != null) { this.MandatorId = this._UpToMandatorByMandatorId.MandatorId; }
        }

        #endregion

    }
}
