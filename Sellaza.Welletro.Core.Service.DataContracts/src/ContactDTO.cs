/*
 * Carries a contact's core data over the data contract. It holds archive and delete flags, a short
 * name, a comment, a language string and an optional mandator Guid, plus the inherited Id. Setters
 * call NotifyPropertyChanged only when the value changes. Clear resets the fields, CopyFrom
 * overwrites them from another contact, and Equals and GetHashCode walk the same seven values in
 * the same order.
 */
using System;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class ContactDTO : IdDTO
    {
        private bool isArchivedField;
        private bool isDeletedField;
        private string shortNameField;
        private string commentField;
        /// <summary>
        /// A free-form string; no format is checked here.
        /// </summary>
        private string languageField;
        /// <summary>
        /// Nullable, so null means no mandator is set. The setter's change check and Equals both
        /// treat null as different from Guid.Empty.
        /// </summary>
        private Nullable<Guid> mandatorField;
     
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

        /// <summary>
        /// Optional on the wire; it stays false when the member is omitted.
        /// </summary>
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
        public string ShortName
        {
            get
            {
                return this.shortNameField;
            }
            set
            {
                // Ordinal comparison that treats two nulls as equal, so replacing null with an
                // empty string counts as a change.
                if ((string.Equals(this.shortNameField, value) != true))
                {
                    this.shortNameField = value;
                    this.NotifyPropertyChanged("ShortName");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string Comment
        {
            get
            {
                return this.commentField;
            }
            set
            {
                if ((string.Equals(this.commentField, value) != true))
                {
                    this.commentField = value;
                    this.NotifyPropertyChanged("Comment");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public string Language
        {
            get
            {
                return this.languageField;
            }
            set
            {
                if ((string.Equals(this.languageField, value) != true))
                {
                    this.languageField = value;
                    this.NotifyPropertyChanged("Language");
                }
            }
        }

        /// <summary>
        /// Gets or sets the mandator id of the <see cref="ContactDTO"/>.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = false)]
        public Nullable<Guid> MandatorId
        {
            get
            {
                return this.mandatorField;
            }
            set
            {
                // Nullable equality: two nulls are equal, and null against Guid.Empty counts as a
                // change that notifies.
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
            // The three strings become empty rather than null.
            this.ShortName = string.Empty;
            this.Comment = string.Empty;
            this.Language = string.Empty;
            // Sets Guid.Empty, not null. A cleared contact therefore has HasValue true and does
            // not equal a contact whose MandatorId is null.
            this.MandatorId = Guid.Empty;
        }

        /// <summary>
        /// Copy the values of the passed <see cref="ContactDTO"/> to this instance.
        /// </summary>
        /// <param name="otherContactDTO"></param>
        /// <returns></returns>
        public virtual ContactDTO CopyFrom(ContactDTO otherContactDTO)
        {
            // A null argument throws NullReferenceException before any field is copied; only
            // fields that differ notify.
            this.Id = otherContactDTO.Id;
            this.IsArchived = otherContactDTO.IsArchived;
            this.IsDeleted = otherContactDTO.IsDeleted;
            this.ShortName = otherContactDTO.ShortName;
            this.Comment = otherContactDTO.Comment;
            this.Language = otherContactDTO.Language;
            // Copies the nullable as it is, so null stays distinct from Guid.Empty.
            this.MandatorId = otherContactDTO.MandatorId;
            return this;
        }

        #endregion
        #region Equals/HashCode

        /// <summary>
        /// Compares all seven values and stops at the first difference. The strings are compared by
        /// ordinal content, and MandatorId as a nullable for which two nulls are equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as ContactDTO;
            if (other == null) return false;
            if (!Equals(this.Id, other.Id)) return false;
            if (!Equals(this.IsArchived, other.IsArchived)) return false;
            if (!Equals(this.IsDeleted, other.IsDeleted)) return false;
            if (!Equals(this.ShortName, other.ShortName)) return false;
            if (!Equals(this.Comment, other.Comment)) return false;
            if (!Equals(this.Language, other.Language)) return false;
            if (!Equals(this.MandatorId, other.MandatorId)) return false;
            return true;
        }

        /// <summary>
        /// Starts from the inherited hash and folds in each value by multiplying by 397 and XORing.
        /// Null strings contribute 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ this.Id.GetHashCode();
            hash = (hash * 397) ^ this.IsArchived.GetHashCode();
            hash = (hash * 397) ^ this.IsDeleted.GetHashCode();
            hash = (hash * 397) ^ (this.ShortName != null ? this.ShortName.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.Comment != null ? this.Comment.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.Language != null ? this.Language.GetHashCode() : 0);
            // A null Nullable hashes to 0, and so does Guid.Empty. Null and Guid.Empty therefore
            // add the same amount here even though Equals tells them apart.
            hash = (hash * 397) ^ this.MandatorId.GetHashCode();
            return hash;
        }

        #endregion
    }
}
