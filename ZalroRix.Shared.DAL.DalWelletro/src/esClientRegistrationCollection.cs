/*
 * Base for the ClientRegistration collection. It ties the collection to the shared metadata,
 * creates and wires its query on demand, and routes Save through a retrying save helper.
 */
using System;
using System.ComponentModel;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalWelletro;

namespace ZalroRix.Shared.DAL.DalWelletro
{
	[Serializable]
	abstract public class esClientRegistrationCollection : esEntityCollection<ZalroRix.Shared.DAL.DalWelletro.ClientRegistration>
	{
		protected override string GetCollectionName()
		{
			return "ClientRegistrationCollection";
		} 

		#region Private Members
		private ZalroRix.Shared.DAL.DalWelletro.ClientRegistrationQuery query;  
		#endregion

		protected override IMetadata Meta
		{
			get
			{
				return ClientRegistrationMetadata.Meta();
			}
		}	

		/// <summary>
		/// The query is created on first use and wired to this collection by InitQuery;
		/// GetDynamicQuery does the same for the same field.
		/// </summary>
		[BrowsableAttribute( false )]
		public ClientRegistrationQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new ClientRegistrationQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		
		/// <summary>
		/// Replaces any existing query with the one passed in, wires it to this collection, and
		/// loads through it.
		/// </summary>
		public bool Load(ClientRegistrationQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return (this.Query.Load());
		}          
		

		/// <summary>
		///	Saves the collection to the database and performs cascading inserts/updates. If there are deleted
		/// rows these are deleted and performs cascading deletes.
		/// </summary>
		public
		 override void Save()
		{
            // RetryOperations is turned off while the helper runs, so a Save call that reaches
            // this collection during that time goes to base.Save instead of starting another
            // retry. The finally block turns it back on even when the helper throws.
            if(this.RetryOperations)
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

		public bool RetryOperations = true;
				
		/// <summary>
		///  Intenral Use: GetDynamicQuery 
		/// </summary>
		/// <returns>ClientRegistrationQuery</returns>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new ClientRegistrationQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}

		/// <summary>
		///  Intenral Use: Hookup for Query.OnLoadDelegate
		/// </summary> 
		/// <param name="query"></param>
        override protected void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((ClientRegistrationQuery)query);
		}
		
		
		/// <summary>
		/// InitQuery 
		/// </summary> 
		/// <param name="query"></param>
		protected void InitQuery(ClientRegistrationQuery query)
		{
			((ClientRegistrationQuery)query).OnLoadDelegate = this.OnQueryLoaded;
			
			// The load callback points at this collection's OnQueryLoaded. The collection's
			// connection is given only when the query has none, so a query that arrives with its
			// own connection keeps it.
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
	}
}
