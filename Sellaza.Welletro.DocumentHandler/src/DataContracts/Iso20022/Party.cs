using System;
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Like InitiatingParty but with a postal address. It is a separate class, not a subclass.
    /// </summary>
    [Serializable]
    public class Party
    {
        /// <summary>
        /// Name by which a party is known and which is usually used to identify that party.
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Country in which a person resides (the place of a person's home). In the case of a company, 
        /// it is the country from which the affairs of that company are directed.        
        /// </summary>
        public string CountryOfResidence { get; set; }
        /// <summary>
        /// Specifies other contact details of the initiating party.
        /// </summary>
        public NameOther ContactDetails { get; set; }
        /// <summary>
        /// Gives details of the postal address.
        /// </summary>
        public PostalAddress Address { get; set; }
        public PartyIdentification Id { get; set; }

        /// <summary>
        /// Deep copy. Id.Clone is virtual, so the organization or private subtype is kept.
        /// </summary>
        public Party Clone()
        {
            var t = new Party();
            t.Name = Name;
            t.CountryOfResidence = CountryOfResidence;
            if(ContactDetails != null)
                t.ContactDetails = ContactDetails.Clone();
            if (Address != null)
                t.Address = Address.Clone();
            if (Id != null)
                t.Id = Id.Clone();
            return t;
        }
    }
}
