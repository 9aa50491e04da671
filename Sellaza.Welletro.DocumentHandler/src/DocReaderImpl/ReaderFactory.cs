/*
 * Picks and builds the reader object for an incoming file. GetReader(Stream, ...) first detects
 * the file's type with a new FileChecker, rewinds the stream, and then hands off to
 * GetReader(FileType, object). That overload switches on the type's group, converts the untyped
 * callback to the interface that group expects, and calls a per-group helper that switches on the
 * exact format and constructs the reader. Any group or format without a case gives null rather
 * than an exception. A callback that does not implement the needed interface throws. The class is
 * static and holds no fields, so calls share no state.
 */
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl.EDocuments;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl.Ebics;
using Sellaza.Welletro.DocumentHandler.EDocuments;
using Sellaza.Welletro.DocumentHandler.Interfaces;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.Statements;
using System;
using System.Collections.Generic;
using System.IO;
using static Sellaza.Welletro.DocumentHandler.FileChecker;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    public static class ReaderFactory
    {
        /// <summary>
        /// Detects the file's type and returns a reader for it, or null when the type is not
        /// handled. The stream must support seeking, because detection rewinds it to position 0
        /// before the reader is built. fileName is only passed on to detection and may be null.
        /// </summary>
        public static IReader GetReader(Stream file, object cb, string fileName = null)
        {
            var fileType = GetFileType(file, fileName);
            return GetReader(fileType, cb);
        }

        /// <summary>
        /// Picks a reader in two steps: first the group, then the format. For example, Group
        /// Payment with Format PAIN001 first checks that cb is an IPaymentCallbacks, then
        /// GetReaderPayment returns a Pain001Reader built with that callback.
        /// </summary>
        public static IReader GetReader(FileType fileType, object cb)
        {
            // In every case the callback is converted before the format is looked at. So a cb of
            // the wrong type throws even when the format has no reader and the helper would have
            // returned null.
            switch (fileType.Group)
            {
                case FileFormatGroup.Payment:
                    return GetReaderPayment(fileType.Format, GetPaymentCallback(cb));

                case FileFormatGroup.PaymentReport:
                    return GetReaderPaymentReport(fileType.Format, GetPaymentReportCallback(cb));

                case FileFormatGroup.Statement:
                    // ISR files are detected in the Statement group but use their own callback
                    // interface. For Isr, cb must implement IIsrCallbacks. For every other
                    // statement format, cb must implement IStatementCallbacks.
                    if (fileType.Format == FileFormat.Isr)
                    {
                        return GetReaderIsr(fileType.Format, GetIsrCallback(cb));
                    }
                    else
                    {
                        return GetReaderStatement(fileType.Format, GetStatementCallback(cb));
                    }                    

                case FileFormatGroup.StatementReport:
                    return GetReaderStatementReport(fileType.Format, GetStatementCallback(cb));

                case FileFormatGroup.DirectDebit:
                    return GetReaderDirectDebit(fileType.Format, GetDirectDebitCallback(cb));

                case FileFormatGroup.EDocument:
                    return GetReaderEDocument(fileType.Format, GetEDocumentCallback(cb));

                case FileFormatGroup.SignatureFile:
                    return GetReaderSignatureFile(fileType.Format, GetSignatureFileCallback(cb));

                case FileFormatGroup.PartnerUserFile:
                    return GetReaderPartnerUserFile(fileType.Format, GetPartnerUserFileCallback(cb));
               
                case FileFormatGroup.Container:
                    return GetReaderContainer(fileType.Format, GetContainerCallback(cb));
                // Groups not listed here, for example a detection result with no known group, give
                // null. Callers must check for null before using the reader.
                default:
                    return null;
            }
        }

        /// <summary>
        /// Runs type detection only, with no reader built. A new FileChecker is made on each call.
        /// fileName may be null and is passed through unchanged.
        /// </summary>
        public static FileType GetFileType(Stream file, string fileName = null)
        {
            var fileTypeChecker = new FileChecker();
            var fileType = fileTypeChecker.GetFileType(file, fileName);
            // Detection reads from the stream and may leave its position past the start. Rewinding
            // means the reader later built from the same stream starts at the first byte instead
            // of partway through.
            file.Seek(0, SeekOrigin.Begin);

            return fileType;
        }

        /// <summary>
        /// Same as GetFileType, but uses the checker's e-document detection. The third argument is
        /// always passed as false.
        /// </summary>
        public static FileType GetFileTypeEDocument(Stream file, string fileName = null)
        {
            var fileTypeChecker = new FileChecker();
            var fileType = fileTypeChecker.GetFileTypeEDocument(file, fileName, false);
            file.Seek(0, SeekOrigin.Begin);

            return fileType;
        }

        /// <summary>
        /// Combines several files into one byte array. Only the Isr format is supported; every
        /// other format returns null.
        /// </summary>
        public static byte[] SplitFiles(List<byte[]> files, FileFormat fileFormat, object splitDefinition = null)
        {
            if (fileFormat == FileFormat.Isr)
            {
                // The as cast gives null when splitDefinition is null or is not an
                // IsrSplitDefinition. In both cases IsrReader.SplitFiles receives null as its
                // definition.
                return IsrReader.SplitFiles(files, splitDefinition as IsrSplitDefinition); 
            }

            return null;
        }

        #region Reader factory helpers

        /// <summary>
        /// Each case builds a new reader around the given callback, so two calls never share a
        /// reader. Formats from other groups, such as PAIN002, fall to default and give null.
        /// </summary>
        public static IReader GetReaderPayment(FileFormat fileFormat, IPaymentCallbacks cb)
        {
            switch (fileFormat)
            {
                case FileFormat.DTA:
                    return new DtaReader(cb);
                case FileFormat.EZAG:
                    return new EzagReader(cb);
                case FileFormat.PAIN001:
                    return new Pain001Reader(cb);
                case FileFormat.PAIN001_DE:
                    return new Pain001Reader_DE(cb);
                case FileFormat.PAIN001_AT:
                    return new Pain001Reader_AT(cb);
                case FileFormat.FioXml:
                    return new DalderioFiopReader(cb);
                case FileFormat.DTAZV:
                    return new DtAzvReader(cb);
                case FileFormat.DTAUS_G:
                    return new DtAusGReader(cb);

                default:
                    return null;
            }
        }

        /// <summary>
        /// Readers for payment status and acknowledgement formats, all built from the Protocols
        /// namespace. Any format not listed gives null.
        /// </summary>
        public static IReader GetReaderPaymentReport(FileFormat fileFormat, IPaymentReportCallbacks cb)
        {
            switch (fileFormat)
            {
                case FileFormat.PAIN002:
                    return new DocReaderImpl.Protocols.Pain002Reader(cb);
                case FileFormat.BriritorPostFinanceAck:
                    return new DocReaderImpl.Protocols.BriritorAckReader(cb);
                case FileFormat.AutoPtkFin:
                    return new DocReaderImpl.Protocols.AutoPtkFinReader(cb);
                case FileFormat.AutoPtkSellaza:
                    return new DocReaderImpl.Protocols.AutoPtkSellazaReader(cb);
                case FileFormat.Hac:
                    return new DocReaderImpl.Protocols.HacReader(cb);
                case FileFormat.DirectNet:
                    return new DocReaderImpl.Protocols.DirectNetReader(cb);
                case FileFormat.ElleliaELink:
                    return new DocReaderImpl.Protocols.ElleliaELink(cb);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Covers the MT94x and CAMT statement formats. Isr never arrives here through GetReader,
        /// because it is sent to GetReaderIsr first.
        /// </summary>
        public static IReader GetReaderStatement(FileFormat fileFormat, IStatementCallbacks cb)
        {
            switch (fileFormat)
            {
                case FileFormat.MT940:
                    return new Mt940Reader(cb);
                case FileFormat.MT942:
                    return new Mt942Reader(cb);
                case FileFormat.CAMT052:
                    return new Camt052Reader(cb);
                case FileFormat.CAMT053:
                    return new Camt053Reader(cb);
                case FileFormat.CAMT054:
                    return new Camt054Reader(cb);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Returns an IsrReader only for FileFormat.Isr and null for everything else, so it matches
        /// the Isr branch in GetReader.
        /// </summary>
        public static IReader GetReaderIsr(FileFormat fileFormat, IIsrCallbacks cb)
        {
            if (fileFormat == FileFormat.Isr)
            {
                return new IsrReader(cb); 
            }

                return null;
        }

        public static IReader GetReaderStatementReport(FileFormat fileFormat, IStatementCallbacks cb)
        {
            switch (fileFormat)
            {
                default:
                    return null;
            }
        }

        /// <summary>
        /// Direct debit readers, covering the PAIN008 country variants, DDZV, LSV, DTAUS_L and the
        /// Dalderio formats. Each is built with the given IDirectDebitCallbacks. Any other format
        /// gives null.
        /// </summary>
        public static IReader GetReaderDirectDebit(FileFormat fileFormat, IDirectDebitCallbacks cb)
        {
            switch (fileFormat)
            {
                case FileFormat.PAIN008:
                    return new Pain008Reader(cb);
                case FileFormat.PAIN008_DE:
                    return new Pain008Reader_DE(cb);
                case FileFormat.PAIN008_AT:
                    return new Pain008Reader_AT(cb);
                case FileFormat.DDZV:
                    return new DdReader(cb);
                case FileFormat.LSV:
                    return new LsvReader(cb);
                case FileFormat.DTAUS_L:
                    return new DtAusLReader(cb);
                case FileFormat.DalderioDD:
                    return new DalderioDdReader(cb);
                case FileFormat.DalderioLSV:
                    return new DalderioLsvReader(cb);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Bank-specific e-document readers. DefaultMessageHandler is handled like any other format
        /// here. An e-document format with no case still gives null and does not fall back to
        /// DefaultReader.
        /// </summary>
        public static IReader GetReaderEDocument(FileFormat fileFormat, IEDocumentCallbacks cb)
        {
            switch (fileFormat)
            {
                case FileFormat.CreditSuisseIFT:
                    return new CreditSuisseReader(cb);
                case FileFormat.CreditSuissePdf:
                    return new CreditSuissePdfReader(cb);
                case FileFormat.FinnovaSkontoIfg:
                    return new FinnovaReader(cb);
                case FileFormat.ZKBCAR:
                    return new ELLELIAReader(cb);
                case FileFormat.ElleliaPdf:
                    return new ElleliaPdfReader(cb);
                case FileFormat.MiroTroBankingACK:
                    return new MiroTroBankingReader(cb);
                case FileFormat.BriritorKeyDirectAccount:
                    return new BriritorKeyDirectReader(cb);
                case FileFormat.BriritorPdf:
                    return new BriritorPdfReader(cb);
                case FileFormat.PostFinance:
                    return new PostFinanceReader(cb);
                case FileFormat.PostFinancePdf:
                    return new PostFinancePdfReader(cb);
                case FileFormat.DefaultMessageHandler:
                    return new DefaultReader(cb);
                default:
                    return null;
            }
        }


        /// <summary>
        /// Handles the two signature response formats, HVZMessage and HVDMessage. Any other format
        /// gives null.
        /// </summary>
        public static IReader GetReaderSignatureFile(FileFormat fileFormat, ISignatureFileCallbacks cb)
        {
            switch (fileFormat)
            {
                case FileFormat.HVZMessage:
                    return new HVZResponseReader(cb);
                case FileFormat.HVDMessage:
                    return new HVDResponseReader(cb);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Unlike the other helpers this one is not public. Outside this class it can only be
        /// reached through GetReader(FileType, object).
        /// </summary>
        static IReader GetReaderPartnerUserFile(FileFormat fileFormat, IPartnerUserFileCallbacks cb)
        {
            switch (fileFormat)
            {
                case FileFormat.HTDMessage:
                    return new HTDResponseReader(cb);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Only FileFormat.Container gives a ContainerReader; any other format gives null.
        /// </summary>
        public static IReader GetReaderContainer(FileFormat fileFormat, IContainerCallbacks cb)
        {
            switch (fileFormat)
            {
                case FileFormat.Container:
                    return new ContainerReader(cb);
                default:
                    return null;
            }
        }

        #endregion

        #region Reader callback  helpers

        /// <summary>
        /// Each callback helper works the same way. The as cast yields null when cb is null or does
        /// not implement the interface, and the helper then throws a plain Exception naming that
        /// interface. So a wrong callback ends the call with an error rather than producing a
        /// reader that holds a null callback.
        /// </summary>
        private static IStatementCallbacks GetStatementCallback(object cb)
        {
            var callback = cb as IStatementCallbacks;
            if (callback == null)
                throw new Exception("Import file: Callback cannot defined as IStatementCallback");
            return callback;
        }

        /// <summary>
        /// Used only for the Isr branch of the Statement group.
        /// </summary>
        private static IIsrCallbacks GetIsrCallback(object cb)
        {
            var callback = cb as IIsrCallbacks;
            if (callback == null)
                throw new Exception("Import file: Callback cannot defined as IIsrCallback");
            return callback;
        }

        private static IPaymentCallbacks GetPaymentCallback(object cb)
        {
            var callback = cb as IPaymentCallbacks;
            if (callback == null)
                throw new Exception("Import file: Callback cannot defined as IPaymentCallback");
            return callback;
        }

        /// <summary>
        /// The thrown message names IPaymentCallbacksReport, not the type that is actually cast to,
        /// so search on IPaymentReportCallbacks when tracing this error.
        /// </summary>
        private static IPaymentReportCallbacks GetPaymentReportCallback(object cb)
        {
            var callback = cb as IPaymentReportCallbacks;
            if (callback == null)
                throw new Exception("Import file: Callback cannot defined as IPaymentCallbacksReport");
            return callback;
        }

        private static IDirectDebitCallbacks GetDirectDebitCallback(object cb)
        {
            var callback = cb as IDirectDebitCallbacks;
            if (callback == null)
                throw new Exception("Import file: Callback cannot defined as IDirectDebitCallbacks");
            return callback;
        }

        private static IEDocumentCallbacks GetEDocumentCallback(object cb)
        {
            var callback = cb as IEDocumentCallbacks;
            if (callback == null)
                throw new Exception("Import file: Callback cannot defined as IEDocumentCallbacks");
            return callback;
        }

        private static ISignatureFileCallbacks GetSignatureFileCallback(object cb)
        {
            var callback = cb as ISignatureFileCallbacks;
            if (callback == null)
                throw new Exception("Import file: Callback cannot defined as ISignatureFileCallbacks");
            return callback;
        }

        private static IPartnerUserFileCallbacks GetPartnerUserFileCallback(object cb)
        {
            var callback = cb as IPartnerUserFileCallbacks;
            if (callback == null)
                throw new Exception("Import file: Callback cannot defined as IPartnerUserFileCallbacks");
            return callback;
        }

        /// <summary>
        /// Required for the Container group. It is checked in GetReader before GetReaderContainer
        /// looks at the format.
        /// </summary>
        private static IContainerCallbacks GetContainerCallback(object cb)
        {
            var callback = cb as IContainerCallbacks;
            if (callback == null)
                throw new Exception("Import file: Callback cannot defined as IContainerCallbacks");
            return callback;
        }
        #endregion
    }
}
