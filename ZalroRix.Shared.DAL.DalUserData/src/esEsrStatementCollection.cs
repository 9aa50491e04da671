/*
 * Holds a loadable set of EsrStatement entities. Query, Load and GetDynamicQuery share one lazily
 * created query, which InitQuery wires to this collection's load callback and connection. Save
 * hands the collection to DalDBManager's retry helper, using RetryOperations to decide when to
 * call the base implementation instead.
 */
using System;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[System.Serializable]
	abstract public class esEsrStatementCollection : esEntityCollection<EsrStatement>
	{
		private EsrStatementQuery query;

		protected esEsrStatementCollection()
		{
		}
		
		/// <summary>
		/// Public switch: while it is false, Save skips the retry helper and calls base.Save
		/// directly.
		/// </summary>
		public bool RetryOperations = true;
		
		#region Query Logic
		
		[System.ComponentModel.Browsable(false)]
		public EsrStatementQuery Query
		{
			get
			{
				if(this.query == null) 
				{
					this.query = new EsrStatementQuery();
					InitQuery(this.query);
				}
						
				return this.query;
			}
		}	

		public bool Load(EsrStatementQuery query)
		{
			this.query = query;
			InitQuery(this.query);

			return this.Query.Load();
		}
		#endregion
		
		#region SqlClauses
		public override void Save()
		{
			if (RetryOperations)
			{
				// Cleared before the helper runs, so any Save reached during it goes straight to
				// base.Save instead of back into the helper. The finally block restores it even
				// when the helper throws.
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
		
		
		protected override  esDynamicQuery  GetDynamicQuery()
		{
			if(this.query == null) 
			{
				this.query = new EsrStatementQuery();
				InitQuery(this.query);
			}
			
			return this.query;
		}		

		protected void InitQuery(EsrStatementQuery query)
		{
			query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(this.OnQueryLoaded);

			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException for a query of any other type.
			InitQuery((EsrStatementQuery)query);
		}

		#endregion		
		

		override protected string GetCollectionName()
		{
			return "EsrStatementCollection";
		}
		
		protected override IMetadata Meta
		{	
			get
			{
				return EsrStatementMetadata.Meta();
			}
		}	
	}
}
