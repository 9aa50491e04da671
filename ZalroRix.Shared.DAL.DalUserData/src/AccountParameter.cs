/*
 * Adds database binding, retry-aware saving and static lookup helpers to the AccountParameter
 * entity. The constructors pick the connection from KindOfDB. The static Load, Get and Delete
 * build their own instance on the user database, and Load and Delete report failures through
 * UserContext.Instance.LastErrorMessage instead of throwing. UpToAccountByAccountId lazily loads
 * the Account referenced by AccountId on this entity's connection and keeps it registered for
 * pre-save.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data;
	using System.Runtime.Serialization;
	using System.Diagnostics;
	using System.Data.SqlClient;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;

	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[System.Runtime.Serialization.DataContract]
	[System.Xml.Serialization.XmlType("AccountParameter")]
	public class AccountParameter : esAccountParameter
	{
		/// <summary>
		/// Guards Save against re-entry: it is true between calls and false only while the retry
		/// helper is running.
		/// </summary>
		public bool RetryOperations = true;

		public AccountParameter()
		{

		}

		public AccountParameter(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB,
				DbOpenMode.ForReadOnly);
		}

		public AccountParameter(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		//For debugging
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{ get { return base.Debug; } }

		public override esEntity CreateInstance()
		{
			return new AccountParameter();
		}
		

        public virtual void AddNew() 
		{
				this.Id = Guid.NewGuid();
		}

		public override void Save()
		{
			if (this.RetryOperations)
			{
				// Clearing the flag first means any Save call on this entity made during the
				// helper call takes the base.Save branch instead of looping back into the helper.
				this.RetryOperations = false;
				try
				{
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					// Restored in finally so the next Save goes through the helper again, even if
					// this one threw.
					this.RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		#region Custom Methods


		
		#region ROA Related Stuff

		
				/// <summary>
				/// The Guid is matched against AccountId, the account foreign key. Returns null
				/// rather than an empty collection when nothing matches.
				/// </summary>
				public static AccountParameterCollection GetByAccountId(ZalroRix.Shared.Core.KindOfDB kindOfDB, System.Guid accountParameterId)
		{
			AccountParameterCollection coll = new AccountParameterCollection(kindOfDB);
			coll.Query.Where(coll.Query.AccountId == accountParameterId);
			if (!coll.Query.Load())
				coll = null;
			return coll;
		}


		/// <param name="AccountParameterId"></param>
		/// <param name="dbOpenMode"></param>
		public static AccountParameter Load(System.Guid AccountParameterId, DbOpenMode dbOpenMode = DbOpenMode.ForReadOnly)
		{
			// Cleared first so a message from an earlier call is not read after a success; a null
			// result with an empty message means the key was not found, and with a message it
			// means an exception.
			UserContext.Instance.LastErrorMessage = "";
			AccountParameter obj = new AccountParameter(KindOfDB.UserDatabase, dbOpenMode);
			try
			{
				if (obj.LoadByPrimaryKey(AccountParameterId))
					return obj;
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


		public static bool Delete(System.Guid AccountParameterId)
		{
			UserContext.Instance.LastErrorMessage = "";
			AccountParameter obj = new AccountParameter(KindOfDB.UserDatabase, DbOpenMode.ForUpdate);
			try
			{
				if (obj.LoadByPrimaryKey(AccountParameterId))
				{
					obj.MarkAsDeleted();
					obj.Save();
					return true;
				}
				else
				{
					// A fixed message for a missing key, as distinct from the exception text set
					// in the catch below.
					UserContext.Instance.LastErrorMessage = "StrKeyNotFound";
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


		public static void DeleteOptimistic(System.Guid Id)
		{
			AccountParameter obj = new AccountParameter { Id = Id };
			// AcceptChanges makes the key-only entity count as an existing, unchanged row, so
			// MarkAsDeleted turns it into a delete without loading it first.
			obj.AcceptChanges();
			obj.MarkAsDeleted(); 
			obj.Save();
		}
		
		public static void DeleteOptimistic(System.Guid Id, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType)
		{
			AccountParameter obj = new AccountParameter { Id = Id };
			obj.AcceptChanges();
			obj.MarkAsDeleted(); 
			obj.Save(sqlAccessType);
		}

		/// <summary>
		/// Used internally by ESS-Framework.
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		public static implicit operator AccountParameterProxyStub(AccountParameter entity)
		{
			return new AccountParameterProxyStub(entity);
		}

		/// <param name="AccountParameterId">the id</param>
		/// <returns>Entity instance having this key, otherwise null</returns>
		public static AccountParameter Get(System.Guid AccountParameterId)
		{
			KindOfDB kindOfDB = KindOfDB.UserDatabase;
			AccountParameter obj = new AccountParameter(kindOfDB);
			// Unlike Load, there is no catch here, so database errors reach the caller and
			// LastErrorMessage is untouched.
			if (!obj.LoadByPrimaryKey(AccountParameterId))
			    obj = null;
			return obj;
		}

		public static AccountParameterCollection GetAccountParameterCollection()
		{
			KindOfDB kindOfDB = KindOfDB.UserDatabase;
			AccountParameterCollection coll = new AccountParameterCollection(kindOfDB);
			// The Boolean result is ignored, so no matching rows yields an empty collection rather
			// than the null that GetByAccountId returns.
			coll.LoadAll();
			return coll;
		}

		#endregion


		#endregion

		#region Foreign Keys


		/// <summary>
		/// Used internally for retrieving UpToAccountByAccountId's Account object
		/// </summary>

		[System.Xml.Serialization.XmlIgnore]
		public Account UpToAccountByAccountId
		{
			get
			{
				// Returns null whenever lazy loading is disabled, even if an Account was cached
				// earlier.
				if (this.es.IsLazyLoadDisabled) return null;
				
				if(this._UpToAccountByAccountId == null && AccountId.HasValue)
				{
					this._UpToAccountByAccountId = new Account();
					// The Account copies this entity's connection name and string so the lookup
					// runs against the same database.
					this._UpToAccountByAccountId.es.Connection.Name = this.es.Connection.Name;
					this._UpToAccountByAccountId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
					this.SetPreSave("UpToAccountByAccountId", this._UpToAccountByAccountId);
					this._UpToAccountByAccountId.Query.Where(this._UpToAccountByAccountId.Query.AccountId == this.AccountId);
					// The Load result is not checked, so when no row matches, the cached value is
					// an empty Account rather than null.
					this._UpToAccountByAccountId.Query.Load();
				}
				
				return this._UpToAccountByAccountId;
			}
			
			set
			{
				this.RemovePreSave("UpToAccountByAccountId");
				

				if(value == null)
				{
					this.AccountId = null;
					this._UpToAccountByAccountId = null;
				}
				else
				{
					// AccountId is set before the field because the AccountId setter clears
					// _UpToAccountByAccountId whenever the key changes; the reverse order would
					// lose value.
					this.AccountId = value.AccountId;
					this._UpToAccountByAccountId = value;
					this.SetPreSave("UpToAccountByAccountId", this._UpToAccountByAccountId);
				}
				
			}
		}

		#endregion

	}
}
