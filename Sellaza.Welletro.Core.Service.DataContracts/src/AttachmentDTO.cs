/*
 * Carries a file attachment over the data contract. On top of the inherited Id it holds archive
 * and delete flags, a file name, the raw content bytes and a MIME type. Setters call
 * NotifyPropertyChanged only on a real change, and the byte array is compared by reference. Clear
 * resets the fields, CopyFrom overwrites them from another attachment, and Equals and GetHashCode
 * walk the same six values in the same order.
 */
using System;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    [System.Runtime.Serialization.DataContractAttribute()]
    public partial class AttachmentDTO : IdDTO
    {
        private bool isArchivedField;
        private bool isDeletedField;
        private string filenameField;
        /// <summary>
        /// Raw file bytes, held by reference. CopyFrom shares the array with the source, and
        /// editing bytes in place raises no notification.
        /// </summary>
        private byte[] contentField;
        private string mimeTypeField;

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
        public string Filename
        {
            get
            {
                return this.filenameField;
            }
            set
            {
                if ((string.Equals(this.filenameField, value) != true))
                {
                    this.filenameField = value;
                    this.NotifyPropertyChanged("Filename");
                }
            }
        }

        /// <summary>
        /// IsRequired = true means a payload that omits Content fails to deserialize.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public byte[] Content
        {
            get
            {
                return this.contentField;
            }
            set
            {
                // Compares references. Assigning a different array with identical bytes still
                // notifies, while changing bytes inside the current array does not.
                if ((object.ReferenceEquals(this.contentField, value) != true))
                {
                    this.contentField = value;
                    this.NotifyPropertyChanged("Content");
                }
            }
        }

        /// <summary>
        /// Also required on deserialization, like Content.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute(IsRequired = true)]
        public string MimeType
        {
            get
            {
                return this.mimeTypeField;
            }
            set
            {
                // The comparison is ordinal, so MIME types differing only in letter case count as
                // a change.
                if ((string.Equals(this.mimeTypeField, value) != true))
                {
                    this.mimeTypeField = value;
                    this.NotifyPropertyChanged("MimeType");
                }
            }
        }

        #endregion

        #region Helper(s)

        /// <summary>
        /// Clear this DTO and set default values.
        /// </summary>
        public void Clear()
        {
            this.Id = default(Guid);
            this.IsArchived = false;
            this.IsDeleted = false;
            this.Filename = string.Empty;
            // Content becomes null, not an empty array, while the two strings become empty.
            this.Content = null;
            this.MimeType = string.Empty;
        }

        /// <summary>
        /// Copy the values of the passed <see cref="AttachmentDTO"/> to this instance.
        /// </summary>
        /// <param name="otherAttachmentDTO"></param>
        /// <returns></returns>
        public virtual AttachmentDTO CopyFrom(AttachmentDTO otherAttachmentDTO)
        {
            // A null argument throws NullReferenceException before any field is copied. Only
            // fields that differ raise a notification.
            this.Id = otherAttachmentDTO.Id;
            this.IsArchived = otherAttachmentDTO.IsArchived;
            this.IsDeleted = otherAttachmentDTO.IsDeleted;
            this.Filename = otherAttachmentDTO.Filename;
            // Shares the source's byte array instead of copying its bytes.
            this.Content = otherAttachmentDTO.Content;
            this.MimeType = otherAttachmentDTO.MimeType;
            return this;
        }

        #endregion

        /// <summary>
        /// Compares field by field and stops at the first difference; a null or non-AttachmentDTO
        /// argument gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(this, obj)) return true;
            var other = obj as AttachmentDTO;
            if (other == null) return false;
            if (!Equals(this.Id, other.Id)) return false;
            if (!Equals(this.IsArchived, other.IsArchived)) return false;
            if (!Equals(this.IsDeleted, other.IsDeleted)) return false;
            if (!Equals(this.Filename, other.Filename)) return false;
            // object.Equals on arrays compares references, so two attachments with equal bytes in
            // separate arrays are not equal.
            if (!Equals(this.Content, other.Content)) return false;
            if (!Equals(this.MimeType, other.MimeType)) return false;
            return true;
        }

        /// <summary>
        /// Starts from the inherited hash and, for each value in Equals' order, multiplies by 397
        /// and XORs in that value's hash. Null strings and a null Content contribute 0.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            hash = (hash * 397) ^ this.Id.GetHashCode();
            hash = (hash * 397) ^ this.IsArchived.GetHashCode();
            hash = (hash * 397) ^ this.IsDeleted.GetHashCode();
            hash = (hash * 397) ^ (this.Filename != null ? this.Filename.GetHashCode() : 0);
            // An array's hash is reference-based, which matches the reference comparison in
            // Equals.
            hash = (hash * 397) ^ (this.Content != null ? this.Content.GetHashCode() : 0);
            hash = (hash * 397) ^ (this.MimeType != null ? this.MimeType.GetHashCode() : 0);
            return hash;
        }
    }
}
