/*
 * Defines the abstract base for a collection of VWMandator entities. Query, Load and
 * GetDynamicQuery share one lazily built query, and saves are routed through a retry helper.
 */
using System; 
using System.Data.Common; 
using System.Data.SqlTypes; 
using EntitySpaces.Core; 
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery; 
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWMandatorCollection : esEntityCollection<VWMandator>
	{
        public bool RetryOperations = true;

		private VWMandatorQuery query;
        
		protected override IMetadata Meta
		{
			get
			{
				return VWMandatorMetadata.Meta();
			}
		}
	
		protected override string GetCollectionName()
		{
			return "VWMandatorCollection";
		} 
    
       
		#region Query Logic
        
        [System.ComponentModel.Browsable(false)] 
		public VWMandatorQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new VWMandatorQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}	
		
		/// <summary>
		/// Loads an <see cref="VWMandatorCollection"/>.
		/// </summary>
		/// <returns>Returns true upon success, false upon failure or if the collection is empty.</returns>
		public bool Load(VWMandatorQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();

		}

		/// <summary>
		/// The flag is cleared while the retry helper runs, so any Save call made on this
		/// collection during that time goes straight to base.Save instead of recursing. The finally
		/// block restores the flag even when the helper throws.
		/// </summary>
		public override void Save()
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
				base.Save();
		}
		        
        protected override esDynamicQuery GetDynamicQuery()
        {
			if (this.query == null)
			{
				this.query = new VWMandatorQuery();
				this.InitQuery(query);
			}
            return this.query;
        }
        
        protected void InitQuery(VWMandatorQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already set on the query is kept; only a query without one gets the
			// collection's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

        /// <summary>
        /// Casts to VWMandatorQuery, so a query of any other type throws InvalidCastException.
        /// </summary>
        protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWMandatorQuery)query);
		}
		
		#endregion

	}
}
