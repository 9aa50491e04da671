using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Contains the properties to describe a non-working day.
    /// </summary>
    [DataContract]
    public class NonWorkingDayDTO : IdDTO
    {
        #region Private fields

        private bool isArchived;
        private bool isDeleted;
        private DateTime date;
        private string text;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets a value indicating whether the entity is archived.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsArchived
        {
            get
            {
                return this.isArchived;
            }
            set
            {
                if (this.isArchived != value)
                {
                    this.isArchived = value;
                    NotifyPropertyChanged("IsArchived");
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the entity is deleted.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsDeleted
        {
            get
            {
                return this.isDeleted;
            }
            set
            {
                if (this.isDeleted != value)
                {
                    this.isDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        /// <summary>
        /// Gets or sets the date for this NonWorkingDay.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime Date
        {
            get
            {
                return this.date;
            }

            set
            {
                if (this.date != value)
                {
                    this.date = value;
                    NotifyPropertyChanged("Date");
                }
            }
        }

        /// <summary>
        /// Gets or sets the text for this NonWorkingDay.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Text
        {
            get
            {
                return this.text;
            }
            set
            {
                if (this.text != value)
                {
                    this.text = value;
                    NotifyPropertyChanged("Text");
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Is executed before a serialization.
        /// </summary>
        /// <param name="context">Specifies the source and destination for serialized streams.</param>
        /// <remarks>
        /// Workaround for non jurisdiction aware database contexts. In this case the value DateTime.MinValue is not serialized correctly by DataContractSerializer.
        /// </remarks>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // DateTime is not nullable here, so the default value (MinValue) is always rewritten
            // to its Utc form before writing. A cleared instance is therefore always affected.
            if (this.date == DateTime.MinValue)
            {
                // The field is set directly, so no change notification fires and this instance
                // keeps the Utc-kind value after serialization.
                this.date = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else
            {
                if (this.date == DateTime.MaxValue)
                {
                    this.date = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
                }
            }
        }

        /// <summary>
        /// Is executed after a deserialization.
        /// </summary>
        /// <param name="context">Specifies the source and destination for serialized streams.</param>
        /// <remarks>
        /// Workaround for non jurisdiction aware database contexts. In this case the value DateTime.MinValue is not serialized correctly by DataContractSerializer.
        /// </remarks>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // Comparison by ticks means any received MinValue, whatever its Kind, is restored as
            // an Unspecified MinValue.
            if (this.date == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                this.date = DateTime.MinValue;
            }
            else
            {
                if (this.date == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
                {
                    this.date = DateTime.MaxValue;
                }
            }
        }

        /// <summary>
        /// Initializes the properties to its default values.
        /// </summary>
        public virtual void Clear()
        {
            this.Id = new Guid();
            this.IsArchived = false;
            this.IsDeleted = false;
            // default(DateTime) is DateTime.MinValue, which is exactly the value the serialization
            // hooks rewrite.
            this.Date = default(DateTime);
            // Clear uses an empty string, not null, and Equals treats the two as different.
            this.Text = String.Empty;
        }

        /// <summary>
        /// Copies the properties from another instance.
        /// </summary>
        /// <param name="otherNonWorkingDayDTO">The other instance.</param>
        /// <returns>The updated instance.</returns>
        public virtual NonWorkingDayDTO CopyFrom(NonWorkingDayDTO otherNonWorkingDayDTO)
        {
            Id = otherNonWorkingDayDTO.Id;
            IsArchived = otherNonWorkingDayDTO.IsArchived;
            IsDeleted = otherNonWorkingDayDTO.IsDeleted;
            Date = otherNonWorkingDayDTO.Date;
            Text = otherNonWorkingDayDTO.Text;
            return this;
        }

        /// <summary>
        /// Compares an instance with another instance to find out whether they are equal.
        /// </summary>
        /// <param name="obj">The other instance.</param>
        /// <returns>Boolean that indicates if both instances are equal.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as NonWorkingDayDTO;
            if (other == null) return false;
            if (!Equals(Id, other.Id)) return false;
            if (!Equals(IsArchived, other.IsArchived)) return false;
            if (!Equals(IsDeleted, other.IsDeleted)) return false;
            // Dates compare by ticks only, so two days with equal ticks but different Kind count
            // as equal.
            if (!Equals(Date, other.Date)) return false;
            if (!Equals(Text, other.Text)) return false;
            return true;
        }

        /// <summary>
        /// The hash code is a properties hash combination.
        /// </summary>
        /// <returns>Hashcode for use e.g. in a dictionary.</returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = hash * 397 ^ Id.GetHashCode();
            hash = hash * 397 ^ IsArchived.GetHashCode();
            hash = hash * 397 ^ IsDeleted.GetHashCode();
            // DateTime hashing ignores Kind as well, which keeps the hash consistent with Equals
            // for the date.
            hash = hash * 397 ^ Date.GetHashCode();
            hash = hash * 397 ^ (Text != null ? Text.GetHashCode() : 0);
            return hash;
        }

        #endregion
    }
}
