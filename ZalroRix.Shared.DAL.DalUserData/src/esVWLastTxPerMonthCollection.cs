/*
 * Base collection of VWLastTxPerMonth entities that loads through a VWLastTxPerMonthQuery and
 * routes Save through a shared retry helper. Queries from Load, Query, GetDynamicQuery and
 * HookupQuery all pass through InitQuery, which sets the load delegate and a connection.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWLastTxPerMonthCollection : esEntityCollection<VWLastTxPerMonth>
	{
		#region Query Logic
		private VWLastTxPerMonthQuery query;		

		public bool RetryOperations = true;

		protected void InitQuery(VWLastTxPerMonthQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = this.Connection;
			}
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException for any other query type.
			this.InitQuery((VWLastTxPerMonthQuery)query);
		}
		#endregion

		override public void Save()
		{
			// RetryOperations doubles as a guard. While the helper runs, the flag is false, so a
			// Save reached during that time goes to base.Save; finally restores the flag even if
			// the helper throws. Setting it to false beforehand skips the helper entirely.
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
				base.Save ();
			}
		}		
			
		
		override protected string GetCollectionName()
		{
			return "VWLastTxPerMonthCollection";
		}	
		
		#region ICollectionCodeGen Members

		protected override IMetadata Meta
		{
			get
			{
				return VWLastTxPerMonthMetadata.Meta();
			}
		}

		[System.ComponentModel.Browsable(false)]
		public VWLastTxPerMonthQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new VWLastTxPerMonthQuery();
					this.InitQuery(this.query);
				}
				
				return this.query;	
			}
		}

		protected override esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new VWLastTxPerMonthQuery();
				this.InitQuery(this.query);
			}
			
			return this.query;	
		}

		public bool Load(VWLastTxPerMonthQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		#endregion
		
	}
}
