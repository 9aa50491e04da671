/*
 * Wraps one PostFinance PDF as a single EDocument whose attachment is the complete file. Text from
 * page 1 is searched for an IBAN, first in its grouped form and then as one unbroken run. PDF info
 * and XMP metadata fill further fields through PdfHelper. The document callback runs before the
 * attachment callback, and this reader makes no EndOfFile call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.EDocuments;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Interfaces;
using iTextSharp.text.pdf;
using iTextSharp.text.pdf.parser;
using FileFormat = Sellaza.Welletro.Common.Constants.FileFormat;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl.EDocuments
{
    internal class PostFinancePdfReader : IReader
    {
        /// <summary>
        /// Assigned after the metadata helpers run, so it replaces any clearing number they may
        /// have set.
        /// </summary>
        private const string ClearingNumber = "9000";
        /// <summary>
        /// Grouped form, for example "XX00 1111 2222 3333 4444 5": two letters, two digits, four
        /// groups of four digits and one final character.
        /// </summary>
        private const string IbanPattern = @"[A-Z]{2}[0-9]{2} [0-9]{4} [0-9]{4} [0-9]{4} [0-9]{4} [0-9A-Z]{1}";
        /// <summary>
        /// Unbroken form: two letters followed by 19 digits, 21 characters in total.
        /// </summary>
        private const string IbanAlternativPattern = "[A-Z]{2}[0-9]{19}";

        private readonly IEDocumentCallbacks callbacks;

        public PostFinancePdfReader(IEDocumentCallbacks cb)
        {
            this.callbacks = cb;
        }

        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            var doc = new EDocument
            {
                Subject = Path.GetFileNameWithoutExtension(fileName),
                CreationDate = DateTime.Now,
                DownloadDateAndTime = DateTime.Now
            };

            doc.Type = EDocumentTypes.Other;

            // The whole input is copied from its current position. The rewind argument is ignored,
            // so input is left at its end.
            var ms = new MemoryStream();
            input.CopyTo(ms);
            ms.Seek(0, SeekOrigin.Begin);

            var attachment = new Attachment
            {
                Filename = fileName,
                Content = ms.ToArray()
            };

            using (var reader = new PdfReader(attachment.Content))
            {
                var text = PdfTextExtractor.GetTextFromPage(reader, 1);

                PdfHelper.GetIbanInformation(text, doc, IbanPattern);

                // The unbroken pattern is tried only if the grouped one set no account number.
                if (doc.AccountNumber.IsNullOrWhiteSpace())
                {
                    PdfHelper.GetIbanInformation(text, doc, IbanAlternativPattern);
                }

                PdfHelper.GetMetadata(reader.Info, doc, PdfHelper.FinancialInstitution.Unknown);

                // XMP metadata is read only when the PDF has it. Info dictionary values are always
                // read.
                if (reader.Metadata != null)
                {
                    PdfHelper.GetMetadataPdfA(reader.Metadata, doc, PdfHelper.FinancialInstitution.Unknown);
                }
            }

            doc.ClearingNumber = ClearingNumber;

            this.callbacks.Document(doc);
            this.callbacks.Attachment(attachment);
        }
    }
}
