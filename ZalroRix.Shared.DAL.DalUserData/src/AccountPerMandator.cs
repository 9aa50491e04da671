/*
 * Reads and writes the rows that link an account to a mandator and carry an Active flag for that
 * pairing. Static helpers look rows up by the account id and mandator id pair through a read-only
 * connection, then reload or create the entity on a read-write connection before changing it. Save
 * routes through DalDBManager's retry helper, with the RetryOperations field guarding against
 * re-entering that helper. Lookups and deletes by primary key report failures through
 * UserContext.LastErrorMessage rather than by throwing. Lazy navigation properties fetch the
 * related Account and Mandator on this entity's own connection.
 */
using System;
using System.Runtime.Serialization;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
	[DataContract]
	[System.Xml.Serialization.XmlType("AccountPerMandator")]
	public partial class AccountPerMandator : esAccountPerMandator
	{
        /// <summary>
        /// Upserts the binding: when a row exists for the pair, the first match is reloaded
        /// read-write by its id; otherwise a new row gets a fresh id from AddNew and both keys. In
        /// both cases Active is overwritten and the row is saved.
        /// </summary>
        public static AccountPerMandator BindAccountPerMandator(System.Guid accountId, int mandatorId, bool active)
        {
            AccountPerMandatorCollection acpmc = GetCollection(accountId, mandatorId);

            AccountPerMandator result;
            if (acpmc.Count > 0 && (acpmc[0].AccountPerMandatorId != null))
            {
                // The lookup collection is opened read-only, so the row is loaded again on a
                // ReadWrite connection before it is changed.
                result = AccountPerMandator.Load((System.Guid)acpmc[0].AccountPerMandatorId, Core.DbOpenMode.ReadWrite);
            }
            else
            {
                result = new AccountPerMandator(ZalroRix.Shared.Core.KindOfDB.Ez, Core.DbOpenMode.ReadWrite);
                result.AddNew();
                result.AccountId = accountId;
                result.MandatorId = mandatorId;
            }
            result.Active = active;
            result.Save();

            return result;
        }

        /// <summary>
        /// Deletes every row matching the pair, duplicates included, in one Save. When the query
        /// finds nothing, no save is attempted.
        /// </summary>
        public static void UnbindAccount(System.Guid accountId, int mandatorId)
        {
            AccountPerMandatorCollection c = new AccountPerMandatorCollection(ZalroRix.Shared.Core.KindOfDB.Ez, Core.DbOpenMode.ReadWrite);
            c.Query.Where(c.Query.AccountId.Equal(accountId));
            c.Query.Where(c.Query.MandatorId.Equal(mandatorId));
            if (c.Query.Load())
            {
                c.MarkAllAsDeleted();
                c.Save();
            }
        }

        /// <summary>
        /// Returns the first matching row, or null when the pair has no row.
        /// </summary>
        public static AccountPerMandator GetEntity(Guid accountId, int mandatorId)
        {
            using (AccountPerMandatorCollection c = GetCollection(accountId, mandatorId))
            {
                return c.Count > 0 ? c[0] : null;
            }
        }

        /// <summary>
        /// Uses the mandator id of the current UserContext, so the result depends on which mandator
        /// that context currently holds.
        /// </summary>
        public static bool? IsAccountActiveForCurrentMandant(System.Guid accountId)
        {
            return IsAccountActive(accountId, ZalroRix.Shared.Core.UserContext.Instance.CurrentMandatorId);
        }

        /// <summary>
        /// Gives a three-way answer: null means no row exists for the pair; otherwise it is the
        /// first row's Active value.
        /// </summary>
        public static bool? IsAccountActive(System.Guid accountId, int mandatorId)
        {
            bool? bResult = null;

            AccountPerMandatorCollection c = GetCollection(accountId, mandatorId);
            if (c.Count > 0)
            {
                bResult = c[0].Active;
            }

            return bResult;
        }

        /// <summary>
        /// Filters on both keys over a read-only connection. The collection is returned even when
        /// it is empty. More than one match only writes a warning with the query text to the log,
        /// and callers then use index 0.
        /// </summary>
        private static AccountPerMandatorCollection GetCollection(Guid accountId, int mandatorId)
        {
            AccountPerMandatorCollection c = new AccountPerMandatorCollection(ZalroRix.Shared.Core.KindOfDB.Ez);
            c.Query.Where(c.Query.AccountId.Equal(accountId));
            c.Query.Where(c.Query.MandatorId.Equal(mandatorId));
            if (c.Query.Load() && c.Count > 1)
            {
                ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(
                    ZalroRix.Shared.Core.Log.LogManager.LogLevel.Warning,
                    ZalroRix.Shared.Core.Log.LogManager.LogType.Database,
                    "Duplicate AccountPerMandator-Entries found for: " + c.Query.ToString());

            }

            return c;
        }

        /// <summary>
        /// Returns all rows of the account across every mandator, opened in the mode the caller
        /// chooses.
        /// </summary>
        public static AccountPerMandatorCollection GetCollection(Guid accountId, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            AccountPerMandatorCollection c = new AccountPerMandatorCollection(ZalroRix.Shared.Core.KindOfDB.Ez, dbOpenMode);
            c.Query.Where(c.Query.AccountId.Equal(accountId));
            c.Query.Load();
            return c;
        }

        /// <summary>
        /// Finds the row by the account and mandator pair, then hands its primary key to the static
        /// Delete. That call reloads the row read-write and reports failures through
        /// LastErrorMessage.
        /// </summary>
        public bool Delete(Guid accountId, int mandatorId)
        {
            AccountPerMandator apm = new AccountPerMandator(ZalroRix.Shared.Core.KindOfDB.Ez, Core.DbOpenMode.ReadWrite);
            apm.Query.Where(apm.Query.AccountId.Equal(accountId));
            apm.Query.Where(apm.Query.MandatorId.Equal(mandatorId));
            if (apm.Query.Load())
            {
                return Delete((System.Guid)apm.AccountPerMandatorId);
            }
            return false;
        }

        public static void DeleteUnreferencedAccounts()
        {
            
        }

        /// <summary>
        /// While false, Save skips the retry helper and calls base.Save directly. Save clears it
        /// for the length of the helper call.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Leaves the connection unconfigured; CreateInstance uses this constructor.
        /// </summary>
        public AccountPerMandator() { }
		/// <summary>
		/// Defaults to a read-only connection, so an entity built this way is meant for reading.
		/// </summary>
		public AccountPerMandator(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, Core.DbOpenMode.ReadOnly);
		}
		public AccountPerMandator(ZalroRix.Shared.Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Assigns a new Guid as primary key, so the id exists before the row reaches the database.
		/// </summary>
		public virtual void AddNew()
		{
			this.AccountPerMandatorId = Guid.NewGuid();
		}
        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get { return base.Debug; }
        }
        public override esEntity CreateInstance()
        {
            return new AccountPerMandator();
        }
        /// <summary>
        /// The flag is cleared before calling SaveEntityWithRetry, so any Save on this entity
        /// during that call goes straight to base.Save. The finally block restores the flag even
        /// when saving throws, so the next Save retries again.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveEntityWithRetry(this);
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
		
		/* static convenience methods */
	    public static AccountPerMandator Load(System.Guid accountPerMandatorId, ZalroRix.Shared.Core.DbOpenMode dbOpenMode = Core.DbOpenMode.ReadOnly)
		{
			// The error message is cleared first, so after a null return it holds text only if an
			// exception occurred.
			ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
			AccountPerMandator entity = new AccountPerMandator(ZalroRix.Shared.Core.KindOfDB.Ez, dbOpenMode);
			try
			{
				if (entity.LoadByPrimaryKey(accountPerMandatorId))
				{
					return entity;
				}
				// Not found and exception both return null; only LastErrorMessage tells them
				// apart.
				return null;
			}
			catch (Exception ex)
			{
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
				Core.Utilities.LogException(ex);
				return null;
			}
		}
		/// <summary>
		/// Loads the row read-write, marks it deleted and saves it through the retrying Save. A
		/// missing row sets LastErrorMessage to Strings.String1 and returns false; an exception
		/// stores its message, logs it and also returns false.
		/// </summary>
		public static bool Delete(System.Guid accountPerMandatorId)
		{
			ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";
			AccountPerMandator entity = new AccountPerMandator(ZalroRix.Shared.Core.KindOfDB.Ez, Core.DbOpenMode.ReadWrite);
			try
			{
				if (entity.LoadByPrimaryKey(accountPerMandatorId))
				{
					entity.MarkAsDeleted();
					entity.Save();
					return true;
				}
				else
				{
					ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = Strings.String1;
					return false;
				}
			}
			catch (Exception ex)
			{
				ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
				Core.Utilities.LogException(ex);
				return false;
			}
		}
        /// <summary>
        /// Delete all rows in current table with passed in optimistic concurrency columns - without any checks concerning existence!!!
        /// A new entity is always created and marked as deleted - the delete is always performed!!!
        /// </summary>
        public static void DeleteOptimistic(System.Guid accountPerMandatorId)
		{
            AccountPerMandator entity = new AccountPerMandator();
            entity.AccountPerMandatorId = accountPerMandatorId;
            // AcceptChanges puts the entity, which holds only the key, into an unchanged state, so
            // MarkAsDeleted treats it as an existing row and Save issues a delete.
            entity.AcceptChanges();
            entity.MarkAsDeleted();
			entity.Save();
		}
        /// <summary>
        /// Delete all rows in current table with passed in optimistic concurrency columns - without any checks concerning existence!!!
        /// A new entity is always created and marked as deleted - the delete is always performed!!!
        /// </summary>
        public static void DeleteOptimistic(System.Guid accountPerMandatorId, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType)
		{
            AccountPerMandator entity = new AccountPerMandator();
            entity.AccountPerMandatorId = accountPerMandatorId;
            entity.AcceptChanges();
            entity.MarkAsDeleted();
			// This Save overload takes an access type and is not the overridden parameterless
			// Save, so it does not go through the retry helper.
			entity.Save(sqlAccessType);
		}

        /// <summary>
        /// Wraps the entity in its proxy stub, so it can be passed wherever the stub type is
        /// expected.
        /// </summary>
        public static implicit operator AccountPerMandatorProxyStub(AccountPerMandator entity)
        {
            return new AccountPerMandatorProxyStub(entity);
        }

        #region Foreign Key Upto Properties

		[System.Xml.Serialization.XmlIgnore]
		public Account UpToAccountByAccountId
		{
			// Loads the account once and caches it. The getter returns null when lazy loading is
			// disabled or AccountId is null. The connection name and string are copied so the
			// account is read from the same database as this row.
			get
			{
				if(this.es.IsLazyLoadDisabled) return null;

				if(this._UpToAccountByAccountId == null)
				{
					if (this.AccountId != null)
					{
						this._UpToAccountByAccountId = new Account();
						this._UpToAccountByAccountId.es.Connection.Name = this.es.Connection.Name;
						this._UpToAccountByAccountId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
						// Registers the related account to be handled before this entity is saved.
						this.SetPreSave("UpToAccountByAccountId", this._UpToAccountByAccountId);
						this._UpToAccountByAccountId.Query.Where(this._UpToAccountByAccountId.Query.AccountId == this.AccountId);
						this._UpToAccountByAccountId.Query.Load();
					}
				}

				return this._UpToAccountByAccountId;
			}

			set
			{
				// Any earlier pre-save registration is dropped first, so only the newly assigned
				// account, if any, stays registered.
				this.RemovePreSave("UpToAccountByAccountId");

				if(value == null)
				{
					// Assigning null clears the foreign key as well as the cached account.
					this.AccountId = null;
					this._UpToAccountByAccountId = null;
				}
				else
				{
					this.AccountId = value.AccountId;
					this._UpToAccountByAccountId = value;
					this.SetPreSave("UpToAccountByAccountId", this._UpToAccountByAccountId);
				}
				
			}
		}

		[System.Xml.Serialization.XmlIgnore]
		public Mandator UpToMandatorByMandatorId
		{
			// Works like the account navigation property: a cached, lazily loaded mandator on this
			// row's connection, or null when lazy loading is off or MandatorId is null.
			get
			{
				if(this.es.IsLazyLoadDisabled) return null;

				if(this._UpToMandatorByMandatorId == null)
				{
					if (this.MandatorId != null)
					{
						this._UpToMandatorByMandatorId = new Mandator();
						this._UpToMandatorByMandatorId.es.Connection.Name = this.es.Connection.Name;
						this._UpToMandatorByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
						this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
						this._UpToMandatorByMandatorId.Query.Where(this._UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
						this._UpToMandatorByMandatorId.Query.Load();
					}
				}

				return this._UpToMandatorByMandatorId;
			}

			set
			{
				// Setting null clears MandatorId; setting a mandator copies its key and registers
				// it for pre-save.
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
		#endregion

		#region Foreign Key Setup Methods

		/// <summary>
		/// Before saving a row that is not deleted, copies MandatorId from the cached mandator, so
		/// a key generated for a newly saved mandator lands on this row. Only the mandator key is
		/// refreshed here; AccountId is set only by its property setter.
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
			if (!this.es.IsDeleted && this._UpToMandatorByMandatorId != null)
			{
				this.MandatorId = (int?)this._UpToMandatorByMandatorId.MandatorId;
			}
		}

		#endregion
	}
}
