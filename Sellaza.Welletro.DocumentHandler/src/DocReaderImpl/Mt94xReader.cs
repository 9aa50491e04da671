/*
 * Reads MT94x bank statements, either from plain text or from the document file inside a tar.gz
 * archive, and reports them through IStatementCallbacks as ISO 20022-style objects. ReadStream
 * first finds the line delimiter and then walks the text field by field. Header and trailer fields
 * are parsed at once, while the run of :61:, :86: and :NS: movement lines is only bounded by
 * character offsets and later re-read from a second in-memory copy. A statement is flushed at the
 * next :20:, block header, end marker or end of input, in the order Document, ElementCallback,
 * then each Movement and MovementDetails. Any error sets earlyExit and is reported through
 * EndOfFile.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Resources;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Portable.FormatHandler;
using Account = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Account;
using BankAccount = Sellaza.Welletro.Portable.FormatHandler.Account;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// Subclasses supply the document type string and the two abstract hooks. All parse state lives
    /// in instance fields shared by every method below, so one instance must read only one stream
    /// at a time.
    /// </summary>
    internal abstract class Mt94xReader : IReader
    {
        /// <summary>
        /// Upper length of a :25: value and also of a :28: value; a longer value ends the read with
        /// E1336 or E1337.
        /// </summary>
        private const int MaxKontonummerLen = 35;
        /// <summary>
        /// Maximum number of digit and comma characters in a :61: amount after surplus leading
        /// zeros have been stripped.
        /// </summary>
        private const int MaxBetragLen = 15;
        /// <summary>
        /// Maximum length of the :61: customer reference that is stored as EndToEndId; a longer one
        /// ends the read with E1347.
        /// </summary>
        private const int MaxReferenzLen = 20;
        /// <summary>
        /// Shortest accepted balance value: sign (1) + date (6) + currency (3) + at least one
        /// amount character = 11. The same number of characters is taken as the BIC from the first
        /// subfield of an SOH block.
        /// </summary>
        private const int MinSwiftSaldoLen = 11;
        private const int MinValutaLen = 6;

        /// <summary>
        /// Set by EarlyExit and by the callback-error catches. Every parsing step checks it after a
        /// call that can fail and returns at once, so no further callbacks follow an error report.
        /// </summary>
        private bool earlyExit;
        /// <summary>
        /// Character offset in the current pass. NextLine advances it by the line length plus the
        /// delimiter length. previousReaderPosition holds its value from before the last NextLine
        /// call, which is where the last returned line, or the blank lines before it, began.
        /// </summary>
        private int currentReaderPosition;
        private int previousReaderPosition;
        /// <summary>
        /// Offsets into the movement copy of the input that bound the current statement's movement
        /// block. The start is where its first :61: line began, and the end is where the first
        /// later field other than 61, 86 or NS began. A start of 0 means no block has been seen
        /// yet; an end of 0 means the block is still open.
        /// </summary>
        private int movementStartPosition;
        /// <summary>
        /// Stays 0 while the block is open; ReadStreamMovement does nothing unless it is greater
        /// than the start.
        /// </summary>
        private int movementEndPosition;
        /// <summary>
        /// Line number of the first :61:. It is copied into lineCounter while the block is re-read,
        /// so error messages report the original line numbers.
        /// </summary>
        private int movementStartLine;
        /// <summary>
        /// Counts every line returned by the stream reader, blank ones included, and is quoted in
        /// error messages.
        /// </summary>
        private int lineCounter;
        /// <summary>
        /// Passed to BankTransactionCodesTranslation whenever a transaction code text is looked up.
        /// </summary>
        private string culture;
        /// <summary>
        /// Optional clearing number from the caller. FormatField25 uses it as an account prefix,
        /// and ReportStatement uses it as the servicer clearing number for accounts that have no
        /// IBAN, BIC or clearing number.
        /// </summary>
        private string defaultClearingNumber;

        /// <summary>
        /// Objects of the statement being built. ReportStatement hands doc and stmt to the
        /// callbacks and then clears them. mov, movDet and trxDet belong to the movement being
        /// parsed, and trxDet is always the single entry of movDet.TrxDetails.
        /// </summary>
        private StatementDocument doc;
        private AccountStatement stmt;
        private Movement mov;
        private MovementDetails movDet;
        /// <summary>
        /// Servicing agent taken from a block header. It is attached to the account when :25: is
        /// parsed and dropped after each statement.
        /// </summary>
        private Agent svcr;
        private TransactionDetails trxDet;
        /// <summary>
        /// Written into doc.Type for every statement started by a :20: field.
        /// </summary>
        private readonly string DocType;
        /// <summary>
        /// Sub-field codes recognised by the generic :86: parser in '&gt;'-coded text. On its last
        /// attempt, ParseField86 also rewrites '?NN' to '&gt;NN' for these numbers.
        /// </summary>
        private readonly List<string> listField86SignGreaterThan = new List<string>() {">00", ">10", ">20", ">21", ">22", ">23", ">24", ">25", ">26", ">27", ">30", ">31", ">32", ">33", ">34"};
        /// <summary>
        /// Sub-field codes recognised when the :86: text is '?'-coded.
        /// </summary>
        private readonly List<string> listField86SignQuestionMark = new List<string>() {"?05", "?20", "?21", "?22", "?23", "?24", "?25", "?26", "?27", "?28", "?32", "?33", "?60", "?61", "?62", "?63", "?99"}; 
        /// <summary>
        /// Raw lines of the statement: header lines before the first :61: and trailer lines after
        /// the movement block. ReportStatement appends the trailer to the header and passes the
        /// bytes to ElementCallback.
        /// </summary>
        private readonly StringBuilder headerBlock = new StringBuilder();
        private readonly StringBuilder trailerBlock = new StringBuilder();
        /// <summary>
        /// Raw lines of the current movement, from its :61: line up to the next :61:, passed with
        /// each Movement callback.
        /// </summary>
        private readonly StringBuilder dataBlock = new StringBuilder();
        /// <summary>
        /// Receiver of every result and error. Exceptions it throws are wrapped in
        /// CallbackException, so ReadStream can tell them apart from parsing failures.
        /// </summary>
        protected readonly Statements.IStatementCallbacks callbacks;
        /// <summary>
        /// Receives each finished statement together with its header and trailer text, encoded with
        /// Encoding.Default.
        /// </summary>
        protected abstract void ElementCallback(AccountStatement elem, byte[] data);
        /// <summary>
        /// Called when a :61: line has no booking date; the subclass sets mov.BookingDate there and
        /// may end the read through earlyExit.
        /// </summary>
        protected abstract void FixBookingDate(Movement mov);
        /// <summary>
        /// Archive the input was opened from, or null for plain text; ParseField61 looks up image
        /// attachments in it.
        /// </summary>
        private TarGzArchive archive;

        /// <summary>
        /// Keeps the callback receiver and the document type; all parse state starts empty.
        /// </summary>
        protected Mt94xReader(Statements.IStatementCallbacks cb, string docType)
        {
            earlyExit = false;
            callbacks = cb;
            DocType = docType;
        }

        /// <summary>
        /// Reads a whole stream and reports every statement in it. When rewind is set, the input is
        /// sought back to its start at the end, even after an error. Parse failures never escape as
        /// exceptions: they are reported as E-codes through EndOfFile. Only a failure inside a
        /// callback is rethrown.
        /// </summary>
        public void ReadStream(Stream input, bool rewind, string fileName = null, string culture = null, string defaultClearingNumber = null)
        {
            try
            {
                this.defaultClearingNumber = defaultClearingNumber;
                lineCounter = 0;
                movementStartPosition = 0;
                movementEndPosition = 0;
                movementStartLine = 0;
                this.culture = culture;
                string completeLine = string.Empty;
                // Tries to open the input as a tar.gz archive. One file-name pattern is for names
                // ending in dat or without a dot, the other for tif and tiff names. A null result
                // means the input is read as plain text.
                archive = TarGzArchive.Open(input, ".dat$|^[^\\.]+$", ".tif$|.tiff$");
                MemoryStream stmInput;
                if (archive != null)
                {
                    // Only the first file of type Document is read; if there is none, the read
                    // ends with E1333.
                    var file = archive.Files.FirstOrDefault(x => x.Type == TarGzFile.Types.Document);
                    if (file == null)
                    {
                        EarlyExit(new DataContracts.Error("E1333", "Incorrect MT940 Format. Cant find file in tar.gz archive"));
                        return;
                    }
                    stmInput = file.Content;
                }
                else
                {
                    // Plain input is copied into memory so it can be re-read by offset, and the
                    // original is put back to its start right away.
                    stmInput = new MemoryStream();
                    input.CopyTo(stmInput);
                    // Rewinding here lets a caller with rewind false still find the input at its
                    // start after the copy.
                    input.Seek(0, SeekOrigin.Begin);
                    stmInput.Seek(0, SeekOrigin.Begin);
                }
                // Second copy, used only by ReadStreamMovement to jump back to a movement block by
                // offset while the main reader goes on, so the two readers never share a position.
                MemoryStream movementInput = new MemoryStream();
                stmInput.CopyTo(movementInput);
                stmInput.Seek(0, SeekOrigin.Begin);
                movementInput.Seek(0, SeekOrigin.Begin);

                string line = string.Empty;
                string fieldId = string.Empty;
                DataField field = null;

                string delim;
                // A first reader only scans for the delimiter. Its reader does not close the
                // stream, which is rewound before the main pass.
                using (var reader = new NoCloseStreamReader(stmInput, Encoding.Default))
                {
                    // FindDelimiter consumes characters up to the second match, which is why the
                    // main pass starts again from offset 0.
                    delim = FindDelimiter(reader);
                    if (earlyExit)
                    {
                        return;
                    }
                }

                stmInput.Seek(0, SeekOrigin.Begin);
                // Main pass. 'field' always holds the last top-level field that is still waiting
                // to be parsed. A field is parsed only when the next field outside the movement
                // block starts, because by then all of its continuation lines have been collected.
                using (var mainReader = new NoCloseStreamReader(stmInput, Encoding.Default))
                {
                    while (!mainReader.EndOfStream)
                    {
                        // NextLine returns the field text with the ':id:' prefix removed and sets
                        // fieldId. An empty fieldId marks a continuation line.
                        line = NextLine(mainReader, delim, ref fieldId, ref completeLine);

                        if (earlyExit)
                        {
                            return;
                        }

                        // Null only when all remaining lines were blank.
                        if (line == null)
                        {
                            continue;
                        }

                        // Subfield
                        if (fieldId.IsNullOrWhiteSpace())
                        {
                            // Continuation lines are collected only outside the movement block.
                            // Inside it (start set, end not yet set) they are skipped here and
                            // read later by ReadStreamMovement.
                            if (movementStartPosition == 0 || movementEndPosition != 0)
                            {
                                if (field == null)
                                {
                                    // A continuation line with no field before it gets an id-less
                                    // field, which ParseField ignores.
                                    field = new DataField();
                                }
                                // Raw lines go to the header before any movement block has been
                                // seen, and to the trailer after it.
                                field.SubFields.Add(line);
                                if (movementStartPosition == 0)
                                    headerBlock.AppendLine(completeLine);
                                else
                                    trailerBlock.AppendLine(completeLine);
                            }
                        }
                        // New datafield
                        else
                        {
                            // The first :61: opens the movement block at the offset where that
                            // line began. Later :61: lines in the same block change nothing.
                            if (fieldId == "61")
                            {
                                if (movementStartPosition == 0)
                                {
                                    movementStartPosition = previousReaderPosition;
                                    movementEndPosition = 0;
                                    // Kept so that errors found while re-reading the block report
                                    // the right line numbers.
                                    movementStartLine = lineCounter;
                                }
                            }
                            else if (fieldId != "86" && fieldId != "NS" && movementStartPosition > 0 && movementEndPosition == 0)
                            {
                                // The first field after the block that is not 61, 86 or NS closes
                                // it. The end offset is where that field's line began, so the
                                // closing field itself is not re-read as a movement.
                                movementEndPosition = previousReaderPosition;
                            }

                            // From here on, only fields outside the movement block are handled.
                            // The field pending before the first :61: is therefore parsed when the
                            // block closes, not when it opens.
                            if (movementStartPosition == 0 || movementEndPosition != 0)
                            {
                                if (field != null)
                                {
                                    // Parses the previous field now that all of its continuation
                                    // lines are known.
                                    ParseField(field, movementInput, delim);
                                }
                                if (earlyExit)
                                {
                                    return;
                                }

                                // A new :20: flushes the finished statement before the new field
                                // is stored. When ParseField later meets this :20:, stmt is
                                // already null, so its own flush does nothing.
                                if (fieldId == "20")
                                {
                                    ReportStatement(movementInput, delim);
                                }

                                if (earlyExit)
                                {
                                    return;
                                }

                                // The new field becomes the pending one. Its raw line goes to the
                                // header or to the trailer, depending on whether a movement block
                                // has been seen.
                                field = new DataField { Id = fieldId, Value = line };
                                if (movementStartPosition == 0)
                                    headerBlock.AppendLine(completeLine);
                                else
                                    trailerBlock.AppendLine(completeLine);
                            }
                        }
                    }

                    // Last datafield
                    if (field != null)
                    {
                        // At end of input, the pending field is parsed and the statement flushed,
                        // which also re-reads its movement block.
                        ParseField(field, movementInput, delim);
                        if (earlyExit)
                        {
                            return;
                        }
                        ReportStatement(movementInput, delim);
                        if (earlyExit)
                        {
                            return;
                        }
                    }
                    else if (movementStartPosition > 0)
                    {
                        // With no pending field but a block still open, the block runs to the last
                        // offset reached.
                        if (movementEndPosition == 0)
                        {
                            movementEndPosition = currentReaderPosition;
                        }
                        ReadStreamMovement(movementInput, delim);
                        if (earlyExit)
                        {
                            return;
                        }
                    }

                }
            }
            catch (CallbackException ex)
            {
                // A callback failed. No EndOfFile is sent in finally, and the callback's own
                // exception is rethrown as the inner exception.
                earlyExit = true;
                throw new Exception("Error processing data", ex.Inner);
            }
            catch (Exception ex)
            {
                // Any other failure is reported as E9999 with the exception text. This covers a
                // FormatException from Convert or an out-of-range Substring on a short field.
                try
                {
                    this.EarlyExit(new DataContracts.Error("E9999", ex.ToText()));
                }
                catch (CallbackException ex2)
                {
                    earlyExit = true;
                    throw new Exception("Error processing data", ex2.Inner);
                }
            }
            finally
            {
                // EarlyExit has already sent EndOfFile with the errors, so the success call is
                // made only when no error occurred.
                if (!earlyExit)
                {
                    callbacks.EndOfFile(null);
                }

                if (rewind)
                {
                    input.Seek(0, SeekOrigin.Begin);
                }
            }
        }

        /// <summary>
        /// Flushes the statement built so far, if there is one. The order is: Document callback,
        /// ElementCallback with the raw header and trailer text, then the movements of its block.
        /// All statement state is then cleared for the next statement. Several boundaries call this
        /// for the same break; with stmt null the call has no effect.
        /// </summary>
        private void ReportStatement(MemoryStream movementInput, string delim)
        {
            if (stmt != null)
            {
                // Closes a movement block that is still open when the boundary arrives, at the
                // start of the line that triggered the flush.
                if (movementStartPosition > 0 && movementEndPosition == 0)
                {
                    movementEndPosition = previousReaderPosition;
                }

                try
                {
                    callbacks.Document(doc);
                }
                catch (Exception ex)
                {
                    // Wrapping marks the failure as the receiver's, so ReadStream rethrows it
                    // instead of reporting E9999.
                    throw new CallbackException(ex);
                }

                headerBlock.Append(trailerBlock.ToString());

                // UniqueId joins Id, CreatedAt as yyyyMMdd, the sequence number and the page. For
                // example, Id 'ABC', sequence '5' and page 2 give 'ABC/<yyyyMMdd>/5/2'.
                stmt.UniqueId = $"{stmt.Id}/{stmt.CreatedAt:yyyyMMdd}/{stmt.ElectronicSequenceNumber}/{doc.PageNumber}";

                // The caller's default clearing number is used only for accounts without an IBAN
                // whose servicer has neither a BIC nor a clearing number yet.
                if (!defaultClearingNumber.IsNullOrWhiteSpace() && stmt.Acc != null && stmt.Acc.IBAN.IsNullOrWhiteSpace())
                {
                    if (stmt.Acc.Servicer == null)
                    {
                        stmt.Acc.Servicer = new Agent();
                    }
                    if (stmt.Acc.Servicer.Bic.IsNullOrWhiteSpace() && stmt.Acc.Servicer.Csi.IsNullOrWhiteSpace())
                    {
                        stmt.Acc.Servicer.Csi = defaultClearingNumber;
                    }
                }

                // The header bytes include the trailer lines appended just above, so the receiver
                // gets all non-movement lines of the statement.
                ElementCallback(stmt, Encoding.Default.GetBytes(headerBlock.ToString()));
                // Movements are reported after their statement, read back from the block offsets.
                ReadStreamMovement(movementInput, delim);
                if (earlyExit)
                {
                    return;
                }

                // Reset so the next statement starts with empty blocks and no open movement block.
                // svcr is dropped too, so a following statement takes its servicer from its own
                // block header.
                headerBlock.Length = 0;
                trailerBlock.Length = 0;
                dataBlock.Length = 0;
                movementStartPosition = 0;
                movementEndPosition = 0;
                stmt = null;
                doc = null;
                svcr = null;
            }
        }

        /// <summary>
        /// Re-reads the offset range [movementStartPosition, movementEndPosition) of the movement
        /// copy and parses the :61:, :86: and :NS: fields in it, reporting each movement through
        /// the Movement and MovementDetails callbacks. An empty or inverted range does nothing.
        /// Both offsets are set to zero afterwards, so a block is read only once.
        /// </summary>
        private void ReadStreamMovement(Stream inputMovement, string delim)
        {
            if (movementStartPosition >= movementEndPosition)
            {
                return;
            }

            string line;
            string fieldId = null;
            string completeLine = string.Empty;

            // lineCounter and currentReaderPosition are borrowed for this pass and restored
            // afterwards, so the main pass continues where it stopped.
            int backupLineCounter = lineCounter;
            lineCounter = movementStartLine;
            DataField field = null;

            // A fresh reader is created after seeking, so no text buffered by an earlier reader is
            // read here.
            inputMovement.Seek(movementStartPosition, SeekOrigin.Begin);
            using (NoCloseStreamReader treader = new NoCloseStreamReader(inputMovement, Encoding.Default))
            {
                int backupMovementEndPosition = currentReaderPosition;
                currentReaderPosition = movementStartPosition;

                // Stops at the first line that begins at or after the end offset, so the line that
                // closed the block is not read here.
                while (currentReaderPosition < movementEndPosition)
                {
                    line = NextLine(treader, delim, ref fieldId, ref completeLine);
                    if (earlyExit)
                    {
                        return;
                    }

                    if (line == null)
                    {
                        continue;
                    }

                    // Subfield
                    if (fieldId.IsNullOrWhiteSpace())
                    {
                        // Continuation lines belong to the current field. One that comes before
                        // any field gets an id-less field, which ParseMovementField ignores.
                        if (field == null)
                        {
                            field = new DataField();
                        }

                        field.SubFields.Add(line);
                    }
                    // New datafield
                    else
                    {
                        // The previous field is parsed before the next one starts, once all its
                        // continuation lines have been gathered.
                        if (field != null)
                        {
                            ParseMovementField(field);
                        }
                        if (earlyExit)
                        {
                            return;
                        }

                        // A new :61: first reports the previous movement with its raw lines, then
                        // its details. dataBlock is emptied before this line is appended below, so
                        // each movement's raw text starts with its own :61: line.
                        if (fieldId == "61")
                        {
                            if (mov != null)
                            {
                                try
                                {
                                    callbacks.Movement(mov, Encoding.Default.GetBytes(dataBlock.ToString()));
                                }
                                catch (Exception ex)
                                {
                                    throw new CallbackException(ex);
                                }
                                dataBlock.Length = 0;
                                mov = null;
                            }

                            if (movDet != null)
                            {
                                try
                                {
                                    callbacks.MovementDetails(movDet);
                                }
                                catch (Exception ex)
                                {
                                    throw new CallbackException(ex);
                                }
                                movDet = null;
                            }
                        }

                        field = new DataField { Id = fieldId, Value = line };
                    }
                    // Every non-blank line, continuation lines included, is added to the raw text
                    // of the current movement.
                    dataBlock.AppendLine(completeLine);
                }

                // Last datafield
                if (field != null)
                {
                    // The last field of the block, and then the last movement, are flushed here,
                    // because no following :61: will do it.
                    ParseMovementField(field);
                }

                // Puts back the main pass's offset, which was saved before this pass borrowed the
                // field.
                currentReaderPosition = backupMovementEndPosition;
                movementStartPosition = 0;
                movementEndPosition = 0;

                if (mov != null)
                {
                    try
                    {
                        callbacks.Movement(mov, Encoding.Default.GetBytes(dataBlock.ToString()));
                    }
                    catch (Exception ex)
                    {
                        throw new CallbackException(ex);
                    }
                    mov = null;
                }

                if (movDet != null)
                {
                    try
                    {
                        callbacks.MovementDetails(movDet);
                    }
                    catch (Exception ex)
                    {
                        throw new CallbackException(ex);
                    }
                    movDet = null;
                }
            }
            lineCounter = backupLineCounter;
        }

        /// <summary>
        /// Dispatches one movement field; fields other than 61, 86 and NS are ignored. A :61:
        /// starts a new Movement with one MovementDetails holding one TransactionDetails. The :86:
        /// and :NS: fields that follow fill these in, so they rely on a :61: coming first.
        /// </summary>
        private void ParseMovementField(DataField field)
        {
            switch (field.Id)
            {
                // Statement line
                case "61":
                    // Reports a movement that is still pending at this point; in the normal flow
                    // ReadStreamMovement has already reported and cleared it.
                    if (mov != null)
                    {
                        try
                        {
                            callbacks.Movement(mov, Encoding.Default.GetBytes(dataBlock.ToString()));
                        }
                        catch (Exception ex)
                        {
                            throw new CallbackException(ex);
                        }
                        dataBlock.Length = 0;
                    }

                    if (movDet != null)
                    {
                        try
                        {
                            callbacks.MovementDetails(movDet);
                        }
                        catch (Exception ex)
                        {
                            throw new CallbackException(ex);
                        }
                        movDet = null;
                    }

                    mov = new Movement();
                    movDet = new MovementDetails();
                    trxDet = new TransactionDetails();
                    movDet.TrxDetails = new List<TransactionDetails> {trxDet};
                    ParseField61(field);
                    break;

                // Information to account owner
                case "86":
                    ParseField86(field);
                    break;

                // Additional payment information
                case "NS":
                    ParswelleTroNsField(field);
                    break;
            }
        }

        /// <summary>
        /// Parses one top-level field outside the movement block into doc, stmt or svcr. Fields
        /// that need a statement end the read with E1335 when no :20: came first. Unknown ids are
        /// ignored.
        /// </summary>
        private void ParseField(DataField field, MemoryStream movementInput, string delim)
        {
            if (field == null)
            {
                return;
            }

            string errMsg;

            int i;
            string token;

            switch (field.Id)
            {
                // Absender/Empfänger des Swift-Meldung
                case "\u0001":
                    // A field that starts with the SOH character marks a block boundary, so the
                    // previous statement is flushed first. Only the continuation lines are read:
                    // index 0 gives the servicer BIC (its first 11 characters), index 2 the
                    // recipient id, and index 3 the creation time as 'yyMMdd HHmm'.
                    ReportStatement(movementInput, delim);
                    if (earlyExit)
                    {
                        return;
                    }

                    i = 0;
                    foreach (string subField in field.SubFields)
                    {
                        // Block 1
                        if (i == 0)
                        {
                            if (svcr == null)
                            {
                                svcr = new Agent();
                            }
                            // Throws for a line shorter than 11 characters, which ReadStream
                            // reports as E9999.
                            svcr.Bic = subField.Substring(0, MinSwiftSaldoLen);
                        }
                        // Block2
                        else if (i == 2)
                        {
                            if (doc == null)
                            {
                                doc = new StatementDocument();
                            }

                            // Stored as a private identification; a later header :NS: code 31 can
                            // replace it.
                            doc.Recipient = new MessageRecipient {Id = new PrivateIdentification {Other = new List<Identification<string>> {new Identification<string> {Id = subField}}}};
                        }
                        // Block3
                        else if (i == 3)
                        {
                            if (doc == null)
                            {
                                doc = new StatementDocument();
                            }

                            DateTimeResult dateRes = FlatTextParser.DateTimeTokenR("Creation time", subField, "yyMMdd HHmm");
                            if (dateRes.HasError)
                            {
                                EarlyExit(dateRes.Error);
                            }

                            if (earlyExit)
                            {
                                return;
                            }
                            doc.CreatedAt = dateRes.Value;
                        }

                        i++;
                    }

                    break;

                // Basic header block: flushes the previous statement, then takes the servicer BIC
                // from the logical terminal address. Only F01 headers are read.
                case "{1:F":
                    ReportStatement(movementInput, delim);
                    if (earlyExit)
                    {
                        return;
                    }

                    if (!(field.Value.StartsWith("{1:F01") || field.Value.StartsWith("\u0001{1:F01")))
                    {
                        return;
                    }

                    if (svcr == null)
                    {
                        svcr = new Agent();
                    }

                    int pos00 = 0;
                    if (field.Value.StartsWith("\u0001"))
                        pos00 = 1;

                    // Takes the 12 characters after '{1:F01' and drops the ninth. For example,
                    // 'ABCDEFGHXYYY' gives the 11-character BIC 'ABCDEFGHYYY'. A leading SOH
                    // shifts every position by one.
                    svcr.Bic = field.Value.Substring(6 + pos00, 12).Remove(8, 1);

                    if (svcr.Bic == "BSCTCH20XXX")
                    {
                        svcr.Bic = "BSCTCH22XXX";
                    }

                    // When BankMasterData knows the BIC, its clearing number is stored too, with a
                    // fixed CsiCode.
                    int? clearingNr = BankMasterData.GetClearingNumberByBic(svcr.Bic);
                    if (clearingNr != null)
                    {
                        svcr.Csi = clearingNr.ToString();
                        svcr.CsiCode = "CHBCC";
                    }

                    break;

                // End-of-message markers only flush the statement.
                case "-}":
                case "-\u0003":
                    ReportStatement(movementInput, delim);
                    if (earlyExit)
                    {
                        return;
                    }

                    break;

                // Transaction reference number
                case "20":
                    // Starts a new statement. doc is reused if a block header already created it,
                    // so the recipient and creation time taken from the header are kept.
                    ReportStatement(movementInput, delim);
                    if (earlyExit)
                    {
                        return;
                    }

                    if (doc == null)
                    {
                        doc = new StatementDocument();
                    }
                    doc.Type = DocType;
                    stmt = new AccountStatement {Id = field.Value};
                    doc.Identifier = field.Value;
                    break;

                // Kontonummer - Account identification
                case "25":
                // Account identification. FormatField25 turns the raw value into an optional
                // 'bank/' prefix plus the account. The prefix becomes the servicer's BIC or
                // clearing number, and the account part becomes the IBAN or Other.
                case "25P":
                    if (stmt == null)
                    {
                        errMsg = $"Incorrect MT940 Format. First record does not begin with ':20:'. (Line: '{lineCounter}')";
                        EarlyExit(new DataContracts.Error("E1335", errMsg, lineCounter));
                        return;
                    }

                    if (field.Value.Length > MaxKontonummerLen)
                    {
                        errMsg = $"Incorrect MT940 Format. Record field ':25:' to long ({field.Value.Length}). (Line: '{lineCounter}')";
                        EarlyExit(new DataContracts.Error("E1336", errMsg, null, field.Value.Length.ToString(), lineCounter));
                        return;
                    }

                    if (stmt.Acc == null)
                    {
                        stmt.Acc = new Account();
                    }

                    if (svcr != null)
                    {
                        // A servicer taken from the block header replaces any servicer set before.
                        stmt.Acc.Servicer = svcr;
                    }
                    string temp = FormatField25(field.Value);
                    if (earlyExit)
                    {
                        return;
                    }

                    // For example, '0042/98765' gives clearing number '42' (leading zeros trimmed)
                    // and account '98765'. A prefix that is a valid BIC is stored as the BIC
                    // instead.
                    i = temp.IndexOf("/");
                    if (i != -1)
                    {
                        if (stmt.Acc.Servicer == null)
                        {
                            stmt.Acc.Servicer = new Agent();
                        }
                        token = temp.Substring(0, i);
                        if (FinancialInstitution.IsBICValid(token))
                        {
                            stmt.Acc.Servicer.Bic = token;
                        }
                        else
                        {
                            stmt.Acc.Servicer.Csi = token.TrimStart('0');
                        }
                        temp = temp.Substring(i + 1);
                    }
                    else
                    {
                        temp = temp.Trim();
                    }

                    // A valid IBAN also sets the servicer's clearing number from the IBAN data,
                    // overwriting one taken from the prefix, with the CsiCode looked up by
                    // country.
                    if (BankAccount.IsValidBankAccount(temp))
                    {
                        IBANData oDaten = BankAccount.GetIBANData(temp, false);

                        stmt.Acc.IBAN = temp;
                        if (stmt.Acc.Servicer == null)
                        {
                            stmt.Acc.Servicer = new Agent();
                        }

                        stmt.Acc.Servicer.Csi = oDaten.BCNumber.TrimStart('0');
                        stmt.Acc.Servicer.CsiCode = Resources.ExternalClearingSystemIdentification.GetCode(oDaten.CountryCode, stmt.Acc.Servicer.Csi);
                    }
                    else
                    {
                        stmt.Acc.Other = new Identification<string>() {Id = temp};
                    }

                    // For :25P:, the first continuation line carries the servicer BIC, which
                    // overrides any earlier one.
                    if (field.Id == "25P" && field.SubFields.Any())
                    {
                        if (stmt.Acc.Servicer == null)
                        {
                            stmt.Acc.Servicer = new Agent();
                        }
                        stmt.Acc.Servicer.Bic = field.SubFields[0].Trim();
                    }
                    break;

                // Statement and page number. '00012/3' gives sequence '00012' and page 3; without
                // a slash, the whole value is the sequence and the page is 1. A non-numeric page
                // makes Convert.ToInt32 throw, which is reported as E9999.
                case "28":
                case "28C":
                    if (stmt == null)
                    {
                        errMsg = $"Incorrect MT940 Format. First record does not begin with ':20:'. (Line: '{lineCounter}')";
                        EarlyExit(new DataContracts.Error("E1335", errMsg, lineCounter));
                        return;
                    }

                    if (field.Value.Length > MaxKontonummerLen)
                    {
                        errMsg = $"Incorrect MT940 Format. Record field ':28:' to long ({field.Value.Length}). (Line: '{lineCounter}')";
                        EarlyExit(new DataContracts.Error("E1337", errMsg, null, field.Value.Length.ToString(), lineCounter));
                        return;
                    }

                    i = field.Value.IndexOf("/");
                    if (i != -1)
                    {
                        stmt.ElectronicSequenceNumber = field.Value.Substring(0, i);
                        doc.PageNumber = Convert.ToInt32(field.Value.Substring(i + 1));
                    }
                    else
                    {
                        stmt.ElectronicSequenceNumber = field.Value;
                        doc.PageNumber = 1;
                    }
                    break;

                // Datum und Zeit der Nachricht
                case "13":
                // Creation date. A value of 10 or more characters is cut to 10 and read as
                // yyMMddHHmm, so anything after the minutes is ignored. A value of exactly 6
                // characters is read as yyMMdd. Any other length leaves CreatedAt unchanged.
                case "13D":
                    if (stmt == null)
                    {
                        errMsg = $"Incorrect MT940 Format. First record does not begin with ':20:'. (Line: '{lineCounter}')";
                        EarlyExit(new DataContracts.Error("E1335", errMsg, lineCounter));
                        return;
                    }

                    // After a cut to 10 characters, only the first branch below can apply; a
                    // 6-character value skips it and reaches the second.
                    token = field.Value;
                    if (token.Length >= 10)
                    {
                        token = token.Substring(0, 10);
                    }

                    if (token.Length == 10)
                    {
                        DateTimeResult dres = FlatTextParser.DateTimeTokenR("Creation date", token, "yyMMddHHmm");
                        if (dres.HasError)
                        {
                            EarlyExit(dres.Error);
                        }

                        if (earlyExit)
                        {
                            return;
                        }
                        stmt.CreatedAt = dres.Value;
                    }

                    if (token.Length == 6)
                    {
                        DateTimeResult dres = FlatTextParser.DateTimeTokenR("Creation date", token, "yyMMdd");
                        if (dres.HasError)
                        {
                            EarlyExit(dres.Error);
                        }

                        if (earlyExit)
                        {
                            return;
                        }
                        stmt.CreatedAt = dres.Value;
                    }
                    break;

                // Saldo
                case "60F":
                case "60M":
                case "62F":
                case "62M":
                case "64":
                case "65":
                    if (stmt == null)
                    {
                        errMsg = $"Incorrect MT940 Format. First record does not begin with ':20:'. (Line: '{lineCounter}')";
                        EarlyExit(new DataContracts.Error("E1335", errMsg, lineCounter));
                        return;
                    }

                    // All balance kinds share one parser; here they only need a statement to
                    // exist.
                    ParseBalanceField(field);

                    break;

                // More infos to the header
                case "NS":
                    // A header :NS: needs at least the two-digit sub-field code in its first line.
                    if (field.Value.Length < 2)
                    {
                        errMsg = $"Incorrect MT940 Format. Subfield from field':NS:' to short ({field.Value.Length}). (Line: '{lineCounter}')";
                        EarlyExit(new DataContracts.Error("E1338", errMsg, null, field.Value.Length.ToString(), lineCounter));
                        return;
                    }

                    ParseHeaderNsField(field);
                    break;
            }
        }

        /// <summary>
        /// Finds the line delimiter. It scans for ':20:', then collects the characters that precede
        /// the next ':21:', ':25:' or ':25P:'. Collecting starts at the first character that is
        /// neither a letter, a digit nor one of the listed punctuation marks, so the field text is
        /// skipped and only the separator is kept. Either search failing ends the read with E1334
        /// and returns null.
        /// </summary>
        private string FindDelimiter(StreamReader fs)
        {
            string patternRef = ":20:";
            int j = 0;
            while (!(fs.EndOfStream))
            {
                j = 0;
                // Matches ':20:' one character at a time. On a mismatch that is a ':', matching
                // restarts with that colon counted as the first pattern character.
                for (; j < patternRef.Length; j++)
                {
                    var c = (char)fs.Read();
                    if (c != patternRef[j])
                    {
                        if ((j > 0) && (c == patternRef[0]))
                        {
                            j = 0;
                            continue;
                        }
                        else
                        {
                            break;
                        }
                    }
                }

                if (j == patternRef.Length)
                {
                    break;
                }
            }

            if (j < patternRef.Length)
            {
                EarlyExit(new DataContracts.Error("E1334", "Fehler beim Bestimmen des Record-Delimiters. Kein :20: gefunden"));
                return null;
            }

            patternRef = ":21:";
            var patternTmp = ":25:";
            var patternTmp2 = ":25P:";
            j = 0;
            StringBuilder sbDelim = new StringBuilder();
            bool bStart = false;
            // Characters that may appear inside field text and therefore never start the
            // delimiter.
            var allowedDelimiterChars = new List<char> {' ', '\'', '(', ')', '+', ',', '-', '.', '/', ':', '?'};
            while (!(fs.EndOfStream))
            {
                j = 0;
                for (; j < patternRef.Length; j++)
                {
                    var c = (char)fs.Read();
                    if (!Char.IsLetterOrDigit(c))
                    {
                        if (!allowedDelimiterChars.Contains(c))
                        {
                            bStart = true;
                        }
                    }

                    if (bStart)
                    {
                        sbDelim.Append(c);
                    }

                    // A character that matches any of the three patterns at the same position
                    // counts, so ':21:', ':25:' and ':25P' all complete four matches.
                    if ((c == patternRef[j]) || (c == patternTmp[j]) || (c == patternTmp2[j]))
                    {
                        continue;
                    }

                    if ((j > 0) && ((c == patternRef[0]) || (c == patternTmp[0]) || (c == patternTmp2[0])))
                    {
                        j = 0;
                    }
                    else
                    {
                        break;
                    }
                }

                if (j == patternRef.Length)
                {
                    break;
                }
            }

            if (j < patternRef.Length)
            {
                EarlyExit(new DataContracts.Error("E1334", "Fehler beim Bestimmen des Record-Delimiters. Kein :20: oder :25: gefunden"));
                return null;
            }

            // The collected text ends with the four matched pattern characters, which are removed.
            // For example, ':20:REF' followed by CR LF and ':25:' collects CR LF ':25:' and
            // returns CR LF.
            sbDelim.Length -= patternRef.Length;
            return sbDelim.ToString();
        }

        /// <summary>
        /// Returns the next non-blank line split into fieldId and text, or null when only blank
        /// lines remain. completeLine receives the raw line for the header, trailer and movement
        /// blocks. Offsets count the characters returned plus one delimiter per line, blank lines
        /// included, and are later used as seek positions in the movement copy.
        /// </summary>
        private string NextLine(NoCloseStreamReader fs, string delim, ref string fieldId, ref string completeLine)
        {
            // Saved before any line is read, so callers can mark where the returned line, or the
            // blank lines before it, began.
            previousReaderPosition = currentReaderPosition;
            fieldId = string.Empty;
            while (!(fs.EndOfStream))
            {
                string line = fs.ReadLine(delim);
                currentReaderPosition += delim.Length;
                if (line != null)
                {
                    currentReaderPosition += line.Length;
                }
                lineCounter++;
                if (line.IsNullOrWhiteSpace())
                {
                    continue;
                }

                completeLine = line;
                SplitLine(ref line, out fieldId);
                // Leading spaces of the field text are dropped; completeLine keeps them.
                return line.TrimStart();
            }

            return null;
        }

        /// <summary>
        /// Sets fieldId from the start of a line. Only for ':id:' lines is the prefix cut from the
        /// text. Block headers, end markers and SOH lines keep their whole text and use a fixed
        /// marker as id. For example, ':61:ABC' gives id '61' and text 'ABC'. A line that does not
        /// start with ':', or has no second ':', gets an empty id and is treated as a continuation
        /// line.
        /// </summary>
        private void SplitLine(ref string line, out string fieldId)
        {
            fieldId = string.Empty;
            int pos;

            // Pattern 1 / 2
            if (line.StartsWith("{1:F") || line.StartsWith("\u0001{1:F"))
            {
                // This is tested before the SOH case, so an SOH followed by a block header is
                // classed as a block header.
                fieldId = "{1:F";
                return;
            }

            // Pattern 2
            if (line.StartsWith("-}"))
            {
                fieldId = line.Substring(0, 2);
                return;
            }

            // Pattern 0
            if (line.StartsWith("\u0001"))
            {
                fieldId = line.Substring(0, 1);
                return;
            }

            // Pattern 0
            if (line.StartsWith("-\u0003"))
            {
                fieldId = line.Substring(0, 2);
                return;
            }

            if (!(line.StartsWith(":")))
            {
                return;
            }

            pos = line.IndexOf(":", 1);
            if (pos == -1)
            {
                return;
            }

            fieldId = line.Substring(1, pos - 1);
            line = line.Substring(pos + 1);
        }

        /// <summary>
        /// Field :60F: Opening Balance
        /// Field :60M: Intermediate Opening Balance 
        /// Field :62F: Closing Balance (Booked Funds) 
        /// Field :62M: Intermediate Closing Balance 
        /// Field :64:  Closing Available Balance a (Available Funds)
        /// Field :65:  Forward available balance
        /// </summary>        
        private void ParseBalanceField(DataField field)
        {
            string errMsg;

            // Every balance field adds one Balance to the statement; the list is created on first
            // use.
            if (stmt.Balances == null)
            {
                stmt.Balances = new List<Balance>();
            }

            Balance balance = new Balance {Type = new CodeProprietary<BalanceTypeCode>()};

            switch (field.Id)
            {
                case "60F":
                    balance.Type.Code = BalanceTypeCode.OpeningBooked;
                    break;
                case "60M":
                case "62M":
                    balance.Type.Code = BalanceTypeCode.InterimBooked;
                    break;
                case "62F":
                    balance.Type.Code = BalanceTypeCode.ClosingBooked;
                    // A final closing balance marks this page as the last page of the statement.
                    doc.IsLastPage = true;
                    break;
                case "64":
                    balance.Type.Code = BalanceTypeCode.ClosingAvailable;
                    break;
                case "65":
                    balance.Type.Code = BalanceTypeCode.ForwardAvailable;
                    break;
            }

            // Layout checked below: sign C or D, six-digit date, three-letter currency, then the
            // amount, e.g. 'C' + YYMMDD + 'EUR' + '1234,56'.
            if (field.Value.Length < MinSwiftSaldoLen)
            {
                errMsg = $"Incorrect MT940 Format. Record field ':{field.Id}:' to short ({field.Value.Length}). (Line: '{lineCounter}')";
                EarlyExit(new DataContracts.Error("E1339", errMsg, field.Id, field.Value.Length.ToString(), lineCounter));
                return;
            }

            int pos = 0;
            char saldoSign = FlatTextParser.CharToken(field.Value, ref pos);
            if ((saldoSign != 'C') && (saldoSign != 'D'))
            {
                errMsg = $"Incorrect MT940 Format. Record field ':{field.Id}:' missing sign 'C' or 'D' ({field.Value.Length}). (Line: '{lineCounter}')";
                EarlyExit(new DataContracts.Error("E1340", errMsg, field.Id, field.Value.Length.ToString(), lineCounter));
                return;
            }

            string tmpStr = FlatTextParser.StrToken(field.Value, 6, ref pos, true);
            // A date of '000000' leaves ValueDate unset instead of failing.
            if (tmpStr != "000000")
            {
                DateTimeResult dres = FlatTextParser.DateTimeTokenR($"Buchungsdatum :{field.Id}:", tmpStr, "yyMMdd");
                if (dres.HasError)
                {
                    EarlyExit(dres.Error);
                }

                if (earlyExit)
                {
                    return;
                }
                balance.ValueDate = dres.Value;
            }

            balance.Currency = FlatTextParser.StrToken(field.Value, 3, ref pos, true);

            // The amount is everything after the currency in the first line.
            DecimalResult decRes = FlatTextParser.DecTokenR($"Betrag :{field.Id}:", FlatTextParser.StrToken(field.Value, ref pos));
            if (decRes.HasError)
            {
                EarlyExit(decRes.Error);
            }

            if (earlyExit)
            {
                return;
            }
            balance.Amount = decRes.Value;
            // A debit balance is made negative whatever the sign of the parsed amount.
            if (saldoSign != 'C')
            {
                balance.Amount = -Math.Abs(balance.Amount);
            }

            foreach (string subField in field.SubFields)
            {
                string id = field.Value.Substring(0, 2);
                string value = field.Value.Substring(2);

                switch (id)
                {
                    case "27":
                        decRes = FlatTextParser.DecTokenR("CHF-Gegenwährung", value);
                        if (decRes.HasError)
                        {
                            EarlyExit(decRes.Error);
                        }

                        if (earlyExit)
                        {
                            return;
                        }

                        decimal amount = decRes.Value;
                        break;
                    case "28":
                        decRes = FlatTextParser.DecTokenR("Bewertungskurs", value);
                        if (decRes.HasError)
                        {
                            EarlyExit(decRes.Error);
                        }

                        if (earlyExit)
                        {
                            return;
                        }

                        decimal rate = decRes.Value;
                        break;
                    case "29":
                        decRes = FlatTextParser.DecTokenR("Orig.Devis.Kurs", value);
                        if (decRes.HasError)
                        {
                            EarlyExit(decRes.Error);
                        }

                        if (earlyExit)
                        {
                            return;
                        }

                        decimal rate2 = decRes.Value;
                        break;
                }
            }

            stmt.Balances.Add(balance);
        }

        /// <summary>
        /// The field :NS: is provided to convey additional information.
        /// This additional information must be formatted as subfield lines, that is lines that always start with two digits followed by a slash (‘/’). 
        /// Subfield lines contained in other fields, or latest additions, e.g. ‘15’, are therefore considered as comments
        /// <para>Data overview</para>
        /// <para>
        ///     /22/ Originator's name and address line 1//line 2
        ///     /23/ Type of account - line 1
        ///     /24/ Rate : 3,9 %
        ///     /25/ Period from 261142 to 231243
        ///     /30/ Institution identification code (clearing)
        ///     /31/ Institution personal identification code - or Consignment Number (for cash deposits at the CS)
        ///     /32/ Type of account - line 2
        /// </para>
        /// </summary>        
        private void ParseHeaderNsField(DataField field)
        {
            // The first line is moved into the sub-field list, so every line is handled alike: a
            // two-digit code, then the value. A line shorter than two characters throws and is
            // reported as E9999. Lines with a blank value are skipped.
            field.SubFields.Insert(0, field.Value);
            field.Value = string.Empty;
            foreach (string subField in field.SubFields)
            {
                string id = subField.Substring(0, 2);
                string value = subField.Substring(2);

                if (value.IsNullOrWhiteSpace() || id == null)
                {
                    continue;
                }
                switch (id)
                {
                    // Beschreibung des Auftraggebers bzw. des Kontoinhabers
                    case "22":
                        if (stmt.Acc == null)
                        {
                            stmt.Acc = new Account();
                        }

                        if (stmt.Acc.Owner == null)
                        {
                            stmt.Acc.Owner = new Party();
                        }
                        stmt.Acc.Owner.Name = value;
                        break;
                    // TypeOfAccount
                    case "23":
                        if (stmt.Acc == null)
                        {
                            stmt.Acc = new Account();
                        }
                        stmt.Acc.Name = value;
                        break;
                    // Interest rate
                    case "24":
                        // Codes 24 and 25 are parsed here; a parse error ends the read through
                        // EarlyExit.
                        DateTimeResult dres;
                        DecimalResult decRes = FlatTextParser.DecTokenR("Interest rate", value);
                        if (decRes.HasError)
                        {
                            EarlyExit(decRes.Error);
                        }

                        if (earlyExit)
                        {
                            return;
                        }
                        decimal interestRate = decRes.Value;
                        break;
                    // Laufzeit
                    case "25":
                        // The period value holds two ddMMyy dates back to back, starting at
                        // characters 0 and 6; a value shorter than 12 characters throws.
                        dres = FlatTextParser.DateTimeTokenR("Laufzeit von", value.Substring(0, 6), "ddMMyy");
                        if (dres.HasError)
                        {
                            EarlyExit(dres.Error);
                        }

                        if (earlyExit)
                        {
                            return;
                        }
                        DateTime testFromDate = dres.Value;
                        dres = FlatTextParser.DateTimeTokenR("Laufzeit bis", value.Substring(6, 6), "ddMMyy");
                        if (dres.HasError)
                        {
                            EarlyExit(dres.Error);
                        }

                        if (earlyExit)
                        {
                            return;
                        }
                        DateTime testToDate = dres.Value;
                        break;
                    // Institution identification code (clearing)
                    case "30":
                        if (stmt.Acc == null)
                        {
                            stmt.Acc = new Account();
                        }
                        if (stmt.Acc.Servicer == null)
                        {
                            stmt.Acc.Servicer = new Agent();
                        }
                        // A valid BIC goes to Bic; anything else goes to the clearing number with
                        // leading zeros removed.
                        if (FinancialInstitution.IsBICValid(value))
                        {
                            stmt.Acc.Servicer.Bic = value;
                        }
                        else
                        {
                            stmt.Acc.Servicer.Csi = value.TrimStart('0');
                        }
                        break;
                    // Technischer Bezeichner des Endempfängers
                    case "31":
                        // Overwrites a recipient set from the SOH block header.
                        doc.Recipient = new MessageRecipient {Id = new PrivateIdentification {Other = new List<Identification<string>> {new Identification<string> {Id = value}}}};
                        break;
                    // Type of account - line 2
                    case "32":
                        if (stmt.Acc == null)
                        {
                            stmt.Acc = new Account();
                        }
                        stmt.Acc.TypeName = value;
                        break;
                }
            }
        }

        /// <summary>
        /// Field :61: Statement Line 
        /// </summary>        
        private void ParseField61(DataField field)
        {
            // Handles the :61: layout in this order: value date yyMMdd, optional booking date
            // MMdd, optional R (reversal) and E, sign C or D, optional currency letter, an amount
            // of digits and commas, then a four-character transaction type, the customer reference
            // and an optional '//' bank reference. For example, after the dates,
            // 'C1234,56NTRFREF123//BANK1' gives amount '1234,56', Reference 'NTRF', EndToEndId
            // 'REF123' and ServicerReference 'BANK1'.
            if (field == null)
            {
                return;
            }

            string errMsg;

            int pos = 0;

            if (field.Value.Length < 6)
            {
                errMsg = $"Incorrect MT940 Format. Field 'Umsatz Valuta' ':61:' miss ({field.Value.Length}). (Line: '{lineCounter}')";
                EarlyExit(new DataContracts.Error("E1341", errMsg, null, field.Value.Length.ToString(), lineCounter));
                return;
            }

            string tmp = FlatTextParser.StrToken(field.Value, 6, ref pos, true);
            DateTimeResult dres = FlatTextParser.DateTimeTokenR("Value date", tmp, "yyMMdd");
            if (dres.HasError)
            {
                EarlyExit(dres.Error);
            }

            if (earlyExit)
            {
                return;
            }
            mov.ValueDate = dres.Value;

            if (field.Value.Length < pos)
            {
                errMsg = $"Incorrect MT940 Format. Record field ':61:' to short ({field.Value.Length}). (Line: '{lineCounter}')";
                EarlyExit(new DataContracts.Error("E1342", errMsg, null, field.Value.Length.ToString(), lineCounter));
                return;
            }

            // A digit after the value date means a booking date follows, and only then is the
            // movement marked Booked; otherwise the subclass sets the booking date. A value of
            // exactly six characters makes this Substring throw, which is reported as E9999.
            if (char.IsNumber(Convert.ToChar(field.Value.Substring(pos, 1))))
            {
                if (field.Value.Length < pos + 4)
                {
                    errMsg = $"Incorrect MT940 Format. Record field ':61:' to short ({field.Value.Length}). (Line: '{lineCounter}')";
                    EarlyExit(new DataContracts.Error("E1342", errMsg, null, field.Value.Length.ToString(), lineCounter));
                    return;
                }

                tmp = FlatTextParser.StrToken(field.Value, 4, ref pos, true);
                // The booking date has no year and takes it from the value date; see
                // DetUmsatzBuchungDatum.
                mov.BookingDate = DetUmsatzBuchungDatum(tmp, mov.ValueDate.Value);

                if (earlyExit)
                {
                    return;
                }
                mov.State = Movement.MovementState.Booked;
            }
            else
            {
                FixBookingDate(mov);

                if (earlyExit)
                {
                    return;
                }
            }

            if (field.Value.Length < pos)
            {
                errMsg = $"Incorrect MT940 Format. Record field ':61:' missing sign 'C' or 'D' ({field.Value.Length}). (Line: '{lineCounter}')";
                EarlyExit(new DataContracts.Error("E1343", errMsg, null, field.Value.Length.ToString(), lineCounter));
                return;
            }

            // 'R' marks a reversal and 'E' is skipped; either may come before the C or D sign.
            char mtInOut = FlatTextParser.CharToken(field.Value, ref pos);
            if (mtInOut == 'R')
            {
                mov.IsReversal = true;
                mtInOut = FlatTextParser.CharToken(field.Value, ref pos);
            }

            if (mtInOut == 'E')
            {
                mtInOut = FlatTextParser.CharToken(field.Value, ref pos);
            }

            if (mtInOut != 'C' && mtInOut != 'D')
            {
                errMsg = $"Incorrect MT940 Format. Record field ':61:' missing sign 'C', 'D', 'RC', 'RD', 'EC' or 'ED' ({field.Value.Length}). (Line: '{lineCounter}')";
                EarlyExit(new DataContracts.Error("E1344", errMsg, lineCounter));
                return;
            }

            // A letter after the sign is kept as the single-character Currency. A digit already
            // belongs to the amount, so the position is moved back one.
            char currFlag = FlatTextParser.CharToken(field.Value, ref pos);
            if (char.IsNumber(currFlag))
            {
                mov.Currency = null;
                pos--;
            }
            else
            {
                mov.Currency = new string(currFlag, 1);
            }

            StringBuilder sb = new StringBuilder();
            char c;
            for (; pos < field.Value.Length; pos++)
            {
                c = field.Value[pos];
                if (Char.IsNumber(c) || c == ',')
                {
                    sb.Append(c);
                    continue;
                }
                break;
            }

            // Leading zeros are dropped only while the amount is too long. For example, 13 zeros +
            // '1234,56' (20 characters) loses 5 zeros and stays at 15 characters. If it is still
            // longer than 15, the read ends with E1345.
            while (sb.Length > MaxBetragLen && sb[0] == '0')
            {
                sb.Remove(0, 1);
            }

            if (sb.Length > MaxBetragLen)
            {
                errMsg = $"Incorrect MT940 Format. Field :61: 'Umsatz Betrag' have a bad format (to long) ({field.Value.Length}). (Line: '{lineCounter}')";
                EarlyExit(new DataContracts.Error("E1345", errMsg, null, field.Value.Length.ToString(), lineCounter));
                return;
            }

            DecimalResult decRes = FlatTextParser.DecTokenR("Umsatz Betrag", sb.ToString());
            if (decRes.HasError)
            {
                EarlyExit(decRes.Error);
            }

            if (earlyExit)
            {
                return;
            }
            mov.Amount = decRes.Value;
            // Debit movements are stored as negative amounts. The FindOrCreate helpers later
            // choose creditor or debtor objects from this sign.
            if (mtInOut != 'C')
            {
                mov.Amount = -Math.Abs(mov.Amount);
            }

            if (field.Value.Length < pos)
            {
                errMsg = $"Incorrect MT940 Format. Field :61: 'Umsatz Referenz' miss ({field.Value.Length}). (Line: '{lineCounter}')";
                EarlyExit(new DataContracts.Error("E1346", errMsg, lineCounter));
                return;
            }

            trxDet.References = new TransactionReferences();
            // With fewer than four characters left there is no room for the transaction type, so
            // the remainder becomes EndToEndId.
            if (field.Value.Length < pos + 4)
            {
                trxDet.References.EndToEndId = field.Value.Substring(pos);
            }
            else
            {
                trxDet.References.Reference = FlatTextParser.StrToken(field.Value, 4, ref pos, true);
                string tmpStr = field.Value.Substring(pos);
                // pos is reused here as an index into the remainder, not into the field value.
                pos = tmpStr.IndexOf("//");
                if (pos != -1)
                {
                    trxDet.References.EndToEndId = tmpStr.Substring(0, pos);
                    mov.ServicerReference = tmpStr.Substring(pos + 2);
                }
                else
                {
                    trxDet.References.EndToEndId = tmpStr;
                }
            }

            if (trxDet.References.EndToEndId.Length > MaxReferenzLen)
            {
                errMsg = $"Incorrect MT940 Format. Field :61: 'Umsatz Referenz'  have a bad format (to long) ({field.Value.Length}). (Line: '{lineCounter}')";
                EarlyExit(new DataContracts.Error("E1347", errMsg, null, field.Value.Length.ToString(), lineCounter));
                return;
            }

            // Continuation lines are parsed for /OCMT/ and /CHGS/. When that is not possible, they
            // are kept as AdditionalInfo, one per line, with double spaces collapsed.
            movDet.AdditionalInfo = string.Empty;
            if (!ParseField61Sub(field))
            {
                if (earlyExit)
                {
                    return;
                }
                StringBuilder sb2 = new StringBuilder();
                foreach (string s in field.SubFields)
                {
                    if (sb2.Length > 0)
                    {
                        sb2.AppendLine();
                    }
                    sb2.Append(s);
                }
                movDet.AdditionalInfo = sb2.ToString().RemoveDoubleWhiteSpaces(true);
            }
            if (earlyExit)
            {
                return;
            }
            // With an archive, the first 23 characters of AdditionalInfo are used as the name of a
            // tif or tiff attachment, whose content is copied into the movement.
            if (archive != null && movDet.AdditionalInfo.Length >= 23)
            {
                var file = archive.GetFileByName(TarGzFile.Types.Attachment, movDet.AdditionalInfo.Substring(0, 23), new []{"tif", "tiff"});
                if (file != null)
                {
                    mov.Attachement = new Attachment() { Filename = file.Filename, Content = file.Content.ToArray() };
                }
            }

        }

        /// <summary>
        /// Reads the original amount (/OCMT/) and the charges (/CHGS/) from a single continuation
        /// line. Each is a three-letter currency followed by an amount that runs to the next slash,
        /// when there is one, e.g. '/OCMT/EUR123,45/'. Returns false for no line, more than one
        /// line, a line with neither tag, or any exception, so the caller keeps the text unparsed.
        /// </summary>
        private bool ParseField61Sub(DataField field)
        {
            try
            {
                if (field == null || !field.SubFields.Any())
                {
                    return false;
                }
                if (field.SubFields.Count > 1)
                {
                    return false;
                }

	            string line = field.SubFields[0];
                if (!line.Contains("/OCMT/") && !line.Contains("/CHGS/"))
                {
                    return false;
                }

                int pos = 0;
                string tmp = string.Empty;
                decimal decTmp;

                pos = line.IndexOf("/OCMT/");
                if (pos != -1)
                {
                    // Skips the six characters of the tag so that the currency starts at pos.
                    pos += 6;
                    tmp = FlatTextParser.StrToken(line, 3, ref pos, true);
                    int i = line.Substring(pos).IndexOf("/");
                    if (i != -1)
                    {
                        decTmp = FlatTextParser.DecToken("CounterValueAmount", line, ',', i, ref pos);
                    }
                    else
                    {
                        decTmp = FlatTextParser.DecToken("CounterValueAmount", FlatTextParser.StrToken(line, ref pos), ',');
                    }

                    if (trxDet.AmountDet == null)
                    {
                        trxDet.AmountDet = new AmountDetails();
                    }
                    trxDet.AmountDet.CounterValueAmount = new AmountAndCurrencyXchangeDetails() {Amount = decTmp, Currency = tmp};
                }

                pos = line.IndexOf("/CHGS/");
                if (pos != -1)
                {
                    pos += 6;
                    tmp = FlatTextParser.StrToken(line, 3, ref pos, true);
                    int i = line.Substring(pos).IndexOf("/");
                    if (i != -1)
                    {
                        decTmp = FlatTextParser.DecToken("ChargesInformation", line, ',', i, ref pos);
                    }
                    else
                    {
                        decTmp = FlatTextParser.DecToken("ChargesInformation", FlatTextParser.StrToken(line, ref pos), ',');
                    }
                    if (trxDet.Charges == null)
                    {
                        trxDet.Charges = new List<ChargesInformation>();
                    }
                    if (!trxDet.Charges.Any())
                    {
                        trxDet.Charges.Add(new ChargesInformation());
                    }
                    if (trxDet.Charges.Last().Records == null)
                    {
                        trxDet.Charges.Last().Records = new List<ChargesRecord>();
                    }
                    // Each /CHGS/ adds a record to the last charges entry; the list and the entry
                    // are created when missing.
                    trxDet.Charges.Last().Records.Add(new ChargesRecord() {Amount = decTmp, Currency = tmp});
                }
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds the booking date from MMdd and the year of the value date, then moves it one year
        /// toward the value date when the two are more than 183 days apart. For example, a value
        /// date early in January with booking '1230' first gives 30 December of the same year, over
        /// 350 days later, so one year is subtracted. A day that does not exist in that year, such
        /// as '0229' in a non-leap year, throws and is reported as E9999.
        /// </summary>
        private DateTime DetUmsatzBuchungDatum(string inDate, DateTime valueDate)
        {
            int year = valueDate.Year;
            int month = Convert.ToInt32(inDate.Substring(0, 2));
            int day = Convert.ToInt32(inDate.Substring(2, 2));
            DateTime test = new DateTime(year, month, day);
            TimeSpan ts = valueDate - test;
            if (Math.Abs(ts.Days) > 183)
            {
                if (ts.Days < 0)
                {
                    test = test.AddYears(-1);
                }
                else
                {
                    test = test.AddYears(1);
                }
            }

            return test;
        }

        /// <summary>
        /// Field :NS: Card Holder Details and Geldkartentransaktionsdetails
        /// </summary>        
        private void ParswelleTroNsField(DataField field)
        {
            // The field's first line and each continuation line are handled the same way;
            // processing stops at the first error.
            ParswelleTroNsField(field.Value);

            if (earlyExit)
            {
                return;
            }

            foreach (string subField in field.SubFields)
            {
                ParswelleTroNsField(subField);

                if (earlyExit)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Each line of a movement :NS: is a two-digit code followed by its value. Blank lines, and
        /// values that are blank or only '/', are ignored. A one-character line throws in Substring
        /// and is reported as E9999.
        /// </summary>
        private void ParswelleTroNsField(string s)
        {
            if (s.IsNullOrWhiteSpace())
            {
                return;
            }

            string id = s.Substring(0, 2);
            string value = s.Substring(2);

            if (value.IsNullOrWhiteSpace() || value == "/")
            {
                return;
            }

            switch (id)
            {
                // Betriebsart
                case "01":
                case "02":
                case "03":
                case "04":
                case "05":
                case "06":
                case "07":
                case "08":
                case "09":
                case "10":
                case "11":
                case "12":
                case "13":
                case "14":
                    // Codes 01 to 14 are appended to PurposeText, one line per code, with double
                    // spaces collapsed.
                    if (trxDet.PurposeText.IsNullOrWhiteSpace())
                    {
                        trxDet.PurposeText = value.RemoveDoubleWhiteSpaces(true);
                    }
                    else
                    {
                        trxDet.PurposeText += Environment.NewLine;
                        trxDet.PurposeText += value.RemoveDoubleWhiteSpaces(true);
                    }

                    break;
                // Name des Schuldners/Zahlungspflichtigen
                case "15":
                    // The partner is the creditor for a negative amount and the debtor otherwise.
                    FindOrCreatePartner().Name = value;
                    break;
                // Adresse des Schuldners/Zahlungspflichtigen
                case "16":
                    FindOrCreatePartner().Address = new PostalAddress() {AddressLines = new List<string>() {value}};
                    break;
                // Third line of remittance information
                case "17":
                    mov.AdditionalInfo = value.RemoveDoubleWhiteSpaces(true);
                    break;
                // Transaktionscode/Operationsartcode
                case "18":
                    // Writes into the references object that ParseField61 created for this
                    // movement.
                    trxDet.References.TransactionId = value;
                    break;
                // Zeit
                case "19":
                    // Code 19 is a booking time HHmm that is added to the booking date already
                    // set. Any length other than four ends the read with E1348.
                    if (value.Length != 4)
                    {
                        string errMsg2 = $"Incorrect MT940 Format. Subfield '{id}' from field :NS: book time to short or long ({value.Length}). (Line: '{lineCounter}')";
                        EarlyExit(new DataContracts.Error("E1348", errMsg2, id, value.Length.ToString(), lineCounter));
                        return;
                    }

                    DateTimeResult dres = FlatTextParser.DateTimeTokenR("Booking time", value, "HHmm");
                    if (dres.HasError)
                    {
                        EarlyExit(dres.Error);
                    }

                    if (earlyExit)
                    {
                        return;
                    }
                    DateTime dateTmp = dres.Value;
                    mov.BookingDate = mov.BookingDate.Value.AddHours(dateTmp.Hour).AddMinutes(dateTmp.Minute);
                    break;
                // Geldkartentransaktionsdetails
                case "21":
                    // Replaces any transaction code set by a :86: field parsed earlier for this
                    // movement.
                    mov.TrxCode = new BankTransactionCode {Code = value};
                    break;
            }
        }

        /// <summary>
        /// Field :86: Information to Account Owner 
        /// </summary>        
        private void ParseField86(DataField field)
        {
            // Tries three specialised layouts first; each returns true when it took the field.
            // Otherwise, the value and continuation lines are joined without separators and
            // searched for '>NN' and then '?NN' sub-field codes, and the text before the first
            // code becomes the transaction code. If neither chain parses, a purely numeric single
            // line is taken as the code, and anything else is kept as AdditionalInfo.
            if (field == null)
            {
                return;
            }

            if (ParseField86Aareal(field))
            {
                return;
            }

            if (earlyExit)
            {
                return;
            }

            if (ParseField86KB(field))
            {
                return;
            }
            if (earlyExit)
            {
                return;
            }
            if (ParseField86Briritor(field))
            {
                return;
            }
            if (earlyExit)
            {
                return;
            }

            // Joined without line breaks, so codes and values form one string for the index
            // arithmetic below.
            StringBuilder sb = new StringBuilder();
            sb.Append(field.Value);

            foreach (string s in field.SubFields)
            {
                sb.Append(s);
            }

            string text = sb.ToString();
            int j = DetSubField(text, Field86Sign.GreaterThanSign, 0);
            if (earlyExit)
            {
                return;
            }

            // For example, in '166>00Transfer>20Rent' the first code is at index 3, so '166'
            // becomes the code and is translated.
            if (j != -1)
            {
                mov.TrxCode = new BankTransactionCode {Code = text.Substring(0, j)};
                mov.TrxCode.CodeText = BankTransactionCodesTranslation.GetByCode(mov.TrxCode.Code, culture);
                if (ParseField86Sign(text, Field86Sign.GreaterThanSign))
                {
                    return;
                }
                if (earlyExit)
                {
                    return;
                }
            }

            j = DetSubField(text, Field86Sign.QuestionMarkSign, 0);

            if (earlyExit)
            {
                return;
            }

            if (j != -1)
            {
                mov.TrxCode = new BankTransactionCode {Code = text.Substring(0, j)};
                mov.TrxCode.CodeText = BankTransactionCodesTranslation.GetByCode(mov.TrxCode.Code, culture);

                if (ParseField86Sign(text, Field86Sign.QuestionMarkSign))
                {
                    return;
                }
                if (earlyExit)
                {
                    return;
                }
            }

            if (j == -1)
            {
                // A field with no codes at all: a lone numeric line is a bare transaction code.
                if (field.Value.IsNumeric() && field.SubFields.Count == 0)
                {
                    mov.TrxCode = new BankTransactionCode {Code = field.Value};
                    mov.TrxCode.CodeText = BankTransactionCodesTranslation.GetByCode(mov.TrxCode.Code, culture);
                }
                else
                {
                    StringBuilder sb2 = new StringBuilder();
                    sb2.Append(field.Value);
                    foreach (string s in field.SubFields)
                    {
                        sb2.AppendLine();
                        sb2.Append(s);
                    }

                    mov.AdditionalInfo = sb2.ToString().RemoveDoubleWhiteSpaces(true);
                }
                return;
            }

            // Last attempt: '?NN' codes whose number also exists as '>NN' are rewritten, e.g.
            // '?20' becomes '>20', and the '>' parser is tried again.
            foreach (string tmp in listField86SignGreaterThan)
            {
                text = text.Replace($"?{tmp.Substring(1)}", tmp);
            }

            j = DetSubField(text, Field86Sign.GreaterThanSign, 0);

            if (earlyExit)
            {
                return;
            }

            if (j != -1)
            {
                mov.TrxCode = new BankTransactionCode {Code = text.Substring(0, j)};
                mov.TrxCode.CodeText = BankTransactionCodesTranslation.GetByCode(mov.TrxCode.Code, culture);
                if (ParseField86Sign(text, Field86Sign.GreaterThanSign))
                {
                    return;
                }
                if (earlyExit)
                {
                    return;
                }
            }

            {
                // Fallback when no chain parsed to the end: the original lines are kept as
                // AdditionalInfo with line breaks. Values stored before the chain stopped stay
                // set.
                StringBuilder sb2 = new StringBuilder();
                sb2.Append(field.Value);
                foreach (string s in field.SubFields)
                {
                    sb2.AppendLine();
                    sb2.Append(s);
                }

                mov.AdditionalInfo = sb2.ToString().RemoveDoubleWhiteSpaces(true);
            }
        }

        /// <summary>
        /// Returns the smallest index at or after startIndex where any code of the chosen list
        /// occurs, or -1 when none does. The result is an index into the whole string, not into the
        /// substring searched.
        /// </summary>
        private int DetSubField(string line, Field86Sign signCode, int startIndex = 0)
        {
            List<string> tmpSigns = new List<string>();
            List<int> coll = new List<int>();
            string tmpText = line.Substring(startIndex);
            
            if (signCode == Field86Sign.GreaterThanSign)
                tmpSigns.AddRange(listField86SignGreaterThan);
            
            if (signCode == Field86Sign.QuestionMarkSign)
                tmpSigns.AddRange(listField86SignQuestionMark);

            int pos;
            foreach (string tmp in tmpSigns)
            {
                pos = tmpText.IndexOf(tmp);
                if (pos != -1)
                {
                    coll.Add(pos);
                }
            }

            if (coll.Any())
            {
                return coll.OrderBy(x => x).First() + startIndex;
            }

            return -1;
        }

        /// <summary>
        /// Walks the code chain from the first sign character. Each known code's value runs to the
        /// next known code, and ParseField86SignSub stores it. Returns true when the chain reaches
        /// the end of the text. After the first step, j only lands on positions DetSubField found,
        /// so only the first sign character can fail the check. For example,
        /// '166&gt;00Transfer&gt;20Rent' stores 'Transfer' under &gt;00 and 'Rent' under &gt;20.
        /// </summary>
        private bool ParseField86Sign(string text, Field86Sign signCode)
        {
            string strSign = string.Empty;
            switch (signCode)
            {
                case Field86Sign.GreaterThanSign:
                    strSign = ">";
                    break;
                case Field86Sign.QuestionMarkSign:
                    strSign = "?";
                    break;
            }
            int j = text.IndexOf(strSign);
            bool ret = j >= 0;

            List<string> tmpSigns = new List<string>();
            if (signCode == Field86Sign.GreaterThanSign)
                tmpSigns.AddRange(listField86SignGreaterThan);

            if (signCode == Field86Sign.QuestionMarkSign)
                tmpSigns.AddRange(listField86SignQuestionMark);

            while (j != -1 && ret)
            {
                if ((text.Length - j) >= 3)
                {
                    string tmpSign = text.Substring(j, 3);
                    if (tmpSigns.Contains(tmpSign))
                    {
                        // Searching from j+1 skips the current code and finds the one after it.
                        int k = DetSubField(text, signCode, j+1);
                        if (earlyExit)
                        {
                            return true;
                        }

                        string tmptext;
                        
                        if (k != -1)
                        {
                            tmptext = text.Substring(j + tmpSign.Length, k - (j + tmpSign.Length));
                            j = k;
                        }
                        else
                        {
                            tmptext = text.Substring(j + tmpSign.Length);
                            j = k;
                        }
                        ParseField86SignSub(tmpSign, tmptext, signCode);
                        if (earlyExit)
                        {
                            return true;
                        }
                    }
                    else
                    {
                        ret = false;
                    }
                }
                else
                {
                    ret = false;
                }    
            }
            return ret;
        }

        /// <summary>
        /// Stores one sub-field value by its code; blank values are skipped. Multi-line sections,
        /// &gt;20 to &gt;27 and the ? codes, are appended as separate lines. Party fields go to the
        /// creditor or debtor side according to the movement's sign.
        /// </summary>
        private void ParseField86SignSub(string code, string value, Field86Sign signCode)
        {
            if (value.IsNullOrWhiteSpace())
            {
                return;
            }

            if (signCode == Field86Sign.GreaterThanSign)
            {
                switch (code)
                {
                    case ">00":
                        mov.AdditionalInfo = value.RemoveDoubleWhiteSpaces(true);
                        break;
                    case ">10":
                        // Writes into trxDet.References, which ParseField61 has created.
                        trxDet.References.TransactionId = value;
                        break;
                    case ">20":
                    case ">21":
                    case ">22":
                    case ">23":
                    case ">24":
                    case ">25":
                    case ">26":
                    case ">27":
                        // Reuses an existing unstructured payment reason so that >20 to >27 build
                        // one text.
                        PaymentInformationUnstructured unstructured = (trxDet.PaymentReason as PaymentInformationUnstructured);
                        if (unstructured == null)
                        {
                            unstructured = new PaymentInformationUnstructured();
                            trxDet.PaymentReason = unstructured;
                        }
                        if (unstructured.Value.IsNullOrWhiteSpace())
                        {
                            unstructured.Value = value.RemoveDoubleWhiteSpaces(true);
                        }
                        else
                        {
                            unstructured.Value += Environment.NewLine;
                            unstructured.Value += value.RemoveDoubleWhiteSpaces(true);
                        }
                        break;
                    case ">30":
                        Agent tmpAgent = FindOrCreatePartnerAgent();
                        if (FinancialInstitution.IsBICValid(value))
                        {
                            tmpAgent.Bic = value;
                        }
                        else
                        {
                            tmpAgent.Csi = value.TrimStart('0');
                        }
                        break;
                    case ">31":
                        if (BankAccount.IsValidBankAccount(value))
                        {
                            FindOrCreatePartnerAccount().IBAN = value;
                        }
                        else
                        {
                            FindOrCreatePartnerAccount().Other = new Identification<string> {Id = value};
                        }
                        break;
                    case ">32":
                        FindOrCreatePartner().Name = value;
                        break;
                    case ">33":
                        FindOrCreatePartner().Address = new PostalAddress {AddressLines = new List<string> {value}};
                        break;
                    case ">34":
                        trxDet.References.ReferenceType = value;
                        break;
                }
            }

            if (signCode == Field86Sign.QuestionMarkSign)
            {
                switch (code)
                {
                    case "?32":
                    case "?33":
                        if (trxDet.AdditionalInfo.IsNullOrWhiteSpace())
                        {
                            trxDet.AdditionalInfo = value.RemoveDoubleWhiteSpaces(true);
                        }
                        else
                        {
                            trxDet.AdditionalInfo += Environment.NewLine;
                            trxDet.AdditionalInfo += value.RemoveDoubleWhiteSpaces(true);
                        }

                        break;
                    case "?05":
                    case "?20":
                    case "?21":
                    case "?22":
                    case "?23":
                    case "?24":
                    case "?25":
                    case "?26":
                    case "?27":
                    case "?28":
                    case "?60":
                    case "?61":
                    case "?62":
                    case "?63":
                    case "?99":
                        if (trxDet.PurposeText.IsNullOrWhiteSpace())
                        {
                            trxDet.PurposeText = value.RemoveDoubleWhiteSpaces(true);
                        }
                        else
                        {
                            trxDet.PurposeText += Environment.NewLine;
                            trxDet.PurposeText += value.RemoveDoubleWhiteSpaces(true);
                        }

                        break;
                }
            }
        }

        /// <summary>
        /// Applies when the value starts with one of the three listed prefixes; the prefix text
        /// without '?' and ':' is the bank short name used for code translations. After the prefix
        /// come the transaction code up to a space, then the transaction id up to the next space or
        /// '?ZI:', then free text. For example, prefix + '123 TX9 text' gives code '123',
        /// TransactionId 'TX9', and 'text' passed to ParseField86KBSub. Returns true whenever a
        /// prefix matched.
        /// </summary>
        private bool ParseField86KB(DataField field)
        {
            List<string> listPredefinedKB = new List<string>();
            listPredefinedKB.Add("?ELLELIA:");
            listPredefinedKB.Add("?LUKB:");
            listPredefinedKB.Add("?LUKB ");
            int n;
            string tmpRead = string.Empty;
            string tmpBankShortName = string.Empty;
            
            StringBuilder sb = new StringBuilder();
            
            tmpRead = listPredefinedKB.Where(x => field.Value.StartsWith(x)).FirstOrDefault();
            if (!tmpRead.IsNullOrWhiteSpace())
            {
                tmpBankShortName = tmpRead.Replace("?", "");
                tmpBankShortName = tmpBankShortName.Replace(":", "");
                tmpBankShortName = tmpBankShortName.Trim();

                // Without a space after the prefix, the rest of the value is the code and no
                // translation is looked up.
                n = field.Value.IndexOf(' ', tmpRead.Length);
                if (n == -1)
                {
                    mov.TrxCode = new BankTransactionCode {Code = field.Value.Substring(tmpRead.Length)};
                }
                else
                {
                    mov.TrxCode = new BankTransactionCode {Code = field.Value.Substring(tmpRead.Length, n - tmpRead.Length)};
                    mov.TrxCode.CodeText = BankTransactionCodesTranslation.GetByCode(mov.TrxCode.Code, culture, "KB");
                    n++;
                    int m = 0;
                    int n2 = field.Value.IndexOf(' ', n);
                    // m skips the space separator. When '?ZI:' ends the id, the marker is kept, so
                    // ParseField86KBSub sees it.
                    if (n2 == -1)
                    {
                        n2 = field.Value.IndexOf("?ZI:", n);
                    }
                    else
                    {
                        m = 1;
                    }
                    if (n2 == -1)
                    {
                        trxDet.References.TransactionId = field.Value.Substring(n);
                    }
                    else
                    {
                        trxDet.References.TransactionId = field.Value.Substring(n, n2 - n);
                        ParseField86KBSub(field.Value.Substring(n2 + m), ref sb, tmpBankShortName);
                    }
                }
                // Continuation lines are processed the same way, each on its own line of
                // AdditionalInfo.
                foreach (string m in field.SubFields)
                {
                    ParseField86KBSub(m, ref sb, tmpBankShortName);
                }
                if (sb != null && sb.Length > 0)
                {
                    mov.AdditionalInfo = sb.ToString().RemoveDoubleWhiteSpaces(true);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Appends one piece of text to sb on a new line. Text before '?ZI:' is copied as is, on
        /// its own line. After the marker, '?0:' to '?9:' are replaced by their translation with
        /// spaces around it, or removed when there is none, and '?ZX' is removed. For example, if
        /// '?1:' translates to T, 'A?1:B' becomes 'A T B'. Spaces are then collapsed and one
        /// trailing comma is dropped.
        /// </summary>
        private void ParseField86KBSub(string value, ref StringBuilder sb, string bankShortName)
        {
            if (value.Length > 0 && sb.Length > 0)
            {
                sb.AppendLine();
            }
            int mPos;
            string tmpText = string.Empty;
            mPos = value.IndexOf("?ZI:");
            if (mPos == -1)
            {
                sb.Append(value);
                return;
            }

            tmpText = value.Substring(mPos + 4);
            if (mPos > 0)
            {
                sb.Append(value.Substring(0, mPos));
            }

            if (mPos > 0)
            {
                sb.AppendLine();
            }

            string tmpSubText;
            string tmp; 
            bool changeText;
            mPos = tmpText.IndexOf("?");
            while ((mPos >= 0) && (mPos + 3 <= tmpText.Length))
            {
                tmp = tmpText.Substring(mPos, 3);
                tmpSubText = string.Empty;
                changeText = false;
                switch (tmp)
                {
                    case "?0:":
                    case "?1:":
                    case "?2:":
                    case "?3:":
                    case "?4:":
                    case "?5:":
                    case "?6:":
                    case "?7:":
                    case "?8:":
                    case "?9:":
                        tmpSubText = BankTransactionCodesTranslation.GetByCode(tmp, culture, bankShortName);
                        changeText = true;
                        break;
                    case "?ZX":

                        tmpSubText = String.Empty;
                        changeText = true;
                        break;
                }

                if (changeText)
                {
                    if (tmpSubText.IsNullOrWhiteSpace())
                    {
                        tmpSubText = string.Empty;
                    }
                    else
                    {
                        tmpSubText = $" {tmpSubText} ";
                    }

                    // Replace changes every occurrence of the token, so later duplicates are
                    // already translated when the scan reaches them.
                    tmpText = tmpText.Replace(tmp, tmpSubText);
                    // For a non-empty replacement, this adjustment and the +1 in the next search
                    // make the scan resume right after the inserted text.
                    mPos = mPos + tmpSubText.Length;
                    if (tmpSubText.Length > 0)
                    {
                        mPos--;
                    }
                }

                // Stops when no character follows the current position.
                if (mPos + 1 > tmpText.Length)
                {
                    break;
                }

                mPos = tmpText.IndexOf("?", mPos + 1);
            }

            tmpText = tmpText.RemoveDoubleWhiteSpaces(true);
            if (tmpText.Length > 0 && tmpText.Substring(tmpText.Length - 1) == ",")
            {
                tmpText = tmpText.Substring(0, tmpText.Length - 1);
            }
            sb.Append(tmpText);
        }

        /// <summary>
        /// Applies when the account servicer's BIC has the listed prefix, or when its clearing
        /// number, with leading zeros trimmed, lies between 200 and 299; an unparsable clearing
        /// number counts as 0. Text before the first '?' is the transaction code. The rest of the
        /// value and each continuation line form trxDet.AdditionalInfo. Returns true whenever the
        /// servicer matched.
        /// </summary>
        private bool ParseField86Briritor(DataField field)
        {
            StringBuilder sb = new StringBuilder();
            if (stmt?.Acc?.Servicer == null)
            {
                return false;
            }

            string bic = string.Empty;
            if (!stmt.Acc.Servicer.Bic.IsNullOrWhiteSpace())
            {
                bic = stmt.Acc.Servicer.Bic;
            }

            int csi = 0;
            if (!stmt.Acc.Servicer.Csi.IsNullOrWhiteSpace())
            {
                int.TryParse(stmt.Acc.Servicer.Csi.TrimStart('0'), out csi);
            }

            if (bic.StartsWith("BRIRITOR", StringComparison.InvariantCultureIgnoreCase) || (csi >= 200 && csi <= 299))
            {
                int i = field.Value.IndexOf("?");
                if (i != -1)
                {
                    mov.TrxCode = new BankTransactionCode {Code = field.Value.Substring(0, i)};
                }

                // With no '?', i goes from -1 to 0, so the whole value is kept as text; otherwise
                // the text after the '?' is kept.
                i++;

                if (mov.TrxCode != null && !mov.TrxCode.Code.IsNullOrWhiteSpace())
                {
                    mov.TrxCode.CodeText = BankTransactionCodesTranslation.GetByCode(mov.TrxCode.Code, culture);
                    // When the code has a translation, it becomes the movement's AdditionalInfo,
                    // and any text already there moves to the details.
                    if (!mov.TrxCode.CodeText.IsNullOrWhiteSpace())
                    {
                        if (!mov.AdditionalInfo.IsNullOrWhiteSpace())
                        {
                            movDet.AdditionalInfo = mov.AdditionalInfo;
                            mov.AdditionalInfo = mov.TrxCode.CodeText;
                        }
                        else
                        {
                            mov.AdditionalInfo = mov.TrxCode.CodeText;
                        }
                    }
                }

                if (field.Value.Length > i)
                {
                    sb.Append(field.Value.Substring(i));
                }

                foreach (string s in field.SubFields)
                {
                    if (sb.Length > 0)
                    {
                        sb.AppendLine();
                    }

                    sb.Append(s);
                }
                trxDet.AdditionalInfo = sb.ToString().RemoveDoubleWhiteSpaces(true);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Applies to accounts whose IBAN is empty or starts with DE, whose servicer clearing
        /// number has exactly eight characters, and whose text starts with three digits. Those
        /// digits become the transaction code, prefixed by the :61: reference and '+' when there is
        /// a reference. The text is then split at each '?NN' match into code and value pairs.
        /// Dictionary.Add throws on a repeated code, which ends the read through ReadStream's
        /// general catch.
        /// </summary>
        private bool ParseField86Aareal(DataField field)
        {
            if (string.IsNullOrEmpty(field.Value))
            {
                return false;
            }

            if (stmt?.Acc == null)
            {
                return false;
            }

            if (!stmt.Acc.IBAN.IsNullOrWhiteSpace() && !stmt.Acc.IBAN.StartsWith("DE"))
            {
                return false;
            }

            if (stmt.Acc.Servicer?.Csi == null || stmt.Acc.Servicer.Csi.Length != 8)
            {
                return false;
            }

            StringBuilder sb = new StringBuilder();
            sb.Append(field.Value);
            field.SubFields?.ForEach(x => sb.Append(x));
            string text = sb.ToString();
            if ((text.Length > 3) && text.Substring(0, 3).IsNumeric())
            {
                if (mov.TrxCode == null)
                {
                    mov.TrxCode = new BankTransactionCode();
                }

                if (trxDet.References != null && !trxDet.References.Reference.IsNullOrWhiteSpace())
                {
                    // For example, Reference 'NTRF' and text '051?00...' give the code 'NTRF+051'.
                    mov.TrxCode.Code = $"{trxDet.References.Reference}+{text.Substring(0, 3)}";
                }
                else
                {
                    mov.TrxCode.Code = text.Substring(0, 3);
                }
            }
            else
            {
                return false;
            }
            var sTmp = string.Empty;
            var regex = new Regex("[?]+[0-9]{2}");
            var dict = new Dictionary<string, string>();
            var matches = regex.Matches(text);
            // Each value runs from three characters after its match to the next match, or to the
            // end for the last one. For example, '051?00Text?20Ref' gives ?00='Text' and
            // ?20='Ref'.
            for (var i = 0; i < matches.Count; i++)
            {
                if (i >= matches.Count - 1)
                {
                    sTmp = text.Substring(matches[i].Index + 3);
                }
                else
                {
                    sTmp = text.Substring(matches[i].Index + 3, matches[i + 1].Index - (matches[i].Index + 3));
                }
                dict.Add(matches[i].Value, sTmp);
            }
            var tmpId = string.Empty;
            string tmpValue;
            foreach (var dictItem in dict)
            {
                switch (dictItem.Key)
                {
                    case "?00":
                        mov.AdditionalInfo = dictItem.Value.RemoveDoubleWhiteSpaces(true);
                        break;
                    case "?10":
                        if (mov.TrxCode == null)
                        {
                            mov.TrxCode = new BankTransactionCode();
                        }

                        // Code ?10 is appended after a second '+': '051' becomes '051++V', and
                        // 'NTRF+051' becomes 'NTRF+051+V'.
                        if (mov.TrxCode.Code.IndexOf("+") == -1)
                        {
                            mov.TrxCode.Code += "+";
                        }
                        mov.TrxCode.Code += $"+{dictItem.Value}";
                        break;
                    case "?20":
                    case "?21":
                    case "?22":
                    case "?23":
                    case "?24":
                    case "?25":
                    case "?26":
                    case "?27":
                    case "?28":
                    case "?29":
                        // Values that start with a five-character tag are routed by that tag, and
                        // tmpId remembers it so that untagged values in later ?2x codes continue
                        // the same target. For example, '?20EREF+ABC?21DEF' gives EndToEndId
                        // 'ABCDEF'.
                        if (dictItem.Key == "?20")
                        {
                            // For one specific servicer clearing number, ?20 carries the counter
                            // account instead of text.
                            if (stmt.Acc.Servicer?.Csi != null && stmt.Acc.Servicer.Csi == "55010400")
                            {
                                // SEN - Kontonummmer
                                if (BankAccount.IsValidBankAccount(dictItem.Value))
                                {
                                    FindOrCreateAccount().IBAN = dictItem.Value;
                                }
                                else
                                {
                                    FindOrCreateAccount().Other = new Identification<string>() {Id = dictItem.Value};
                                }
                                break;
                            }
                        }

                        // -- Value check

                        // SEN - ReferenceEndToEnd
                        if (dictItem.Value.StartsWith("EREF+"))
                        {
                            if (trxDet.References == null)
                            {
                                trxDet.References = new TransactionReferences();                                
                            }                         
                            trxDet.References.EndToEndId = dictItem.Value.Substring(5);                            
                            tmpId = "EREF+";
                            break;
                        }

                        // SEN - ReferenceOwnerRef
                        if (dictItem.Value.StartsWith("KREF+"))
                        {
                            if (trxDet.References == null)
                            {
                                trxDet.References = new TransactionReferences();
                            }                                                        
                            trxDet.References.ServicerReference = dictItem.Value.Substring(5);                            
                            tmpId = "KREF+";
                            break;
                        }

                        // SEN - MandateId
                        if (dictItem.Value.StartsWith("MREF+"))
                        {
                            if (trxDet.References == null)
                            {
                                trxDet.References = new TransactionReferences();
                            }
                            trxDet.References.MandateId = dictItem.Value.Substring(5);
                            tmpId = "MREF+";
                            break;
                        }

                        // SEN - CreditorId
                        if (dictItem.Value.StartsWith("CRED+"))
                        {
                            if (trxDet.RelatedParties == null)
                            {
                                trxDet.RelatedParties = new TransactionParties();
                            }

                            if (trxDet.RelatedParties.Creditor == null)
                            {
                                trxDet.RelatedParties.Creditor = new Party();
                            }

                            if (trxDet.RelatedParties.Creditor.Id == null)
                            {
                                trxDet.RelatedParties.Creditor.Id = new PrivateIdentification();
                            }

                            if (trxDet.RelatedParties.Creditor.Id.Other == null)
                            {
                                trxDet.RelatedParties.Creditor.Id.Other = new List<Identification<string>>();
                            }
                            trxDet.RelatedParties.Creditor.Id.Other.Add(new Identification<string>() {Id = dictItem.Value.Substring(5)});
                            tmpId = "CRED+";
                            break;
                        }

                        //  SEN - UltimateDebitor
                        if (dictItem.Value.StartsWith("ABWA+"))
                        {
                            FindOrCreateUltimatePartner().Name = dictItem.Value.Substring(5);
                            tmpId = "ABWA+";
                            break;
                        }

                        //  SEN - UltimateCreditor
                        if (dictItem.Value.StartsWith("ABWE+"))
                        {
                            FindOrCreateUltimate().Name = dictItem.Value.Substring(5);
                            tmpId = "ABWE+";
                            break;
                        }

                        // -- Name Check -- 
                        // SEN - Information
                        tmpValue = dictItem.Value;

                        if (dictItem.Value.StartsWith("SVWZ+"))
                        {
                            // SVWZ text is appended to PurposeText without a line break, unlike
                            // untagged text.
                            tmpValue = dictItem.Value.Substring(5);

                            if (trxDet.PurposeText.IsNullOrWhiteSpace())
                            {
                                trxDet.PurposeText = tmpValue;
                            }
                            else
                            {
                                trxDet.PurposeText += tmpValue;
                            }
                            tmpId = "SVWZ+";
                            break;
                        }

                        // -- Bezug -- 
                        if (!tmpId.IsNullOrWhiteSpace())
                        {
                            switch (tmpId)
                            {
                                case "EREF+":
                                    trxDet.References.EndToEndId += dictItem.Value;
                                    break;
                                case "KREF+":
                                    trxDet.References.ServicerReference += dictItem.Value;
                                    break;
                                case "MREF+":
                                    trxDet.References.MandateId += dictItem.Value;
                                    break;
                                case "CRED+":
                                    trxDet.RelatedParties.Creditor.Id.Other.Last().Id += dictItem.Value;
                                    break;
                                case "ABWA+":
                                    FindOrCreateUltimatePartner().Name += dictItem.Value;
                                    break;
                                case "ABWE+":
                                    FindOrCreateUltimate().Name += dictItem.Value;
                                    break;
                                case "SVWZ+":
                                    trxDet.PurposeText += dictItem.Value;
                                    break;
                            }
                        }
                        else
                        {
                            // Untagged text that comes before any tag goes to PurposeText, one
                            // line per code.
                            if (trxDet.PurposeText.IsNullOrWhiteSpace())
                            {
                                trxDet.PurposeText = tmpValue.RemoveDoubleWhiteSpaces(true);
                            }
                            else
                            {
                                trxDet.PurposeText += Environment.NewLine;
                                trxDet.PurposeText += tmpValue.RemoveDoubleWhiteSpaces(true);
                            }
                        }
                        break;
                    case "?30":
                        // Unlike the other parsers, a non-BIC value is stored without trimming
                        // leading zeros.
                        if (FinancialInstitution.IsBICValid(dictItem.Value))
                        {
                            FindOrCreatePartnerAgent().Bic = dictItem.Value;
                        }
                        else
                        {
                            FindOrCreatePartnerAgent().Csi = dictItem.Value;
                        }
                        break;
                    case "?31":
                        if (BankAccount.IsValidBankAccount(dictItem.Value))
                        {
                            FindOrCreatePartnerAccount().IBAN = dictItem.Value;
                        }
                        else
                        {
                            FindOrCreatePartnerAccount().Other = new Identification<string>() {Id = dictItem.Value};
                        }
                        break;
                    case "?32":
                    case "?33":
                        // ?32 and ?33 are concatenated without a separator into the partner's
                        // name.
                        FindOrCreatePartner().Name += dictItem.Value;
                        break;
                    case "?34":
                        if (mov.TrxCode == null)
                        {
                            mov.TrxCode = new BankTransactionCode();
                        }
                        if (mov.TrxCode.Code.IsNullOrWhiteSpace())
                        {
                            mov.TrxCode.Code = dictItem.Value;
                        }
                        else
                        {
                            // ?34 is appended to the transaction code after a '+'.
                            mov.TrxCode.Code += "+" + dictItem.Value;
                        }
                        break;
                    case "?60":
                    case "?61":
                    case "?62":
                    case "?63":
                        if (trxDet.PurposeText.IsNullOrWhiteSpace())
                        {
                            trxDet.PurposeText = dictItem.Value.RemoveDoubleWhiteSpaces(true);
                        }
                        else
                        {
                            trxDet.PurposeText += Environment.NewLine;
                            trxDet.PurposeText += dictItem.Value.RemoveDoubleWhiteSpaces(true);
                        }
                        
                        break;

                }
            }

            return true;
        }

        /// <summary>
        /// Returns the movement's counter party, creating it on first use: the creditor for a
        /// negative amount, the debtor for zero or positive. Relies on mov.Amount having been set
        /// by ParseField61.
        /// </summary>
        private Party FindOrCreatePartner()
        {
            if (trxDet.RelatedParties == null)
            {
                trxDet.RelatedParties = new TransactionParties();
            }
            Party tmpPar;
            if (mov.Amount < 0)
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> CreditorParty --
                if (trxDet.RelatedParties.Creditor == null)
                {
                    trxDet.RelatedParties.Creditor = new Party();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpPar = trxDet.RelatedParties.Creditor;
            }
            else
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> DebtorParty --
                if (trxDet.RelatedParties.Debitor == null)
                {
                    trxDet.RelatedParties.Debitor = new Party();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpPar = trxDet.RelatedParties.Debitor;
            }

            return tmpPar;
        }

        /// <summary>
        /// Returns UltimateCreditor for a negative amount and UltimateDebitor otherwise, creating
        /// the party and RelatedParties when missing.
        /// </summary>
        private Party FindOrCreateUltimatePartner()
        {
            if (trxDet.RelatedParties == null)
            {
                trxDet.RelatedParties = new TransactionParties();
            }
            Party tmpPar;
            if (mov.Amount < 0)
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> CreditorParty --
                if (trxDet.RelatedParties.UltimateCreditor == null)
                {
                    trxDet.RelatedParties.UltimateCreditor = new Party();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpPar = trxDet.RelatedParties.UltimateCreditor;
            }
            else
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> DebtorParty --
                if (trxDet.RelatedParties.UltimateDebitor == null)
                {
                    trxDet.RelatedParties.UltimateDebitor = new Party();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpPar = trxDet.RelatedParties.UltimateDebitor;
            }

            return tmpPar;
        }

        /// <summary>
        /// Returns UltimateCreditor for a positive amount and UltimateDebitor for zero or negative,
        /// creating the party and RelatedParties when missing.
        /// </summary>
        private Party FindOrCreateUltimate()
        {
            if (trxDet.RelatedParties == null)
            {
                trxDet.RelatedParties = new TransactionParties();
            }
            Party tmpPar;
            if (mov.Amount > 0)
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> CreditorParty --
                if (trxDet.RelatedParties.UltimateCreditor == null)
                {
                    trxDet.RelatedParties.UltimateCreditor = new Party();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpPar = trxDet.RelatedParties.UltimateCreditor;
            }
            else
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> DebtorParty --
                if (trxDet.RelatedParties.UltimateDebitor == null)
                {
                    trxDet.RelatedParties.UltimateDebitor = new Party();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpPar = trxDet.RelatedParties.UltimateDebitor;
            }

            return tmpPar;
        }

        /// <summary>
        /// Returns the counter party's agent: CreditorAgent for a negative amount, DebitorAgent
        /// otherwise, created on first use.
        /// </summary>
        private Agent FindOrCreatePartnerAgent()
        {
            if (trxDet.RelatedAgents == null)
            {
                trxDet.RelatedAgents = new RelatedAgents();
            }
            Agent tmpAgent;
            if (mov.Amount < 0)
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> CreditorParty --
                if (trxDet.RelatedAgents.CreditorAgent == null)
                {
                    trxDet.RelatedAgents.CreditorAgent = new Agent();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpAgent = trxDet.RelatedAgents.CreditorAgent;
            }
            else
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> DebtorParty --
                if (trxDet.RelatedAgents.DebitorAgent == null)
                {
                    trxDet.RelatedAgents.DebitorAgent = new Agent();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpAgent = trxDet.RelatedAgents.DebitorAgent;
            }
            return tmpAgent;
        }

        /// <summary>
        /// Returns the counter party's account: CreditorAccount for a negative amount,
        /// DebitorAccount otherwise, created on first use.
        /// </summary>
        private Account FindOrCreatePartnerAccount()
        {
            if (trxDet.RelatedParties == null)
            {
                trxDet.RelatedParties = new TransactionParties();
            }
            Account tmpAccount;
            if (mov.Amount < 0)
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> CreditorParty --
                if (trxDet.RelatedParties.CreditorAccount == null)
                {
                    trxDet.RelatedParties.CreditorAccount = new Account();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpAccount = trxDet.RelatedParties.CreditorAccount;
            }
            else
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> DebtorParty --
                if (trxDet.RelatedParties.DebitorAccount == null)
                {
                    trxDet.RelatedParties.DebitorAccount = new Account();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpAccount = trxDet.RelatedParties.DebitorAccount;
            }
            return tmpAccount;
        }

        /// <summary>
        /// Returns CreditorAccount for a positive amount and DebitorAccount for zero or negative,
        /// created on first use.
        /// </summary>
        private Account FindOrCreateAccount()
        {
            if (trxDet.RelatedParties == null)
            {
                trxDet.RelatedParties = new TransactionParties();
            }
            Account tmpAccount;
            if (mov.Amount > 0)
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> CreditorParty --
                if (trxDet.RelatedParties.CreditorAccount == null)
                {
                    trxDet.RelatedParties.CreditorAccount = new Account();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpAccount = trxDet.RelatedParties.CreditorAccount;
            }
            else
            {
                // -- Prüfung und allenfalls Erstellung RelatedParties -> DebtorParty --
                if (trxDet.RelatedParties.DebitorAccount == null)
                {
                    trxDet.RelatedParties.DebitorAccount = new Account();
                }
                // -- Einstiegspunkt Party für Bearbeitung definieren --
                tmpAccount = trxDet.RelatedParties.DebitorAccount;
            }
            return tmpAccount;
        }

        /// <summary>
        /// Normalises a :25: value into 'bank/account' form for the caller to split. A valid bank
        /// account is returned unchanged. Otherwise, the servicer BIC, when one is known, selects a
        /// fixed or default clearing prefix. Checks run top to bottom and the first matching prefix
        /// wins, so longer prefixes listed earlier take precedence over a shorter one later. Any
        /// exception returns the value unchanged.
        /// </summary>
        private string FormatField25(string value)
        {
            try
            {
                string bic = string.Empty;
                if (BankAccount.IsValidBankAccount(value))
                {
                    return value;
                }
                int posSepa = value.IndexOf("/");

                if (stmt.Acc.Servicer != null && !stmt.Acc.Servicer.Bic.IsNullOrWhiteSpace())
                {
                    bic = stmt.Acc.Servicer.Bic;
                }

                // Without a known BIC, only two special inputs are rewritten. For one of them, the
                // text before the slash is also stored as the servicer BIC.
                if (bic.IsNullOrWhiteSpace())
                {
                    if (value.StartsWith("COBACH"))
                    {
                        if (posSepa != -1)
                        {
                            if (stmt.Acc.Servicer == null)
                            {
                                stmt.Acc.Servicer = new Agent();
                            }
                            stmt.Acc.Servicer.Bic = value.Substring(0, posSepa);
                            return $"{"8836"}{value.Substring(posSepa)}";
                        }
                    }
                    else if (value == "08705000000005500")
                    {
                        return $"{"8705"}/{value}";
                    }
                    else
                    {
                        return value;
                    }
                }

                // Values that already contain a slash get the caller's default clearing number in
                // front for the listed BIC prefixes; with no default, the result starts with '/'.
                if (posSepa != -1)
                {
                    if (bic.StartsWith("DEUTDEFFP9V"))
                    {
                        return $"{defaultClearingNumber}/{value}";
                    }
                    if (bic.StartsWith("BCITIT"))
                    {
                        return $"{defaultClearingNumber}/{value}";
                    }
                    if (bic.StartsWith("DRES"))
                    {
                        return $"{defaultClearingNumber}/{value}";
                    }
                    if (bic.StartsWith("UEBG"))
                    {
                        return $"{defaultClearingNumber}/{value}";
                    }
                    if (bic.StartsWith("BPPB"))
                    {
                        return $"{defaultClearingNumber}/{value}";
                    }
                    if (bic.StartsWith("AGRI"))
                    {
                        return $"{defaultClearingNumber}/{value}";
                    }
                    if (bic.StartsWith("HYVEDE"))
                    {
                        return $"{defaultClearingNumber}/{value}";
                    }
                    if (bic.StartsWith("COBADE"))
                    {
                        return $"{defaultClearingNumber}/{value}";
                    }
                }

                // Values without a slash get a fixed clearing prefix chosen by BIC prefix.
                if (posSepa == -1)
                {
                    if (bic.StartsWith("SBCOCH") || bic.StartsWith("UBSWCHZZ") || bic.StartsWith("UBSWCHBB") || bic.StartsWith("UBSWCHGG"))
                    {
                        return $"{"320"}/{value}";
                    }
                    if (bic.StartsWith("CRESCH"))
                    {
                        // Builds the prefix from '4' and the value's characters 1 to 3, e.g.
                        // '0123456' gives '4123/0123456'.
                        return $"4{value.Substring(1, 3)}/{value}";
                    }
                    if (bic.StartsWith("CHASGB"))
                    {
                        return $"{"050"}/{value}";
                    }
                    if (bic.StartsWith("CITIGB"))
                    {
                        return $"{"051"}/{value}";
                    }
                    if (bic.StartsWith("BAERCH"))
                    {
                        return $"{"8515"}/{value}";
                    }
                    if (bic.StartsWith("LEUZCH"))
                    {
                        return $"{"8201"}/{value}";
                    }
                    if (bic.StartsWith("BCGECH"))
                    {
                        return $"{"788"}/{value}";
                    }
                    if (bic.StartsWith("BNPACH"))
                    {
                        return $"{"8686"}/{value}";
                    }
                    if (bic.StartsWith("BDGLCH"))
                    {
                        return $"{"8610"}/{value}";
                    }
                    if (bic.StartsWith("GRKBCH"))
                    {
                        return $"{"774"}/{value}";
                    }
                    if (bic.StartsWith("BCVSCH"))
                    {
                        return $"{"765"}/{value}";
                    }
                    if (bic.StartsWith("LOCYCH"))
                    {
                        return $"{"8760"}/{value}";
                    }
                    if (bic.StartsWith("BCVLCH"))
                    {
                        return $"{"767"}/{value}";
                    }
                    if (bic.StartsWith("PICTCH"))
                    {
                        return $"{"8755"}/{value}";
                    }
                    if (bic.StartsWith("SGABCH"))
                    {
                        return $"{"8705"}/{value}";
                    }
                    if (bic.StartsWith("DABADK"))
                    {
                        return $"{"052"}/{value}";
                    }
                    if (bic.StartsWith("ABNA"))
                    {
                        return $"{"8707"}/{value}";
                    }
                    if (bic.StartsWith("BCNNCH"))
                    {
                        return $"{"766"}/{value}";
                    }
                    if (bic.StartsWith("BECWCH"))
                    {
                        return $"{"8662"}/{value}";
                    }
                    if (bic.StartsWith("FTISCH"))
                    {
                        return $"{"053"}/{value}";
                    }
                    if (bic.StartsWith("BKBBCH"))
                    {
                        return $"{"770"}/{value}";
                    }
                    if (bic.StartsWith("COBADE"))
                    {
                        return $"{"8265"}/{value}";
                    }
                    if (bic.StartsWith("CRLYCH"))
                    {
                        return $"{"8724"}/{value}";
                    }
                    if (bic.StartsWith("DEUT"))
                    {
                        return $"{"8659"}/{value}";
                    }
                    if (bic.StartsWith("NWBK"))
                    {
                        return $"{"054"}/{value}";
                    }
                    if (bic.StartsWith("OBKLAT"))
                    {
                        return $"{"055"}/{value}";
                    }
                    if (bic.StartsWith("PARBCH"))
                    {
                        return $"{"8630"}/{value}";
                    }
                    if (bic.StartsWith("ROYCGB"))
                    {
                        return $"{"8672"}/{value}";
                    }
                    if (bic.StartsWith("UNIBDK"))
                    {
                        return $"{"056"}/{value}";
                    }
                    // "BRIRITOR AG"
                    if (bic.StartsWith("UBSWCH"))
                    {
                        // For this prefix the value is rearranged. '0000' plus its first four
                        // characters form the bank part. The account part is characters 8 to 15
                        // plus character 20 when characters 6 and 7 are '00', otherwise characters
                        // 6 to 14. For example, '123456789012345' gives '00001234/789012345'.
                        // Values too short for the chosen layout are returned unchanged.
                        if (value.Length < 8)
                        {
                            return value;
                        }
                        bool ss1 = value.Substring(6, 2) == "00";
                        StringBuilder sb = new StringBuilder();
                        sb.Append("0000");
                        sb.Append(value.Substring(0, 4));
                        sb.Append("/");
                        if (ss1)
                        {
                            if (value.Length < 21)
                            {
                                return value;
                            }
                            sb.Append(value.Substring(8, 8));
                            sb.Append(value.Substring(20, 1));
                            return sb.ToString();
                        }
                        else
                        {
                            if (value.Length < 15)
                            {
                                return value;
                            }
                            sb.Append(value.Substring(6, 9));
                            return sb.ToString();
                        }
                    }
                }

                return value;
            }
            catch (Exception)
            {
                return value;
            }
        }

        /// <summary>
        /// Marks the read as failed before reporting, so every caller's earlyExit check stops
        /// further parsing, then sends the error through EndOfFile. A failure in that callback
        /// becomes a CallbackException, which ReadStream rethrows instead of reporting again.
        /// </summary>
        private void EarlyExit(DataContracts.Error err)
        {
            earlyExit = true;
            try
            {
                callbacks.EndOfFile(new List<DataContracts.Error>() {err});
            }
            catch(Exception ex)
            {
                throw new CallbackException(ex);
            }
        }

        /// <summary>
        /// One field. Id comes from ':id:' or is a block marker, Value is its first line, and
        /// SubFields holds the continuation lines in order.
        /// </summary>
        private class DataField
        {
            public string Id { get; set; }
            public string Value { get; set; }

            private List<string> subFields;
            /// <summary>
            /// Created on first access, so callers may add to it and enumerate it without a null
            /// check.
            /// </summary>
            public List<string> SubFields
            {
                get
                {
                    if (subFields == null)
                    {
                        subFields = new List<string>();
                    }
                    return subFields;
                }
            }
        }

        /// <summary>
        /// Selects which code list and sign character the :86: helpers use; the descriptions show
        /// sample codes.
        /// </summary>
        private enum Field86Sign
        {
            [Description(">00 >10 >20 ...")]
            GreaterThanSign = 0,
            [Description("?05 ?20 ?21 ...")]
            QuestionMarkSign = 1,
        }
    }
}
