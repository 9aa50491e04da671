/*
 * Abstract collection base for GlobalSettings entities. It keeps one lazily created query, wired
 * to the collection's connection and load callback, and routes Save through a retrying helper.
 */
using System;
using System.ComponentModel;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esGlobalSettingsCollection : esEntityCollection<GlobalSettings>
    {
        /// <summary>
        /// Public and true by default; while it is false, Save goes straight to the base save.
        /// </summary>
        public bool RetryOperations = true;

        protected override IMetadata Meta
        {
            get { return GlobalSettingsMetadata.Meta(); }
        }
		
        protected override string GetCollectionName()
        {
            return "GlobalSettingsCollection";
        }

        [BrowsableAttribute(false)]
        public GlobalSettingsQuery Query
        {
            get
            {
                if (null == query)
                {
                    query = new GlobalSettingsQuery();
                    this.InitQuery(query);
                }
                return query;
            }
        }

        public bool Load(GlobalSettingsQuery query)
        {
            this.query = query;
            this.InitQuery(this.query);
            return this.Query.Load();
        }

        public override void Save()
        {
            // The flag is cleared while the helper runs, so any Save() call on this collection
            // during that time goes to base.Save() instead of re-entering the helper. The finally
            // block restores the flag even when the helper throws.
            if (this.RetryOperations)
            {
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

        /// <summary>
        /// Uses the same lazy creation as the Query getter, so both share one query instance.
        /// </summary>
        protected override esDynamicQuery GetDynamicQuery()
        {
            if (null == this.query)
            {
                this.query = new GlobalSettingsQuery();
                this.InitQuery(query);
            }
            return (GlobalSettingsQuery)query;
        }

        protected void InitQuery(GlobalSettingsQuery query)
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
        /// The cast throws InvalidCastException for any query that is not a GlobalSettingsQuery.
        /// </summary>
        protected override void HookupQuery(esDynamicQuery query)
        {
            this.InitQuery((GlobalSettingsQuery)query);
        }

        private GlobalSettingsQuery query;
	}
}
