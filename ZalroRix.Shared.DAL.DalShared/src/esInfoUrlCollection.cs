/*
 * Base collection of InfoUrl entities. It lazily owns one dynamic query bound to its load callback
 * and connection, and routes Save through DalDBManager's retry helper unless RetryOperations is
 * false.
 */
using System;
using System.Data.SqlClient;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public abstract class esInfoUrlCollection : esEntityCollection<InfoUrl>
	{
		private InfoUrlQuery query;

		/// <summary>
		/// While true, Save goes through the retry helper; Save itself clears the flag for the
		/// length of that call.
		/// </summary>
		public bool RetryOperations = true;

		protected override IMetadata Meta
		{
			get{ return InfoUrlMetadata.Meta(); }
		}
		
		protected override string GetCollectionName()
		{
			return "InfoUrlCollection";
		}
		
		#region Dynamic Query
		[System.ComponentModel.Browsable(false)]
		public InfoUrlQuery Query
		{
			get 
			{ 
				if (this.query == null)
				{
					this.query = new InfoUrlQuery();
					this.InitQuery(query);
				}
				
				return this.query; 
			}
		}
		
		public bool Load(InfoUrlQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public override void Save()
		{
		    // Clearing the flag first makes a Save call made during the helper reach base.Save
		    // instead of recursing, and finally restores it even when the save throws.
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
		/// Same lazy creation as Query, so both hand back one instance.
		/// </summary>
		protected override esDynamicQuery  GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new InfoUrlQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
				
		// Here's the event method that hooks us up to the dyanmic query
		// just before it runs
		protected void InitQuery(InfoUrlQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			    query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		/// <summary>
		/// The cast throws InvalidCastException if a query of another type is passed.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((InfoUrlQuery)query);
		}

		#endregion		
	}
}
