/*
 * Base for the AccountParameter collection. It supplies the metadata and collection name, a lazily
 * created AccountParameterQuery wired to the collection's connection and load callback, and a Save
 * that goes through the retry helper. Query and GetDynamicQuery return the same cached query, and
 * HookupQuery wires any query handed back in.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.ComponentModel;
	using System.Data.SqlClient;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	using ZalroRix.Shared.DAL.DalShared;



	[Serializable]
	public abstract class esAccountParameterCollection : esEntityCollection<AccountParameter>
	{
		/// <summary>
		/// True between calls; Save clears it while the retry helper runs so nested Save calls on
		/// this collection go straight to base.Save, and restores it in finally.
		/// </summary>
		public bool RetryOperations = true;

		protected esAccountParameterCollection()
		{
		}

		protected override IMetadata Meta
		{
			get { return AccountParameterMetadata.Meta(); }
		}

		protected override string GetCollectionName()
		{
			return "AccountParameterCollection";
		}

		#region Query Logic
		protected void InitQuery(AccountParameterQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}
	    #endregion
		
    	private AccountParameterQuery query;		

		/// <summary>
		/// Used internally for retrieving AccountParameterQuery objects.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public AccountParameterQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new AccountParameterQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}

		/// <summary>
		/// This method is obsolete, use the Query.Load();
		/// </summary>
		public bool Load(AccountParameterQuery query)
		{
			this.query = query;			
			this.InitQuery(this.query);
			return this.Query.Load();
		}		
		

		#region Save
		
		public override void Save()
		{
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



		#endregion

		#region ISerializable Members
		
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new AccountParameterQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		#endregion

		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException if the query is not an AccountParameterQuery.
			this.InitQuery((AccountParameterQuery)query);
		}
		

	}
}
