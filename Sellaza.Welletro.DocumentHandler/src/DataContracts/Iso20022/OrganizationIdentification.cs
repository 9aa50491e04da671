/*
 * Identifies an organisation by a BicOrBei code. It dispatches itself to a visitor, passing
 * elemName on, and its Clone copies BicOrBei plus the shared Other list.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class OrganizationIdentification : PartyIdentification
    {
        /// <summary>
        /// Business Identifier Code
        /// </summary>
        public string BicOrBei { get; set; }

        public override T Accept<T, K>(IPartyIdentificationVisitor<T, K> v, K k, string elemName)
        {
            // A null visitor yields default(T).
            return (v != null) ? v.HandleOrganizationIdentification(this, k, elemName) : default(T);
        }

        public override PartyIdentification Clone()
        {
            var t = new OrganizationIdentification {BicOrBei = BicOrBei};
            Clone(this, t);
            return t;
        }
    }
}
