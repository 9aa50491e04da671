/*
 * Entity class for VWContractUser rows, with two static helpers that load the whole view into a
 * DataTable, sorted either by contract number or by name. Connection setup is left to
 * DalDBManager, in both the helpers and the KindOfDB constructors. Save goes through
 * DalDBManager.SaveEntityWithRetry while the public RetryOperations flag is true, and switches the
 * flag off for the length of that call.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Data = {Debug}")]
    [DataContractAttribute]
    [XmlType("VWContractUser")]
	public class VWContractUser : esVWContractUser
	{
        public override string ToString()
        {
            return this.Name;
        }

		/// <summary>
		/// Table ermitteln. Bei Fehler wird null geliefert.
		/// </summary>
		public static System.Data.DataTable GetContractUserTable()
		{
            // Cleared before loading. The catch below writes no message, so after a null result
            // this holds only what the called code stored, if anything.
            Shared.Core.UserContext.Instance.LastErrorMessage = "";
			try
			{
                // The one-argument constructor opens the UserData database ReadOnlyLockFree.
                VWContractUserQuery query = new VWContractUserQuery(Shared.Core.KindOfDB.UserData);
				query.OrderBy(query.ContractNo.Ascending);
				return query.LoadDataTable();
			}
			catch
			{
				// Every exception ends here, so callers must check for null rather than catch.
				return null;
			}
		}

        /// <summary>
        /// Table ermitteln. Bei Fehler wird null geliefert.
        /// </summary>
        public static System.Data.DataTable GetUserContractTable()
        {
            Shared.Core.UserContext.Instance.LastErrorMessage = "";
            try
            {
                VWContractUserQuery query = new VWContractUserQuery(Shared.Core.KindOfDB.UserData);
                // Same load as GetContractUserTable, but ordered by Name instead of ContractNo.
                query.OrderBy(query.Name.Ascending);
                return query.LoadDataTable();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Public switch: setting it to false makes Save call base.Save directly and skip the
        /// helper.
        /// </summary>
        public bool RetryOperations = true;

		public VWContractUser()
			: base()
		{
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWContractUser(Core.KindOfDB kindOfDB)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
        /// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWContractUser(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		public virtual void AddNew()
		{
			
		}

		[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
		protected override EntitySpaces.Core.esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}

		public override EntitySpaces.Core.esEntity CreateInstance()
		{
			// Built with the parameterless constructor, so the new instance gets no connection
			// string from DalDBManager.
			return new VWContractUser();
		}

		public override void Save()
		{
			if (RetryOperations)
			{
				// Turned off before the helper runs. Any Save on this entity during
				// SaveEntityWithRetry then takes the else branch to base.Save instead of entering
				// the helper again.
				RetryOperations = false;
				try
				{
                    Shared.DAL.DalShared.DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					// Restored even if the helper throws, so the next Save uses the helper path
					// again.
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		#region Static Quick Access Methods
		#endregion
	
		#region Quick Access Methods
		#endregion

		#region Private Fields
		#endregion
	
		#region String Properties
		#endregion
	
		#region Public Methods
		#endregion
		
		#region Query Logic
		#region implicit operator
		public static implicit operator VWContractUserProxyStub(VWContractUser entity)
        {
			// Each conversion creates a new stub around the same entity.
			return new VWContractUserProxyStub(entity);
        }
		#endregion
		#endregion
	}

}
