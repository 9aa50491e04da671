/*
 * Planned transaction rows, read either for one mandator or by their identifier. GetAll joins the
 * view to the account-per-mandator query on AccountId and keeps rows for the given mandator.
 * GetEntity filters on PlannedTransactionId and accepts only a single match. Both lookups use
 * DalDBManager.DefaultKindOfDB read-only and return null when nothing usable is loaded. Save goes
 * through DalDBManager.SaveEntityWithRetry, guarded by RetryOperations.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")] 
	[DataContract]
	[XmlType("VWPlannedTransaction")]
	public partial class VWPlannedTransaction : esVWPlannedTransaction
	{
		#region Static Methods
		public static VWPlannedTransactionCollection GetAll(int mandatorId)
		{
            VWPlannedTransactionQuery pltQuery = new VWPlannedTransactionQuery(DalDBManager.DefaultKindOfDB);
            // The aliases "pt" and "acp" name the two sides of the join.
            pltQuery.es.JoinAlias = "pt";

            AccountPerMandatorQuery accountsPerMandator = new AccountPerMandatorQuery(DalDBManager.DefaultKindOfDB);
            accountsPerMandator.es.JoinAlias = "acp";
            
            // The inner join keeps only transactions whose account has a row for this mandator. An
            // account listed twice for the same mandator repeats its transactions.
            pltQuery.InnerJoin(accountsPerMandator).On(pltQuery.AccountId == accountsPerMandator.AccountId);            
            pltQuery.Where(accountsPerMandator.MandatorId == mandatorId);
            VWPlannedTransactionCollection coll = new VWPlannedTransactionCollection(DalDBManager.DefaultKindOfDB);
            // A false result from coll.Load gives null instead of an empty collection.
            if (coll.Load(pltQuery))
                return coll;
            else
                return null;
		}//GetAll

		public static VWPlannedTransaction GetEntity(Guid plannedTransactionId)
		{
            VWPlannedTransactionCollection coll = new VWPlannedTransactionCollection(DalDBManager.DefaultKindOfDB);
			// Only exactly one matching row returns an entity. Zero rows, or more than one, give
			// null.
			coll.Query.Where(coll.Query.PlannedTransactionId == plannedTransactionId);			if ((coll.Query.Load()) && (coll.Count == 1))
				return coll[0];			else
                return null;		}//GetEntity
		#endregion
		
		/// <summary>
		/// While false, Save calls base.Save directly instead of the retry helper.
		/// </summary>
		public bool RetryOperations = true;
		public VWPlannedTransaction()
		{
		}

		public VWPlannedTransaction(KindOfDB kindOfDB)
		{
		    DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);		}

		public VWPlannedTransaction(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
		    DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);		}


		public virtual void AddNew()
		{
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}
		
		#region Custom Properties
		#endregion
		
        override public esEntity CreateInstance()
        {
            // Uses the parameterless constructor, so the new instance gets no SetConnectionString
            // call and no KindOfDB from this one.
            return new VWPlannedTransaction();
        }
			
		#region Copy From
		#endregion
		
		#region Operators

        public override void Save()
        {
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
		/// Used internally for retrieving AutoIncrementing keys
		/// during hierarchical PreSave.
		/// </summary>
        static public implicit operator VWPlannedTransactionProxyStub(VWPlannedTransaction entity)
		{
            return new VWPlannedTransactionProxyStub(entity);
		}
		#endregion
	}
	
	
}
