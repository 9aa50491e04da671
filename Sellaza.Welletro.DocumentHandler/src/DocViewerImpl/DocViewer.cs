/*
 * Turns a payment, status-report or direct-debit document stream into an HTML fragment. The
 * constructor sets the UI culture of the calling thread. ConvertToHtml wraps a new memory stream
 * in an HtmlWriter. ConvertGlobal then detects the file type, picks the matching callback handler
 * and lets the factory's reader push the parsed content through that handler into the writer. A
 * detected file type with no matching group, format or reader ends in an exception that carries
 * the detected format.
 */
namespace Sellaza.Welletro.DocumentHandler.DocViewerImpl
{
    #region Using Directives

    using System;
    using System.IO;
    using System.Collections.Generic;
    using Common.Constants;
    using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
    using Sellaza.Welletro.DocumentHandler.DataContracts;
    using Sellaza.Welletro.DocumentHandler.Resources;
    using System.Threading;
    using System.Globalization;

    #endregion

    public class DocViewer : IDisposable
    {
        #region Constructors

        /// <summary>
        /// The culture is set on the current thread, not stored on the instance, so it stays in
        /// force for all later work on that thread, including resource lookups that depend on the
        /// UI culture, such as the error text in ConvertGlobal. An unknown culture name makes the
        /// CultureInfo constructor throw, and the catch then falls back to German.
        /// </summary>
        public DocViewer(string culture = "de")
        {
            // Set UI culture
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo(culture);
            }
            catch (Exception)
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("de");
            }

        }

        #endregion

        #region ConvertToHtml

        /// <summary>
        /// ConvertToHtml.
        /// </summary>
        /// <param name="input">Input stream.</param>
        /// <param name="commonEntries">List of name attribute entries of form div controlling common section visibility.</param>
        /// <returns>Stream containing HTML fragment</returns>
        public Stream ConvertToHtml(Stream input, List<NameAndValue> commonEntries = null)
        {
            // Output stream
            MemoryStream res = new MemoryStream();

            // Set common entries states
            var htmlwriter = new HtmlWriter(res, commonEntries);

            // Convert
            this.ConvertGlobal(input, htmlwriter);

            // Return fragment
            return res;
        }
        #endregion

        #region ConvertGlobal

        /// <summary>
        /// ConvertGlobal.
        /// </summary>
        /// <param name="input">Input stream.</param>
        /// <param name="writer">Output writer.</param>
        private void ConvertGlobal(Stream input, IWriter writer)
        {
            // Check file type
            var fileType = ReaderFactory.GetFileType(input, null);

            // Each group gets its own handler type: the reader fills the handler through
            // callbacks, and the handler writes to the shared writer. Payment accepts any format
            // the factory can read, while Protocol and InvoiceOrAdvice accept only two formats
            // each; every other format in those groups, and every other group, throws.
            switch (fileType.Group)
            {
                case FileFormatGroup.Payment:
                    var callbacksPayment = new HandlerPayment(writer);
                    // A null reader means the factory has no reader for the detected format, and
                    // it is reported with the same error as an unsupported group.
                    var readerPayment = ReaderFactory.GetReader(fileType, callbacksPayment);
                    if (readerPayment != null)
                    {
                        readerPayment.ReadStream(input);
                    }
                    else
                    {
                        throw new Exception(string.Format(Resources.DocViewerResources.ErrMsgConvertingToHtmlFailed, fileType.Format));
                    }
                    break;

                case FileFormatGroup.Protocol:
                    // Write merged files
                    if (fileType.Format == FileFormat.XmlPain002 || fileType.Format == FileFormat.XmlCamt002)
                    {
                        // Only the XmlPain002 and XmlCamt002 formats reach HandlerReport, which
                        // also receives the format so it can tell them apart.
                        var callbacksProtocol = new HandlerReport(writer, fileType.Format);
                        var readerProtocol = ReaderFactory.GetReader(fileType, callbacksProtocol);
                        if (readerProtocol != null)
                        {
                            readerProtocol.ReadStream(input);
                        }
                        else
                        {
                            throw new Exception(string.Format(Resources.DocViewerResources.ErrMsgConvertingToHtmlFailed, fileType.Format));
                        }
                    }
                    else
                    {
                        throw new Exception(string.Format(Resources.DocViewerResources.ErrMsgConvertingToHtmlFailed, fileType.Format));
                    }
                    break;

                case FileFormatGroup.InvoiceOrAdvice:
                    // Write merged files
                    if (fileType.Format == FileFormat.ISO20022CustomerDirectDebitCain011 ||
                    fileType.Format == FileFormat.ISO20022CustomerDirectDebitPain008)
                    {
                        // The handler gathers the document header and the transactions, and writes
                        // them only when the reader reports the total.
                        HandlerDirectDebit callbacksDir = new HandlerDirectDebit(writer, fileType.Format);
                        var readerDir = ReaderFactory.GetReader(fileType, callbacksDir);
                        if (readerDir != null)
                        {
                            readerDir.ReadStream(input);
                        }
                        else
                        {
                            throw new Exception(string.Format(Resources.DocViewerResources.ErrMsgConvertingToHtmlFailed, fileType.Format));
                        }

                    }
                    else
                    {
                        throw new Exception(string.Format(Resources.DocViewerResources.ErrMsgConvertingToHtmlFailed, fileType.Format));
                    }
                    break;

                default:
                    // The localized message is formatted with the detected format, so the caller
                    // can see which format was refused.
                    throw new Exception(string.Format(Resources.DocViewerResources.ErrMsgConvertingToHtmlFailed, fileType.Format));
            }
        }

        #endregion

        /// <summary>
        /// Function to Dispose.
        /// </summary>
        public void Dispose()
        {
        }
    }
}
