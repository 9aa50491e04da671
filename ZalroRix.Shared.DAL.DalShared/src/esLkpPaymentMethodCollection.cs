/*
 * Base collection of LkpPaymentMethod entities. It lazily keeps one dynamic query hooked to its
 * load callback and connection, and sends Save through DalDBManager's retry helper while
 * RetryOperations is true.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public abstract class esLkpPaymentMethodCollection : esEntityCollection<LkpPaymentMethod>
	{
		private LkpPaymentMethodQuery query;

		/// <summary>
		/// Public switch: false makes Save call base.Save directly; Save also clears it while the
		/// helper runs.
		/// </summary>
		public bool RetryOperations = true;

		protected override IMetadata Meta
		{
			get{ return LkpPaymentMethodMetadata.Meta(); }
		}
		
		protected override string GetCollectionName()
		{
			return "LkpPaymentMethodCollection";
		}
		
		#region Dynamic Query
		[System.ComponentModel.Browsable(false)]
		public LkpPaymentMethodQuery Query
		{
			get 
			{ 
				if (this.query == null)
				{
					this.query = new LkpPaymentMethodQuery();
					this.InitQuery(query);
				}
				
				return this.query; 
			}
		}
		
		public bool Load(LkpPaymentMethodQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public override void Save()
		{
		    // The flag is cleared before the helper is called, so a Save reached from inside it
		    // goes to base.Save; finally puts it back even after an exception.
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
		/// Shares the lazy field with Query, so both return the same query.
		/// </summary>
		protected override esDynamicQuery  GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new LkpPaymentMethodQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
				
		// Here's the event method that hooks us up to the dyanmic query
		// just before it runs
		protected void InitQuery(LkpPaymentMethodQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			    query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		/// <summary>
		/// Casting throws InvalidCastException for a query of any other type.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((LkpPaymentMethodQuery)query);
		}

		#endregion		
	}
}
