/*
 * Base collection for VWContractMandator rows that owns one lazily created VWContractMandatorQuery
 * and wires that query to itself before use. Query, Load and the EntitySpaces hooks
 * GetDynamicQuery and HookupQuery all pass through InitQuery. Save goes through DalDBManager's
 * retry helper unless RetryOperations is off.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWContractMandatorCollection : esEntityCollection<ZalroRix.Shared.DAL.DalUserData.VWContractMandator>
	{	
		#region Static Quick Access Methods

		#endregion	
		
		#region Properties	
		[Browsable(false)]
		public VWContractMandatorQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWContractMandatorQuery();
					this.InitQuery(this.query);
				}
				return this.query;
			}
		}
		#endregion
		
		#region Methods
		public bool Load(VWContractMandatorQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// RetryOperations is cleared while the retry helper runs and is restored in finally, even
		/// after an exception. If the helper calls Save on this collection again, that call takes
		/// the base.Save() branch instead of recursing.
		/// </summary>
		override public void Save()
		{
			if (RetryOperations)
			{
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

		public bool RetryOperations = true;
		#endregion
				
		#region Query Logic
		protected void InitQuery(VWContractMandatorQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			// The collection's connection is copied only when the query has none, so a query that
			// was given its own connection keeps it.
			if(!query.es2.HasConnection) query.es2.Connection = ((IEntityCollection)this).Connection;
		}
		#endregion
		
		#region Serialization
				
		#endregion	

		#region IEnumerable< ZalroRix.Shared.DAL.DalUserData.VWContractMandator> Members

		#region IEnumerableVWContractMandator Members
		#endregion
	
		#region IListSource Members

		#endregion
		#endregion
		
		#region ISerializable Members

		#endregion
		
		#region Dynamic Query Override
		override protected IMetadata Meta
		{
			get
			{
				return VWContractMandatorMetadata.Meta();
			}
		}
		override protected string GetCollectionName()
		{
			return "VWContractMandatorCollection";
		}
		
		override protected esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new VWContractMandatorQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		
		override protected void HookupQuery(esDynamicQuery query)
		{
			// A query of any other type makes this cast throw InvalidCastException.
			this.InitQuery((VWContractMandatorQuery)query);
		}
		#endregion
		
		#region GetEnumerator
		#endregion
			
		private VWContractMandatorQuery query;
	}
}
