/*
 * Holds optional structured and unstructured payment information side by side, and deep-copies
 * each one when it is present.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class RemittanceInformation
    {
        /// <summary>
        /// The structured payment information
        /// </summary>
        public PaymentInformationStructured Strd { get; set; }

        /// <summary>
        /// The unstructured payment information
        /// </summary>
        public PaymentInformationUnstructured Ustrd { get; set; }

        public RemittanceInformation Clone()
        {
            RemittanceInformation clone = new RemittanceInformation();
            if (Strd != null)
            {
                // PaymentInformation.Clone returns the base type, so the result is cast back. The
                // overrides of both derived types build their own type, so these casts hold.
                clone.Strd = (PaymentInformationStructured) Strd.Clone();
            }

            if (Ustrd != null)
            {
                clone.Ustrd = (PaymentInformationUnstructured) Ustrd.Clone();
            }

            return clone;
        }
    }
}
