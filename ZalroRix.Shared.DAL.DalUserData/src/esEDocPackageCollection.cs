/*
 * Abstract collection base for EDocPackage entities. It shares the entity's metadata and keeps one
 * EDocPackageQuery that is wired to the collection's connection and load callback. Save passes the
 * work to DalShared.DalDBManager.SaveCollectionWithRetry, while a flag makes any nested Save call
 * go to the base save.
 */
using System;
using System.ComponentModel;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esEDocPackageCollection : esEntityCollection<EDocPackage>
	{	
		#region IMetadata Members

		protected override IMetadata Meta
		{
			get { return EDocPackageMetadata.Meta(); }
		}

        protected override string GetCollectionName()
        {
            return "EDocPackageCollection";
        }
		#endregion
		
		#region Query Logic
		private EDocPackageQuery query;
		
		[Browsable(false)]
		public EDocPackageQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new EDocPackageQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		public bool Load(EDocPackageQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
        /// <summary>
        /// While this is false, Save calls base.Save directly.
        /// </summary>
        public bool RetryOperations = true;

        public override void Save()
        {
            if (RetryOperations)
            {
                // Cleared before the call, so any Save on this collection during the call goes to
                // base.Save. The finally block sets it back to true even if the call throws.
                RetryOperations = false;
                try
                {
                    DalShared.DalDBManager.SaveCollectionWithRetry(this);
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

		/// <summary>
		/// Gives the framework the collection's query, creating and wiring it on first use, the
		/// same way the Query getter does.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new EDocPackageQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		}
		
		protected void InitQuery(EDocPackageQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}

		}
		
		/// <summary>
		/// Casts to EDocPackageQuery, so a query of any other type throws InvalidCastException.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((EDocPackageQuery)query);
		}
		#endregion
	}
}
