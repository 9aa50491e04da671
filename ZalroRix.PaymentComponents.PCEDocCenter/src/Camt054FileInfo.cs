/*
 * Describes an incoming ISO 20022 camt.054 XML file for the e-document center. The constructor
 * renders the raw bytes and copies the account, clearing number and creation date from the
 * renderer. It then classifies the document as BCO or BTO from the renderer's file type. When the
 * bytes also load as XML, the constructor imports the same content and, on success, calls the ESR
 * V11 exporter depending on what the import holds. All state is set during construction, so the
 * read-only properties describe the file once the constructor returns.
 */
#region Using Directives

using System;
using System.Xml;

using ZalroRix.PaymentComponents.PCAccounts.Classes;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.FinancialBusinessFunctions;
using ZalroRix.Shared.FinancialBusinessFunctions.ImportExport;

using SELLAZA.CoreLib;

#endregion

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
  public class Camt054FileInfo : BaseFileInfo, IBaseFileInfo
  {
    /// <summary>
    /// Fixed at Camt054 and never reassigned, so every instance reports the same file type.
    /// </summary>
    private EDocDocument.TypeOfFile eDocTypeOfFile = EDocDocument.TypeOfFile.Camt054;
    private EDocPackage.TypeOfDelivery deliveryType;
    private EDocDocument.TypeOfDocument eDocTypeOfDocument;
    private EDocDocument.DocumentLanguage documentLanguage;
    private DateTime creationDate = DateTime.MinValue;
    private string accountNumber = null;
    private string clearingNumber = null;
    private const string EXTENCION = ".xml";
    public readonly string MessageArtText = string.Empty;
    private const string NamespacePrefix = "sellaza";
    /// <summary>
    /// These XPaths use the "sellaza" prefix. The namespace manager passed in must bind that
    /// prefix to the document's namespace, or no node will match.
    /// </summary>
    private const string XPathCreDtTm = @"/sellaza:Document/sellaza:BkToCstmrDbtCdtNtfctn/sellaza:GrpHdr/sellaza:CreDtTm";
    private const string XPathCdtDbtInd = @"/sellaza:Document/sellaza:BkToCstmrDbtCdtNtfctn/sellaza:Ntfctn/sellaza:Ntry/sellaza:CdtDbtInd";
    private const string XPathAcct = @"/sellaza:Document/sellaza:BkToCstmrDbtCdtNtfctn/sellaza:Ntfctn/sellaza:Acct/sellaza:Id/sellaza:Othr/sellaza:Id";
    private const string XPathAcctIban = @"/sellaza:Document/sellaza:BkToCstmrDbtCdtNtfctn/sellaza:Ntfctn/sellaza:Acct/sellaza:Id/sellaza:IBAN";

    public EDocPackage.TypeOfDelivery DeliveryType
    {
      get
      {
        return this.deliveryType;
      }
    }

    public EDocDocument.TypeOfFile EDocTypeOfFile
    {
      get
      {
        return this.eDocTypeOfFile;
      }
    }

    public EDocDocument.TypeOfDocument EDocTypeOfDocument
    {
      get
      {
        return this.eDocTypeOfDocument;
      }
    }

    public EDocDocument.DocumentLanguage EDocumentLanguage
    {
      get
      {
        return this.documentLanguage;
      }
    }

    public DateTime CreationDate
    {
      get
      {
        return this.creationDate;
      }
    }

    public string AccountNumber
    {
      get
      {
        return accountNumber;
      }
    }

    public string ClearingNumber
    {
      get
      {
        return clearingNumber;
      }
    }

    /// <summary>
    /// Order matters: the renderer's values overwrite the defaults set just above, and
    /// MessageArtText is taken last from the document type the switch picks. Import and export run
    /// as side effects, so constructing an instance does more than read the file.
    /// </summary>
    public Camt054FileInfo(string fileName, byte[] content) :
        base(fileName, EXTENCION)
    {
      // Today is only a placeholder until the renderer's CreationDate replaces it a few lines
      // below.
      creationDate = DateTime.Today;
      this.documentLanguage = EDocDocument.DocumentLanguage.German;
      var renderer = new Camt054Renderer(this.FileName, "");
      renderer.Rendering(content);

      accountNumber = renderer.AccountNumber;
      clearingNumber = renderer.ClearingNumber;
      creationDate = renderer.CreationDate;
      // ESR, ESR5 and QR map to BCO; any other renderer file type falls through to BTO.
      switch (renderer.FileType)
      {
        case Camt054Renderer.FileTypeCode.ESR:
        case Camt054Renderer.FileTypeCode.ESR5:
        case Camt054Renderer.FileTypeCode.QR:
            this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.BCO;
            break;      
        default:
            this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.BTO;
            break;
      }

      var xmlDocument = XmlFunctions.TryLoadXml(content, true);
      if (xmlDocument != null)
      {

        // Import runs only when the bytes parse as XML, and neither export is attempted unless
        // Import.Camt054 returns true.
        if (Import.Camt054(WorkCommand.CAMT054_IMPORT, content))
        {
          if (Import.IsrFileHasData())
          {
            EsrV11Export.Export(EsrV11Export.FileType.camt054);
          }

          // Independent of the check above, so one file can trigger both Export and ExportQr.
          if (Import.HasNoEsrFiles())
          {
            EsrV11Export.ExportQr(EsrV11Export.FileType.camt054);
          }
        }
      }

      // Holds the name of the chosen type, for example "BCO" for a QR file.
      this.MessageArtText = this.eDocTypeOfDocument.ToString();
    }

    /// <summary>
    /// Ignores both arguments and sets BTO regardless of the XML content.
    /// </summary>
    private void SetTypeOfDocument(XmlDocument xmlDocument, XmlNamespaceManager xmlNameSpaceManager)
    {
      this.eDocTypeOfDocument = EDocDocument.TypeOfDocument.BTO;
    }

    /// <summary>
    /// Falls back to today both when the CreDtTm node is missing and when its text does not parse
    /// as a date.
    /// </summary>
    private void SetCreationDate(XmlDocument xmlDocument, XmlNamespaceManager xmlNameSpaceManager)
    {
      XmlNode node = xmlDocument.SelectSingleNode(XPathCreDtTm, xmlNameSpaceManager);
      if (node != null)
      {
        DateTime? dateVal = XmlFunctions.GetXmlDateTime(node.InnerText);
        if (dateVal != null)
        {
          this.creationDate = (DateTime)dateVal;
        }
        else
        {
          this.creationDate = DateTime.Today;
        }
      }
      else
      {
        this.creationDate = DateTime.Today; ;
      }
    }

    /// <summary>
    /// The IBAN node takes priority over the Othr/Id node, and only the IBAN path derives a
    /// clearing number. If neither node matches, both fields keep their earlier values.
    /// </summary>
    private void SetAccountNumber(XmlDocument xmlDocument, XmlNamespaceManager xmlNameSpaceManager)
    {
      XmlNode node = xmlDocument.SelectSingleNode(XPathAcctIban, xmlNameSpaceManager);
      if (node != null) 
      {
        string iban = node.InnerText;
        clearingNumber = IBANFunc.ExtractClearing(iban);
      }
      else
      {
        node = xmlDocument.SelectSingleNode(XPathAcct, xmlNameSpaceManager);
      }

      // Whichever node matched supplies the account number, so on the IBAN path the account number
      // is the full IBAN text.
      if (node != null)
      {
        this.accountNumber = node.InnerText;
      }
    }
  }
}
