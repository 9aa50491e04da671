/*
 * Carries a security role, archive and delete flags plus a description on top of NamedDTO, as a
 * data contract whose setters raise NotifyPropertyChanged only when a value actually changes.
 * Clear and CopyFrom both work through those setters. Equals and GetHashCode use the same five
 * properties that CopyFrom copies.
 */
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts {
    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public class SecurityRoleDTO : NamedDTO {
        #region Properties
        private bool isArchived;
        private bool isDeleted;
        private string description;

        [DataMember(IsRequired = false)]
        public bool IsArchived {
            get {
                return this.isArchived;
            }

            set {
                // Unchanged values are dropped here, so a repeated assignment raises no second
                // notification.
                if (this.isArchived != value) {
                    this.isArchived = value;
                    this.NotifyPropertyChanged("IsArchived");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public bool IsDeleted {
            get {
                return this.isDeleted;
            }

            set {
                if (this.isDeleted != value) {
                    this.isDeleted = value;
                    this.NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public string Description {
            get {
                return this.description;
            }

            set {
                if (this.description != value) {
                    this.description = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }
        #endregion Properties

        #region Operation(s)
        /// <summary>
        /// Description ends as an empty string, not null, so a cleared role does not Equal one
        /// whose Description is still null.
        /// </summary>
        public virtual void Clear() {
            this.Id = Guid.Empty;
            this.IsArchived = false;
            this.IsDeleted = false;
            this.Name = "";
            this.Description = "";
        }

        /// <summary>
        /// Reads each property of the argument, so a null argument throws NullReferenceException.
        /// Returns this so the call can be chained.
        /// </summary>
        public virtual SecurityRoleDTO CopyFrom(SecurityRoleDTO otherSecurityRightDTO) {
            this.Id = otherSecurityRightDTO.Id;
            this.IsArchived = otherSecurityRightDTO.IsArchived;
            this.IsDeleted = otherSecurityRightDTO.IsDeleted;
            this.Name = otherSecurityRightDTO.Name;
            this.Description = otherSecurityRightDTO.Description;

            return this;
        }
        #endregion Operation(s)

        /// <summary>
        /// The type check uses as, so subclass instances can match. object.Equals treats two null
        /// strings as equal and compares other strings by content.
        /// </summary>
        public override bool Equals(object obj) {
            if (object.ReferenceEquals(this, obj)) return true;

            SecurityRoleDTO other = obj as SecurityRoleDTO;
            if (other == null) return false;

            if (!object.Equals(this.Id, other.Id)) return false;
            if (!object.Equals(this.IsArchived, other.IsArchived)) return false;
            if (!object.Equals(this.IsDeleted, other.IsDeleted)) return false;
            if (!object.Equals(this.Name, other.Name)) return false;
            if (!object.Equals(this.Description, other.Description)) return false;

            return true;
        }

        public override int GetHashCode() {
            unchecked {
                // unchecked lets the multiply by 397 wrap on overflow. Null strings add 0 to the
                // running value.
                int result = base.GetHashCode();

                result = (result * 397) ^ this.Id.GetHashCode();
                result = (result * 397) ^ this.IsArchived.GetHashCode();
                result = (result * 397) ^ this.IsDeleted.GetHashCode();
                result = (result * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
                result = (result * 397) ^ (this.Description != null ? this.Description.GetHashCode() : 0);
                
                return result;
            }
        }
    }
}
