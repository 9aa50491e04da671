using System.Runtime.Serialization;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Contains the properties to describe a person of an organization.
    /// </summary>
    [DataContract]
    public class OrganizationPersonDTO : PersonDTO
    {
        #region Public methods

        /// <summary>
        /// Initializes the properties to its default values.
        /// </summary>
        public override void Clear()
        {
            // Does nothing beyond PersonDTO, because this type adds no members of its own.
            base.Clear();
        }

        /// <summary>
        /// Copies the properties from another instance.
        /// </summary>
        /// <param name="otherOrganizationPersonDTO">The other instance.</param>
        /// <returns>The updated instance.</returns>
        public virtual OrganizationPersonDTO CopyFrom(OrganizationPersonDTO otherOrganizationPersonDTO)
        {
            // Only the PersonDTO members are copied. Any member added here must also be copied
            // here, and added to Clear, Equals and GetHashCode.
            base.CopyFrom(otherOrganizationPersonDTO);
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
            // Requires an OrganizationPersonDTO, so a plain PersonDTO with equal members is not
            // equal to this instance. The reverse comparison depends on PersonDTO's own type
            // check.
            var other = obj as OrganizationPersonDTO;
            if (other == null) return false;
            if (!base.Equals(obj)) return false;
            return true;
        }

        /// <summary>
        /// The hash code is a properties hash combination.
        /// </summary>
        /// <returns>Hashcode for use e.g. in a dictionary.</returns>
        public override int GetHashCode()
        {
            // With no own members, the hash is exactly the PersonDTO hash.
            return base.GetHashCode();
        }

        #endregion
    }
}
