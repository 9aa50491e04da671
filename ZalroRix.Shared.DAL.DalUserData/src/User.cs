/*
 * Data-access entity for user rows in the master database, plus static helpers that look up,
 * create, update and delete users by name or key. Each helper builds its own User or
 * UserCollection, points it at the master database read-only or read-write through DalDBManager,
 * and runs one EntitySpaces query or save. Failures are mostly reported as false, 0, null or an
 * empty string, with the exception text left in UserContext.Instance.LastErrorMessage. Instance
 * members cover save with a retry guard and the lazily built child collections for mandator and
 * contract links. Those child collections are registered for post-save so that a new user's key
 * reaches them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System.Linq;

namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// Encapsulates the 'User' table
/// </summary>

	[Serializable, DataContract, DebuggerDisplay("Data = {Debug}"), XmlType("User")]
	public class User : esUser, IDisposable
	{
        /// <summary>
        /// Callers load a user in a using block; the entity keeps no connection open between its calls, so
        /// there is nothing to release.
        /// </summary>
        public void Dispose()
        {
        }

        public static UserCollection GetCollection()
        {
            // The collection constructor opens the master database read-only, and
            // UserCollection.LoadAll routes through DalDBManager.LoadAllWithRetry.
            UserCollection coll = new UserCollection(KindOfDB.MasterDB);
            coll.LoadAll();
            return coll;
        }

        public static bool SetInitialOnetimePassword(string userName, string initialOnetimePassword)
        {
            // Read-write mode is needed here because the matched row is saved back.
            User user = new User(KindOfDB.MasterDB, DbOpenMode.ReadWrite);
            user.Query.Where(user.Query.Name.Equal(userName));
            // Only the first row the name query loads is updated, and false means no user has that
            // name.
            if (user.Query.Load())
            {
                user.OTPWInitialPassword = initialOnetimePassword;
                user.Save();
                return true;
            }
            return false;
        }

        public static string GetUserNameFromCollection(int? userId, UserCollection collection)
        {
            // Empty string covers both a missing id and a missing collection, so callers cannot
            // tell those apart from an unknown id.
            if (!userId.HasValue || collection == null)
                return string.Empty;

            // Linear scan: returns the first user whose UserId equals the requested value.
            foreach (User user in collection)
            {
                // ReSharper disable PossibleInvalidOperationException
                if (userId.Value == user.UserId.Value)
                    return user.Name;
                // ReSharper restore PossibleInvalidOperationException
            }

            return string.Empty;
        }

        public static bool UpdateUser(int nUserID, string strName, string strDescription, bool bResetPassword, string strPW, bool isAdmin)
		{
		    // LastErrorMessage is written only on exception, so a false return for an unknown key
		    // leaves any earlier message in place.
		    try
		    {
                User user = new User(KindOfDB.MasterDB, DbOpenMode.ReadWrite);
                if (!user.LoadByPrimaryKey(nUserID))
                    return false;

                user.Name = strName;
                user.Description = strDescription;
                    
                // When bResetPassword is false the stored hash is left as it is, whatever strPW
                // holds.
                if (bResetPassword)
                    user.PasswordHash = strPW.Trim().Length == 0 ? null : Utilities.GetPasswordHashString(strPW.Trim());

                // Type 1 marks an administrator and 0 a normal user, the same value that
                // GetIdFromName and the admin queries test.
                user.Type = isAdmin ? 1 : 0;

                user.Save();

			    return true;
		    }
		    catch (Exception ex)
		    {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return false;
		    }
		}

        /// <summary>
        /// Returns the new UserId, or 0 if anything throws, so 0 doubles as the failure value.
        /// </summary>
        public static int InsertUser(string strName, string strDescription, string strPW, bool isAdmin)
		{
		    try
		    {
                User user = new User(KindOfDB.MasterDB, DbOpenMode.ReadWrite);
                user.AddNew();
                user.Name = strName;
                user.Description = strDescription;
                user.PasswordHash = strPW.Trim().Length == 0 ? null : Utilities.GetPasswordHashString(strPW.Trim());
                user.Type = isAdmin ? 1 : 0;
                // Id is a separate GUID column set alongside the database key UserId.
                user.Id = Guid.NewGuid();
                user.Save();

                // UserId is only read after Save, where it is expected to hold the key assigned
                // for the new row.
                return user.UserId.Value;
		    }
		    catch (Exception ex)
		    {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return 0;
		    }
		}

		/// <summary>
		/// The long key is narrowed to int before the primary-key lookup.
		/// </summary>
		public static bool DeleteUser(long lDSN)
		{
		    // The message is cleared up front, so after this call it is empty on success, the
		    // not-found text, or the exception message.
		    UserContext.Instance.LastErrorMessage = "";
            User user = new User(KindOfDB.MasterDB, DbOpenMode.ReadWrite);

            try
		    {
                if (user.LoadByPrimaryKey((int)lDSN))
                {
                    // MarkAsDeleted flags the loaded row, and the delete is only issued by the
                    // Save that follows.
                    user.MarkAsDeleted();
                    user.Save();
                    return true;
                }

                UserContext.Instance.LastErrorMessage = Strings.ConfigurationString1;
                return false;
		    }
		    catch (Exception ex)
		    {
		        UserContext.Instance.LastErrorMessage = ex.Message;
		        return false;
		    }

		}

        /// <summary>
        /// Returns the total number of users; the ref arguments are filled only when exactly one
        /// user exists, otherwise they keep the caller's values.
        /// </summary>
        public static int GetUserCount(ref int userId, ref string userName, ref string userHash)
        {
            int userCount = 0;

            UserCollection users = new UserCollection(KindOfDB.MasterDB);
            // If LoadAll reports no rows the count stays 0.
            if(users.LoadAll())
            {
                userCount = users.Count;

                // Example: with three users this returns 3 and leaves userId, userName and
                // userHash untouched; with one user it copies that user's id, name and hash.
                if (userCount == 1)
                {
                    foreach (User user in users)
                    {
                        userId = user.UserId.Value;
                        userName = user.Name;
                        userHash = user.PasswordHash;
                    }
                }
            }

            return userCount;
        }


        /// <summary>
        /// Returns null when no user has the name, and also returns the stored null hash of a user
        /// without a password, so callers see no difference between the two.
        /// </summary>
        public static string GetPasswordHashFromUsername(string userName)
        {
            User user = new User(KindOfDB.MasterDB);
            user.Query.Where(user.Query.Name.Equal(userName));
            if (user.Query.Load())
                return user.PasswordHash;

            return null;
        }


        /// <summary>
        /// Wraps the two-argument overload and discards its admin flag.
        /// </summary>
        public static int GetIdFromName(string userName)
        {
            bool dummy = false;
            return GetIdFromName(userName, ref dummy);
        }

        /// <summary>
        /// If several rows share the name, the first loaded row supplies both the id and the admin
        /// flag; 0 with userIsAdmin false means not found.
        /// </summary>
        public static int GetIdFromName(string userName, ref bool userIsAdmin)
        {
            UserCollection user = new UserCollection(KindOfDB.MasterDB);
            user.Query.Where(user.Query.Name.Equal(userName));
            // ReSharper disable ConvertIfStatementToReturnStatement
            if (user.Query.Load())
            {
                // ReSharper disable PossibleInvalidOperationException
                userIsAdmin = user[0].Type.Value == 1;
                return user[0].UserId.Value;
                // ReSharper restore PossibleInvalidOperationException
            }
            // ReSharper restore ConvertIfStatementToReturnStatement
            userIsAdmin = false;
            return 0;
        }

        /// <summary>
        /// user is always assigned, as a loaded entity on true or an unloaded one on false.
        /// </summary>
        public static bool IsUserDefined(string userName, out User user)
        {
            user = new User(KindOfDB.MasterDB);
            user.Query.Where(user.Query.Name.Equal(userName));
            if (user.Query.Load())
                return true;
            return false;
        }

        public static bool SetResetPassword(string userName, string resetPassword)
        {
            // GetIdFromName yields 0 for an unknown name, which ends the call with false before
            // any load by key.
            int userId = GetIdFromName(userName);
            // ReSharper disable ConvertIfStatementToReturnStatement
            if (userId <= 0)
                return false;
            // ReSharper restore ConvertIfStatementToReturnStatement
            return SetResetPassword(userId, resetPassword);            
        }

        /// <summary>
        /// Stores the given value in the ResetPassword column of the user with this key; false when
        /// the key is not found.
        /// </summary>
        public static bool SetResetPassword(int userId, string resetPassword)
        {
            User user = new User(KindOfDB.MasterDB, DbOpenMode.ReadWrite);
            if (user.LoadByPrimaryKey(userId))
            {
                user.ResetPassword = resetPassword;
                user.Save();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns 0 when LoadAll reports no rows.
        /// </summary>
        public static int GetAdminCount()
        {
            UserCollection user = new UserCollection(KindOfDB.MasterDB);
            user.Query.Where(user.Query.Type.Equal(1));
            // ReSharper disable ConvertIfStatementToReturnStatement
            if (user.LoadAll())
                return user.Count;
            // ReSharper restore ConvertIfStatementToReturnStatement
            return 0;
        }

        /// <summary>
        /// The query is ordered by ascending UserId so that element 0 is the one with the lowest
        /// key; 0 is returned when nothing loads.
        /// </summary>
        public static int GetFirstAdminId()
        {
            UserCollection user = new UserCollection(KindOfDB.MasterDB);
            user.Query.Where(user.Query.Type.Equal(1)).OrderBy(user.Query.UserId.Ascending);
            if (user.LoadAll())
                return Utilities.GetSafeInt(user[0].UserId);
            return 0;
        }

        /// <summary>
        /// Returns an empty string when the key is not found.
        /// </summary>
        public static string GetNameFromId(int userId)
        {
            User user = new User(KindOfDB.MasterDB);

            if (user.LoadByPrimaryKey(userId))
                return user.Name;

            return string.Empty;
        }

        /// <summary>
        /// Chooses the user to preselect: the only user if there is exactly one, otherwise the
        /// LastUser profile entry, otherwise the first admin.
        /// </summary>
        public static int GetDefaultUserId()
        {
            int dummyUserId = 0;
            string dummyUserName = string.Empty;
            string dummyUserHash = string.Empty;

            // Only the count and, for a single user, the id are used; name and hash are discarded.
            int userCount = GetUserCount(ref dummyUserId, ref dummyUserName, ref dummyUserHash);
            // The LastUser entry is read from the Options section with an empty default, so a
            // missing entry skips the name lookup.
            string userName = GlobalSettings.GetProfileString("Options", "LastUser", "", null, false);

            // 978301 Wenn nur ein user vorhanden dann diesen auf alle Fälle nehmen
            // dieser wird auch verwendet falls user gelöscht wird da er nichtmehr existiert
            if (userCount == 1)
                return dummyUserId;

            // sonst schauen wenn EIN user zuletzt angemeldet wurde als default unabhängig davon ob meherere
            // user angelegt worden sind
            if (userCount > 1 && userName.Length > 0)
                return GetIdFromName(userName);

            // sonst ersten admin zurückliefern falls dieser existiert
            return GetFirstAdminId();
        }

        /// <summary>
        /// Sets a new password for the given key; false for an unknown key or on exception, with
        /// the message kept in LastErrorMessage.
        /// </summary>
        public static bool SetUserPassword(int userId, string password)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;

            try
            {
                User user = new User(KindOfDB.MasterDB, DbOpenMode.ReadWrite);
                if (!user.LoadByPrimaryKey(userId))
                    return false;

                // Unlike UpdateUser and InsertUser the password is not trimmed, so only a truly
                // empty string clears the hash, and " " is hashed.
                user.PasswordHash = password.Length == 0 ? null : Utilities.GetPasswordHashString(password);
                user.Save();

                return true;
            }
            catch (Exception ex)
            {
                UserContext.Instance.LastErrorMessage = ex.Message;
                return false;
            }
        }



        /// <summary>
        /// When true, Save goes through DalDBManager.SaveEntityWithRetry; a caller can set it to
        /// false to save directly through the base implementation.
        /// </summary>
        public bool RetryOperations = true;




        /// <summary>
        /// Leaves the connection as EntitySpaces configures it by default; CreateInstance uses this
        /// constructor.
        /// </summary>
        public User()
        {
        }

        public User(KindOfDB kindOfDB)
        {
            // Without a mode the entity is opened read-only, so callers that save must use the
            // two-argument constructor.
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public User(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

        public virtual void AddNew()
        {
        }

        /// <summary>
        /// RootHidden makes the debugger show the entries of the base debug view directly instead
        /// of a nested node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
	    protected override esEntityDebuggerView[] Debug
        {
            get { return base.Debug; }
        }

        /// <summary>
        /// EntitySpaces calls this when it needs a fresh instance of this entity type, for example
        /// while filling a collection.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new User();
        }

        public override void Save()
        {
            // The flag is cleared for the duration of the helper, so any Save call on this entity
            // made from inside it goes to base.Save instead of back into the helper.
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // finally restores the flag even if the helper throws, so the next Save uses
                    // the helper again.
                    RetryOperations = true;
                }
            }
            else
                base.Save();
        }

        /// <summary>
        /// Returns null both when the key is missing and on exception; LastErrorMessage is empty in
        /// the first case and holds the exception text in the second.
        /// </summary>
        public static User Load(int userId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = "";
            User entity = new User(KindOfDB.MasterDB, dbOpenMode);

            try
            {
                if (entity.LoadByPrimaryKey(userId))
                    return entity;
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
        /// Same flow as DeleteUser but keyed by int and also logging the exception; the not-found
        /// message comes from Strings.String1.
        /// </summary>
        public static bool Delete(int userId)
        {
            UserContext.Instance.LastErrorMessage = "";
            User user = new User(KindOfDB.MasterDB, DbOpenMode.ReadWrite);

            try
            {
                if (user.LoadByPrimaryKey(userId))
                {
                    user.MarkAsDeleted();
                    user.Save();
                    return true;
                }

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
        /// Deletes by key without reading the row first, using the default access type.
        /// </summary>
        public static void DeleteOptimistic(int userId)
        {
            User entity = new User{UserId = userId};
            // AcceptChanges takes the new entity out of the added state, so MarkAsDeleted and Save
            // produce a delete for that key instead of discarding an unsaved row.
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <summary>
        /// Same as the overload above, but the delete is saved with the given SQL access type.
        /// </summary>
        public static void DeleteOptimistic(int userId, esSqlAccessType sqlAccessType)
        {
            User entity = new User{UserId = userId};
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }

        /// <summary>
        /// Lets a User be passed wherever a UserProxyStub is expected by wrapping it.
        /// </summary>
        public static implicit operator UserProxyStub(User entity)
        {
            return new UserProxyStub(entity);
        }

        #region ForeignKeyCollections

        #region UpToMandatorHitCollectionByMandatorId - ManyToMany
        /// <summary>
        /// Maps to Mandator.HitCollection by MandatorId
        /// </summary>
        [XmlIgnore]
        public MandatorCollection UpToMandatorCollection
        {
            // Built once on first read and cached until the setter clears it; later reads do not
            // requery.
            get
            {
                if (_UpToMandatorCollection == null)
                {
                    _UpToMandatorCollection = new MandatorCollection();
                    // The child collection copies this entity's connection name and string so its
                    // queries run against the same database and mode.
                    this._UpToMandatorCollection.es.Connection.Name = this.es.Connection.Name;
                    this._UpToMandatorCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    // Registering for post-save makes this collection part of what is handled
                    // after the user itself is saved.
                    SetPostSave("UpToMandatorCollection", _UpToMandatorCollection);

                    // With lazy load disabled, or for a user without a key yet, the collection
                    // stays empty.
                    if (!this.es.IsLazyLoadDisabled)
                    {
                        if (this.UserId.HasValue)
						{
							// Selects every mandator column, joining through the MandatorUser link
							// table on MandatorId and keeping only links whose UserId is this
							// user.
							MandatorQuery m = new MandatorQuery("m");
							MandatorUserQuery j = new MandatorUserQuery("j");
							 m.Select(m);
							 m.InnerJoin(j).On(m.MandatorId == j.MandatorId);
							 m.Where(j.UserId == this.UserId );

                            _UpToMandatorCollection.Load(m);
						}
                    }
                }

                return _UpToMandatorCollection;
            }

            set
            {
                // Only null is accepted; assigning null drops the cached collection and its
                // post-save registration, so the next read builds and loads it again.
                if (value != null) throw new Exception("'value' Must be null");

                if (_UpToMandatorCollection != null)
                {
                    RemovePostSave("UpToMandatorCollection");
                    _UpToMandatorCollection = null;
                }
            }
        }
        
        /// <summary>
        /// Associate a MandatorCollection to this User
        /// </summary>

        public void AssociateMandatorCollection(Mandator entity)
        {
            // Creates the shared link collection on first use; Associate and Dissociate both add
            // rows to this same collection.
            if (_MandatorUserCollection == null)
            {
                _MandatorUserCollection = new MandatorUserCollection();
                this._MandatorUserCollection.es.Connection.Name = this.es.Connection.Name;
                this._MandatorUserCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                this.SetPostSave("MandatorUserCollection", _MandatorUserCollection);
            }
				
            // For a user not yet saved, UserId is null here and is filled in by ApplyPostSaveKeys
            // when the user is saved.
            MandatorUser obj = _MandatorUserCollection.AddNew();
            obj.UserId = this.UserId;
            obj.MandatorId = entity.MandatorId;
        }

        /// <summary>
        /// Dissociate a MandatorCollection from this User
        /// </summary>
        
        public void DissociateMandatorCollection(Mandator entity)
        {
            // Uses the same lazily created link collection as AssociateMandatorCollection.
            if (_MandatorUserCollection == null)
            {
                _MandatorUserCollection = new MandatorUserCollection();
                this._MandatorUserCollection.es.Connection.Name = this.es.Connection.Name;
                this._MandatorUserCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                this.SetPostSave("MandatorUserCollection", _MandatorUserCollection);
            }

            MandatorUser obj = _MandatorUserCollection.AddNew();
            obj.UserId = this.UserId;
            obj.MandatorId = entity.MandatorId;
            // The link row is marked unchanged and then deleted, so saving removes the existing
            // MandatorUser row for this user and mandator instead of inserting one.
            obj.AcceptChanges();
            obj.MarkAsDeleted();
        }

        #endregion
        
		#region MandatorUserCollectionByUserId - Zero To Many
		
		/// <summary>
		/// Describes the MandatorUser child relation for EntitySpaces prefetch: the child's UserId
		/// column matches the parent's UserId.
		/// </summary>
		static public esPrefetchMap Prefetch_MandatorUserCollectionByUserId
		{
			get
			{
				esPrefetchMap map = new esPrefetchMap();
				map.PrefetchDelegate = MandatorUserCollectionByUserId_Delegate;
				// The property name must match the case in CreateCollectionForPrefetch so the
				// prefetched rows land in the right collection.
				map.PropertyName = "MandatorUserCollectionByUserId";
				map.MyColumnName = "UserId";
				map.ParentColumnName = "UserId";
				map.IsMultiPartKey = false;
				return map;
			}
		}
		
		/// <summary>
		/// Builds one level of the prefetch join: the first call makes the MandatorUser query the
		/// root, and each call joins a fresh UserQuery on UserId and hands it on as data.You for
		/// the next level.
		/// </summary>
		static private void MandatorUserCollectionByUserId_Delegate(esPrefetchParameters data)
		{
			UserQuery parent = new UserQuery(data.NextAlias());
			// Reuses the query passed in by an outer level if there is one, otherwise starts a new
			// aliased MandatorUser query.
			MandatorUserQuery me = data.You != null ? data.You as MandatorUserQuery : new MandatorUserQuery(data.NextAlias());
			
			if (data.Root == null)
			{
				data.Root = me;
			}

			data.Root.InnerJoin(parent).On(parent.UserId == me.UserId);
			data.You = parent;
		}
		
		[XmlIgnore]
		public MandatorUserCollection MandatorUserCollectionByUserId
		{
			// Lazily created; the query runs only when UserId has a value and lazy load is
			// enabled.
			get
			{
				if(_MandatorUserCollectionByUserId == null)
				{
					_MandatorUserCollectionByUserId = new MandatorUserCollection();
					this._MandatorUserCollectionByUserId.es.Connection.Name = this.es.Connection.Name;
					this._MandatorUserCollectionByUserId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					 
					this.SetPostSave("MandatorUserCollectionByUserId", _MandatorUserCollectionByUserId);
				
					if (this.UserId.HasValue)
					{
						if(!this.es.IsLazyLoadDisabled)
						{
							this._MandatorUserCollectionByUserId.Query.Where(this._MandatorUserCollectionByUserId.Query.UserId == this.UserId); 
							this._MandatorUserCollectionByUserId.Query.Load();
						}

						// This is a hack for preserving the FK (SubSonic does it this way :-()
						this._MandatorUserCollectionByUserId.fks.Add("UserId", this.UserId);
					}
				}
				
				return _MandatorUserCollectionByUserId;
			}
		
			set 
			{ 
				// Same null-only rule as UpToMandatorCollection: clearing forces a reload on the
				// next read.
				if (value != null) throw new Exception("'value' Must be null");

				if (_MandatorUserCollectionByUserId != null)
				{
					RemovePostSave("MandatorUserCollectionByUserId");
					_MandatorUserCollectionByUserId = null;
				}
			} 
		}
		
		#endregion
			
		#region UpToContractHitCollectionByContractId - ManyToMany
		/// <summary>
		/// Maps to Contract.HitCollection by ContractId
		/// </summary>
        [XmlIgnore]
		public ContractCollection UpToContractCollection
		{
			// Mirrors UpToMandatorCollection for contracts, joining through the UserContract link
			// table on ContractId.
			get
			{
                if (_UpToContractCollection == null)
                {
                    _UpToContractCollection = new ContractCollection();
                    this._UpToContractCollection.es.Connection.Name = this.es.Connection.Name;
                    this._UpToContractCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
                    SetPostSave("UpToContractCollection", _UpToContractCollection);

                    if (!this.es.IsLazyLoadDisabled)
                    {
                        if( this.UserId.HasValue)
						{
							// Selects every contract column for contracts linked to this user
							// through UserContract.
							ContractQuery m = new ContractQuery("m");
							UserContractQuery j = new UserContractQuery("j");
							 m.Select(m);
							 m.InnerJoin(j).On(m.ContractId == j.ContractId);
							 m.Where(j.UserId == this.UserId );

                            _UpToContractCollection.Load(m);
						}
                    }
                }

                return _UpToContractCollection;
			}
			
			set
			{
                // Only null is accepted; clearing drops the cache and its post-save registration.
                if (value != null) throw new Exception("'value' Must be null");
				
				if (_UpToContractCollection != null)
				{
					RemovePostSave("UpToContractCollection");
					_UpToContractCollection = null;
				}
			} 
		}
		
		/// <summary>
		/// Associate a ContractCollection to this User
		/// </summary>
		
		public void AssociateContractCollection(Contract entity)
		{
			// Shared by AssociateContractCollection and DissociateContractCollection, created on
			// first use with this entity's connection.
			if (_UserContractCollection == null)
			{
				_UserContractCollection = new UserContractCollection();
                this._UserContractCollection.es.Connection.Name = this.es.Connection.Name;
                this._UserContractCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
				this.SetPostSave("UserContractCollection", _UserContractCollection);
			}
				
			// Adds an insert of a UserContract link; UserId is filled at save time if the user is
			// still new.
			UserContract obj = _UserContractCollection.AddNew();
			obj.UserId = this.UserId;
			obj.ContractId = entity.ContractId;
		}

		/// <summary>
		/// Dissociate a ContractCollection from this User
		/// </summary>
		
		public void DissociateContractCollection(Contract entity)
		{
			if (_UserContractCollection == null)
			{
				_UserContractCollection = new UserContractCollection();
                this._UserContractCollection.es.Connection.Name = this.es.Connection.Name;
                this._UserContractCollection.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
				this.SetPostSave("UserContractCollection", _UserContractCollection);
			}
				
			// Adds a link row and marks it as an existing row to delete, so saving removes the
			// link between this user and the contract.
			UserContract obj = _UserContractCollection.AddNew();
			obj.UserId = this.UserId;
			obj.ContractId = entity.ContractId;
			obj.AcceptChanges();
			obj.MarkAsDeleted();
		}
		
		#endregion
		
		#region UserContractCollectionByUserId - Zero To Many
		
		/// <summary>
		/// Prefetch description for the UserContract child relation, matched on UserId in both
		/// tables.
		/// </summary>
		static public esPrefetchMap Prefetch_UserContractCollectionByUserId
		{
			get
			{
				esPrefetchMap map = new esPrefetchMap();
				map.PrefetchDelegate = UserContractCollectionByUserId_Delegate;
				map.PropertyName = "UserContractCollectionByUserId";
				map.MyColumnName = "UserId";
				map.ParentColumnName = "UserId";
				map.IsMultiPartKey = false;
				return map;
			}
		}
		
		/// <summary>
		/// Same join-chain pattern as the mandator delegate, with UserContract as the child query.
		/// </summary>
		static private void UserContractCollectionByUserId_Delegate(esPrefetchParameters data)
		{
			UserQuery parent = new UserQuery(data.NextAlias());
			UserContractQuery me = data.You != null ? data.You as UserContractQuery : new UserContractQuery(data.NextAlias());
			
			if (data.Root == null)
			{
				data.Root = me;
			}

			data.Root.InnerJoin(parent).On(parent.UserId == me.UserId);
			data.You = parent;
		}
		
		[XmlIgnore]
		public UserContractCollection UserContractCollectionByUserId
		{
			// Lazily created and loaded by UserId when a key exists and lazy load is enabled.
			get
			{
				if(_UserContractCollectionByUserId == null)
				{
					_UserContractCollectionByUserId = new UserContractCollection();
					this._UserContractCollectionByUserId.es.Connection.Name = this.es.Connection.Name;
					this._UserContractCollectionByUserId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					 
					this.SetPostSave("UserContractCollectionByUserId", _UserContractCollectionByUserId);
				
					if (this.UserId.HasValue)
					{
						if(!this.es.IsLazyLoadDisabled)
						{
							this._UserContractCollectionByUserId.Query.Where(this._UserContractCollectionByUserId.Query.UserId == this.UserId); 
							this._UserContractCollectionByUserId.Query.Load();
						}

						// This is a hack for preserving the FK (SubSonic does it this way :-()
						this._UserContractCollectionByUserId.fks.Add("UserId", this.UserId);
					}
				}
				
				return _UserContractCollectionByUserId;
			}
		
			set 
			{ 
				// Null-only setter; clearing removes the post-save registration and forces a
				// reload.
				if (value != null) throw new Exception("'value' Must be null");
				
				if (_UserContractCollectionByUserId != null)
				{
					RemovePostSave("UserContractCollectionByUserId");
					_UserContractCollectionByUserId = null;
				}
			} 
		}
		
		#endregion

	    /// <summary>
	    /// Maps a prefetch property name to its collection; reading the property may trigger its
	    /// lazy load, and an unknown name returns null.
	    /// </summary>
	    protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
        {
            esEntityCollectionBase coll = null;
            switch (name)
            {
                case "MandatorUserCollectionByUserId":
					coll = this.MandatorUserCollectionByUserId;
					break;
                case "UserContractCollectionByUserId":
					coll = this.UserContractCollectionByUserId;
					break;
            }
            return (coll);
        }

        ///<summary>
        /// Used by DataContractSerializer to obtain any hierarchical properties.
        /// Only called internally
        ///</summary>
        ///<returns>List&lt;esPropertyDescriptor&gt;</returns>
        protected override List<esPropertyDescriptor> GetHierarchicalProperties()
        {
            // Only the two ByUserId child collections are exposed as hierarchical properties; the
            // UpTo and association collections are not listed.
            List<esPropertyDescriptor> list = new List<esPropertyDescriptor>();
            list.Add(new esPropertyDescriptor(this, "MandatorUserCollectionByUserId", typeof(MandatorUserCollection), new MandatorUser()));
            list.Add(new esPropertyDescriptor(this, "UserContractCollectionByUserId", typeof(UserContractCollection), new UserContract()));


            return (list);
        }

        /// <summary>
        /// Sets the column only on rows still in the added state, so existing link rows keep their
        /// stored key.
        /// </summary>
        private void Apply(esEntityCollectionBase coll, String key, object value)
        {
            foreach (esEntity entity in coll)
            {
                if (entity.es.IsAdded)
                    entity.SetColumn(key, value, false);
            }
        }

	    #region Private Variables
	    
	    /// <summary>
	    /// Caches behind the lazy properties and association helpers; each stays null until first
	    /// use and is reset only through the null-only setters.
	    /// </summary>
	    private MandatorCollection _UpToMandatorCollection;

		[NonSerialized]
		private MandatorUserCollection _MandatorUserCollection;
		[NonSerialized]
		private MandatorUserCollection _MandatorUserCollectionByUserId;
		[NonSerialized]
		private ContractCollection _UpToContractCollection;

		[NonSerialized]
		private UserContractCollection _UserContractCollection;
		[NonSerialized]
		private UserContractCollection _UserContractCollectionByUserId;
		#endregion

        ///<summary>
        /// This override of ApplyPostSaveKeys will attempt to apply parent 
        /// class key properties to any child (esCollection based) properties stored
        /// in the _PostSaveCollection bag.
        ///
        /// Only called internally.
        ///</summary>
		protected override void ApplyPostSaveKeys()
		{
            // Each collection that has been created gets this user's UserId pushed into its added
            // rows, so links made before the first save point at the new key.
            if (_MandatorUserCollection != null)
            {
                Apply(_MandatorUserCollection, "UserId", this.UserId); 
            }
            if (_MandatorUserCollectionByUserId != null)
            {
                Apply(_MandatorUserCollectionByUserId, "UserId", this.UserId); 
            }
            if (_UserContractCollection != null)
            {
                Apply(_UserContractCollection, "UserId", this.UserId); 
            }
            if (_UserContractCollectionByUserId != null)
            {
                Apply(_UserContractCollectionByUserId, "UserId", this.UserId); 
            }
		}

        #endregion
    }

    /// <summary>
    /// Collection of User entities whose constructors choose the database and open mode the same
    /// way as User's, and whose LoadAll goes through the retry helper.
    /// </summary>
    [Serializable, ToolboxItem(false), CollectionDataContract, DebuggerDisplay("Count = {Count}"), XmlType("UserCollection")]
    public class UserCollection : esUserCollection
    {
        public UserCollection()
        {
        }

        public UserCollection(KindOfDB kindOfDB)
        {
            // Without a mode the collection is opened read-only.
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public UserCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            // base.LoadAll is passed as a delegate so DalDBManager.LoadAllWithRetry decides when
            // and how often it runs.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public User FindByPrimaryKey(int userId)
        {
            // Searches only rows already loaded; returns null for no match, and SingleOrDefault
            // throws if more than one row has the key.
            return System.Linq.Enumerable.SingleOrDefault(this, e => e.UserId == userId);
        }

        public static implicit operator UserCollectionProxyStub(UserCollection coll)
        {
            // Lets a UserCollection be passed where a UserCollectionProxyStub is expected.
            return new UserCollectionProxyStub(coll);
        }

        /// <summary>
        /// WCF transport wrapper; KnownType lets the serializer recognise User items inside the
        /// packet.
        /// </summary>
        [DataContract, KnownType(typeof(User))]
        public class UserCollectionWCFPacket : esCollectionWCFPacket<UserCollection>
        {
            public static implicit operator UserCollection(UserCollectionWCFPacket packet)
            {
                // Unwraps the packet back to the collection it carries.
                return packet.Collection;
            }

            public static implicit operator UserCollectionWCFPacket(UserCollection collection)
            {
                // Wraps a collection in a new packet so it can be sent over WCF.
                return new UserCollectionWCFPacket{ Collection = collection };
            }
        }
    }
}
