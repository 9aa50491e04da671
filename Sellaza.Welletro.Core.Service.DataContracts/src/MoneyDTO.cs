/*
 * Holds a serializable currency-and-amount pair with change notification, value equality on both
 * fields, a display form, and copy and clear support.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Sellaza.Welletro.Common.DataContracts;
using Sellaza.Welletro.DotNetExtensions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
#pragma warning disable 1591,1572,1573,1587

    // ----------------------------------------------------------------------
    // Money POCO base class
    // ----------------------------------------------------------------------
    [DataContract]
    public class MoneyDTO : DataContractBase, ICloneable, ICopyable, IClearable
    {
        private string currency;
        private decimal amount;

        /// <summary>
        /// StringLength(3) is only a DataAnnotations attribute; the setter itself accepts any
        /// length, or null.
        /// </summary>
        [DataMember]
        [StringLength(3)]
        public string Currency
        {
            get { return currency; }
            set
            {
                if (currency != value)
                {
                    {
                        currency = value; 
                        NotifyPropertyChanged("Currency");
                    }
                }
            }
        }

        [DataMember]
        public decimal Amount
        {
            get { return amount; }
            set
            {
                if (amount != value)
                {
                    {
                        amount = value; 
                        NotifyPropertyChanged("Amount");
                    }
                }
            }
        }

                #region CTors

        public MoneyDTO()
        {
        }

        public MoneyDTO(string currency, decimal amount)
        {
            this.Currency = currency;
            this.Amount = amount;
        }

        #endregion CTors

        /// <summary>
        /// Currency is compared with string.Equals, which is ordinal and case-sensitive and treats
        /// two nulls as equal. Amounts are compared with decimal ==, where 1.0 equals 1.00. The
        /// as-cast lets a derived instance compare equal too.
        /// </summary>
        public override bool Equals(object otherObj)
        {
            MoneyDTO other = otherObj as MoneyDTO;
            if (other == null) return false;
            return string.Equals(other.Currency, this.Currency) && other.Amount == this.Amount;
        }

        public override int GetHashCode()
        {
            // A null currency hashes as 0. Decimal hashing treats 1.0 and 1.00 alike, which keeps
            // the hash consistent with Equals.
            return ((this.Currency != null ? this.Currency.GetHashCode() : 0) ^ this.Amount.GetHashCode());
        }

        public override string ToString()
        {
            // Example: Currency "CHF" and Amount 12.5 give "CHF " followed by the amount as
            // Decimals.FormatAsCurrency renders it with 2 decimals. A null currency leaves a
            // leading space.
            return Currency + " " + Decimals.FormatAsCurrency(this.Amount, false, 2);
        }

        #region ICloneable members

        public object Clone()
        {
            return Copy();
        }

        #endregion ICloneable members

        #region ICopyable members

        public override object Copy()
        {
            var o = new MoneyDTO();
            // Only an empty currency string skips copying; the result then has a null currency and
            // a zero amount, even if Amount was non-zero. A null currency is not equal to "", so
            // it is copied along with the amount.
            if (Currency != "")
            {
                o.Currency = Currency;
                o.Amount = Amount;
            }
            return o;
        }

        #endregion ICopyable members

        #region IClearable members

        public virtual void Clear()
        {
            Currency = null;
            Amount = decimal.Zero;
        }

        #endregion IClearable members

    }

}
