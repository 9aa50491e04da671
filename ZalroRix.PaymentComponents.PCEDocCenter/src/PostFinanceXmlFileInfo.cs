/*
 * Derives document type and language for an XML file from fixed positions in its name and marks it
 * as a plain file. The constructor passes the name to the base with the ".xml" extension, then
 * reads characters 0 to 2 as the type code, 4 to 6 as a second code handed to SetMessageTyp, and
 * character 8 as the language letter. Each setter turns its code into an enum value, and the type
 * setter also fills the display text.
 */
using System;
using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;


namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// PostFinanceXmlFileName 
    /// </summary>
    public class PostFinanceXmlFileInfo : BaseFileInfo, IBaseFileInfo
    {
        /// <summary>
        /// Extenstion xml first.
        /// </summary>
        private const string EXTENCION = ".xml";

       
        private string messageArtText = string.Empty;
        public string MessageArtText { get { return this.messageArtText; } }

        private EDocPackage.TypeOfDelivery deliveryType;
        public EDocPackage.TypeOfDelivery DeliveryType { get { return this.deliveryType; } }

        private EDocDocument.TypeOfFile eDocTypeOfFile = EDocDocument.TypeOfFile.File;
        public EDocDocument.TypeOfFile EDocTypeOfFile { get { return this.eDocTypeOfFile; } }

        private EDocDocument.TypeOfDocument eDocTypeOfDocument;
        public EDocDocument.TypeOfDocument EDocTypeOfDocument { get { return this.eDocTypeOfDocument; } }
        
        /// <summary>
        /// Stays at the enum's default unless the language letter matches one of d, f, i or e.
        /// </summary>
        private EDocDocument.DocumentLanguage documentLanguage;
        public EDocDocument.DocumentLanguage EDocumentLanguage { get { return this.documentLanguage; } }

       

        private void SetMessageTyp(string messageType )
        {
        }

        private void SetMessageArtText(string messageArt)
        {
            // Three-letter codes are compared case-sensitively: "rep" AssetReport, "cre" Credit,
            // "deb" Debit, "dpo" TransactionReport; anything else, such as "DEB", gives Undefined.
            switch (messageArt)
            {
                case "rep":
                    this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.AssetReport;
                    break;
                case "cre":
                    this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.Credit;
                    break;
                case "deb":
                    this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.Debit;
                    break;
                case "dpo":
                    this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.TransactionReport;
                    break;
                default:
                    this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.Undefined;
                    break;
            }
            this.messageArtText = EDocDocument.GetDocumentTypeText(this.eDocTypeOfDocument);
        }

        private void SetDocumentLanguage(string languageCode)
        {
            // Case-insensitive single-letter match: "d" German, "f" French, "i" Italian, "e"
            // English; any other letter leaves the current language, which at construction is the
            // enum's default.
            try 
            { 
                if (String.Compare(languageCode, "d", true) == 0)
                {
                    this.documentLanguage = EDocDocument.DocumentLanguage.GERMAN;
                }
                else if (String.Compare(languageCode, "f", true) == 0)
                {
                    this.documentLanguage = EDocDocument.DocumentLanguage.FRENCH;
                }
                else if (String.Compare(languageCode, "i", true) == 0)
                {
                    this.documentLanguage = EDocDocument.DocumentLanguage.ITALIAN;
                }
                else if (String.Compare(languageCode, "e", true) == 0)
                {
                    this.documentLanguage = EDocDocument.DocumentLanguage.ENGLISH;
                }
            }
            catch
            {
                this.documentLanguage = default(EDocDocument.DocumentLanguage);
            }
        }

        /// <summary>
        /// Constructor und serialisiert die datei.
        /// </summary>
        /// <param name="fileName">Der filename der Datei</param>
        public PostFinanceXmlFileInfo(string fileName)
            : base(fileName , EXTENCION)
        {
            // serialize file name
            this.SetMessageArtText(this.FileName.Substring(0, 3));            
            this.SetMessageTyp(this.FileName.Substring(4, 3));
            // The name needs at least nine characters or Substring throws and construction fails;
            // e.g. "deb_xyz_f..." gives Debit and FRENCH.
            this.SetDocumentLanguage(this.FileName.Substring(8, 1));
        }
    }
}
