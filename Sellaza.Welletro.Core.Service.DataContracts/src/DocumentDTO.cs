using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Defines the data transfer object Document.
    /// </summary>
    [DataContract]
    public class DocumentDTO : IdDTO
    {
        #region Protected Members

        /// <summary>
        /// Called before serialization in order to truncate DateTime.MinValue and DateTime.MaxValue values.
        /// </summary>
        /// <param name="context">Context.</param>
        [OnSerializing]
        public void OnSerializing(StreamingContext context)
        {
            // DateTime == compares ticks only and ignores Kind, so this matches the minimum value
            // whatever its Kind is.
            if (validFrom == DateTime.MinValue)
            {
                // The same instant is re-marked as UTC so the serializer writes it without
                // applying a local time-zone offset. An offset at the extremes of the range would
                // fall outside the valid dates.
                validFrom = new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc);
            }
            else if (validFrom == DateTime.MaxValue)
            {
                validFrom = new DateTime(DateTime.MaxValue.Ticks, DateTimeKind.Utc);
            }
            // The same extreme-value handling is applied to each date member. ValidTo is checked
            // independently of ValidFrom.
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
            // The comparison ignores Kind, so any minimum or maximum tick value read from the wire
            // is restored. The plain constants carry Kind Unspecified.
            if (validFrom == new DateTime(DateTime.MinValue.Ticks, DateTimeKind.Utc))
            {
                // This runs after deserialization ([OnDeserialized]), so it overwrites the value
                // the serializer produced.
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
                // Boolean setters notify only on an actual change.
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
                // DateTime != compares ticks only, so changing just the Kind of an equal instant
                // does not notify.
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
        /// Gets or sets the created at.
        /// </summary>
        [DataMember(IsRequired = false)]
        public DateTime CreatedAt
        {
            get { return createdAt; }
            set
            {
                if (createdAt != value)
                {
                    createdAt = value;
                    NotifyPropertyChanged("CreatedAt");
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
                if (type != value)
                {
                    type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Title
        {
            get { return title; }
            set
            {
                if (title != value)
                {
                    title = value;
                    NotifyPropertyChanged("Title");
                }
            }
        }

        /// <summary>
        /// Gets or sets the header.
        /// </summary>
        [DataMember(IsRequired = false)]
        public byte[] Header
        {
            get { return header; }
            set
            {
                // Arrays are compared by reference here, so replacing an array with an
                // equal-content copy still notifies.
                if (header != value)
                {
                    header = value;
                    NotifyPropertyChanged("Header");
                }
            }
        }

        /// <summary>
        /// Gets or sets the trailer.
        /// </summary>
        [DataMember(IsRequired = false)]
        public byte[] Trailer
        {
            get { return trailer; }
            set
            {
                if (trailer != value)
                {
                    trailer = value;
                    NotifyPropertyChanged("Trailer");
                }
            }
        }

        /// <summary>
        /// Gets or sets the original document.
        /// </summary>
        [DataMember(IsRequired = false)]
        public byte[] OriginalDocument
        {
            get { return originalDocument; }
            set
            {
                if (originalDocument != value)
                {
                    originalDocument = value;
                    NotifyPropertyChanged("OriginalDocument");
                }
            }
        }

        /// <summary>
        /// Gets or sets the is processed.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsProcessed
        {
            get { return isProcessed; }
            set
            {
                if (isProcessed != value)
                {
                    isProcessed = value;
                    NotifyPropertyChanged("IsProcessed");
                }
            }
        }

        /// <summary>
        /// Gets or sets the is exported.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsExported
        {
            get { return isExported; }
            set
            {
                if (isExported != value)
                {
                    isExported = value;
                    NotifyPropertyChanged("IsExported");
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
            // The members are reset to their defaults: an empty Guid, false, and a zero DateTime
            // (which equals DateTime.MinValue). Strings become empty strings and the byte arrays
            // become null.
            Id = new Guid();
            IsArchived = default(bool);
            IsDeleted = default(bool);
            NewerEntity = new Guid();
            OlderEntity = new Guid();
            // new DateTime() has the same ticks as DateTime.MinValue, so OnSerializing handles a
            // cleared date like any minimum value.
            ValidFrom = new DateTime();
            ValidTo = new DateTime();
            // Type and Title are marked IsRequired, so they become empty strings rather than null
            // to keep a value present.
            Type = "";
            Title = "";
            Header = null;
            Trailer = null;
            OriginalDocument = null;
            IsProcessed = default(bool);
            IsExported = default(bool);
        }

        /// <summary>
        /// Copies the data from another DocumentDTO instance to this instance
        /// </summary>
        /// <param name="otherDocumentDTO">The other DocumentDTO instance</param>
        /// <returns>Returns this current DocumentDTO instance</returns>
        public virtual DocumentDTO CopyFrom(DocumentDTO otherDocumentDTO)
        {
            // Members are copied one by one through their setters, so each value that differs
            // raises a notification.
            Id = otherDocumentDTO.Id;
            IsArchived = otherDocumentDTO.IsArchived;
            IsDeleted = otherDocumentDTO.IsDeleted;
            NewerEntity = otherDocumentDTO.NewerEntity;
            OlderEntity = otherDocumentDTO.OlderEntity;
            ValidFrom = otherDocumentDTO.ValidFrom;
            ValidTo = otherDocumentDTO.ValidTo;
            CreatedAt = otherDocumentDTO.CreatedAt;
            Type = otherDocumentDTO.Type;
            Title = otherDocumentDTO.Title;
            // The byte arrays are assigned by reference, so both objects then share the same array
            // contents.
            Header = otherDocumentDTO.Header;
            Trailer = otherDocumentDTO.Trailer;
            OriginalDocument = otherDocumentDTO.OriginalDocument;
            IsProcessed = otherDocumentDTO.IsProcessed;
            IsExported = otherDocumentDTO.IsExported;
            return this;
        }

        /// <summary>
        /// Determines whether the specified <see cref="T:System.Object"/> is equal to the current <see cref="T:System.Object"/>.
        /// </summary>
        /// <param name="obj">The object to compare with the current.</param>
        /// <returns>Returns true if the data in the objects are equal, otherwise returns false.</returns>
        public override bool Equals(object obj)
        {
            // The same instance is treated as equal at once, before any member comparisons.
            if (ReferenceEquals(this, obj)) return true;
            var otherDocumentDTO = obj as DocumentDTO;
            if (otherDocumentDTO == null) return false;
            // Each member is compared with static object.Equals, which handles nulls on either
            // side.
            if (!Equals(Id, otherDocumentDTO.Id)) return false;
            if (!Equals(IsArchived, otherDocumentDTO.IsArchived)) return false;
            if (!Equals(IsDeleted, otherDocumentDTO.IsDeleted)) return false;
            if (!Equals(NewerEntity, otherDocumentDTO.NewerEntity)) return false;
            if (!Equals(OlderEntity, otherDocumentDTO.OlderEntity)) return false;
            if (!Equals(ValidFrom, otherDocumentDTO.ValidFrom)) return false;
            if (!Equals(ValidTo, otherDocumentDTO.ValidTo)) return false;
            if (!Equals(Type, otherDocumentDTO.Type)) return false;
            if (!Equals(Title, otherDocumentDTO.Title)) return false;
            // For byte arrays object.Equals compares references, so two documents are equal here
            // only if they hold the same array instances.
            if (!Equals(Header, otherDocumentDTO.Header)) return false;
            if (!Equals(Trailer, otherDocumentDTO.Trailer)) return false;
            if (!Equals(OriginalDocument, otherDocumentDTO.OriginalDocument)) return false;
            if (!Equals(IsProcessed, otherDocumentDTO.IsProcessed)) return false;
            if (!Equals(IsExported, otherDocumentDTO.IsExported)) return false;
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
            // The base hash is the starting seed before the members are mixed in.
            int hashCode = base.GetHashCode();
            hashCode = (hashCode*397) ^ Id.GetHashCode();
            hashCode = (hashCode*397) ^ IsArchived.GetHashCode();
            hashCode = (hashCode*397) ^ IsDeleted.GetHashCode();
            hashCode = (hashCode*397) ^ NewerEntity.GetHashCode();
            hashCode = (hashCode*397) ^ OlderEntity.GetHashCode();
            hashCode = (hashCode*397) ^ ValidFrom.GetHashCode();
            hashCode = (hashCode*397) ^ ValidTo.GetHashCode();
            hashCode = (hashCode*397) ^ (Type != null ? Type.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (Title != null ? Title.GetHashCode() : 0);
            // The array hash is based on identity, which matches the reference comparison used in
            // Equals.
            hashCode = (hashCode*397) ^ (Header != null ? Header.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (Trailer != null ? Trailer.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ (OriginalDocument != null ? OriginalDocument.GetHashCode() : 0);
            hashCode = (hashCode*397) ^ IsProcessed.GetHashCode();
            hashCode = (hashCode*397) ^ IsExported.GetHashCode();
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
        private DateTime createdAt;
        private string type;
        private string title;
        private byte[] header;
        private byte[] trailer;
        private byte[] originalDocument;
        private bool isProcessed;
        private bool isExported;

        #endregion
    }
}
