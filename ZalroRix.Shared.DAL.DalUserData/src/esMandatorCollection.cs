/*
 * Holds a list of Mandator entities loaded through one cached MandatorQuery. InitQuery wires that
 * query to deliver results into this collection and to use the collection's connection unless the
 * query already has one. Save can route through DalDBManager's retry helper, depending on the
 * public RetryOperations flag.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data.SqlClient;
	using System.ComponentModel;
	using ZalroRix.Shared.DAL.DalShared;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;

	[Serializable]
	public abstract class esMandatorCollection : esEntityCollection<Mandator>
	{
		#region Protected Abstract Properties
		
		protected override IMetadata Meta
		{
			get
			{
				return MandatorMetadata.Meta();
			}
		}
		
		#endregion

		#region Protected Internal String Properties

		protected override string GetCollectionName()
		{
			return "MandatorCollection";
		}

		#endregion

		#region Query Logic
		[System.ComponentModel.Browsable(false)]
		public MandatorQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new MandatorQuery();
					this.InitQuery(query);
				}

				return this.query;
			}
		}
		
		public bool Load(MandatorQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		/// <summary>
		/// The cast throws InvalidCastException for any query that is not a MandatorQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((MandatorQuery)query);
		}
		
		protected void InitQuery(MandatorQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;
			
			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new MandatorQuery();
				this.InitQuery(query);
			}

			return this.query;
		}
		
		/// <summary>
		/// The flag is cleared while the retry helper runs, so any Save call that reaches this
		/// collection meanwhile goes to base.Save instead of re-entering the helper. The finally
		/// block restores the flag even when the helper throws.
		/// </summary>
		public override void Save()
		{
			if (this.RetryOperations)
			{
				this.RetryOperations = false;
				try { DalDBManager.SaveCollectionWithRetry(this); }
				finally { this.RetryOperations = true; }
			}
			else
			{
				base.Save();
			}
		}
		
		public bool RetryOperations = true;		
		#endregion

		private MandatorQuery query;
	}
}
