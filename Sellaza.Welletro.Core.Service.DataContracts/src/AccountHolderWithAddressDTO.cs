using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Directives

    using Sellaza.Welletro.Common.DataContracts;

    #endregion Using Directives

    /// <summary>
    /// Represents a data contract for <see cref="AccountHolderWithAddressDTO"/>.
    /// </summary>
    /// <seealso cref="Sellaza.Welletro.Common.DataContracts.IdDTO" />
    [DataContract]
    [KnownType(typeof(PersonDTO))]
    [XmlInclude(typeof(PersonDTO))]
    [KnownType(typeof(OrganizationDTO))]
    [XmlInclude(typeof(OrganizationDTO))]
    public class AccountHolderWithAddressDTO : IdDTO
    {
        /// <summary>
        /// The account holder
        /// </summary>
        private AccountHolderDTO accountHolder = new AccountHolderDTO();

        /// <summary>
        /// The postal address
        /// </summary>
        private PostalAddressDTO postalAddress = new PostalAddressDTO();

        /// <summary>
        /// The contact
        /// </summary>
        private ContactDTO contact = new ContactDTO();

        /// <summary>
        /// Gets or sets the account holder.
        /// </summary>
        /// <value>The account holder.</value>
        [DataMember(IsRequired = false)]
        public AccountHolderDTO AccountHolder
        {
            // The getter never returns null unless a caller assigns null, because the field starts
            // out as a fresh instance.
            get
            {
                return this.accountHolder;
            }

            set
            {
                // Comparison is by reference unless AccountHolderDTO overloads the operator, so
                // assigning an equal but distinct instance still raises a change notification.
                if (this.accountHolder != value)
                {
                    this.accountHolder = value;

                    // Listeners see the new value, because the field is assigned before the
                    // notification is raised.
                    this.NotifyPropertyChanged("AccountHolder");
                }
            }
        }

        /// <summary>
        /// Gets or sets the postal address.
        /// </summary>
        /// <value>The postal address.</value>
        [DataMember(IsRequired = false)]
        public PostalAddressDTO PostalAddress
        {
            get
            {
                return this.postalAddress;
            }

            set
            {
                // Assigning null is allowed and raises a notification. After that, readers must
                // handle a null address.
                if (this.postalAddress != value)
                {
                    this.postalAddress = value;

                    this.NotifyPropertyChanged("PostalAddress");
                }
            }
        }

        /// <summary>
        /// Gets or sets the contact.
        /// </summary>
        /// <value>The contact.</value>
        [DataMember(IsRequired = false)]
        public ContactDTO Contact
        {
            get
            {
                return this.contact;
            }

            set
            {
                // As with the other members, this is a reference comparison. Mutating the existing
                // ContactDTO in place does not raise a notification from this object.
                if (this.contact != value)
                {
                    this.contact = value;

                    this.NotifyPropertyChanged("Contact");
                }
            }
        }
    }
}
