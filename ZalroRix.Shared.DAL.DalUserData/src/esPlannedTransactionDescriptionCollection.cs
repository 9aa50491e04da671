/*
 * Base collection for the table, with one lazily created query that both the Query property and
 * GetDynamicQuery return. Each time, that query is wired through InitQuery to this collection's
 * load callback and connection. Save normally passes the collection to a shared retry helper. It
 * uses the RetryOperations flag so that a nested Save during that call goes straight to the base
 * save.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using	System.ComponentModel;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;

	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

    /// <summary>
	/// Encapsulates a collection of 'PlannedTransactionDescription' table
	/// </summary>
	[Serializable]
	public abstract class esPlannedTransactionDescriptionCollection : esEntityCollection<PlannedTransactionDescription>
	{
		private PlannedTransactionDescriptionQuery query;

		protected override IMetadata Meta
		{
			get { return PlannedTransactionDescriptionMetadata.Meta(); }
		}
		
		protected override string GetCollectionName()
		{
			return "PlannedTransactionDescriptionCollection";
		}	
		
		#region Query Logic
		[Browsable(false)]
		public PlannedTransactionDescriptionQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PlannedTransactionDescriptionQuery();
					this.InitQuery((PlannedTransactionDescriptionQuery)this.query);
				}
				
				return (PlannedTransactionDescriptionQuery)this.query;	
			}
		}
		
		/// <summary>
		/// Loads this collection based on a <see cref="PlannedTransactionDescriptionQuery"/>.
		/// </summary>
		/// <param name="query"><see cref="PlannedTransactionDescriptionQuery"/> used to load the collection.</param>
		/// <returns>If load detects records, returns true, else returns false.</returns>
		public bool Load(PlannedTransactionDescriptionQuery query)
		{
			this.query = query;
			this.InitQuery((PlannedTransactionDescriptionQuery)this.query);
			return this.Query.Load();
		}
		
        /// <summary>
        /// A caller can set this to false so that Save goes straight to base.Save without the
        /// helper.
        /// </summary>
        public bool RetryOperations = true;
		public override void Save()
        {
            if (this.RetryOperations)
            {
                // Cleared before the helper runs, so a re-entrant Save falls through to base.Save
                // instead of recursing; the finally block restores it even when the save throws.
                this.RetryOperations = false;
                try
                {
                    ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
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
		#endregion
		
		#region GetDynamicQuery
		/// <summary>
		/// Uses the same field as Query, so both return one query with the same conditions.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new PlannedTransactionDescriptionQuery();
				this.InitQuery((PlannedTransactionDescriptionQuery)this.query);
			}
			
			return this.query;			
		}
		#endregion
		
		
		#region Query Logic
		protected void InitQuery(PlannedTransactionDescriptionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		#endregion

		/// <summary>
		/// The cast throws InvalidCastException if a query of another type is passed.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((PlannedTransactionDescriptionQuery)query);		
		}
	}

	

	
}
