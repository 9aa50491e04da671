/*
 * Base collection of MandatorUser rows. It uses the shared metadata, creates and initializes its
 * MandatorUserQuery lazily in the same way as the entity, and sends saves through a retry helper.
 * Save clears RetryOperations and hands the collection to DalDBManager.SaveCollectionWithRetry.
 * Any further Save call on this collection while the flag is false goes straight to base.Save, and
 * the finally block turns the flag back on even when the helper throws.
 */
using System;  
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.SqlTypes;
using System.ComponentModel;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;



namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esMandatorUserCollection : esEntityCollection<MandatorUser>
	{
		protected override IMetadata Meta
		{
			get
			{
				return MandatorUserMetadata.Meta();
			}
		}

		/// <summary>
		/// The name EntitySpaces uses for this collection.
		/// </summary>
		protected override string GetCollectionName()
		{
			return "MandatorUserCollection";
		} 

		#region Query Logic
		/// <summary>
		/// Sets the query's load callback to this collection and gives it the collection's
		/// connection, unless the query already has one.
		/// </summary>
		protected void InitQuery(MandatorUserQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		#region Properties / Methods
		private MandatorUserQuery query;

		[System.ComponentModel.Browsable(false)]
		public MandatorUserQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new MandatorUserQuery();
					this.InitQuery(this.query);
				}

				return this.query;
			}
		}

		/// <summary>
		/// Replaces the stored query with the caller's query, initializes it, then loads it.
		/// </summary>
		public bool Load(MandatorUserQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		#endregion
		
		/// <summary>
		/// True outside a save; false while the retry helper is running, so a nested Save does not
		/// start another retry loop.
		/// </summary>
		public bool RetryOperations = true;
		public override void Save() 
		{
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
				return;
			}
			
			// Reached only when RetryOperations is false.
			base.Save();
		}
		
		/// <summary>
		/// Called by the base class; returns the same lazily created query as Query.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null) 
			{
				this.query = new MandatorUserQuery();
				this.InitQuery(this.query);
			}
		
			return this.query;
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			// A query that is not a MandatorUserQuery becomes null here, and InitQuery then throws
			// a NullReferenceException.
			this.InitQuery(query as MandatorUserQuery);
		}
		#endregion
	}
}
