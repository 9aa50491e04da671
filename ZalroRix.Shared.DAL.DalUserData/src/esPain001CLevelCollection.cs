/*
 * Abstract base for a set of Pain001CLevel rows, using the entity's metadata singleton and one
 * lazily created query that Query, Load and GetDynamicQuery share. InitQuery points each query's
 * load delegate at this collection and gives the query the collection's connection when it has
 * none.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esPain001CLevelCollection : esEntityCollection<Pain001CLevel>
	{
		private Pain001CLevelQuery query;

		protected override IMetadata Meta
		{
			get
			{
				return Pain001CLevelMetadata.Meta();
			}
		}
		
		protected override string GetCollectionName()
		{
			return "Pain001CLevelCollection";
		}

		#region Query Logic
		
		[System.ComponentModel.Browsable(false)]
		public Pain001CLevelQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new Pain001CLevelQuery();
						this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		public bool Load(Pain001CLevelQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}

		public bool RetryOperations = true;
			
			
			
		/// <summary>
		/// RetryOperations guards re-entry: it is false while SaveCollectionWithRetry runs, so any
		/// Save reached during that call goes straight to base.Save. The finally block restores
		/// true even when the call throws.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				RetryOperations = false;
			
				try
				{
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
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
				this.query = new Pain001CLevelQuery();
				this.InitQuery(query);
			}
			return this.query; 
		}
		
		protected void InitQuery(Pain001CLevelQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
 
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast means a query of any other type throws InvalidCastException.
			this.InitQuery((Pain001CLevelQuery)query);
		}		
		#endregion

	}
}
