/*
 * Holds a creditor reference and its type code. Clone copies the reference string and clones the
 * type only when it is present, so a null type stays null in the copy and a set type is not
 * shared.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class CreditorReferenceInfo
    {
        /// <summary>
        /// Code
        /// </summary>
        public CodeProprietary<string> Type { get; set; }

        /// <summary>
        /// Creditor reference
        /// </summary>
        public string Reference { get; set; }

        public CreditorReferenceInfo Clone()
        {
            CreditorReferenceInfo creditorReferenceInfo = new CreditorReferenceInfo();
            if (Type != null)
            {
                creditorReferenceInfo.Type = Type.Clone();
            }
            creditorReferenceInfo.Reference = Reference;
            return creditorReferenceInfo;
        }
    }
}
