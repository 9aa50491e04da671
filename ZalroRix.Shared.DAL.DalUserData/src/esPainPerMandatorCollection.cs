/*
 * Abstract base for a collection of PainPerMandator entities. It shares the entity metadata,
 * creates and wires its query lazily, and sends Save through a retry helper. RetryOperations acts
 * as a re-entry guard: while it is false, Save goes straight to base.Save.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esPainPerMandatorCollection : esEntityCollection<PainPerMandator>
	{
        /// <summary>
        /// True means the next Save call goes through the retry helper; it is false only while that
        /// helper runs.
        /// </summary>
        public bool RetryOperations = true;

		#region Convenience Methods

		protected override IMetadata Meta
		{
			get
			{
				return PainPerMandatorMetadata.Meta();
			}
		}	

		protected override string GetCollectionName()
		{
            return "PainPerMandatorCollection";
		}
		
		[BrowsableAttribute( false )]
		public PainPerMandatorQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PainPerMandatorQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		public bool Load(PainPerMandatorQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

        public override void Save()
        {
            if (this.RetryOperations)
            {
                // Cleared before the helper runs, so any Save reached during it takes the
                // base.Save branch instead of looping.
                this.RetryOperations = false;
                try
                {
                    DalShared.DalDBManager.SaveCollectionWithRetry(this);
                }
                finally
                {
                    // Restored even if the helper throws, so later Save calls retry again.
                    this.RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }
		
		#endregion
		/// <summary>
		/// Builds the same lazily created query as the Query property, so both return one instance.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new PainPerMandatorQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}
		
		protected void InitQuery(PainPerMandatorQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// Keeps a connection already set on the query and otherwise uses the collection's
			// connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException if a query of any other type is passed in.
			this.InitQuery((PainPerMandatorQuery)query);
		}
				
		private PainPerMandatorQuery query;
	}
}
