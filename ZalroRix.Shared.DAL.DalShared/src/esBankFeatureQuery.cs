/*
 * Abstract EntitySpaces dynamic query base for bank feature rows, exposing one query item per
 * column for building conditions such as the WHERE filter that LoadByPrimaryKeyDynamic builds.
 * Each property ties this query to a metadata column name and a system type: Guid for the id,
 * String for the clearing number and Boolean for the fourteen flags. Nothing is cached, so every
 * read of a property creates a new item.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	abstract public class esBankFeatureQuery : esDynamicQuery
	{
		/// <summary>
		/// Column names below come from the same metadata that the entity and collection return.
		/// </summary>
		override protected IMetadata Meta
		{
			get
			{
				return BankFeatureMetadata.Meta();
			}
		}
		
		public esQueryItem BankFeatureId
		{
			get
			{
				// Comparing this item with a Guid, as in query.BankFeatureId == bankFeatureId,
				// yields the condition passed to Where.
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.BankFeatureId, esSystemType.Guid);
			}
		}
		
		public esQueryItem VALNERELClearingNo
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.VALNERELClearingNo, esSystemType.String);
			}
		}
		
		public esQueryItem IBANConverterDebit
		{
			get
			{
				// Flag items carry esSystemType.Boolean, matching the nullable Boolean entity
				// properties.
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.IBANConverterDebit, esSystemType.Boolean);
			}
		}
		
		public esQueryItem IBANConverterCredit
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.IBANConverterCredit, esSystemType.Boolean);
			}
		}
		
		public esQueryItem Dta
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.Dta, esSystemType.Boolean);
			}
		}
		
		public esQueryItem Ezag
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.Ezag, esSystemType.Boolean);
			}
		}
		
		public esQueryItem Pain001
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.Pain001, esSystemType.Boolean);
			}
		}
		
		public esQueryItem Pain002
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.Pain002, esSystemType.Boolean);
			}
		}
		
		public esQueryItem Pain007
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.Pain007, esSystemType.Boolean);
			}
		}
		
		public esQueryItem Pain008
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.Pain008, esSystemType.Boolean);
			}
		}
		
		public esQueryItem Camt052
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.Camt052, esSystemType.Boolean);
			}
		}
		
		public esQueryItem Camt053
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.Camt053, esSystemType.Boolean);
			}
		}
		
		public esQueryItem Camt054
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.Camt054, esSystemType.Boolean);
			}
		}
		
		public esQueryItem SendOnlyIso
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.SendOnlyIso, esSystemType.Boolean);
			}
		}
		
		public esQueryItem ExportOnlyIso
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.ExportOnlyIso, esSystemType.Boolean);
			}
		}
		
		public esQueryItem SetIsoAsDefault
		{
			get
			{
				return new esQueryItem(this, BankFeatureMetadata.ColumnNames.SetIsoAsDefault, esSystemType.Boolean);
			}
		}
		
	}
}
