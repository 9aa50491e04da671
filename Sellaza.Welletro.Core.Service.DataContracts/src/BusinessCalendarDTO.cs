/*
 * Carries a named business calendar over the data contract. It holds archive and delete flags, a
 * year, a country string and the owning mandator's Guid, plus the Name and Id it inherits from
 * NamedDTO. Each setter calls the inherited NotifyPropertyChanged only on an actual change. Clear,
 * CopyFrom, Equals and GetHashCode each walk the same seven values in the same order. A field
 * added to the class must be added to all four, or copies will not compare equal and hashes will
 * not match Equals.
 */
using System;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class BusinessCalendarDTO : NamedDTO
    {
        private bool isArchivedField;
        private bool isDeletedField;
        /// <summary>
        /// A plain int with no range check. It is 0 after Clear or when the member is left out of a
        /// payload.
        /// </summary>
        private int yearField;
        /// <summary>
        /// A free-form string; no format is checked here.
        /// </summary>
        private string countryField;
        /// <summary>
        /// Non-nullable, so the absence of a mandator can only be expressed as Guid.Empty.
        /// </summary>
        private Guid mandatorField;

        #region Getter, Setter

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public bool IsArchived
        {
            get
            {
                return this.isArchivedField;
            }
            set
            {
                if ((this.isArchivedField.Equals(value) != true))
                {
                    this.isArchivedField = value;
                    this.NotifyPropertyChanged("IsArchived");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public bool IsDeleted
        {
            get
            {
                return this.isDeletedField;
            }
            set
            {
                if ((this.isDeletedField.Equals(value) != true))
                {
                    this.isDeletedField = value;
                    this.NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public int Year
        {
            get
            {
                return this.yearField;
            }
            set
            {
                if ((this.yearField.Equals(value) != true))
                {
                    this.yearField = value;
                    this.NotifyPropertyChanged("Year");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string Country
        {
            get
            {
                return this.countryField;
            }
            set
            {
                if ((string.Equals(this.countryField, value) != true))
                {
                    this.countryField = value;
                    this.NotifyPropertyChanged("Country");
                }
            }
        }

        /// <summary>
        /// Gets or sets the Mandator Id of the <see cref="BusinessCalendarDTO"/>.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public Guid MandatorId
        {
            // The only required member of this class: a payload without MandatorId fails to
            // deserialize, while every other member may be omitted.
            get
            {
                return this.mandatorField;
            }
            set
            {
                if ((this.mandatorField.Equals(value) != true))
                {
                    this.mandatorField = value;
                    this.NotifyPropertyChanged("MandatorId");
                }
            }
        }

        #endregion

        #region Helper(s)

        /// <summary>
        /// Clear this DTO and set default values.
        /// </summary>
        public virtual void Clear()
        {
            this.Id = default(Guid);
            this.IsArchived = false;
            this.IsDeleted = false;
            // Name belongs to the NamedDTO base and is reset together with this class's own
            // fields.
            this.Name = string.Empty;
            this.Year = default(int);
            this.Country = string.Empty;
            // Guid.Empty is the same value a newly created instance holds.
            this.MandatorId = Guid.Empty;
        }

        /// <summary>
        /// Copy the values of the passed <see cref="BusinessCalendarDTO"/> to this instance.
        /// </summary>
        /// <param name="otherBusinessCalendarDTO"></param>
        /// <returns></returns>
        public virtual BusinessCalendarDTO CopyFrom(BusinessCalendarDTO otherBusinessCalendarDTO)
        {
            // A null argument throws NullReferenceException before anything is copied. Setters
            // notify only for fields that differ.
            this.Id = otherBusinessCalendarDTO.Id;
            this.IsArchived = otherBusinessCalendarDTO.IsArchived;
            this.IsDeleted = otherBusinessCalendarDTO.IsDeleted;
            this.Name = otherBusinessCalendarDTO.Name;
            this.Year = otherBusinessCalendarDTO.Year;
            this.Country = otherBusinessCalendarDTO.Country;
            this.MandatorId = otherBusinessCalendarDTO.MandatorId;
            // Returns this so the call can be chained.
            return this;
        }

        #endregion
        #region Equals/HashCode



        /// <summary>
        /// Compares all seven values and returns false at the first difference. Name and Country
        /// are compared by ordinal content, and the others by value.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as BusinessCalendarDTO;
            if (other == null) return false;
            if (!Equals(this.Id, other.Id)) return false;
            if (!Equals(this.IsArchived, other.IsArchived)) return false;
            if (!Equals(this.IsDeleted, other.IsDeleted)) return false;
            if (!Equals(this.Name, other.Name)) return false;
            if (!Equals(this.Year, other.Year)) return false;
            if (!Equals(this.Country, other.Country)) return false;
            if (!Equals(this.MandatorId, other.MandatorId)) return false;
            return true;
        }

        /// <summary>
        /// Mixes the seven values into the inherited hash by multiplying by 397 and XORing.
        /// Example: a running hash of 2 and a Name hash of 3 give 2 * 397 = 794, then 794 ^ 3 =
        /// 793. Null strings contribute 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ this.Id.GetHashCode();
            hash = (hash * 397) ^ this.IsArchived.GetHashCode();
            hash = (hash * 397) ^ this.IsDeleted.GetHashCode();
            hash = (hash * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
            hash = (hash * 397) ^ this.Year.GetHashCode();
            hash = (hash * 397) ^ (this.Country != null ? this.Country.GetHashCode() : 0);
            hash = (hash * 397) ^ this.MandatorId.GetHashCode();
            return hash;
        }

        #endregion
    }
}
