using System;
using System.IO;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// A PDF downloaded from clearing number 230. Nothing but the file name comes with it, so the
    /// name without its extension is the description and the creation date is the day of the
    /// download, as with the Finnova PDFs.
    /// </summary>
    public class BriritorPDFFileInfo : BaseFileInfo, IBaseFileInfo
    {
        private const string EXTENSION = ".pdf";

        public BriritorPDFFileInfo(string fileName) : base(fileName, EXTENSION)
        {
        }

        public EDocDocument.TypeOfDocument EDocTypeOfDocument { get { return EDocDocument.TypeOfDocument.Document; } }
        public EDocDocument.TypeOfFile EDocTypeOfFile { get { return EDocDocument.TypeOfFile.PDF; } }
        public EDocPackage.TypeOfDelivery DeliveryType { get { return EDocPackage.TypeOfDelivery.Download; } }
        public DateTime CreationDate { get { return DateTime.Today; } }
        public string Description { get { return Path.GetFileNameWithoutExtension(FileName); } }
    }
}
