using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Defines the data transfer object DocumentItem.
    /// </summary>
    [DataContract]
    public class DocumentItemDTO : IdDTO
    {
        #region Protected Members

        /// <summary>
        /// Called before serialization in order to truncate DateTime.MinValue and DateTime.MaxValue values.
        /// </summary>
        /// <param name="context">Context.</param>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // DateTime == ignores Kind, so both the minimum value and a cleared date are caught
            // here.
            if (validFrom == DateTime.MinValue)
            {
                // Marking the extreme value as UTC keeps the serializer from shifting it by a
                // local offset past the valid range.
                validFrom = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (validFrom == DateTime.MaxValue)
            {
                validFrom = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
            if (validTo == DateTime.MinValue)
            {
                validTo = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (validTo == DateTime.MaxValue)
            {
                validTo = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
        }

        /// <summary>
        /// Called after deserialization in order to restore DateTime.MinValue and DateTime.MaxValue values.
        /// </summary>
        /// <param name="context">Context.</param>
        [OnDeserialized]
        public void OnDeserializing(StreamingContext context)
        {
            // Restores the plain extreme values after deserialization. The test ignores Kind, so
            // any matching tick count is converted.
            if (validFrom == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                validFrom = DateTime.MinValue;
            }
            else if (validFrom == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                validFrom = DateTime.MaxValue;
            }
            if (validTo == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                validTo = DateTime.MinValue;
            }
            else if (validTo == new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc))
            {
                validTo = DateTime.MaxValue;
            }
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the is archived.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the is deleted.
        /// </summary>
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

        /// <summary>
        /// Gets or sets the newer entity id.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid NewerEntity
        {
            get { return newerEntity; }
            set
            {
                if (newerEntity != value)
                {
                    newerEntity = value;
                    NotifyPropertyChanged("NewerEntity");
                }
            }
        }

        /// <summary>
        /// Gets or sets the older entity id.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid OlderEntity
        {
            get { return olderEntity; }
            set
            {
                if (olderEntity != value)
                {
                    olderEntity = value;
                    NotifyPropertyChanged("OlderEntity");
                }
            }
        }

        /// <summary>
        /// Gets or sets the valid from.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime ValidFrom
        {
            get { return validFrom; }
            set
            {
                if (validFrom != value)
                {
                    validFrom = value;
                    NotifyPropertyChanged("ValidFrom");
                }
            }
        }

        /// <summary>
        /// Gets or sets the valid to.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime ValidTo
        {
            get { return validTo; }
            set
            {
                if (validTo != value)
                {
                    validTo = value;
                    NotifyPropertyChanged("ValidTo");
                }
            }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Type
        {
            get { return type; }
            set
            {
                // String != compares contents.
                if (type != value)
                {
                    type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Gets or sets the sequence.
        /// </summary>
        [DataMember(IsRequired = true)]
        public int Sequence
        {
            get { return sequence; }
            set
            {
                // The integer setter notifies only when the number changes.
                if (sequence != value)
                {
                    sequence = value;
                    NotifyPropertyChanged("Sequence");
                }
            }
        }

        /// <summary>
        /// Gets or sets the raw data.
        /// </summary>
        [DataMember(IsRequired = false)]
        public byte[] RawData
        {
            get { return rawData; }
            set
            {
                // The array comparison is by reference.
                if (rawData != value)
                {
                    rawData = value;
                    NotifyPropertyChanged("RawData");
                }
            }
        }

        /// <summary>
        /// Gets or sets the idDocument.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid? DocumentId
        {
            get { return document; }
            set
            {
                // Null and Guid.Empty count as different values here.
                if (document != value)
                {
                    document = value;
                    NotifyPropertyChanged("DocumentId");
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
            // The members return to their defaults. Sequence becomes 0 and RawData becomes null.
            Id = new Guid();
            IsArchived = default(bool);
            IsDeleted = default(bool);
            NewerEntity = new Guid();
            OlderEntity = new Guid();
            ValidFrom = new DateTime();
            ValidTo = new DateTime();
            Type = "";
            Sequence = 0;
            RawData = null;
            // This is set to Guid.Empty, not null, and Equals distinguishes the two.
            DocumentId = Guid.Empty;
        }

        /// <summary>
        /// Copies the data from another DocumentItemDTO instance to this instance
        /// </summary>
        /// <param name="otherDocumentItemDTO">The other DocumentItemDTO instance</param>
        /// <returns>Returns this current DocumentItemDTO instance</returns>
        public virtual DocumentItemDTO CopyFrom(DocumentItemDTO otherDocumentItemDTO)
        {
            Id = otherDocumentItemDTO.Id;
            IsArchived = otherDocumentItemDTO.IsArchived;
            IsDeleted = otherDocumentItemDTO.IsDeleted;
            NewerEntity = otherDocumentItemDTO.NewerEntity;
            OlderEntity = otherDocumentItemDTO.OlderEntity;
            ValidFrom = otherDocumentItemDTO.ValidFrom;
            ValidTo = otherDocumentItemDTO.ValidTo;
            Type = otherDocumentItemDTO.Type;
            Sequence = otherDocumentItemDTO.Sequence;
            // RawData is shared by reference with the source item after the copy.
            RawData = otherDocumentItemDTO.RawData;
            DocumentId = otherDocumentItemDTO.DocumentId;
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
            var otherDocumentItemDTO = obj as DocumentItemDTO;
            if (otherDocumentItemDTO == null) return false;
            // Members are compared with static object.Equals. Arrays compare by reference.
            if (!Equals(Id, otherDocumentItemDTO.Id)) return false;
            if (!Equals(IsArchived, otherDocumentItemDTO.IsArchived)) return false;
            if (!Equals(IsDeleted, otherDocumentItemDTO.IsDeleted)) return false;
            if (!Equals(NewerEntity, otherDocumentItemDTO.NewerEntity)) return false;
            if (!Equals(OlderEntity, otherDocumentItemDTO.OlderEntity)) return false;
            if (!Equals(ValidFrom, otherDocumentItemDTO.ValidFrom)) return false;
            if (!Equals(ValidTo, otherDocumentItemDTO.ValidTo)) return false;
            if (!Equals(Type, otherDocumentItemDTO.Type)) return false;
            if (!Equals(Sequence, otherDocumentItemDTO.Sequence)) return false;
            if (!Equals(RawData, otherDocumentItemDTO.RawData)) return false;
            if (!Equals(DocumentId, otherDocumentItemDTO.DocumentId)) return false;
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
            // Hash seed from the base class. Each step applies (h*397) ^ member and wraps on
            // overflow.
            int hashCode = base.GetHashCode();
            hashCode = (hashCode*397) ^ Id.GetHashCode();
            hashCode = (hashCode*397) ^ IsArchived.GetHashCode();
            hashCode = (hashCode*397) ^ IsDeleted.GetHashCode();
            hashCode = (hashCode*397) ^ NewerEntity.GetHashCode();
            hashCode = (hashCode*397) ^ OlderEntity.GetHashCode();
            hashCode = (hashCode*397) ^ ValidFrom.GetHashCode();
            hashCode = (hashCode*397) ^ ValidTo.GetHashCode();
            hashCode = (hashCode*397) ^ (Type != null ? Type.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ Sequence.GetHashCode();
            hashCode = (hashCode*397) ^ (RawData != null ? RawData.GetHashCode() : 0);
            // A null DocumentId hashes to 0, the same as any other null member.
            hashCode = (hashCode*397) ^ DocumentId.GetHashCode();
            return hashCode;
        }

        #endregion

        #region Private Fields

        private bool isArchived;
        private bool isDeleted;
        private Guid newerEntity;
        private Guid olderEntity;
        private DateTime validFrom;
        private DateTime validTo;
        private string type;
        private int sequence;
        private byte[] rawData;
        private Guid? document;

        #endregion
    }
}
