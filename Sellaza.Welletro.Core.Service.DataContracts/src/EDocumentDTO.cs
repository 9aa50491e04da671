using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Defines the data transfer object EDocument.
    /// </summary>
    [DataContract]
    public class EDocumentDTO : IdDTO
    {
        #region Protected Members

        /// <summary>
        /// Called before serialization in order to truncate DateTime.MinValue and DateTime.MaxValue values.
        /// </summary>
        /// <param name="context">Context.</param>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // The comparison ignores Kind, so a zero or maximum CreationDate is caught whatever
            // its Kind.
            if (creationDate == DateTime.MinValue)
            {
                // Re-marked as UTC so serialization does not apply a local offset to the extreme
                // value.
                creationDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (creationDate == DateTime.MaxValue)
            {
                creationDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
            // ImportDate gets the same treatment, independently of CreationDate.
            if (importDate == DateTime.MinValue)
            {
                importDate = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (importDate == DateTime.MaxValue)
            {
                importDate = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Called after deserialization in order to restore DateTime.MinValue and DateTime.MaxValue values.
        /// </summary>
        /// <param name="context">Context.</param>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // After deserialization, extreme tick values are turned back into the plain constants,
            // which have Kind Unspecified.
            if (creationDate == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                creationDate = DateTime.MinValue;
            }
            else if (creationDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                creationDate = DateTime.MaxValue;
            }
            // Same restoration for ImportDate.
            if (importDate == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                importDate = DateTime.MinValue;
            }
            else if (importDate == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                importDate = DateTime.MaxValue;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the external document id.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string ExternalDocumentId
        {
            get { return externalDocumentId; }
            set
            {
                // String != compares contents.
                if (externalDocumentId != value)
                {
                    externalDocumentId = value;
                    NotifyPropertyChanged("ExternalDocumentId");
                }
            }
        }

        /// <summary>
        /// Gets or sets the subject.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Subject
        {
            get { return subject; }
            set
            {
                if (subject != value)
                {
                    subject = value;
                    NotifyPropertyChanged("Subject");
                }
            }
        }

        /// <summary>
        /// Gets or sets the creation date.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime CreationDate
        {
            get { return creationDate; }
            set
            {
                // DateTime != ignores Kind, so an equal instant with a different Kind does not
                // notify.
                if (creationDate != value)
                {
                    creationDate = value;
                    NotifyPropertyChanged("CreationDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the import date.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime ImportDate
        {
            get { return importDate; }
            set
            {
                if (importDate != value)
                {
                    importDate = value;
                    NotifyPropertyChanged("ImportDate");
                }
            }
        }

        /// <summary>
        /// Gets or sets the eDocument type.
        /// </summary>
        [DataMember(IsRequired = false)]
        public EDocumentTypes EDocumentType
        {
            get { return eDocumentType; }
            set
            {
                // Enum values compare by their underlying number.
                if (eDocumentType != value)
                {
                    eDocumentType = value;
                    NotifyPropertyChanged("EDocumentType");
                }
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Clears all data in the current instance
        /// </summary>
        public virtual void Clear()
        {
            // Clear resets the id, both strings to empty, both dates to zero ticks, and the type
            // to EDocumentTypes.None.
            Id = new Guid();
            ExternalDocumentId = string.Empty;
            Subject = string.Empty;
            // Zero ticks equals DateTime.MinValue, so OnSerializing converts a cleared date as
            // well.
            CreationDate = new DateTime();
            ImportDate = new DateTime();
            EDocumentType = EDocumentTypes.None;
        }

        /// <summary>
        /// Copies the data from another EDocumentDTO instance to this instance
        /// </summary>
        /// <param name="otherEDocumentDTO">The other EDocumentDTO instance</param>
        /// <returns>Returns this current EDocumentDTO instance</returns>
        public virtual EDocumentDTO CopyFrom(EDocumentDTO otherEDocumentDTO)
        {
            // Copied member by member through the setters.
            Id = otherEDocumentDTO.Id;
            ExternalDocumentId = otherEDocumentDTO.ExternalDocumentId;
            Subject = otherEDocumentDTO.Subject;
            CreationDate = otherEDocumentDTO.CreationDate;
            ImportDate = otherEDocumentDTO.ImportDate;
            EDocumentType = otherEDocumentDTO.EDocumentType;
            return this;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current.</param>
        /// <returns>Returns true if the data in the objects are equal, otherwise returns false.</returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var otherXDocumentDTO = obj as EDocumentDTO;
            if (otherXDocumentDTO == null) return false;
            // The base comparison runs before the local members, so both must agree.
            if (!base.Equals(obj)) return false;
            // Id is compared again here in addition to whatever the base comparison covers.
            if (!Equals(Id, otherXDocumentDTO.Id)) return false;
            if (!Equals(ExternalDocumentId, otherXDocumentDTO.ExternalDocumentId)) return false;
            if (!Equals(Subject, otherXDocumentDTO.Subject)) return false;
            if (!Equals(CreationDate, otherXDocumentDTO.CreationDate)) return false;
            if (!Equals(ImportDate, otherXDocumentDTO.ImportDate)) return false;
            if (!Equals(EDocumentType, otherXDocumentDTO.EDocumentType)) return false;
            return true;
        }

        /// <summary>
        /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
        /// </summary>
        /// <returns>
        /// A hash code for the current <see cref="T:System.Object"/>.
        /// </returns>
        public override int GetHashCode()
        {
            // The base hash is the seed. Each member is folded in as (h*397) ^ memberHash,
            // wrapping on overflow.
            int hashCode = base.GetHashCode();
            hashCode = (hashCode*397) ^ Id.GetHashCode();
            // Null strings contribute 0.
            hashCode = (hashCode*397) ^ (ExternalDocumentId != null ? ExternalDocumentId.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (Subject != null ? Subject.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ CreationDate.GetHashCode();
            hashCode = (hashCode*397) ^ ImportDate.GetHashCode();
            hashCode = (hashCode*397) ^ EDocumentType.GetHashCode();
            return hashCode;
        }

        #endregion

        #region Private Fields

        private string externalDocumentId;
        private string subject;
        private DateTime creationDate;
        private DateTime importDate;
        private EDocumentTypes eDocumentType;

        #endregion
    }
}
