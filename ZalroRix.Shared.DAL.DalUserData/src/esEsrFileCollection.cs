/*
 * Base collection for EsrFile rows. It shares one lazily built EsrFileQuery for loading and routes
 * Save through a retry helper. The RetryOperations flag both switches retries on and stops a
 * nested Save from entering the helper again.
 */
using System;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

using ZalroRix.Shared.DAL.DalShared;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esEsrFileCollection : esEntityCollection<EsrFile>
	{
		private EsrFileQuery query;

		public bool RetryOperations = true;

		protected esEsrFileCollection()
		{
		}

		override protected IMetadata Meta
		{
			get { return EsrFileMetadata.Meta(); }
		}

		protected override string GetCollectionName()
		{
			return "EsrFileCollection";
		}

		[Browsable(false)]
		public EsrFileQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new EsrFileQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		public bool Load(EsrFileQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		public override void Save()
		{
			// The flag is cleared while the retry helper runs, so a Save it calls back on this
			// collection reaches base.Save instead of re-entering the helper. The finally block
			// restores the flag even when saving throws.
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
		/// Uses the same lazy creation as Query, for base-class code that asks for the query.
		/// </summary>
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new EsrFileQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}

		protected void InitQuery(EsrFileQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException when the query is not an EsrFileQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((EsrFileQuery)query);
		}
	}
}
