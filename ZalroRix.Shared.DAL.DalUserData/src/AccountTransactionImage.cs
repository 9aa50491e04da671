using System;
using System.Data;
using System.Data.SqlClient;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Diagnostics;
using ZalroRix.Shared.DAL.DalShared;
using System.Transactions;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'AccountTransactionImage' table
	/// </summary>
    [Serializable, XmlType("AccountTransactionImage"), DataContract, DebuggerDisplay("Data = {Debug}")]
	public class AccountTransactionImage : esAccountTransactionImage
	{
        public static Guid UpdateImage(ZalroRix.Shared.Core.KindOfDB kindOfDB, Guid accountTransactionId, string filename, string filetype, byte[] picture)
        {
            try
            {
                AccountTransactionImage accountTransactionImage;
                AccountTransactionImageCollection accountTransactionImagesLocalCol = new AccountTransactionImageCollection(kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadWrite);
                accountTransactionImagesLocalCol.Query.Where(accountTransactionImagesLocalCol.Query.AccountTransactionId.Equal(accountTransactionId));
                if (accountTransactionImagesLocalCol.Query.Load())
                {
                    accountTransactionImage = accountTransactionImagesLocalCol[0];
                }
                else
                {
                    accountTransactionImage = accountTransactionImagesLocalCol.AddNew();
                }
                accountTransactionImage.AccountTransactionId = accountTransactionId;
                accountTransactionImage.Filename = filename;
                accountTransactionImage.Filetype = filetype;
                accountTransactionImage.SlipImage = picture;
                accountTransactionImagesLocalCol.Save();
                return accountTransactionImage.AccountTransactionImageId.Value;
            }
            catch (Exception ex)
            {
                ZalroRix.Shared.Core.Utilities.LogException(ex);
                return Guid.Empty;
            }
        }

        public static AccountTransactionImage GetItem(Guid? accountTransactionImageId)
        {
            if (!accountTransactionImageId.HasValue)
            {
                return null;
            }
            AccountTransactionImage accountTransactionImage = new AccountTransactionImage(ZalroRix.Shared.Core.KindOfDB.CCAccounting);
            
            if (accountTransactionImage.LoadByPrimaryKey(accountTransactionImageId.Value))
            {
                return accountTransactionImage;
            }
            return null;
        }

        public bool RetryOperations = true;

        /// <summary>
        /// Represents the 'AccountTransactionImage' table
        /// </summary>
		public AccountTransactionImage() : base() { }
        public AccountTransactionImage(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
        }

        public AccountTransactionImage(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

		/// <summary>
		/// Initializes for new record - with new unique key. 
		/// Then call Save() to commit the record to the database 
		/// </summary>
		public virtual void AddNew()
		{
			this.AccountTransactionImageId = Guid.NewGuid();
		}

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override EntitySpaces.Core.esEntityDebuggerView[] Debug { get { return base.Debug; } }

		public override EntitySpaces.Core.esEntity CreateInstance()
		{
			return new AccountTransactionImage();
		}
        /// <summary>
        /// Commits the
        /// <see cref="T:EntitySpaces.Core.esEntity"></see>
        /// object to the database.
        /// </summary>
        public override void Save()
        {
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

        #region Static Quick Access Methods

        /// <summary>
        /// Loads an object from the database, using a given connectionstring and open mode
        /// </summary>
        /// <param name="accountTransactionImageId">PK value(s) to load on</param>
        /// <param name="dbOpenMode">ReadWrite, Read or Write only transaction type</param>
        /// <returns>Returns a typed esEntity object that was loaded, else null</returns>		
        public static AccountTransactionImage Load(Guid accountTransactionImageId, ZalroRix.Shared.Core.DbOpenMode dbOpenMode = default(ZalroRix.Shared.Core.DbOpenMode))
        {
            ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";

            var entity = new AccountTransactionImage(ZalroRix.Shared.Core.KindOfDB.CCAccounting, dbOpenMode);

            try
            {
                return entity.LoadByPrimaryKey(accountTransactionImageId) ? entity : null;
            }
            catch (Exception ex)
            {
                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
                ZalroRix.Shared.Core.Utilities.LogException(ex);
                return null;
            }
        }


        /// <summary>
        /// Deletes an object from the database, using a given connectionstring and open mode
        /// </summary>
        /// <param name="accountTransactionImageId">PK value(s) to delete on</param>
        /// <returns>true if the Delete succeeds, false if the object does not exists or the delete fails</returns>
        public static bool Delete(Guid accountTransactionImageId)
        {
            ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "";

            var entity = new AccountTransactionImage(ZalroRix.Shared.Core.KindOfDB.CCAccounting, ZalroRix.Shared.Core.DbOpenMode.ReadWrite);

            try
            {
                if (entity.LoadByPrimaryKey(accountTransactionImageId))
                {
                    entity.MarkAsDeleted();
                    entity.Save();
                    return true;
                }

                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = "Loading the object failed";
                return false;
            }
            catch (Exception ex)
            {
                ZalroRix.Shared.Core.UserContext.Instance.LastErrorMessage = ex.Message;
                ZalroRix.Shared.Core.Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Delete AccountTransactionImage from the database using an "optimistic where clause",
        /// using that where clause for this AccountTransactionImage ... if this AccountTransactionImage has a Timestamp column,
        /// the Timestamp column is used in the optimistic where clause
        /// </summary>
        /// <param name="accountTransactionImageId">PK value(s) to load on</param>
        public static void DeleteOptimistic(Guid accountTransactionImageId)
        {
            AccountTransactionImage entity = new AccountTransactionImage();
            entity.AccountTransactionImageId = accountTransactionImageId;
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }


        /// <summary>
        /// Delete AccountTransactionImage from the database using an "optimistic where clause",
        /// using that where clause for this AccountTransactionImage ... if this AccountTransactionImage has a Timestamp column,
        /// the Timestamp column is used in the optimistic where clause
        /// </summary>
        /// <param name="accountTransactionImageId">PK value(s) to load on</param>
        /// <param name="sqlAccessType">Type of access to SQL table to apply</param>
        public static void DeleteOptimistic(Guid accountTransactionImageId, esSqlAccessType sqlAccessType)
        {
            AccountTransactionImage entity = new AccountTransactionImage();
            entity.AccountTransactionImageId = accountTransactionImageId;
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }

        #endregion


        public static implicit operator AccountTransactionImageProxyStub(AccountTransactionImage entity)
        {
            return new AccountTransactionImageProxyStub(entity);
        }

        #region Parent Properties
        [XmlIgnore]
        public AccountTransaction UpToAccountTransactionByAccountTransactionId
        {
            get
            {
                if (es.IsLazyLoadDisabled) return null;

                if (_UpToAccountTransactionByAccountTransactionId == null)
                {
                    if (this.AccountTransactionId != null)
                    {
                        _UpToAccountTransactionByAccountTransactionId = new AccountTransaction();
                        _UpToAccountTransactionByAccountTransactionId.es.Connection.Name = this.es.Connection.Name;
                        _UpToAccountTransactionByAccountTransactionId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                        this.SetPreSave("UpToAccountTransactionByAccountTransactionId", _UpToAccountTransactionByAccountTransactionId);
                        _UpToAccountTransactionByAccountTransactionId.Query.Where(_UpToAccountTransactionByAccountTransactionId.Query.AccountTransactionId == this.AccountTransactionId);
                        _UpToAccountTransactionByAccountTransactionId.Query.Load();
                    }
                }

                return _UpToAccountTransactionByAccountTransactionId;
            }

            set
            {
                this.RemovePreSave("UpToAccountTransactionByAccountTransactionId");

                if (value == null)
                {
                    this.AccountTransactionId = null;
                    this._UpToAccountTransactionByAccountTransactionId = null;
                }
                else
                {
                    this.AccountTransactionId = value.AccountTransactionId;
                    this._UpToAccountTransactionByAccountTransactionId = value;
                    this.SetPreSave("UpToAccountTransactionByAccountTransactionId", _UpToAccountTransactionByAccountTransactionId);
                }

            }
        }
        #endregion
	}
}
