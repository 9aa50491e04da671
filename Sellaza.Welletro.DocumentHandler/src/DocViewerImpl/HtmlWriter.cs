/*
 * Renders payment, direct debit and payment status report data as one self-contained HTML page and
 * writes it as UTF-8 to the caller's stream. Each public write method opens the page with an
 * embedded style sheet, adds h1/h2 headings and table rows to the shared StringBuilder, then
 * closes the page and calls WriteFile. WriteFile copies the text to the stream and rewinds it.
 * Rows go through WriteTableEntry or WriteTableHeader, which open a table on demand and pick CSS
 * classes that alternate row by row. Cell content is emitted as raw markup, so callers HTML-encode
 * data text before building a cell. The class also acts as a visitor for payment reasons and party
 * identifications, turning them into encoded cell text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Net;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.DocViewerImpl.Resources;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Helper;
using System.Reflection;
using Sellaza.Welletro.Common.Constants;

namespace Sellaza.Welletro.DocumentHandler.DocViewerImpl
{
    /// <summary>
    /// Implements IWriter for the document kinds, plus two visitor interfaces whose Handle methods
    /// are reached through Accept on payment reasons and party identifications. One instance yields
    /// one page: sb is never cleared, so a second write call would append another complete HTML
    /// document after the first and write both.
    /// </summary>
    internal class HtmlWriter :IWriter, IPaymentInformationVisitor<string, string>, IPartyIdentificationVisitor<string, string>
    {
        private readonly StringBuilder sb;
        /// <summary>
        /// Receives the finished page only in WriteFile. It must support seeking, because WriteFile
        /// rewinds it to the start after writing.
        /// </summary>
        private readonly Stream output;
        private string currency;
        /// <summary>
        /// Extra name/value pairs added to the general section of payment and direct debit pages.
        /// Null or empty adds nothing, and Name and Value are put into cells without encoding, so
        /// they are emitted exactly as given.
        /// </summary>
        private List<NameAndValue> commonEntries;

        /// <summary>
        /// Nothing is written to output here; the stream is only touched when a write method
        /// finishes and calls WriteFile.
        /// </summary>
        public HtmlWriter(Stream output, List<NameAndValue> commonEntries)
        {
            this.output = output;
            this.sb = new StringBuilder();
            this.commonEntries = commonEntries;
        }

        #region IWriter Members

        /// <summary>
        /// Write the payment document
        /// </summary>
        /// <param name="docInfo">Payment document info</param>
        /// <param name="trxList">Transaction list</param>
        /// <param name="total">Totals</param>
        public void WritwelleTroDocument(PaymentDocument docInfo, List<TransactionExt> trxList, Total total)
        {
            string s = string.Empty;

            // The page start must come first because it opens html and body and embeds the style
            // sheet that all later class names refer to.
            WriteFileStart();

            // The heading combines the payment resource text with the short label from GetDocType,
            // e.g. the pain.001 label when docInfo.Type equals the name of
            // FileFormat.ISO200022_Pain001.
            WriteHeader1(string.Format("{0} ({1})", DocViewerResources.Payment, GetDocType(docInfo.Type)));
            // An empty list gives a short page with the creation date and a payment count of 0,
            // then returns early. No grouping, currency or total is computed for it.
            if (trxList.FirstOrDefault() == null)
            {
                // no payment
                WriteHeader2(DocViewerResources.GeneralInformation);

                s = docInfo.CreatedAt.ToString("dd.MM.yyyy");
                if (!string.IsNullOrEmpty(s))
                {
                    WriteTableEntry(new Row(RowType.General)
                        {
                            Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.CreationDate, FormatType.Header),
                                                new Cell(s, FormatType.Text)
                                            }
                        });
                }

                WriteTableEntry(new Row(RowType.General)
                    {
                        Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.NumberOfPayments, FormatType.Header),
                                                new Cell("0", FormatType.Text)
                                            }
                    });
                // Closing and writing the page here is needed because of the early return; without
                // it the stream would receive nothing.
                WriteFileEnd();
                WriteFile();
                return;
            }

            // Groups the transactions for the detail loop below and supplies the Currency value
            // shown in the general section and on the total line.
            TransactionExtGroupList trxGroupList = new TransactionExtGroupList(trxList);

            // general information
            WriteHeader2(DocViewerResources.GeneralInformation);

            s = docInfo.CreatedAt.ToString("dd.MM.yyyy");
            if (!string.IsNullOrEmpty(s))
            {
                WriteTableEntry(new Row(RowType.General)
                    {
                        Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.CreationDate, FormatType.Header),
                                                new Cell(s, FormatType.Text)
                                            }
                    });
            }

            // The payment count comes from the list, while the total amount comes from the
            // supplied Total; the two are not compared here.
            WriteTableEntry(new Row(RowType.General)
                {
                    Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.NumberOfPayments, FormatType.Header),
                                                new Cell(trxList.Count().ToString(), FormatType.Text)
                                            }
                });

            WriteTableEntry(new Row(RowType.General)
                {
                    Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.Currency, FormatType.Header),
                                                new Cell(Encode(trxGroupList.Currency), FormatType.Text)
                                            }
                });

            // The N format uses the current culture's separators and decimal digits, e.g. 1234.5
            // becomes 1,234.50 under an English culture.
            WriteTableEntry(new Row(RowType.General)
                {
                    Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.Total, FormatType.Header),
                                                new Cell(total.TotalAmount.ToString("N"), FormatType.Text)
                                            }
                });


            if (commonEntries != null && commonEntries.Any())
            {

                // Each common entry becomes one General row; its label and value alternate styles
                // with the rows above, since they share the same table.
                foreach (NameAndValue entry in commonEntries)
                {
                    WriteTableEntry(new Row(RowType.General)
                    {
                        Cells = new List<Cell>()
                                            {
                                                new Cell(entry.Name, FormatType.Header),
                                                new Cell(entry.Value, FormatType.Text)
                                            }
                    });
                }
            }

            // payment details
            WriteHeader2(DocViewerResources.PaymentDetails);

            // A DetailHeader1 row makes WriteTableHeader open a new table with id detail, because
            // the h2 just closed the general one. Its seven columns fix the layout that every
            // detail row and the total line must match.
            Row hdr_r = new Row(RowType.DetailHeader1);
                hdr_r.Cells.Add(new Cell(DocViewerResources.Debitor, FormatType.Header));
                hdr_r.Cells.Add(new Cell(DocViewerResources.ExecutionDate, FormatType.Text));
                hdr_r.Cells.Add(new Cell(DocViewerResources.TransactionType, FormatType.Text));
                hdr_r.Cells.Add(new Cell(DocViewerResources.Creditor, FormatType.Text));
                hdr_r.Cells.Add(new Cell(DocViewerResources.AdditionalInformation, FormatType.Text));
                hdr_r.Cells.Add(new Cell(DocViewerResources.Currency, FormatType.Small));
                hdr_r.Cells.Add(new Cell(DocViewerResources.Amount, FormatType.Total));
            WriteTableHeader(hdr_r);

            // Groups are written in the order TransactionExtGroupList enumerates them. Inside a
            // group, rows are sorted by value date, e.g. value dates 05.03 and 01.03 appear as
            // 01.03 then 05.03.
            foreach (TransactionExtGroup group in trxGroupList)
            {
                decimal sumByExecDate = 0;

                foreach (TransactionExt trx in group.TransactionExtList.OrderBy(x => x.Trx.ValueDate))
                {
                    Row row = new Row(RowType.DetailText);

                    // debitor info + account
                    s = string.Empty;
                    // The party cell shows GetAddress text when a Debitor is set. With an address,
                    // the encoded account goes in bold above it; with no name and no address, the
                    // encoded account alone fills the cell.
                    if (trx.Trx.Debitor != null)
                    {
                        s = GetAddress(trx.Trx.Debitor.Name, trx.Trx.Debitor.Address);
                    }
                    if (string.IsNullOrEmpty(s))
                    {
                        s = Encode(trx.Trx.DebitorAccount);
                    }
                    else
                    {
                        s = string.Format("<b>{0}</b><br>{1}", Encode(trx.Trx.DebitorAccount), s);
                    }
                    row.Cells.Add(new Cell(s, FormatType.Header));

                    // exec date
                    if (trx.Trx.ExecutionDate != null && trx.Trx.ExecutionDate != DateTime.MinValue)
                    {
                        // The execution date is shown when set and not DateTime.MinValue.
                        // Otherwise the value date is used, so the date column is never empty.
                        s = trx.Trx.ExecutionDate.Value.ToString("dd.MM.yyyy");
                    }
                    else
                    {
                        s = trx.Trx.ValueDate.ToString("dd.MM.yyyy");
                    }
                    row.Cells.Add(new Cell(s, FormatType.Text));

                    // trx type
                    row.Cells.Add(new Cell(GetTransactionType(trx.TrxType), FormatType.Text));

                    // creditor info + account
                    s = string.Empty;
                    // Same rule as the debitor cell, but added with Text format, so it gets the
                    // alternating value class instead of the header class.
                    if (trx.Trx.Creditor != null)
                    {
                        s = GetAddress(trx.Trx.Creditor.Name, trx.Trx.Creditor.Address);
                    }
                    if (string.IsNullOrEmpty(s))
                    {
                        s = Encode(trx.Trx.CreditorAccount);
                    }
                    else
                    {
                        s = string.Format("<b>{0}</b><br>{1}", Encode(trx.Trx.CreditorAccount), s);
                    }
                    row.Cells.Add(new Cell(s, FormatType.Text));

                    // reference
                    s = string.Empty;
                    // The payment reason is handed to this class as visitor through Accept, which
                    // ends in HandleStructured or HandleUnstructured and returns already encoded
                    // text. With no reason the cell stays empty and renders as a non-breaking
                    // space.
                    if (trx.Trx.PaymentReason != null)
                    {
                        s = trx.Trx.PaymentReason.Accept<string, string>(this, null);
                    }
                    row.Cells.Add(new Cell(s, FormatType.Text));

                    // currency + amount
                    row.Cells.Add(new Cell(Encode(trx.Trx.Currency), FormatType.Small));
                    if (currency != trx.Trx.Currency)
                    {
                        // to distinguish between 'total' row and mailbox 'total' row 
                        currency = "";
                    }
                    // Amounts use the same N format as the general total, so row amounts and the
                    // total line look alike.
                    row.Cells.Add(new Cell(trx.Trx.Amount.ToString("N"), FormatType.Total));
                    sumByExecDate += trx.Trx.Amount;

                    WriteTableEntry(row);
                }
             }

            // total line
            Row tot_r = new Row(RowType.DetailHeader1);
                // The total line fills the five middle columns with empty cells, which
                // WriteTableEntry renders as non-breaking spaces, so the line matches the
                // seven-column header.
                tot_r.Cells.Add(new Cell(DocViewerResources.Total, FormatType.Text));
                tot_r.Cells.Add(new Cell("", FormatType.Text));
                tot_r.Cells.Add(new Cell("", FormatType.Text));
                tot_r.Cells.Add(new Cell("", FormatType.Text));
                tot_r.Cells.Add(new Cell("", FormatType.Text));
                // When trxGroupList.Currency is null or empty, the literal DIV is shown instead of
                // a currency code.
                tot_r.Cells.Add(new Cell(string.IsNullOrEmpty(trxGroupList.Currency) ? "DIV" : Encode(trxGroupList.Currency), FormatType.Small));
                tot_r.Cells.Add(new Cell(total.TotalAmount.ToString("N"), FormatType.Total));
            // This row still lands in the detail table opened by the header row, because no
            // heading was written in between to close it.
            WriteTableEntry(tot_r);


            WriteFileEnd();
            WriteFile();
        }

        /// <summary>
        /// Write the payment report document
        /// </summary>
        public void WritwelleTroReport(PaymentReportDocument docInfo, PaymentGroupReport grpReport, List<PaymentReport> trxReportList, FileFormat format)
        {
            // Only the pain.002 and EBICS protocol formats produce output. Any other format
            // appends nothing and leaves the stream untouched.
            switch (format)
            {
                case FileFormat.ISO200022_Pain002:
                    WriteDefaultReport(docInfo, grpReport, trxReportList, format);
                    break;
                case FileFormat.EBICS_Protocol:
                    WriteHacProtocol(docInfo, grpReport, trxReportList);
                    break;
            }
        }

        /// <summary>
        /// Builds a pain.002 status page: general data on the report and the original message, the
        /// group status with reasons, then per payment information either its own status or one
        /// numbered block per transaction.
        /// </summary>
        private void WriteDefaultReport(PaymentReportDocument document, PaymentGroupReport grpReport, List<PaymentReport> pmtReportList, FileFormat format)
        {
            string str = string.Empty;
            // c numbers transactions across all payment reports on the page, not per report. Two
            // reports with two transactions each give blocks 1 to 4.
            int c = 0;
            IdentifierPainDocument doc = new IdentifierPainDocument();

            WriteFileStart();

            WriteHeader1(string.Format("{0} ({1})", DocViewerResources.PaymentStatusReport, GetDocType(document.Type)));

            // The identifier must be deserialized before doc.MsgId is read for the identification
            // row below.
            doc.Deserialize(document.Identifier);

            // pain.002 document details
            WriteHeader2(string.Format("{0}:", DocViewerResources.GeneralInformation));

            str = string.Empty;
            // The generated-by text starts as the encoded initiator name. When the initiator has
            // an Id, the visitor result replaces it; the visitor builds its text from the name
            // plus the identifiers, e.g. name X with BIC ABC gives X / ABC.
            if (document.Initiator != null)
            {
                str = Encode(document.Initiator.Name);
                if (document.Initiator.Id != null)
                    str = document.Initiator.Id.Accept<string, string>(this, document.Initiator.Name, null);
            }
            if (!str.IsNullOrWhiteSpace())
                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.GeneratedBy, FormatType.Header), new Cell(str, FormatType.Text) } });
            WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.Identification, FormatType.Header), new Cell(Encode(doc.MsgId), FormatType.Text) } });
            // This date includes the time to the second, unlike the day-only dates on the payment
            // and direct debit pages.
            str = document.CreatedAt.ToString("dd.MM.yyyy HH:mm:ss");
            if (!string.IsNullOrEmpty(str))
                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.CreationDate, FormatType.Header), new Cell(str, FormatType.Text) } });

            // original message
            if (!grpReport.MessageIdentification.IsNullOrWhiteSpace())
                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.OrgnlMsgId, FormatType.Header), new Cell(Encode(grpReport.MessageIdentification), FormatType.Text) } });
            if (!grpReport.MessageNameIdentification.IsNullOrWhiteSpace())
                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.OrgnlMsgNmId, FormatType.Header), new Cell(Encode(grpReport.MessageNameIdentification), FormatType.Text) } });

            // document status
            if (grpReport.GroupStatus != TransactionGroupStatusCode.Undefined)
                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.Status, FormatType.Header), new Cell(string.Format("<b>{0}</b>", Sellaza.Welletro.DocumentHandler.Resources.ExternalCodeSetTranslation.Get(grpReport.GroupStatus.ToString(), null)), FormatType.Text) } });
            // Group-level reasons are combined by GetStatusReasonInformations; an empty result
            // skips the status details row.
            str = GetStatusReasonInformations(grpReport.StatusReasonInformations);
            if (!str.IsNullOrWhiteSpace())
                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.StatusDetails, FormatType.Header), new Cell(str, FormatType.Text) } });
            // document details
            if (grpReport.HasPaymentInformation)
            {
                // The details section appears only when the group report says payment information
                // exists; otherwise the page ends after the general table.
                WriteHeader2(string.Format("{0}:", DocViewerResources.Details));
                foreach (PaymentReport trxReport in pmtReportList)
                {
                    // A payment information without transactions is shown as General rows: its id,
                    // its status when present and not Undefined, and its reasons.
                    if (trxReport.TransactionInformations == null || !trxReport.TransactionInformations.Any())
                    {
                        WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.OrgnlPmtInfId, FormatType.Header), new Cell(Encode(trxReport.PaymentInformationId), FormatType.Text) } });
                        if (trxReport.PaymentStatus.HasValue)
                            if (trxReport.PaymentStatus.Value != TransactionGroupStatusCode.Undefined)
                                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.Status, FormatType.Header), new Cell(string.Format("<b>{0}</b>", Sellaza.Welletro.DocumentHandler.Resources.ExternalCodeSetTranslation.Get(trxReport.PaymentStatus.Value.ToString(), null)), FormatType.Text) } });
                        str = GetStatusReasonInformations(trxReport.StatusReasonInformations);
                        if (!str.IsNullOrWhiteSpace())
                            WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.StatusDetails, FormatType.Header), new Cell(str, FormatType.Text) } });
                    }
                    else
                    {
                        foreach (PaymentTransactionInformation trxInfo in trxReport.TransactionInformations)
                        {
                            // From the second transaction on, the previous block's table is closed
                            // first, so the next header row opens a fresh detail table. The first
                            // block joins whatever table is open at that point.
                            c = c + 1;
                            if (c > 1)
                                WriteTableEnd();
                            Row hdr_r = new Row(RowType.DetailHeader1);
                            // A two-cell header row numbered with c, e.g. 3 followed by the
                            // payment resource text. The empty second cell keeps the row two
                            // columns wide.
                            hdr_r.Cells.Add(new Cell(string.Format("{0}. {1}", c, Sellaza.Welletro.DocumentHandler.Resources.ProtocolResources.Payment), FormatType.Header));
                            hdr_r.Cells.Add(new Cell("", FormatType.Header));
                            WriteTableHeader(hdr_r);

                            // The General rows of a block sit in the detail table opened by the
                            // header row, but they still get the alternating general label and
                            // value classes.
                            WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.TransactionReferenceNumber, FormatType.Header), new Cell(Encode(trxInfo.EndToEndId), FormatType.Text) } });
                            if (trxInfo.TransactionReference != null)
                            {
                                // The requested execution date uses the current culture's short
                                // date pattern, unlike the fixed dd.MM.yyyy pattern used elsewhere
                                // on these pages.
                                if (trxInfo.TransactionReference.RequestedExecutionDate != null)
                                    WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.RequestedExecutionDate, FormatType.Header), new Cell(trxInfo.TransactionReference.RequestedExecutionDate.Value.ToShortDateString(), FormatType.Text) } });
                                // The instructed amount is preferred; the equivalent amount is
                                // shown only when there is no instructed amount. Neither row
                                // appears when both are null. Amount and currency are joined with
                                // a space, like 100.00 CHF, before encoding.
                                if (trxInfo.TransactionReference.InstructedAmount != null)
                                    WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.Amount, FormatType.Header), new Cell(Encode(string.Format("{0} {1}", trxInfo.TransactionReference.InstructedAmount.Amount, trxInfo.TransactionReference.InstructedAmount.Currency)), FormatType.Text) } });
                                else if (trxInfo.TransactionReference.EquivalentAmount != null)
                                    WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.Amount, FormatType.Header), new Cell(Encode(string.Format("{0} {1}", trxInfo.TransactionReference.EquivalentAmount.Amount, trxInfo.TransactionReference.EquivalentAmount.Currency)), FormatType.Text) } });
                                // Account cells show the encoded IBAN, or stay blank when the
                                // account or its IBAN is missing.
                                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.DebitorAccount, FormatType.Header), new Cell(GetAccountNumber(trxInfo.TransactionReference.DebtorAccount), FormatType.Text) } });
                                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.CreditorAccount, FormatType.Header), new Cell(GetAccountNumber(trxInfo.TransactionReference.CreditorAccount), FormatType.Text) } });
                            }
                            // Transaction status text is not wrapped in bold, unlike the group and
                            // payment status rows.
                            if (trxInfo.TransactionStatus.HasValue)
                                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.Status, FormatType.Header), new Cell(Sellaza.Welletro.DocumentHandler.Resources.ExternalCodeSetTranslation.Get(trxInfo.TransactionStatus.Value.ToString(), null), FormatType.Text) } });
                            str = GetStatusReasonInformations(trxInfo.StatusReasonInformations);
                            if (!str.IsNullOrWhiteSpace())
                                WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.StatusDetails, FormatType.Header), new Cell(str, FormatType.Text) } });
                        }
                    }
                }
            }

            // Closes any open block table and the page, then copies everything to the stream.
            WriteFileEnd();
            WriteFile();
        }

        /// <summary>
        /// Builds the EBICS customer protocol page: host id, creation time and message id, then a
        /// four-column table with one row per protocol entry.
        /// </summary>
        private void WriteHacProtocol(PaymentReportDocument document, PaymentGroupReport grpReport, List<PaymentReport> trxReportList)
        {
            string str = string.Empty;
            // Reused for every protocol entry and emptied before each entry that has reason
            // information, so originators of earlier entries do not carry over.
            StringBuilder parties = new StringBuilder();

            WriteFileStart();

            IdentifierPainDocument doc = new IdentifierPainDocument();
            WriteHeader1(string.Format("{0} ({1})", DocViewerResources.EbicsCustomerLog, GetDocType(document.Type).ToString()));

            if (document != null)
            {
                WriteHeader2(DocViewerResources.GeneralInformation);

                // The host id is the first Other identification of the initiator. Without one, str
                // stays empty and the row is skipped.
                if (document.Initiator != null && document.Initiator.Id != null && document.Initiator.Id.Other != null)
                {
                    Identification<string> id = document.Initiator.Id.Other.FirstOrDefault();
                    if (id != null)
                        str = Encode(id.Id);
                }
                if (str != string.Empty)
                    WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.HostId, FormatType.Header), new Cell(str, FormatType.Text) } });

                str = document.CreatedAt.ToString("dd.MM.yyyy HH:mm:ss");
                if (!string.IsNullOrEmpty(str))
                    WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.CreationDate, FormatType.Header), new Cell(str, FormatType.Text) } });

                str = string.Empty;

                // The message id row is written only when deserializing the identifier produced a
                // non-empty MsgId.
                doc.Deserialize(document.Identifier);
                if (!string.IsNullOrEmpty(doc.MsgId))
                    WriteTableEntry(new Row(RowType.General) { Cells = new List<Cell>() { new Cell(DocViewerResources.MsgId, FormatType.Header), new Cell(Encode(doc.MsgId), FormatType.Text) } });
            }

            WriteHeader2(DocViewerResources.Details);

            // Four header columns: action, result, the identification of parties, and additional
            // information. Each entry row below adds exactly four cells to match.
            Row hdr_r = new Row(RowType.DetailHeader1);
            hdr_r.Cells.Add(new Cell(DocViewerResources.Action, FormatType.Header));
            hdr_r.Cells.Add(new Cell(DocViewerResources.ResultOfTheAction, FormatType.Header));
            hdr_r.Cells.Add(new Cell(DocViewerResources.Identification, FormatType.Header));
            hdr_r.Cells.Add(new Cell(DocViewerResources.AdditionalInformation, FormatType.Header));
            WriteTableHeader(hdr_r);

            foreach (PaymentReport trxReport in trxReportList)
            {
                Row row = new Row(RowType.DetailText);

                str = string.Empty;
                // PaymentInformationId carries an action code that is mapped to its localized
                // text. Any code not listed shows the Unknown resource text.
                switch (trxReport.PaymentInformationId)
                {
                    case "FILE_UPLOAD":
                        str = DocViewerResources.FILE_UPLOAD;
                        break;
                    case "FILE_DOWNLOAD":
                        str = DocViewerResources.FILE_DOWNLOAD;
                        break;
                    case "ES_UPLOAD":
                        str = DocViewerResources.ES_UPLOAD;
                        break;
                    case "ES_DOWNLOAD":
                        str = DocViewerResources.ES_DOWNLOAD;
                        break;
                    case "ES_VERIFICATION":
                        str = DocViewerResources.ES_VERIFICATION;
                        break;
                    case "VEU_FORWARDING":
                        str = DocViewerResources.VEU_FORWARDING;
                        break;
                    case "VEU_VERIFICATION":
                        str = DocViewerResources.VEU_VERIFICATION;
                        break;
                    case "VEU_VERIFICATION_END":
                        str = DocViewerResources.VEU_VERIFICATION_END;
                        break;
                    case "VEU_CANCEL_ORDER":
                        str = DocViewerResources.VEU_CANCEL_ORDER;
                        break;
                    case "ADDITIONAL":
                        str = DocViewerResources.ADDITIONAL;
                        break;
                    case "ORDER_HAC_FINAL_POS":
                        str = DocViewerResources.ORDER_HAC_FINAL_POS;
                        break;
                    case "ORDER_HAC_FINAL_NEG":
                        str = DocViewerResources.ORDER_HAC_FINAL_NEG;
                        break;
                    default:
                        str = DocViewerResources.Unknown;
                        break;
                }
                row.Cells.Add(new Cell(str, FormatType.Text));

                string result = string.Empty;
                string parties_str = string.Empty;
                string informations = string.Empty;

                // Only the first reason entry of a protocol entry is used. Without one, the
                // result, parties and information cells stay empty and render as non-breaking
                // spaces.
                if (trxReport.StatusReasonInformations != null)
                {
                    ReturnInformation rtrnInfo = trxReport.StatusReasonInformations.FirstOrDefault();

                    if (rtrnInfo != null)
                    {
                        // The result column shows the reason code name translated through
                        // ExternalCodeSetTranslation.
                        result = Sellaza.Welletro.DocumentHandler.Resources.ExternalCodeSetTranslation.Get(rtrnInfo.ReturnReason.ToString(), null);
                        parties.Remove(0, parties.Length);

                        // The originator name goes first in bold, then one encoded line per Other
                        // identification as scheme: id, e.g. scheme A and id 7 give A: 7.
                        // AppendLine breaks in \r\n form become <br/> in WriteTableEntry.
                        if (rtrnInfo.ReturnOriginator != null)
                        {
                            str = rtrnInfo.ReturnOriginator.Name;
                            if (!string.IsNullOrEmpty(str))
                                parties.AppendLine(string.Format("<b>{0}</b>", Encode(str)));
                            if (rtrnInfo.ReturnOriginator.Id != null && rtrnInfo.ReturnOriginator.Id.Other != null)
                                foreach (Identification<string> party in rtrnInfo.ReturnOriginator.Id.Other)
                                    parties.AppendLine(Encode(string.Format("{0}: {1}", party.SchemeName, party.Id)));
                        }
                        parties_str = parties.ToString();

                        // AdditionalInfo must be non-null here because Any is called on it. Its
                        // lines are encoded and joined with <br>.
                        if (rtrnInfo.AdditionalInfo.Any())
                            informations = string.Join("<br>", rtrnInfo.AdditionalInfo.Select(x => Encode(x)).ToArray());
                    }
                }
                row.Cells.Add(new Cell(result, FormatType.Text));
                row.Cells.Add(new Cell(parties_str, FormatType.Text));
                row.Cells.Add(new Cell(informations, FormatType.Text));
                WriteTableEntry(row);
            }

            WriteFileEnd();
            WriteFile();
        }

        /// <summary>
        /// Write the direct debit document
        /// </summary>
        /// <param name="docInfo">Direct debit document info</param>
        /// <param name="trxDirectDebitList">Transaction list with direct debits</param>
        /// <param name="total">Totals</param>
        public void WriteDirectDebit(DirectDebitDocument docInfo, List<TransactionDirectDebit> trxDirectDebitList, Total total)
        {
            // Builds the direct debit page: general data and totals, the creditor once when all
            // transactions share it, then one row per transaction and a total line.
            string s = string.Empty;
            bool oneCreditorAccount = false;

            WriteFileStart();

            WriteHeader1(string.Format("{0} ({1})", DocViewerResources.DirectDebit, GetDocType(docInfo.Type)));

            // True only when every transaction has the same creditor account. An empty list gives
            // a count of 0 and so false.
            oneCreditorAccount = (trxDirectDebitList.Select(x => x.CreditorAccount).Distinct().Count() == 1);
            WriteHeader2(DocViewerResources.GeneralInformation);

            s = docInfo.CreatedAt.ToString("dd.MM.yyyy");
            if (!string.IsNullOrEmpty(s))
            {
                WriteTableEntry(new Row(RowType.General)
                {
                    Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.CreationDate, FormatType.Header),
                                                new Cell(s, FormatType.Text)
                                            }
                });
            }

            // The count comes from total.NumberOfTransactions, whereas the payment page counts the
            // list itself.
            WriteTableEntry(new Row(RowType.General)
            {
                Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.NumberOfPayments, FormatType.Header),
                                                new Cell(total.NumberOfTransactions.ToString(), FormatType.Text)
                                            }
            });

            // The currency is taken from the first transaction only; with an empty list, null is
            // passed to Encode.
            WriteTableEntry(new Row(RowType.General)
            {
                Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.Currency, FormatType.Header),
                                                new Cell(Encode(trxDirectDebitList.FirstOrDefault()?.Currency), FormatType.Text)
                                            }
            });

            WriteTableEntry(new Row(RowType.General)
            {
                Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.Total, FormatType.Header),
                                                new Cell(total.TotalAmount.ToString("N"), FormatType.Text)
                                            }
            });

            // Same common entries as on the payment page, written as General rows in list order.
            if (commonEntries != null && commonEntries.Any())
            {
                commonEntries.ForEach(x =>WriteTableEntry(new Row(RowType.General)
                    {
                        Cells = new List<Cell>()
                                            {
                                                new Cell(x.Name, FormatType.Header),
                                                new Cell(x.Value, FormatType.Text)
                                            }
                    }));                      
            }

            // With a single creditor account, it is shown once here as the bold account above the
            // creditor address. The creditor column is then left out of the header, every row and
            // the total line, so all of them have five columns instead of six.
            if (oneCreditorAccount)
            {
                if (trxDirectDebitList.First().Creditor != null)
                {
                    s = GetAddress(trxDirectDebitList.First().Creditor.Name, trxDirectDebitList.First().Creditor.Address);
                }
                WriteTableEntry(new Row(RowType.General)
                    {
                        Cells = new List<Cell>()
                                            {
                                                new Cell(DocViewerResources.CreditorDirectDebit, FormatType.Header),
                                                new Cell(string.Format("<b>{0}</b><br>{1}", Encode(trxDirectDebitList.First().CreditorAccount), s), FormatType.Text)
                                            }
                    });
            }

            WriteHeader2(DocViewerResources.Details);

            // Column order must match the cells added per row below: debitor, date, reference,
            // optional creditor, currency, amount.
            Row hdr_r = new Row(RowType.DetailHeader1);
            hdr_r.Cells.Add(new Cell(DocViewerResources.DebitorDirectDebit, FormatType.Header));
            hdr_r.Cells.Add(new Cell(DocViewerResources.Date, FormatType.Text));
            hdr_r.Cells.Add(new Cell(DocViewerResources.AdditionalInformation, FormatType.Text));
            if (!oneCreditorAccount)
            {
                hdr_r.Cells.Add(new Cell(DocViewerResources.CreditorDirectDebit, FormatType.Text));
            }
            hdr_r.Cells.Add(new Cell(DocViewerResources.Currency, FormatType.Small));
            hdr_r.Cells.Add(new Cell(DocViewerResources.Amount, FormatType.Total));
            WriteTableHeader(hdr_r);

            // Rows follow the list order; unlike the payment page, they are neither grouped nor
            // sorted.
            foreach (TransactionDirectDebit trxDd in trxDirectDebitList)
            {
                Row row = new Row(RowType.DetailText);

                // debitor info + account
                s = string.Empty;
                if (trxDd.Debitor != null)
                {
                    s = GetAddress(trxDd.Debitor.Name, trxDd.Debitor.Address);
                }
                if (string.IsNullOrEmpty(s))
                {
                    s = Encode(trxDd.DebitorAccount);
                }
                else
                {
                    s = string.Format("<b>{0}</b><br>{1}", Encode(trxDd.DebitorAccount), s);
                }
                row.Cells.Add(new Cell(s, FormatType.Header));
                // The requested collection date always fills the date column, in dd.MM.yyyy form.
                row.Cells.Add(new Cell(trxDd.RequestedCollectionDate.ToString("dd.MM.yyyy"), FormatType.Text));

                // reference
                s = string.Empty;
                // Only the unstructured remittance text is shown. Null-conditional access leaves
                // the cell blank when RemittanceInformation or Ustrd is missing.
                s = Encode(trxDd.RemittanceInformation?.Ustrd?.Value);
                row.Cells.Add(new Cell(s, FormatType.Text));

                // creditor
                if (!oneCreditorAccount)
                {
                    s = string.Empty;
                    if (trxDd.Creditor != null)
                    {
                        s = GetAddress(trxDd.Creditor.Name, trxDd.Creditor.Address);
                    }
                    if (string.IsNullOrEmpty(s))
                    {
                        s = Encode(trxDd.CreditorAccount);
                    }
                    else
                    {
                        s = string.Format("<b>{0}</b><br>{1}", Encode(trxDd.CreditorAccount), s);
                    }
                    row.Cells.Add(new Cell(s, FormatType.Text));
                }

                // currency + amount
                row.Cells.Add(new Cell(Encode(trxDd.Currency), FormatType.Small));
                if (currency != trxDd.Currency)
                {
                    // to distinguish between 'total' row and mailbox 'total' row 
                    currency = "";
                }
                row.Cells.Add(new Cell(trxDd.Amount.ToString("N"), FormatType.Total));

                WriteTableEntry(row);
            }

            // total line
            Row tot_r = new Row(RowType.DetailHeader1);
            // The total line adds two empty cells, plus a third when the creditor column is
            // present, so it keeps the same width as the header.
            tot_r.Cells.Add(new Cell(DocViewerResources.Total, FormatType.Text));
            tot_r.Cells.Add(new Cell("", FormatType.Text));
            tot_r.Cells.Add(new Cell("", FormatType.Text));
            if (!oneCreditorAccount)
            {
                tot_r.Cells.Add(new Cell("", FormatType.Text));
            }
            // The total line repeats the first transaction's currency, with the amount taken from
            // the supplied Total.
            tot_r.Cells.Add(new Cell(Encode(trxDirectDebitList.FirstOrDefault()?.Currency), FormatType.Small));
            tot_r.Cells.Add(new Cell(total.TotalAmount.ToString("N"), FormatType.Total));
            WriteTableEntry(tot_r);

            WriteFileEnd();
            WriteFile();
        }
        #endregion

        /// <summary>
        /// Maps the Type string, compared with FileFormat member names, to a short label. Both
        /// CH_LSV and CH_BDD show LSV. An unmatched value is HTML-encoded and shown as is.
        /// </summary>
        private string GetDocType(string value)
        {
            if (value == FileFormat.ISO200022_Pain001.ToString())
            {
                return "pain.001";
            }
            else if (value == FileFormat.CH_DTA.ToString())
            {
                return "DTA";
            }
            else if (value == FileFormat.CH_EZAG.ToString())
            {
                return "EZAG";
            }
            else if (value == FileFormat.ISO200022_Pain008.ToString())
            {
                return "pain.008";
            }
            else if (value == FileFormat.CH_LSV.ToString())
            {
                return "LSV";
            }
            else if (value == FileFormat.CH_BDD.ToString())
            {
                return "LSV";
            }
            else if (value == FileFormat.ISO200022_Pain002.ToString())
            {
                return "pain.002";
            }
            else if (value == FileFormat.EBICS_Protocol.ToString())
            {
                return "HAC";
            }
            return Encode(value);
        }

        /// <summary>
        /// Known codes map to localized names. Unknown, ChequeOrder and any other code show the
        /// enum member name.
        /// </summary>
        private string GetTransactionType(TransactionExt.TrxTypeCode code)
        {
            switch (code)
            {
                case TransactionExt.TrxTypeCode.EsrPayment:
                    return DocViewerResources.IsrPayment;
                case TransactionExt.TrxTypeCode.EsrEuroPayment:
                    return DocViewerResources.IsrEuroPayment;
                case TransactionExt.TrxTypeCode.PcPayment:
                    return DocViewerResources.PcPayment;
                case TransactionExt.TrxTypeCode.ChPayment:
                    return DocViewerResources.ChPayment;
                case TransactionExt.TrxTypeCode.IntPayment:
                    return DocViewerResources.IntPayment;
                case TransactionExt.TrxTypeCode.Unknown:
                case TransactionExt.TrxTypeCode.ChequeOrder:
                default:
                    return code.ToString();
                }
        }

        /// <summary>
        /// Builds encoded address text with &lt;br&gt; between lines. Returns empty when there is
        /// neither a name nor an address, which callers use to fall back to the bare account.
        /// </summary>
        private string GetAddress(string name, PostalAddress addr)
        {
            StringBuilder sb = new StringBuilder();
            List<string> lines = new List<string>();

            if (addr != null)
            {
                // Lines are inserted at index 0 in reverse order. The final order is name, street
                // with building number, post office box with number, zip with city, then the free
                // address lines.
                lines.AddRange(addr.AddressLines);
                if (!string.IsNullOrWhiteSpace(addr.City))
                {
                    // Trim removes the extra space when one part is empty, e.g. an empty zip with
                    // city Bern gives Bern.
                    lines.Insert(0, string.Format("{0} {1}", addr.Zip, addr.City).Trim());
                }
                if (!string.IsNullOrWhiteSpace(addr.PostOfficeBox))
                {
                    lines.Insert(0, string.Format("{0} {1}", addr.PostOfficeBox, addr.PostOfficeBoxNumber).Trim());
                }
                if (!string.IsNullOrWhiteSpace(addr.Street))
                {
                    lines.Insert(0, string.Format("{0} {1}", addr.Street, addr.BuildingNumber).Trim());
                }
            }
            if (!string.IsNullOrEmpty(name))
            {
                lines.Insert(0, name);
            }
            // A <br> goes before each non-empty line once text exists, so empty lines add nothing.
            // E.g. name A, street Main 5 and city 3000 Bern give A<br>Main 5<br>3000 Bern.
            foreach (string s in lines)
            {
                if (sb.Length != 0 && !string.IsNullOrEmpty(s))
                {
                    sb.Append("<br>");
                }
                sb.Append(Encode(s));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Writes the whole buffer once as UTF-8 and flushes; the writer is not disposed here. The
        /// stream is then rewound to position 0 so the caller can read the page from the start.
        /// </summary>
        private void WriteFile()
        {
            NoCloseStreamWriter sw = new NoCloseStreamWriter(output, Encoding.UTF8);
            sw.Write(sb.ToString());
            sw.Flush();
            output.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Returns empty for null. Otherwise each reason adds a bold translated code line, skipped
        /// for Narrative, then its encoded additional lines. Reasons are separated by an extra
        /// blank line, so a reason R1 with line a and a Narrative with line b give R1 text, a,
        /// blank, b.
        /// </summary>
        private string GetStatusReasonInformations(List<ReturnInformation> rsnInfos)
        {
            int i = 0;
            StringBuilder sb = new StringBuilder();

            if (rsnInfos == null)
            {
                return string.Empty;
            }

            foreach(ReturnInformation rsnInfo in rsnInfos)
            {
                i += 1;
                if (i > 1)
                {
                    sb.AppendLine();
                }

                if (rsnInfo.ReturnReason != StatusReasonCode.Narrative)
                {
                    sb.AppendLine(string.Format("<b>{0}</b>", Sellaza.Welletro.DocumentHandler.Resources.ExternalCodeSetTranslation.Get(rsnInfo.ReturnReason.ToString(), null)));
                }

                // AdditionalInfo of each reason must be non-null because Any is called on it
                // directly.
                if (rsnInfo.AdditionalInfo.Any())
                {
                    rsnInfo.AdditionalInfo.ForEach(x => sb.AppendLine(Encode(x)));
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Returns the encoded IBAN, or empty when the account is null or its IBAN is blank; other
        /// account identifiers are not shown.
        /// </summary>
        private string GetAccountNumber(Account acc)
        {
            if (acc != null && !acc.IBAN.IsNullOrWhiteSpace())
                return Encode(acc.IBAN);
            return string.Empty;
        }

        /// <summary>
        /// Turns characters such as &lt;, &gt; and &amp; into entities so data text is displayed
        /// literally. Every data value put into a cell goes through here first.
        /// </summary>
        private static string Encode(string value)
        {
            return WebUtility.HtmlEncode(value);
        }

        /// <summary>
        /// Content is raw HTML. WriteTableEntry replaces a null Content with an empty string on the
        /// Cell object itself.
        /// </summary>
        private class Cell
        {
            public string Content { get; set; }
            public FormatType Type { get; set; }
            public Cell(string content, FormatType type)
            {
                this.Content = content;
                this.Type = type;
            }
        }

        /// <summary>
        /// Cells starts as an empty list, so callers can either add cells one by one or replace the
        /// list in an object initializer.
        /// </summary>
        private class Row
        {
            public RowType Type { get; set; }
            public List<Cell> Cells { get; set; }

            public Row(RowType type)
            {
                this.Cells = new List<Cell>();
                this.Type = type;
            }
        }

        /// <summary>
        /// Selects a cell's CSS class. Header uses the row's header style; the others use the value
        /// style with suffix R, Total or Small, and Text uses it without a suffix.
        /// </summary>
        public enum FormatType
        {
            Header,
            Text,
            TextRight,
            Small,
            Total
        }

        /// <summary>
        /// Decides which table id a row opens and which class pair it gets. The Detail types map to
        /// the detail table, General to the general table, and the Addition types to the addition
        /// table.
        /// </summary>
        private enum RowType
        {
            General,
            DetailText,
            DetailHeader1,
            DetailHeader2,
            AdditionText,
            AdditionHeader
        }

        /// <summary>
        /// Any open table is closed first, so headings never end up inside a table. The text is
        /// appended without encoding.
        /// </summary>
        private void WriteHeader1(string value)
        {
            WriteTableEnd();

            sb.Append("<h1>");
            sb.Append(value);
            sb.Append("</h1>");
        }

        /// <summary>
        /// Same as WriteHeader1 but emits an h2 section heading.
        /// </summary>
        private void WriteHeader2(string value)
        {
            WriteTableEnd();

            sb.Append("<h2>");
            sb.Append(value);
            sb.Append("</h2>");
        }

        /// <summary>
        /// Same cell markup as WriteTableEntry for non-addition rows, but with no null or empty
        /// handling. An empty Content gives an empty td rather than a non-breaking space.
        /// </summary>
        private void WriteTableHeader(Row row)
        {
            WriteTableStart(row.Type);

            // Both style getters run once per row even when no cell uses one, so the alternation
            // in GetHeaderStyle and GetValueStyle advances per row, not per cell.
            var headerStyle = GetHeaderStyle(row.Type);
            var valueStyle = GetValueStyle(row.Type);

            sb.Append("<tr>");
            foreach (Cell cell in row.Cells)
            {

                switch (cell.Type)
                {
                    case FormatType.Header:
                        sb.Append(string.Format("<td class=\"{0}\">{1}</td>", headerStyle, cell.Content));
                        break;
                    case FormatType.TextRight:
                        sb.Append(string.Format("<td class=\"{0}R\">{1}</td>", valueStyle, cell.Content));
                        break;
                    case FormatType.Total:
                        sb.Append(string.Format("<td class=\"{0}Total\">{1}</td>", valueStyle, cell.Content));
                        break;
                    case FormatType.Small:
                        sb.Append(string.Format("<td class=\"{0}Small\">{1}</td>", valueStyle, cell.Content));
                        break;
                    default:
                        sb.Append(string.Format("<td class=\"{0}\">{1}</td>", valueStyle, cell.Content));
                        break;
                }
            }
            sb.Append("</tr>");
        }

        /// <summary>
        /// Writes one row into the open table, opening a table first when none is open, with the
        /// cell class chosen from the row type and each cell's FormatType.
        /// </summary>
        private void WriteTableEntry(Row row)
        {
            WriteTableStart(row.Type);

            var headerStyle = GetHeaderStyle(row.Type);

            var valueStyle = GetValueStyle(row.Type);

            sb.Append("<tr>");
            string newText;

            // In addition rows, every non-header cell spans three columns; header cells keep a
            // single column.
            if (row.Type == RowType.AdditionHeader || row.Type == RowType.AdditionText)
            {
                foreach (Cell cell in row.Cells)
                {
                    if (cell.Content == null)
                    {
                        cell.Content = string.Empty;
                    }
                    // \r\n line breaks become <br/>, and a cell that is still empty gets &nbsp;,
                    // so a null Content ends up as a td holding only a non-breaking space.
                    newText = cell.Content.Replace("\r\n", "<br/>");
                    if (string.IsNullOrEmpty(newText))
                    {
                        newText = "&nbsp;";
                    }
                    switch (cell.Type)
                    {
                        case FormatType.Header:
                            sb.Append(string.Format("<td class=\"{0}\">{1}</td>", headerStyle, newText));
                            break;
                        case FormatType.TextRight:
                            sb.Append(string.Format("<td class=\"{0}R\" colspan='3'>{1}</td>", valueStyle, newText));
                            break;
                        case FormatType.Total:
                            sb.Append(string.Format("<td class=\"{0}Total\" colspan='3'>{1}</td>", valueStyle, newText));
                            break;
                        case FormatType.Small:
                            sb.Append(string.Format("<td class=\"{0}Small\" colspan='3'>{1}</td>", valueStyle, newText));
                            break;
                        default:
                            sb.Append(string.Format("<td class=\"{0}\" colspan='3'>{1}</td>", valueStyle, newText));
                            break;
                    }
                }
            }
            else
            {
                foreach (Cell cell in row.Cells)
                {
                    if (cell.Content == null)
                    {
                        cell.Content = string.Empty;
                    }
                    newText = cell.Content.Replace("\r\n", "<br/>");
                    if (string.IsNullOrEmpty(newText))
                    {
                        newText = "&nbsp;";
                    }
                    switch (cell.Type)
                    {
                        case FormatType.Header:
                            sb.Append(string.Format("<td class=\"{0}\">{1}</td>", headerStyle, newText));
                            break;
                        case FormatType.TextRight:
                            sb.Append(string.Format("<td class=\"{0}R\">{1}</td>", valueStyle, newText));
                            break;
                        case FormatType.Total:
                            sb.Append(string.Format("<td class=\"{0}Total\">{1}</td>", valueStyle, newText));
                            break;
                        case FormatType.Small:
                            sb.Append(string.Format("<td class=\"{0}Small\">{1}</td>", valueStyle, newText));
                            break;
                        default:
                            sb.Append(string.Format("<td class=\"{0}\">{1}</td>", valueStyle, newText));
                            break;
                    }
                }
            }
            sb.Append("</tr>");
        }

        /// <summary>
        /// True between WriteTableStart opening a table and WriteTableEnd closing it. Headings and
        /// the page end check it, so at most one table is open at a time.
        /// </summary>
        private bool curPosInTable;

        private void WriteFileStart()
        {
            // The page head declares UTF-8, matching the encoding WriteFile uses, and embeds the
            // style sheet inline so the page needs no external files.
            sb.Append(string.Format("<!DOCTYPE html><html lang=\"en\"><head><meta charset=\"utf-8\">{0}</head><body>", GetStyleSheet()));
        }

        private void WriteFileEnd()
        {
            // An open table must be closed before the body ends, otherwise the last table would
            // stay unterminated.
            if (curPosInTable)
            {
                WriteTableEnd();
            }

            sb.Append("</body></html>");
        }

        /// <summary>
        /// Opens a table only when none is open, taking its id from the first row's type; later
        /// rows of another type join the same table. Opening also resets the four alternation
        /// flags, so the first row of every table gets the style ending in 1.
        /// </summary>
        private void WriteTableStart(RowType type)
        {
            if (!curPosInTable)
            {
                switch (type)
                {
                    case RowType.DetailText:
                    case RowType.DetailHeader1:
                    case RowType.DetailHeader2:
                        sb.Append("<table id='detail'>");
                        break;
                    case RowType.General:
                        sb.Append("<table id='general'>");
                        break;

                    case RowType.AdditionText:
                    case RowType.AdditionHeader:
                        sb.Append("<table id='addition'>");
                        break;
                    default:
                        sb.Append("<table>");
                        break;
                }

                curGeneralFirstColStyle1 = false;
                curGeneralValueStyle1 = false;
                curDetailFirstColStyle1 = false;
                curDetailValueStyle1 = false;
                curPosInTable = true;
            }
        }

        /// <summary>
        /// Does nothing when no table is open, so headings and page ends can call it freely.
        /// </summary>
        private void WriteTableEnd()
        {
            if (curPosInTable)
            {
                sb.Append("</table>");
                curPosInTable = false;
            }
        }

        /// <summary>
        /// Per-table alternation state for general and detail rows, flipped by GetHeaderStyle and
        /// GetValueStyle and reset in WriteTableStart.
        /// </summary>
        private bool curGeneralFirstColStyle1;
        private bool curGeneralValueStyle1;
        private bool curDetailFirstColStyle1;
        private bool curDetailValueStyle1;

        /// <summary>
        /// Header and addition rows have fixed classes. General rows alternate grlDescription1 and
        /// grlDescription2, and detail text rows alternate dtlDescription1 and dtlDescription2, so
        /// three General rows in one table get 1, 2, 1.
        /// </summary>
        private string GetHeaderStyle(RowType type)
        {
            switch (type)
            {
                case RowType.AdditionText:
                    return "dtlAddInfo";
                case RowType.AdditionHeader:
                    return "dtlAddInfoB";
                case RowType.DetailHeader2:
                    return "dtlHeader";
                case RowType.DetailHeader1:
                    return "dtlHeaderB";
                case RowType.General:
                    curGeneralFirstColStyle1 = !curGeneralFirstColStyle1;
                    if (curGeneralFirstColStyle1)
                    {
                        return "grlDescription1";
                    }
                    return "grlDescription2";
                default:
                    curDetailFirstColStyle1 = !curDetailFirstColStyle1;
                    if (curDetailFirstColStyle1)
                    {
                        return "dtlDescription1";
                    }
                    return "dtlDescription2";
            }
        }

        /// <summary>
        /// Mirrors GetHeaderStyle with its own flags, so a row's label and value switch together as
        /// long as both getters run once per row.
        /// </summary>
        private string GetValueStyle(RowType type)
        {
            switch (type)
            {
                case RowType.AdditionText:
                    return "dtlAddInfo";
                case RowType.AdditionHeader:
                    return "dtlAddInfoB";
                case RowType.DetailHeader2:
                    return "dtlHeaderValue";
                case RowType.DetailHeader1:
                    return "dtlHeaderValueB";
                case RowType.General:
                    curGeneralValueStyle1 = !curGeneralValueStyle1;
                    if (curGeneralValueStyle1)
                    {
                        return "grlValue1";
                    }
                    return "grlValue2";
                default:
                    curDetailValueStyle1 = !curDetailValueStyle1;
                    if (curDetailValueStyle1)
                    {
                        return "dtlValue1";
                    }
                    return "dtlValue2";
            }
        }

        /// <summary>
        /// Reads the style sheet embedded in the assembly with the system default encoding. A
        /// missing resource gives a null stream that makes the StreamReader constructor throw;
        /// that, any read error, or an empty file falls back to the built-in style.
        /// </summary>
        private string GetStyleSheet()
        {
            string s;
            string strDefault = "<style>body{margin:10px;}h1,h2,p,td {margin:0;font-family:Arial,sans-serif;font-size:13px;line-height:16px;color:#000;}h1,table{margin-bottom:40px;}h2{margin-bottom:10px;}p.original{margin-bottom:20px;font-family:Courier New,serif;}table{table-layout:fixed;width:100%;border-spacing:0;}td{padding:0;vertical-align:top;}td.description{width:250px;}</style>";
            try
            {
                using (var sr = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("Sellaza.Welletro.DocumentHandler.DocViewerImpl.Resources.HtmlStyleSheet.css"), Encoding.Default))
                {
                    s = sr.ReadToEnd();
                    if (!string.IsNullOrEmpty(s))
                    {
                        s = string.Format("<style type=\"text/css\">{0}</style>", s);
                    }
                    else
                    {
                        return strDefault;
                    }
                }
                return s;
            }
            catch (Exception)
            {
                return strDefault;
            }
        }

        #region IPaymentInformationVisitor

        /// <summary>
        /// Creditor reference first, then each additional line preceded by &lt;br&gt;, all encoded;
        /// without a reference the text begins with &lt;br&gt;. Null gives empty, and k is not
        /// used.
        /// </summary>
        public string HandleStructured(PaymentInformationStructured pi, string k)
        {
            if (pi == null)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            if (pi.CreditorRefInfo != null)
            {
                builder.Append(Encode(pi.CreditorRefInfo.Reference));
            }
            if (pi.AdditionalInfo != null)
            {
                foreach (string s in pi.AdditionalInfo)
                {
                    builder.Append("<br>");
                    builder.Append(Encode(s));
                }
            }
            return builder.ToString();
        }

        /// <summary>
        /// Null gives empty; otherwise the unstructured text is encoded as a whole. Line breaks
        /// inside it are left for WriteTableEntry to convert.
        /// </summary>
        public string HandleUnstructured(PaymentInformationUnstructured pi, string k)
        {
            if (pi == null)
            {
                return string.Empty;
            }
            return Encode(pi.Value);
        }

        #endregion

        #region IPartyIdentificationVisitor

        /// <summary>
        /// Joins the encoded name, BIC or BEI, and the Other ids and issuers with ' / ', skipping
        /// blank parts. Name X, BicOrBei ABC and one Other with Id 1 and issuer Y give X / ABC / 1
        /// / Y. When nothing is present the result is the NotSpecified resource text; elemName is
        /// not used.
        /// </summary>
        public string HandleOrganizationIdentification(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.OrganizationIdentification id, string name, string elemName)
        {
            StringBuilder sb = new StringBuilder();
            if (!name.IsNullOrWhiteSpace())
                sb.Append(Encode(name));
            if (!id.BicOrBei.IsNullOrWhiteSpace())
            {
                if(sb.Length > 0)
                    sb.Append(" / ");
                sb.Append(Encode(id.BicOrBei));
            }
            HandleOtherIdentification(id.Other, sb);
            if (sb.Length > 0)
                return sb.ToString();
            return DocumentHandler.DocViewerImpl.Resources.DocViewerResources.NotSpecified;
        }

        /// <summary>
        /// Same joining as for organizations but without a BIC part. A blank name and no Other
        /// entries yield the NotSpecified resource text.
        /// </summary>
        public string HandlePrivateIdentification(Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.PrivateIdentification id, string name)
        {
            StringBuilder sb = new StringBuilder();
            if (!name.IsNullOrWhiteSpace())
                sb.Append(Encode(name));
            HandleOtherIdentification(id.Other, sb);
            if (sb.Length > 0)
                return sb.ToString();
            return DocumentHandler.DocViewerImpl.Resources.DocViewerResources.NotSpecified;
        }

        /// <summary>
        /// Appends to the caller's builder. The separator is added only when text precedes it, so
        /// the result never starts with ' / '. A null or empty list adds nothing, and each item can
        /// add up to two parts: its id, then its issuer.
        /// </summary>
        private void HandleOtherIdentification(List<Identification<string>> ids, StringBuilder sb)
        {
            if (ids != null && ids.Any())
                foreach (Identification<string> item in ids)
                {
                    if (!item.Id.IsNullOrWhiteSpace())
                    {
                        if (sb.Length > 0)
                            sb.Append(" / ");
                        sb.Append(Encode(item.Id));
                    }
                    if (!item.Issuer.IsNullOrWhiteSpace())
                    {
                        if (sb.Length > 0)
                            sb.Append(" / ");
                        sb.Append(Encode(item.Issuer));
                    }
                }
        }

        #endregion

    }
}
