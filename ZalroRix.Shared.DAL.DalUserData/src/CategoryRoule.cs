using System;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;


using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{

    [Serializable]
    [DataContract]
    [XmlType("CategoryRoule")]
    [DebuggerDisplay("Data = {Debug}")]
    public class CategoryRoule : esCategoryRoule
    {
        /// <summary>
        ///     Diese Prozedur löscht alle CategoryRoules eines Kontos (bei leerer Id alle)
        /// </summary>
        public static void DeleteAllRoules(Guid accountId)
        {
            // Opened in write mode because the loaded rows are deleted and saved on the same
            // connection.
            var coll = new CategoryRouleCollection(KindOfDB.MainDB, DbOpenMode.Write);
            // An empty account id adds no filter, so every rule in the table is deleted.
            if (accountId != Guid.Empty)
            {
                coll.Query.Where(coll.Query.AccountId.Equal(accountId));
            }

            // Nothing is saved when the load finds no rows.
            if (coll.Query.Load())
            {
                coll.MarkAllAsDeleted();
                coll.Save();
            }
        }

        /// <summary>
        /// Copies a rule from the view into a new row, saves it and returns the new key. The index
        /// and status come from the caller, not from the view.
        /// </summary>
        public static Guid AddRouleFromView(int index, VWCategoryRoule vwRoule, bool status)
        {
            var entity = new CategoryRoule(KindOfDB.MainDB, DbOpenMode.Write);
            // Calls the virtual AddNew below, which only assigns a fresh key.
            entity.AddNew();

            entity.AccountId = vwRoule.AccountId;
            entity.Amount1 = vwRoule.Amount1;
            entity.Amount2 = vwRoule.Amount2;
            entity.BookingText = vwRoule.BookingText;
            entity.CategoryId = vwRoule.CategoryId;
            entity.Comment = vwRoule.Comment;
            entity.CostCenterId = vwRoule.CostCenterId;
            // Set from the category's type, not copied from the view. GetSafeGuid is used because
            // CategoryId may be null.
            entity.PositiveAmount = VWCategory.IsIncomeOrInvestment(entity.CategoryId.GetSafeGuid());
            entity.RouleIndex = index;
            entity.RouleName = vwRoule.RouleName;
            // Names longer than 50 characters are cut to the first 50, so a 60-character name
            // keeps only its first 50 characters.
            if (entity.RouleName != null && entity.RouleName.Length > 50)
            {
                entity.RouleName = vwRoule.RouleName.Substring(0, 50);
            }
            entity.RouleStatus = status;
            entity.UseAnd = vwRoule.UseAnd;
            entity.Save();

            return entity.CategoryRouleId.Value;
        }

        /// <summary>
        /// Save uses this flag to avoid starting the retry wrapper a second time while it is
        /// already running.
        /// </summary>
        public bool RetryOperations = true;

        #region :: Konstruktors
        public CategoryRoule() : base()
		{
		}

        public CategoryRoule(KindOfDB kindOfDB) : base()
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
            // Only the constructors that take a database kind fill MandatorId from the current
            // user context; the parameterless constructor leaves it unset.
            Initialize();
        }

        public CategoryRoule(KindOfDB kindOfDB, DbOpenMode dbOpenMode) : base()
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
            Initialize();
        }
        #endregion

        #region :: Private methods

        private void Initialize()
        {
            MandatorId = UserContext.Instance.CurrentMandatorId;
        }
        #endregion

        #region :: Public Methods
        /// <summary>
        /// Adds a new record to the CategoryRoule table
        /// </summary>
        public virtual void AddNew()
        {
            // Only assigns a new key. This method hides the base AddNew, so calls through a
            // base-typed reference skip it.
            CategoryRouleId = Guid.NewGuid();
        }

        #region   :: Debug
        /// <summary>
        /// Useful during debugging. Returns a collection of the
        /// esEntityDebuggerView class.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get { return base.Debug; }
        }
        #endregion

        /// <summary>
        ///     creates CategoryRoule instance copy
        /// </summary>
        public override esEntity CreateInstance()
        {
            // Returns a plain instance with no connection set and no mandator.
            return new CategoryRoule();
        }

        /// <summary>
        /// Save change to DB for CategoryRoule
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                try
                {
                    // The flag is cleared before the retry helper runs, so when the helper calls
                    // Save again it goes to base.Save and does not recurse.
                    RetryOperations = false;
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Restored in finally, so the next Save retries again even after an exception.
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        /// <summary>
        ///     Loads a CategoryRoule with the given id from the database.
        /// </summary>
        public static CategoryRoule Load(Guid categoryRouleId, DbOpenMode dbOpenMode = DbOpenMode.Read)
        {
            // The last error is cleared first, so a stale message does not survive a successful
            // call.
            UserContext.Instance.LastErrorMessage = "";
            var entity = new CategoryRoule(KindOfDB.MainDB, dbOpenMode);
            try
            {
                if (entity.LoadByPrimaryKey(categoryRouleId))
                {
                    return entity;
                }
                // A missing row and a failed load both return null; only a failure sets
                // LastErrorMessage.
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
        ///     Deletes a CategoryRoule with the given id from the database.
        /// </summary>
        public static Boolean Delete(Guid categoryRouleId)
        {
            UserContext.Instance.LastErrorMessage = "";
            var entity = new CategoryRoule(KindOfDB.MainDB, DbOpenMode.Write);
            try
            {
                if (entity.LoadByPrimaryKey(categoryRouleId))
                {
                    // delete 
                    entity.MarkAsDeleted();
                    entity.Save();
                    return true;
                }

                // Returns false with a message when no row has the given id.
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
        ///     Deletes a CategoryRoule with the given id from the database using concurrency.
        /// </summary>
        public static void DeleteOptimistic(Guid categoryRouleId)
		{
			// Deletes by key without reading the row first: AcceptChanges marks the entity as
			// unchanged so that MarkAsDeleted produces a DELETE. No connection is set here, so the
			// base class default is used.
			var entity = new CategoryRoule();
			entity.CategoryRouleId = categoryRouleId;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			entity.Save();
		}

        /// <summary>
        ///     Deletes a CategoryRoule with the given id from the database using concurrency.
        /// </summary>
        public static void DeleteOptimistic(Guid categoryRouleId, esSqlAccessType sqlAccessType)
		{
			// Same as above, but passes the access type to Save. That overload goes straight to
			// the base class and skips the retry wrapper.
			var entity = new CategoryRoule();
			entity.CategoryRouleId = categoryRouleId;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			entity.Save(sqlAccessType);
		}
        #endregion
	
		#region Proxy Stub Operator

		/// <summary>
		/// Performs an implicit conversion from <see cref="CategoryRoule"/>
		/// to <see cref="CategoryRouleProxyStub"/>.
		/// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
		public static implicit operator CategoryRouleProxyStub(CategoryRoule entity)
		{       
			return new CategoryRouleProxyStub(entity);        
		}
        
		#endregion

		#region Foreign Key Joins

		#region UpToAccountByAccountId
        
		#region Many-To-One
        
		[XmlIgnore]
		public Account UpToAccountByAccountId
		{
			get
			{
                // With lazy loading disabled the getter returns null, even when AccountId is set.
                if(base.es.IsLazyLoadDisabled) return null;
                
                // Loaded once and cached; later changes to AccountId do not reload the cached
                // account.
                if(this._UpToAccountByAccountId == null && AccountId != null )
				{
					this._UpToAccountByAccountId = new Account();
					// The related entity is given this entity's connection, so it reads from the
					// same database.
					this._UpToAccountByAccountId.es.Connection.Name = base.es.Connection.Name;
                    this._UpToAccountByAccountId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
					// Registers the account as a pre-save dependency, so it is saved before this
					// rule.
					base.SetPreSave("UpToAccountByAccountId", this._UpToAccountByAccountId);

                    this._UpToAccountByAccountId.Query.Where(this._UpToAccountByAccountId.Query.AccountId == this.AccountId);
                    this._UpToAccountByAccountId.Query.Load();
				}
				
				return this._UpToAccountByAccountId;
			}
			
			set
			{
                base.RemovePreSave("UpToAccountByAccountId");

				if(value == null)
				{
					// Clearing the reference also clears the foreign key.
					this.AccountId = null;
					this._UpToAccountByAccountId = null;
				}
				else
				{
					this.AccountId = value.AccountId;
					this._UpToAccountByAccountId = value;
					base.SetPreSave("UpToAccountByAccountId", this._UpToAccountByAccountId);
				}
				
			}
		}
		#endregion
		
		#endregion
		
		#region UpToCategoryByCategoryId
        
		#region Many-To-One
        
		[XmlIgnore]
		public Category UpToCategoryByCategoryId
		{
			get
			{
                // With lazy loading disabled the getter returns null, even when CategoryId is set.
                if(base.es.IsLazyLoadDisabled) return null;
                
                // Cached after the first load; a later CategoryId change is not picked up.
                if(this._UpToCategoryByCategoryId == null && CategoryId != null )
				{
					this._UpToCategoryByCategoryId = new Category();
					this._UpToCategoryByCategoryId.es.Connection.Name = base.es.Connection.Name;
                    this._UpToCategoryByCategoryId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
					base.SetPreSave("UpToCategoryByCategoryId", this._UpToCategoryByCategoryId);

                    this._UpToCategoryByCategoryId.Query.Where(this._UpToCategoryByCategoryId.Query.CategoryId == this.CategoryId);
                    this._UpToCategoryByCategoryId.Query.Load();
				}
				
				return this._UpToCategoryByCategoryId;
			}
			
			set
			{
                base.RemovePreSave("UpToCategoryByCategoryId");

				if(value == null)
				{
					this.CategoryId = null;
					this._UpToCategoryByCategoryId = null;
				}
				else
				{
					this.CategoryId = value.CategoryId;
					this._UpToCategoryByCategoryId = value;
					base.SetPreSave("UpToCategoryByCategoryId", this._UpToCategoryByCategoryId);
				}
				
			}
		}
		#endregion
		
		#endregion
		
		#region UpToCostCenterByCostCenterId
		
		#region Many-To-One
        
		[XmlIgnore]
		public CostCenter UpToCostCenterByCostCenterId
		{
			get
			{
                // With lazy loading disabled the getter returns null, even when CostCenterId is
                // set.
                if(base.es.IsLazyLoadDisabled) return null;
                
                // Cached after the first load; a later CostCenterId change is not picked up.
                if(this._UpToCostCenterByCostCenterId == null && CostCenterId != null )
				{
					this._UpToCostCenterByCostCenterId = new CostCenter();
					this._UpToCostCenterByCostCenterId.es.Connection.Name = base.es.Connection.Name;
                    this._UpToCostCenterByCostCenterId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
					base.SetPreSave("UpToCostCenterByCostCenterId", this._UpToCostCenterByCostCenterId);

                    this._UpToCostCenterByCostCenterId.Query.Where(this._UpToCostCenterByCostCenterId.Query.CostCenterId == this.CostCenterId);
                    this._UpToCostCenterByCostCenterId.Query.Load();
				}
				
				return this._UpToCostCenterByCostCenterId;
			}
			
			set
			{
                base.RemovePreSave("UpToCostCenterByCostCenterId");

				if(value == null)
				{
					this.CostCenterId = null;
					this._UpToCostCenterByCostCenterId = null;
				}
				else
				{
					this.CostCenterId = value.CostCenterId;
					this._UpToCostCenterByCostCenterId = value;
					base.SetPreSave("UpToCostCenterByCostCenterId", this._UpToCostCenterByCostCenterId);
				}
				
			}
		}
		#endregion
		
		#endregion
		
		#region UpToMandatorByMandatorId
		
		#region Many-To-One
        
		[XmlIgnore]
		public Mandator UpToMandatorByMandatorId
		{
			get
			{
                // With lazy loading disabled the getter returns null, even when MandatorId is set.
                if(base.es.IsLazyLoadDisabled) return null;
                
                // Cached after the first load; a later MandatorId change is not picked up.
                if(this._UpToMandatorByMandatorId == null && MandatorId != null )
				{
					this._UpToMandatorByMandatorId = new Mandator();
					this._UpToMandatorByMandatorId.es.Connection.Name = base.es.Connection.Name;
                    this._UpToMandatorByMandatorId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
					base.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);

                    this._UpToMandatorByMandatorId.Query.Where(this._UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
                    this._UpToMandatorByMandatorId.Query.Load();
				}
				
				return this._UpToMandatorByMandatorId;
			}
			
			set
			{
                base.RemovePreSave("UpToMandatorByMandatorId");

				if(value == null)
				{
					this.MandatorId = null;
					this._UpToMandatorByMandatorId = null;
				}
				else
				{
					this.MandatorId = value.MandatorId;
					this._UpToMandatorByMandatorId = value;
					base.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
				}
				
			}
		}
		#endregion
		
		#endregion

        protected override void ApplyPreSaveKeys()
        {
            // Keys are not copied on delete. Only the mandator's key is copied from its related
            // entity after pre-save; the account, category and cost centre keys are not.
            if (!this.es.IsDeleted)
            {
                if (this._UpToMandatorByMandatorId != null)
                {
                    this.MandatorId = this._UpToMandatorByMandatorId.MandatorId;
                }
            }
        }

	    #endregion
    }
}
