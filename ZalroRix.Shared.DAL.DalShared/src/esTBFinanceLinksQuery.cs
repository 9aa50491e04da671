/*
 * Gives typed query handles for TBFinanceLinks columns, used to build filters such as
 * query.Where(query.Dsn == dsn) in the entity class. Each property returns a new esQueryItem
 * tagged with the column name and its system type. Meta supplies the shared metadata for the
 * table.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	public abstract class esTBFinanceLinksQuery : esDynamicQuery
	{
		#region IEsEntityQuery Members
		protected override IMetadata Meta
		{
			get { return TBFinanceLinksMetadata.Meta(); }
		}
		#endregion

		/// <summary>
		/// A fresh item on every access; the query object itself keeps no state for it.
		/// </summary>
		public esQueryItem Dsn
		{
			get { return new esQueryItem(this, TBFinanceLinksMetadata.ColumnNames.Dsn, esSystemType.Int32); }
		}
		
		public esQueryItem Typ
		{
			// Typ is tagged Int16, which matches the Int16? entity property, so comparisons use
			// that type.
			get { return new esQueryItem(this, TBFinanceLinksMetadata.ColumnNames.Typ, esSystemType.Int16); }
		}
		
		public esQueryItem BankId
		{
			get { return new esQueryItem(this, TBFinanceLinksMetadata.ColumnNames.BankId, esSystemType.Int32); }
		}
		
		public esQueryItem Icon
		{
			get { return new esQueryItem(this, TBFinanceLinksMetadata.ColumnNames.Icon, esSystemType.String); }
		}
		
		public esQueryItem Bezeichnung
		{
			get { return new esQueryItem(this, TBFinanceLinksMetadata.ColumnNames.Bezeichnung, esSystemType.String); }
		}
		
		public esQueryItem URLDe
		{
			get { return new esQueryItem(this, TBFinanceLinksMetadata.ColumnNames.URLDe, esSystemType.String); }
		}
		
		public esQueryItem URLFr
		{
			get { return new esQueryItem(this, TBFinanceLinksMetadata.ColumnNames.URLFr, esSystemType.String); }
		}
		
		public esQueryItem URLIt
		{
			get { return new esQueryItem(this, TBFinanceLinksMetadata.ColumnNames.URLIt, esSystemType.String); }
		}
		
		public esQueryItem URLEn
		{
			get { return new esQueryItem(this, TBFinanceLinksMetadata.ColumnNames.URLEn, esSystemType.String); }
		}
		
		public esQueryItem VALNERELClearingNo
		{
			get { return new esQueryItem(this, TBFinanceLinksMetadata.ColumnNames.VALNERELClearingNo, esSystemType.String); }
		}
	}
}
