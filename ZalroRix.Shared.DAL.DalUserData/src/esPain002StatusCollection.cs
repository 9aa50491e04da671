/*
 * Base collection of Pain002Status entities that ties one lazily created Pain002StatusQuery to
 * itself and sends saves through a retry helper.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esPain002StatusCollection : esEntityCollection<Pain002Status>
	{
		protected override string GetCollectionName()
		{
			return "Pain002StatusCollection";
		}
	
		#region Query Logic
		/// <summary>
		/// The query reports loaded rows back to this collection and borrows the collection's
		/// connection only when it has none of its own.
		/// </summary>
		protected void InitQuery(Pain002StatusQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		#endregion
		
		[BrowsableAttribute(false)]
		public Pain002StatusQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new Pain002StatusQuery();
					InitQuery(this.query);
				}
			
				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces any earlier query, so Query and GetDynamicQuery return this one from then on.
		/// </summary>
		public bool Load(Pain002StatusQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public override void Save()
		{
			// The flag stays false while the helper runs, so any Save on this collection during
			// that time goes straight to base.Save. The finally block restores it even when the
			// helper throws.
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
				base.Save();
			}
		}
		
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new Pain002StatusQuery();
				this.InitQuery(this.query);
			}
			
			return this.query;
		}
		
		override protected void HookupQuery(esDynamicQuery query)
		{
			// A query of any other type makes this cast throw InvalidCastException.
			this.InitQuery((Pain002StatusQuery)query);
		}
		
		public bool RetryOperations = true;

		private Pain002StatusQuery query;

		protected override IMetadata Meta
		{
			get { return Pain002StatusMetadata.Meta(); }
		}
	}
}
