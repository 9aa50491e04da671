/*
 * Abstract dynamic query base for VWLastBookingDatePerMonth, giving one query item per column for
 * building conditions against the shared metadata.
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esVWLastBookingDatePerMonthQuery : esDynamicQuery
	{
	    /// <summary>
	    /// Uses the same singleton metadata as the entity and collection types.
	    /// </summary>
	    protected override IMetadata Meta
	    {
	        get { return VWLastBookingDatePerMonthMetadata.Meta(); }
	    }

	    #region QueryItem Properties
	
		/// <summary>
		/// Each access returns a new esQueryItem bound to this query, carrying the column name and
		/// its type; the other three properties follow the same pattern.
		/// </summary>
		public EntitySpaces.DynamicQuery.esQueryItem AccountId
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, VWLastBookingDatePerMonthMetadata.ColumnNames.AccountId, EntitySpaces.DynamicQuery.esSystemType.Guid); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem Year
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, VWLastBookingDatePerMonthMetadata.ColumnNames.Year, EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem Month
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, VWLastBookingDatePerMonthMetadata.ColumnNames.Month, EntitySpaces.DynamicQuery.esSystemType.Int32); }
		}
		
		public EntitySpaces.DynamicQuery.esQueryItem MaxBookingDate
		{
			get { return new EntitySpaces.DynamicQuery.esQueryItem(this, VWLastBookingDatePerMonthMetadata.ColumnNames.MaxBookingDate, EntitySpaces.DynamicQuery.esSystemType.DateTime); }
		}
		
		#endregion
		
	}
}
