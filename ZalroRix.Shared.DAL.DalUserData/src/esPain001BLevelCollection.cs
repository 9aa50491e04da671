/*
 * Abstract EntitySpaces collection base for Pain001BLevel rows. It shares the entity's metadata
 * and holds a lazily created query that carries the collection's connection. The first Save call
 * goes to DalDBManager.SaveCollectionWithRetry with RetryOperations switched off, so any Save made
 * on this collection while that flag is off runs the base save directly. The flag is restored in
 * finally even if the retry helper throws.
 */
using System;
using System.ComponentModel;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esPain001BLevelCollection : esEntityCollection<Pain001BLevel>
	{
		#region Protected

		override protected string GetCollectionName()
		{
			return "Pain001BLevelCollection";
		}
		#endregion

		#region Query Logic
		protected override IMetadata Meta
		{
			get
			{
				return Pain001BLevelMetadata.Meta();
			}
		}

		private Pain001BLevelQuery query;

		[Browsable(false)]
		public Pain001BLevelQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new Pain001BLevelQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		public bool Load(Pain001BLevelQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public bool RetryOperations = true;

		public override void Save()
		{
			if(this.RetryOperations)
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
		/// Uses the same lazy creation as Query, so the framework and callers share one query
		/// instance.
		/// </summary>
		protected override EntitySpaces.Interfaces.esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new Pain001BLevelQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
		
		protected void InitQuery(Pain001BLevelQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		/// <summary>
		/// A query handed in by the framework is cast to Pain001BLevelQuery, so any other query
		/// type throws InvalidCastException here.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((Pain001BLevelQuery)query);
		}
		#endregion

	}
}
