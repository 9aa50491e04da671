using System.Runtime.Serialization;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    /// <summary>
    /// Contains the properties to describe an organization.
    /// </summary>
    [DataContract]
    public class OrganizationDTO : ContactDTO
    {
        #region Private fields

        /// <summary>
        /// uID backs the UID property. Field names never reach the wire because DataMember sits
        /// only on the properties.
        /// </summary>
        private string type;
        private string name;
        private string additionalText;
        private string uID;

        #endregion

        #region Public properties

        /// <summary>
        /// Gets or sets the type of the organization.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string Type
        {
            get
            {
                return this.type;
            }
            set
            {
                if (this.type != value)
                {
                    this.type = value;
                    NotifyPropertyChanged("Type");
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of this organization.
        /// </summary>
        [DataMember(IsRequired = true)]
        public string Name
        {
            get
            {
                return this.name;
            }
            set
            {
                if (this.name != value)
                {
                    this.name = value;
                    NotifyPropertyChanged("Name");
                }
            }
        }

        /// <summary>
        /// Gets or sets the text describing this organziation.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string AdditionalText
        {
            get
            {
                return this.additionalText;
            }
            set
            {
                if (this.additionalText != value)
                {
                    this.additionalText = value;
                    NotifyPropertyChanged("AdditionalText");
                }
            }
        }

        /// <summary>
        /// Gets or sets the UID of this organziation.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string UID
        {
            get
            {
                return this.uID;
            }
            set
            {
                if (this.uID != value)
                {
                    this.uID = value;
                    NotifyPropertyChanged("UID");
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
            // Runs the ContactDTO reset first, then blanks this type's strings to empty rather
            // than null.
            base.Clear();
            Type = string.Empty;
            Name = string.Empty;
            AdditionalText = string.Empty;
            UID = string.Empty;
        }

        /// <summary>
        /// Copies the properties from another instance.
        /// </summary>
        /// <param name="otherOrganizationDTO">The other instance.</param>
        /// <returns>The updated instance.</returns>
        public virtual OrganizationDTO CopyFrom(OrganizationDTO otherOrganizationDTO)
        {
            // Copies ContactDTO members first. The string copies that follow share references,
            // which is harmless because strings are immutable.
            base.CopyFrom(otherOrganizationDTO);
            Type = otherOrganizationDTO.Type;
            Name = otherOrganizationDTO.Name;
            AdditionalText = otherOrganizationDTO.AdditionalText;
            UID = otherOrganizationDTO.UID;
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
            var other = obj as OrganizationDTO;
            if (other == null) return false;
            // The base comparison runs before the four strings, so ContactDTO differences are
            // found first.
            if (!base.Equals(obj)) return false;
            if (!Equals(Type, other.Type)) return false;
            if (!Equals(Name, other.Name)) return false;
            if (!Equals(AdditionalText, other.AdditionalText)) return false;
            if (!Equals(UID, other.UID)) return false;
            return true;
        }

        /// <summary>
        /// The hash code is a properties hash combination.
        /// </summary>
        /// <returns>Hashcode for use e.g. in a dictionary.</returns>
        public override int GetHashCode()
        {
            int hash = base.GetHashCode();
            // Null strings contribute 0 at their position, so two instances with the same strings
            // in the same places hash the same way.
            hash = hash * 397 ^ (Type != null ? Type.GetHashCode() : 0);
            hash = hash * 397 ^ (Name != null ? Name.GetHashCode() : 0);
            hash = hash * 397 ^ (AdditionalText != null ? AdditionalText.GetHashCode() : 0);
            hash = hash * 397 ^ (UID != null ? UID.GetHashCode() : 0);
            return hash;
        }

        #endregion
    }
}
