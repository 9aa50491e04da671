/*
 * Defines the PlannedTransaction query columns: each property returns a new esQueryItem that names
 * a column and its system type. Comparing an item with a value builds a condition, as
 * LoadByPrimaryKeyDynamic does with PlannedTransactionId == id.
 */
using System;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	abstract public class esPlannedTransactionQuery : esDynamicQuery
	{
		override protected IMetadata Meta
		{
			get { return PlannedTransactionMetadata.Meta(); }
		}		

		public esQueryItem PlannedTransactionId
		{
			get { return new esQueryItem(this, "PlannedTransactionId", esSystemType.Guid); }
		}
		
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
		}
		
		public esQueryItem Amount
		{
			get { return new esQueryItem(this, "Amount", esSystemType.Decimal); }
		}
		
		public esQueryItem Periode
		{
			get { return new esQueryItem(this, "Periode", esSystemType.Int32); }
		}

        public esQueryItem FirstEvent
        {
            get { return new esQueryItem(this, "FirstEvent", esSystemType.String); }
        }

		public esQueryItem Flag
		{
			get { return new esQueryItem(this, "Flag", esSystemType.Int32); }
		}
		
		public esQueryItem Description
		{
			get { return new esQueryItem(this, "Description", esSystemType.String); }
		}
		
	}
}
