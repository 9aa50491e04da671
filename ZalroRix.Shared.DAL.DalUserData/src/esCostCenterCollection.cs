/*
 * Defines the abstract base collection of CostCenter entities, sharing the entity's metadata. It
 * lazily holds one CostCenterQuery, which InitQuery wires to the collection's load callback and
 * connection. Save is routed through a shared retry helper.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	[System.Serializable]
	abstract public class esCostCenterCollection : EntitySpaces.Core.esEntityCollection<CostCenter>
	{
		protected override EntitySpaces.Interfaces.IMetadata Meta 
		{
			get { return CostCenterMetadata.Meta(); }
		}

		protected override string GetCollectionName() 
		{
			return "CostCenterCollection"; 
		}
		
		#region Housekeeping methods

		private CostCenterQuery query;
		
		[System.ComponentModel.Browsable(false)]
		public CostCenterQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new CostCenterQuery();
					this.InitQuery(query);
				}
	
				return this.query;
			}
		}

		public bool Load(CostCenterQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return Query.Load();
		}
		
		public bool RetryOperations = true;
		
		/// <summary>
		/// The first call clears RetryOperations and hands the collection to
		/// SaveCollectionWithRetry. If that helper calls Save again, the cleared flag sends it to
		/// base.Save instead of back into the helper. The finally block restores the flag even when
		/// the save throws.
		/// </summary>
		public override void Save()
		{
			if (this.RetryOperations)
			{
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

		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new CostCenterQuery();
				InitQuery(this.query);
			}
				
			return this.query;
		}

		protected void InitQuery(CostCenterQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((EntitySpaces.Core.IEntityCollection)this).Connection;
			}
		}

		/// <summary>
		/// The base class passes its query in here, so it gets the same callback and connection
		/// wiring as a query built locally.
		/// </summary>
		protected override void HookupQuery(EntitySpaces.Interfaces.esDynamicQuery query)
		{
			this.InitQuery((CostCenterQuery)query);
		}
		#endregion
	}
}
