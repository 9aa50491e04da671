using System;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// A PDF of clearing number 700's e-document list: the list gives the document id as file name
    /// and its subject ("Betreff"), which becomes the description. As with the Finnova PDFs, the
    /// name carries no date, so the creation date is the day of the download.
    /// </summary>
    public class ZhkbPDFFileInfo : BaseFileInfo, IBaseFileInfo
    {
        private const string EXTENSION = ".pdf";
        private readonly string description;

        public ZhkbPDFFileInfo(string fileName, string betreff) : base(fileName, EXTENSION)
        {
            description = betreff;
        }

        public EDocDocument.TypeOfDocument EDocTypeOfDocument { get { return EDocDocument.TypeOfDocument.Document; } }
        public EDocDocument.TypeOfFile EDocTypeOfFile { get { return EDocDocument.TypeOfFile.PDF; } }
        public EDocPackage.TypeOfDelivery DeliveryType { get { return EDocPackage.TypeOfDelivery.Download; } }
        public DateTime CreationDate { get { return DateTime.Today; } }
        public string Description { get { return description; } }
    }
}
