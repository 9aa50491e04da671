/*
 * Holds a single serializable movement within a movement list: an identifier, a salary flag,
 * booking text lines, booking and value dates, a currency, movement and balance amounts, a type
 * string, a sequence number and raw bytes. Each setter raises NotifyPropertyChanged only when the
 * new value differs from the stored one. The two dates are treated like the list's synchronization
 * date: extremes get a UTC kind before serialization and return to the plain constants after
 * deserialization. Each date is handled on its own.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
#pragma warning disable 1591,1572,1573,1587

    // ----------------------------------------------------------------------
    // MovementListWithRawDataItemDTO POCO base class
    // ----------------------------------------------------------------------
	[DataContract]
	public class MovementListWithRawDataItemDTO : DataContractBase
	{
        private System.Guid movementId;
        private bool isSalaryMovement;
        /// <summary>
        /// Unlike the parent's Items, this list is not created on demand. It stays null until
        /// assigned, and its setter compares list references only.
        /// </summary>
        private List<string> bookingText;
        /// <summary>
        /// MinValue equals default(DateTime), so a freshly built item serializes both dates as the
        /// UTC-kind MinValue.
        /// </summary>
        private DateTime bookingDate = DateTime.MinValue;
        private DateTime valueDate = DateTime.MinValue;
        private string currencyValue;
        private decimal movementAmount;
        private decimal balanceAmount;
        private string type;
        /// <summary>
        /// Unsigned, so Sequence cannot be negative. Subtracting past zero in calling code wraps
        /// around rather than throwing, unless checked arithmetic is on.
        /// </summary>
        private uint sequence;
        /// <summary>
        /// RawData's setter compares array references, so a replacement with equal content still
        /// notifies, and edits inside the current array do not.
        /// </summary>
        private byte[] rawData;

        [DataMember(IsRequired = false)]
        public System.Guid MovementId { 
            get { return this.movementId; } 
            set
            {
                if (this.movementId != value) 
                {
                    this.movementId = value;
                    NotifyPropertyChanged("MovementId"); 
                }
            } 
        }

        [DataMember(IsRequired = false)]
        public bool IsSalaryMovement { 
            get { return this.isSalaryMovement; } 
            set
            {
                if (this.isSalaryMovement != value) 
                {
                    this.isSalaryMovement = value;
                    NotifyPropertyChanged("IsSalaryMovement"); 
                }
            } 
        }

        [DataMember(IsRequired = false)]
        public List<string> BookingText { 
            get { return this.bookingText; } 
            set
            {
                if (this.bookingText != value) 
                {
                    this.bookingText = value;
                    NotifyPropertyChanged("BookingText"); 
                }
            } 
        }

        [DataMember(IsRequired = false)]
        public DateTime BookingDate { 
            get { return this.bookingDate; }
            set
            {
                // DateTime != ignores Kind, so replacing a date with the same ticks in another
                // kind raises no notification.
                if (this.bookingDate != value)
                {
                    this.bookingDate = value;
                    NotifyPropertyChanged("BookingDate");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public DateTime ValueDate
        {
            get { return this.valueDate; }
            set
            {
                if (this.valueDate != value)
                {
                    this.valueDate = value;
                    NotifyPropertyChanged("ValueDate");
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
        public decimal MovementAmount { 
            get { return this.movementAmount; } 
            set
            {
                // decimal != treats 1.0 and 1.00 as equal. Changing only the scale of an amount
                // therefore neither notifies nor replaces the stored value.
                if (this.movementAmount != value) 
                {
                    this.movementAmount = value;
                    NotifyPropertyChanged("MovementAmount"); 
                }
            } 
        }

        [DataMember(IsRequired = false)]
        public decimal BalanceAmount { 
            get { return this.balanceAmount; } 
            set
            {
                if (this.balanceAmount != value) 
                {
                    this.balanceAmount = value;
                    NotifyPropertyChanged("BalanceAmount"); 
                }
            } 
        }

        /// <summary>
        /// Type is a free string here, not one of the enums declared in this namespace.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Type { 
            get { return this.type; } 
            set
            {
                if (this.type != value) 
                {
                    this.type = value;
                    NotifyPropertyChanged("Type"); 
                }
            } 
        }

        [DataMember(IsRequired = false)]
        public uint Sequence { 
            get { return this.sequence; } 
            set
            {
                if (this.sequence != value) 
                {
                    this.sequence = value;
                    NotifyPropertyChanged("Sequence"); 
                }
            } 
        }

        [DataMember(IsRequired = false)]
        public byte[] RawData { 
            get { return this.rawData; } 
            set
            {
                if (this.rawData != value) 
                {
                    this.rawData = value;
                    NotifyPropertyChanged("RawData"); 
                }
            } 
        }

		[OnSerializing]
		public void OnSerializing(StreamingContext context)
		{
            // The booking date and value date are checked independently, so one can be at MinValue
            // and the other at MaxValue in the same call. Fields are written directly, with no
            // notification.
            if (this.bookingDate == default(DateTime))
				this.bookingDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
      	    else if (this.bookingDate == DateTime.MaxValue)
				this.bookingDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);

      	    if (this.valueDate == default(DateTime))
				this.valueDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
      	    else if (this.valueDate == DateTime.MaxValue)
				this.valueDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
		}
		/// <summary>
		/// Runs after the members are read. For each date, any MinValue or MaxValue, whatever its
		/// kind, is set back to the Unspecified-kind constant.
		/// </summary>
		[OnDeserializedAttribute]
		public void OnDeserializing(StreamingContext context)
		{
            if (this.bookingDate ==	new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
				this.bookingDate = DateTime.MinValue;
            else if (this.bookingDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
				this.bookingDate = DateTime.MaxValue;

            if (this.valueDate ==	new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
				this.valueDate = DateTime.MinValue;
            else if (this.valueDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
				this.valueDate = DateTime.MaxValue;
		}

                #region CTors

		public MovementListWithRawDataItemDTO() 
		{
		}

        #endregion CTors
	}

}
