/*
 * Identifies a private person by birth date and birth place, on top of the shared Other list from
 * PartyIdentification.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class PrivateIdentification : PartyIdentification
    {
        /// <summary>
        /// This is not nullable, so an unset value is DateTime.MinValue.
        /// </summary>
        public DateTime BirthDate { get; set; }
        public string CityOfBirth { get; set; }
        public string ProvinceOfBirth { get; set; }
        public string CountryOfBirth { get; set; }
        
        public override T Accept<T, K>(IPartyIdentificationVisitor<T, K> v, K k, string bicOrBeiElemName)
        {
            // The element name argument is not passed on; the visitor gets only this object and k.
            return (v != null) ? v.HandlePrivateIdentification(this, k) : default(T);
        }

        public override PartyIdentification Clone()
        {
            var t = new PrivateIdentification
            {
                BirthDate = BirthDate,
                CityOfBirth = CityOfBirth,
                ProvinceOfBirth = ProvinceOfBirth,
                CountryOfBirth = CountryOfBirth
            };
            Clone(this, t);
            return t;
        }
    }
}
