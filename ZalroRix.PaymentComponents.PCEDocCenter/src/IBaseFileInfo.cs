/*
 * Declares read-only properties describing an e-document file: its document type, file type, file
 * name and delivery type.
 */
namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    using ZalroRix.Shared.DAL.DalUserData;

    internal interface IBaseFileInfo
    {
        EDocDocument.TypeOfDocument EDocTypeOfDocument { get; }

        EDocDocument.TypeOfFile EDocTypeOfFile { get; }

        string FileName { get; }

        EDocPackage.TypeOfDelivery DeliveryType { get; }
    }
}
