/*
 * Defines the abstract EntitySpaces collection base for VWEsrStatement rows, which shares the
 * entity's metadata source. One query object is built lazily by Query or GetDynamicQuery, or
 * supplied to Load. InitQuery hooks it to this collection's load callback and connection, and
 * HookupQuery applies the same hook to queries passed in through the base. Save routes the
 * collection through a retry helper.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.ComponentModel;
	using System.Xml.Serialization;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;		

	[Serializable]
	abstract public class esVWEsrStatementCollection : esEntityCollection<VWEsrStatement>
	{
		#region Protected constructors		
		protected esVWEsrStatementCollection()
		{
		}
		#endregion
		
		#region Overridden Implementation
		protected override IMetadata Meta
		{
			get { return VWEsrStatementMetadata.Meta();	}
		}
	
		protected override string GetCollectionName()
		{
			return "VWEsrStatementCollection";
		}
		#endregion		
		
		#region Query Logic				
		[BrowsableAttribute(false)]
		public VWEsrStatementQuery Query
		{
			get
			{
				if (this.query == null)
				{
				this.query = new VWEsrStatementQuery();
				this.InitQuery(this.query);
				}
																				
				return this.query;
			}
		}
		
		public bool Load(VWEsrStatementQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		public bool RetryOperations = true; // default to true
		public override void Save()
		{
			// The flag is cleared before the helper is called, so any Save on this collection
			// during that call goes to base.Save instead of the helper again. The finally block
			// sets it back even when the helper throws.
			if (RetryOperations)
			{
				try
				{
					RetryOperations = false;
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					RetryOperations = true;
				}
			}
			else
				base.Save();
		}
		
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWEsrStatementQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		}
		
		protected void InitQuery(VWEsrStatementQuery query)
		{	
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}				
		}		
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWEsrStatementQuery)query);
		}

		#endregion	
		
		private VWEsrStatementQuery query;
	}
}
