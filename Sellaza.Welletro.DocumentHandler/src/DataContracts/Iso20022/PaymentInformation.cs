/*
 * Abstract payment information base whose structured and unstructured subclasses are registered
 * through XmlInclude and reached by visitor dispatch or Clone.
 */
using System;
using System.Xml.Serialization;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    [XmlInclude(typeof(PaymentInformationUnstructured))]
    [XmlInclude(typeof(PaymentInformationStructured))]
    public abstract class PaymentInformation
    {
        public abstract T Accept<T, K>(IPaymentInformationVisitor<T, K> v, K k);
        public abstract PaymentInformation Clone();
    }
}
