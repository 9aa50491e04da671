/*
 * Builds a one-page A4 PDF letter with a logo, a title, a framed warning, a QR code, the secret
 * key, the user name and notice text. It then either writes the letter to a file the user chooses
 * or sends it raw to a printer. PrintLetter is the static entry point: it gets the product title,
 * renders a QR bitmap from the product, secret and user name, and hands them to a new instance
 * whose Print method is called. CreatePdf does all the layout and is shared by Save and Print.
 * Print writes the PDF under a random name in the temp data path, asks for a non-virtual printer
 * and deletes the file afterwards. PDFFooter is a separate page-event helper that draws fixed
 * "Header" and "Footer" text tables when it is attached to a writer.
 */
using System;
using System.Drawing.Imaging;
using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalWelletro;
using ZalroRix.Shared.QRCoder;
using iTextSharp.text;
using iTextSharp.text.pdf;
using SELLAZA.CoreLib.RawPrint;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// Generates a Google Authenticator Activation Letter
    /// </summary>
    public class AuthenticatorActivationLetterManager
    {
        #region Members

        /// <summary>
        /// The font family is looked up through iTextSharp's FontFactory for every text style in
        /// the letter.
        /// </summary>
        private const String FONT_NAME = "Calibri";

        #endregion

        #region Properties

        /// <summary>
        /// The four values below are set once by the constructor and read only by CreatePdf, so one
        /// instance can render the same letter again.
        /// </summary>
        private String Secret { get; set; }
        private System.Drawing.Image QRCode { get; set; }
        private String ProductName { get; set; }
        private String UserName { get; set; }

        #endregion

        #region Public
        #region Functions

        /// <summary>
        /// Does nothing when either argument is null, empty or whitespace. Otherwise it prints at
        /// once, with no save step and no return value.
        /// </summary>
        public static void PrintLetter(String userName, String secret)
        {
            if (!String.IsNullOrWhiteSpace(userName) && !String.IsNullOrWhiteSpace(secret))
            {
                String productName = ProductInformation.GetProductTitle();
                // CreatePdf later scales this bitmap to fit within 150 by 150 points, whatever
                // size it is created with here.
                System.Drawing.Image qrCode = QRCodeGenerator.GetAuthenticatorQRCodeBitmap(productName, secret, userName, 200, 200);

                AuthenticatorActivationLetterManager pdfManager = new AuthenticatorActivationLetterManager(productName, userName, secret, qrCode);
                
                pdfManager.Print();
            }
        }
        #endregion
        #region Constructor
        /// <summary>
        /// Stores the values without any checks, and the QR image is read again on every CreatePdf
        /// call.
        /// </summary>
        public AuthenticatorActivationLetterManager(String productName, String userName, String secret, System.Drawing.Image qrCode)
        { 
            this.ProductName = productName;
            this.UserName = userName;
            this.Secret = secret;
            this.QRCode = qrCode;
        }
        #endregion
        #endregion

        #region Private

        /// <summary>The picture as a file of the given format, as the PDF library takes pictures.</summary>
        private static byte[] ToBytes(System.Drawing.Image image, ImageFormat format)
        {
            // The stream is disposed on return, but ToArray copies its contents, so the returned
            // bytes stay valid.
            using (MemoryStream stream = new MemoryStream())
            {
                image.Save(stream, format);
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Any existing file at fileName is deleted first and then created anew. Page margins are
        /// 25 points left and right and 30 points top and bottom.
        /// </summary>
        private void CreatePdf(String fileName)
        {
            File.Delete(fileName);
            using (FileStream fs = new FileStream(fileName, FileMode.Create))
            using (iTextSharp.text.Document document = new iTextSharp.text.Document(PageSize.A4, 25, 25, 30, 30))
            using (iTextSharp.text.pdf.PdfWriter writer = PdfWriter.GetInstance(document, fs))
             {
                    // The inner Format wraps the ActivationLetterTitle resource in blank lines,
                    // two before and three after, which push the title down the page. The outer
                    // Format then fills any {0} in that resource with the product name.
                    String docTitle = String.Format(String.Format("\r\n\r\n{0}\r\n\r\n\r\n", Strings.ActivationLetterTitle), this.ProductName);
                    String warningTitle = String.Format("{0}", Strings.ActivationLetterWarningTitle);
                    String content = String.Format("\r\n{0}", Strings.ActivationLetterContent);
                    String userName = String.Format("{0}: {1}", Strings.User, this.UserName);
                    // This is only the label with a trailing space; the secret itself follows as a
                    // separate chunk when the paragraph is built.
                    String secret = String.Format("\r\n{0} ", Strings.AuthenticatorSecurityKey);
                    String warningDetail = String.Format("\r\n{0}", Strings.ActivationLetterWarningDetail);
                    String help = String.Format("\r\n{0}", Strings.ActivationLetterHelp);
                    String copyright = String.Format("\r\n{0}", Strings.ActivationLetterCopyRight);
                    // Set a couple of metadata fields
                    document.AddCreator(this.ProductName);
                    // The metadata fields get the same padded title, blank lines included, and are
                    // set before Open is called.
                    document.AddKeywords(docTitle);
                    document.AddSubject(docTitle);
                    document.AddTitle(docTitle);

                    document.Open();
                    Font normalFont = FontFactory.GetFont(FONT_NAME, 10);
                    Font normalFontBold = FontFactory.GetFont(FONT_NAME, 12);
                    Font normalFontBoldUnderline = FontFactory.GetFont(FONT_NAME, 12, iTextSharp.text.Font.BOLD);
                    Font titleFont = FontFactory.GetFont(FONT_NAME, 16);
                    Font copyrightFont = FontFactory.GetFont(FONT_NAME, 8);
                    // Add an image to the document
                    Image pdfImage = Image.GetInstance(ToBytes(Core.Images.MelbetraDocumentIcon, ImageFormat.Png));
                    pdfImage.ScaleToFit(115.75f, 43.25f);
                    pdfImage.SetAbsolutePosition(470, 790);
                    document.Add(pdfImage);
                    // set letter title
                    Paragraph paragraph = new Paragraph(new Chunk(docTitle, titleFont));
                    paragraph.Alignment = Element.ALIGN_CENTER;
                    document.Add(paragraph);
                    //Add a Table
                    //Nested PdfPTable:
                    PdfPTable nested = new PdfPTable(new float[] { 1f });
                    // This one-column table spans the full width between the margins. Its single
                    // cell has a 4-point border and 12 points of padding, which draws a framed
                    // warning heading.
                    nested.WidthPercentage = 100;
                    PdfPCell cell11 = new PdfPCell(new Phrase(new Chunk(warningTitle, titleFont)));
                    cell11.HorizontalAlignment = Element.ALIGN_CENTER;
                    cell11.BorderWidth = 4;
                    cell11.Padding = 12;
                    nested.AddCell(cell11);
                    document.Add(nested);
                    paragraph = new Paragraph(new Chunk("\r\n\r\n", normalFontBold));
                    document.Add(paragraph);

                    // The QR bitmap is converted to BMP bytes, shrunk or enlarged to fit 150
                    // points while keeping its aspect ratio, and framed by a 5-point box.
                    Image qrCode = Image.GetInstance(ToBytes(this.QRCode, ImageFormat.Bmp));
                    qrCode.ScaleToFit(150, 150);
                    qrCode.Border = Rectangle.BOX;
                    qrCode.BorderColor = BaseColor.Black;
                    qrCode.BorderWidth = 5;
                    qrCode.Alignment = Element.ALIGN_CENTER;
                    document.Add(qrCode);

                    // The label and the secret share one centred line, with the secret in the bold
                    // 12-point font.
                    paragraph = new Paragraph(new Chunk(secret, normalFontBold));
                    paragraph.Add(new Chunk(this.Secret, normalFontBoldUnderline));
                    paragraph.Alignment = Element.ALIGN_CENTER;
                    document.Add(paragraph);

                    // The paragraph starts with a newline in the 10-point font, which leaves a
                    // smaller gap before the user line than the 12-point breaks elsewhere.
                    paragraph = new Paragraph("\r\n", normalFont);
                    paragraph.Add(new Chunk(userName, normalFontBold));
                    paragraph.Alignment = Element.ALIGN_CENTER;
                    document.Add(paragraph);

                    // The three text blocks below are justified, and each starts with the line
                    // break added by its format string.
                    paragraph = new Paragraph(new Chunk(content, normalFontBold));
                    paragraph.Alignment = Element.ALIGN_JUSTIFIED;
                    document.Add(paragraph);

                    paragraph = new Paragraph(new Chunk(warningDetail, normalFontBold));
                    paragraph.Alignment = Element.ALIGN_JUSTIFIED;
                    document.Add(paragraph);

                    paragraph = new Paragraph(new Chunk(help, normalFontBold));
                    paragraph.Alignment = Element.ALIGN_JUSTIFIED;
                    document.Add(paragraph);

                    //Add a Table
                    //Nested PdfPTable:
                    PdfPTable nestedFooter = new PdfPTable(new float[] { 1f });
                    // The footer is not added to the text flow but drawn straight onto the page at
                    // x 150 to 450. It needs TotalWidth set before WriteSelectedRows. With a
                    // bottom margin of 30, its top edge lands at 30 + 15 = 45 points.
                    nestedFooter.TotalWidth = 300f;
                    PdfPCell footerCell = new PdfPCell(new Phrase(new Chunk(copyright, copyrightFont)));
                    footerCell.HorizontalAlignment = Element.ALIGN_CENTER;
                    footerCell.BorderWidth=0;
                    nestedFooter.AddCell(footerCell);
                    nestedFooter.WriteSelectedRows(0, -1, 150, document.Bottom + 15, writer.DirectContent);
                    
                    // The document is finished here, inside the FileStream's using block, so the
                    // file is complete once CreatePdf returns.
                    document.Close();
                    writer.Close();
                }

        }

        #endregion

        #region Public

        /// <summary>
        /// Create and save a letter
        /// </summary>
        public void Save()
        {
            // Writes the letter only when the dialog returns OK and the chosen name ends in .pdf;
            // otherwise nothing happens.
            using (SaveFileDialog saveFileDlg1 = new SaveFileDialog())
            {
                saveFileDlg1.Filter = "PDF|*.pdf";
                saveFileDlg1.Title = "Save Google Authenticator Activation Letter";

                if (saveFileDlg1.ShowDialog() == DialogResult.OK)
                {
                    // ToLower makes the extension test ignore case, so "Letter.PDF" is accepted.
                    if (!string.IsNullOrEmpty(saveFileDlg1.FileName) && saveFileDlg1.FileName.ToLower().EndsWith(".pdf"))
                    {
                        this.CreatePdf(saveFileDlg1.FileName);
                    }
                }
            }
        }


        /// <summary>
        /// Nothing happens unless TempDataPath is set and the directory exists. A new GUID names
        /// each file, so two prints never share one file.
        /// </summary>
        public void Print()
        {
            if (!string.IsNullOrWhiteSpace(UserContext.Instance.TempDataPath))
            {
                if (Directory.Exists(UserContext.Instance.TempDataPath))
                {
                    string printFileName = Guid.NewGuid().ToString() + ".pdf";
                    string pdfFileName = Path.Combine(UserContext.Instance.TempDataPath, printFileName);

                    try
                    {
                        this.CreatePdf(pdfFileName);

                        if (File.Exists(pdfFileName))
                        {
                            // An empty name means the user cancelled the dialog, so nothing is
                            // printed, but the finally block still deletes the file.
                            string printerName = this.GetNonVirtualPrinterName();
                            if (!string.IsNullOrEmpty(printerName))
                            {
                                IPrinter printer = new Printer();
                                printer.PrintRawFile(printerName, pdfFileName, printFileName, false);
                            }
                        }


                    }
                    finally
                    {
                        // The delete runs whether printing succeeded, was cancelled or threw.
                        // Errors from the delete itself are swallowed, so an earlier exception
                        // still reaches the caller unchanged.
                        try
                        {
                            File.Delete(pdfFileName);
                        }
                        catch
                        {}
                    }
                }
            }
        }


        /// <summary>
        /// Reopens the print dialog until a non-virtual printer is chosen, showing a message each
        /// time a virtual one is picked. Cancelling, or a missing printer name, ends the loop with
        /// string.Empty.
        /// </summary>
        private string GetNonVirtualPrinterName()
        {
            string result = string.Empty;

            while (true)
            {
                using (PrintDialog printDialog = new PrintDialog())
                {
                    // The "print to file" option is hidden, so the dialog cannot be used to pick a
                    // file instead of a printer.
                    printDialog.AllowPrintToFile = false;
                    if (printDialog.ShowDialog() == DialogResult.OK && printDialog.PrinterSettings != null &&!string.IsNullOrWhiteSpace(printDialog.PrinterSettings.PrinterName))
                    {
                        if (!PrinterManager.IsVirtualPrinter(printDialog.PrinterSettings.PrinterName))
                        {
                            result = printDialog.PrinterSettings.PrinterName;
                            break;
                        }

                        // After the message, the using block disposes this dialog and the loop
                        // opens a fresh one.
                        MessageBox.Show(Strings.UnsupportedVirtualPrinter);
                    }
                    else
                    {
                        result = string.Empty;
                        break;
                    }
                }
            }

            return result;
        }


        #endregion
    }

    /// <summary>
    /// The four overrides draw the page parts as follows. OnOpenDocument draws a "Header" table
    /// once, with its top at document.Top. OnEndPage draws a "Footer" table at document.Bottom each
    /// time a page ends. The other two overrides only call the base class. Both tables run from x
    /// 150 to x 450.
    /// </summary>
    public class PDFFooter : iTextSharp.text.pdf.PdfPageEventHelper
    {
        // write on start of document
        public override void OnOpenDocument(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document document)
        {
            base.OnOpenDocument(writer, document);
            PdfPTable nested = new PdfPTable(new float[] { 1f });
            nested.SpacingAfter = 10f;
            nested.TotalWidth = 300f;

            PdfPCell cell11 = new PdfPCell(new Phrase("Header"));
            nested.AddCell(cell11);
            nested.WriteSelectedRows(0, -1, 150, document.Top, writer.DirectContent);
        }

        // write on start of page
        public override void OnStartPage(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document document)
        {
            base.OnStartPage(writer, document);
        }

        // write on end of page
        public override void OnEndPage(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document document)
        {
            base.OnEndPage(writer, document);

            //Add a Table
            //Nested PdfPTable:
            PdfPTable nestedFooter = new PdfPTable(new float[] { 1f });
            nestedFooter.TotalWidth = 300f;
            PdfPCell cell12 = new PdfPCell(new Phrase("Footer"));
            // add more cell‘s to footer table if required
            nestedFooter.AddCell(cell12);
            nestedFooter.WriteSelectedRows(0, -1, 150, document.Bottom, writer.DirectContent);

        }

        // write on close of document
        public override void OnCloseDocument(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document document)
        {
            base.OnCloseDocument(writer, document);
        }
    }
}
