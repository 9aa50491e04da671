/*
 * Visitor choosing a handler for structured or unstructured payment information.
 */
namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    public interface IPaymentInformationVisitor<T, K>
    {
        T HandleStructured(PaymentInformationStructured pi, K k);
        T HandleUnstructured(PaymentInformationUnstructured pi, K k);
    }
}
