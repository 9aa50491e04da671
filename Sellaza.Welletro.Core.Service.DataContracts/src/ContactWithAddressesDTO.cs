using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellaza.Welletro.Common.DataContracts;

namespace Sellaza.Welletro.Core.Service.DataContracts
{
    #region Using Directives

    #endregion

    /// <summary>
    ///   Represents a data contract for a <see cref="ContactDTO" /> that contains a list of addresses.
    /// </summary>
    [DataContract]
    public class ContactWithAddressesDTO : DataContractBase
    {
        /// <summary>
        /// The contact dto
        /// </summary>
        private ContactDTO contactDTO = new ContactDTO();

        /// <summary>
        /// The addresses
        /// </summary>
        private List<AddressDTO> addresses = new List<AddressDTO>();

        /// <summary>
        /// Gets or sets the contact dto.
        /// </summary>
        /// <value>The contact dto.</value>
        [DataMember(IsRequired = false)]
        public ContactDTO ContactDTO
        {
            // The field starts as a fresh ContactDTO, so the getter is non-null until null is
            // assigned.
            get => contactDTO;
            set
            {
                // Only replacing the contact instance notifies. Edits inside the existing contact
                // do not.
                if (contactDTO != value)
                {
                    contactDTO = value;
                    NotifyPropertyChanged("ContactDTO");
                }
            }
        }

        /// <summary>
        /// Gets or sets the addresses.
        /// </summary>
        /// <value>The addresses.</value>
        [DataMember(IsRequired = false)]
        public List<AddressDTO> Addresses
        {
            get => addresses;
            set
            {
                // The list starts empty rather than null, but a caller may assign null, and that
                // is stored and notified.
                if (addresses != value)
                {
                    addresses = value;
                    NotifyPropertyChanged("Addresses");
                }
            }
        }
    }
}
