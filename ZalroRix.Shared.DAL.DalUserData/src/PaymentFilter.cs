/*
 * Holds the criteria for a payment search as value/flag pairs and reports whether any filter is
 * active. Each criterion has a value field and a separate boolean flag, and setting a value never
 * sets its flag, so callers must set both. FilterSet looks only at the flags, and which flags
 * count depends on the current Type. The constructor starts every flag as false, so a new filter
 * reports no active filter until a flag is turned on.
 */
using System;

namespace ZalroRix.Shared.DAL.DalUserData
{
    public class PaymentFilter
    {
        /// <summary>
        /// The values are Unknown = -1, Pendent = 0 and Archiv = 1; FilterSet only ever returns
        /// true for the last two.
        /// </summary>
        public enum PaymentFilterType{Unknown=-1, Pendent, Archiv};

        /// <summary>
        /// Returns true when at least one flag that belongs to the current Type is set; the values
        /// themselves are never checked, so a filled-in CreditorName with NameFilterSet false does
        /// not count.
        /// </summary>
        public bool FilterSet
        {
            get
            {
                // Pendent ignores the two archive-date flags, so a Pendent filter with only
                // ArchivFromFilterSet true reports false.
                if (Type == PaymentFilterType.Pendent)
                {
                    if (nameFilterSet ||
                        debitAccountFilterSet || 
                        creditAccountFilterSet || 
                        bookingTextFilterSet ||
                        dateFromFilterSet ||
                        dateToFilterSet ||
                        currencyFilterSet ||
                        amountFilterSet ||
                        listNameFilterSet ||
                        categoryFilterSet ||
						fibuSearchTextSet)
                    {
                        return true;
                    }
                }
                else if (Type == PaymentFilterType.Archiv)
                {
                    // Archiv checks the same flags as Pendent plus archivFrom and archivTo, so
                    // that same filter reports true once Type is switched to Archiv.
                    if (nameFilterSet ||
                        debitAccountFilterSet || 
                        creditAccountFilterSet || 
                        bookingTextFilterSet ||
                        dateFromFilterSet ||
                        dateToFilterSet ||
                        archivFromFilterSet ||
                        archivToFilterSet ||
                        currencyFilterSet ||
                        amountFilterSet ||
                        listNameFilterSet ||
                        categoryFilterSet ||
						fibuSearchTextSet)
                    {
                        return true;
                    }
                }
                // Reached for Unknown, or for any type with no relevant flag set.
                return false;
            }
        }

        /// <summary>
        /// Puts every value into a neutral state (empty strings, empty Guids, today's date, amount
        /// 0 with comparer "=") and clears every flag, so FilterSet is false right after
        /// construction.
        /// </summary>
        public PaymentFilter(PaymentFilterType type)
        {
            this.type = type;
            this.accountId = Guid.Empty;
            this.creditorName = string.Empty;
            this.creditAccount = string.Empty;
            this.categoryId = Guid.Empty;
            this.bookingText = string.Empty;
            // All four dates default to DateTime.Today, so turning on a date flag without
            // assigning the date filters on today.
            this.dateFrom = DateTime.Today;
            this.dateTo = DateTime.Today;
            this.archivFrom = DateTime.Today;
            this.archivTo = DateTime.Today;
            this.currency = string.Empty;
            // The amount criterion starts as "= 0"; Comparer is kept as text and nothing here
            // checks its content.
            this.comparer = "=";
            this.amount = 0;
            this.listName = string.Empty;
			this.fibuSearchText = string.Empty;
			this.nameFilterSet = false;
			this.debitAccountFilterSet = false;
			this.creditAccountFilterSet = false;
			this.categoryFilterSet = false;
			this.bookingTextFilterSet = false;
			this.dateFromFilterSet = false;
			this.dateToFilterSet = false;
			this.archivFromFilterSet = false;
			this.archivToFilterSet = false;
			this.currencyFilterSet = false;
			this.amountFilterSet = false;
			this.listNameFilterSet = false;
			this.fibuSearchTextSet = false;
        }

        #region Properties

        /// <summary>
        /// Type can be changed after construction, and FilterSet always reads the current value, so
        /// switching from Archiv to Pendent hides any archive-date flags without clearing them.
        /// </summary>
        public PaymentFilterType Type
        { get { return this.type; } set { this.type = value; } }

        /// <summary>
        /// The flag properties below only store and return their field; none of them touches the
        /// matching value.
        /// </summary>
        public bool NameFilterSet
        {
            get { return this.nameFilterSet; }
            set { this.nameFilterSet = value; }
        }
        public bool DebitAccountFilterSet
        {
            get { return this.debitAccountFilterSet; }
            set { this.debitAccountFilterSet = value; }
        }
        public bool CreditAccountFilterSet
        {
            get { return this.creditAccountFilterSet; }
            set { this.creditAccountFilterSet = value; }
        }
        public bool CategoryFilterSet
        {
            get { return this.categoryFilterSet; }
            set { this.categoryFilterSet = value; }
        }
        public bool BookingTextFilterSet
        {
            get { return this.bookingTextFilterSet; }
            set { this.bookingTextFilterSet = value; }
        }
        public bool DateFromFilterSet
        {
            get { return this.dateFromFilterSet; }
            set { this.dateFromFilterSet = value; }
        }
        public bool DateToFilterSet
        {
            get { return this.dateToFilterSet; }
            set { this.dateToFilterSet = value; }
        }
        public bool ArchivFromFilterSet
        {
            get { return this.archivFromFilterSet; }
            set { this.archivFromFilterSet = value; }
        }
        public bool ArchivToFilterSet
        {
            get { return this.archivToFilterSet; }
            set { this.archivToFilterSet = value; }
        }
        public bool CurrencyFilterSet
        {
            get { return this.currencyFilterSet; }
            set { this.currencyFilterSet = value; }
        }
        public bool AmountFilterSet
        {
            get { return this.amountFilterSet; }
            set { this.amountFilterSet = value; }
        }
        public bool ListNameFilterSet
        {
            get { return this.listNameFilterSet; }
            set { this.listNameFilterSet = value; }
        }
		public bool FibuSearchTextSet
		{
			get { return this.fibuSearchTextSet; }
			set { this.fibuSearchTextSet = value; }
		}

        /// <summary>
        /// The value properties below store whatever they are given, including null for the
        /// strings; nothing here validates them or updates a flag.
        /// </summary>
        public Guid AccountId
        {
            get { return this.accountId; }
            set 
            {
                this.accountId = value;
            }
        }
        public string CreditorName
        {
            get { return this.creditorName; }
            set 
            {
                this.creditorName = value;
            }
        }
        public string CreditAccount
        {
            get { return this.creditAccount; }
            set 
            {
                this.creditAccount = value;
            }
        }
        public Guid CategoryId
        {
            get { return this.categoryId; }
            set 
            {
                this.categoryId = value;
            }
        }
        public string BookingText
        {
            get { return this.bookingText; }
            set 
            {
                this.bookingText = value;
            }
        }
        public DateTime DateFrom
        {
            get { return this.dateFrom; }
            set 
            {
                this.dateFrom = value;
            }
        }
        public DateTime DateTo
        {
            get { return this.dateTo; }
            set 
            {
                this.dateTo = value;
            }
        }
        public DateTime ArchivFrom
        {
            get { return this.archivFrom; }
            set 
            {
                this.archivFrom = value;
            }
        }
        public DateTime ArchivTo
        {
            get { return this.archivTo; }
            set 
            {
                this.archivTo = value;
            }
        }
        public string Currency
        {
            get { return this.currency; }
            set 
            {
                this.currency = value;
            }
        }

        /// <summary>
        /// Amount is a double and is read together with Comparer; the two are set independently.
        /// </summary>
        public double Amount
        {
            get { return this.amount; }
            set 
            {
                this.amount = value;
            }
        }
        public string Comparer
        {
            get { return this.comparer; }
            set 
            {
                this.comparer = value;
            }
        }

        public string ListName
        {
            get { return listName; }
            set 
            {
                this.listName = value;
            }
        }

		public string FibuSearchText
		{
			get { return fibuSearchText; }
			set
			{
				this.fibuSearchText = value;
			}
		}
	#endregion
	#region Private fields
		/// <summary>
		/// Backing fields for the properties above; the constructor assigns every one of them.
		/// </summary>
		PaymentFilterType type;
		bool nameFilterSet;
		bool debitAccountFilterSet;
		bool creditAccountFilterSet;
		bool categoryFilterSet;
		bool bookingTextFilterSet;
		bool dateFromFilterSet;
		bool dateToFilterSet;
		bool archivFromFilterSet;
		bool archivToFilterSet;
		bool currencyFilterSet;
		bool amountFilterSet;
		bool listNameFilterSet;
		bool fibuSearchTextSet;

		Guid accountId;
		string creditorName;
		string creditAccount;
		Guid categoryId;
		string bookingText;
		DateTime dateFrom;
		DateTime dateTo;
		DateTime archivFrom;
		DateTime archivTo;
		string currency;
		double amount;
		string comparer;
		string listName;
		string fibuSearchText;
		#endregion
	}
}
