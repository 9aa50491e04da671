/*
 * Base class for the collection of UserContract entities, tied to UserContractMetadata. It holds
 * one UserContractQuery, created on first use or supplied to Load, and wired to the collection's
 * load callback and connection. Save goes through a retrying helper unless RetryOperations is off.
 */
using System;
using System.Data.Common;
using System.ComponentModel;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esUserContractCollection : esEntityCollection<UserContract>
	{
		private UserContractQuery query;

		protected override IMetadata Meta { get { return UserContractMetadata.Meta(); } }
		protected override String GetCollectionName()
		{
			return "UserContractCollection";
		}

		#region Dynamic Query Related

		[Browsable(false)]
		public UserContractQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new UserContractQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

        /// <summary>
        /// Loads this collection with the contents of the specified query. 
        /// Takes into account the ConnectionInfo property
        /// </summary>
        /// <param name="query"></param>
        /// <returns></returns>
		public bool Load(UserContractQuery query)
		{
			// The given query replaces any stored one, so later Query and GetDynamicQuery calls
			// return it.
			this.query = query;
 
			this.InitQuery(this.query);
 

			return this.Query.Load();
		}
 

		/// <summary>
		/// Writes this collection back to the database
		/// </summary>
		public override void Save() 
		{
			// Clearing the flag for the helper's run sends any Save made on this collection
			// meanwhile to base.Save; the finally block sets it back even if the helper throws.
			if(this.RetryOperations)
			{
				this.RetryOperations = false;

				try
				{
					DalShared.DalDBManager.SaveCollectionWithRetry(this);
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
			
		protected override esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new UserContractQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		}

		protected void InitQuery(UserContractQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			// Only a query with no connection of its own gets the collection's connection.
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((UserContractQuery)query);
		}

        #endregion

		/// <summary>
		/// Set to false to skip the retrying helper and save directly through base.Save.
		/// </summary>
		public bool RetryOperations = true;
	}
}
