/*
 * Provides the EzagLand collection base and query base, following the same pattern as the Currency
 * pair. The collection keeps one query, either built lazily or supplied to Load, and always hooked
 * through InitQuery to the collection's load callback and connection. Save goes through
 * DalDBManager.SaveCollectionWithRetry unless RetryOperations is false. The query base exposes one
 * typed esQueryItem per EzagLand column.
 */
using System;
using System.ComponentModel;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalShared
{
	///<summary>
	/// Encapsulates the 'EzagLand' table for the main database
	///</summary>
	/// <remarks>
	/// <seealso cref="esEzagLandCollection" />
	///</remarks>
	[Serializable]
	public abstract class esEzagLandCollection : esEntityCollection<EzagLand>
	{
		private EzagLandQuery query;

		#region Protected Functions
		protected override IMetadata Meta { get { return EzagLandMetadata.Meta(); } }
		protected override string GetCollectionName()
		{
			return "EzagLandCollection";
		}
		#endregion

		[BrowsableAttribute(false)]
		public EzagLandQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new EzagLandQuery();
					InitQuery(this.query);
				}
				return this.query;
			}
		}

		public bool Load(EzagLandQuery query)
		{
			this.query = query;
			InitQuery(this.query);
			return this.Query.Load();
		}

		public bool RetryOperations = true;
		public override void Save()
		{
			// Clearing the flag first sends any nested Save call made during the retry hand-off to
			// base.Save, and the finally restores the flag even on failure.
			if (RetryOperations)
			{
				this.RetryOperations = false;
				try
				{
					DalDBManager.SaveCollectionWithRetry(this);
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

		#region Protected Functions
		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new EzagLandQuery();
				this.InitQuery(this.query);
			}
			return this.query;
		}

		/// <summary>
		/// Leaves a query's existing connection in place and fills in the collection's connection
		/// only when the query has none.
		/// </summary>
		protected void InitQuery(EzagLandQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		/// <summary>
		/// Throws InvalidCastException for a query that is not an EzagLandQuery.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			InitQuery((EzagLandQuery)query);
		}
		#endregion

		protected esEzagLandCollection()
		{
		}
	}

	///<summary>
	/// Encapsulates the 'EzagLand' table for the main database
	///</summary>
	[Serializable]
	public abstract class esEzagLandQuery : esDynamicQuery
	{
		protected override IMetadata Meta { get { return EzagLandMetadata.Meta(); } }

		#region QueryItem Members
		public esQueryItem EzagLandId
		{
			get { return new esQueryItem(this, EzagLandMetadata.ColumnNames.EzagLandId, esSystemType.Int32); }
		}

		public esQueryItem Kennzeichen
		{
			get { return new esQueryItem(this, EzagLandMetadata.ColumnNames.Kennzeichen, esSystemType.String); }
		}

		public esQueryItem LandG
		{
			get { return new esQueryItem(this, EzagLandMetadata.ColumnNames.LandG, esSystemType.String); }
		}

		public esQueryItem LandF
		{
			get { return new esQueryItem(this, EzagLandMetadata.ColumnNames.LandF, esSystemType.String); }
		}

		public esQueryItem LandI
		{
			get { return new esQueryItem(this, EzagLandMetadata.ColumnNames.LandI, esSystemType.String); }
		}

		public esQueryItem LandE
		{
			get { return new esQueryItem(this, EzagLandMetadata.ColumnNames.LandE, esSystemType.String); }
		}
		#endregion

		protected esEzagLandQuery()
		{
		}
	}
}
