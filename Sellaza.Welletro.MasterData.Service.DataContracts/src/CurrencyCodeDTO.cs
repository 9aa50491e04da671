/*
 * Extends CodeDTO with RoundingFigure and NumberOfDecimalPlaces, both required on the wire and
 * both change-notifying. Field initializers give 0.01 and 2, and Clear restores those same values
 * rather than zero, so a cleared instance matches a fresh one in these two fields. CopyFrom,
 * Equals and GetHashCode run the CodeDTO logic first and then handle the two added fields.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    /// <summary>
    /// Partial data structure holding Currency information
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute]
    public class CurrencyCodeDTO : CodeDTO
    {
        /// <summary>
        /// DataContractSerializer creates instances without running field initializers, so after
        /// deserialization the value comes only from the required message element.
        /// </summary>
        private decimal roundingFigure = 0.01M;
        ///<summary>
        /// RoundingFigure of a given entity
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public decimal RoundingFigure
        {
            get
            {
                return roundingFigure;
            }
            set
            {
                // decimal != compares numerically, so 0.01 and 0.010 count as equal and raise no
                // notification.
                if ((this.roundingFigure != value))
                {
                    this.roundingFigure = value;
                    this.NotifyPropertyChanged("RoundingFigure");
                }
            }
        }

        private int numberOfDecimalPlaces = 2;
        ///<summary>
        /// The number of decimal places for this currencyCode
        ///</summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public int NumberOfDecimalPlaces
        {
            get
            {
                return numberOfDecimalPlaces;
            }
            set
            {
                if ((this.numberOfDecimalPlaces.Equals(value) != true))
                {
                    this.numberOfDecimalPlaces = value;
                    this.NotifyPropertyChanged("NumberOfDecimalPlaces");
                }
            }
        }

        #region State Ops
        public override void Clear()
        {
            base.Clear();
            RoundingFigure = 0.01m;
            NumberOfDecimalPlaces = 2;
        }

        /// <summary>
        /// Overload of the base CopyFrom. Only an argument typed as CurrencyCodeDTO reaches this
        /// version and has the two currency fields copied.
        /// </summary>
        public virtual CurrencyCodeDTO CopyFrom(CurrencyCodeDTO otherCurrencyCodeDTO)
        {
            base.CopyFrom(otherCurrencyCodeDTO);
            RoundingFigure = otherCurrencyCodeDTO.RoundingFigure;
            NumberOfDecimalPlaces = otherCurrencyCodeDTO.NumberOfDecimalPlaces;
            return this;
        }

        #endregion

        #region Object Overrides

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            CurrencyCodeDTO value = obj as CurrencyCodeDTO;
            if (value == null)
            {
                return false;
            }

            if (!base.Equals(obj))
                return false;
            // object.Equals on boxed decimals compares by value, so a different scale, such as
            // 0.01 against 0.010, still counts as equal.
            if (!object.Equals(RoundingFigure, value.RoundingFigure))
                return false;
            if (!object.Equals(NumberOfDecimalPlaces, value.NumberOfDecimalPlaces))
                return false;
            return true;
        }

        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = hash * 397 ^ RoundingFigure.GetHashCode();
            hash = hash * 397 ^ NumberOfDecimalPlaces.GetHashCode();
            return hash;
        }

        #endregion
    }
}
