/*
 * Collection base for AccountPerMandator entities. It shares the entity's lazy query wiring and
 * adds a guarded Save that hands off to DalDBManager.SaveCollectionWithRetry.
 */
using System;
using System.Data.Common;
using System.ComponentModel;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	public abstract class esAccountPerMandatorCollection : esEntityCollection<AccountPerMandator>
	{
		/// <summary>
		/// While true, Save hands off to the retry helper; Save sets it to false only for the
		/// duration of that hand-off.
		/// </summary>
		public bool RetryOperations = true;

		protected override string GetCollectionName()
		{
			return "AccountPerMandatorCollection";
		}

		protected override IMetadata Meta
		{
			get { return AccountPerMandatorMetadata.Meta(); }
		}

		[BrowsableAttribute(false)]
		public AccountPerMandatorQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new AccountPerMandatorQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}

		public bool Load(AccountPerMandatorQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// The flag is cleared before calling the helper, so any Save made during the hand-off goes
		/// straight to base.Save. The finally block restores the flag even when the helper throws.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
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
		/// Creates and wires the query on demand, exactly as the Query getter does.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new AccountPerMandatorQuery();
				this.InitQuery(query);
			}

			return this.query;
		}

		protected void InitQuery(AccountPerMandatorQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;

			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}

		protected override void HookupQuery(esDynamicQuery query)
		{
			// The cast throws InvalidCastException for any query type other than
			// AccountPerMandatorQuery.
			this.InitQuery((AccountPerMandatorQuery)query);
		}

		AccountPerMandatorQuery query;
	}
}
