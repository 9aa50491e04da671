/*
 * Loads and saves EbppPayment entities through EntitySpaces. It holds one EbppPaymentQuery, which
 * is created lazily and wired by InitQuery to this collection's load callback and connection. Save
 * goes through DalShared.DalDBManager.SaveCollectionWithRetry unless RetryOperations is false.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data.SqlClient;
	using System.Data.Common;
	using System.ComponentModel;
	using EntitySpaces.Interfaces;
	using EntitySpaces.Core;
	using EntitySpaces.DynamicQuery;


	[Serializable]
	abstract public class esEbppPaymentCollection : esEntityCollection<EbppPayment>
	{
		/// <summary>
		/// Created lazily by Query or GetDynamicQuery, or replaced by Load; later calls reuse the
		/// same instance.
		/// </summary>
		private EbppPaymentQuery query;

		#region Convenience Methods
		
		protected override IMetadata Meta
		{
			get { return EbppPaymentMetadata.Meta(); }
		}
		
		protected override string GetCollectionName()
		{
			return "EbppPaymentCollection";
		}
		#endregion

		#region Query Logic
		
		
		[BrowsableAttribute( false )]
		public EbppPaymentQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new EbppPaymentQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}
		
		public bool Load(EbppPaymentQuery query)
		{
			// The caller's query replaces any earlier one, so the Query getter returns it and Load
			// runs it instead of building a new one.
			this.query = query;
			this.InitQuery(this.query);
			
			return this.Query.Load();
		}
		
		public bool RetryOperations = true;
		

		
		public override void Save()
		{		
			if (this.RetryOperations)
			{
				// While the helper runs, the flag is false, so any nested Save on this collection
				// goes to base.Save instead of back into the helper; finally restores the flag
				// even if the save throws.
				this.RetryOperations = false;
				
				try
				{
					DalShared.DalDBManager.SaveCollectionWithRetry(this);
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
					this.query = new EbppPaymentQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;
			}
		
			
		protected void InitQuery(EbppPaymentQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			// A connection already set on the query is kept; only a query without one takes the
			// collection's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
				
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((EbppPaymentQuery)query);
		}
			
				
		#endregion
	}
}
