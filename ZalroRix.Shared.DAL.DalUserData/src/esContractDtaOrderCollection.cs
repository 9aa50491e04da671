/*
 * Base collection of ContractDtaOrder entities. It shares the metadata instance, keeps one lazily
 * created query bound to the collection, and routes Save through a retrying helper. The
 * RetryOperations flag sends an outer Save to DalDBManager.SaveCollectionWithRetry, and any Save
 * made while the helper runs goes straight to the base implementation.
 */
using System;
using System.Data.Common;
using System.ComponentModel;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esContractDtaOrderCollection : esEntityCollection<ContractDtaOrder>
	{

		#region Definition

		protected override IMetadata Meta
		{
			get { return ContractDtaOrderMetadata.Meta(); }
		}

		protected override string GetCollectionName()
		{
			return "ContractDtaOrderCollection";
		}

        [System.ComponentModel.Browsable(false)]
        public ContractDtaOrderQuery Query
        {
			get
			{
				if(this.query == null)
				{
					this.query = new ContractDtaOrderQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;	
			}
        }
		
		public bool Load(ContractDtaOrderQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return Query.Load();
		}
		
		public bool RetryOperations = true;

		public override void Save()
		{
			// The flag is cleared before the helper runs and restored in finally, even on an
			// exception, so a Save on this collection during the helper call reaches base.Save
			// instead of re-entering the helper. If callers set the flag to false beforehand,
			// every Save goes straight to base.Save.
			if (this.RetryOperations)
			{
				this.RetryOperations = false;
				try
				{
					DalDBManager.SaveCollectionWithRetry(this);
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
		/// Uses the same lazy creation as Query, so both members return the same query instance.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new ContractDtaOrderQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}
		
		protected void InitQuery(ContractDtaOrderQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		/// <summary>
		/// The cast throws InvalidCastException for a query of any other type.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((ContractDtaOrderQuery)query);
		}
		#endregion
				
		private ContractDtaOrderQuery query;
	}
}
