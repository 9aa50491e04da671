/*
 * Reads payment rows for one bank and saves single rows through a retry helper. Each static lookup
 * builds a collection on DalDBManager.DefaultKindOfDB, opened read-only. It filters by clearing
 * number or technical bank name, sets a sort order, loads, and returns the collection or a
 * DataTable. Save hands off to DalDBManager.SaveEntityWithRetry and uses RetryOperations to tell
 * the outer call from a nested one.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Data.OleDb;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")] 
	[DataContract]
	[XmlType("VWPayPayment")]
	public partial class VWPayPayment : esVWPayPayment, IPaymentAndHolderAddresses
	{
		public static VWPayPaymentCollection GetPaymentsForBank(string valnerelClearingNo)
		{
			VWPayPaymentCollection entity = new VWPayPaymentCollection(DalDBManager.DefaultKindOfDB);
			entity.Query.Where(entity.Query.PayValnerelClearingNo == valnerelClearingNo);
			// Clearing number "1" alone is sorted by Number, Currency and DueDate. Every other
			// value is sorted by PayDueDate, Bc, Currency and Amount. The collection is returned
			// even when no row was loaded, because the LoadAll result is not checked.
			if (valnerelClearingNo == "1")
				entity.Query.OrderBy(entity.Query.Number.Ascending, entity.Query.Currency.Ascending, entity.Query.DueDate.Ascending);			else
				entity.Query.OrderBy(entity.Query.PayDueDate.Ascending, entity.Query.Bc.Ascending, entity.Query.Currency.Ascending, entity.Query.Amount.Ascending);			entity.LoadAll();
			return entity;
		}

        public static System.Data.DataTable  GetDataTablwelleTrosForBank(string techBankName)
        {
            VWPayPaymentCollection entityCollection = new VWPayPaymentCollection(DalDBManager.DefaultKindOfDB);
			entityCollection.Query.Where(entityCollection.Query.PayTechBankName == techBankName);
            entityCollection.Query.OrderBy(entityCollection.Query.Currency.Ascending, entityCollection.Query.PayDueDate.Ascending, entityCollection.Query.Bc.Ascending, entityCollection.Query.Amount.Ascending);            
            // Rows go into a DataTable instead of entities, sorted by Currency, PayDueDate, Bc and
            // Amount.
            return entityCollection.Query.LoadDataTable();
        }

		public static VWPayPaymentCollection GetJournalForBank(string valnerelClearingNo)
		{
            VWPayPaymentCollection entity = new VWPayPaymentCollection(DalDBManager.DefaultKindOfDB);
			entity.Query.Where(entity.Query.PayValnerelClearingNo == valnerelClearingNo);
			// Unlike GetPaymentsForBank, the sort here does not depend on the clearing number. A
			// false result from Load gives null instead of a collection, so callers must test for
			// null.
			entity.Query.OrderBy(entity.Query.Currency.Ascending, entity.Query.PayDueDate.Ascending, entity.Query.Bc.Ascending, entity.Query.Amount.Ascending);			if (entity.Query.Load())
				return entity;			else
				return null;
		}//GetJournalForBank
		/// <summary>
		/// True outside a Save call. Save clears it while SaveEntityWithRetry runs, so a Save
		/// reached during that time goes straight to base.Save.
		/// </summary>
		public bool RetryOperations = true;
		public VWPayPayment()
		{
		}

		public VWPayPayment(KindOfDB kindOfDB)
		{
		    // Without an explicit open mode, the connection is set up read-only.
		    DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);		}

		public VWPayPayment(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
		    DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);		}


		public virtual void AddNew()
		{
		}
		
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}
		
		#region Custom Properties
		#endregion
		
        override public esEntity CreateInstance()
        {
            return new VWPayPayment();
        }
			
		#region Copy From
		#endregion
		
		#region Operators

        public override void Save()
        {
            if (this.RetryOperations)
            {
                this.RetryOperations = false;

                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Restored in finally, so a save that throws does not leave later Save calls
                    // bypassing the retry helper.
                    this.RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

		/// <summary>
		/// Used internally for retrieving AutoIncrementing keys
		/// during hierarchical PreSave.
		/// </summary>
        static public implicit operator VWPayPaymentProxyStub(VWPayPayment entity)
		{
            return new VWPayPaymentProxyStub(entity);
		}
		#endregion
	}
	
	
}
