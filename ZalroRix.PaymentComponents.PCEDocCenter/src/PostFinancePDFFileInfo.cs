/*
 * Derives document type, delivery type and creation date for a PDF file from its name, and marks
 * it as an e-mail file. The constructor hands the name to the base with the ".pdf" extension, then
 * parses FileName either as six underscore-separated fields or by fixed positions. The private
 * write-only setters MessageTyp and Testflag turn short codes into enum values, and MessageTyp
 * also fills the display text.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// PostFinancePDFFileName 
    /// </summary>
    public class PostFinancePDFFileInfo : BaseFileInfo, IBaseFileInfo
    {
        /// <summary>
        /// Extenstion pdf first.
        /// </summary>
        private const string EXTENCION = ".pdf";
        /// <summary>
        /// Ein string indem die extenstion zurück gibt.
        /// </summary>
        public string Extinction { get { return EXTENCION; } }
        private string messageArtText = string.Empty;
        private EDocDocument.TypeOfDocument eDocTypeOfDocument;
        public EDocDocument.TypeOfDocument EDocTypeOfDocument { get { return eDocTypeOfDocument; } }

        /// <summary>
        /// Unlike the XML and tar.gz variants, PDFs start as the e-mail file kind, and nothing in
        /// this class changes it.
        /// </summary>
        private EDocDocument.TypeOfFile eDocTypeOfFile = EDocDocument.TypeOfFile.EMail;
        public EDocDocument.TypeOfFile EDocTypeOfFile { get { return this.eDocTypeOfFile; } }

        public DateTime creationDate = DateTime.MinValue;
        public DateTime CreationDate { get { return this.creationDate; } }
        public string MessageArtText { get { return this.messageArtText; } }
        
        private EDocPackage.TypeOfDelivery deliveryType;
        public EDocPackage.TypeOfDelivery DeliveryType { get { return this.deliveryType; } }

        /// <summary>
        /// Matches the flag case-insensitively: "P" gives Production, "r" RealTest, "t"
        /// EmitterTest; any other value leaves deliveryType unchanged, which at construction is the
        /// enum's default.
        /// </summary>
        private string Testflag
        {
            set
            {
                try
                {
                    if (String.Compare(value, "p", true) == 0)
                    {
                        this.deliveryType = EDocPackage.TypeOfDelivery.Production;
                    }
                    else if (String.Compare(value, "r", true) == 0)
                    {
                        this.deliveryType = EDocPackage.TypeOfDelivery.RealTest;
                    }
                    else if (String.Compare(value, "t", true) == 0)
                    {
                        this.deliveryType = EDocPackage.TypeOfDelivery.EmitterTest;
                    }
                }
                catch
                {
                    this.deliveryType = EDocPackage.TypeOfDelivery.Undefined;
                }
            }
        }   

        private string MessageTyp
        {
            set
            {
                // Lower-cases first, so "DEB" and "deb" both map to Debit; unknown codes,
                // including the empty string, give Undefined.
                switch (value.ToLower())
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
                // The text is derived after the switch so it always matches the type just chosen.
                this.messageArtText = EDocDocument.GetDocumentTypeText(this.eDocTypeOfDocument);                
            }
        }

       

        /// <summary>
        /// Constructor und serialisiert die datei.
        /// </summary>
        /// <param name="fileName">Der filename der Datei</param>
        public PostFinancePDFFileInfo(string fileName)
            : base(fileName , EXTENCION)
        {
            // Names shorter than 23 characters are not parsed; the fixed-position branch below
            // reads up to index 22, so 23 is its minimum length.
            if (this.FileName.Length >= 23)
            {
                // serialize file name
                string[] keywords = this.FileName.Split(new Char[] { '_' });
                // With six fields, e.g. "cre_p_a_b_c_12345678x", field 0 "cre" gives Credit, field
                // 1 "p" gives Production, and the first eight characters of field 5 become the
                // creation date; a field 5 shorter than eight characters leaves the date at
                // MinValue.
                if (keywords.Length == 6)
                {
                    this.MessageTyp = keywords[0];
                    this.Testflag = keywords[1];
                    if (keywords[5].Length >= 8)
                    {
                        this.creationDate = ZalroRix.Shared.Core.Utilities.FormatDatumDate(keywords[5].Substring(0, 8));
                    }
                }
                else
                {
                    // Fixed layout: characters 0 to 2 are the type code, 13 to 20 the date text
                    // and 22 the flag.
                    this.MessageTyp = this.FileName.Substring(0, 3);
                    this.creationDate = ZalroRix.Shared.Core.Utilities.FormatDatumDate(this.FileName.Substring(13, 8));
                    this.Testflag = this.FileName.Substring(22, 1);
                }
            }
            else
            {
                // Empty codes give an Undefined type and leave the delivery type at its default.
                this.MessageTyp = "";
                this.creationDate = DateTime.MinValue;
                this.Testflag = "";
            }
        }
        
    }
}
