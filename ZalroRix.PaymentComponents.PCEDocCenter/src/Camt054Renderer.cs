/*
 * Turns a camt.054 file into an HTML report. Rendering checks the format with ReaderFactory, then
 * lets a reader push the file's parts into an ImportHandler. The handler's callbacks store the
 * document, the account statement, each movement with its details, the transaction counts, the
 * running total and the currency in this renderer's fields. When the reader reports end of file,
 * RenderingIsoObjects picks a layout from the collected transactions and writes headings and
 * tables into one shared StringBuilder, tracking whether a table is open and which row style comes
 * next. The renderer is also the payment-information visitor, whose output depends on FileType, so
 * FileType must be set before any row is written. Nothing resets the collected state, so one
 * instance serves one file.
 */
using Sellaza.Welletro.Common.Constants;
using SELLAZA.CoreLib;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.DocumentHandler.Resources;
using Sellaza.Welletro.DocumentHandler.Statements;
using ZalroRix.Shared.Core;
using static ZalroRix.Shared.Core.Constants;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;

namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    /// <summary>
    /// Implements the visitor with a string argument and a string result: HandleStructured and
    /// HandleUnstructured turn a payment reason into display text for the cell that asks for it,
    /// and the current FileType decides which text that is.
    /// </summary>
    internal class Camt054Renderer : IPaymentInformationVisitor<string, string>
    {
        /// <summary>
        /// Layout chosen for the report. GetFileType returns only Default, ESR, ES or RETURN.
        /// RenderingIsoObjects renders any other value, QR included, with the Default layout, while
        /// the visitor methods return empty text for such values.
        /// </summary>
        public enum FileTypeCode
        {
            Default = 0,
            ESR = 1,
            ES = 2,
            RETURN = 3,
            // The other payment-slip credits Camt054FileInfo counts with ESR (this renderer sets none of them).
            ESR5 = 4,
            QR = 5
        }

        /// <summary>
        /// Callback sink handed to the reader. Each callback writes straight into the parent's
        /// private fields, so the parent's state after ReadStream is whatever these callbacks
        /// stored. The reader must call Movement before any MovementDetails of that movement,
        /// because details are attached to the most recent movement held in curMovDetails.
        /// </summary>
        internal class ImportHandler : IStatementCallbacks
        {
            /// <summary>
            /// Movement group being filled right now. It is null until the first Movement callback,
            /// so a MovementDetails callback before any movement has nothing to attach to.
            /// </summary>
            private MovementAndMovementDetails curMovDetails;
            private Camt054Renderer parent;

            public ImportHandler(Camt054Renderer parent)
            {
                this.parent = parent;
            }

            /// <summary>
            /// Report callbacks are not recorded. Only Statement and CreditDebitNotification set
            /// accSta, which the general-information sections read without a null check.
            /// </summary>
            public void AccountReport(AccountStatement rpt, byte[] data)
            {
            }

            /// <summary>
            /// No clearing lookup from a SWIFT code is made; the handler always answers 0.
            /// </summary>
            public int BcNrFromSwift(string swift)
            {
                return 0;
            }

            /// <summary>
            /// Keeps the document header for the message ID and creation-date rows. CreationDate
            /// changes only when the file carries a real date: DateTime.MinValue means none was
            /// read, so the constructor's DateTime.Now stays.
            /// </summary>
            public void Document(StatementDocument d, byte[] header, byte[] trailer)
            {
                parent.docInfo = d;

                if (d.CreatedAt != DateTime.MinValue)
                {
                    parent.CreationDate = d.CreatedAt;
                }
            }

            /// <summary>
            /// Each statement replaces the previous one, so with several statements the last one
            /// supplies the account shown in the report.
            /// </summary>
            public void Statement(AccountStatement sta, byte[] data)
            {
                parent.accSta = sta;
                ReadAccountNumber(sta);
            }

            /// <summary>
            /// Handled like Statement: the notification becomes accSta and supplies the account
            /// number.
            /// </summary>
            public void CreditDebitNotification(AccountStatement n, byte[] data)
            {
                parent.accSta = n;
                ReadAccountNumber(n);
            }

            /// <summary>
            /// Sets AccountNumber from the IBAN, or from the other identifier when no IBAN is
            /// given. A clearing number is derived only from an IBAN; with only another identifier,
            /// ClearingNumber keeps its prior value. With neither, both properties stay as they
            /// were.
            /// </summary>
            private void ReadAccountNumber(AccountStatement sta)
            {
                if (sta == null)
                {
                    return;
                }

                if (sta.Acc.IBAN != null && !string.IsNullOrEmpty(sta.Acc.IBAN))
                {
                    parent.AccountNumber = sta.Acc.IBAN;

                    parent.ClearingNumber = IBANFunc.ExtractClearing(sta.Acc.IBAN);
                }
                else if (sta.Acc.Other != null && !string.IsNullOrEmpty(sta.Acc.Other.Id))
                {
                    parent.AccountNumber = sta.Acc.Other.Id;
                }
            }

            /// <summary>
            /// Opens a new group for the movement and appends it to the parent's list in file
            /// order, so later details attach to it.
            /// </summary>
            public void Movement(Movement mov, byte[] data)
            {
                this.curMovDetails = new MovementAndMovementDetails();
                this.curMovDetails.MovementDetails = new List<MovementDetails>();
                this.curMovDetails.Movement = mov;
                this.parent.movDetailsList.Add(this.curMovDetails);
                // Every movement overwrites the currency, so headers and total labels use the last
                // movement's currency. The total sums every movement's amount regardless of its
                // state: movements of 100.00 and 250.50 give 350.50.
                this.parent.currency = mov.Currency;
                this.parent.total += mov.Amount;
            }

            /// <summary>
            /// Attaches the detail to the current movement and copies its transactions into the
            /// flat list that GetFileType inspects. A detail without a transaction list adds
            /// nothing to the counts.
            /// </summary>
            public void MovementDetails(MovementDetails det, byte[] data)
            {
                this.curMovDetails.MovementDetails.Add(det);
                int n = 0;
                if (det.TrxDetails != null)
                {
                    n = det.TrxDetails.Count;
                    det.TrxDetails.ForEach(x => this.parent.trxDetailsList.Add(x));
                }
                // The movement's state decides booking, not the detail's. A booked movement with 3
                // transactions and a pending one with 2 give trxCount 5 and trxCountBooked 3.
                if (this.curMovDetails.Movement.State == Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Movement.MovementState.Booked)
                {
                    this.parent.trxCountBooked += n;
                }
                this.parent.trxCount += n;
            }

            /// <summary>
            /// The file's own totals are ignored; the report's total comes from summing movement
            /// amounts.
            /// </summary>
            public void Total(Total tot, byte[] data)
            {
            }

            /// <summary>
            /// End of input triggers the whole HTML output; until this call nothing has been
            /// written to the builder.
            /// </summary>
            public void EndOfFile()
            {
                parent.RenderingIsoObjects();
            }

            /// <summary>
            /// Attachments are not resolved; the handler always returns null.
            /// </summary>
            public Attachment FindPictureByReference(string reference, string[] extensions)
            {
                return null;
            }

            /// <summary>
            /// Same as the parameterless overload; the error list passed in does not appear in the
            /// report.
            /// </summary>
            public void EndOfFile(List<Error> errorList = null)
            {
                parent.RenderingIsoObjects();
            }
        }

        /// <summary>
        /// Chooses the CSS class of a cell in WriteTableEntry and WriteTableHeader. Header takes
        /// the row's header style, Text its value style, TextRight the value style plus "R", and
        /// Total the value style plus "Total".
        /// </summary>
        public enum FormatType
        {
            Header = 0,
            Text,
            TextRight,
            Total
        }

        /// <summary>
        /// One table cell. Width is written as a percentage and Colspan as a column span; null
        /// leaves the attribute out. Null content is shown as an empty cell by WriteTableEntry.
        /// </summary>
        private class Cell
        {
            public FormatType Type { get; set; }
            public string Content { get; set; }
            public int? Width { get; set; }
            public int? Colspan { get; set; }

            public Cell(string content, FormatType type, int? width = null, int? colspan = null)
            {
                this.Content = content;
                this.Type = type;
                this.Width = width;
                this.Colspan = colspan;
            }
        }

        /// <summary>
        /// Row kind that decides which table id an opening row creates and which class names
        /// GetHeaderStyle and GetValueStyle return. General, Text and DetailText alternate between
        /// two styles; the header and addition kinds keep one fixed style.
        /// </summary>
        private enum RowType
        {
            General = 0,
            DetailText,
            DetailHeader1,
            DetailHeader2,
            DetailHeaderText,
            AdditionText,
            AdditionHeader,
            Text,
        }

        /// <summary>
        /// Row of cells written in list order. Callers either add to Cells or replace the list
        /// through an object initializer.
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
        /// Filled by the Document callback and read by the general sections for the message ID and
        /// creation date.
        /// </summary>
        private StatementDocument docInfo;
        /// <summary>
        /// Last statement or notification reported. The general sections read its account without a
        /// null check.
        /// </summary>
        private AccountStatement accSta = null;
        /// <summary>
        /// One entry per movement in file order, each holding that movement's details; every detail
        /// loop walks this list.
        /// </summary>
        private List<MovementAndMovementDetails> movDetailsList = null;
        /// <summary>
        /// Flat list of all transactions across movements; only GetFileType reads it.
        /// </summary>
        private List<TransactionDetails> trxDetailsList = null;
        /// <summary>
        /// Delivered and booked transaction counts, summed in the MovementDetails callback and
        /// shown in the general sections.
        /// </summary>
        private int trxCount = 0;
        private int trxCountBooked = 0;
        /// <summary>
        /// Sum of movement amounts, printed in every total row.
        /// </summary>
        private decimal total = 0;

        /// <summary>
        /// Defaults to construction time and is overwritten when the document carries a date.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public string AccountNumber { get; set; }
        public string ClearingNumber { get; set; }

        /// <summary>
        /// Receives all HTML; Rendering encodes its content as UTF-8 after the reader has finished.
        /// </summary>
        private readonly StringBuilder stringBuilder;
        /// <summary>
        /// Two-letter language code passed to the bank transaction code translation.
        /// </summary>
        private readonly string culture = null;
        private readonly string fileName = null;
        /// <summary>
        /// Currency for headers and total labels until a movement reports its own.
        /// </summary>
        private string currency = "CHF";

        private readonly string nameCreator;
        /// <summary>
        /// True while a table element is open. WriteTableStart opens one only when this is false
        /// and WriteTableEnd closes only when it is true, so consecutive rows of different kinds
        /// share the table opened by the first row.
        /// </summary>
        private bool curPosInTable = false;
        /// <summary>
        /// Alternation flags for the two-tone row styles. GetHeaderStyle and GetValueStyle flip
        /// them before choosing a class, and WriteTableStart resets them to false for each new
        /// table.
        /// </summary>
        private bool curGeneralFirstColStyle1 = false;
        private bool curGeneralValueStyle1 = false;
        private bool curDetailFirstColStyle1 = false;
        private bool curDetailValueStyle1 = false;

        public FileTypeCode FileType { get; set; }

        /// <summary>
        /// Sets defaults and derives the culture from the user's language. A null or empty
        /// nameCreator becomes an empty issuer cell. Languages outside the four listed fall back to
        /// German.
        /// </summary>
        public Camt054Renderer(string fileName, string nameCreator)
        {
            CreationDate = DateTime.Now;
            AccountNumber = null;
            ClearingNumber = null;
            FileType = FileTypeCode.Default;

            this.stringBuilder = new StringBuilder();
            this.fileName = fileName;
            this.nameCreator = string.IsNullOrEmpty(nameCreator) ? "" : nameCreator;
            this.movDetailsList = new List<MovementAndMovementDetails>();
            this.trxDetailsList = new List<TransactionDetails>();
            this.total = 0;

            culture = "de";
            switch (UserContext.Instance.Language)
            {
                case UserLanguage.English:
                    culture = "en";
                    break;
                case UserLanguage.French:
                    culture = "fr";
                    break;
                case UserLanguage.German:
                    culture = "de";
                    break;
                case UserLanguage.Italian:
                    culture = "it";
                    break;
                default:
                    culture = "de";
                    break;
            }
        }

        /// <summary>
        /// Entry point. Only a file detected as camt.054 that has an available reader is rendered;
        /// any other format, or a missing reader, gives a short message naming the format.
        /// Rendering happens inside the EndOfFile callback during ReadStream, so the builder is
        /// read only after that call returns. Any exception, from reading or from rendering,
        /// returns the input bytes unchanged.
        /// </summary>
        public byte[] Rendering(byte[] camt054File)
        {
            try
            {
                // The same stream serves both format detection and reading.
                Stream file = new MemoryStream(camt054File);
                Sellaza.Welletro.DocumentHandler.FileChecker.FileType type = ReaderFactory.GetFileType(file, null);
                if (type.Format == Sellaza.Welletro.Common.Constants.FileFormat.Camt054)
                {
                    ImportHandler handler = new ImportHandler(this);
                    IReader reader = ReaderFactory.GetReader(type, handler);
                    if (reader != null)
                    {
                        reader.ReadStream(file, true, null, null, null);
                        // If the reader never reported end of file, the builder is empty and an
                        // empty array comes back.
                        return Encoding.UTF8.GetBytes(this.stringBuilder.ToString());
                    }
                    else
                    {
                        return Encoding.UTF8.GetBytes(string.Format("File can not rendered! Fileformat: '{0}'", type.Format));
                    }
                }
                else
                {
                    return Encoding.UTF8.GetBytes(string.Format("File can not rendered! Fileformat: '{0}'", type.Format));
                }
            }
            catch (Exception)
            {

                // On any exception the caller receives the original file instead of HTML.
                return camt054File;
            }
        }

        /// <summary>
        /// Writes the complete document in this order: page start, an optional level-one heading
        /// named after the first movement's transaction code, one general section and one details
        /// section for the chosen layout, then page end. FileType is set first because the heading
        /// text, the visitor output and the layout switch all read it.
        /// </summary>
        private void RenderingIsoObjects()
        {
            FileType = GetFileType();
            WriteFileStart();
            // With no movements the heading is skipped, but both sections still run.
            if (this.movDetailsList.Any())
            {
                WriteHeader1(GetBankTransactionCode(movDetailsList[0].Movement));
            }
            switch (FileType)
            {
                case FileTypeCode.ESR:
                    WriteGeneralInformations();
                    WritwelleTroDetailsEsr();
                    break;
                case FileTypeCode.ES:
                    WriteGeneralInformationsES();
                    WritwelleTroDetailsES();
                    break;
                case FileTypeCode.RETURN:
                    WriteGeneralInformations();
                    WritwelleTroDetailsReturn();
                    break;
                default:
                    WriteGeneralInformations();
                    WritwelleTroDetails();
                    break;
            }
            WriteFileEnd();
        }

        /// <summary>
        /// Only first entries are inspected, in a fixed order. When HasIsrData finds data in the
        /// transactions the result is ESR. Otherwise a first transaction with reference type "00"
        /// gives ES, and otherwise a first movement with domain code "PMNT.ICDT.RRTN" gives RETURN.
        /// A file whose first transaction has type "00" and whose first movement is a return is
        /// therefore rendered as ES.
        /// </summary>
        private FileTypeCode GetFileType()
        {
            if (Sellaza.Welletro.DocumentHandler.FileChecker.HasIsrData(this.trxDetailsList))
            {
                return FileTypeCode.ESR;
            }
            // Negated form: ES only when the list exists, is non-empty, and its first transaction
            // has references whose type is exactly "00".
            if (!(this.trxDetailsList == null || !this.trxDetailsList.Any() || this.trxDetailsList.First().References == null || this.trxDetailsList.First().References.ReferenceType != "00"))
            {
                return FileTypeCode.ES;
            }
            // Same pattern: RETURN only when the first movement has a transaction code whose
            // domain string matches exactly.
            if (!(this.movDetailsList == null || !this.movDetailsList.Any() || this.movDetailsList.First().Movement == null || this.movDetailsList.First().Movement.TrxCode == null || this.movDetailsList.First().Movement.TrxCode.GetDomainString()!= "PMNT.ICDT.RRTN"))
            {
                return FileTypeCode.RETURN;
            }
            return FileTypeCode.Default;
        }

        /// <summary>
        /// Builds the general table as header/value rows. Issuer and both transaction counts are
        /// always written; account, message ID, order ID, dates and additional information only
        /// when non-empty. Movement-level values come from the first movement only. The heading
        /// closes any table, so the first row opens a new one with reset flags, and the rows
        /// alternate between style 1 and style 2, starting with 1.
        /// </summary>
        private void WriteGeneralInformations()
        {
            string sValue = string.Empty;

            this.WriteHeader2(Strings.GeneralInformation);

            this.WriteTableEntry(new Row(RowType.General)
            {
                Cells = new List<Cell>()
                {
                    new Cell(Strings.Issuer, FormatType.Header),
                    new Cell(this.nameCreator, FormatType.Text),
                }
            });

            sValue = string.Empty;
            // The IBAN is preferred; an empty one falls through to the other identifier, and with
            // neither the row is left out.
            if (this.accSta.Acc.IBAN != null)
            {
                sValue = this.accSta.Acc.IBAN;
            }
            if (string.IsNullOrEmpty(sValue))
            {
                if (this.accSta.Acc.Other != null && !string.IsNullOrEmpty(this.accSta.Acc.Other.Id))
                {
                    sValue = this.accSta.Acc.Other.Id;
                }
            }
            if (!string.IsNullOrEmpty(sValue))
            {
                this.WriteTableEntry(new Row(RowType.General)
                {
                    Cells = new List<Cell>()
                    {
                        new Cell(Strings.DebitAccount, FormatType.Header),
                        new Cell(sValue, FormatType.Text),
                    }
                });
            }

            sValue = this.docInfo.Identifier;
            if (!string.IsNullOrEmpty(sValue))
            {
                this.WriteTableEntry(new Row(RowType.General)
                {
                    Cells = new List<Cell>()
                    {
                        new Cell(Strings.MessageID, FormatType.Header),
                        new Cell(sValue, FormatType.Text),
                    }
                });
            }

            if (this.movDetailsList.Any())
            {
                sValue = this.movDetailsList[0].Movement.ServicerReference;

                if (!string.IsNullOrEmpty(sValue))
                {
                    this.WriteTableEntry(new Row(RowType.General)
                    {
                        Cells = new List<Cell>()
                        {
                            new Cell(Strings.OrderID, FormatType.Header),
                            new Cell(sValue, FormatType.Text),
                        }
                    });
                }
            }

            // Formatting a DateTime always yields text, so this row is always written; a document
            // whose creation date was never set shows 01.01.0001.
            sValue = this.docInfo.CreatedAt.ToString("dd.MM.yyyy");
            if (!string.IsNullOrEmpty(sValue))
            {
                this.WriteTableEntry(new Row(RowType.General)
                {
                    Cells = new List<Cell>()
                    {
                        new Cell(Strings.CreationDate, FormatType.Header),
                        new Cell(sValue, FormatType.Text),
                    }
                });
            }

            if (this.movDetailsList.Any())
            {
                sValue = string.Empty;
                if (this.movDetailsList[0].Movement.BookingDate != null)
                {
                    sValue = this.movDetailsList[0].Movement.BookingDate.Value.ToString("dd.MM.yyyy");
                }

                if (!string.IsNullOrEmpty(sValue))
                {
                    this.WriteTableEntry(new Row(RowType.General)
                    {
                        Cells = new List<Cell>()
                        {
                            new Cell(Strings.BookingDate, FormatType.Header),
                            new Cell(sValue, FormatType.Text),
                        }
                    });
                }
            }

            if (this.movDetailsList.Any())
            {
                sValue = string.Empty;
                if (this.movDetailsList[0].Movement.ValueDate != null)
                {
                    sValue = this.movDetailsList[0].Movement.ValueDate.Value.ToString("dd.MM.yyyy");
                }

                if (!string.IsNullOrEmpty(sValue))
                {
                    this.WriteTableEntry(new Row(RowType.General)
                    {
                        Cells = new List<Cell>()
                        {
                            new Cell(Strings.ExcecutionDate, FormatType.Header),
                            new Cell(sValue, FormatType.Text),
                        }
                    });
                }
            }

            // Both counts are written even when they are zero.
            this.WriteTableEntry(new Row(RowType.General)
            {
                Cells = new List<Cell>()
                {
                    new Cell(Strings.DeliveredTransactions, FormatType.Header),
                    new Cell(this.trxCount.ToString(), FormatType.Text),
                }
            });
            this.WriteTableEntry(new Row(RowType.General)
            {
                Cells = new List<Cell>()
                {
                    new Cell(Strings.BookedTransactions, FormatType.Header),
                    new Cell(this.trxCountBooked.ToString(), FormatType.Text),
                }
            });

            if (this.movDetailsList.Any())
            {
                sValue = string.Empty;
                sValue = this.movDetailsList[0].Movement.AdditionalInfo;

                if (!string.IsNullOrEmpty(sValue))
                {
                    this.WriteTableEntry(new Row(RowType.General)
                    {
                        Cells = new List<Cell>()
                        {
                            new Cell(Strings.AdditionalInformation, FormatType.Header),
                            new Cell(sValue, FormatType.Text),
                        }
                    });
                }
            }
        }

        /// <summary>
        /// Default layout: two header rows, one row per transaction with seven columns,
        /// additional-information rows after each transaction, then a total row. The last column
        /// shows the counter-value amount when present, otherwise the instructed amount, otherwise
        /// the transaction amount. An instructed 100.00 EUR with a counter value of 95.00 shows
        /// 95.00.
        /// </summary>
        private void WritwelleTroDetails()
        {
            string sCreditor = string.Empty;
            string sType = string.Empty;
            string sCcyAmount = string.Empty;
            string sCcyCountValue = string.Empty;
            string sAmountCcy = string.Empty;
            string sAmountBCcy = string.Empty;
            string sValue = string.Empty;

            this.WriteHeader2(Strings.PaymentDetails);

            Row r1 = new Row(RowType.DetailHeader1);
            // The first header row labels the column groups: delivered currency and amount,
            // payment currency and amount, exchange rate, and the amount in the debit currency.
            r1.Cells.Add(new Cell(string.Empty, FormatType.Header));
            r1.Cells.Add(new Cell(Strings.Delivered, FormatType.Text));
            r1.Cells.Add(new Cell(string.Empty, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.Payment, FormatType.Text));
            r1.Cells.Add(new Cell(string.Empty, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.ExchangeRate, FormatType.Text));
            // Both header rows carry the currency of the last movement read.
            r1.Cells.Add(new Cell(string.Format(Strings.DebitCcy, this.currency), FormatType.Total));
            this.WriteTableHeader(r1);
            Row r2 = new Row(RowType.DetailHeader2);
            r2.Cells.Add(new Cell(Strings.TransactionType, FormatType.Header));
            r2.Cells.Add(new Cell(Strings.Currency, FormatType.Text));
            r2.Cells.Add(new Cell(Strings.Amount, FormatType.TextRight));
            r2.Cells.Add(new Cell(Strings.Currency, FormatType.Text));
            r2.Cells.Add(new Cell(Strings.Amount, FormatType.TextRight));
            r2.Cells.Add(new Cell(string.Empty, FormatType.Text));
            r2.Cells.Add(new Cell(string.Format(Strings.AmountCcy, this.currency), FormatType.Total));
            this.WriteTableHeader(r2);

            foreach (var movDetList in this.movDetailsList)
            {
                foreach (var movDet in movDetList.MovementDetails)
                {
                    // Details without transactions are skipped here. The ESR, ES and return loops
                    // skip only a missing transaction list.
                    if (!(movDet.TrxDetails != null && movDet.TrxDetails.Any()))
                    {
                        continue;
                    }

                    foreach (var trxDet in movDet.TrxDetails)
                    {
                        var row = new Row(RowType.DetailText);

                        // Values are reset for each transaction, so no cell repeats the previous
                        // transaction's text.
                        sCcyAmount = string.Empty;
                        sCcyCountValue = string.Empty;
                        sValue = string.Empty;
                        sAmountCcy = string.Empty;

                        row.Cells.Add(new Cell(this.GetBankTransactionCode(trxDet), FormatType.Header));

                        sCcyAmount = string.Empty;
                        sValue = string.Empty;
                        if (trxDet.AmountDet != null && trxDet.AmountDet.InstructedAmount != null)
                        {
                            sCcyAmount = trxDet.AmountDet.InstructedAmount.Currency;
                            // "N" uses the current culture's group and decimal separators with two
                            // decimals; 1234.5 becomes "1,234.50" under an English culture.
                            sValue = trxDet.AmountDet.InstructedAmount.Amount.ToString("N");
                            sAmountCcy = sValue;
                        }
                        row.Cells.Add(new Cell(sCcyAmount, FormatType.Text));
                        row.Cells.Add(new Cell(sValue, FormatType.TextRight));

                        sCcyCountValue = string.Empty;
                        sValue = string.Empty;
                        sAmountBCcy = string.Empty;
                        if (trxDet.AmountDet != null && trxDet.AmountDet.CounterValueAmount != null)
                        {
                            sCcyCountValue = trxDet.AmountDet.CounterValueAmount.Currency;
                            sValue = trxDet.AmountDet.CounterValueAmount.Amount.ToString("N");
                            if (trxDet.AmountDet.CounterValueAmount.Xchange != null)
                            {
                                // The rate is written with default formatting, not "N".
                                sAmountBCcy = trxDet.AmountDet.CounterValueAmount.Xchange.Rate.ToString();
                            }
                            sAmountCcy = sValue;
                        }
                        row.Cells.Add(new Cell(sCcyCountValue, FormatType.Text));
                        row.Cells.Add(new Cell(sValue, FormatType.TextRight));

                        row.Cells.Add(new Cell(sAmountBCcy, FormatType.Text));

                        // Falls back to the transaction amount only when neither the instructed
                        // nor the counter-value amount gave a value.
                        if (string.IsNullOrEmpty(sAmountCcy))
                        {
                            if (trxDet.Amount != null)
                            {
                                sAmountCcy = trxDet.Amount.Value.ToString("N");
                            }
                        }
                        row.Cells.Add(new Cell(sAmountCcy, FormatType.Total));

                        // The flags are set to true so that the flip inside WriteTableEntry yields
                        // false. Every transaction row therefore gets dtlDescription2 and
                        // dtlValue2 rather than alternating.
                        this.curGeneralFirstColStyle1 = true;
                        this.curGeneralValueStyle1 = true;
                        this.curDetailFirstColStyle1 = true;
                        this.curDetailValueStyle1 = true;
                        this.WriteTableEntry(row);
                        // The additional rows follow their transaction row inside the same open
                        // table.
                        this.WritwelleTroDetailsAdditionalInfo(trxDet, movDetList.Movement);
                    }
                }
            }

            // Five empty cells between the label and the amount make seven columns, matching the
            // headers.
            this.WritwelleTroDetailsTotal(5);
        }

        /// <summary>
        /// Writes a beneficiary header row and a text row under a transaction when any of
        /// beneficiary agent, final beneficiary or payment text is present. The creditor account
        /// number is put before the final beneficiary, or before the agent text when no final
        /// beneficiary is known. When the agent text is empty, the final beneficiary moves into the
        /// first column and the second column stays blank.
        /// </summary>
        private void WritwelleTroDetailsAdditionalInfo(TransactionDetails trxDet, Movement mov)
        {
            string creditor = string.Empty;
            string finalCreditor = string.Empty;
            string addInfo = string.Empty;
            string ibanCreditor = string.Empty;

            // The IBAN is preferred over the other account identifier.
            if (trxDet.RelatedParties != null && trxDet.RelatedParties.CreditorAccount != null)
            {
                if (!string.IsNullOrEmpty(trxDet.RelatedParties.CreditorAccount.IBAN))
                {
                    ibanCreditor = trxDet.RelatedParties.CreditorAccount.IBAN;
                }
                else if (trxDet.RelatedParties.CreditorAccount.Other != null && !string.IsNullOrEmpty(trxDet.RelatedParties.CreditorAccount.Other.Id))
                {
                    ibanCreditor = trxDet.RelatedParties.CreditorAccount.Other.Id;
                }
            }

            creditor = string.Empty;
            if (trxDet.RelatedAgents != null && trxDet.RelatedAgents.CreditorAgent != null)
            {
                creditor = GetAddress(trxDet.RelatedAgents.CreditorAgent);
            }

            finalCreditor = string.Empty;
            // The ultimate creditor is used only when the creditor gives no text.
            if (trxDet.RelatedParties != null)
            {
                if (trxDet.RelatedParties.Creditor != null)
                {
                    finalCreditor = this.GetAddress(trxDet.RelatedParties.Creditor);
                }
                if (string.IsNullOrEmpty(finalCreditor) && trxDet.RelatedParties.UltimateCreditor != null)
                {
                    finalCreditor = this.GetAddress(trxDet.RelatedParties.UltimateCreditor);
                }
            }
            // With account X, creditor party A and no agent, finalCreditor becomes X, a line break
            // and A; because creditor is empty, the first column shows that text.
            if (!string.IsNullOrEmpty(ibanCreditor))
            {
                if (!string.IsNullOrEmpty(finalCreditor))
                {
                    finalCreditor = string.Format("{0}\r\n{1}", ibanCreditor, finalCreditor);
                }
                else
                {
                    creditor = string.Format("{0}\r\n{1}", ibanCreditor, creditor);
                }
            }

            addInfo = string.Empty;
            if (trxDet.PaymentReason != null)
            {
                // For this layout the visitor returns the additional lines and the creditor
                // reference, or the unstructured text.
                addInfo = trxDet.PaymentReason.Accept(this, null);
            }

            if (!string.IsNullOrEmpty(creditor) || !string.IsNullOrEmpty(finalCreditor) || !string.IsNullOrEmpty(addInfo))
            {
                Row r1 = new Row(RowType.AdditionHeader);
                r1.Cells.Add(new Cell(Strings.Beneficiary, FormatType.Header));
                // Widths of 1, 3 and 3 columns span the seven detail columns.
                r1.Cells.Add(new Cell(Strings.FinalBeneficiary, FormatType.Text, colspan: 3));
                r1.Cells.Add(new Cell(Strings.AdditionalInformation, FormatType.Text, colspan: 3));
                this.WriteTableEntry(r1);

                Row r2 = new Row(RowType.AdditionText);
                r2.Cells.Add(new Cell(string.IsNullOrEmpty(creditor) ? finalCreditor : creditor, FormatType.Header));
                r2.Cells.Add(new Cell(string.IsNullOrEmpty(creditor) ? string.Empty : finalCreditor, FormatType.Text, colspan: 3));
                r2.Cells.Add(new Cell(addInfo, FormatType.Text, colspan: 3));
                this.WriteTableEntry(r2);
            }
        }

        /// <summary>
        /// Total row in DetailHeader1 style: the label, emptyRows blank cells, then the total. The
        /// total is the sum of movement amounts, not of the rows above.
        /// </summary>
        private void WritwelleTroDetailsTotal(int emptyRows)
        {
            Row r1 = new Row(RowType.DetailHeader1);
            r1.Cells.Add(new Cell(string.Format(Strings.TotalCcy, this.currency), FormatType.Header));
            for (int a = 0; a < emptyRows; a++)
            {
                r1.Cells.Add(new Cell(string.Empty, FormatType.Text));
            }
            r1.Cells.Add(new Cell(total.ToString("N"), FormatType.Total));
            this.WriteTableEntry(r1);
        }

        /// <summary>
        /// ESR layout: one row per transaction with code text, the movement's reference formatted
        /// by ESRFunc.DisplayFormatTN, the creditor reference from the visitor, fees and amount.
        /// Each row is followed by contact and date rows, and a total row closes the section.
        /// </summary>
        private void WritwelleTroDetailsEsr()
        {
            string sESR = string.Empty;

            this.WriteHeader2(Strings.PaymentDetails);

            Row r1 = new Row(RowType.DetailHeader1);
            r1.Cells.Add(new Cell(Strings.TransactionType, FormatType.Header));
            r1.Cells.Add(new Cell(Strings.Participants, FormatType.Text));
            r1.Cells.Add(new Cell(string.Empty, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.Reference, FormatType.Text));
            r1.Cells.Add(new Cell(string.Empty, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.Fee, FormatType.TextRight));
            r1.Cells.Add(new Cell(string.Format(Strings.AmountCcy, this.currency), FormatType.Total));
            this.WriteTableHeader(r1);

            string sCreditor = string.Empty;
            string sType = string.Empty;
            string sFees = string.Empty;
            string sAmountCcy = string.Empty;

            foreach (var movDetList in this.movDetailsList)
            {
                foreach (var movDet in movDetList.MovementDetails)
                {
                    // A detail without a transaction list is skipped.
                    if (movDet.TrxDetails == null)
                    {
                        continue;
                    }
                    foreach (var trxDet in movDet.TrxDetails)
                    {
                        var row = new Row(RowType.DetailText);

                        row.Cells.Add(new Cell(this.GetBankTransactionCode(trxDet), FormatType.Header));

                        sESR = string.Empty;
                        // The reference shown comes from the movement, so all transactions of one
                        // movement show the same value.
                        if (movDetList.Movement.Reference != null)
                        {
                            sESR = ESRFunc.DisplayFormatTN(movDetList.Movement.Reference);
                        }
                        row.Cells.Add(new Cell(sESR, FormatType.Text));

                        row.Cells.Add(new Cell(string.Empty, FormatType.Text));
                        sType = string.Empty;
                        if (trxDet.PaymentReason != null)
                        {
                            sType = trxDet.PaymentReason.Accept(this, null);
                        }
                        row.Cells.Add(new Cell(sType, FormatType.Text));

                        row.Cells.Add(new Cell(string.Empty, FormatType.Text));

                        sFees = string.Empty;
                        // Fees add each charge's total amount, or the sum of its records when no
                        // total is given. Totals of 1.20 plus records of 0.30 and 0.50 give 2.00.
                        // An empty charge list leaves the cell blank rather than 0.00.
                        if (trxDet.Charges != null)
                        {
                            decimal dFee = 0;
                            foreach (var chargesInformation in trxDet.Charges)
                            {
                                if (chargesInformation.TotalAmount != null)
                                {
                                    dFee += chargesInformation.TotalAmount.Value;
                                }
                                else
                                {
                                    dFee += chargesInformation.Records.Sum(x => x.Amount);
                                }
                                // Rewritten on each pass, so the final text is the running sum
                                // after the last charge.
                                sFees = dFee.ToString("N");
                            }
                        }
                        row.Cells.Add(new Cell(sFees, FormatType.TextRight));

                        sAmountCcy = string.Empty;
                        // Only the transaction's own amount is shown here; no counter-value rule
                        // applies.
                        if (trxDet.Amount != null)
                        {
                            sAmountCcy = trxDet.Amount.Value.ToString("N");
                        }
                        row.Cells.Add(new Cell(sAmountCcy, FormatType.Total));

                        // As in the default layout, this makes every transaction row take the "2"
                        // styles.
                        this.curGeneralFirstColStyle1 = true;
                        this.curGeneralValueStyle1 = true;
                        this.curDetailFirstColStyle1 = true;
                        this.curDetailValueStyle1 = true;
                        this.WriteTableEntry(row);

                        this.WritwelleTroDetailsAdditionalInfoEsr(trxDet, movDetList.Movement);
                    }
                }
            }

            this.WritwelleTroDetailsTotal(5);
        }

        /// <summary>
        /// Always writes a header row and a value row, even when every value is empty, because
        /// empty cells become non-breaking spaces. The debtor's address, the transaction's
        /// acceptance date and the movement's booking and value dates fill 3 + 1 + 1 + 1 + 1
        /// columns, seven in all.
        /// </summary>
        private void WritwelleTroDetailsAdditionalInfoEsr(TransactionDetails trxDet, Movement mov)
        {
            string sValue = string.Empty;
            string debitor = string.Empty;
            string acceptedAt = string.Empty;
            string bookingDate = string.Empty;
            string valueDate = string.Empty;

            debitor = string.Empty;
            if (trxDet.RelatedParties != null && trxDet.RelatedParties.Debitor != null)
            {
                debitor = this.GetAddress(trxDet.RelatedParties.Debitor);
            }

            acceptedAt = string.Empty;
            if (trxDet.RelDates != null)
            {
                if (trxDet.RelDates.AcceptedAt != null)
                {
                    acceptedAt = trxDet.RelDates.AcceptedAt.Value.ToString("dd.MM.yyyy");
                }
            }

            bookingDate = string.Empty;
            if (mov.BookingDate != null)
            {
                bookingDate = mov.BookingDate.Value.ToString("dd.MM.yyyy");
            }

            valueDate = string.Empty;
            if (mov.ValueDate != null)
            {
                valueDate = mov.ValueDate.Value.ToString("dd.MM.yyyy");
            }

            Row r1 = new Row(RowType.AdditionHeader);
            r1.Cells.Add(new Cell(Strings.Contact, FormatType.Header, colspan: 3));
            r1.Cells.Add(new Cell(Strings.SubmissionDate, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.ProcessingDate, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.Valuta, FormatType.Text));
            r1.Cells.Add(new Cell(string.Empty, FormatType.Text));
            this.WriteTableEntry(r1);

            Row r2 = new Row(RowType.AdditionText);
            r2.Cells.Add(new Cell(debitor, FormatType.Header, colspan: 3));
            r2.Cells.Add(new Cell(acceptedAt, FormatType.Text));
            r2.Cells.Add(new Cell(bookingDate, FormatType.Text));
            r2.Cells.Add(new Cell(valueDate, FormatType.Text));
            r2.Cells.Add(new Cell(string.Empty, FormatType.Text));
            this.WriteTableEntry(r2);
        }

        /// <summary>
        /// Like WriteGeneralInformations but without order ID, booking date, execution date and
        /// additional information; in the ES layout those movement values appear with each
        /// transaction instead.
        /// </summary>
        private void WriteGeneralInformationsES()
        {
            string sValue = string.Empty;

            this.WriteHeader2(Strings.GeneralInformation);

            this.WriteTableEntry(new Row(RowType.General)
            {
                Cells = new List<Cell>()
                {
                    new Cell(Strings.Issuer, FormatType.Header),
                    new Cell(this.nameCreator, FormatType.Text),
                }
            });

            sValue = string.Empty;
            if (this.accSta.Acc.IBAN != null)
            {
                sValue = this.accSta.Acc.IBAN;
            }
            if (string.IsNullOrEmpty(sValue))
            {
                if (this.accSta.Acc.Other != null && !string.IsNullOrEmpty(this.accSta.Acc.Other.Id))
                {
                    sValue = this.accSta.Acc.Other.Id;
                }
            }
            if (!string.IsNullOrEmpty(sValue))
            {
                this.WriteTableEntry(new Row(RowType.General)
                {
                    Cells = new List<Cell>()
                    {
                        new Cell(Strings.DebitAccount, FormatType.Header),
                        new Cell(sValue, FormatType.Text),
                    }
                });
            }

            sValue = this.docInfo.Identifier;
            if (!string.IsNullOrEmpty(sValue))
            {
                this.WriteTableEntry(new Row(RowType.General)
                {
                    Cells = new List<Cell>()
                    {
                        new Cell(Strings.MessageID, FormatType.Header),
                        new Cell(sValue, FormatType.Text),
                    }
                });
            }

            sValue = this.docInfo.CreatedAt.ToString("dd.MM.yyyy");
            if (!string.IsNullOrEmpty(sValue))
            {
                this.WriteTableEntry(new Row(RowType.General)
                {
                    Cells = new List<Cell>()
                    {
                        new Cell(Strings.CreationDate, FormatType.Header),
                        new Cell(sValue, FormatType.Text),
                    }
                });
            }

            this.WriteTableEntry(new Row(RowType.General)
            {
                Cells = new List<Cell>()
                {
                    new Cell(Strings.DeliveredTransactions, FormatType.Header),
                    new Cell(this.trxCount.ToString(), FormatType.Text),
                }
            });
            this.WriteTableEntry(new Row(RowType.General)
            {
                Cells = new List<Cell>()
                {
                    new Cell(Strings.BookedTransactions, FormatType.Header),
                    new Cell(this.trxCountBooked.ToString(), FormatType.Text),
                }
            });
        }

        /// <summary>
        /// ES layout: the code text spans two columns, followed by a blank, the transaction
        /// reference, a blank, fees and amount, giving seven columns like the header.
        /// </summary>
        private void WritwelleTroDetailsES()
        {
            string creditor = string.Empty;

            this.WriteHeader2(Strings.PaymentDetails);

            Row r1 = new Row(RowType.DetailHeader1);
            r1.Cells.Add(new Cell(Strings.TransactionType, FormatType.Header));
            r1.Cells.Add(new Cell(string.Empty, FormatType.Text));
            r1.Cells.Add(new Cell(string.Empty, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.Reference, FormatType.Text));
            r1.Cells.Add(new Cell(string.Empty, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.Fee, FormatType.TextRight));
            r1.Cells.Add(new Cell(string.Format(Strings.AmountCcy, this.currency), FormatType.Total));
            this.WriteTableHeader(r1);

            string sCreditor = string.Empty;
            string sType = string.Empty;
            string sFees = string.Empty;
            string sAmountCcy = string.Empty;

            foreach (var movDetList in this.movDetailsList)
            {
                foreach (var movDet in movDetList.MovementDetails)
                {
                    if (movDet.TrxDetails == null)
                    {
                        continue;
                    }
                    foreach (var trxDet in movDet.TrxDetails)
                    {
                        var row = new Row(RowType.DetailText);

                        row.Cells.Add(new Cell(this.GetBankTransactionCode(trxDet), FormatType.Header, colspan: 2));

                        row.Cells.Add(new Cell(string.Empty, FormatType.Text));

                        sType = string.Empty;
                        // The reference comes from the transaction, not from the movement as in
                        // the ESR layout.
                        if (trxDet.References != null && !string.IsNullOrEmpty(trxDet.References.Reference))
                        {
                            sType = trxDet.References.Reference;
                        }
                        row.Cells.Add(new Cell(sType, FormatType.Text));

                        row.Cells.Add(new Cell(string.Empty, FormatType.Text));

                        sFees = string.Empty;
                        // Same fee rule as in the ESR layout.
                        if (trxDet.Charges != null)
                        {
                            decimal dFee = 0;
                            foreach (var chargesInformation in trxDet.Charges)
                            {
                                if (chargesInformation.TotalAmount != null)
                                {
                                    dFee += chargesInformation.TotalAmount.Value;
                                }
                                else
                                {
                                    dFee += chargesInformation.Records.Sum(x => x.Amount);
                                }
                                sFees = dFee.ToString("N");
                            }
                        }
                        row.Cells.Add(new Cell(sFees, FormatType.TextRight));

                        sAmountCcy = string.Empty;
                        if (trxDet.Amount != null)
                        {
                            sAmountCcy = trxDet.Amount.Value.ToString("N");
                        }
                        row.Cells.Add(new Cell(sAmountCcy, FormatType.Total));

                        this.curGeneralFirstColStyle1 = true;
                        this.curGeneralValueStyle1 = true;
                        this.curDetailFirstColStyle1 = true;
                        this.curDetailValueStyle1 = true;
                        this.WriteTableEntry(row);

                        this.WritwelleTroDetailsAdditionalInfoES(trxDet, movDetList.Movement);
                    }
                }
            }

            this.WritwelleTroDetailsTotal(5);
        }

        /// <summary>
        /// Like the ESR variant but with six columns, one fewer than the detail table. The
        /// movement's additional information adds a six-column row after every transaction of that
        /// movement, so it repeats for each of them.
        /// </summary>
        private void WritwelleTroDetailsAdditionalInfoES(TransactionDetails trxDet, Movement mov)
        {
            string sValue = string.Empty;
            string debitor = string.Empty;
            string acceptedAt = string.Empty;
            string bookingDate = string.Empty;
            string valueDate = string.Empty;


            debitor = string.Empty;
            if (trxDet.RelatedParties != null && trxDet.RelatedParties.Debitor != null)
            {
                debitor = this.GetAddress(trxDet.RelatedParties.Debitor);
            }

            acceptedAt = string.Empty;
            if (trxDet.RelDates != null)
            {
                if (trxDet.RelDates.AcceptedAt != null)
                {
                    acceptedAt = trxDet.RelDates.AcceptedAt.Value.ToString("dd.MM.yyyy");
                }
            }

            bookingDate = string.Empty;
            if (mov.BookingDate != null)
            {
                bookingDate = mov.BookingDate.Value.ToString("dd.MM.yyyy");
            }

            valueDate = string.Empty;
            if (mov.ValueDate != null)
            {
                valueDate = mov.ValueDate.Value.ToString("dd.MM.yyyy");
            }

            Row r1 = new Row(RowType.AdditionHeader);
            r1.Cells.Add(new Cell(Strings.Contact, FormatType.Header, colspan: 3));
            r1.Cells.Add(new Cell(Strings.SubmissionDate, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.ProcessingDate, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.Valuta, FormatType.Text));
            this.WriteTableEntry(r1);

            Row r2 = new Row(RowType.AdditionText);
            r2.Cells.Add(new Cell(debitor, FormatType.Header, colspan: 3));
            r2.Cells.Add(new Cell(acceptedAt, FormatType.Text));
            r2.Cells.Add(new Cell(bookingDate, FormatType.Text));
            r2.Cells.Add(new Cell(valueDate, FormatType.Text));
            this.WriteTableEntry(r2);

            if (!string.IsNullOrEmpty(mov.AdditionalInfo))
            {
                r2 = new Row(RowType.AdditionText);
                r2.Cells.Add(new Cell(mov.AdditionalInfo, FormatType.Text, colspan: 6));
                this.WriteTableEntry(r2);
            }
        }

        /// <summary>
        /// RETURN layout: a five-column table with one text row per transaction and a total row,
        /// and no separate detail rows. The flags are set once, after the header row has opened the
        /// table, so the Text rows alternate their value class starting with dtlText2, then
        /// dtlText1.
        /// </summary>
        private void WritwelleTroDetailsReturn()
        {
            string sValue = string.Empty;

            this.WriteHeader2(Strings.PaymentDetails);

            Row r1 = new Row(RowType.DetailHeader1);
            r1.Cells.Add(new Cell(Strings.Beneficiary, FormatType.Header));
            r1.Cells.Add(new Cell(Strings.Currency, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.Amount, FormatType.TextRight));
            r1.Cells.Add(new Cell(Strings.Message, FormatType.Text));
            r1.Cells.Add(new Cell(Strings.AdditionalInformation, FormatType.Text));
            this.WriteTableHeader(r1);

            string sCreditor = string.Empty;
            string sType = string.Empty;
            string sFees = string.Empty;
            string sAmountCcy = string.Empty;
            this.curGeneralFirstColStyle1 = true;
            this.curGeneralValueStyle1 = true;
            this.curDetailFirstColStyle1 = true;
            this.curDetailValueStyle1 = true;
            foreach (var movDetList in this.movDetailsList)
            {
                foreach (var movDet in movDetList.MovementDetails)
                {
                    if (movDet.TrxDetails == null)
                    {
                        continue;
                    }
                    foreach (var trxDet in movDet.TrxDetails)
                    {
                        this.WritwelleTroDetailsAdditionalInfoReturn(trxDet, movDetList.Movement);
                    }
                }
            }

            Row r2 = new Row(RowType.DetailHeaderText);
            r2.Cells.Add(new Cell(string.Format(Strings.TotalCcy, this.currency), FormatType.Header));
            r2.Cells.Add(new Cell(string.Empty, FormatType.Text));
            r2.Cells.Add(new Cell(string.Empty, FormatType.Text));
            r2.Cells.Add(new Cell(string.Empty, FormatType.Text));
            // The label, three blanks and the total make five cells; only the total cell gets a
            // width attribute.
            r2.Cells.Add(new Cell(total.ToString("N"), FormatType.Total, width: 100));
            this.WriteTableEntry(r2);
        }

        /// <summary>
        /// One row per returned transaction: debtor, currency, amount, message and return
        /// information, with widths of 30, 2, 8, 30 and 30 percent summing to 100. Only the first
        /// return info line is used.
        /// </summary>
        private void WritwelleTroDetailsAdditionalInfoReturn(TransactionDetails trxDet, Movement mov)
        {
            string sValue = string.Empty;
            string debitor = string.Empty;
            string acceptedAt = string.Empty;
            string bookingDate = string.Empty;
            string valueDate = string.Empty;

            debitor = string.Empty;
            if (trxDet.RelatedParties != null && trxDet.RelatedParties.Debitor != null)
            {
                debitor = this.GetAddress(trxDet.RelatedParties.Debitor);
            }

            string currency = trxDet.Currency;

            string amount = trxDet.Amount != null ? trxDet.Amount.Value.ToString("N") : string.Empty;

            sValue = string.Empty;
            if (trxDet.PaymentReason != null)
            {
                sValue = trxDet.PaymentReason.Accept(this, null);
            }

            string addInfo = string.Empty;

            if (trxDet.ReturnInfo != null && trxDet.ReturnInfo.AdditionalInfo != null && trxDet.ReturnInfo.AdditionalInfo.Any())
            {
                addInfo = trxDet.ReturnInfo.AdditionalInfo.First();
            }
            // When the payment text is empty the return information moves into the message column.
            // A return with the line "insufficient funds" and no reason text shows that line as
            // the message, and the last column stays blank.
            if (string.IsNullOrEmpty(sValue))
            {
                sValue = addInfo;
                addInfo = string.Empty;
            }

            Row r1 = new Row(RowType.Text);

            r1.Cells.Add(new Cell(debitor, FormatType.Text, width: 30));
            r1.Cells.Add(new Cell(currency, FormatType.Text, width: 2));
            r1.Cells.Add(new Cell(amount, FormatType.TextRight, width: 8));
            r1.Cells.Add(new Cell(sValue, FormatType.Text, width: 30));
            r1.Cells.Add(new Cell(addInfo, FormatType.Text, width: 30));
            this.WriteTableEntry(r1);
        }

        /// <summary>
        /// Looks up the translated label for a domain code in the report's culture.
        /// </summary>
        private string GetBankTransactionCode(string code)
        {
            return BankTransactionCodesTranslation.GetByCode(code, culture, null);
        }

        /// <summary>
        /// Five domain codes get fixed labels. Every other code goes to the translation lookup,
        /// including the empty string when no parent code exists.
        /// </summary>
        private string GetBankTransactionCode(TransactionDetails trxDet)
        {
            string domain = string.Empty;
            if (trxDet.TrxCodeParent != null)
            {
                domain = trxDet.TrxCodeParent.GetDomainString();
            }
            switch (domain)
            {
                case "PMNT.RCDT.VCOM":
                    return Strings.IsrCredit;
                case "PMNT.ICDT.DAJT":
                    return Strings.IsrCancellation;
                case "PMNT.RCDT.AUTT":
                    return Strings.PoCredit;
                case "PMNT.ICDT.CAJT":
                    return Strings.PoCancellation;
                case "PMNT.RCDT.DMCT":
                case "PMNT.RCDT.FICT":
                    return Strings.PoPayment;
                default:
                    return GetBankTransactionCode(domain);
            }
        }

        /// <summary>
        /// ESR and ES files get fixed titles. The other layouts use the movement's own code, which
        /// must not be null here.
        /// </summary>
        private string GetBankTransactionCode(Movement mov)
        {
            if (FileType == FileTypeCode.ESR)
            {
                return Strings.IsrIncomingPayments;
            }
            else if(FileType == FileTypeCode.ES)
            {
                return Strings.PoIncomingPayments;
            }
            string domain = mov.TrxCode.GetDomainString();
            return GetBankTransactionCode(domain);
        }

        /// <summary>
        /// Name and address, one per line, joined with AppendLine and with trailing line breaks
        /// removed. WriteTableEntry turns only "\r\n" into a line break tag, which matches
        /// AppendLine where Environment.NewLine is "\r\n". Any exception yields empty text.
        /// </summary>
        private string GetAddress(Agent agt)
        {
            try
            {
                if (agt == null)
                {
                    return string.Empty;
                }

                StringBuilder sb = new StringBuilder();
                string sValue = string.Empty;
                sValue = agt.Name;
                if (!string.IsNullOrEmpty(sValue))
                {
                    sb.AppendLine(sValue);
                }
                sValue = GetAddress(agt.Address);
                if (!string.IsNullOrEmpty(sValue))
                {
                    sb.AppendLine(sValue);
                }

                if (sb.Length > 0)
                {
                    return sb.ToString().TrimEnd(new char[] { '\r', '\n' });
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Same as the Agent overload, for a party.
        /// </summary>
        private string GetAddress(Party prt)
        {
            try
            {
                if (prt == null)
                {
                    return string.Empty;
                }

                StringBuilder sb = new StringBuilder();
                string sValue = string.Empty;
                sValue = prt.Name;
                if (!string.IsNullOrEmpty(sValue))
                {
                    sb.AppendLine(sValue);
                }
                sValue = GetAddress(prt.Address);
                if (!string.IsNullOrEmpty(sValue))
                {
                    sb.AppendLine(sValue);
                }

                if (sb.Length > 0)
                {
                    return sb.ToString().TrimEnd(new char[] { '\r', '\n' });
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Builds up to three kinds of lines: street with building number, postcode and city with
        /// the country in parentheses, then any free address lines. Street "Main", number "5",
        /// postcode "8000", city "Zurich" and country "CH" give "Main 5", a line break and "8000
        /// Zurich (CH)".
        /// </summary>
        private string GetAddress(PostalAddress adr)
        {
            try
            {
                if (adr == null)
                {
                    return string.Empty;
                }

                StringBuilder sb = new StringBuilder();
                string sValue = string.Empty;
                string country = string.Empty;

                country = adr.Country;

                // Trimming the joined text drops the separating space when one part is missing, so
                // a number "5" with no street gives "5".
                sValue = string.Format("{0} {1}",
                    string.IsNullOrEmpty(adr.Street) ? string.Empty : adr.Street.Trim(),
                    string.IsNullOrEmpty(adr.BuildingNumber) ? string.Empty : adr.BuildingNumber.Trim()).Trim();
                if (!string.IsNullOrEmpty(sValue))
                {
                    sb.AppendLine(sValue);
                }
                sValue = string.Format("{0} {1}", string.IsNullOrEmpty(adr.Zip) ? string.Empty : adr.Zip.Trim(), string.IsNullOrEmpty(adr.City) ? string.Empty : adr.City.Trim()).Trim();
                if (!string.IsNullOrEmpty(sValue))
                {
                    sb.AppendLine(string.IsNullOrEmpty(country) ? sValue : string.Format("{0} ({1})", sValue, country));
                }

                if (adr.AddressLines != null && adr.AddressLines.Any())
                {
                    foreach (var line in adr.AddressLines)
                    {
                        sValue = line;
                        if (!string.IsNullOrEmpty(sValue))
                        {
                            sb.AppendLine(sValue.Trim());
                        }
                    }
                    // The country is appended after the last line break, so it appears on a line
                    // of its own with a leading space.
                    if (sb.Length > 0 && !string.IsNullOrEmpty(country))
                    {
                        sb.AppendFormat(" ({0})", country);
                    }
                }

                if (sb.Length > 0)
                {
                    return sb.ToString().TrimEnd(new char[] { '\r', '\n' });
                }
                else
                {
                    return string.Empty;
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Visitor for structured payment information. ESR returns only the creditor reference, or
        /// empty text when there is none. Default, ES and RETURN return every non-empty additional
        /// line followed by the reference, each ending in a line break, so the cell ends with a
        /// break tag. Other file types get empty text.
        /// </summary>
        public string HandleStructured(PaymentInformationStructured pi, string k)
        {
            if (pi == null)
            {
                return string.Empty;
            }
            switch (FileType)
            {
                case FileTypeCode.ESR:
                    {
                        if (pi.CreditorRefInfo != null)
                        {
                            return pi.CreditorRefInfo.Reference;
                        }
                        break;
                    }
                case FileTypeCode.Default:
                case FileTypeCode.ES:
                case FileTypeCode.RETURN:
                    {
                        StringBuilder sb = new StringBuilder();
                        if (pi.AdditionalInfo != null)
                        {
                            foreach (var value in pi.AdditionalInfo)
                            {
                                if (!string.IsNullOrEmpty(value))
                                {
                                    sb.AppendLine(value);
                                }
                            }
                        }
                        if (pi.CreditorRefInfo != null)
                        {
                            sb.AppendLine(pi.CreditorRefInfo.Reference);
                        }
                        return sb.ToString();
                    }
            }
            return string.Empty;
        }

        /// <summary>
        /// Unstructured text is hidden in ESR files and returned as it is for Default, ES and
        /// RETURN; other file types get empty text.
        /// </summary>
        public string HandleUnstructured(PaymentInformationUnstructured pi, string k)
        {
            if (pi == null)
            {
                return string.Empty;
            }
            switch (FileType)
            {
                case FileTypeCode.ESR:
                    {
                        return string.Empty;
                    }
                case FileTypeCode.Default:
                case FileTypeCode.ES:
                case FileTypeCode.RETURN:
                    {
                        return pi.Value;
                    }
            }
            return string.Empty;
        }

        /// <summary>
        /// Pairs a movement with the details reported after it, in the order the reader delivered
        /// them.
        /// </summary>
        internal class MovementAndMovementDetails
        {
            public Movement Movement { get; set; }
            public List<MovementDetails> MovementDetails { get; set; }

            public MovementAndMovementDetails()
            {

            }
        }

        #region Html

        /// <summary>
        /// Closes any open table first, so a heading never lands inside a table and the next row
        /// opens a fresh table with reset styles.
        /// </summary>
        private void WriteHeader1(string value)
        {
            WriteTableEnd();
            this.stringBuilder.Append("<h1>");
            this.stringBuilder.Append(WebUtility.HtmlEncode(value));
            this.stringBuilder.Append("</h1>");
        }

        /// <summary>
        /// Same as WriteHeader1 at level two. Each section starts with one, which is what separates
        /// the general table from the details table.
        /// </summary>
        private void WriteHeader2(string value)
        {
            WriteTableEnd();
            this.stringBuilder.Append("<h2>");
            this.stringBuilder.Append(WebUtility.HtmlEncode(value));
            this.stringBuilder.Append("</h2>");
        }

        /// <summary>
        /// Writes a header row without width or colspan attributes and without the
        /// non-breaking-space filler, so empty header cells stay empty. It opens a table if none is
        /// open and, like WriteTableEntry, calls each style getter once per row.
        /// </summary>
        private void WriteTableHeader(Row row)
        {            
            WriteTableStart(row.Type);            

            string sHeaderStyle = this.GetHeaderStyle(row.Type);
            string sValueStyle = this.GetValueStyle(row.Type);
          
            this.stringBuilder.Append("<tr>");
            foreach (var cell in row.Cells)
            {
                string content = WebUtility.HtmlEncode(cell.Content);
                switch (cell.Type)
                {
                    case FormatType.Header:
                        this.stringBuilder.Append(string.Format("<td class=\"{0}\">{1}</td>", sHeaderStyle, content));
                        break;
                    case FormatType.TextRight:
                        this.stringBuilder.Append(string.Format("<td class=\"{0}R\">{1}</td>", sValueStyle, content));
                        break;
                    case FormatType.Total:
                        this.stringBuilder.Append(string.Format("<td class=\"{0}Total\">{1}</td>", sValueStyle, content));
                        break;
                    default:
                        this.stringBuilder.Append(string.Format("<td class=\"{0}\">{1}</td>", sValueStyle, content));
                        break;
                }
            }
            this.stringBuilder.Append("</tr>");
        }

        /// <summary>
        /// Opens a table if needed, then writes one row. Null content is replaced on the cell
        /// object itself. Width and colspan become attributes in that order: width 30 and colspan 3
        /// give width="30%" colspan="3".
        /// </summary>
        private void WriteTableEntry(Row row)
        {
            WriteTableStart(row.Type);

            // Each getter is called once per row, so one flip covers every cell of the row;
            // calling a getter again would shift the alternation.
            string sHeaderStyle = this.GetHeaderStyle(row.Type);
            string sValueStyle = this.GetValueStyle(row.Type);

            string sWidth = string.Empty;
            string sColspan = string.Empty;
            string sCell = string.Empty;
            string value = string.Empty;
            
            this.stringBuilder.Append("<tr>");
            foreach (var cell in row.Cells)
            {
                if (cell.Content == null)
                {
                    cell.Content = string.Empty;
                }                    
                // Encoding comes first, so the inserted "<br/>" tags survive while cell text stays
                // escaped. An empty cell gets &nbsp; so the row keeps its height.
                value = WebUtility.HtmlEncode(cell.Content).Replace("\r\n", "<br/>");
                if (string.IsNullOrEmpty(value))
                {
                    value = "&nbsp;";
                }
                sWidth = string.Empty;
                if (cell.Width != null)
                {                            
                    sWidth = string.Format(" width=\"{0}%\"", cell.Width.ToString());
                }                        
                sColspan = string.Empty;
                if (cell.Colspan != null)
                {
                    sColspan = string.Format(" colspan=\"{0}\"", cell.Colspan.ToString());
                }
                    
                sCell = string.Empty;
                if (!string.IsNullOrEmpty(sWidth))
                {
                    sCell += sWidth;
                }
                if (!string.IsNullOrEmpty(sColspan))
                {
                    sCell += sColspan;
                }                    

                switch (cell.Type)
                {
                    case FormatType.Header:
                        this.stringBuilder.Append(string.Format("<td class=\"{0}\"{1}>{2}</td>", sHeaderStyle, sCell, value));
                        break;
                    case FormatType.TextRight:
                        this.stringBuilder.Append(string.Format("<td class=\"{0}R\"{1}>{2}</td>", sValueStyle, sCell, value));
                        break;
                    case FormatType.Total:
                        this.stringBuilder.Append(string.Format("<td class=\"{0}Total\"{1}>{2}</td>", sValueStyle, sCell, value));
                        break;
                    default:
                        this.stringBuilder.Append(string.Format("<td class=\"{0}\"{1}>{2}</td>", sValueStyle, sCell, value));
                        break;
                }
            }
            this.stringBuilder.Append("</tr>");
        }

        private void WriteFileStart()
        {
            // The stylesheet is inlined into the head, so the output needs no other file.
            this.stringBuilder.Append(string.Format("<!DOCTYPE html><html lang=\"en\"><head><meta charset=\"utf-8\">{0}</head><body>", this.GetStyleSheet()));
        }

        private void WriteFileEnd()
        {
            // Closes a table left open by the last section.
            if (curPosInTable)
            {
                WriteTableEnd();
            }

            stringBuilder.Append("</body></html>");
        }

        /// <summary>
        /// The kind of the first row written into a table decides its id; later rows of other kinds
        /// join that table. Text and DetailHeaderText rows open a table without an id. Opening
        /// resets all four flags, so alternation restarts with each table.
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
                        stringBuilder.Append("<table id='detail'>");
                        break;
                    case RowType.General:
                        stringBuilder.Append("<table id='general'>");
                        break;
                    case RowType.AdditionText:
                    case RowType.AdditionHeader:
                        stringBuilder.Append("<table id='addition'>");
                        break;
                    default:
                        stringBuilder.Append("<table>");
                        break;
                }

                this.curGeneralFirstColStyle1 = false;
                this.curGeneralValueStyle1 = false;
                this.curDetailFirstColStyle1 = false;
                this.curDetailValueStyle1 = false;

                curPosInTable = true;

            }
        }

        /// <summary>
        /// Does nothing when no table is open, so callers need not check first.
        /// </summary>
        private void WriteTableEnd()
        {
            if (curPosInTable)
            {
                stringBuilder.Append("</table>");
                curPosInTable = false;
            }
        }

        /// <summary>
        /// Flips the flag before reading it, so after a reset the first General row gets
        /// grlDescription1 and the next one grlDescription2. The detail header and addition kinds
        /// return fixed names and leave the flags alone; every other kind uses the detail flag.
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
                case RowType.DetailHeaderText:
                    return "dtlHeaderTextB";
                case RowType.General:
                    this.curGeneralFirstColStyle1 = !this.curGeneralFirstColStyle1;
                    if (this.curGeneralFirstColStyle1)
                    {
                        return "grlDescription1";
                    }
                    else
                    {
                        return "grlDescription2";
                    }
                default:
                    this.curDetailFirstColStyle1 = !this.curDetailFirstColStyle1;
                    if (this.curDetailFirstColStyle1)
                    {
                        return "dtlDescription1";
                    }
                    else
                    {
                        return "dtlDescription2";
                    }
            }
        }

        /// <summary>
        /// Same scheme for value cells. Text rows use dtlText names and other detail kinds dtlValue
        /// names, but both share one flag, so each continues the other's alternation.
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
                case RowType.DetailHeaderText:
                    return "dtlHeaderTextB";
                case RowType.General:
                    this.curGeneralValueStyle1 = !this.curGeneralValueStyle1;
                    if (this.curGeneralValueStyle1)
                    {
                        return "grlValue1";
                    }
                    else
                    {
                        return "grlValue2";
                    }
                case RowType.Text:
                    this.curDetailValueStyle1 = !this.curDetailValueStyle1;
                    if (this.curDetailValueStyle1)
                    {
                        return "dtlText1";
                    }
                    else
                    {
                        return "dtlText2";
                    }
                default:
                    this.curDetailValueStyle1 = !this.curDetailValueStyle1;
                    if (this.curDetailValueStyle1)
                    {
                        return "dtlValue1";
                    }
                    else
                    {
                        return "dtlValue2";
                    }
            }
        }

        /// <summary>
        /// Starts with a built-in stylesheet and replaces it with the embedded resource when that
        /// resource reads as non-empty. A missing resource gives a null stream, which makes the
        /// StreamReader constructor throw; the catch then returns the built-in sheet.
        /// </summary>
        private string GetStyleSheet()
        {
            string sStylesheet = "<style>" +
                "body{margin:10px;}" +
                "h1,h2,p,td {margin:0;font-family:Arial,sans-serif;font-size:13px;line-height:16px;color:#000;}" +
                "h1,table{margin-bottom:40px;}" +
                "h2{margin-bottom:10px;}" +
                "p.original{margin-bottom:20px;font-family:Courier New,serif;}" +
                "table{table-layout:fixed;width:100%;border-spacing:0;}" +
                "td{padding:0;vertical-align:top;}" +
                "td.description{width:250px;}" +
                "</style>";
            try
            {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("ZalroRix.PaymentComponents.PCEDocCenter.Resources.Camt054StyleSheet.css"))
                using (StreamReader reader = new StreamReader(stream, Encoding.Default))
                {
                    string sContent = reader.ReadToEnd();
                    if (!string.IsNullOrEmpty(sContent))
                    {
                        sStylesheet = string.Format("<style type=\"text/css\">{0}</style>", sContent);
                    }
                    else
                    {
                        return sStylesheet;
                    }
                }
                return sStylesheet;
            }
            catch (Exception)
            {
                return sStylesheet;
            }
        }


        #endregion
    }
}
