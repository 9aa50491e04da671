/*
 * Base collection of VWUserMandator entities that shares the entity's metadata and query wiring: a
 * lazily created VWUserMandatorQuery receives this collection's load callback and connection. Save
 * goes through DalDBManager.SaveCollectionWithRetry while RetryOperations is true, and otherwise
 * straight to the EntitySpaces base save.
 */
using System;
using System.Data.Common;
using System.ComponentModel;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[ Serializable ]
	public abstract class esVWUserMandatorCollection : esEntityCollection<VWUserMandator>
	{
		private VWUserMandatorQuery query;

		protected esVWUserMandatorCollection()
		{
		}

	    #region Query Logic
		protected override IMetadata Meta
		{
			get { return VWUserMandatorMetadata.Meta(); }
		}
	
		protected override string GetCollectionName()
		{
			return "VWUserMandatorCollection";
		}

		[Browsable(false)]
		public VWUserMandatorQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWUserMandatorQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}		
		
		public bool Load(VWUserMandatorQuery query)
		{
		    this.query = query;
			this.InitQuery(this.query);
		    return this.Query.Load();
		}

	    /// <summary>
	    /// RetryOperations is false during the retry call, so any Save on this collection made
	    /// inside that call takes the base.Save path; the finally block sets it back to true even
	    /// when saving throws.
	    /// </summary>
	    public override void Save()
	    {
	        if (RetryOperations)
	        {
	            RetryOperations = false;
	            try
	            {
                    DalDBManager.SaveCollectionWithRetry(this); // Retry saving if different connections 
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
				this.query = new VWUserMandatorQuery();
				this.InitQuery(query);
			}

			return this.query;
		}

		protected void InitQuery(VWUserMandatorQuery query)
		{
	        query.OnLoadDelegate = this.OnQueryLoaded;
	
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		/// <summary>
		/// The cast throws InvalidCastException for any query that is not a VWUserMandatorQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
	        this.InitQuery((VWUserMandatorQuery)query);
		}		
		#endregion
		
	    /// <summary>
	    /// Public and true by default; setting it to false makes Save skip the retry helper.
	    /// </summary>
	    public bool RetryOperations = true;
	}
}
