/*
 * Visitor over party identifications; the organization handler also receives an element name.
 */
namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    public interface IPartyIdentificationVisitor<T, K>
    {
        T HandleOrganizationIdentification(OrganizationIdentification id, K k, string elemName);
        T HandlePrivateIdentification(PrivateIdentification id, K k);
    }
}
