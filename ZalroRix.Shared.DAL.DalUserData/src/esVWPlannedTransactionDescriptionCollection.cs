/*
 * Base collection for VWPlannedTransactionDescription rows on EntitySpaces. Every query that the
 * collection creates or receives goes through InitQuery, which binds its load callback and a
 * connection. Save goes to the shared retry helper unless RetryOperations is false.
 */
#region Using directives

using System;
using System.Data.Common;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esVWPlannedTransactionDescriptionCollection : esEntityCollection<VWPlannedTransactionDescription>
	{
		VWPlannedTransactionDescriptionQuery query;
		protected override IMetadata Meta { get { return VWPlannedTransactionDescriptionMetadata.Meta(); } }
		protected override string GetCollectionName() { return "VWPlannedTransactionDescriptionCollection" ; }

		[System.ComponentModel.Browsable(false)] 
		public VWPlannedTransactionDescriptionQuery Query 
		{
			get 
			{ 
				if(this.query == null) 
				{ 
					this.query = new VWPlannedTransactionDescriptionQuery(); 
					this.InitQuery(this.query);
				}
				return this.query; 
			}
		}
		/// <summary>
		/// Replaces any earlier query with the given one and binds it, then loads through Query,
		/// which now returns that same instance.
		/// </summary>
		public bool Load(VWPlannedTransactionDescriptionQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// RetryOperations is false while the helper runs and is restored in finally, so a nested
		/// Save on this collection calls base.Save directly. Setting the flag false outright makes
		/// every Save skip the helper.
		/// </summary>
		public override void Save()
		{
			if (this.RetryOperations)
			{
				this.RetryOperations = false;
				try
				{ 
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this); 
				}
				finally { this.RetryOperations = true; }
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
				this.query = new VWPlannedTransactionDescriptionQuery(); 
				this.InitQuery(this.query);
			}
			return this.query; 
		}
		protected void InitQuery(VWPlannedTransactionDescriptionQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		/// <summary>
		/// A query of any other type makes the cast throw InvalidCastException.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((VWPlannedTransactionDescriptionQuery)query);
		}

		public bool RetryOperations = true;
		
	}
}
