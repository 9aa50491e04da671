/*
 * Base for the VWPayPaymentSummary collection. It gives EntitySpaces the metadata and collection
 * name, and it keeps one query bound to this collection. Query, GetDynamicQuery, Load and
 * HookupQuery all pass their query through InitQuery, which sets the load callback and lends the
 * collection's connection when the query has none. Save goes through a retry helper.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Data.SqlClient;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWPayPaymentSummaryCollection : esEntityCollection<VWPayPaymentSummary>
	{
		#region IMetadata Methods

		protected override IMetadata Meta
		{
			get{ return VWPayPaymentSummaryMetadata.Meta();}
		}

		#endregion

		#region Connection to IEntity Methods

		protected override string GetCollectionName()
		{
			return ("VWPayPaymentSummaryCollection");
		}

		#endregion		

		#region Query Logic
		
		[Browsable(false)]
		public VWPayPaymentSummaryQuery Query
		{
			get
			{
				if(this.query == null)
				{
		        	this.query = new VWPayPaymentSummaryQuery();
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}

		public bool Load(VWPayPaymentSummaryQuery query)
		{
			// Replaces the stored query, so later Query reads return the one passed in.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

        public bool RetryOperations = true;

		public override void Save()
		{
			// The flag is false while the helper runs, so any Save on this collection made during
			// that call goes to base.Save. The finally block restores the flag even if the helper
			// throws. If a caller sets the flag to false, Save always goes straight to base.Save.
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
					DalDBManager.SaveCollectionWithRetry(this);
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

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWPayPaymentSummaryQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}		

		protected void InitQuery(VWPayPaymentSummaryQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already set on the query is kept.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWPayPaymentSummaryQuery)query);
		}
		
		VWPayPaymentSummaryQuery query = null;
		
		#endregion
	}
}
