/*
 * Base class for the collection of User entities. It ties the collection to UserMetadata, keeps
 * one lazily created UserQuery wired to the collection's load callback and connection, and routes
 * Save through a retrying helper.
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
	abstract public class esUserCollection : esEntityCollection<User>
	{
		private UserQuery query;

		protected override IMetadata Meta { get { return UserMetadata.Meta(); } }
		protected override String GetCollectionName()
		{
			return "UserCollection";
		}

		#region Dynamic Query Related

		[Browsable(false)]
		public UserQuery Query
		{
			get
			{
				// Created on first use and wired by InitQuery, so Query and GetDynamicQuery share
				// the same instance.
				if (this.query == null)
				{
					this.query = new UserQuery();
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
		public bool Load(UserQuery query)
		{
			this.query = query;
 
			this.InitQuery(this.query);
 

			return this.Query.Load();
		}
 

		/// <summary>
		/// Writes this collection back to the database
		/// </summary>
		public override void Save() 
		{
			// The flag is false while the helper runs, so any Save on this collection during that
			// time goes straight to base.Save instead of back into the helper. The finally block
			// restores it even when the helper throws.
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
				this.query = new UserQuery();
				this.InitQuery(this.query);
			}

			return this.query;
		}

		protected void InitQuery(UserQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			// A connection already set on the query is kept; only a query without one takes the
			// collection's connection.
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		/// <summary>
		/// The cast throws InvalidCastException for a query that is not a UserQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((UserQuery)query);
		}

        #endregion

		public bool RetryOperations = true;
	}
}
