/*
 * Turns one XML upload-status record into rows of the inherited HTML report. A general-information
 * section shows FileID, a translated ErrorCode, ErrorDescription, a translated FileStatus (with a
 * reject reason when the file was rejected) and the DTA payment counts. Then comes one block of
 * rows for each "record" element under ERR_PAYM_LIST. Lookups pass the string form of the
 * document, or of a sub-element, to XmlTextHelper.GetXElement. Codes are mapped to resource texts
 * through switches: an unknown reject code or payment type is shown as not translated, while an
 * unknown ErrorCode or FileStatus writes no row at all.
 */
using System;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Resources;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl.Protocols
{
	/// <summary>
	/// writer implementation
	/// </summary>
	internal class AutoPtkSellazaWriter : Writer
	{
		/// <summary>
		/// Set by Record and read later by WriteFileStatus to find RejectCode, so WriteFileStatus
		/// depends on Record having parsed the current record first. Each Record call replaces the
		/// stored document.
		/// </summary>
		private XDocument xDoc;

		/// <summary>
		/// construct an instance of this class
		/// </summary>
		/// <param name="output">output stream</param>
		/// <param name="filename">xml-filename</param>
		/// <param name="culture">culture</param>
		public AutoPtkSellazaWriter(System.IO.Stream output, string filename, string culture) : base(output, filename, culture, ProtocolResources.FileTypeAutoPtkCls)
		{
		}

		/// <summary>
		/// read the input string and write the transaction in the output stream
		/// </summary>
		/// <param name="record">input string with xml-data</param>
		public override void Record(string record)
		{
			XElement xItem = null;

			// Malformed XML makes Parse throw here, and the exception is not caught, so no rows
			// are added for this record.
			xDoc = System.Xml.Linq.XDocument.Parse(record);

			WriteHeader2(string.Format("{0}:", ProtocolResources.GeneralInformation));

			// FileID is written whenever the element exists, even with empty text.
			xItem = XmlTextHelper.GetXElement(this.xDoc.ToString(), "FileID");
			if (xItem != null)
			{
				WriteTableEntry(ProtocolResources.FileId, WebUtility.HtmlEncode(xItem.Value));
			}

            xItem = XmlTextHelper.GetXElement(this.xDoc.ToString(), "ErrorCode");
            if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
			{
                WriteErrorCode(xItem.Value);
			}

			xItem = XmlTextHelper.GetXElement(this.xDoc.ToString(), "ErrorDescription");
			if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
			{
				WriteTableEntry(ProtocolResources.ErrorDescription, WebUtility.HtmlEncode(xItem.Value));
			}

			xItem = XmlTextHelper.GetXElement(this.xDoc.ToString(), "FileStatus");
            if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
			{
                WriteFileStatus(xItem.Value);
			}

			// DTA_STATUS and ERR_PAYM_LIST are only rendered when they have child elements;
			// text-only content is ignored.
			xItem = XmlTextHelper.GetXElement(this.xDoc.ToString(), "DTA_STATUS");
			if (xItem != null && xItem.HasElements)
			{
                WriteDtaStatus(xItem);
			}

			xItem = XmlTextHelper.GetXElement(this.xDoc.ToString(), "ERR_PAYM_LIST");
			if (xItem != null && xItem.HasElements)
			{
                WriteErrorList(xItem);
			}
		}

        /// <summary>
        /// Trims the value and writes an upload-status row for "0", "1" and "-1" only. Any other
        /// code adds nothing to the report.
        /// </summary>
        private void WriteErrorCode(string value)
        {
            switch (value.Trim())
            {
                case "0":
                    WriteTableEntry(ProtocolResources.UploadStatus, ProtocolResources.UploadSuccessful);
                    break;
                case "1":
                    WriteTableEntry(ProtocolResources.UploadStatus, ProtocolResources.WrongFileFormat_FileRejected);
                    break;
                case "-1":
                    WriteTableEntry(ProtocolResources.UploadStatus, ProtocolResources.SystemCurrentlyNotAvailable);
                    break;
            }
        }

        /// <summary>
        /// Writes a file-status row for codes "0" to "3". Only "1" adds a second row, the reject
        /// reason, directly beneath it.
        /// </summary>
        private void WriteFileStatus(string value)
        {
            switch (value.Trim())
            {
                case "0": // Ok
                    WriteTableEntry(ProtocolResources.FileStatus, ProtocolResources.NoErrorsPaymentsAreProcessed);
                    break;
                case "1": // No
                    WriteTableEntry(ProtocolResources.FileStatus, string.Format("{0} {1}", ProtocolResources.FileRejected, ProtocolResources.SeeFollowing));
                    // RejectCode is searched in the whole stored document, not just near
                    // FileStatus. A missing element passes null on to WriteRejectCode.
                    XElement xElement = XmlTextHelper.GetXElement(this.xDoc.ToString(), "RejectCode");
                    WriteRejectCode(xElement != null ? xElement.Value : null);
                    break;
                case "2":
                    WriteTableEntry(ProtocolResources.FileStatus, string.Format("{0} {1}",ProtocolResources.FileWithError, ProtocolResources.SeeDetails));
                    break;
                case "3": // not yet
                    WriteTableEntry(ProtocolResources.FileStatus, string.Format("{0} {1}",ProtocolResources.FileIsCheckedInProgress, ProtocolResources.TheFurtherStatusHasToBeRequested));
                    break;
            }
        }

        /// <summary>
        /// A blank or null value gives the "no reject reason available" row and returns before the
        /// switch is reached.
        /// </summary>
        private void WriteRejectCode(string value)
        {
            if (value.IsNullOrWhiteSpace())
            {
                WriteTableEntry(ProtocolResources.RejectReason, ProtocolResources.NoRejectReasonAvailable);
                return;
            }

            switch (value.Trim())
            {
                case "0":
                    WriteTableEntry(ProtocolResources.RejectReason, ProtocolResources.NoValidFile_FileContainsFormatError);
                    break;
                case "1":
                    WriteTableEntry(ProtocolResources.RejectReason, ProtocolResources.TransactionIsDestinedToAnotherBank);
                    break;
                case "2":
                    WriteTableEntry(ProtocolResources.RejectReason, ProtocolResources.IncorrectAccountNumber);
                    break;
                case "3":
                    WriteTableEntry(ProtocolResources.RejectReason, ProtocolResources.TooManyErrorsFound);
                    break;
                // An unknown code is HTML-encoded and placed into the CodeNotTranslated format.
                // For example, " 7 " is written as that text filled with "7".
                default:
                    WriteTableEntry(ProtocolResources.RejectReason, string.Format(ProtocolResources.CodeNotTranslated, WebUtility.HtmlEncode(value.Trim())));
                break;
            }
        }

        /// <summary>
        /// Each of the four counts is written whenever its element exists inside DTA_STATUS, even
        /// if it is empty, and the values are HTML-encoded.
        /// </summary>
        private void WriteDtaStatus(XElement xElemSource)
        {
            XElement xItem = null;
            xItem = XmlTextHelper.GetXElement(xElemSource.ToString(), "DTA_PAYMENTS_COUNT");
            if (xItem != null)
            {
                WriteTableEntry(ProtocolResources.PaymentsCount, WebUtility.HtmlEncode(xItem.Value));
            }
            xItem = XmlTextHelper.GetXElement(xElemSource.ToString(), "DTA_VALID_PAYMENTS_COUNT");
            if (xItem != null)
            {
                WriteTableEntry(ProtocolResources.PaymentsCountValid, WebUtility.HtmlEncode(xItem.Value));
            }
            xItem = XmlTextHelper.GetXElement(xElemSource.ToString(), "DTA_SIGN_MTAN_PAYMENTS_COUNT");
            if (xItem != null)
            {
                WriteTableEntry(ProtocolResources.PaymentsCountMtan, WebUtility.HtmlEncode(xItem.Value));
            }
            xItem = XmlTextHelper.GetXElement(xElemSource.ToString(), "DTA_ERROR_PAYMENTS_COUNT");
            if (xItem != null)
            {
                WriteTableEntry(ProtocolResources.PaymentsCountErroneous, WebUtility.HtmlEncode(xItem.Value));
            }
        }

        /// <summary>
        /// Writes nothing, not even the heading, when there are no "record" descendants.
        /// </summary>
        private void WriteErrorList(XElement xElemSource)
        {
            int i = 0;
            XElement xItem = null;

            var records = xElemSource.Descendants("record").ToList();
            if (records == null || records.Count == 0)
            {
                return;
            }

            // The line break and heading close the previous table. All payments then share one new
            // table, separated by header rows, and the row styles keep alternating across payments
            // because they only reset when a table opens.
            WriteLineBreak();
            WriteHeader2(string.Format("{0}:", ProtocolResources.DetailsErroneous));
            foreach (var record in records)
            {
                // Amount and currency are reset for each record, so a missing value never carries
                // over from the previous payment.
                var currency = string.Empty;
                var amount = string.Empty;

                // Payments are numbered from 1 in document order, giving header rows such as "1. "
                // + Payment and "2. " + Payment.
                i++;
                WriteTableHeader(string.Format("{0}. {1}", i, ProtocolResources.Payment));

                xItem = XmlTextHelper.GetXElement(record.ToString(), "PAYM_PAYMENT_TYPE_CD");
                if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
                {
                    WritwelleTroTypeCode(xItem.Value);
                }

                xItem = XmlTextHelper.GetXElement(record.ToString(), "PAYM_EXTL_REF_NR");
                if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
                {
                    WriteTableEntry(ProtocolResources.SequenceNumber, WebUtility.HtmlEncode(xItem.Value));
                }

                xItem = XmlTextHelper.GetXElement(record.ToString(), "PAYM_BENEFICIARY1");
                if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
                {
                    WriteTableEntry(ProtocolResources.Creditor, WebUtility.HtmlEncode(xItem.Value));
                }

                xItem = XmlTextHelper.GetXElement(record.ToString(), "PAYM_ACCOUNT_NO");
                if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
                {
                    WriteTableEntry(ProtocolResources.CreditorAccount, WebUtility.HtmlEncode(xItem.Value));
                }

                xItem = XmlTextHelper.GetXElement(record.ToString(), "PAYM_EXECUTE_AT");
                if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
                {
                    // When ToDateTime returns a value for this pattern, it is shown as a short
                    // date in the thread culture set by the Writer constructor. Otherwise the raw
                    // trimmed text is written, HTML-encoded.
                    var dateValue = xItem.Value.Trim().ToDateTime("yyyy-MM-dd HH:mm:ss.fff");
                    if (dateValue.HasValue)
                    {
                        WriteTableEntry(ProtocolResources.ExecutionDate, dateValue.Value.ToShortDateString());
                    }
                    else
                    {
                        WriteTableEntry(ProtocolResources.ExecutionDate, WebUtility.HtmlEncode(xItem.Value.Trim()));
                    }
                }

                xItem = XmlTextHelper.GetXElement(record.ToString(), "PAYM_CURR_MNEMONIC");
                if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
                {
                    currency = xItem.Value.Trim();
                }

                xItem = XmlTextHelper.GetXElement(record.ToString(), "PAYM_AMOUNT");
                if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
                {
                    amount = xItem.Value.Trim();
                }

                // The amount row is always written. For example, "1250.00" and "CHF" give "1250.00
                // CHF", while missing values leave a cell holding only the spacing.
                WriteTableEntry(ProtocolResources.Amount, WebUtility.HtmlEncode(string.Format("{0} {1}", amount, currency)));

                xItem = XmlTextHelper.GetXElement(record.ToString(), "PAYM_ERROR_KEY_CD");
                if (xItem != null && !xItem.Value.IsNullOrWhiteSpace())
                {
                    WriteTableEntry(ProtocolResources.ErrorMessage, WebUtility.HtmlEncode(xItem.Value));
                }
            }
        }

        /// <summary>
        /// Maps the trimmed payment-type code to a resource text and writes it as the
        /// type-of-payment row.
        /// </summary>
        private void WritwelleTroTypeCode(string value)
        {
            switch (value.Trim())
            {
                case "2": // Stamm-Nr.
                    WriteTableEntry(ProtocolResources.TypeOfPayment, ProtocolResources.RedPaymentSlip);
                    break;
                case "3": // Differenzzahlung oder CHF-Zahlung
                    WriteTableEntry(ProtocolResources.TypeOfPayment, ProtocolResources.DomesticBankPaymentCHF);
                    break;
                case "4": // Umzwingbare Zahlung
                    WriteTableEntry(ProtocolResources.TypeOfPayment, ProtocolResources.DomesticBankPaymentOther);
                    break;
                case "5": // Nicht umzwingbare Zahlung
                    WriteTableEntry(ProtocolResources.TypeOfPayment, ProtocolResources.InternationalBankPayment);
                    break;
                case "6": // Konto-Nr.-Zahlung
                    WriteTableEntry(ProtocolResources.TypeOfPayment, ProtocolResources.AccountTransfer);
                    break;
                case "11": // internationaler Zahlungsauftrag
                    WriteTableEntry(ProtocolResources.TypeOfPayment, ProtocolResources.InternationalPaymentInstruction);
                    break;
                case "12": // orangenfarbener Einzahlungsschein mit ES-Referenznummer
                    WriteTableEntry(ProtocolResources.TypeOfPayment, ProtocolResources.OrangwelleTroSlip);
                    break;
                // Any code not listed is shown HTML-encoded inside the CodeNotTranslated text, so
                // the row is still written.
                default:
                    WriteTableEntry(ProtocolResources.TypeOfPayment, string.Format(ProtocolResources.CodeNotTranslated, WebUtility.HtmlEncode(value.Trim())));
                    break;
            }
        }
    }
}
