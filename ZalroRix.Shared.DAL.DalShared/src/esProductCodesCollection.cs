/*
 * Abstract base of the ProductCodes collection. It supplies metadata, the collection name and a
 * lazily built ProductCodesQuery wired to this collection, and it routes Save through
 * DalDBManager's retry logic. Save clears RetryOperations while SaveCollectionWithRetry runs, so
 * any Save call on this collection during that time takes the base.Save branch. The flag is
 * restored in a finally block.
 */
using System;
using System.Data.SqlTypes;
using System.ComponentModel;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
[Serializable]
abstract public class esProductCodesCollection : esEntityCollection<ProductCodes>
{
	private ProductCodesQuery query;

	#region Convenience Methods
		
	/// <summary>
	/// Setting this to false makes Save call base.Save directly and skip the retry logic.
	/// </summary>
	public bool RetryOperations = true;
	/// <summary>
	/// Saves the collection. If RetryOperations is true the save is handed to DalDBManager's retry logic.
	/// </summary>
	public override void Save()
	{
		if (RetryOperations)
        {
            this.RetryOperations = false;
			
			try
			{
				DalDBManager.SaveCollectionWithRetry(this);
			}			
			finally
            {
                // The flag is restored even when SaveCollectionWithRetry throws, so the next Save
                // uses the retry logic again.
                this.RetryOperations = true;
            }
		}
		else
		{
			base.Save();
		}
	}

	#endregion

	protected override IMetadata Meta
	{
		get
		{
			return ProductCodesMetadata.Meta();
		}
	}

	// override if you want to make your concrete
	// collection's type name something other than
	// the base entity's name.
	protected override string GetCollectionName() 
	{
		return "ProductCodesCollection";
	}

	#region Query Logic
	[Browsable(false)]
	public ProductCodesQuery Query
	{
		get
		{
			if (this.query == null)
			{
				this.query = new ProductCodesQuery();
				this.InitQuery(query);
			}
			
			return this.query;
		}
	}	
	
	public bool Load(ProductCodesQuery query)
	{
		this.query = query;
		this.InitQuery(this.query);
		
		return this.Query.Load();
	}	
	
	/// <summary>
	/// Shares the same lazily created query as the Query property, so both return one object until
	/// Load replaces it.
	/// </summary>
	protected override esDynamicQuery GetDynamicQuery()
	{
		if (this.query == null)
		{
			this.query = new ProductCodesQuery();
			this.InitQuery(query);
		}
		
		return this.query;
	}	
		
	protected void InitQuery(ProductCodesQuery query)
	{
		query.OnLoadDelegate = this.OnQueryLoaded;
		
		if (!query.es2.HasConnection)
		{
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
	}
	
	/// <summary>
	/// The cast throws InvalidCastException if the query passed in is not a ProductCodesQuery.
	/// </summary>
	protected override void HookupQuery(esDynamicQuery query)
	{
		this.InitQuery((ProductCodesQuery)query);
	}
	#endregion
}

}
