namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data;
	using System.Diagnostics;
	using System.ComponentModel;
	using System.Linq;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[XmlType("MandatorContract")]
	[DataContract]
	public class MandatorContract : esMandatorContract
	{
		#region Custom MandatorContract Methods
		/// <summary>
		/// Replaces every link for the contract with the given mandators. The old rows are deleted
		/// and saved before the new ones are added, so a failure between the two saves leaves the
		/// contract with no links. Duplicate ids in items produce duplicate key rows, and a null
		/// items array throws after the delete has already been saved.
		/// </summary>
		public static void SaveMandatorsForContractId(int nContractId, PropertyListBoxItem[] items)
		{
			MandatorContractCollection oMandatorContractCollection = new MandatorContractCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
			oMandatorContractCollection.Query.Where(oMandatorContractCollection.Query.ContractId == nContractId);
			if (oMandatorContractCollection.Query.Load())
			{
				oMandatorContractCollection.MarkAllAsDeleted();
				oMandatorContractCollection.Save();
			}

			// Reuses the same collection, whose deleted rows were already saved, so the second
			// save only inserts the new rows.
			for (int i = 0; i < items.Length; ++i)
			{
				MandatorContract oMandatorContract = oMandatorContractCollection.AddNew();
				oMandatorContract.ContractId = nContractId;
				oMandatorContract.MandatorId = items[i].Id;
			}
			oMandatorContractCollection.Save();
		}
		
		/// <summary>
		/// Mirror of SaveMandatorsForContractId keyed on the mandator: all of its links are deleted
		/// first, then one row is written per item.
		/// </summary>
		public static void SaveContractsForMandatorId(int nMandatorId, PropertyListBoxItem[] items)
		{
			MandatorContractCollection oMandatorContractCollection = new MandatorContractCollection(KindOfDB.UserData, DbOpenMode.ReadWrite);
			oMandatorContractCollection.Query.Where(oMandatorContractCollection.Query.MandatorId == nMandatorId);
			if (oMandatorContractCollection.Query.Load())
			{
				oMandatorContractCollection.MarkAllAsDeleted();
				oMandatorContractCollection.Save();
			}

			for (int i = 0; i < items.Length; ++i)
			{
				MandatorContract oMandatorContract = oMandatorContractCollection.AddNew();
				oMandatorContract.MandatorId = nMandatorId;
				oMandatorContract.ContractId = items[i].Id;
			}
			oMandatorContractCollection.Save();
		}
		
		public enum MandatorContractStatus
		{
			ContractMissing = 0,
			NoPermission    = 1,
			OK              = 2,
		}

		/// <summary>
		/// The contract is looked up by name when contractNumber is null or empty, otherwise by
		/// number. contractId is set on every path, so callers can use it even when the result is
		/// NoPermission.
		/// </summary>
		public static MandatorContractStatus GetMandatorContractStatus(string valnerelClearingNo, string valnerelContractId, string contractNumber, string contractName, out int contractId)
		{
			if (string.IsNullOrEmpty(contractNumber))
				contractId = Contract.GetIdFromContractName(contractName, valnerelClearingNo, valnerelContractId);
			else
				contractId = Contract.GetIdFromContract(contractNumber, valnerelClearingNo, valnerelContractId);
			// An id of 0 is treated as "no such contract"; the permission query is skipped.
			if (contractId == 0)
				return MandatorContractStatus.ContractMissing;

			MandatorContractCollection oMandatorContractCollection = new MandatorContractCollection(KindOfDB.UserData);
			oMandatorContractCollection.Query.Where(oMandatorContractCollection.Query.ContractId == contractId);
			// The two Where calls are combined, so a row must match both the contract and the
			// current mandator.
			oMandatorContractCollection.Query.Where(oMandatorContractCollection.Query.MandatorId == UserContext.Instance.CurrentMandatorId);
			
			if (oMandatorContractCollection.Query.Load())
				return MandatorContractStatus.OK;

			return MandatorContractStatus.NoPermission;
		}
		#endregion
		
		
		public static implicit operator MandatorContractProxyStub(MandatorContract entity)
		{
			return new MandatorContractProxyStub(entity);
		}
		
		#region Static Quick Accessors
		/// <summary>
		/// Used to quickly load the default instance of MandatorContract.
		/// </summary>
		public MandatorContract() : base() 
		{
		}

		/// <summary>
		/// Used to quickly load the default instance of MandatorContract
		/// with the option of specifying a KindOfDB to query.
		/// </summary>
		/// <param name="kindOfDB">The kind of DB to query the userdata.</param>
		public MandatorContract(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadOnly);
		}

		/// <summary>
		/// Used to quickly load the default instance of MandatorContract
		/// with the option of specifying a KindOfDBOpenMode to query.
		/// </summary>
		/// <param name="kindOfDB">The kind of DB to query the userdata.</param>
		///  <param name="dbOpenMode">Is it readonly or read/write.</param>
		public MandatorContract(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		#endregion
		
		#region Private Members
		
		public virtual void AddNew()
		{
		}		
		
		#endregion
		
		#region Debug
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}
		#endregion
		
		#region Create Instance
		public override esEntity CreateInstance()
		{
			return new MandatorContract();
		}	
		#endregion

		/// <summary>
		/// Public and on by default; Save clears it during the retry call so the nested Save
		/// reaches base.Save instead of looping.
		/// </summary>
		public bool RetryOperations = true;
		#region Insert
		
		/// <summary>
		/// Saves the MandatorContract object to the DataSource through an intelligent pattern of inserting, updating and deleting; pending on the RowState of the objects
		/// </summary>
		public override void Save() 
		{
			// The flag is restored in finally so one failed save does not leave later saves
			// without retry.
			if (this.RetryOperations)
			{
				this.RetryOperations = false;
				try
				{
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
		/// Loads a DB instance of MandatorContract from the DB
		/// </summary>
		public static MandatorContract Load(int mandatorId, int contractId, ZalroRix.Shared.Core.DbOpenMode dbOpenMode = ZalroRix.Shared.Core.DbOpenMode.ReadOnly)
		{
			// Cleared first so a stale message from an earlier call is not read as this call's
			// error.
			UserContext.Instance.LastErrorMessage = "";
			var oQuery = new MandatorContract(KindOfDB.UserData, dbOpenMode);
			try
			{
				// A missing row and an exception both return null; only LastErrorMessage tells
				// them apart.
				if (oQuery.LoadByPrimaryKey(mandatorId, contractId))
					return oQuery;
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
		/// Deletes a specific persistent store.
		/// </summary>
		public static bool Delete(int mandatorId, int contractId)
		{
			UserContext.Instance.LastErrorMessage = "";
			var oQuery = new MandatorContract(KindOfDB.UserData, DbOpenMode.ReadWrite);
			try
			{
				// Returns false with a message when the row is absent, rather than throwing.
				if (oQuery.LoadByPrimaryKey(mandatorId, contractId))
				{
					oQuery.MarkAsDeleted();
					oQuery.Save();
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
		/// Deletes a specific persistent store based on the current RowState of the
		/// entity object. Only deleted entities will be effected.
		/// </summary>
		/// <remarks>
		/// This overload of Delete uses the deleted item's RowState to build a where clause based
		/// on the items original property values. It also includes WhereParameter.Dirty properties
		/// that have changed as part of the delete statement.
		/// </remarks>	
		public static void DeleteOptimistic(int mandatorId, int contractId)
		{
			// Deletes without a read. AcceptChanges makes the new entity look unchanged, so
			// MarkAsDeleted produces a delete keyed on these ids, and no row is loaded first.
			MandatorContract entity = new MandatorContract();
			entity.MandatorId = mandatorId;
			entity.ContractId = contractId;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			entity.Save();
		}
		
		/// <summary>
		/// Deletes a specific persistent store based on the current RowState of the
		/// entity object. Only deleted entities will be effected. This overload can, but 
		/// should be preferred by developer.</summary>
		/// <remarks>
		/// This overload of Delete uses the deleted item's RowState to build a where clause based
		/// on the items original property values.
		/// </remarks>		
		public static void DeleteOptimistic(int mandatorId, int contractId, esSqlAccessType sqlAccessType)
		{
			MandatorContract entity = new MandatorContract();
			entity.MandatorId = mandatorId;
			entity.ContractId = contractId;
			entity.AcceptChanges();
			entity.MarkAsDeleted();
			entity.Save(sqlAccessType);
		}	
		#endregion

		#region ForeignKey Properties

		/// <summary>
		/// Represents the "Contract_MandatorContract_FK1" foriegn key relationship.
		/// </summary>
		/// 
		/// <remarks>
		/// Unlike SetProperty(), setting this Reference Property all the ForeignKeys are
		/// also set in this MandatorContract object; as well as the ContractToContractId
		/// object's ContractIdCollection collection.
		/// </remarks>
		[XmlIgnore]
		public Contract UpToContractByContractId
		{
			get
			{
				// Returns null whenever lazy loading is off, even if a contract was assigned
				// through the setter.
				if(base.es.IsLazyLoadDisabled)
				{
					return null;
				}

				if(this._UpToContractByContractId == null)
				{
					// The loaded reference is cached; it is not reloaded if ContractId changes
					// later.
					if(this.ContractId != null)
					{
						this._UpToContractByContractId = new Contract();
						// The related entity uses the same connection name and string, so it reads
						// from the same database and open mode.
						this._UpToContractByContractId.es.Connection.Name = this.es.Connection.Name;
						this._UpToContractByContractId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
						// Registering the reference makes ApplyPreSaveKeys copy its key back into
						// ContractId before saving.
						this.SetPreSave("UpToContractByContractId", this._UpToContractByContractId);
						this._UpToContractByContractId.Query.Where(this._UpToContractByContractId.Query.ContractId == this.ContractId);
						this._UpToContractByContractId.Query.Load();
					}

				}
				
				return this._UpToContractByContractId;
			}
			set 
			{
				this.RemovePreSave("UpToContractByContractId");
				

				// Assigning null also clears the foreign key column.
				if(value == null)
				{
					this.ContractId = null;
					this._UpToContractByContractId = null;
				}
				else
				{
					this.ContractId = value.ContractId;
					this._UpToContractByContractId = value;
					this.SetPreSave("UpToContractByContractId", this._UpToContractByContractId);
				}
				
			} 
		}

		/// <summary>
		/// Represents the "Mandator_MandatorContract_FK1" foriegn key relationship.
		/// </summary>
		/// 
		/// <remarks>
		/// Unlike SetProperty(), setting this Reference Property all the ForeignKeys are
		/// also set in this MandatorContract object; as well as the MandatorToMandatorId
		/// object's MandatorIdCollection collection.
		/// </remarks>
		[XmlIgnore]
		public Mandator UpToMandatorByMandatorId
		{
			get
			{
				// Same rules as UpToContractByContractId: null when lazy loading is off, cached
				// after the first load.
				if(base.es.IsLazyLoadDisabled)
				{
					return null;
				}

				if(this._UpToMandatorByMandatorId == null)
				{
					if(this.MandatorId != null)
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
		/// Copies keys from the assigned references just before a save, so keys that change after
		/// assignment are picked up. Deleted entities are skipped to keep their original keys for
		/// the delete.
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
			if(!this.es.IsDeleted && this._UpToContractByContractId != null)
			{
				this.ContractId = this._UpToContractByContractId.ContractId;
			}
			if(!this.es.IsDeleted && this._UpToMandatorByMandatorId != null)
			{
				this.MandatorId = this._UpToMandatorByMandatorId.MandatorId;
			}
		}
		#endregion
		
	}
}
