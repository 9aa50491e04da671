/*
 * Provides the abstract base for a Theme collection and the abstract query type that describes
 * each Theme column for building queries. The collection keeps one ThemeQuery, created lazily or
 * supplied through Load. InitQuery binds that query's load callback to the collection and gives it
 * the collection's connection when it has none. Save sends the collection through
 * DalDBManager.SaveCollectionWithRetry, with a flag that keeps a nested Save call from re-entering
 * the retry path.
 */
using System;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{

	/// <summary>
	/// Encapsulates the 'Theme' collection
	/// </summary>

	[Serializable]
	abstract public class esThemeCollection : esEntityCollection<Theme>
	{
		/// <summary>
		/// Column and table metadata for both the collection and the query come from
		/// ThemeMetadata.Meta.
		/// </summary>
		protected override IMetadata Meta
		{
			get { return ThemeMetadata.Meta(); }
		}

		protected override string GetCollectionName()
		{
			return "ThemeCollection";
		}

		#region Object Querying - Dynamic

		/// <summary>
		/// This cached query is shared by Query, Load and GetDynamicQuery, so a query created by
		/// one of them is reused by the others.
		/// </summary>
		private ThemeQuery query;

		[System.ComponentModel.Browsable(false)]
		public ThemeQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new ThemeQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}

		/// <summary>
		/// Replaces the cached query with the caller's, wires its callback and connection, and
		/// returns the result of loading it.
		/// </summary>
		public bool Load(ThemeQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// Public and mutable; setting it to false before Save skips the retry helper and calls
		/// base.Save directly.
		/// </summary>
		public bool RetryOperations = true;

		/// <summary>
		/// The flag is cleared before the helper runs, so a Save call made back into this
		/// collection during the helper goes straight to base.Save. The finally block restores the
		/// flag even when the helper throws.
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
				base.Save();
		}

		protected override esDynamicQuery GetDynamicQuery()
		{
			if (this.query == null)
			{
				this.query = new ThemeQuery();
				InitQuery(this.query);
			}

			return this.query;
		}

		/// <summary>
		/// The connection is copied only when the query has none, so a connection already set by
		/// the caller is kept.
		/// </summary>
		protected void InitQuery(ThemeQuery query)
		{
			query.OnLoadDelegate = OnQueryLoaded;

			if (!query.es2.HasConnection)
				query.es2.Connection = ((IEntityCollection)this).Connection;
		}

		/// <summary>
		/// Casts to ThemeQuery, so passing any other esDynamicQuery throws InvalidCastException.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((ThemeQuery)query);
		}
		#endregion

	}



	/// <summary>
	/// Encapsulates the 'Theme' table
	/// </summary>

	[Serializable]
	abstract public class esThemeQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get { return ThemeMetadata.Meta(); }
		}

		/// <summary>
		/// Each access builds a new esQueryItem bound to this query, carrying the column name and
		/// its type for use in the query's clauses.
		/// </summary>
		public esQueryItem ThemeId => new esQueryItem(this, "ThemeId", esSystemType.Int32);

		public esQueryItem Protected => new esQueryItem(this, "Protected", esSystemType.Boolean);

		public esQueryItem DefaultTheme => new esQueryItem(this, "DefaultTheme", esSystemType.Boolean);

		public esQueryItem Name => new esQueryItem(this, "Name", esSystemType.String);

		public esQueryItem ButtonHeight => new esQueryItem(this, "ButtonHeight", esSystemType.Int32);

		public esQueryItem OverflowPanelHeight => new esQueryItem(this, "OverflowPanelHeight", esSystemType.Int32);

		public esQueryItem DialogBackground => new esQueryItem(this, "DialogBackground", esSystemType.Int32);

		public esQueryItem PanelColor => new esQueryItem(this, "PanelColor", esSystemType.Int32);

		public esQueryItem BorderColor => new esQueryItem(this, "BorderColor", esSystemType.Int32);

		public esQueryItem ButtonDialogBack => new esQueryItem(this, "ButtonDialogBack", esSystemType.Int32);

		public esQueryItem ButtonMouseOverBegin => new esQueryItem(this, "ButtonMouseOverBegin", esSystemType.Int32);

		public esQueryItem ButtonMouseOverEnd => new esQueryItem(this, "ButtonMouseOverEnd", esSystemType.Int32);

		public esQueryItem ButtonMouseOverMiddleBegin => new esQueryItem(this, "ButtonMouseOverMiddleBegin", esSystemType.Int32);

		public esQueryItem ButtonMouseOverMiddleEnd => new esQueryItem(this, "ButtonMouseOverMiddleEnd", esSystemType.Int32);

		public esQueryItem ButtonNormalBegin => new esQueryItem(this, "ButtonNormalBegin", esSystemType.Int32);

		public esQueryItem ButtonNormalEnd => new esQueryItem(this, "ButtonNormalEnd", esSystemType.Int32);

		public esQueryItem ButtonNormalMiddleBegin => new esQueryItem(this, "ButtonNormalMiddleBegin", esSystemType.Int32);

		public esQueryItem ButtonNormalMiddleEnd => new esQueryItem(this, "ButtonNormalMiddleEnd", esSystemType.Int32);

		public esQueryItem ButtonSelectedBegin => new esQueryItem(this, "ButtonSelectedBegin", esSystemType.Int32);

		public esQueryItem ButtonSelectedEnd => new esQueryItem(this, "ButtonSelectedEnd", esSystemType.Int32);

		public esQueryItem ButtonSelectedMiddleBegin => new esQueryItem(this, "ButtonSelectedMiddleBegin", esSystemType.Int32);

		public esQueryItem ButtonSelectedMiddleEnd => new esQueryItem(this, "ButtonSelectedMiddleEnd", esSystemType.Int32);

		public esQueryItem CaptionBegin => new esQueryItem(this, "CaptionBegin", esSystemType.Int32);

		public esQueryItem CaptionDescBegin => new esQueryItem(this, "CaptionDescBegin", esSystemType.Int32);

		public esQueryItem CaptionDescEnd => new esQueryItem(this, "CaptionDescEnd", esSystemType.Int32);

		public esQueryItem CaptionEnd => new esQueryItem(this, "CaptionEnd", esSystemType.Int32);

		public esQueryItem CaptionTextColor => new esQueryItem(this, "CaptionTextColor", esSystemType.Int32);

		public esQueryItem MenuBackColor => new esQueryItem(this, "MenuBackColor", esSystemType.Int32);

		public esQueryItem SelectedTextColor => new esQueryItem(this, "SelectedTextColor", esSystemType.Int32);

		public esQueryItem SeparatorDark => new esQueryItem(this, "SeparatorDark", esSystemType.Int32);

		public esQueryItem SeparatorLight => new esQueryItem(this, "SeparatorLight", esSystemType.Int32);

		public esQueryItem TextColor => new esQueryItem(this, "TextColor", esSystemType.Int32);

		public esQueryItem AlternateData => new esQueryItem(this, "AlternateData", esSystemType.Int32);

		public esQueryItem PaintAngle => new esQueryItem(this, "PaintAngle", esSystemType.Int32);

		/// <summary>
		/// PaintRatio is the only column declared as Double, matching its Nullable Double property
		/// on the proxy stub.
		/// </summary>
		public esQueryItem PaintRatio => new esQueryItem(this, "PaintRatio", esSystemType.Double);

		public esQueryItem ButtonDialogOuterBorder => new esQueryItem(this, "ButtonDialogOuterBorder", esSystemType.Int32);

		public esQueryItem ButtonDialogInnerBorder => new esQueryItem(this, "ButtonDialogInnerBorder", esSystemType.Int32);

		public esQueryItem GrouperTitleBack => new esQueryItem(this, "GrouperTitleBack", esSystemType.Int32);

		public esQueryItem GrouperBorder => new esQueryItem(this, "GrouperBorder", esSystemType.Int32);


	}
}
