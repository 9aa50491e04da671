/*
 * Provides the abstract collection base for EDocDocument rows. It shares the entity's metadata and
 * wires its EDocDocumentQuery so loaded rows arrive through OnQueryLoaded. Save hands the
 * collection to DalDBManager.SaveCollectionWithRetry and uses RetryOperations to send nested saves
 * to base.Save.
 */
using System;
using System.ComponentModel;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esEDocDocumentCollection : esEntityCollection<EDocDocument>
	{
		public bool RetryOperations = true;

		private EDocDocumentQuery query;

		override protected IMetadata Meta
        {
            get
            {
                return EDocDocumentMetadata.Meta();
            }
        }
		
		protected override string GetCollectionName()
		{
			return "EDocDocumentCollection";
		}

		[BrowsableAttribute( false )]
		public EDocDocumentQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new EDocDocumentQuery();
					this.InitQuery(query);
				}

				return this.query;
			}

		}
		
		public bool Load(EDocDocumentQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		override public void Save()
		{
			// RetryOperations stays false for the whole call, so any Save that re-enters this
			// collection meanwhile goes straight to base.Save. The finally block restores the flag
			// even when saving throws.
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
		
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new EDocDocumentQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		}

		protected void InitQuery(EDocDocumentQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			// A query of any other type throws InvalidCastException.
			this.InitQuery((EDocDocumentQuery)query);
		}

	}
}
