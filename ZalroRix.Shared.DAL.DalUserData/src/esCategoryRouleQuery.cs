/*
 * Provides typed column handles for building CategoryRoule queries. Each property returns a new
 * esQueryItem tied to this query, naming a column from CategoryRouleMetadata and tagging it with
 * the column's system type. Comparisons such as query.CategoryRouleId == id in the entity's key
 * load turn these handles into where clauses. The tags mirror the entity's property types: Guid
 * for the keys, Boolean for the flags, Int32 for RouleIndex and MandatorId, Decimal for the
 * amounts and String for the text columns.
 */
using System;
using System.Data.Common;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esCategoryRouleQuery : esDynamicQuery
	{
		/// <summary>
		/// Supplies the same metadata the entity and collection use, so column names agree across
		/// all three.
		/// </summary>
		override protected IMetadata Meta
		{
			get
			{
				return CategoryRouleMetadata.Meta();
			}
		}		
		
		/// <summary>
		/// Returns a fresh item on every access; nothing is cached, so two reads give separate
		/// objects bound to the same query.
		/// </summary>
		public esQueryItem CategoryRouleId
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.CategoryRouleId, esSystemType.Guid);
			}
		}
		
		public esQueryItem AccountId
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.AccountId, esSystemType.Guid);
			}
		}
		
		public esQueryItem CategoryId
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.CategoryId, esSystemType.Guid);
			}
		}
		
		public esQueryItem CostCenterId
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.CostCenterId, esSystemType.Guid);
			}
		}
		
		public esQueryItem RouleStatus
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.RouleStatus, esSystemType.Boolean);
			}
		}
		
		public esQueryItem RouleIndex
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.RouleIndex, esSystemType.Int32);
			}
		}
		
		public esQueryItem RouleName
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.RouleName, esSystemType.String);
			}
		}
		
		public esQueryItem Amount1
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.Amount1, esSystemType.Decimal);
			}
		}
		
		public esQueryItem Amount2
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.Amount2, esSystemType.Decimal);
			}
		}
		
		public esQueryItem PositiveAmount
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.PositiveAmount, esSystemType.Boolean);
			}
		}
		
		public esQueryItem BookingText
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.BookingText, esSystemType.String);
			}
		}
		
		public esQueryItem UseAnd
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.UseAnd, esSystemType.Boolean);
			}
		}
		
		public esQueryItem Comment
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.Comment, esSystemType.String);
			}
		}
		
		public esQueryItem MandatorId
		{
			get
			{
				return new esQueryItem(this, CategoryRouleMetadata.ColumnNames.MandatorId, esSystemType.Int32);
			}
		}
	}
}
