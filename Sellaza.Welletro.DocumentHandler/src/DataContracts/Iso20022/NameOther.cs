/*
 * Pairs a name with a second value stored under Other, both strings, and Clone copies the two into
 * a new instance.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class NameOther
    {
        public string Name { get; set; }
        public string Other { get; set; }

        public NameOther Clone()
        {
            return new NameOther
            {
                Name = this.Name,
                Other = this.Other
            };
        }
    }
}
