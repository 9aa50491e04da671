/*
 * Keeps the rows that link a user to a mandator, keyed by the pair MandatorId and UserId, and
 * rewrites them together with the per-link permission rows held in MandatorUserPermission. The two
 * bulk savers delete every existing link and permission row for one user or one mandator. They
 * then add a link row for each PropertyListBoxItem and a permission row for each permitted entry
 * in its m_oPermit array, saving links before permissions. Single-row Load and Delete report
 * failures through UserContext.Instance.LastErrorMessage instead of throwing. Save goes through
 * DalDBManager.SaveEntityWithRetry, guarded by the RetryOperations flag, and the Query Logic
 * region lazily loads the parent Mandator and User rows and the child permission collection on the
 * same connection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Diagnostics;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;


namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Entity class <c>MandatorUser</c>.
	/// </summary>
	[Serializable]
	[DataContract]
	[DebuggerDisplay("Data = {Debug}")]
	[XmlType("MandatorUser")]
	public class MandatorUser : esMandatorUser
	{
		/// <summary>
		/// Save mandators for current user
		/// </summary>
		static public void SaveMandatorsForUserId(int nUserId, PropertyListBoxItem[] items)
		{
			// Both collections open ReadWrite on the user database; coll first deletes the old
			// links and then, after that save, holds the new ones.
			MandatorUserCollection coll = new MandatorUserCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
			MandatorUserPermissionCollection mandatorUserPermissions = new MandatorUserPermissionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);

			// Load returns false when the user has no links, and the delete save is then skipped.
			coll.Query.Where(coll.Query.UserId.Equal(nUserId));
			if (coll.Query.Load())
			{
				// Deleting and saving before the new rows are added clears the old keys, so
				// re-adding a mandator the user already had does not collide with its old
				// (MandatorId, UserId) row.
				coll.MarkAllAsDeleted();
				coll.Save();
			}
			// The user's permission rows go with the links, so the permissions below can be written anew.
			MandatorUserPermissionCollection oldPermissions = new MandatorUserPermissionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
			oldPermissions.Query.Where(oldPermissions.Query.UserId.Equal(nUserId));
			if (oldPermissions.Query.Load())
			{
				oldPermissions.MarkAllAsDeleted();
				oldPermissions.Save();
			}

			// An empty items array leaves the user with no links and no permissions; a null one
			// throws here, after the old rows are already deleted. Each Id should appear once,
			// since the pair of MandatorId and UserId is the key LoadByPrimaryKey uses.
			for (int i = 0; i < items.Length; ++i)
			{
				MandatorUser mandatorUser = coll.AddNew();
				mandatorUser.UserId = nUserId;
				mandatorUser.MandatorId = items[i].Id;

				// A null m_oPermit gives a link with no permission rows. For example, an item with
				// Id 7 whose array holds three PermissionItems, two of them permitted, adds one
				// link (nUserId, 7) and two permission rows carrying those two ComponentPermission
				// values cast to int.
				if (items[i].m_oPermit != null)
				{
					for (int j = 0; j < items[i].m_oPermit.Length; ++j)
					{
						// Each element must be a PermissionItem; any other type throws
						// InvalidCastException before anything new is saved.
						PermissionItem perm = (PermissionItem)items[i].m_oPermit.GetValue(j);
						if (perm.IsPermitted)
						{
							MandatorUserPermission mandatorUserPermission = mandatorUserPermissions.AddNew();
							mandatorUserPermission.UserId = nUserId;
							mandatorUserPermission.MandatorId = items[i].Id;
							mandatorUserPermission.PermissionEnum = (int)perm.ComponentPermission;
						}
					}
				}
			}
			// Links are saved before permissions because each permission row belongs to the link
			// with the same MandatorId and UserId, as the join in the prefetch delegate below
			// shows.
			coll.Save();
			mandatorUserPermissions.Save();
		}

		/// <summary>
		/// Save users for current mandator
		/// </summary>
		static public void SaveUsersForMandatorId(int nMandatorId, PropertyListBoxItem[] items)
		{
			// Mirrors SaveMandatorsForUserId with the roles swapped: the mandator is fixed and
			// each item's Id is a user id.
			MandatorUserCollection coll = new MandatorUserCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
			MandatorUserPermissionCollection mandatorUserPermissions = new MandatorUserPermissionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);

			coll.Query.Where(coll.Query.MandatorId.Equal(nMandatorId));
			if (coll.Query.Load())
			{
				coll.MarkAllAsDeleted();
				coll.Save();
			}
			// The mandator's permission rows go with the links, so the permissions below can be written anew.
			MandatorUserPermissionCollection oldPermissions = new MandatorUserPermissionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
			oldPermissions.Query.Where(oldPermissions.Query.MandatorId.Equal(nMandatorId));
			if (oldPermissions.Query.Load())
			{
				oldPermissions.MarkAllAsDeleted();
				oldPermissions.Save();
			}

			// An empty items array removes every user from the mandator; a null one throws here,
			// after the deletes are saved.
			for (int i = 0; i < items.Length; ++i)
			{
				MandatorUser mandatorUser = coll.AddNew();
				mandatorUser.MandatorId = nMandatorId;
				mandatorUser.UserId = items[i].Id;

				if (items[i].m_oPermit != null)
				{
					for (int j = 0; j < items[i].m_oPermit.Length; ++j)
					{
						// Only permitted entries become rows, so the stored set lists granted
						// permissions only.
						if (((PermissionItem)items[i].m_oPermit.GetValue(j)).IsPermitted)
						{
							MandatorUserPermission mandatorUserPermission = mandatorUserPermissions.AddNew();
							mandatorUserPermission.UserId = items[i].Id;
							mandatorUserPermission.MandatorId = nMandatorId;
							mandatorUserPermission.PermissionEnum = (int)((PermissionItem)items[i].m_oPermit.GetValue(j)).ComponentPermission;
						}
					}
				}
			}
			// Saved in the same order as above: links first, then the permission rows that hang on
			// them.
			coll.Save();
			mandatorUserPermissions.Save();
		}

		/// <summary>
		/// Save mandatorUser
		/// </summary>
		static public bool SaveMandatorUser(int mandatorId, int userId)
		{
			// Adds a single link without touching existing links or permissions.
			MandatorUser mandatorUser = new MandatorUser(KindOfDB.UserData, DbOpenMode.ReadWrite);
			mandatorUser.AddNew();
			mandatorUser.MandatorId = mandatorId;
			mandatorUser.UserId = userId;
			try
			{
				mandatorUser.Save();
				return true;
			}
			catch
			{

				// Any exception from Save becomes false here, without logging and without setting
				// LastErrorMessage.
				return false;
			}
		}
				
		/// <summary>
		/// Leaves the connection untouched, unlike the overloads below; CreateInstance and the
		/// optimistic deletes use it.
		/// </summary>
		public MandatorUser()
		{
		}

		/// <summary>
		/// Opens the given database ReadOnly; use the two-argument overload to write.
		/// </summary>
		public MandatorUser(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public MandatorUser(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		/// <summary>
		/// True outside Save; Save clears it only while the retry helper runs.
		/// </summary>
		public bool RetryOperations = true;	// flag for retry operations

		public virtual void AddNew()
		{
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}

		/// <summary>
		/// Creates a new instance of the <c>MandatorUser</c> object.
		/// </summary>
		public override esEntity CreateInstance()
		{
			return new MandatorUser();
		}

		/// <summary>
		/// Any call to Save made while SaveEntityWithRetry runs finds the flag false and goes
		/// straight to base.Save, so a helper that calls Save back does not recurse; the finally
		/// block restores the flag even when the helper throws.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				RetryOperations = false;	// initialize flag for next use
				try
				{
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					RetryOperations = true;	// reset after use
				}
			}
			else
			{
				base.Save();
			}
		}

		/// <summary>
		/// Returns null both when no row has this key and when loading throws; LastErrorMessage
		/// tells the two apart, staying empty in the first case and holding the exception message
		/// in the second.
		/// </summary>
		static public MandatorUser Load(int mandatorId, int userId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			UserContext.Instance.LastErrorMessage = "";	// init
			MandatorUser ret = new MandatorUser(KindOfDB.UserData, dbOpenMode);
			try
			{
                // LoadByPrimaryKey() is used to retrieve a SINGLE row.
				if (ret.LoadByPrimaryKey(mandatorId, userId))
					return ret;
				else
					return null;
			}
			catch (Exception e)
			{
				UserContext.Instance.LastErrorMessage = e.Message;
				Utilities.LogException(e);
				return null;
			}
		}

		/// <summary>
		/// Returns true only when the row existed and its delete was saved. A missing row gives
		/// false with Strings.String1 in LastErrorMessage; an exception gives false with its
		/// message and is logged.
		/// </summary>
		static public bool Delete(int mandatorId, int userId)
		{
			UserContext.Instance.LastErrorMessage = "";	// init
			MandatorUser ret = new MandatorUser(KindOfDB.UserData, DbOpenMode.ReadWrite);
			try
			{
				if (ret.LoadByPrimaryKey(mandatorId, userId))
				{
					ret.MarkAsDeleted();
					ret.Save();
					return true;
				}
				else
				{
					UserContext.Instance.LastErrorMessage = Strings.String1;
					return false;
				}
			}
			catch (Exception e)
			{
				UserContext.Instance.LastErrorMessage = e.Message;
				Utilities.LogException(e);
				return false;
			}
		}

		#region Static Quick Access Methods

		/// <summary>
		/// Use this method to quick delete the record without the need to load it first.
		/// </summary>
		/// <param name="mandatorId">Primary Key Field.</param>
		/// <param name="userId">Primary Key Field.</param>
		static public void DeleteOptimistic(int mandatorId, int userId)
		{
			// AcceptChanges makes the key values just set count as the loaded state, so
			// MarkAsDeleted treats the entity as an existing row and Save issues a delete without
			// reading it first.
			MandatorUser entity = new MandatorUser();
			entity.MandatorId = mandatorId;
			entity.UserId = userId;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			entity.Save();
		}

		/// <summary>
		/// Use this method to quick delete the record without the need to load it first.
		/// </summary>
		/// <param name="mandatorId">Primary Key Field.</param>
		/// <param name="userId">Primary Key Field.</param>
		static public void DeleteOptimistic(int mandatorId, int userId, esSqlAccessType sqlAccessType)
		{
			// Same as above, but Save(sqlAccessType) is the base overload, so this path does not
			// pass through the retry override.
			MandatorUser entity = new MandatorUser();
			entity.MandatorId = mandatorId;
			entity.UserId = userId;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			entity.Save(sqlAccessType);
		}

		#endregion

		#region Implicit Conversion To Stub Class

		static public implicit operator MandatorUserProxyStub(MandatorUser entity)
		{
			return new MandatorUserProxyStub(entity);
		}

		#endregion

		#region Query Logic

		/// <summary>
		/// Prefetch map for the child permission rows; the two-part key matches children to this
		/// row on MandatorId and UserId together.
		/// </summary>
		public static esPrefetchMap Prefetch_MandatorUserPermissionCollectionByMandatorId
		{
			get
			{
				esPrefetchMap map = new esPrefetchMap();
				map.PrefetchDelegate = MandatorUserPermissionCollectionByMandatorId_Delegate;
				map.PropertyName = "MandatorUserPermissionCollectionByMandatorId";
				map.MyColumnName = "MandatorId,UserId";
				map.ParentColumnName = "MandatorId,UserId";
				map.IsMultiPartKey = true;
				return map;
			}
		}

		/// <summary>
		/// Builds one join step of a prefetch chain: the current child query (data.You, or a new
		/// aliased permission query at the start) is inner-joined to a fresh MandatorUser query on
		/// both key columns. That parent query then becomes data.You, so the next level joins from
		/// it.
		/// </summary>
		static private void MandatorUserPermissionCollectionByMandatorId_Delegate(esPrefetchParameters data)
		{
			MandatorUserQuery parent = new MandatorUserQuery(data.NextAlias());

			MandatorUserPermissionQuery me = data.You != null ? data.You as MandatorUserPermissionQuery : new MandatorUserPermissionQuery(data.NextAlias());

			// The first call in a chain makes the permission query the root, so the prefetch
			// selects permission rows restricted to their parents.
			if (data.Root == null)
			{
				data.Root = me;
			}

			data.Root.InnerJoin(parent).On(parent.MandatorId == me.MandatorId && parent.UserId == me.UserId);

			data.You = parent;
		}

		[XmlIgnore]
		public MandatorUserPermissionCollection MandatorUserPermissionCollectionByMandatorId
		{
			get
			{
				// Built once and cached; assigning null to the property clears the cache so the
				// next read builds it again.
				if(_MandatorUserPermissionCollectionByMandatorId == null)
				{
					_MandatorUserPermissionCollectionByMandatorId = new MandatorUserPermissionCollection();
					this._MandatorUserPermissionCollectionByMandatorId.es.Connection.Name = this.es.Connection.Name;
					this._MandatorUserPermissionCollectionByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					// Registered as post-save so the child rows are saved after this row, whose
					// keys they carry.
					this.SetPostSave("MandatorUserPermissionCollectionByMandatorId", _MandatorUserPermissionCollectionByMandatorId);
					
					// With either key null the collection stays empty and gets no foreign keys.
					// With lazy load disabled it is not queried but still gets the keys, so rows
					// added to it take this link's MandatorId and UserId.
					if(MandatorId != null)
					{
						if(UserId != null)
						{
							if(!this.es.IsLazyLoadDisabled)
							{
								_MandatorUserPermissionCollectionByMandatorId.Query.Where(_MandatorUserPermissionCollectionByMandatorId.Query.MandatorId == this.MandatorId);
								_MandatorUserPermissionCollectionByMandatorId.Query.Where(_MandatorUserPermissionCollectionByMandatorId.Query.UserId == this.UserId);
								_MandatorUserPermissionCollectionByMandatorId.Query.Load();
							}
	
							// Auto hookup Foreign Keys
							_MandatorUserPermissionCollectionByMandatorId.fks.Add("MandatorId", this.MandatorId);
							_MandatorUserPermissionCollectionByMandatorId.fks.Add("UserId", this.UserId);
						}
					}
					
				}
	
				return _MandatorUserPermissionCollectionByMandatorId;
			}
			
			set 
			{ 
				// Only null is accepted; it drops the cached collection and its post-save
				// registration.
				if(value != null) throw new Exception("'value' Must be null"); 
			
				if(_MandatorUserPermissionCollectionByMandatorId != null)
				{
					this.RemovePostSave("MandatorUserPermissionCollectionByMandatorId");
					_MandatorUserPermissionCollectionByMandatorId = null;
				}	
				
			} 
		}

		[XmlIgnore]
		public Mandator UpToMandatorByMandatorId
		{
			get
			{
				// Returns null whenever lazy loading is off, even if a Mandator was assigned
				// through the setter.
				if(this.es.IsLazyLoadDisabled) return null;

				if(_UpToMandatorByMandatorId == null && MandatorId != null)
				{
					_UpToMandatorByMandatorId = new Mandator();
					_UpToMandatorByMandatorId.es.Connection.Name = this.es.Connection.Name;
					_UpToMandatorByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					// Pre-save registration makes the parent row save before this one.
					this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
					_UpToMandatorByMandatorId.Query.Where(_UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
					_UpToMandatorByMandatorId.Query.Load();
				}

				return _UpToMandatorByMandatorId;
			}
			
			set
			{
				this.RemovePreSave("UpToMandatorByMandatorId");
				

				// Clearing the parent also clears MandatorId; setting one copies its key now and
				// again in ApplyPreSaveKeys.
				if(value == null)
				{
					this.MandatorId = null;
					this._UpToMandatorByMandatorId = null;
				}
				else
				{
					this.MandatorId = value.MandatorId;
					this._UpToMandatorByMandatorId = value;
					this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
				}
				
			}
		}

		[XmlIgnore]
		public User UpToUserByUserId
		{
			get
			{
				// Same lazy pattern as UpToMandatorByMandatorId, on UserId and the User table.
				if(this.es.IsLazyLoadDisabled) return null;

				if(_UpToUserByUserId == null && UserId != null)
				{
					_UpToUserByUserId = new User();
					_UpToUserByUserId.es.Connection.Name = this.es.Connection.Name;
					_UpToUserByUserId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPreSave("UpToUserByUserId", _UpToUserByUserId);
					_UpToUserByUserId.Query.Where(_UpToUserByUserId.Query.UserId == this.UserId);
					_UpToUserByUserId.Query.Load();
				}

				return _UpToUserByUserId;
			}
			
			set
			{
				this.RemovePreSave("UpToUserByUserId");
				

				if(value == null)
				{
					this.UserId = null;
					this._UpToUserByUserId = null;
				}
				else
				{
					this.UserId = value.UserId;
					this._UpToUserByUserId = value;
					this.SetPreSave("UpToUserByUserId", _UpToUserByUserId);
				}
				
			}
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Only the permission collection is known here; any other name returns null.
		/// </summary>
		protected override EntitySpaces.Core.esEntityCollectionBase CreateCollectionForPrefetch(string name)
		{
			EntitySpaces.Core.esEntityCollectionBase coll = null;

			if (name == "MandatorUserPermissionCollectionByMandatorId")
			{
				// Reading the property builds the collection and, when both keys are set and lazy
				// load is on, loads it.
				coll = this.MandatorUserPermissionCollectionByMandatorId;
			}	

			return coll;
		}
		
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			List<esPropertyDescriptor> props = new List<esPropertyDescriptor>();

			// Exposes the child permission collection as the only hierarchical property.
			props.Add(new esPropertyDescriptor(this, "MandatorUserPermissionCollectionByMandatorId", typeof(MandatorUserPermissionCollection), new MandatorUserPermission()));


			return props;
		}
		
		/// <summary>
		/// Called just before the save, insert or update, completes. 
		/// Asserts foreign key values from properties to underlying columns.
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
			// Deleted rows keep their keys; for others, keys are recopied from any assigned
			// parent, so a parent whose key changed after assignment still decides the value
			// written.
			if(!this.es.IsDeleted)
			{
				// _UpToMandatorByMandatorId
				if(this._UpToMandatorByMandatorId != null)
				{
					this.MandatorId = this._UpToMandatorByMandatorId.MandatorId;
				}
				// _UpToUserByUserId
				if(this._UpToUserByUserId != null)
				{
					this.UserId = this._UpToUserByUserId.UserId;
				}
			}
		}

		/// <summary>
		/// Lazily built child collection; null means not yet built or cleared by the setter.
		/// </summary>
		private MandatorUserPermissionCollection _MandatorUserPermissionCollectionByMandatorId;
		#endregion

	}

}
