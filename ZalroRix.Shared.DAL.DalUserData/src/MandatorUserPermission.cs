/*
 * Stores one row per granted permission, keyed by MandatorId, UserId and PermissionEnum, and
 * checks the current user's rights against those rows. PermissionGranted looks up the row for the
 * UserContext's current mandator and user and can show a warning box through ShowErrorMessage when
 * it is missing. SetAllPermissions replaces a user's rows for one mandator with one row per
 * permission loaded from the list database. Load and Delete handle single rows and report errors
 * through UserContext.Instance.LastErrorMessage, and Save runs through the same RetryOperations
 * guard as MandatorUser.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Diagnostics;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;


namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Entity class <c>MandatorUserPermission</c>.
	/// </summary>
	[Serializable]
	[DataContract]
	[DebuggerDisplay("Data = {Debug}")]
	[XmlType("MandatorUserPermission")]
	public class MandatorUserPermission : esMandatorUserPermission
	{
		/// <summary>
		/// Message for failed permission check.
		/// </summary>
		public static void ShowErrorMessage(ComponentPermission perm, String message)
		{
			// A null message shows nothing. The box text fills ConfigurationString2 with the user
			// name, current mandator name, permission text and message, in that order, and the
			// permission text is also the caption.
			if (message != null)
			{
				string permText = PermissionItem.GetTextFromPermissionEnum(perm);
				MessageBox.Show(string.Format(Strings.ConfigurationString2, UserContext.Instance.UserName, UserContext.Instance.CurrentMandatorName, permText, message), permText, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Check if required permission is granted to current user
		/// </summary>
		/// <param name="message">can be null if you don't want an error message</param>
		public static bool PermissionGranted(ComponentPermission perm, String message = null)
		{

			// The admin shortcut covers CompleteAccess only; for any other permission an admin
			// needs a row like everyone else.
			if ((perm == ComponentPermission.CompleteAccess) && (UserContext.Instance.UserIsAdmin)) return true;	// admins may do everything

			MandatorUserPermission mup = new MandatorUserPermission(KindOfDB.UserData);
			// Opened ReadOnly; the lookup key is current mandator, current user and the permission
			// as int, so only a permission saved as permitted finds a row.
			if (mup.LoadByPrimaryKey(UserContext.Instance.CurrentMandatorId, UserContext.Instance.UserId, (int)perm))
				return true;

			if (message != null)
				ShowErrorMessage(perm, message);

			return false;
		}

		public static MandatorUserPermissionCollection GetPermissionsForMandatorUser(int nMandatorID, int nUserID)
		{
			// Only the PermissionEnum column is selected, so other columns on the returned
			// entities stay unset; returns null rather than an empty collection when the pair has
			// no rows.
			MandatorUserPermissionCollection oPermissions = new MandatorUserPermissionCollection(KindOfDB.UserData);
			oPermissions.Query.Select(oPermissions.Query.PermissionEnum).Where(oPermissions.Query.MandatorId.Equal(nMandatorID) &
										 		 oPermissions.Query.UserId.Equal(nUserID));
			if (oPermissions.Query.Load())
				return oPermissions;
			
			return null;

		}

		/// <summary>
		/// Returns true even when LoadAll yields no permissions, which leaves the pair with none.
		/// Each new row is saved on its own, so an exception partway leaves the old rows deleted
		/// and only the earlier new rows stored, and returns false with the message in
		/// LastErrorMessage.
		/// </summary>
		public static bool SetAllPermissions(int mandatorId, int userId)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;
            try
			{
				MandatorUserPermissionCollection mupCollOld = new MandatorUserPermissionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
				mupCollOld.Query.Where(mupCollOld.Query.MandatorId.Equal(mandatorId) & mupCollOld.Query.UserId.Equal(userId));
				if (mupCollOld.Query.Load())
				{
					mupCollOld.MarkAllAsDeleted();
					mupCollOld.Save();
				}
				// The permission list comes from the list database, while the new rows go to the
				// user database.
				PermissionCollection permCollLis = new PermissionCollection(KindOfDB.ListData);
				permCollLis.Query.Where(permCollLis.Query.Type.Equal(1));
				if (permCollLis.LoadAll())
				{
					foreach (Permission perm in permCollLis)
					{
						MandatorUserPermission newMup = new MandatorUserPermission(KindOfDB.UserData, DbOpenMode.ReadWrite);
						newMup.AddNew();
						newMup.MandatorId = mandatorId;
						newMup.PermissionEnum = perm.ComponentPermission;
						newMup.UserId = userId;
						newMup.Save();
					}
				}
				return true;
			}
			catch (System.Exception ex)
			{
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException("Setting AllPermissions failed.", ex);
				return false;
			}
		}

		public MandatorUserPermission()
		{
		}

		public MandatorUserPermission(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public MandatorUserPermission(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		/// <summary>
		/// Same guard as in MandatorUser: false only while Save runs the retry helper.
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
		/// Creates a new instance of the <c>MandatorUserPermission</c> object.
		/// </summary>
		public override esEntity CreateInstance()
		{
			return new MandatorUserPermission();
		}

		/// <summary>
		/// A Save call reached from inside SaveEntityWithRetry sees the flag false and goes to
		/// base.Save; finally restores the flag even if the helper throws.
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
		/// Null means either no row with these three key parts or a load error; only the error
		/// leaves a message in LastErrorMessage.
		/// </summary>
		static public MandatorUserPermission Load(int mandatorId, int userId, int permissionEnum, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			UserContext.Instance.LastErrorMessage = "";	// init
			MandatorUserPermission ret = new MandatorUserPermission(KindOfDB.UserData, dbOpenMode);
			try
			{
				if (ret.LoadByPrimaryKey(mandatorId, userId, permissionEnum))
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
		/// Gives false with Strings.String1 in LastErrorMessage when the row is missing, and false
		/// with the logged exception message when loading or saving throws.
		/// </summary>
		static public bool Delete(int mandatorId, int userId, int permissionEnum)
		{
			UserContext.Instance.LastErrorMessage = "";	// init
			MandatorUserPermission ret = new MandatorUserPermission(KindOfDB.UserData, DbOpenMode.ReadWrite);
			try
			{
				if (ret.LoadByPrimaryKey(mandatorId, userId, permissionEnum))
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
		/// <param name="permissionEnum">Primary Key Field.</param>
		static public void DeleteOptimistic(int mandatorId, int userId, int permissionEnum)
		{
			// AcceptChanges marks the three key values as the loaded state, so the delete runs
			// without reading the row first.
			MandatorUserPermission entity = new MandatorUserPermission();
			entity.MandatorId = mandatorId;
			entity.UserId = userId;
			entity.PermissionEnum = permissionEnum;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			entity.Save();
		}

		/// <summary>
		/// Use this method to quick delete the record without the need to load it first.
		/// </summary>
		/// <param name="mandatorId">Primary Key Field.</param>
		/// <param name="userId">Primary Key Field.</param>
		/// <param name="permissionEnum">Primary Key Field.</param>
		static public void DeleteOptimistic(int mandatorId, int userId, int permissionEnum, esSqlAccessType sqlAccessType)
		{
			// Passing sqlAccessType uses the base Save overload, which the retry override does not
			// cover.
			MandatorUserPermission entity = new MandatorUserPermission();
			entity.MandatorId = mandatorId;
			entity.UserId = userId;
			entity.PermissionEnum = permissionEnum;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			entity.Save(sqlAccessType);
		}

		#endregion

		#region Implicit Conversion To Stub Class

		static public implicit operator MandatorUserPermissionProxyStub(MandatorUserPermission entity)
		{
			return new MandatorUserPermissionProxyStub(entity);
		}

		#endregion

		#region Query Logic

		[XmlIgnore]
		public MandatorUser UpToMandatorUserByMandatorId
		{
			get
			{
				if(this.es.IsLazyLoadDisabled) return null;

				// Loads the parent link only when both key parts are set; if either is null, the
				// property stays null.
				if(_UpToMandatorUserByMandatorId == null && MandatorId != null && UserId != null)
				{
					_UpToMandatorUserByMandatorId = new MandatorUser();
					_UpToMandatorUserByMandatorId.es.Connection.Name = this.es.Connection.Name;
					_UpToMandatorUserByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPreSave("UpToMandatorUserByMandatorId", _UpToMandatorUserByMandatorId);
					_UpToMandatorUserByMandatorId.Query.Where(_UpToMandatorUserByMandatorId.Query.MandatorId == this.MandatorId);
					_UpToMandatorUserByMandatorId.Query.Where(_UpToMandatorUserByMandatorId.Query.UserId == this.UserId);
					_UpToMandatorUserByMandatorId.Query.Load();
				}

				return _UpToMandatorUserByMandatorId;
			}
			
			set
			{
				this.RemovePreSave("UpToMandatorUserByMandatorId");
				

				// Clearing the parent clears both key parts; assigning one copies both.
				if(value == null)
				{
					this.MandatorId = null;
					this.UserId = null;
					this._UpToMandatorUserByMandatorId = null;
				}
				else
				{
					this.MandatorId = value.MandatorId;
					this.UserId = value.UserId;
					this._UpToMandatorUserByMandatorId = value;
					this.SetPreSave("UpToMandatorUserByMandatorId", _UpToMandatorUserByMandatorId);
				}
				
			}
		}
		#endregion
	}
}
