/*
 * Holds a security profile as a serializable data contract whose setters raise
 * NotifyPropertyChanged only when a value really changes. Clear resets it to a blank state and
 * CopyFrom overwrites it from another instance, both through the setters, so each changed property
 * raises its own notification. EntityChangeRequest is left as it is by Clear and CopyFrom. Equals
 * and GetHashCode look only at Id, the two flags, Name, Description, the order and the two system
 * flags, so CreatedAt and ModifiedAt do not affect equality.
 */
namespace Sellaza.Welletro.Core.Service.DataContracts
{
    using Common.DataContracts;
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Only members marked DataMember take part in serialization, so the private fields below are
    /// written and read through their properties.
    /// </summary>
    [DataContract]
    public class SecurityProfileDTO : NamedDTO
    {
        /// <summary>
        /// Changed only through EntityChangeRequest; Clear and CopyFrom never touch it, so it
        /// survives a reset or a copy.
        /// </summary>
        private EntityChangeRequestDTO entityChangeRequest;
        private bool isArchived;
        private bool isDeleted;
        private string description;
        /// <summary>
        /// Plain int with no range check; Clear sets it back to 0.
        /// </summary>
        private int systemSecurityProfileOrder;
        private bool isSystemDefined;
        private bool useBySecurityRelationSetter;
        /// <summary>
        /// CreatedAt
        /// </summary>
        private DateTime createdAt;

        /// <summary>
        /// ModifiedAt
        /// </summary>
        private DateTime modifiedAt;

        [DataMember(IsRequired = false)]
        public EntityChangeRequestDTO EntityChangeRequest
        {
            get
            {
                return this.entityChangeRequest;
            }
            set
            {
                // A value that compares equal under != to the one held is ignored, so assigning
                // the same value again raises no notification.
                if (entityChangeRequest != value)
                {
                    entityChangeRequest = value;
                    this.NotifyPropertyChanged("EntityChangeRequest");
                }
            }
        }        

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
        public string Description
        {
            get
            {
                return this.description;
            }

            set
            {
                // String != compares content, so an equal string from another instance raises no
                // notification; null and an empty string still count as different values.
                if (this.description != value)
                {
                    this.description = value;
                    this.NotifyPropertyChanged("Description");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public int SystemSecurityProfileOrder
        {
            get
            {
                return this.systemSecurityProfileOrder;
            }

            set
            {
                if (this.systemSecurityProfileOrder != value)
                {
                    this.systemSecurityProfileOrder = value;
                    this.NotifyPropertyChanged("SystemSecurityProfileOrder");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public bool IsSystemDefined
        {
            get
            {
                return this.isSystemDefined;
            }

            set
            {
                if (this.isSystemDefined != value)
                {
                    this.isSystemDefined = value;
                    this.NotifyPropertyChanged("IsSystemDefined");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public bool UseBySecurityRelationSetter
        {
            get
            {
                return this.useBySecurityRelationSetter;
            }

            set
            {
                if (this.useBySecurityRelationSetter != value)
                {
                    this.useBySecurityRelationSetter = value;
                    this.NotifyPropertyChanged("UseBySecurityRelationSetter");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public DateTime CreatedAt
        {
            get
            {
                return this.createdAt;
            }
            set
            {
                // DateTime != compares ticks only, so a value that differs only in Kind is not
                // stored and raises no notification.
                if (createdAt != value)
                {
                    createdAt = value;
                    NotifyPropertyChanged("CreatedAt");
                }
            }
        }

        [DataMember(IsRequired = false)]
        public DateTime ModifiedAt
        {
            get
            {
                return this.modifiedAt;
            }
            set
            {
                if (modifiedAt != value)
                {
                    modifiedAt = value;
                    NotifyPropertyChanged("ModifiedAt");
                }
            }
        }

        /// <summary>
        /// Works through the setters, so only properties whose value actually changes raise
        /// notifications. Description becomes an empty string rather than null, so a cleared
        /// profile does not Equal one whose Description is still null.
        /// </summary>
        public virtual void Clear()
        {
            this.Id = Guid.Empty;
            this.IsArchived = false;
            this.IsDeleted = false;
            this.Name = "";
            this.Description = "";
            this.SystemSecurityProfileOrder = 0;
            this.IsSystemDefined = false;
            this.UseBySecurityRelationSetter = false;
            this.CreatedAt = DateTime.MinValue;
            this.ModifiedAt = DateTime.MinValue;
        }

        /// <summary>
        /// Copies property by property through the setters and returns this so calls can be
        /// chained. A null source throws NullReferenceException on the first read, before anything
        /// is changed.
        /// </summary>
        public virtual SecurityProfileDTO CopyFrom(SecurityProfileDTO source)
        {
            this.Id = source.Id;
            this.IsArchived = source.IsArchived;
            this.IsDeleted = source.IsDeleted;
            this.Name = source.Name;
            this.Description = source.Description;
            this.SystemSecurityProfileOrder = source.SystemSecurityProfileOrder;
            this.IsSystemDefined = source.IsSystemDefined;
            this.UseBySecurityRelationSetter = source.UseBySecurityRelationSetter;
            this.CreatedAt = source.CreatedAt;
            this.ModifiedAt = source.ModifiedAt;

            return this;
        }

        /// <summary>
        /// The same reference returns true at once. A null or non-SecurityProfileDTO argument fails
        /// the as-cast and gives false, while a subclass instance passes it. object.Equals boxes
        /// the value types, compares strings by content and treats two nulls as equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (object.ReferenceEquals(this, obj)) return true;

            SecurityProfileDTO other = obj as SecurityProfileDTO;
            if (other == null) return false;

            if (!object.Equals(this.Id, other.Id)) return false;
            if (!object.Equals(this.IsArchived, other.IsArchived)) return false;
            if (!object.Equals(this.IsDeleted, other.IsDeleted)) return false;
            if (!object.Equals(this.Name, other.Name)) return false;
            if (!object.Equals(this.Description, other.Description)) return false;
            if (!object.Equals(this.SystemSecurityProfileOrder, other.SystemSecurityProfileOrder)) return false;
            if (!object.Equals(this.IsSystemDefined, other.IsSystemDefined)) return false;
            if (!object.Equals(this.UseBySecurityRelationSetter, other.UseBySecurityRelationSetter)) return false;
            
            return true;
        }

        public override int GetHashCode()
        {
            unchecked
            {
                // unchecked lets the multiply by 397 wrap on overflow instead of throwing. Each
                // step multiplies the running value by 397 and XORs in the next field's hash; for
                // example, a running value of 2 meeting IsArchived true gives 2*397 ^ 1 = 795.
                int result = base.GetHashCode();

                result = (result * 397) ^ this.Id.GetHashCode();
                result = (result * 397) ^ this.IsArchived.GetHashCode();
                result = (result * 397) ^ this.IsDeleted.GetHashCode();
                // Null strings add 0 instead of throwing.
                result = (result * 397) ^ (this.Name != null ? this.Name.GetHashCode() : 0);
                result = (result * 397) ^ (this.Description != null ? this.Description.GetHashCode() : 0);
                result = (result * 397) ^ this.SystemSecurityProfileOrder.GetHashCode();
                result = (result * 397) ^ this.IsSystemDefined.GetHashCode();
                result = (result * 397) ^ this.UseBySecurityRelationSetter.GetHashCode();

                return result;
            }
        }
    }
}
