/*
 * Holds one exchange-rate record as a data contract on top of the Id inherited from IdDTO. The
 * record has a rate between two currency strings, an optional original rate, a date, and active,
 * archived and deleted flags. Each setter stores the value and calls NotifyPropertyChanged with
 * the property's name only when the value changes. Two serialization hooks rewrite the extreme
 * dates around transmission. Clear, CopyFrom, Equals and GetHashCode each walk the same member
 * list, so a new member must be added to all four.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;
namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class ExchangeRateDTO : IdDTO
    {
        #region Local members for properties
        private bool isArchived;
        private bool isDeleted;
        private string type;
        private string fromCurrency;
        private string toCurrency;
        /// <summary>
        /// Not required on the wire, so when a message omits it the field keeps decimal's default
        /// of 0, the same value Clear assigns.
        /// </summary>
        private decimal originalExchangeRate;
        private decimal rate;
        private DateTime exchangeRateDate;
        private bool isActive;
        #endregion
        #region Properties
        [DataMember(IsRequired = false)]
        public bool IsArchived
        {
            get { return isArchived; }
            set
            {
                if (isArchived != value)
                {
                    isArchived = value;
                    NotifyPropertyChanged("IsArchived");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public bool IsDeleted
        {
            get { return isDeleted; }
            set
            {
                if (isDeleted != value)
                {
                    isDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public string Type
        {
            get { return type; }
            set
            {
                if (type != value)
                {
                    type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public string FromCurrency
        {
            get { return fromCurrency; }
            set
            {
                if (fromCurrency != value)
                {
                    fromCurrency = value;
                    NotifyPropertyChanged("FromCurrency");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public string ToCurrency
        {
            get { return toCurrency; }
            set
            {
                if (toCurrency != value)
                {
                    toCurrency = value;
                    NotifyPropertyChanged("ToCurrency");
                }
            }
        }
        [DataMember(IsRequired = false)]
        public decimal OriginalExchangeRate
        {
            get { return originalExchangeRate; }
            set
            {
                if (originalExchangeRate != value)
                {
                    originalExchangeRate = value;
                    NotifyPropertyChanged("OriginalExchangeRate");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public decimal Rate
        {
            get { return rate; }
            set
            {
                if (rate != value)
                {
                    rate = value;
                    NotifyPropertyChanged("Rate");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public DateTime ExchangeRateDate
        {
            get { return exchangeRateDate; }
            set
            {
                // DateTime comparison looks at ticks only, so a value that differs only in Kind
                // counts as unchanged and the old Kind is kept.
                if (exchangeRateDate != value)
                {
                    exchangeRateDate = value;
                    NotifyPropertyChanged("ExchangeRateDate");
                }
            }
        }
        [DataMember(IsRequired = true)]
        public bool IsActive
        {
            get { return isActive; }
            set
            {
                if (isActive != value)
                {
                    isActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }
        #endregion
        #region Serialization & Deserialization Methods
        /// <summary>
        /// Runs before the object is written. Because DateTime equality ignores Kind, any date
        /// holding the minimum or maximum tick count is rebuilt with Kind Utc. The serializer then
        /// writes the extreme value without a local time-zone offset that could carry it outside
        /// the DateTime range. The field is changed on this instance directly, without the setter,
        /// so no notification fires and the Utc kind remains after serialization.
        /// </summary>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            if (exchangeRateDate == DateTime.MinValue)
            {
                exchangeRateDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (exchangeRateDate == DateTime.MaxValue)
            {
                exchangeRateDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }
        /// <summary>
        /// Runs after reading and reverses the serializing hook. A date equal in ticks to the
        /// minimum or maximum is reset to DateTime.MinValue or MaxValue with Kind Unspecified, so a
        /// round trip of new DateTime() comes back as the same value Clear assigns.
        /// </summary>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            if (exchangeRateDate == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                exchangeRateDate = DateTime.MinValue;
            }
            else if (exchangeRateDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                exchangeRateDate = DateTime.MaxValue;
            }
        }
        #endregion
        /// <summary>
        /// Resets every member through the setters, so notifications fire only for members not
        /// already at their default. Strings become String.Empty rather than null, so a cleared
        /// instance does not equal one whose strings are null.
        /// </summary>
        public virtual void Clear()
        {
            Id = new Guid();
            IsArchived = false;
            IsDeleted = false;
            Type = String.Empty;
            FromCurrency = String.Empty;
            ToCurrency = String.Empty;
            OriginalExchangeRate = decimal.Zero;
            Rate = decimal.Zero;
            ExchangeRateDate = new DateTime();
            IsActive = false;
        }
        /// <summary>
        /// Copies each member through the setters and returns this for chaining. A null argument
        /// throws NullReferenceException at the first read.
        /// </summary>
        public virtual ExchangeRateDTO CopyFrom(ExchangeRateDTO otherExchangeRateDTO)
        {
            Id = otherExchangeRateDTO.Id;
            IsArchived = otherExchangeRateDTO.IsArchived;
            IsDeleted = otherExchangeRateDTO.IsDeleted;
            Type = otherExchangeRateDTO.Type;
            FromCurrency = otherExchangeRateDTO.FromCurrency;
            ToCurrency = otherExchangeRateDTO.ToCurrency;
            OriginalExchangeRate = otherExchangeRateDTO.OriginalExchangeRate;
            Rate = otherExchangeRateDTO.Rate;
            ExchangeRateDate = otherExchangeRateDTO.ExchangeRateDate;
            IsActive = otherExchangeRateDTO.IsActive;
            return this;
        }
        /// <summary>
        /// Stops at the first differing member. Decimals compare by value, so 1.50m equals 1.5m,
        /// while strings compare ordinally, so "chf" and "CHF" differ.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            ExchangeRateDTO other = obj as ExchangeRateDTO;
            if (other == null) return false;
            if (!Object.Equals(Id, other.Id)) return false;
            if (!Object.Equals(IsArchived, other.IsArchived)) return false;
            if (!Object.Equals(IsDeleted, other.IsDeleted)) return false;
            if (!Object.Equals(Type, other.Type)) return false;
            if (!Object.Equals(FromCurrency, other.FromCurrency)) return false;
            if (!Object.Equals(ToCurrency, other.ToCurrency)) return false;
            if (!Object.Equals(OriginalExchangeRate, other.OriginalExchangeRate)) return false;
            if (!Object.Equals(Rate, other.Rate)) return false;
            if (!Object.Equals(ExchangeRateDate, other.ExchangeRateDate)) return false;
            if (!Object.Equals(IsActive, other.IsActive)) return false;
            return true;
        }
        /// <summary>
        /// Starts from the base hash, then for each member multiplies by 397 and XORs in the
        /// member's hash, with overflow wrapping in the default unchecked context. Null strings add
        /// 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hashCode = base.GetHashCode();
            hashCode = (hashCode * 397) ^ Id.GetHashCode();
            hashCode = (hashCode * 397) ^ IsArchived.GetHashCode();
            hashCode = (hashCode * 397) ^ IsDeleted.GetHashCode();
            hashCode = (hashCode * 397) ^ (Type != null ? Type.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (FromCurrency != null ? FromCurrency.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ (ToCurrency != null ? ToCurrency.GetHashCode() : 0);
            hashCode = (hashCode * 397) ^ OriginalExchangeRate.GetHashCode();
            hashCode = (hashCode * 397) ^ Rate.GetHashCode();
            hashCode = (hashCode * 397) ^ ExchangeRateDate.GetHashCode();
            hashCode = (hashCode * 397) ^ IsActive.GetHashCode();
            return hashCode;
        }
        /// <summary>
        /// With rate 1.1, original rate 1.08, EUR and CHF, in a culture using a point as decimal
        /// separator, this gives "1.1, 1.08, " then the culture-formatted date, then ", EUR, CHF".
        /// </summary>
        public override string ToString()
        {
            return String.Join(", ", new Object[] { Rate, OriginalExchangeRate, ExchangeRateDate, FromCurrency, ToCurrency });
        }
    }
}
