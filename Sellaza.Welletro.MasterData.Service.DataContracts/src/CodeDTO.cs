/*
 * Holds one code entry for transport: a Value inside a Domain, active, system, archived and
 * deleted flags, and an Id from the base type. Each setter calls NotifyPropertyChanged only when
 * the assignment changes the stored value. Clear and CopyFrom assign through those setters, so
 * they notify only for the fields they alter. Derived codes extend both by calling the base
 * version first. Equals compares the same seven values that GetHashCode folds together.
 */
using System;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    [DataContract]
    public class CodeDTO : IdDTO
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

        private string valuePrivate;
        /// <summary>
        /// Required: deserialization fails when Value, Domain, IsActive or IsSystemCode is missing
        /// from the message.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Value
        {
            get
            {
                return valuePrivate;
            }
            set
            {
                // String != compares content, so assigning an equal string taken from elsewhere
                // raises no notification.
                if (valuePrivate != value) /* optimization */
                {
                    valuePrivate = value;
                    NotifyPropertyChanged("Value");
                }
            }
        }

        private string domain;
        [DataMember(IsRequired = true)]
        public string Domain
        {
            get
            {
                return domain;
            }
            set
            {
                if (domain != value) /* optimization */
                {
                    domain = value;
                    NotifyPropertyChanged("Domain");
                }
            }
        }

        private bool isActive;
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

        private bool isSystemCode;
        [DataMember(IsRequired = true)]
        public bool IsSystemCode
        {
            get
            {
                return isSystemCode;
            }
            set
            {
                if (isSystemCode != value) /* optimization */
                {
                    isSystemCode = value;
                    NotifyPropertyChanged("IsSystemCode");
                }
            }
        }

        #region State Ops
        /// <summary>
        /// Virtual so subclasses can reset their own fields after this call. Value and Domain
        /// become empty strings rather than null, so a cleared instance does not Equal a newly
        /// constructed one.
        /// </summary>
        public virtual void Clear()
        {
            Id = default(Guid);
            IsArchived = false;
            IsDeleted = false;
            Value = "";
            Domain = string.Empty;
            IsActive = false;
            IsSystemCode = false;
        }

        /// <summary>
        /// Returns this so calls can chain; a null argument throws on its first read.
        /// </summary>
        public virtual CodeDTO CopyFrom(CodeDTO otherCodeDTO)
        {
            Id = otherCodeDTO.Id;
            IsArchived = otherCodeDTO.IsArchived;
            IsDeleted = otherCodeDTO.IsDeleted;
            Value = otherCodeDTO.Value;
            Domain = otherCodeDTO.Domain;
            IsActive = otherCodeDTO.IsActive;
            IsSystemCode = otherCodeDTO.IsSystemCode;
            return this;
        }

        #endregion

        #region Object Overrides

        public override bool Equals(object obj)
        {
            // obj is typed object, so == here is reference identity.
            if (this == obj)
            {
                return true;
            }
            // as turns both null and a non-CodeDTO argument into null; a subclass instance passes
            // and is compared on these fields only.
            CodeDTO value = obj as CodeDTO;
            if (value == null)
            {
                return false;
            }

            // Static Object.Equals tolerates null, so two null Values or two null Domains compare
            // equal.
            if (!Object.Equals(Id, value.Id))
                return false;
            if (!Object.Equals(IsArchived, value.IsArchived))
                return false;
            if (!Object.Equals(IsDeleted, value.IsDeleted))
                return false;
            if (!Object.Equals(Value, value.Value))
                return false;
            if (!Object.Equals(Domain, value.Domain))
                return false;
            if (!Object.Equals(IsActive, value.IsActive))
                return false;
            if (!Object.Equals(IsSystemCode, value.IsSystemCode))
                return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            // Starts from the base hash; each step is (hash * 397) ^ fieldHash and wraps on
            // overflow in the default unchecked context. Example: hash 1 and IsArchived true (hash
            // 1) give 397 ^ 1 = 396.
            int hash = base.GetHashCode();
            hash = hash * 397 ^ Id.GetHashCode();
            hash = hash * 397 ^ IsArchived.GetHashCode();
            hash = hash * 397 ^ IsDeleted.GetHashCode();
            // Null strings contribute 0 instead of throwing.
            hash = hash * 397 ^ (Value != null ? Value.GetHashCode() : 0);
            hash = hash * 397 ^ (Domain != null ? Domain.GetHashCode() : 0);
            hash = hash * 397 ^ IsActive.GetHashCode();
            hash = hash * 397 ^ IsSystemCode.GetHashCode();
            return hash;
        }

        #endregion

    }
}
