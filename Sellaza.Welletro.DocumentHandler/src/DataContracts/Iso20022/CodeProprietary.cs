/*
 * Generic holder for a code of type T plus a proprietary text and an issuer. Clone copies all
 * three values, so a reference-type T is shared between the original and the copy.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class CodeProprietary<T>
    {
        private T code;

        public T Code
        {
            get { return code; }
            set { code = value; }
        }

        public string Proprietary { get; set; }
        public string Issuer { get; set; }

        public CodeProprietary<T> Clone()
        {
            return new CodeProprietary<T>()
            {
                Code = Code,
                Proprietary = Proprietary,
                Issuer = Issuer
            };
        }
    }
}
