/*
 * Defines the abstract base collection of QrInvoice entities, with lazily created queries bound to
 * the collection's load callback and connection. Save goes through
 * DalDBManager.SaveCollectionWithRetry and uses the RetryOperations flag, so any Save call made
 * while that helper runs goes straight to base.Save.
 */
#region Using Directives

using System;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System.ComponentModel;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{	
	[Serializable]
	public abstract class esQrInvoiceCollection : esEntityCollection<QrInvoice>
	{
		private QrInvoiceQuery query;

		protected override IMetadata Meta
		{
			get
			{
				return QrInvoiceMetadata.Meta();
			}
		}


        
        #region Query Logic
		protected override string GetCollectionName()
		{
			return "QrInvoiceCollection";
		}

		[BrowsableAttribute(false)]
		public QrInvoiceQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new QrInvoiceQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		public bool Load(QrInvoiceQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}

        public bool RetryOperations = true;
		
		/// <summary>
		/// The flag is cleared before the helper runs and restored in finally, even if the save
		/// throws. A Save call made from inside the helper therefore reaches base.Save instead of
		/// recursing.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				this.RetryOperations = false;
				try { DalDBManager.SaveCollectionWithRetry(this); }
				finally { this.RetryOperations = true; }
			}
			else
			{
				base.Save();
			}
		}

		/// <summary>
		/// Shares the cached query with the Query property, creating and wiring it on first use.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new QrInvoiceQuery();
				this.InitQuery(query);
			}

			return this.query; 
		}		

		protected void InitQuery(QrInvoiceQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			// A query of any other type throws InvalidCastException here.
			this.InitQuery((QrInvoiceQuery)query); //InitQuery method was generated only for the dynamic type so cast is needed.
		}
		#endregion	
	}
}
