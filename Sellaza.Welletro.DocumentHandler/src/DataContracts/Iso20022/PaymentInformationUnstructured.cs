/*
 * Unstructured payment information held as one string. Accept passes it to the visitor's
 * unstructured handler, or returns default(T) for a null visitor, and Clone copies the string.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class PaymentInformationUnstructured : PaymentInformation
    {
        public string Value { get; set; }

        public override T Accept<T, K>(IPaymentInformationVisitor<T, K> v, K k)
        {
            if (v != null)
            {
                return v.HandleUnstructured(this, k);
            }

            return default(T);
        }

        public override PaymentInformation Clone()
        {
            return new PaymentInformationUnstructured
            {
                Value = Value
            };
        }
    }
}
