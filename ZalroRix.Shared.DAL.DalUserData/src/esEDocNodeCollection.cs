/*
 * Provides the base collection for EDocNode entities: queries are built lazily and bound to the
 * collection's load callback and connection. Save goes through DalDBManager's retry helper unless
 * retrying is switched off.
 */
using System;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;



using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	[Serializable]
	public abstract class esEDocNodeCollection : esEntityCollection<EDocNode>
	{

        #region Private Methods
        protected override string GetCollectionName()
        {
            return "EDocNodeCollection";
        }
        #endregion

		#region esDynamicQuery

		private EDocNodeQuery query;
		
		protected override EntitySpaces.Interfaces.IMetadata Meta
		{
			get { return EDocNodeMetadata.Meta(); }
		}

		/// <summary>
		/// Acts as both switch and guard for Save: while a retrying save runs it is false, so any
		/// nested Save call goes straight to base.Save.
		/// </summary>
		public bool RetryOperations = true;

		[System.ComponentModel.Browsable(false)]
		public EDocNodeQuery Query
		{
			get
			{			
				if(this.query == null)
				{
					this.query = new EDocNodeQuery();
					this.InitQuery(query);
				} 
				
				return this.query;
			}
		}
		
		public bool Load(EDocNodeQuery query)
		{		
			this.query = query;
			
			this.InitQuery(this.query);

			return this.Query.Load();
		}
		
		public override void Save()
		{
		    if (this.RetryOperations)
		    {
		        this.RetryOperations = false;
		        try
		        {
                    // The finally block restores the flag even when the retry helper throws.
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
		/// Uses the same lazy setup as Query, for when the base class asks for a query.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new EDocNodeQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}

		protected void InitQuery(EDocNodeQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException for a query that is not an EDocNodeQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((EDocNodeQuery)query);
		}
		#endregion
		
	}
}
