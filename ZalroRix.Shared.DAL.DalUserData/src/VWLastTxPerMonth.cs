/*
 * Entity class for VWLastTxPerMonth rows. It has a static GetAll that returns, as a DataTable,
 * every row of the view whose account is linked to a given mandator through AccountPerMandator. As
 * with the other entities here, the KindOfDB constructors let DalDBManager set the connection, and
 * Save goes through SaveEntityWithRetry while RetryOperations is true.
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
    [XmlType("VWLastTxPerMonth")]
	public class VWLastTxPerMonth : esVWLastTxPerMonth
	{
        /// <summary>
        /// Alle Konten zu einem Mandanten lesen, mit dem jeweils letzten Umsatz pro Monat.
        /// </summary>
        static public DataTable GetAll(int mandatorId)
        {
            VWLastTxPerMonthCollection coll = new VWLastTxPerMonthCollection(Core.KindOfDB.UserData);
            // The aliases "tx" and "acp" keep the two joined sources apart in the generated SQL.
            // Both queries read the UserData database ReadOnlyLockFree.
            coll.Query.es.JoinAlias = "tx";
            AccountPerMandatorQuery acpQuery = new AccountPerMandatorQuery(Core.KindOfDB.UserData);
            acpQuery.es.JoinAlias = "acp";
            // Inner join: rows whose AccountId has no AccountPerMandator entry are dropped. An
            // account listed twice for the same mandator yields its rows twice.
            coll.Query.InnerJoin(acpQuery).On(coll.Query.AccountId == acpQuery.AccountId);
            // Example: mandatorId 5 keeps only rows whose AccountId appears in an
            // AccountPerMandator row with MandatorId 5. An unknown id gives an empty table, not
            // null.
            coll.Query.Where(acpQuery.MandatorId == mandatorId);
            // There is no try/catch here, unlike the VWContractUser helpers, so database errors
            // reach the caller. Loading goes through the query, not through the collection's
            // LoadAll override.
            return coll.Query.LoadDataTable();
        }

        /// <summary>
        /// False makes Save skip the helper and call base.Save.
        /// </summary>
        public bool RetryOperations = true;

		public VWLastTxPerMonth()
			: base()
		{
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWLastTxPerMonth(Core.KindOfDB kindOfDB)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
        /// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWLastTxPerMonth(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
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
			// Made with the parameterless constructor, so no connection string is set by
			// DalDBManager.
			return new VWLastTxPerMonth();
		}

		public override void Save()
		{
			if (RetryOperations)
			{
				// While false, any Save on this entity from within SaveEntityWithRetry goes to
				// base.Save. The finally block switches it back on even after an exception.
				RetryOperations = false;
				try
				{
                    Shared.DAL.DalShared.DalDBManager.SaveEntityWithRetry(this);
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
		public static implicit operator VWLastTxPerMonthProxyStub(VWLastTxPerMonth entity)
        {
			return new VWLastTxPerMonthProxyStub(entity);
        }
		#endregion
		#endregion
	}

}
