/*
 * Holds a tax party's tax id, registration id, tax type and an authorising title and name. Clone
 * returns a new instance with the same five strings, and because strings are immutable the copy is
 * independent.
 */
using System;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022 {

    #region TaxParty

    [Serializable]
    public class TaxParty
    {
        public string TaxId { get; set; }

        public string RegistrationId { get; set; }

        public string TaxType { get; set; }
        
        public string AuthTitle { get; set; }

        public string AuthName { get; set; }

        public TaxParty Clone()
        {
            return new TaxParty
                       {
                           TaxId = TaxId,
                           RegistrationId = RegistrationId,
                           TaxType = TaxType,
                           AuthTitle = AuthTitle,
                           AuthName = AuthName
                       };
        }
    }

    #endregion

}
