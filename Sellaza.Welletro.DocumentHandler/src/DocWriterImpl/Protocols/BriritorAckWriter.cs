/*
 * Renders an acknowledgement message, passed in as one text record, as a protocol page: first the
 * original text, then an interpreted table. The record is scanned up front twice. Once to decide
 * which kind of order it answers (DTA, LSV or MT100), and once to decide whether it was
 * acknowledged. Both results are kept in fields that steer how every later field is labelled. The
 * first four lines form a fixed header; each later line is dispatched on its four-character tag to
 * a field writer, and rejection codes in field 79 become localized texts per order format.
 */
namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl.Protocols
{
    using System;
    using System.IO;
    using System.Collections.Generic;
    using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
    using Sellaza.Welletro.DocumentHandler.DataContracts;
    using Sellaza.Welletro.Common.Constants;
    using Sellaza.Welletro.DocumentHandler.Helper;
    using Resources;

    internal class BriritorAckWriter : Writer
    {
        #region Types

        /// <summary>
        /// Source order format
        /// </summary>
        private enum OrderFormats
        {
            /// <summary>
            /// None is only the initial value; CheckOrderFormat always replaces it with one of the
            /// other three before any field is written.
            /// </summary>
            Dta,
            Mt100,
            Lsv,
            None
        }

        #endregion

        #region Members

        /// <summary>
        /// Source order format
        /// </summary>
        private OrderFormats orderFormat = OrderFormats.None;

        /// Is accepted order?
        private bool? isAccepted;

        #endregion

        #region Constructors

        public BriritorAckWriter(Stream output, string filename, string culture)
            : base(output, filename, culture, ProtocolResources.FileTypeBriritorAck)
        {
            //Defaults
            this.orderFormat = OrderFormats.None;
            this.isAccepted = null;
        }

        #endregion

        public override void Record(string record)
        {
            // Empty or whitespace records produce no output at all. The format and acceptance
            // checks run on the whole record before any field is written, because the field
            // writers below read their results.
            if (!record.IsNullOrWhiteSpace())
            {
                // Check order format
                this.CheckOrderFormat(record);

                // Check error
                this.CheckError(record);

                this.WriteIntroduction(record);

                // Lines are split on CRLF only and empty lines are dropped, so the header indices
                // count non-empty lines. A record with fewer than four of them fails in
                // WriteHeader with an index error.
                string[] lines = record.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                // Write Ack information
                this.WriteHeader(lines);
                string content = String.Empty;
                // Field lines start after the four header lines. Tags are matched exactly and
                // case-sensitively. Any line whose first four characters are not a known tag is
                // skipped, including a continuation line of a multi-line field.
                for (int lineCount = 4; lineCount < lines.Length; lineCount++)
                {
                    // Each field line starts with a 4-character tag such as ":20:". A line shorter
                    // than four characters is skipped like an unknown tag.
                    if (lines[lineCount].Length < 4)
                    {
                        continue;
                    }
                    // For the line ":79:INVMACER" the tag is ":79:" and the content is "INVMACER".
                    content = lines[lineCount].Remove(0, 4);
                    string tag = lines[lineCount].Substring(0, 4);
                    switch (tag)
                    {
                        case ":20:":
                            this.WriteField20(content);
                            break;
                        case ":12:":
                            this.WriteField12(content);
                            break;
                        case ":79:":
                            this.WriteField79(content);
                            break;
                        case ":2A:":
                            this.WriteField2A(content);
                            break;
                        case ":21:":
                            this.WriteField21(content);
                            break;
                        case ":7A:":
                            // The 7A content is not passed on; the confirmation text depends only
                            // on the acceptance flag set by CheckError.
                            this.WriteField7A();
                            break;
                        default:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// The markers are searched anywhere in the record, not only in field 12. DTA is tested
        /// first, so a record containing both markers counts as DTA, and a record with neither is
        /// treated as MT100.
        /// </summary>
        private void CheckOrderFormat(string record)
        {
            if (record.IndexOf(":12:SBG-DTA") != -1)
            {
                orderFormat = OrderFormats.Dta;
            }
            else if (record.IndexOf(":12:875") != -1)
            {
                orderFormat = OrderFormats.Lsv;
            }
            else
            {
                this.orderFormat = OrderFormats.Mt100;
            }
        }

        private void CheckError(string record)
        {
            // Acceptance needs the exact text ":7A:ACK" somewhere in the record. Any other 7A
            // value, or no 7A line at all, counts as rejected, so the flag is never left null once
            // Record has run.
            this.isAccepted = record.IndexOf(":7A:ACK") != -1 ? true : false;
        }

        private void WriteIntroduction(string record)
        {
            // Write original file content
            this.WriteHeader2(ProtocolResources.OriginalContent);
            this.WriteOrginalContent(record);
        }

        private void WriteHeader(string[] lines)
        {
            string da = string.Empty;

            this.WriteHeader2(ProtocolResources.InterpretedContent);

            // The header lines are shown as they stand, in fixed order: sender with sequence
            // number, message type with priority, receiver, then date and time.
            this.WriteTableEntry(ProtocolResources.Sender_SequenceNumber, lines[0]);

            this.WriteTableEntry(ProtocolResources.MessageType_Priority, lines[1]);

            this.WriteTableEntry(ProtocolResources.Receiver, lines[2]);

            // Only an 11-character value in the form yyMMdd HHmm is parsed, and it is then shown
            // as the short date and short time of the current culture. A value of any other
            // length, or one for which ToDateTime returns no value, is shown as it stands.
            if (lines[3].Length == 11)
            {
                DateTime? dt = lines[3].ToDateTime("yyMMdd HHmm");
                if (dt.HasValue)
                    da = string.Format("{0} {1}", dt.Value.ToShortDateString(), dt.Value.ToShortTimeString());
                else
                    da = lines[3];
            }
            else
            {
                da = lines[3];
            }

            this.WriteTableEntry(ProtocolResources.Date_Time, da);
        }

        private void WriteField20(string value)
        {
            // Field 20 is shown only for MT100 and LSV, with a label per format; DTA
            // acknowledgements leave it out of the table.
            if (orderFormat == OrderFormats.Mt100 ||
               orderFormat == OrderFormats.Lsv)
            {
                string order = string.Empty;

                if (orderFormat == OrderFormats.Mt100)
                {
                    order = ProtocolResources.TransactionReferenceNumber;
                }
                else if (orderFormat == OrderFormats.Lsv)
                {
                    order = ProtocolResources.Reference;
                }

                this.WriteTableEntry(order, value);
            }
        }

        private void WriteField12(string value)
        {
            // Field 12 appears in the table only for MT100; for DTA and LSV it only serves
            // CheckOrderFormat to detect the format.
            if (orderFormat == OrderFormats.Mt100)
            {
                this.WriteTableEntry(ProtocolResources.MessageType, value);
            }
        }

        private void WriteField2A(string value)
        {
            string order = string.Empty;

            // DTA and LSV share one label and MT100 has its own; with None the label would stay
            // empty.
            if (orderFormat == OrderFormats.Dta ||
               orderFormat == OrderFormats.Lsv)
            {
                order = ProtocolResources.ReferenceNumber;
            }
            else if (orderFormat == OrderFormats.Mt100)
            {
                order = ProtocolResources.SequenceNumber;
            }

            this.WriteTableEntry(order, value);
        }

        private void WriteField21(string value)
        {
            string order = string.Empty;

            // For DTA and LSV, field 21 carries a record count when the order was accepted and an
            // error reference when it was rejected, so the label follows the acceptance flag.
            if (orderFormat == OrderFormats.Dta ||
                orderFormat == OrderFormats.Lsv)
            {
                if (this.isAccepted == true)
                {
                    order = ProtocolResources.RecordsCount;
                }
                else
                {
                    order = ProtocolResources.ReferenceError;
                }
            }
            else if (orderFormat == OrderFormats.Mt100)
            {
                order = ProtocolResources.TransactionReference;
            }
            this.WriteTableEntry(order, value);
        }

        private void WriteField7A()
        {
            string order = string.Empty;

            if (this.isAccepted == true)
            {
                order = ProtocolResources.Accepted;
            }
            else
            {
                order = ProtocolResources.Rejected;
            }

            this.WriteTableEntry(ProtocolResources.MessageConfirmation, order);
        }

        private void WriteField79(string value)
        {
            // On acceptance, field 79 holds a total amount, which is shown only for DTA and LSV;
            // an accepted MT100 writes nothing for it. On rejection, it holds an error code,
            // written as a lead-in row and then as a single-cell row of the form label 'CODE':
            // description.
            if (this.isAccepted == true)
            {
                if (this.orderFormat == OrderFormats.Dta || orderFormat == OrderFormats.Lsv)
                {
                    this.WriteTableEntry(ProtocolResources.TotalAmount, value);
                }
            }
            else
            {
                this.WriteTableEntry(ProtocolResources.ErrorCode, ProtocolResources.SeeFollowing);

                switch (this.orderFormat)
                {
                    case OrderFormats.Dta:
                        this.WriteTableEntry(string.Format("{0} '{1}': {2}", ProtocolResources.ErrorCode, value, this.GetDtaError(value)));
                        break;
                    case OrderFormats.Mt100:
                        this.WriteTableEntry(string.Format("{0} '{1}': {2}", ProtocolResources.ErrorCode, value, this.GetMt100Error(value)));
                        break;
                    case OrderFormats.Lsv:
                        this.WriteTableEntry(string.Format("{0} '{1}': {2}", ProtocolResources.ErrorCode, value, this.GetLsvError(value)));
                        break;
                    default:
                        this.WriteTableEntry(string.Format("{0} '{1}': {2}", ProtocolResources.ErrorCode, value, ""));
                        break;
                }
            }
        }

        /// <summary>
        /// Get Dta errors
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string GetDtaError(string value)
        {
            // Exact codes are looked up first. The prefix SEQNOER-EX is tested only when none of
            // them matches, and an unknown code yields an empty description.
            if (value != null)
            {
                switch (value)
                {
                    case "INVMACER":
                        return ProtocolResources.WrongOrMissingChecksumInTrailerFT62;
                    case "FILFMTER":
                        return ProtocolResources.DTA_NoEndOfFileAfter890;
                    case "HEADRERR":
                        return ProtocolResources.MissingFileHeader;
                    case "NODTAMSG":
                        return ProtocolResources.DTA_OrderDoesNotBeginWithRecord01;
                    case "INVSENDER":
                        return ProtocolResources.DTA_InvalidIdentification;
                    case "INVMSGTYP":
                        return ProtocolResources.DTA_InvalidTransactionType;
                    case "NONAUTOB":
                        return ProtocolResources.DTA_NoAccessForAccount;
                    case "EXP3REC":
                        return ProtocolResources.DTA_IncorrectFormatRec3;
                    case "EXP3-5REC":
                        return ProtocolResources.DTA_IncorrectFormatRec35;
                    case "EXP4-6REC":
                        return ProtocolResources.DTA_IncorrectFormatRec46;
                    case "EXP5REC":
                        return ProtocolResources.DTA_IncorrectFormatRec5;
                    case "INVTXAMT":
                        return ProtocolResources.DTA_InvalidAmountInTotalRecord;
                    case "INVCURR":
                        return ProtocolResources.InvalidCurrency;
                    case "VALDATER":
                        return ProtocolResources.InvalidValueDate;
                    case "REQPERER":
                        return ProtocolResources.DifferentCreationDate;

                    default:
                        break;
                }
            }
            if (value.StartsWith("SEQNOER-EX"))
            {
                return ProtocolResources.IncorrectSeqNoInMsgHeader;
            }
            return string.Empty;
        }


        /// <summary>
        /// Get Mt100 errors
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string GetMt100Error(string value)
        {
            // Besides exact codes, MT100 codes can carry a field name after a six-character
            // prefix. FLDFMT32A gives the field-invalid text for "32A", and MANFLD59 gives the
            // mandatory-field text for "59". MSGHDLN1 to MSGHDLN4 pass their line number into one
            // shared message.
            if (value != null)
            {
                switch (value)
                {
                    case "FILFMTER":
                        return ProtocolResources.IncorrectFileFormat;
                    case "INVMACER":
                        return ProtocolResources.InvalidMACInClientOrder;
                    case "INVTYPER":
                        return ProtocolResources.InvalidMessageType;
                    case "MSGFMTER":
                        return ProtocolResources.MessageFormatError;
                    case "NONAUTOB":
                        return ProtocolResources.NotAuthorisedForObject;
                    case "MSGHDLN1":
                        return string.Format(ProtocolResources.MessageHeaderLineIncorrect, "1");
                    case "MSGHDLN2":
                        return string.Format(ProtocolResources.MessageHeaderLineIncorrect, "2");
                    case "MSGHDLN3":
                        return string.Format(ProtocolResources.MessageHeaderLineIncorrect, "3");
                    case "MSGHDLN4":
                        return string.Format(ProtocolResources.MessageHeaderLineIncorrect, "4");
                    case "VALDATER":
                        return ProtocolResources.InvalidValueDate;
                    case "INVCURR":
                        return ProtocolResources.InvalidCurrency;
                    default:
                        break;
                }
            }
            if (value.StartsWith("FLDFMT"))
            {
                return string.Format(ProtocolResources.ContentsOfFieldNotValid, value.Substring(6, value.Length - 6));
            }
            else if (value.StartsWith("MANFLD"))
            {
                return string.Format(ProtocolResources.MandatoryFieldNotPresent, value.Substring(6, value.Length - 6));
            }
            else if (value.StartsWith("SEQNOER-EXP"))
            {
                return ProtocolResources.IncorrectSeqNoInMsgHeader;
            }
            return string.Empty;
        }


        /// <summary>
        /// Get Lsv errors
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private string GetLsvError(string value)
        {
            // Same lookup order as for DTA: exact code first, then the SEQNOER-EX prefix,
            // otherwise an empty description.
            if (value != null)
            {
                switch (value)
                {
                    case "INVMACER":
                        return ProtocolResources.WrongOrMissingChecksumInTrailer;
                    case "NONAUTOB":
                        return ProtocolResources.NotAuthorisedForAccount;
                    case "HEADRERR":
                        return ProtocolResources.MissingFileHeader;
                    case "NOLSVMSG":
                        return ProtocolResources.LSV_DoesNotBeginWithRecord01;
                    case "INVSENDER":
                        return ProtocolResources.LSV_InvalidIdentification;
                    case "INVMSGTYP":
                        return ProtocolResources.InvalidTransactionType;
                    case "INVVNR":
                        return ProtocolResources.VersionNoInvalidOrDifferent;
                    case "INVVART":
                        return ProtocolResources.TreatmentTypeInvalidOrDifferent;
                    case "VALDATER":
                        return ProtocolResources.InvalidValueDate;
                    case "INVBCZP":
                        return ProtocolResources.LSV_InvalidBcNoOrZpFi;
                    case "REQPERER":
                        return ProtocolResources.InvalidOrDifferentCreationDate;
                    case "INVCURR":
                        return ProtocolResources.InvalidCurrency;
                    case "INVREFNR":
                        return ProtocolResources.LSV_InvalidReferenceNo;
                    case "INVTXAMT":
                        return ProtocolResources.LSV_InvalidAmountOrTotalAmount;
                    case "INVKTOZP":
                        return ProtocolResources.AccountOfTheZPInvalid;
                    case "INVREFFL":
                        return ProtocolResources.LSV_InvalidReferenceFlag;
                    case "INVESRTN":
                        return ProtocolResources.InvalidEsrPartnerNo;
                    default:
                        break;
                }
            }
            if (value.StartsWith("SEQNOER-EX"))
            {
                return ProtocolResources.IncorrectSeqNoInMsgHeader;
            }
            return string.Empty;
        }
    }
}
