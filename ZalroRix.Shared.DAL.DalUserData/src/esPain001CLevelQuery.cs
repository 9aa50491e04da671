/*
 * Column handles for building dynamic queries on Pain001CLevel, as LoadByPrimaryKeyDynamic does
 * with query.Where(query.Pain001CLevelId == key). Each getter returns a new esQueryItem bound to
 * this query, with the column name from Pain001CLevelMetadata.ColumnNames and a system type
 * matching the entity property: Guid for the three keys, Decimal for Amount and String for the
 * rest.
 */
using System;
using System.Data.SqlClient;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esPain001CLevelQuery : esDynamicQuery
	{
		protected override IMetadata Meta
		{
			get
			{
				return Pain001CLevelMetadata.Meta();
			}
		}

		#region QueryItem Properties
		
		/// <summary>
		/// A new item is created on every access, so two reads give separate objects, each tied to
		/// this query.
		/// </summary>
		public esQueryItem Pain001CLevelId
		{
			get
			{
				return new esQueryItem(this, Pain001CLevelMetadata.ColumnNames.Pain001CLevelId, esSystemType.Guid);
			}
		}	
		
		public esQueryItem Pain001BLevelId
		{
			get
			{
				return new esQueryItem(this, Pain001CLevelMetadata.ColumnNames.Pain001BLevelId, esSystemType.Guid);
			}
		}	
		
		public esQueryItem PaymentId
		{
			get
			{
				return new esQueryItem(this, Pain001CLevelMetadata.ColumnNames.PaymentId, esSystemType.Guid);
			}
		}	
		
		public esQueryItem InstrId
		{
			get
			{
				return new esQueryItem(this, Pain001CLevelMetadata.ColumnNames.InstrId, esSystemType.String);
			}
		}	
		
		public esQueryItem EndToEndId
		{
			get
			{
				return new esQueryItem(this, Pain001CLevelMetadata.ColumnNames.EndToEndId, esSystemType.String);
			}
		}	
		
		public esQueryItem LclInstrm
		{
			get
			{
				return new esQueryItem(this, Pain001CLevelMetadata.ColumnNames.LclInstrm, esSystemType.String);
			}
		}	
		
		public esQueryItem Currency
		{
			get
			{
				return new esQueryItem(this, Pain001CLevelMetadata.ColumnNames.Currency, esSystemType.String);
			}
		}	
		
		public esQueryItem Amount
		{
			get
			{
				return new esQueryItem(this, Pain001CLevelMetadata.ColumnNames.Amount, esSystemType.Decimal);
			}
		}	
		
		public esQueryItem CdtrRefInf
		{
			get
			{
				return new esQueryItem(this, Pain001CLevelMetadata.ColumnNames.CdtrRefInf, esSystemType.String);
			}
		}	
		
		#endregion
		
	}
}
