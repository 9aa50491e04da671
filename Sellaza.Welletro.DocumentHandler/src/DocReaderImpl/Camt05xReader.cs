/*
 * Reads ISO 20022 camt-style bank statement XML, taken either as the raw input stream or as the
 * document entries of a tar.gz archive, and reports what it finds through IStatementCallbacks.
 * ReadStream validates each XML stream and then calls ReadDocumentHeader once per stream. It then
 * calls ReadElement for each statement element, ReadElement calls ReadMovement for each entry, and
 * ReadMovement calls ReadMovementDetails for each entry detail. Every step reports errors through
 * EarlyExit, which sets the shared earlyExit flag and sends the errors to EndOfFile, so every
 * caller checks that flag and returns at once. Archive, clearing number and IsPostFinance are
 * per-call state that the nested steps read for attachment lookup and servicer defaults.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Schemas;
using Sellaza.Welletro.DocumentHandler.Statements;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.Portable.FormatHandler;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// Subclasses supply the root, statement and additional-info element names, the schema check
    /// and the per-statement callback, so one parsing path serves several camt message kinds.
    /// </summary>
    internal abstract class Camt05xReader : Iso20022Reader, IReader
    {
        // constructor
        protected readonly IStatementCallbacks callbacks;
        /// <summary>
        /// The subclass passes the names used in every XML lookup below; the flags start false so a
        /// fresh reader reports success at end of file unless an error occurs.
        /// </summary>
        protected Camt05xReader(
            IStatementCallbacks cb,
            string docType,
            string rootName,
            string elemName,
            string elemAddInfo)
        {
            earlyExit = false;
            callbacks = cb;
            DocType = docType;
            RootName = rootName;
            ElementName = elemName;
            ElementAddInfo = elemAddInfo;
            IsPostFinance = false;
        }

        #region IReader Interface

        /// <summary>
        /// Reports are sent in order: the document header, then each statement with its movements
        /// and details, then EndOfFile. EndOfFile gets null on success or the error list on the
        /// first failure, which stops all further parsing.
        /// </summary>
        public void ReadStream(
            Stream input,
            bool rewind,
#pragma warning disable IDE0060 // Remove unused parameter
            string fileName = null,
            string culture = null,
#pragma warning restore IDE0060 // Remove unused parameter
            string defaultClearingNumber = null)
        {
            try
            {
                // Kept in a field so ReadElement can fill in a servicer clearing number for
                // accounts that have neither an IBAN nor a servicer BIC or clearing number.
                this.defaultClearingNumber = defaultClearingNumber;
                var stmts = new List<Stream>();
                 // Archive entries matching .xml are statement documents and .tif/.tiff entries
                 // are attachments; the archive stays in a field so movements can look up
                 // attachments by reference.
                 archive = TarGzArchive.Open(input, ".xml$", ".tif$|.tiff$");
                if (archive != null)
                    foreach (var xmlFile in archive.Files.Where(x => x.Type == TarGzFile.Types.Document))
                        stmts.Add(xmlFile.Content);

                // When Open gives no archive, or the archive has no document entries, the input
                // itself is parsed as a single XML document.
                if (!stmts.Any())
                    stmts.Add(input);

                foreach (var stream in stmts)
                {
                    // Schema errors end the run before any XML is loaded; the whole error list
                    // from validation goes to EndOfFile.
                    var schema = ValidateSchema(stream);
                    if (schema.HasError)
                        EarlyExit(schema.ErrorList);
                    if (earlyExit) return;

                    using (XmlReader rXml = XmlReader.Create(stream))
                    {
                        // Descendants and the helper lookups below use bare local names, which
                        // only match elements that have no namespace, so namespaces are stripped
                        // first.
                        XDocument xDoc = XmlTextHelper.RemoveNamespace(XDocument.Load(rXml));

                        ReadDocumentHeader(xDoc);
                        if (earlyExit) return;

                        // Every element named ElementName anywhere in the document becomes one
                        // statement; a document with none is reported as E1500.
                        List<XElement> lstMovXDoc = xDoc.Descendants(ElementName).ToList();
                        if (lstMovXDoc == null || !lstMovXDoc.Any())
                            EarlyExit(new Error("E1500", string.Format("Incorrect {0} Format. Tag <{1}> not found!", DocType, ElementName), null, ElementName));

                        if (earlyExit) return;

                        foreach (XElement xElem in lstMovXDoc)
                        {
                            ReadElement(xElem);
                            if (earlyExit) return;
                        }
                    }
                }
            }
            catch (CallbackException exInner)
            {
                // The flag is set so the finally block does not also send a successful EndOfFile
                // after a callback has already failed.
                earlyExit = true;
                // A client callback exception is not turned into an E9999 report; its inner
                // exception is thrown on to the caller instead.
                throw new Exception("Error processing data", exInner.Inner);
            }
            catch (Exception ex)
            {
                // Any other exception, such as an XML parse failure, is reported to the client as
                // error E9999 with the exception text and then swallowed.
                try
                {
                    EarlyExit(new Error("E9999", ex.ToText()));
                }
                catch (CallbackException exInner)
                {
                    // If the client's EndOfFile itself throws while the E9999 is being reported,
                    // that failure is thrown on like other callback failures.
                    earlyExit = true;
                    throw new Exception("error processing data", exInner.Inner);
                }
            }
            finally
            {
                // EarlyExit already called EndOfFile with errors, so the success call with null
                // happens only when no error was reported.
                if (!earlyExit)
                    callbacks.EndOfFile(null);
                // Only the caller's original stream is rewound, not archive entries, even when the
                // input was an archive.
                if (rewind)
                    input.Seek(0, SeekOrigin.Begin);
            }
        }

        #endregion IReader Interface
        #region Private Methods

        /// <summary>
        /// Requires RootName and its GrpHdr child, parses the mandatory creation date, and reports
        /// one StatementDocument per XML stream before any statement in it.
        /// </summary>
        private void ReadDocumentHeader(XDocument xDoc)
        {
            XElement xRoot = xDoc.Descendants(RootName).FirstOrDefault();
            if (xRoot == null)
                EarlyExit(new Error("E1500", string.Format("Incorrect {0} Format. Tag <{1}> not found!", DocType, RootName), null, RootName));
            if (earlyExit) return;

            XElement xElem = xRoot.Descendants("GrpHdr").FirstOrDefault();
            if (xElem == null)
                EarlyExit(new Error("E1500", string.Format("Incorrect {0} Format. Tag <{1}> not found!", DocType, "GrpHdr"), null, "GrpHdr"));
            if (earlyExit) return;

            // GetXmlValue of a missing CreDtTm is passed to the parser, so whether an absent date
            // fails depends on DateTimeTokenR.
            DateTimeResult dtCreDtTm = FlatTextParser.DateTimeTokenR("Creation Date", XmlTextHelper.GetXmlValue(xElem, "CreDtTm"));
            if (dtCreDtTm.HasError) EarlyExit(dtCreDtTm.Error);
            if (earlyExit) return;

            var stmtDoc = new StatementDocument()
            {
                Identifier = XmlTextHelper.GetXmlValue(xElem, "MsgId"),
                Type = DocType,
                CreatedAt = dtCreDtTm.Value,
                Recipient = GetMessageRecipient(XmlTextHelper.GetXElement(xElem, "MsgRcpt"))
            };

            XElement xPagination = XmlTextHelper.GetXElement(xElem, "MsgPgntn");
            // Without a MsgPgntn block the message counts as a single complete page: page 1 and
            // last page.
            if (xPagination == null)
            {
                stmtDoc.PageNumber = 1;
                stmtDoc.IsLastPage = true;
            }
            else
            {
                // When pagination is present, both PgNb and LastPgInd must parse; either failure
                // ends the run.
                IntResult iPageNbR = FlatTextParser.Int32TokenR("Page number", XmlTextHelper.GetXmlValue(xPagination, "PgNb"));
                if (iPageNbR.HasError) EarlyExit(iPageNbR.Error);
                if (earlyExit) return;

                BoolResult blLastPgIndR = FlatTextParser.BoolTokenR("Last page indicator", XmlTextHelper.GetXmlValue(xPagination, "LastPgInd"));
                if (blLastPgIndR.HasError) EarlyExit(blLastPgIndR.Error);
                if (earlyExit) return;

                stmtDoc.PageNumber = iPageNbR.Value;
                stmtDoc.IsLastPage = blLastPgIndR.Value;
            }

            stmtDoc.AdditionalInfo = XmlTextHelper.GetXmlValue(xElem, "AddtlInf");

            if (callbacks != null)
            {
                // The callback gets a copy of the Document element with all statement elements
                // removed, so the header XML is sent without duplicating statement content; the
                // loaded xDoc itself is left unchanged for the statement loop.
                var xDocCb = new XElement(xDoc.Descendants("Document").FirstOrDefault());
                xDocCb.Descendants(ElementName).Remove();
                // Callback exceptions are wrapped in CallbackException so ReadStream passes them
                // on rather than reporting them as E9999.
                try { callbacks.Document(stmtDoc, Encoding.Default.GetBytes(xDocCb.ToString()), null); }
                catch (Exception excbex) { throw new CallbackException(excbex); }
            }
        }

        /// <summary>
        /// Builds one AccountStatement, hands it to the subclass through ElementCallback, then
        /// reads its entries, so each statement is reported before its movements.
        /// </summary>
        private void ReadElement(XElement xElem)
        {
            if (xElem == null)
                return;

            AccountStatement statement = new AccountStatement()
            {
                Id = XmlTextHelper.GetXmlValue(xElem, "Id")
            };
            // UniqueId starts as the plain statement Id.
            statement.UniqueId = statement.Id;

            // *** Pagination ***
            XElement xPagination = XmlTextHelper.GetXElement(xElem, $"{ElementName}Pgntn");
            if (xPagination != null)
            {
                IntResult iPageNbR = FlatTextParser.Int32TokenR("Page number", XmlTextHelper.GetXmlValue(xPagination, "PgNb"));
                if (iPageNbR.HasError) EarlyExit(iPageNbR.Error);
                if (earlyExit) return;

                BoolResult blLastPgIndR = FlatTextParser.BoolTokenR("Last page indicator", XmlTextHelper.GetXmlValue(xPagination, "LastPgInd"));
                if (blLastPgIndR.HasError) EarlyExit(blLastPgIndR.Error);
                if (earlyExit) return;

                statement.Pagination = new Pagination() { PageNumber = iPageNbR.Value, IsLastPage = blLastPgIndR.Value };
            }

            // *** statement header ***
            statement.ElectronicSequenceNumber = XmlTextHelper.GetXmlValue(xElem, "ElctrncSeqNb");
            // Sequence numbers are copied as text, without numeric parsing.
            statement.LegalSequnceNumber = XmlTextHelper.GetXmlValue(xElem, "LglSeqNb");

            DateTimeResult dtCreDtTm = FlatTextParser.DateTimeTokenR("Creation Date", XmlTextHelper.GetXmlValue(xElem, "CreDtTm"));
            if (dtCreDtTm.HasError) EarlyExit(dtCreDtTm.Error);
            if (earlyExit) return;
            statement.CreatedAt = dtCreDtTm.Value;

            // FrToDt is optional, but when present both FrDtTm and ToDtTm must parse as
            // date/times.
            XElement xElemFrToDt = XmlTextHelper.GetXElement(xElem, "FrToDt");
            if (xElemFrToDt != null)
            {
                DateTimeResult dtFrDtTm = FlatTextParser.DateTimeTokenR("From date/time", XmlTextHelper.GetXmlValue(xElemFrToDt, "FrDtTm"));
                if (dtFrDtTm.HasError) EarlyExit(dtFrDtTm.Error);
                if (earlyExit) return;
                DateTimeResult dtToDtTm = FlatTextParser.DateTimeTokenR("To date/time", XmlTextHelper.GetXmlValue(xElemFrToDt, "ToDtTm"));
                if (dtToDtTm.HasError) EarlyExit(dtToDtTm.Error);
                if (earlyExit) return;

                statement.FromToDate = new DateTimePeriodDetails() { FromDateTime = dtFrDtTm.Value, ToDateTime = dtToDtTm.Value };
            }

            // Matching is case-insensitive through ToUpper: COPY marks a copy, DUPL a duplicate,
            // CODU both; any other value, including empty, marks neither.
            switch (XmlTextHelper.GetXmlValue(xElem, "CpyDplctInd").ToUpper())
            {
                case "COPY":
                    statement.IsCopy = true;
                    statement.IsDuplicate = false;
                    break;
                case "DUPL":
                    statement.IsCopy = false;
                    statement.IsDuplicate = true;
                    break;
                case "CODU":
                    statement.IsCopy = true;
                    statement.IsDuplicate = true;
                    break;
                default:
                    statement.IsCopy = false;
                    statement.IsDuplicate = false;
                    break;
            }

            statement.Acc = GetAccount(xElem.GetXElement("Acct"));
            // Reset for every statement so a previous statement's result does not carry over;
            // ReadMovement and ReadMovementDetails read it when looking up attachments.
            IsPostFinance = false;
            if (statement.Acc != null)
            {
                // The IBAN test takes precedence; without an IBAN the servicer clearing number is
                // compared to a fixed value, and the BIC is compared only when no clearing number
                // is given.
                if (!statement.Acc.IBAN.IsNullOrWhiteSpace())
                    IsPostFinance = Sellaza.Welletro.Portable.FormatHandler.Account.IsIBANSwissPostalAccount(statement.Acc.IBAN);
                else if (statement.Acc.Servicer != null)
                {
                    if (!statement.Acc.Servicer.Csi.IsNullOrWhiteSpace())
                        IsPostFinance = statement.Acc.Servicer.Csi == "9000";
                    else if (!statement.Acc.Servicer.Bic.IsNullOrWhiteSpace())
                        IsPostFinance = statement.Acc.Servicer.Bic == "POFICHBEXXX";
                }
            }

            // Runs after the IsPostFinance test, so a default clearing number never affects that
            // flag; it is applied only when the account has no IBAN and its servicer has neither
            // BIC nor clearing number, and a missing servicer Agent is created first.
            if (!defaultClearingNumber.IsNullOrWhiteSpace() && statement.Acc != null && statement.Acc.IBAN.IsNullOrWhiteSpace())
            {
                if (statement.Acc.Servicer == null)
                    statement.Acc.Servicer = new Agent();
                if (statement.Acc.Servicer.Bic.IsNullOrWhiteSpace() && statement.Acc.Servicer.Csi.IsNullOrWhiteSpace())
                    statement.Acc.Servicer.Csi = defaultClearingNumber;
            }

            statement.ReleatedAccount = GetRelatedAccount(xElem.GetXElement("RltdAcc"));
            statement.AddtionalInfo = XmlTextHelper.GetXmlValue(xElem, ElementAddInfo);

            // Balances stays null when there are no Bal elements; the first balance that fails to
            // parse ends the run.
            List<XElement> lstBalance = XmlTextHelper.GetXElements(xElem, "Bal");
            if (lstBalance != null && lstBalance.Any())
            {
                statement.Balances = new List<Balance>();
                foreach (XElement xB in lstBalance)
                {
                    BalanceResult prodBalR = GetBalance(xB);
                    if (prodBalR.HasError) EarlyExit(prodBalR.Error);
                    if (earlyExit) return;
                    statement.Balances.Add(prodBalR.Value);
                }
            }

            // The summary result may be null, presumably when TxsSummary is absent, in which case
            // Summary stays null without an error.
            var prodTsR = GetTransactionsSummary(xElem.GetXElement("TxsSummary"));
            if (prodTsR?.HasError ?? false) EarlyExit(prodTsR.Error);
            if (earlyExit) return;
            statement.Summary = prodTsR?.Value;

            // Called after all statement fields are filled but before any entry is read.
            ElementCallback(xElem, statement);

            // *** loop over statement entries ***
            List<XElement> lstMov = XmlTextHelper.GetXElements(xElem, "Ntry");
            if (lstMov != null && lstMov.Any())
            {
                foreach (XElement xEntryElem in lstMov)
                {
                    ReadMovement(xEntryElem);
                    if (earlyExit) return;
                }
            }
        }

        /// <summary>
        /// Parses one Ntry into a Movement, gathers its entry details, resolves an attachment, and
        /// then reports the movement followed by its details.
        /// </summary>
        private void ReadMovement(XElement xElem)
        {
            if (xElem == null) return;

            // The amount is parsed with '.' as the decimal separator and is made signed by
            // CdtDbtInd below.
            DecimalResult decAmountdR = FlatTextParser.DecTokenR("Amount", XmlTextHelper.GetXmlValue(xElem, "Amt"), '.');
            if (decAmountdR.HasError) EarlyExit(decAmountdR.Error);
            if (earlyExit) return;

            Movement movement = new Movement()
            {
                Reference = XmlTextHelper.GetXmlValue(xElem, "NtryRef"),
                Amount = decAmountdR.Value,
                Currency = XmlTextHelper.GetXmlValue(xElem, "Amt", "Ccy")
            };

            string strCDInd = XmlTextHelper.GetXmlValue(xElem, "CdtDbtInd");

            // CRDT keeps the amount and DBIT negates it, so Amt 125.50 with DBIT becomes -125.50;
            // any other value is error E1501 and ends the run.
            switch (strCDInd.ToUpper())
            {
                case "CRDT": break;
                case "DBIT": movement.Amount = movement.Amount * -1; break;
                default:
                    EarlyExit(new Error("E1501", string.Format("Incorrect ISO20022 Format. Value '{0}' is not allowed for CreditDebitIndicator.", strCDInd), null, strCDInd));
                    return;
            }

            // The optional parser may return null, leaving IsReversal null to mean the indicator
            // was absent rather than false.
            var blRvslIndR = FlatTextParser.OptBoolTokenR("Reversal indicator", XmlTextHelper.GetXmlValue(xElem, "RvslInd"));
            if (blRvslIndR != null && blRvslIndR.HasError) EarlyExit(blRvslIndR.Error);
            if (earlyExit) return;
            movement.IsReversal = blRvslIndR?.Value;

            strCDInd = XmlTextHelper.GetXmlValue(xElem, "Sts");

            // The status text is reused in strCDInd; BOOK, INFO and PDNG map to entry states and
            // anything else is error E1502.
            switch (strCDInd.ToUpper())
            {
                case "BOOK": movement.State = Movement.MovementState.Booked; break;
                case "INFO": movement.State = Movement.MovementState.Information; break;
                case "PDNG": movement.State = Movement.MovementState.Pending; break;
                default:
                    EarlyExit(new Error("E1502", string.Format("Incorrect ISO20022 Format. Value '{0}' is not allowed for entry status.", strCDInd), null, strCDInd));
                    return;
            }


            // The same variable is reused for the value date; each date may be a plain date or a
            // date/time, and a missing element leaves the property null.
            var dBookDt = GetDateOrDateTime(xElem.GetXElement("BookgDt"));
            if (dBookDt != null && dBookDt.HasError) EarlyExit(dBookDt.Error);
            if (earlyExit) return;
            movement.BookingDate = dBookDt?.Value;

            dBookDt = GetDateOrDateTime(xElem.GetXElement("ValDt"));
            if (dBookDt != null && dBookDt.HasError) EarlyExit(dBookDt.Error);
            if (earlyExit) return;
            movement.ValueDate = dBookDt?.Value;

            movement.ServicerReference = XmlTextHelper.GetXmlValue(xElem, "AcctSvcrRef");

            // Availabilities stays null when there is no Avlbty element; the first failing entry
            // ends the run.
            List<XElement> lstAVLB = XmlTextHelper.GetXElements(xElem, "Avlbty");
            if (lstAVLB != null && lstAVLB.Any())
            {
                movement.Availabilities = new List<Availability>();
                foreach (XElement xB in lstAVLB)
                {
                    var avlbR = GetAvailability(xB);
                    if (avlbR.HasError) EarlyExit(avlbR.Error);
                    if (earlyExit) return;
                    movement.Availabilities.Add(avlbR.Value);
                }
            }

            movement.TrxCode = GetTransactionCode(xElem.GetXElement("BkTxCd"));
            var blComsnWvrIndR = FlatTextParser.OptBoolTokenR("CommissionWaiverIndicator", XmlTextHelper.GetXmlValue(xElem, "ComssnWvrInd"));
            if (blComsnWvrIndR != null && blComsnWvrIndR.HasError) EarlyExit(blComsnWvrIndR.Error);
            if (earlyExit) return;
            movement.HasNoCommission = blComsnWvrIndR?.Value;

            // Path-style names read the nested MsgNmId and MsgId inside AddtlInfInd.
            movement.MsgNameIdentification = XmlTextHelper.GetXmlValue(xElem, "AddtlInfInd/MsgNmId");
            movement.MsgId = XmlTextHelper.GetXmlValue(xElem, "AddtlInfInd/MsgId");

            var  prodEDR = GetAmountDetails(xElem.GetXElement("AmtDtls"));
            if (prodEDR != null && prodEDR.HasError) EarlyExit(prodEDR.Error);
            if (earlyExit) return;
            movement.AmountDetails = prodEDR?.Value;

            // Charges and interest records follow the same pattern: the list is created only if
            // elements exist, and the first parse error ends the run.
            List<XElement> lstXElems = XmlTextHelper.GetXElements(xElem, "Chrgs");
            if (lstXElems != null && lstXElems.Any())
            {
                movement.Charges = new List<ChargesInformation>();
                foreach (XElement xCharge in lstXElems)
                {
                    ChargesInformationResult resCI = GetChargesInfo(xCharge);
                    if (resCI.HasError) EarlyExit(resCI.Error);
                    if (earlyExit) return;
                    movement.Charges.Add(resCI.Value);
                }
            }

            lstXElems = XmlTextHelper.GetXElements(xElem, "Intrst");
            if (lstXElems != null && lstXElems.Any())
            {
                movement.Interests = new List<TransactionInterest>();
                foreach (XElement xIntrst in lstXElems)
                {
                    TransactionInterestResult resTI = GetTransactionInterest(xIntrst);
                    if (resTI.HasError) EarlyExit(resTI.Error);
                    if (earlyExit) return;
                    movement.Interests.Add(resTI.Value);
                }
            }
            movement.AdditionalInfo = XmlTextHelper.GetXmlValue(xElem, "AddtlNtryInf");

            // *** loop over entries detail ***
            var lstEntDet = new List<MovementDetailItem>();
            lstXElems = XmlTextHelper.GetXElements(xElem, "NtryDtls");
            if (lstXElems != null && lstXElems.Any())
            {
                foreach (XElement xEntryDetailElem in lstXElems)
                {
                    ReadMovementDetails(xEntryDetailElem, movement.TrxCode, movement.Reference, lstEntDet);
                    if (earlyExit) return;
                }
            }

            // With exactly one entry detail holding exactly one transaction detail, that
            // transaction's attachment is moved to the movement (cloned, then cleared on the
            // detail) so it is reported once, at movement level.
            if (lstEntDet.Count == 1)
            {
                var md = lstEntDet.First();
                if (md.MovDetails.TrxDetails != null && md.MovDetails.TrxDetails.Count == 1)
                {
                    var td = md.MovDetails.TrxDetails.First();
                    if (td.Attachement != null)
                    {
                        movement.Attachement = td.Attachement.Clone();
                        td.Attachement = null;
                    }
                }
            }

            // Otherwise the entry's servicer reference is tried; when an archive exists only its
            // tif/tiff attachments are searched, and the client callback is asked only when there
            // is no archive and the statement's IsPostFinance flag is set.
            if (movement.Attachement == null && !string.IsNullOrEmpty(movement.ServicerReference))
            {
                if (archive != null)
                {
                    var file = archive.GetFileByName(TarGzFile.Types.Attachment, movement.ServicerReference, new string[] { "tif", "tiff" });
                    if (file != null)
                        movement.Attachement = new Attachment { Filename = file.Filename, Content = file.Content.ToArray() };
                }
                else if (IsPostFinance && callbacks != null)
                {
                    string reference = movement.ServicerReference;
                    // The reference sent to the callback is cut to its first 23 characters; a
                    // 30-character reference, for example, becomes characters 0 to 22.
                    if (reference.Length > 23)
                        reference = reference.Substring(0, 23);
                    try { movement.Attachement = callbacks.FindPictureByReference(reference, new string[] { "tif", "tiff" }); }
                    catch (Exception excbex) { throw new CallbackException(excbex); }
                }
            }

            if (callbacks != null)
            {
                // The movement XML sent to the client is a copy with the NtryDtls removed, since
                // each detail is sent on its own with its own XML.
                XElement xCustMov = new XElement(xElem);
                xCustMov.Descendants("NtryDtls").Remove();
                try { callbacks.Movement(movement, Encoding.Default.GetBytes(xCustMov.ToString())); }
                catch (Exception excbex) { throw new CallbackException(excbex); }

                // Details are reported in document order, after their movement.
                foreach (var lstEntDetItem in lstEntDet)
                {
                    try { callbacks.MovementDetails(lstEntDetItem.MovDetails, lstEntDetItem.Data); }
                    catch (Exception excbex) { throw new CallbackException(excbex); }
                }
            }
        }

        /// <summary>
        /// Parses one NtryDtls into a MovementDetails item and appends it, paired with its raw XML,
        /// to the caller's list; nothing is reported to the client here.
        /// </summary>
        private void ReadMovementDetails(XElement xElem, BankTransactionCode trxCodeParent, string referenceParent, List<MovementDetailItem> movDetailList)
        {
            if (xElem == null)
                return;

            MovementDetails entryDetails = new MovementDetails();

            // Batch information is optional; a null result leaves BatchInfo null.
            BatchInformationResult binfoR = GetBatchInformation(xElem.GetXElement("Btch"));
            if (binfoR != null && binfoR.HasError) EarlyExit(binfoR.Error);
            if (earlyExit) return;
            entryDetails.BatchInfo = binfoR?.Value;

            List<XElement> lstXElems = XmlTextHelper.GetXElements(xElem, "TxDtls");
            if (lstXElems != null && lstXElems.Any())
            {
                // TrxDetails stays null when there are no TxDtls, which the single-detail
                // attachment check in ReadMovement relies on.
                entryDetails.TrxDetails = new List<TransactionDetails>();
                foreach (XElement xTxDetail in lstXElems)
                {
                    // The parent entry's transaction code and reference are passed down to the
                    // transaction detail parser.
                    TransactionDetailsResult resTransDetail = GetTransactionDetails(xTxDetail, trxCodeParent, referenceParent);
                    if (resTransDetail.HasError) EarlyExit(resTransDetail.Error);
                    if (earlyExit) return;

                    var td = resTransDetail.Value;

                    if (td != null)
                    {
                        // Each transaction detail with a reference gets an attachment looked up
                        // the same way as for entries: in the archive if there is one, otherwise
                        // through the callback using at most 23 characters.
                        if (td.References != null && !string.IsNullOrEmpty(td.References.Reference))
                        {
                            if (archive != null)
                            {
                                var file = archive.GetFileByName(TarGzFile.Types.Attachment, td.References.Reference, new string[] { "tif", "tiff" });
                                if (file != null)
                                    td.Attachement = new Attachment { Filename = file.Filename, Content = file.Content.ToArray() };
                            }
                            else if (IsPostFinance && callbacks != null)
                            {
                                string reference = td.References.Reference;
                                if (reference.Length > 23)
                                    reference = reference.Substring(0, 23);
                                try { td.Attachement = callbacks.FindPictureByReference(reference, new string[] { "tif", "tiff" }); }
                                catch (Exception excbex) { throw new CallbackException(excbex); }
                            }
                        }

                        // Null transaction details are skipped rather than added.
                        entryDetails.TrxDetails.Add(td);
                    }
                }
            }

            if (movDetailList == null)
                movDetailList = new List<MovementDetailItem>();

            // The stored bytes are the full NtryDtls XML, including every transaction detail.
            var lstEntDet = new MovementDetailItem() { MovDetails = entryDetails, Data = Encoding.Default.GetBytes(xElem.ToString()) };
            movDetailList.Add(lstEntDet);
        }
        /// <summary>
        /// The flag is set before the callback runs, so even if EndOfFile throws, every caller sees
        /// earlyExit and stops, and ReadStream skips its success EndOfFile.
        /// </summary>
        private void EarlyExit(Error err)
        {
            earlyExit = true;
            try { callbacks.EndOfFile(new List<Error> { err }); }
            catch (Exception exCb) { throw new CallbackException(exCb); }
        }
        /// <summary>
        /// Same as the single-error overload, but passes an existing list such as the schema
        /// validation errors.
        /// </summary>
        private void EarlyExit(List<Error> errList)
        {
            earlyExit = true;
            try { callbacks.EndOfFile(errList); }
            catch (Exception exCb) { throw new CallbackException(exCb); }
        }
        #endregion Private Methods
        #region Private Fields

        /// <summary>
        /// Set by each ReadStream call; null when the input is read as plain XML, and in that case
        /// attachment lookups go through the callback instead.
        /// </summary>
        private TarGzArchive archive;
        private string defaultClearingNumber;
        /// <summary>
        /// Holds the result for the statement being read and is recomputed in ReadElement.
        /// </summary>
        private bool IsPostFinance;
        /// <summary>
        /// Shared stop signal: once set by EarlyExit or a callback failure, every parsing loop
        /// returns without reading further elements.
        /// </summary>
        private bool earlyExit;
        private readonly string RootName;
        private readonly string ElementName;
        private readonly string ElementAddInfo;
        private readonly string DocType;
        #endregion Private Fields

        /// <summary>
        /// Receives each parsed statement together with its XML element before the statement's
        /// entries are read.
        /// </summary>
        protected abstract void ElementCallback(XElement xElem, AccountStatement elem);
        /// <summary>
        /// Pairs a parsed entry detail with the raw NtryDtls XML bytes so both can be reported
        /// after their movement.
        /// </summary>
        private class MovementDetailItem
        {
            public MovementDetails MovDetails { get; set; }
            public byte[] Data { get; set; }
        }
        /// <summary>
        /// Checks the stream against the subclass's schema; a result with HasError ends the run
        /// with its ErrorList before the XML is loaded.
        /// </summary>
        protected abstract SchemaHelper.NamespaceAndVersion ValidateSchema(Stream input);
    }
}
