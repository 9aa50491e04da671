using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// The scheme can be a coded value of CodeType or a free SchemeName; nothing here makes them
    /// exclusive.
    /// </summary>
    [Serializable]
    public class Identification<CodeType>
    {
        /// <summary>
        /// Identification of an entity or a person.
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Coded scheme used for the identification.
        /// </summary>
        public CodeType SchemeCode { get; set; }
        /// <summary>
        /// Proprietary scheme (code provided by the financial institution) used for the identification.
        /// </summary>
        public string SchemeName { get; set; }
        /// <summary>
        /// Entity that assigns the identification.
        /// </summary>
        public string Issuer { get; set; }

        public Identification<CodeType> Clone()
        {
            // SchemeCode is assigned as is. When CodeType is a reference type, the clone shares
            // that object with the source.
            return new Identification<CodeType>
            {
                Id = Id,
                SchemeCode = SchemeCode,
                SchemeName = SchemeName,
                Issuer = Issuer
            };
        }
    }
}
