/*
 * Holds one domain for transport: the Id and Name inherited from the base type plus archived,
 * deleted, active and system flags. It follows the same pattern as CodeDTO. Each setter calls
 * NotifyPropertyChanged only on a real change, and Clear and CopyFrom assign through those
 * setters. Equals and GetHashCode cover the same six values.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class DomainDTO : NamedDTO
    {
        private bool isArchived;

        /// <summary>
        /// Optional on the wire: a message may leave out IsArchived or IsDeleted, and these then
        /// stay false.
        /// </summary>
        [DataMember(IsRequired = false)]
        public bool IsArchived
        {
            get
            {
                return isArchived;
            }
            set
            {
                if (isArchived != value) /* optimization */
                {
                    isArchived = value;
                    NotifyPropertyChanged("IsArchived");
                }
            }
        }

        private bool isDeleted;

        [DataMember(IsRequired = false)]
        public bool IsDeleted
        {
            get
            {
                return isDeleted;
            }
            set
            {
                if (isDeleted != value) /* optimization */
                {
                    isDeleted = value;
                    NotifyPropertyChanged("IsDeleted");
                }
            }
        }

        private bool isActive;

        /// <summary>
        /// Required: deserialization fails if IsActive or IsSystemDomain is missing from the
        /// message.
        /// </summary>
        [DataMember(IsRequired = true)]
        public bool IsActive
        {
            get
            {
                return isActive;
            }
            set
            {
                if (isActive != value) /* optimization */
                {
                    isActive = value;
                    NotifyPropertyChanged("IsActive");
                }
            }
        }

        private bool isSystemDomain;

        [DataMember(IsRequired = true)]
        public bool IsSystemDomain
        {
            get
            {
                return isSystemDomain;
            }
            set
            {
                if (isSystemDomain != value) /* optimization */
                {
                    isSystemDomain = value;
                    NotifyPropertyChanged("IsSystemDomain");
                }
            }
        }

        #region State Ops
        /// <summary>
        /// Virtual so subclasses can extend it. Id goes to the empty Guid and every flag to false,
        /// and Name becomes an empty string rather than null.
        /// </summary>
        public virtual void Clear()
        {
            Id = default(Guid);
            IsArchived = false;
            IsDeleted = false;
            Name = "";
            IsActive = false;
            IsSystemDomain = false;
        }

        /// <summary>
        /// Copies through the setters, so only changed fields notify, and returns this so calls can
        /// chain. A null argument throws on its first read.
        /// </summary>
        public virtual DomainDTO CopyFrom(DomainDTO otherDomainDTO)
        {
            Id = otherDomainDTO.Id;
            IsArchived = otherDomainDTO.IsArchived;
            IsDeleted = otherDomainDTO.IsDeleted;
            Name = otherDomainDTO.Name;
            IsActive = otherDomainDTO.IsActive;
            IsSystemDomain = otherDomainDTO.IsSystemDomain;
            return this;
        }

        #endregion

        #region Object Overrides

        public override bool Equals(object obj)
        {
            if (this == obj)
            {
                return true;
            }
            // Rejects null and any object that is not a DomainDTO. A subclass instance still
            // passes and is compared on these fields only.
            DomainDTO value = obj as DomainDTO;
            if (value == null)
            {
                return false;
            }

            // Does not call base.Equals; Id and Name are compared directly, and Object.Equals
            // treats two null Names as equal.
            if (!Object.Equals(Id, value.Id))
                return false;
            if (!Object.Equals(IsArchived, value.IsArchived))
                return false;
            if (!Object.Equals(IsDeleted, value.IsDeleted))
                return false;
            if (!Object.Equals(Name, value.Name))
                return false;
            if (!Object.Equals(IsActive, value.IsActive))
                return false;
            if (!Object.Equals(IsSystemDomain, value.IsSystemDomain))
                return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            // Seeds with the base type's hash, then folds in each compared value as (hash * 397) ^
            // fieldHash. Example: seed 2 and a false flag (hash 0) give 794 ^ 0 = 794.
            int hash = base.GetHashCode();
            hash = hash * 397 ^ Id.GetHashCode();
            hash = hash * 397 ^ IsArchived.GetHashCode();
            hash = hash * 397 ^ IsDeleted.GetHashCode();
            // A null Name contributes 0 rather than throwing.
            hash = hash * 397 ^ (Name != null ? Name.GetHashCode() : 0);
            hash = hash * 397 ^ IsActive.GetHashCode();
            hash = hash * 397 ^ IsSystemDomain.GetHashCode();
            return hash;
        }

        #endregion

    }
}
