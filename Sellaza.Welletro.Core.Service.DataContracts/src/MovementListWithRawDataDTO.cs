/*
 * Holds a serializable list of account movements for one account at one institution: the latest
 * synchronization date, the institution name, the account number, the currency and the item
 * collection. Each setter notifies only on change. Items is created on first read, so it never
 * reads as null. The serialization hooks mark the date's extremes as UTC on the way out and
 * restore them afterwards.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
#pragma warning disable 1591,1572,1573,1587

    // ----------------------------------------------------------------------
    // MovementListWithRawDataDTO POCO base class
    // ----------------------------------------------------------------------
	[DataContract]
	public class MovementListWithRawDataDTO : DataContractBase
	{
        private System.DateTime dateOfLatestSynchronization;
        private string financialInstitutionName;
        private string accountNumber;
        private string currencyValue;
        /// <summary>
        /// This field may hold null until Items is first read, and again after null is assigned.
        /// </summary>
        private ICollection<MovementListWithRawDataItemDTO> items;

        [DataMember(IsRequired = false)]
        public System.DateTime DateOfLatestSynchronization { 
            get { return this.dateOfLatestSynchronization; } 
            set
            {
                if (this.dateOfLatestSynchronization != value) 
                {
                    this.dateOfLatestSynchronization = value;
                    NotifyPropertyChanged("DateOfLatestSynchronization"); 
                }
            } 
        }

        [DataMember(IsRequired = false)]
        public string FinancialInstitutionName { 
            get { return this.financialInstitutionName; } 
            set
            {
                if (this.financialInstitutionName != value) 
                {
                    this.financialInstitutionName = value;
                    NotifyPropertyChanged("FinancialInstitutionName"); 
                }
            } 
        }

        [DataMember(IsRequired = false)]
        public string AccountNumber { 
            get { return this.accountNumber; } 
            set
            {
                if (this.accountNumber != value) 
                {
                    this.accountNumber = value;
                    NotifyPropertyChanged("AccountNumber"); 
                }
            } 
        }

        [DataMember(IsRequired = false)]
        public string CurrencyValue { 
            get { return this.currencyValue; } 
            set
            {
                if (this.currencyValue != value) 
                {
                    this.currencyValue = value;
                    NotifyPropertyChanged("CurrencyValue"); 
                }
            } 
        }

        [DataMember(IsRequired = false)]
        public virtual ICollection<MovementListWithRawDataItemDTO> Items 
        { 
            // Creates an empty List on first read without raising a notification, so a null
            // assigned through the setter reads back as a new empty list.
            get
            {
                if (this.items == null)
                {
                    this.items = new List<MovementListWithRawDataItemDTO>();
                }
                return this.items;
            }
            set
            {
                // Compares by reference, so assigning the same collection instance after changing
                // its contents raises no notification.
                if (this.items != value)
                {
                    this.items = value;
                    NotifyPropertyChanged("Items");
                }
            }
        }

		[OnSerializing]
		public void OnSerializing(StreamingContext context)
		{
      	    // default(DateTime) is DateTime.MinValue, so an unset date is sent as MinValue with
      	    // UTC kind. The field is written directly, so no notification fires.
      	    if (this.dateOfLatestSynchronization == default(DateTime))
				this.dateOfLatestSynchronization = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
      	    else if (this.dateOfLatestSynchronization == DateTime.MaxValue)
				this.dateOfLatestSynchronization = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
		}
		/// <summary>
		/// Runs after deserialization, despite its name. Since DateTime equality ignores Kind, any
		/// MinValue or MaxValue is reset to the Unspecified-kind constant.
		/// </summary>
		[OnDeserializedAttribute]
		public void OnDeserializing(StreamingContext context)
		{
            if (this.dateOfLatestSynchronization ==	new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
				this.dateOfLatestSynchronization = DateTime.MinValue;
            else if (this.dateOfLatestSynchronization == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
				this.dateOfLatestSynchronization = DateTime.MaxValue;
		}

                #region CTors

		public MovementListWithRawDataDTO() 
		{
		}

        #endregion CTors

	}

}
