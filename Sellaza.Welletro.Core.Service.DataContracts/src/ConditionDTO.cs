/*
 * Carries a condition that links a newer and an older entity by Guid over a validity window from
 * ValidFrom to ValidTo, with archive and delete flags and the inherited Id. Setters notify only on
 * real changes. Two serialization callbacks work as a pair on both window dates, which are
 * non-nullable. Before writing, they mark MinValue and MaxValue dates as UTC, and after reading
 * they restore plain DateTime.MinValue or DateTime.MaxValue. Clear, CopyFrom, Equals and
 * GetHashCode each cover the same seven values.
 */
using System;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ConditionDTO : IdDTO
    {
        private bool isArchivedField;
        private bool isDeletedField;
        /// <summary>
        /// Guid.Empty when not set; nothing here checks that the newer and older ids differ.
        /// </summary>
        private Guid newerEntity;
        private Guid olderEntity;
        /// <summary>
        /// Both window ends are non-nullable, so they always carry a date. DateTime.MinValue and
        /// DateTime.MaxValue are the two values the serialization callbacks rewrite.
        /// </summary>
        private DateTime validFrom;
        private DateTime validTo;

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
        public Guid NewerEntity
        {
            get
            {
                return this.newerEntity;
            }
            set
            {
                if ((this.newerEntity.Equals(value) != true))
                {
                    this.newerEntity = value;
                    this.NotifyPropertyChanged("NewerEntity");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public Guid OlderEntity
        {
            get
            {
                return this.olderEntity;
            }
            set
            {
                if ((this.olderEntity.Equals(value) != true))
                {
                    this.olderEntity = value;
                    this.NotifyPropertyChanged("OlderEntity");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public System.DateTime ValidFrom
        {
            get
            {
                return this.validFrom;
            }
            set
            {
                // DateTime equality compares ticks only, so a value that differs just in Kind
                // counts as unchanged and is not stored.
                if ((this.validFrom.Equals(value) != true))
                {
                    this.validFrom = value;
                    this.NotifyPropertyChanged("ValidFrom");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public System.DateTime ValidTo
        {
            get
            {
                return this.validTo;
            }
            set
            {
                if ((this.validTo.Equals(value) != true))
                {
                    this.validTo = value;
                    this.NotifyPropertyChanged("ValidTo");
                }
            }
        }

        #endregion

        #region WCF Hack

        /// <summary>
        /// Before writing, each end holding MinValue or MaxValue ticks, whatever its Kind, is
        /// replaced by the same ticks with Kind Utc. Assigning the fields directly skips the
        /// setters and their notification. Dates in between keep their Kind.
        /// </summary>
        [System.Runtime.Serialization.OnSerializing]
        public void OnSerializing(System.Runtime.Serialization.StreamingContext context)
        {
            if (this.validFrom == DateTime.MinValue)
            {
                this.validFrom = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (this.validFrom == DateTime.MaxValue)
            {
                this.validFrom = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }

            // validTo is checked independently of validFrom, so both ends can be rewritten in the
            // same call.
            if (this.validTo == DateTime.MinValue)
            {
                this.validTo = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (this.validTo == DateTime.MaxValue)
            {
                this.validTo = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// After reading, each end that matches MinValue or MaxValue ticks, whatever its Kind, is
        /// reset to DateTime.MinValue or DateTime.MaxValue with Unspecified Kind. Example: a
        /// ValidTo of DateTime.MaxValue is written as MaxValue ticks in UTC and here becomes
        /// DateTime.MaxValue again.
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        public void OnDeserializing(System.Runtime.Serialization.StreamingContext context)
        {
            if (this.validFrom == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                this.validFrom = DateTime.MinValue;
            }
            else if (this.validFrom == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                this.validFrom = DateTime.MaxValue;
            }

            if (this.validTo == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                this.validTo = DateTime.MinValue;
            }
            else if (this.validTo == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                this.validTo = DateTime.MaxValue;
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
            this.NewerEntity = default(Guid);
            this.OlderEntity = default(Guid);
            // default(DateTime) is DateTime.MinValue, so a cleared condition goes through the
            // MinValue branch of both callbacks.
            this.ValidFrom = default(DateTime);
            this.ValidTo = default(DateTime);
        }

        /// <summary>
        /// Copy the values of the passed <see cref="ConditionDTO"/> to this instance.
        /// </summary>
        /// <param name="otherConditionDTO"></param>
        /// <returns></returns>
        public ConditionDTO CopyFrom(ConditionDTO otherConditionDTO)
        {
            // Unlike Clear, this method is not virtual. A null argument throws
            // NullReferenceException before any field is copied. Each date is copied together with
            // its Kind.
            this.Id = otherConditionDTO.Id;
            this.IsArchived = otherConditionDTO.IsArchived;
            this.IsDeleted = otherConditionDTO.IsDeleted;
            this.NewerEntity = otherConditionDTO.NewerEntity;
            this.OlderEntity = otherConditionDTO.OlderEntity;
            this.ValidFrom = otherConditionDTO.ValidFrom;
            this.ValidTo = otherConditionDTO.ValidTo;
            return this;
        }

        #endregion
        #region Equals/HashCode

        /// <summary>
        /// Compares field by field and stops at the first difference. The DateTime comparisons
        /// ignore Kind, so a condition whose dates OnSerializing marked as Utc still equals an
        /// unmarked copy.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as ConditionDTO;
            if (other == null) return false;
            if (!Equals(this.Id, other.Id)) return false;
            if (!Equals(this.IsArchived, other.IsArchived)) return false;
            if (!Equals(this.IsDeleted, other.IsDeleted)) return false;
            if (!Equals(this.NewerEntity, other.NewerEntity)) return false;
            if (!Equals(this.OlderEntity, other.OlderEntity)) return false;
            if (!Equals(this.ValidFrom, other.ValidFrom)) return false;
            if (!Equals(this.ValidTo, other.ValidTo)) return false;
            return true;
        }

        /// <summary>
        /// Applies the same multiply-by-397-and-XOR mix to the seven values, starting from the
        /// inherited hash. DateTime hashes also ignore Kind, which keeps them consistent with
        /// Equals.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ this.Id.GetHashCode();
            hash = (hash * 397) ^ this.IsArchived.GetHashCode();
            hash = (hash * 397) ^ this.IsDeleted.GetHashCode();
            hash = (hash * 397) ^ this.NewerEntity.GetHashCode();
            hash = (hash * 397) ^ this.OlderEntity.GetHashCode();
            hash = (hash * 397) ^ this.ValidFrom.GetHashCode();
            hash = (hash * 397) ^ this.ValidTo.GetHashCode();
            return hash;
        }

        #endregion
    }
}
