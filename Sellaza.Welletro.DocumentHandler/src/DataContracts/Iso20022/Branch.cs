using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Iso20022 Branch, used in Batch (hierarchy) levels
    /// </summary>
    [Serializable]
    public class Branch
    {
        /// <summary>
        /// Branch Id (BIC, IBAN, ...)
        /// </summary>
        public string Id { get; set; }
        /// <summary>
        /// Branch Name
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// Branch postal address (street, postal code, city, country)
        /// </summary>
        public PostalAddress Address { get; set; }

        /// <summary>
        /// Clone current instance.
        /// </summary>
        /// <returns></returns>
        public Branch Clone()
        {
            // Address is deep-copied so the clone can be edited without changing the source
            // branch.
            Branch result = new Branch();

            result.Id = Id;
            result.Name = Name;
            // A null address stays null in the copy rather than becoming an empty address.
            if (Address != null)
                result.Address = Address.Clone();

            return result;
        }
    }
}
