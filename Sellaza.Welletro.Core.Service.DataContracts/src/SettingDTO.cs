/*
 * Carries one setting as a data contract with change-notifying setters: a category and a
 * properties string, optionally tied to a user and a mandator through nullable Guids. Clear and
 * CopyFrom go through the setters, so each real change raises NotifyPropertyChanged. Equals and
 * GetHashCode cover the same seven properties that CopyFrom copies.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
    using Common.DataContracts;
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class SettingDTO : IdDTO
    {
        private bool isArchived;
        private bool isDeleted;
        /// <summary>
        /// Category
        /// </summary>
        private string category;

        /// <summary>
        /// Properties
        /// </summary>
        private string properties;

        /// <summary>
        /// Null means no id is set. Clear assigns Guid.Empty rather than null, so after Clear
        /// HasValue is true for both ids.
        /// </summary>
        private Nullable<System.Guid> user;
        private Nullable<System.Guid> mandator;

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
                    this.NotifyPropertyChanged("IsArchived");
                }
            }
        }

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
                    this.NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string Category
        {
            get
            {
                return this.category;
            }
            set
            {
                if (this.category != value)
                {
                    category = value;
                    NotifyPropertyChanged("Category");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string Properties
        {
            get
            {
                return this.properties;
            }
            set
            {
                if (properties != value)
                {
                    properties = value;
                    NotifyPropertyChanged("Properties");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public System.Nullable<System.Guid> UserId
        {
            get
            {
                return this.user;
            }
            set
            {
                // Lifted != on Guid? treats null and Guid.Empty as different, so going from null
                // to Guid.Empty stores the value and raises a notification.
                if (user != value)
                {
                    user = value;
                    NotifyPropertyChanged("UserId");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public System.Nullable<System.Guid> MandatorId
        {
            get
            {
                return this.mandator;
            }
            set
            {
                if (mandator != value)
                {
                    mandator = value;
                    NotifyPropertyChanged("MandatorId");
                }
            }
        }

        public virtual void Clear()
        {
            this.Id = Guid.Empty;
            this.IsArchived = false;
            this.IsDeleted = false;
            // Category and Properties become empty strings rather than null, which Equals treats
            // as a different value from null.
            this.Category = "";
            this.Properties = "";
            // Assigns Guid.Empty, not null. An instance cleared this way does not Equal one whose
            // UserId and MandatorId are null, because nullable equality keeps null apart from
            // Guid.Empty.
            this.UserId = Guid.Empty;
            this.MandatorId = Guid.Empty;
        }

        /// <summary>
        /// A null argument throws NullReferenceException on the first read. The method returns this
        /// for chaining.
        /// </summary>
        public virtual SettingDTO CopyFrom(SettingDTO otherSettingDTO)
        {
            this.Id = otherSettingDTO.Id;
            this.IsArchived = otherSettingDTO.IsArchived;
            this.IsDeleted = otherSettingDTO.IsDeleted;
            this.Category = otherSettingDTO.Category;
            this.Properties = otherSettingDTO.Properties;
            this.UserId = otherSettingDTO.UserId;
            this.MandatorId = otherSettingDTO.MandatorId;

            return this;
        }

        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj)) return true;

            SettingDTO other = obj as SettingDTO;
            if (other == null) return false;

            if (!object.Equals(this.Id, other.Id)) return false;
            if (!object.Equals(this.IsArchived, other.IsArchived)) return false;
            if (!object.Equals(this.IsDeleted, other.IsDeleted)) return false;
            if (!object.Equals(this.Category, other.Category)) return false;
            if (!object.Equals(this.Properties, other.Properties)) return false;
            // Boxing a null Guid? gives a null reference, so two null ids compare equal and a null
            // id never equals a Guid.Empty id.
            if (!object.Equals(this.UserId, other.UserId)) return false;
            if (!object.Equals(this.MandatorId, other.MandatorId)) return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply by 397 wrap instead of throwing on overflow.
                int result = base.GetHashCode();

                result = (result * 397) ^ this.Id.GetHashCode();
                result = (result * 397) ^ this.IsArchived.GetHashCode();
                result = (result * 397) ^ this.IsDeleted.GetHashCode();
                result = (result * 397) ^ (this.Category != null ? this.Category.GetHashCode() : 0);
                result = (result * 397) ^ (this.Properties != null ? this.Properties.GetHashCode() : 0);
                // Nullable.GetHashCode returns 0 for a null id instead of throwing.
                result = (result * 397) ^ this.UserId.GetHashCode();
                result = (result * 397) ^ this.MandatorId.GetHashCode();

                return result;
            }
        }
    }
}
