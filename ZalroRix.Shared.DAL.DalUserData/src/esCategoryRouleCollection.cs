/*
 * Holds a collection of CategoryRoule entities that loads through a CategoryRouleQuery and saves
 * through DalDBManager's retry wrapper. A query is either created lazily or supplied via Load.
 * InitQuery wires each query to the collection's load callback and to the collection's connection,
 * unless the query already has one.
 */
using System;
using System.Data.Common;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esCategoryRouleCollection : esEntityCollection<CategoryRoule>
	{
		#region Protected Properties
		
		/// <summary>
		/// Public switch for the retry path of Save; setting it to false makes Save call the base
		/// save directly.
		/// </summary>
		public bool RetryOperations = true;

		#endregion

		#region Protected Abstract Methods
		
		protected override string GetCollectionName()
		{
			return "CategoryRouleCollection";
		}
		#endregion

		#region Protected Internal Properties
		
		protected override IMetadata Meta
		{
			get
			{
				return CategoryRouleMetadata.Meta();
			}
		}
		#endregion
		
		#region Query Logic
		
		#region Query Members
		
		private CategoryRouleQuery query;
		#endregion
		
		[System.ComponentModel.Browsable(false)]
		public CategoryRouleQuery Query
		{
			get 
			{
				if(query == null)
				{
					query = new CategoryRouleQuery();
					InitQuery(query);
				}
				
				return query; 
			}
		}
		public bool Load(CategoryRouleQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return Query.Load();
		}

		#region Save

		/// <summary>
		/// Persists the entire collection to the database.
		/// <see cref="RetryOperations"/>
		/// </summary>
		public override void Save()
		{
			if(RetryOperations)
			{
				// Cleared during the wrapped save, so a Save call on this collection made from
				// inside SaveCollectionWithRetry goes to base.Save instead of entering the wrapper
				// again. The finally block restores the flag even if saving throws.
				RetryOperations = false;
				try
				{
					DalDBManager.SaveCollectionWithRetry((EntitySpaces.Core.esEntityCollectionBase)this);
				}
				finally { RetryOperations = true;}
			}
			else
				base.Save();
		}

		#endregion

		/// <summary>
		/// Same lazy creation as Query, for the base class's use.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (query == null)
			{
				query = new CategoryRouleQuery();
				InitQuery(query);
			}
			return query;
		}

		protected void InitQuery(CategoryRouleQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException if the base class passes any other query type.
			InitQuery((CategoryRouleQuery)query);
		}
		#endregion
		
	}

}
