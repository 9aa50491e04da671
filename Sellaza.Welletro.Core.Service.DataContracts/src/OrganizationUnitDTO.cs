using System.Runtime.Serialization;
using System;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Contains the properties to describe an organization unit.
    /// </summary>
    [DataContract]
    public class OrganizationUnitDTO : OrganizationDTO
    {
        /// <summary>
        /// Guid.Empty means the unit has no parent organization. Being optional on the wire, a
        /// missing element also leaves Guid.Empty.
        /// </summary>
        private Guid parentOrganization;

        #region Public properties

        /// <summary>
        /// Gets or sets the parent organization of the organization unit or Guid.Empty if the unit has no parent organization.
        /// </summary>
        [DataMember(IsRequired = false)]
        public Guid ParentOrganizationId
        {
            get
            {
                return this.parentOrganization;
            }
            set
            {
                if (this.parentOrganization != value)
                {
                    this.parentOrganization = value;
                    NotifyPropertyChanged("ParentOrganizationId");
                }
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Initializes the properties to its default values.
        /// </summary>
        public override void Clear()
        {
            // The OrganizationDTO reset, and through it ContactDTO, runs before the parent id is
            // cleared.
            base.Clear();
            ParentOrganizationId = Guid.Empty;
        }

        /// <summary>
        /// Copies the properties from another instance.
        /// </summary>
        /// <param name="otherOrganizationUnitDTO">The other instance.</param>
        /// <returns>The updated instance.</returns>
        public virtual OrganizationUnitDTO CopyFrom(OrganizationUnitDTO otherOrganizationUnitDTO)
        {
            // Copies all OrganizationDTO and ContactDTO members through the base overload first,
            // then the parent id.
            base.CopyFrom(otherOrganizationUnitDTO);
            ParentOrganizationId = otherOrganizationUnitDTO.ParentOrganizationId;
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
            var other = obj as OrganizationUnitDTO;
            if (other == null) return false;
            // The organization-level members are compared before the parent id, so a unit equals
            // another only if both levels match.
            if (!base.Equals(obj)) return false;
            if (!Equals(ParentOrganizationId, other.ParentOrganizationId)) return false;
            return true;
        }

        /// <summary>
        /// The hash code is a properties hash combination.
        /// </summary>
        /// <returns>Hashcode for use e.g. in a dictionary.</returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            // The parent id is the last hash step. Guid.Empty hashes to 0, so a unit without a
            // parent adds just the shift by 397.
            hash = hash * 397 ^ ParentOrganizationId.GetHashCode();
            return hash;
        }

        #endregion
    }
}
