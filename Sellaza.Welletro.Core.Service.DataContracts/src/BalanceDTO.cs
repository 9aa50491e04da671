using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Statements

    #endregion

    /// <summary>
    ///   BalanceDTO to store and serialize with XML.
    /// </summary>
    [DataContract]
    public class BalanceDTO : DataContractBase
    {
        /// <summary>
        /// Amount
        /// </summary>
        private decimal amount;

        private string currencyValue;

        /// <summary>
        /// Date of balance
        /// </summary>
        private DateTime date;
        #region Accessor
        /// <summary>
        /// Amount
        /// </summary>
        [DataMember(IsRequired = true)]
        public decimal Amount
        {
            get => amount;
            set
            {
                // Decimal equality ignores scale, so 1.0 and 1.00 count as equal and no
                // notification is raised.
                if (amount != value)
                {
                    amount = value;
                    this.NotifyPropertyChanged("Amount");
                }
            }
        }

        /// <summary>
        /// This member is required. Deserialization fails when the currency element is absent.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string CurrencyValue
        {
            get => currencyValue;
            set
            {
                if (currencyValue != value)
                {
                    currencyValue = value;
                    NotifyPropertyChanged("CurrencyValue");
                }
            }
        }
        /// <summary>
        /// Date of balance
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime Date
        {
            get => date; set
            {
                if (date != value)
                {
                    date = value;
                    this.NotifyPropertyChanged("Date");
                }
            }
        }
        #endregion

        #region ISerializable serialization/deserialization
        /// <summary>
        /// Called when [serializing]. Serializes <see cref="date"/>
        /// </summary>
        /// <param name="context">The context.</param>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // This maps the MinValue and MaxValue sentinels to Utc kind before writing. The
            // matching step in OnDeserializing restores them.
            if (date == DateTime.MinValue)
                date = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            else if (date == DateTime.MaxValue)
                date = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
        }

        /// <summary>
        /// Called when [deserializing]. Deserializes <see cref="date" />
        /// </summary>
        /// <param name="context">The context.</param>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // A Utc-kind sentinel read from the wire is mapped back to the plain constant, so
            // the balance date compares equal to DateTime.MinValue or DateTime.MaxValue again.
            if (date == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Local))
                date = DateTime.MinValue;
            else if (date == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Local))
                date = DateTime.MaxValue;
        }
        #endregion ISerializable serialization/deserialization
    }
}
