/*
 * Base collection for Pain002File rows, holding a lazily created query that is wired to the
 * collection's load callback and connection. Save goes through the DalDBManager retry helper
 * unless retries are turned off, in which case it calls the base save.
 */
using System;
using System.ComponentModel;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// Encapsulates the 'Pain002File' table
/// </summary>

[Serializable]
public abstract class esPain002FileCollection : esEntityCollection<Pain002File>
{
	/// <summary>
	/// While this is true, Save hands off to SaveCollectionWithRetry; set it to false to save
	/// directly through the base class.
	/// </summary>
	public bool RetryOperations = true;
	
	protected override IMetadata Meta
	{
		get { return Pain002FileMetadata.Meta(); }
	}

	protected override string GetCollectionName()
	{
		 return "Pain002FileCollection";
	}
	
	[Browsable(false)]
	public Pain002FileQuery Query
	{
		get
		{
			if (this.query == null)
			{
				this.query = new Pain002FileQuery();
				this.InitQuery(query);
			}
			return query;
		}
	}
	
	public bool Load(Pain002FileQuery query)
	{
		this.query = query;
		this.InitQuery(this.query);
		return this.Query.Load();
	}
	
	override public void Save()
	{
		if (RetryOperations)
		{
			// Cleared for the duration of the retried save, so a Save call that reenters this
			// collection goes straight to base.Save; the finally block restores it even when the
			// save throws.
			RetryOperations = false;

			try
			{
				DalDBManager.SaveCollectionWithRetry(this);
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



	private Pain002FileQuery query;

	protected override esDynamicQuery GetDynamicQuery()
	{
		if (this.query == null)
		{
			this.query = new Pain002FileQuery();
			this.InitQuery(query);
		}
		
		return this.query;
	}
	
	protected void InitQuery(Pain002FileQuery query)
	{
		query.OnLoadDelegate = this.OnQueryLoaded;
		if (!query.es2.HasConnection)
		{
			query.es2.Connection = ((IEntityCollection)this).Connection;
		}
	}

	/// <summary>
	/// Casts the given query; any type other than Pain002FileQuery throws InvalidCastException.
	/// </summary>
	protected override void HookupQuery(esDynamicQuery query)
	{
		this.InitQuery((Pain002FileQuery)query);
	}
}
}
