/*
 * Manages the descriptions that split an account transaction into category and cost-center
 * assignments, each carrying an AssignmentType flag. DeleteOrDeassignAssignments keeps chosen rows
 * as DeAssigned and deletes the rest, and SaveAssignment adds single rows with any flag. For one
 * account, CommitAssignments sets pending rows (flag above DeAssigned) to Assigned and
 * CommitPurges deletes DeAssigned rows. PurgePendingAssignments instead deletes the pending rows,
 * and RecoverPendingPurges restores chosen DeAssigned rows and deletes the rest. Saves go through
 * DalDBManager's retry helper, and three lazy properties load the related transaction, category
 * and cost center.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using EntitySpaces.Core;
using System.Collections.Generic;
using System.Data;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Linq;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("AccountTransactionDescription")]
	[DataContract]

	[DebuggerDisplay("Data = {Debug}")]
	public class AccountTransactionDescription : esAccountTransactionDescription
	{
		/// <summary>
		/// While true, Save routes through DalDBManager.SaveEntityWithRetry; Save clears it for the
		/// length of that call and restores it afterwards.
		/// </summary>
		public bool RetryOperations = true;


		/// <summary>
		/// Returns null rather than an empty collection whenever the query's Load reports false, so
		/// callers must check for null. The collection opens in the given mode, so a ReadWrite
		/// caller can change and save the rows.
		/// </summary>
		public static AccountTransactionDescriptionCollection GetCollectionFromAccountTransactionId(Guid accountTransactionId, DbOpenMode dbOpenMode)
		{
            var coll = new AccountTransactionDescriptionCollection(KindOfDB.UserData, dbOpenMode);
			coll.Query.Where(coll.Query.AccountTransactionId.Equal(accountTransactionId));

			return coll.Query.Load() ? coll : null;
		}

		public static void DeleteOrDeassignAssignments(Guid accountTransactionId, HashSet<Guid> deassignmentIds)
		{
			// The using block disposes the loaded collection once its changes are saved.
			using (var assignatesColl = AccountTransactionDescription.GetCollectionFromAccountTransactionId(accountTransactionId, DbOpenMode.ReadWrite)) {
				if (assignatesColl != null && assignatesColl.Any()) {
                    // Loops over a copied list, so changes to the collection's contents while rows
                    // are marked deleted cannot disturb the iteration.
                    foreach (var toProcess in assignatesColl.ToList())
                    {
                        // With rows A, B and C and deassignmentIds {B}, B stays with flag
                        // DeAssigned (2) while A and C are deleted; a null set deletes all three.
                        if (deassignmentIds != null && toProcess.AccountTransactionDescriptionId != null && deassignmentIds.Contains(toProcess.AccountTransactionDescriptionId.Value))
						{
							//kennzeichnen des assignments als pending.
							toProcess.Flag = (int)AccountTransactionDescription.AssignmentType.DeAssigned;
						}
						else
						{
							toProcess.MarkAsDeleted();						
						}
					}
					// One Save writes both the flag updates and the deletions; nothing is saved
					// when the transaction has no descriptions.
					assignatesColl.Save();
				}
			}
		}

		public static void PurgePendingAssignments(Guid accountId, DateTime dateFrom, DateTime dateTo)
		{
			var accountTransactionDescriptionQueryFilter = new AccountTransactionDescriptionQuery("atd");
			var accountTransactionQueryFilter = new AccountTransactionQuery("at");

			// Only the key column is selected, which is all a delete needs; the join to
			// AccountTransaction is what limits the rows to the given account.
			accountTransactionDescriptionQueryFilter.Select(accountTransactionDescriptionQueryFilter.AccountTransactionDescriptionId);
			accountTransactionDescriptionQueryFilter.InnerJoin(accountTransactionQueryFilter).On(accountTransactionQueryFilter.AccountTransactionId == accountTransactionDescriptionQueryFilter.AccountTransactionId);
			accountTransactionDescriptionQueryFilter.Where(accountTransactionQueryFilter.AccountId.Equal(accountId));
			// GreaterThan DeAssigned matches NewManual (3) and NewRoule (4); Unassigned, Assigned
			// and DeAssigned rows stay untouched.
			accountTransactionDescriptionQueryFilter.Where(accountTransactionDescriptionQueryFilter.Flag.GreaterThan(AssignmentType.DeAssigned));


			var collFilter = new AccountTransactionDescriptionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);

			// Load returns false when nothing matches, so an account without pending rows causes
			// no save.
			if (collFilter.Load(accountTransactionDescriptionQueryFilter)) {
				collFilter.MarkAllAsDeleted();
				collFilter.Save();
			}
		}


		public static void RecoverPendingPurges(Guid accountId, HashSet<Guid> toBeProcessedAccountTransactionDescriptionIds, DateTime dateFrom, DateTime dateTo)
		{
			var accountTransactionDescriptionQueryFilter = new AccountTransactionDescriptionQuery("atd");
			var accountTransactionQueryFilter = new AccountTransactionQuery("at");
			var periodQueryFilter = new AccountQuery("a");

			// Flag is selected along with the key because kept rows are updated, not only deleted.
			accountTransactionDescriptionQueryFilter.Select(accountTransactionDescriptionQueryFilter.AccountTransactionDescriptionId, accountTransactionDescriptionQueryFilter.Flag);
			accountTransactionDescriptionQueryFilter.InnerJoin(accountTransactionQueryFilter).On(accountTransactionQueryFilter.AccountTransactionId == accountTransactionDescriptionQueryFilter.AccountTransactionId);
			accountTransactionDescriptionQueryFilter.Where(accountTransactionQueryFilter.AccountId.Equal(accountId));			
			accountTransactionDescriptionQueryFilter.Where(accountTransactionDescriptionQueryFilter.Flag.Equal(AssignmentType.DeAssigned));


			var collFilter = new AccountTransactionDescriptionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);

			if (collFilter.Load(accountTransactionDescriptionQueryFilter)) {
				// Walks backwards by index, so if marking a row deleted takes it out of the
				// indexed list, the rows still to visit keep their positions.
				for (var i = collFilter.Count - 1; i >= 0; i--) {
					var desc = collFilter[i];
					// For DeAssigned rows X and Y and the set {X}, X goes back to Assigned (1) and
					// Y is deleted; with a null set every DeAssigned row of the account is
					// deleted.
					if (toBeProcessedAccountTransactionDescriptionIds != null && desc.AccountTransactionDescriptionId != null && toBeProcessedAccountTransactionDescriptionIds.Contains(desc.AccountTransactionDescriptionId.Value)) {
						// markieren als purge ingetgrität bestätigt.
						desc.Flag = (int) AssignmentType.Assigned;
					}
					else {
						desc.MarkAsDeleted();
					}
				}
				collFilter.Save();
			}
		}




		/// <summary>
		/// Sets every description of the account with a flag above DeAssigned (3 and 4) to
		/// Assigned. DeAssigned rows are left for CommitPurges.
		/// </summary>
		public static void CommitAssignments(Guid accountId, DateTime dateFrom, DateTime dateTo)
		{
			//alle pending assigments müssen auf commited gesetzt werden.

			var accountTransactionDescriptionQueryFilter = new AccountTransactionDescriptionQuery("atd");
			var accountTransactionQueryFilter = new AccountTransactionQuery("at");

			accountTransactionDescriptionQueryFilter.Select(accountTransactionDescriptionQueryFilter.AccountTransactionDescriptionId, accountTransactionDescriptionQueryFilter.Flag);
			accountTransactionDescriptionQueryFilter.InnerJoin(accountTransactionQueryFilter).On(accountTransactionQueryFilter.AccountTransactionId == accountTransactionDescriptionQueryFilter.AccountTransactionId);
			accountTransactionDescriptionQueryFilter.Where(accountTransactionQueryFilter.AccountId.Equal(accountId));			
			accountTransactionDescriptionQueryFilter.Where(accountTransactionDescriptionQueryFilter.Flag.GreaterThan(AssignmentType.DeAssigned));

			var collFilter = new AccountTransactionDescriptionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);

			if (collFilter.Load(accountTransactionDescriptionQueryFilter)) {
				// Each loaded row, NewManual or NewRoule alike, gets the same Assigned value, and
				// one Save then writes them all.
				foreach (var desc in collFilter) {					
					desc.Flag = (int) AssignmentType.Assigned;					
				}
				collFilter.Save();
			}
		}

		public static void CommitPurges(Guid accountId, DateTime dateFrom, DateTime dateTo)
		{
			//alle pending differenzen müssen auf commited gesetzt werden.

			var accountTransactionDescriptionQueryFilter = new AccountTransactionDescriptionQuery("atd");
			var accountTransactionQueryFilter = new AccountTransactionQuery("at");


			accountTransactionDescriptionQueryFilter.Select(accountTransactionDescriptionQueryFilter.AccountTransactionDescriptionId, accountTransactionDescriptionQueryFilter.Flag);
			accountTransactionDescriptionQueryFilter.InnerJoin(accountTransactionQueryFilter).On(accountTransactionQueryFilter.AccountTransactionId == accountTransactionDescriptionQueryFilter.AccountTransactionId);
			accountTransactionDescriptionQueryFilter.Where(accountTransactionQueryFilter.AccountId.Equal(accountId));			
			// Matches only DeAssigned (2) rows, the ones CommitAssignments leaves alone, and the
			// block below deletes all of them.
			accountTransactionDescriptionQueryFilter.Where(accountTransactionDescriptionQueryFilter.Flag.Equal(AssignmentType.DeAssigned));


			var collFilter = new AccountTransactionDescriptionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);

			if (collFilter.Load(accountTransactionDescriptionQueryFilter)) {
				collFilter.MarkAllAsDeleted();				
				collFilter.Save();
			}
		}


		public static bool SaveAssignment(Guid accountTransactionId, Guid category, string text, Guid? costCenterId, decimal amount, AccountTransactionDescription.AssignmentType type, int index) 
		{
			// Cleared first, so after a true return the message is empty and after a false one it
			// holds the exception text.
			UserContext.Instance.LastErrorMessage = string.Empty;

			try {
				// A single entity on a read-write connection; its AddNew assigns a fresh key, and
				// the fields below fill the row before Save runs through the retry path.
				var coll = new AccountTransactionDescription(KindOfDB.UserData, DbOpenMode.ReadWrite);
				coll.AddNew();
				coll.AccountTransactionId = accountTransactionId;
				coll.CategoryId = category;
				coll.Comment = text;
				coll.CostCenterId = costCenterId;
				coll.Amount = amount;
				// The enum is stored as its integer, so an alias such as Manual stores the same 1
				// as Assigned.
				coll.Flag = (int)type;
				coll.Index = index;
				coll.Save();
				return true;
			}
			catch (Exception ex) {
				// Failures are not rethrown: the message goes to UserContext and the log, and the
				// caller sees only false.
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return false;
			}
		}


		/// <summary>
		/// Applies one flag to every description of the transaction; nothing is saved if the
		/// transaction has none.
		/// </summary>
		public static void SetFlag(Guid accountTransactionID, AccountTransactionDescription.AssignmentType type)
		{
			var accountTransactionDescriptionCollection = new AccountTransactionDescriptionCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
			accountTransactionDescriptionCollection.Query.Where(accountTransactionDescriptionCollection.Query.AccountTransactionId.Equal(accountTransactionID));			

			if (accountTransactionDescriptionCollection.Query.Load()) {
				foreach (var accountTransactionDescription in accountTransactionDescriptionCollection) {
					accountTransactionDescription.Flag = (int) type;
				}
				accountTransactionDescriptionCollection.Save();
			}
		}
		


		/// <summary>
		/// This constructor sets no connection through DalDBManager; CreateInstance and
		/// DeleteOptimistic use it.
		/// </summary>
		public AccountTransactionDescription()
		{
			
        }

		public AccountTransactionDescription(KindOfDB kindOfDB) {

			DalDBManager.SetConnectionString(es.Connection, kindOfDB);
        }

        public AccountTransactionDescription(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

        public virtual void AddNew()
		{
			// Gives the entity a new Guid key.
			AccountTransactionDescriptionId = Guid.NewGuid();
		}
		
		/// <summary>
		/// RootHidden lets the debugger show the base entries directly rather than under a Debug
		/// node.
		/// </summary>
		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}

		/// <summary>
		/// Returns a new, empty instance of this object.
		/// </summary>
		/// <returns></returns>
		public override esEntity CreateInstance()
		{
            return new AccountTransactionDescription();
		}
		
		public override void Save()
		{
			// With the flag cleared during the retry helper's call, any call back into Save from
			// there takes the plain base.Save branch instead of recursing; the finally block
			// restores the flag even when the save throws.
			if (RetryOperations)
			{
				try
				{
                    this.RetryOperations = false;
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally 
				{
					this.RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

        



        /// <summary>
        /// Numeric order matters: the queries treat values above DeAssigned (2) as pending, so a
        /// new value's number decides which group it falls in.
        /// </summary>
        public enum AssignmentType
        {
            Unassigned = 0,
            Assigned = 1,
            DeAssigned = 2,
            NewManual = 3,
            NewRoule = 4,
            // The names the statement panels and the category summary (PCAccounts) use: an assignment
            // saved from the statement list is a committed manual one; in the summary a new manual
            // assignment is pending (purged when the summary is cancelled), a rule's one is a new
            // rule assignment, and a detached one is pending de-assignment (skipped).
            AccountTransaction = Assigned, Manual = Assigned, Manually = Assigned,
            /// <summary>
            /// Aliases share their target's number, so a stored flag cannot tell them apart, and
            /// turning such a value back into a name may give any of the names that share it.
            /// </summary>
            Purged = NewManual, Route = NewRoule, Skipped = DeAssigned,
        }



		/// <summary>
		/// Loads the AccountTransactionDescription object with primary key.
		/// </summary>
		/// <param name="accountTransactionDescriptionId">PK value 0 for AccountTransactionDescriptionId which is loaded from Data Source.</param>
		/// <param name="dbOpenMode"></param>
		/// <returns>AccountTransactionDescription object if found, otherwise null.</returns>
		public static AccountTransactionDescription Load(Guid accountTransactionDescriptionId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			// Null comes back both when no row has the key and on an error; LastErrorMessage is
			// empty in the first case and holds the exception text in the second.
			UserContext.Instance.LastErrorMessage = "";

			var account = new AccountTransactionDescription(KindOfDB.UserData, dbOpenMode);

			try {
				if (account.LoadByPrimaryKey(accountTransactionDescriptionId)) {
					return account;
				}
				return null;
			}
			catch (Exception ex) {
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);

                return null;
			}
		}

		public static bool Delete(Guid accountTransactionDescriptionId)
		{
			UserContext.Instance.LastErrorMessage = "";

			var account = new AccountTransactionDescription(KindOfDB.UserData, DbOpenMode.ReadWrite);

			try {
				if (account.LoadByPrimaryKey(accountTransactionDescriptionId)) {
					account.MarkAsDeleted();
					account.Save();
					return true;
				}
				// A missing row yields false with a preset message rather than an exception.
				UserContext.Instance.LastErrorMessage = Strings.String1;
				return false;
			}
			catch (Exception ex) {
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);

                return false;
			}
		}




		/// <summary>
		/// Deletes a specified AccountTransactionDescription.
		/// </summary>
		/// <param name="accountTransactionDescriptionId">PK value 0 for AccountTransactionDescriptionId which is loaded from Data Source.</param>
		public static void DeleteOptimistic(Guid accountTransactionDescriptionId)
		{
			// purge:
			var tmpProxy = new AccountTransactionDescription();
			tmpProxy.AccountTransactionDescriptionId = accountTransactionDescriptionId;

			// AcceptChanges makes the unloaded entity count as existing and unchanged, so
			// MarkAsDeleted turns it into a delete by key without reading the row first.
			tmpProxy.AcceptChanges();
			tmpProxy.MarkAsDeleted();

			// Calls the overridden Save, so with RetryOperations at its default true the delete
			// runs through the retry helper.
			tmpProxy.Save();
		}
		
		/// <summary>
		/// Deletes a specified AccountTransactionDescription using an esSqlAccessType parameter on the esDataProvider method.
		/// </summary>
		/// <param name="accountTransactionDescriptionId">PK value 0 for AccountTransactionDescriptionId which is loaded from Data Source.</param>
		/// <param name="sqlAccessType">An enum esSqlAccessType type indicating a Dynamic or StoredProcedure access type.</param>
		public static void DeleteOptimistic(Guid accountTransactionDescriptionId, esSqlAccessType sqlAccessType)
		{
			var tmpProxy = new AccountTransactionDescription();
			tmpProxy.AccountTransactionDescriptionId = accountTransactionDescriptionId;

			tmpProxy.AcceptChanges();
			tmpProxy.MarkAsDeleted();

			// Passes the access type to the base Save overload that takes it, not to the retrying
			// parameterless Save defined in this class.
			tmpProxy.Save(sqlAccessType);
		}
		
		[XmlIgnore]
		public AccountTransaction UpToAccountTransactionByAccountTransactionId
		{
			get
			{
				// With lazy loading disabled the getter returns null, even when a related entity
				// was assigned through the setter.
				if (es.IsLazyLoadDisabled) return null;

				if(_UpToAccountTransactionByAccountTransactionId == null)
				{
					// Nothing is cached while AccountTransactionId is null, so a later read after
					// the key is set tries again; once loaded, even a query that finds no row
					// leaves a non-null cached entity that is not reloaded.
					if (AccountTransactionId != null) {
						_UpToAccountTransactionByAccountTransactionId = new AccountTransaction();
						// Copying the connection name and string makes the related row load from
						// the same database as this one.
						_UpToAccountTransactionByAccountTransactionId.es.Connection.Name = es.Connection.Name;
                        _UpToAccountTransactionByAccountTransactionId.es.Connection.ConnectionString = es.Connection.ConnectionString;
                        // Registers the related entity as a pre-save entry under the property's
                        // name.
                        SetPreSave("UpToAccountTransactionByAccountTransactionId", _UpToAccountTransactionByAccountTransactionId);
                        _UpToAccountTransactionByAccountTransactionId.Query.Where(_UpToAccountTransactionByAccountTransactionId.Query.AccountTransactionId == this.AccountTransactionId);
						_UpToAccountTransactionByAccountTransactionId.Query.Load();
					}
				}

				return _UpToAccountTransactionByAccountTransactionId;
			}
			
			set
			{
				// The old pre-save entry is removed first, so only the newly assigned entity, if
				// any, stays registered.
				RemovePreSave("UpToAccountTransactionByAccountTransactionId");
				

				if(value == null)
				{
					this.AccountTransactionId = null;
					this._UpToAccountTransactionByAccountTransactionId = null;
				}
				else
				{
					// The foreign key is taken from the assigned entity, so an entity whose own
					// key is still null also clears AccountTransactionId.
					this.AccountTransactionId = value.AccountTransactionId;
					this._UpToAccountTransactionByAccountTransactionId = value;
					SetPreSave("UpToAccountTransactionByAccountTransactionId", _UpToAccountTransactionByAccountTransactionId);
				}
				
			}
		}
		
		[XmlIgnore]
		public Category UpToCategoryByCategoryId
		{
			get
			{
				if (es.IsLazyLoadDisabled) return null;

				// Same caching and connection rules as the transaction property, keyed by
				// CategoryId.
				if(_UpToCategoryByCategoryId == null)
				{
					if (CategoryId != null) 
					{
						_UpToCategoryByCategoryId = new Category();
						_UpToCategoryByCategoryId.es.Connection.Name = es.Connection.Name;
                        _UpToCategoryByCategoryId.es.Connection.ConnectionString = es.Connection.ConnectionString;
                        SetPreSave("UpToCategoryByCategoryId", _UpToCategoryByCategoryId);
                        _UpToCategoryByCategoryId.Query.Where(_UpToCategoryByCategoryId.Query.CategoryId == this.CategoryId);
						_UpToCategoryByCategoryId.Query.Load();
					}
				}

				return _UpToCategoryByCategoryId;
			}
			
			set
			{
				RemovePreSave("UpToCategoryByCategoryId");

				if (value == null)
				{
					CategoryId = null;
					this._UpToCategoryByCategoryId = null;
				}
				else
				{
					this.CategoryId = value.CategoryId;
					this._UpToCategoryByCategoryId = value;
					SetPreSave("UpToCategoryByCategoryId", _UpToCategoryByCategoryId);
				}
			}
		}
		
		[XmlIgnore]
		public CostCenter UpToCostCenterByCostCenterId
		{
			get
			{
				if (es.IsLazyLoadDisabled) return null;

				// Same caching and connection rules as the transaction property, keyed by
				// CostCenterId; a null CostCenterId leaves nothing to load.
				if(_UpToCostCenterByCostCenterId == null)
				{
					if (CostCenterId != null) 
					{
						_UpToCostCenterByCostCenterId = new CostCenter();
						_UpToCostCenterByCostCenterId.es.Connection.Name = es.Connection.Name;
                        _UpToCostCenterByCostCenterId.es.Connection.ConnectionString = es.Connection.ConnectionString;
                        SetPreSave("UpToCostCenterByCostCenterId", _UpToCostCenterByCostCenterId);
                        _UpToCostCenterByCostCenterId.Query.Where(_UpToCostCenterByCostCenterId.Query.CostCenterId == this.CostCenterId);
						_UpToCostCenterByCostCenterId.Query.Load();
					}
				}

				return _UpToCostCenterByCostCenterId;
			}
			
			set
			{
				RemovePreSave("UpToCostCenterByCostCenterId");
				
				if(value==null)
				{
					CostCenterId = null;
					this._UpToCostCenterByCostCenterId = null;
				}
				else
				{
					this.CostCenterId = value.CostCenterId;
					this._UpToCostCenterByCostCenterId = value;
					SetPreSave("UpToCostCenterByCostCenterId", _UpToCostCenterByCostCenterId);
				}
			}
		}

		


		

		public static implicit operator AccountTransactionDescriptionProxyStub(AccountTransactionDescription entity)
		{
			return new AccountTransactionDescriptionProxyStub(entity);
		}
    }
}
