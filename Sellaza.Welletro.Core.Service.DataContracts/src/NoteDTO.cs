using System.Runtime.Serialization;
using System;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Contains the properties to describe a note.
    /// </summary>
    [DataContract]
    public class NoteDTO : IdDTO
    {
        #region Private fields

        private bool isArchived;
        private bool isDeleted;
        private string text;
        private Guid contact;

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
        /// Gets or sets the text of this entity.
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

        /// <summary>
        /// Gets or sets the contact of this entity by id.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Guid ContactId
        {
            // ContactId is required on the wire, but Guid.Empty passes the requirement and is the
            // value Clear sets.
            get
            {
                return this.contact;
            }
            set
            {
                if (this.contact != value)
                {
                    this.contact = value;
                    NotifyPropertyChanged("ContactId");
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Initializes the properties to its default values.
        /// </summary>
        public virtual void Clear()
        {
            // new Guid() equals Guid.Empty, so a cleared note has an empty Id and ContactId.
            this.Id = new Guid();
            this.IsArchived = false;
            this.IsDeleted = false;
            this.Text = string.Empty;
            this.ContactId = Guid.Empty;
        }

        /// <summary>
        /// Copies the properties from another instance.
        /// </summary>
        /// <param name="otherNoteDTO">The other instance.</param>
        /// <returns>The updated instance.</returns>
        public virtual NoteDTO CopyFrom(NoteDTO otherNoteDTO)
        {
            // A null source throws NullReferenceException at the first read, before anything has
            // been changed.
            Id = otherNoteDTO.Id;
            IsArchived = otherNoteDTO.IsArchived;
            IsDeleted = otherNoteDTO.IsDeleted;
            Text = otherNoteDTO.Text;
            ContactId = otherNoteDTO.ContactId;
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
            var other = obj as NoteDTO;
            if (other == null) return false;
            if (!Equals(Id, other.Id)) return false;
            if (!Equals(IsArchived, other.IsArchived)) return false;
            if (!Equals(IsDeleted, other.IsDeleted)) return false;
            // Static Equals on strings is value-based and ordinal, and null equals only null.
            if (!Equals(Text, other.Text)) return false;
            if (!Equals(ContactId, other.ContactId)) return false;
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
            // Null text contributes 0, so null text and text that hashes to 0 combine the same
            // way.
            hash = hash * 397 ^ (Text != null ? Text.GetHashCode() : 0);
            hash = hash * 397 ^ ContactId.GetHashCode();
            return hash;
        }

        #endregion
    }
}
