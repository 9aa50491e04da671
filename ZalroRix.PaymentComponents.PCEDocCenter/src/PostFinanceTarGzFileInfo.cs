/*
 * Derives document type and delivery type for a tar.gz file from the first three characters of its
 * name and marks it as a plain file. The constructor passes the name to the base with the "tar.gz"
 * extension, then feeds the first two characters to SetMessageArtText and the third to the
 * Testflag setter.
 */
using System;
using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// PostFinanceTarGzFileName 
    /// </summary>
    internal class PostFinanceTarGzFileInfo : BaseFileInfo, IBaseFileInfo
    {
        /// <summary>
        /// Extenstion tar.gz.
        /// </summary>
        private const string EXTENCION = "tar.gz";
       
        private string messageArtText = string.Empty;
        public string MessageArtText { get { return this.messageArtText; } }

        private EDocPackage.TypeOfDelivery deliveryType;
        public EDocPackage.TypeOfDelivery DeliveryType { get { return this.deliveryType; } }

        private EDocDocument.TypeOfFile eDocTypeOfFile = EDocDocument.TypeOfFile.File;
        public EDocDocument.TypeOfFile EDocTypeOfFile { get { return this.eDocTypeOfFile; } }

        private EDocDocument.TypeOfDocument eDocTypeOfDocument;
        public EDocDocument.TypeOfDocument EDocTypeOfDocument { get { return this.eDocTypeOfDocument; } }
        
        /// <summary>
        /// Case-insensitive: "p", "r" and "t" select Production, RealTest and EmitterTest; any
        /// other character keeps deliveryType at the enum's default.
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

         
        private void SetMessageArtText(string messageArt)
        {
            // Two-letter codes are compared case-sensitively, unlike the PDF variant: "as" gives
            // AssetReport, "cs" Credit, "ds" Debit, while "AS" or any other code gives Undefined.
            switch (messageArt)
            {
                case "as":
                    this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.AssetReport;
                    break;
                case "cs":
                    this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.Credit;
                    break;
                case "ds":
                    this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.Debit;
                    break;
                default:
                    this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.Undefined;
                    break;
            }
            // The display text follows the resolved type, so it stays in step with
            // EDocTypeOfDocument.
            this.messageArtText = EDocDocument.GetDocumentTypeText(this.eDocTypeOfDocument);
        }


       

        /// <summary>
        /// Constructor und serialisiert die datei.
        /// </summary>
        /// <param name="fileName">Der filename der Datei</param>
        public PostFinanceTarGzFileInfo(string fileName)
            : base(fileName , EXTENCION)
        {
            // serialize file name
            this.SetMessageArtText(this.FileName.Substring(0, 2));            
            // Names shorter than three characters make Substring throw, so construction fails for
            // them; e.g. "dsr..." gives Debit and RealTest.
            this.Testflag = this.FileName.Substring(2, 1);
        }
    }
}
