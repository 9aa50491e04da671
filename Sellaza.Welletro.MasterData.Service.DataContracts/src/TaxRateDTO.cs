/*
 * Holds one tax rate entry on top of the IdDTO identity: the VatCodeId it belongs to, the date it
 * is valid from, the decimal rate, and archived and deleted flags. Each setter calls
 * NotifyPropertyChanged only when the value changes, and Clear and CopyFrom assign through those
 * setters. Equals first defers to the base type and then compares the five fields declared here.
 * GetHashCode starts from the base hash and mixes in the fields.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class TaxRateDTO : IdDTO
    {
        private Guid vatCodeId;
        /// <summary>
        /// Plain DataMember without IsRequired, so each member here may be absent from a message
        /// and then keeps its default value.
        /// </summary>
        [DataMember]
        public Guid VatCodeId
        {
            get
            {
                return vatCodeId;
            }
            set
            {
                if (value != vatCodeId) /* optimization */
                {
                    vatCodeId = value;
                    NotifyPropertyChanged("VatCodeId");
                }
            }
        }

        private DateTime validFrom;
        [DataMember]
        public DateTime ValidFrom
        {
            get
            {
                return validFrom;
            }
            set
            {
                // DateTime != compares ticks only, so the same instant with a different Kind
                // counts as unchanged and raises no notification.
                if (value != validFrom) /* optimization */
                {
                    validFrom = value;
                    NotifyPropertyChanged("ValidFrom");
                }
            }
        }

        private decimal rate;
        [DataMember]
        public decimal Rate
        {
            get
            {
                return rate;
            }
            set
            {
                // decimal != compares numerically, so 1.5 and 1.50 are treated as the same rate.
                if (value != rate) /* optimization */
                {
                    rate = value;
                    NotifyPropertyChanged("Rate");
                }
            }
        }

        private bool isArchived;
        [DataMember]
        public bool IsArchived
        {
            get
            {
                return isArchived;
            }
            set
            {
                if (value != isArchived) /* optimization */
                {
                    isArchived = value;
                    NotifyPropertyChanged("IsArchived");
                }
            }
        }

        private bool isDeleted;
        [DataMember]
        public bool IsDeleted
        {
            get
            {
                return isDeleted;
            }
            set
            {
                if (value != isDeleted) /* optimization */
                {
                    isDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Not virtual, so a subclass can hide it but cannot override it. Only fields that were not
        /// already at their reset values raise a notification.
        /// </summary>
        public void Clear()
        {
            Id = Guid.Empty; VatCodeId = Guid.Empty; ValidFrom = default(DateTime); Rate = 0; IsArchived = false; IsDeleted = false; ;
        }

        /// <summary>
        /// Copies the identity and all five fields through the setters and returns this. A null src
        /// throws on its first read.
        /// </summary>
        public virtual TaxRateDTO CopyFrom(TaxRateDTO src)
        {
            Id = src.Id;
            VatCodeId = src.VatCodeId;
            ValidFrom = src.ValidFrom;
            Rate = src.Rate;
            IsArchived = src.IsArchived;
            IsDeleted = src.IsDeleted;
            return this;
        }

        #region Object Overrides

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            TaxRateDTO value = obj as TaxRateDTO;
            if (value == null)
            {
                return false;
            }

            // The base Equals checks the inherited members. The fields declared here are then
            // compared with their typed Equals, which avoids boxing.
            if (!base.Equals(obj))
                return false;
            if (!VatCodeId.Equals(value.VatCodeId))
                return false;
            if (!ValidFrom.Equals(value.ValidFrom))
                return false;
            if (!Rate.Equals(value.Rate))
                return false;
            if (!IsArchived.Equals(value.IsArchived))
                return false;
            if (!IsDeleted.Equals(value.IsDeleted))
                return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            // Each step computes (hash * 397) ^ fieldHash. Example: seed 3 and IsArchived true
            // (hash 1) give 1191 ^ 1 = 1190.
            int hash = base.GetHashCode();
            hash = hash * 397 ^ Id.GetHashCode();
            hash = hash * 397 ^ IsArchived.GetHashCode();
            hash = hash * 397 ^ IsDeleted.GetHashCode();
            hash = hash * 397 ^ VatCodeId.GetHashCode();
            hash = hash * 397 ^ ValidFrom.GetHashCode();
            hash = hash * 397 ^ Rate.GetHashCode();
            hash = hash * 397 ^ ValidFrom.GetHashCode();
            return hash;
        }

        #endregion

    }
}
