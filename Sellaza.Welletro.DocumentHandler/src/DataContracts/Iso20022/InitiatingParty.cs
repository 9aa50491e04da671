using System;
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Parent class of MessageRecipient. Both share the copy logic in the internal Clone(source,
    /// target).
    /// </summary>
    [Serializable]
    public class InitiatingParty
    {
        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Country in which a person resides (the place of a person's home). In the case of a company, it is 
        /// the country from which the affairs of that company are directed.
        /// </summary>
        public string CountryOfResidence { get; set; }
        /// <summary>
        /// Abstract type. The instance is an OrganizationIdentification or a PrivateIdentification,
        /// and Clone keeps that subtype.
        /// </summary>
        public PartyIdentification Id { get; set; }
        /// <summary>
        /// Specifies other contact details of the initiating party.
        /// </summary>
        public NameOther ContactDetails { get; set; }

        public InitiatingParty Clone()
        {
            var clone = new InitiatingParty();
            Clone(this, clone);
            return clone;
        }
        /// <summary>
        /// Null source or target does nothing. A null Id or ContactDetails on the source leaves the
        /// target's value untouched rather than clearing it.
        /// </summary>
        internal void Clone(InitiatingParty source, InitiatingParty target)
        {
            if (source == null)
                return;
            if (target == null)
                return;
            target.Name = source.Name;
            target.CountryOfResidence = source.CountryOfResidence;
            if (source.Id != null)
                target.Id = source.Id.Clone();
            if(source.ContactDetails != null)
                target.ContactDetails = source.ContactDetails.Clone();
        }
    }

    /// <summary>
    /// Set of elements used to provide further details to the recipient party information.
    /// </summary>
    [Serializable]
    public class MessageRecipient : InitiatingParty
    {
        /// <summary>
        /// Specifies the destination of the message.
        /// </summary>
        public PostalAddress Address { get; set; }
        /// <summary>
        /// Unstructured name of the contact.
        /// </summary>
        public string ContactDetailsName { get; set; }
        /// <summary>
        /// Specifies other contact details.
        /// </summary>
        public string ContactDetailsOther { get; set; }

        /// <summary>
        /// Hides the base Clone. Through an InitiatingParty reference the base version runs and the
        /// clone is only an InitiatingParty.
        /// </summary>
        public new MessageRecipient Clone()
        {
            var target = new MessageRecipient();
            // Copies the inherited party fields first, then the recipient's own fields below.
            Clone(this, target);
            if(Address != null)
                target.Address = Address.Clone();
            target.ContactDetailsName = ContactDetailsName;
            target.ContactDetailsOther = ContactDetailsOther;
            return target;
        }
    }
}
