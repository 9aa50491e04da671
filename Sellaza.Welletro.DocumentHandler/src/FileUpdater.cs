/*
 * Rewrites the requested execution or collection date of a payment or direct-debit file, reading
 * from a source stream and writing the changed file to a target stream. ChangeDate detects the
 * format through ReaderFactory and picks one of four paths. DtAus and BbsPostFinance files get a
 * fixed-position text splice, and the Bvz and Bez families get XML element replacement. The ISO
 * container path also recomputes per-message SHA-256 hashes and reports them through
 * IDateChangeCallback. Any other format goes through a reader that streams records into a handler,
 * which sets the date on each transaction and forwards it to a writer for the same format on
 * target.
 */
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.DocumentHandler.DocWriterImpl;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Interfaces;
using Sellaza.Welletro.DocumentHandler.Payments;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Sellaza.Welletro.DocumentHandler
{
    public class FileUpdater
    {
        /// <summary>
        /// Receives the message id and the new raw SHA-256 digest of a container message whose
        /// HashValue was recomputed after its date changed.
        /// </summary>
        public interface IDateChangeCallback
        {
            void HashChanged(string msgId, byte[] hash);
        }

        /// <summary>
        /// The switch on Format handles the named formats first. Only formats not listed there fall
        /// through to Group, which selects a reader/handler/writer pipeline. Unknown formats and
        /// groups other than Payments and DirectDebit throw. The callback is used only by the
        /// container path and may be null.
        /// </summary>
        public static void ChangeDate(Stream source, Stream target, DateTime date, IDateChangeCallback cb)
        {
            var fileType = ReaderFactory.GetFileType(source);
            switch (fileType.Format)
            {
                case FileFormat.Unknown:
                    throw new Exception("Change date failed: unknown document type.");
                case FileFormat.DtAus:
                case FileFormat.BbsPostFinance:
                    ChangeDateDtAus(source, target, date);
                    break;
                case FileFormat.Bvz:
                case FileFormat.BvR99:
                    ChangeDateXml(source, target, "ReqdExctnDt", date);
                    break;
                case FileFormat.Bez:
                case FileFormat.BeR99:
                    ChangeDateXml(source, target, "ReqdColltnDt", date);
                    break;
                case FileFormat.IsoContainer:
                    ChangeDateContainerXml(source, target, date, cb);
                    break;
                default:
                    switch (fileType.Group)
                    {
                        case FileFormatGroup.Payments:
                            // The handler builds the target writer in its constructor, so a format
                            // without a payment writer throws here before the reader is even
                            // looked up.
                            var callbacksPayment = new ChangeDateHandlerPayments(fileType.Format, target, date);
                            var readerPayment = ReaderFactory.GetReader(fileType, callbacksPayment);
                            // The reader pushes each record into the handler; the handler changes
                            // the date and hands the record on, so the output is produced as a
                            // side effect of reading.
                            if (readerPayment != null)
                                readerPayment.ReadStream(source, true);
                            else
                                throw new Exception(string.Format("Change date failed: Can't find reader for the file type '{0}'!",
                                    fileType.Format));
                            break;
                        case FileFormatGroup.DirectDebit:
                            var callbacksDirectDebit = new ChangeDateHandlerDirectDebit(fileType.Format, target, date);
                            var readerDirectDebit = ReaderFactory.GetReader(fileType, callbacksDirectDebit);
                            if (readerDirectDebit != null)
                                readerDirectDebit.ReadStream(source, true);
                            else
                                throw new Exception(string.Format("Change date failed: Can't find reader for the file type '{0}'!",
                                    fileType.Format));
                            break;
                        default:
                            throw new Exception(string.Format("Change date failed: Date cannot be set for the document type '{0}'.",
                fileType.Format));
                    }
                    break;
            }
        }

        /// <summary>
        /// Treats the file as text and overwrites the eight characters starting at offset 95 with
        /// the date as two-digit day, two-digit month and four-digit year. Only that one position
        /// is changed. Text shorter than 103 characters makes String.Remove throw
        /// ArgumentOutOfRangeException before target is written.
        /// </summary>
        private static void ChangeDateDtAus(Stream source, Stream target, DateTime date)
        {
            // Reading and writing use the same Encoding.Default, so the rewritten text is encoded
            // the same way it was decoded.
            using (var reader = new NoCloseStreamReader(source, Encoding.Default))
            {
                var outRead = reader.ReadToEnd();
                outRead = outRead.Remove(95, 8).Insert(95, date.ToString("ddMMyyyy"));
                var sw = new NoCloseStreamWriter(target, Encoding.Default);
                sw.Write(outRead);
                sw.Flush();
                // Rewinds target so the caller can read the result from the start.
                target.Seek(0, SeekOrigin.Begin);
            }
        }

        /// <summary>
        /// Loads the whole document and sets every element named tag to the date as yyyy-MM-dd,
        /// then writes the full document to target. Only elements in the root's namespace match. If
        /// none match, it throws before anything is written.
        /// </summary>
        private static void ChangeDateXml(Stream source, Stream target, string tag, DateTime date)
        {
            using (var reader = XmlReader.Create(source))
            {
                var xDoc = XDocument.Load(reader);
                var nameSpace = xDoc.Root.Name.Namespace;
                var lTag = xDoc.Descendants(nameSpace + tag).ToList();
                if (!lTag.Any())
                    throw new Exception(string.Format("Change date failed: XML has no date tags '<{0}>'!", tag));
                lTag.ForEach(x => { x.Value = date.ToString("yyyy-MM-dd"); });
                // Leaves source at its start again after the load consumed it.
                source.Seek(0, SeekOrigin.Begin);
                WriteXDocumentStream(xDoc, target);
            }
        }

        /// <summary>
        /// Detects the container kind by the first wrapper name found in the root namespace.
        /// MsgPain001 means ReqdExctnDt; otherwise MsgPain008 means ReqdColltnDt; MsgPain002 is
        /// rejected. If both 001 and 008 wrappers exist, only the 001 wrappers are processed. Each
        /// wrapper's Document gets its dates changed, and a HashValue in the wrapper is then
        /// replaced by a hash of that changed Document.
        /// </summary>
        private static void ChangeDateContainerXml(Stream source, Stream target, DateTime date, IDateChangeCallback cb)
        {
            using (var reader = XmlReader.Create(source))
            {
                var xDoc = XDocument.Load(reader);
                var nameSpace = xDoc.Root.Name.Namespace;
                // An empty dateTag means no kind has been found yet; each later check runs only
                // while it is still empty.
                var dateTag = "";
                var xMain = xDoc.Descendants(nameSpace + "MsgPain001").ToList();
                if (xMain.Any())
                    dateTag = "ReqdExctnDt";
                if (string.IsNullOrEmpty(dateTag))
                {
                    xMain = xDoc.Descendants(nameSpace + "MsgPain008").ToList();
                    if (xMain.Any())
                        dateTag = "ReqdColltnDt";
                }
                if (string.IsNullOrEmpty(dateTag))
                {
                    xMain = xDoc.Descendants(nameSpace + "MsgPain002").ToList();
                    if (xMain.Any())
                        throw new Exception("Change date failed: Container format 'Pain002' not supported!");
                }
                // xMain can be empty here only when no wrapper of any of the three kinds exists,
                // because a 002 wrapper has already thrown.
                if (!xMain.Any())
                    throw new Exception("Incorrect container format: Tag <MsgPain001> or <MsgPain002> or <MsgPain008> not found!");
                foreach (var xPain in xMain)
                {
                    // Every wrapper must contain a Document; one missing Document aborts the whole
                    // call with target unwritten.
                    var xDocuemnt = xPain.GetXElementByLocalName("Document");
                    if (xDocuemnt == null)
                        throw new Exception("Incorrect container format: Tag <Document> not found!");
                    // Only date elements inside Document are touched, so the wrapper's own
                    // elements keep their values.
                    var lTag = xDocuemnt.GetXElementsByLocalName(dateTag).ToList();
                    if (!lTag.Any())
                        throw new Exception(string.Format("Change date failed: XML has no date tags '<{0}>'!", dateTag));
                    lTag.ForEach(x => { x.Value = date.ToString("yyyy-MM-dd"); });
                    var xHash = xPain.GetXElementByLocalName("HashValue");
                    if (xHash != null)
                    {
                        // Declares the xsi prefix on Document before serializing, so that
                        // declaration is part of the hashed bytes. The attribute stays on the
                        // element and therefore also appears in the written output.
                        xDocuemnt.SetAttributeValue(XName.Get("xsi", "http://www.w3.org/2000/xmlns/"), @"http://www.w3.org/2001/XMLSchema-instance");
                        using (var stream = new MemoryStream())
                        {
                            var settings = new XmlWriterSettings()
                            {
                                Encoding = Encoding.GetEncoding(xDoc.Declaration.Encoding ?? "utf-8"),
                                OmitXmlDeclaration = true,
                                Indent = false
                            };
                            // In this particular case, we don't want the additional formating (indentation), since that would give us a wrong hash value.
                            using (var writer = new StreamWriter(stream, settings.Encoding))
                            {
                                xDocuemnt.Save(writer, SaveOptions.DisableFormatting);
                                writer.Flush();
                                stream.Seek(0, SeekOrigin.Begin);
                                // The serialized Document is canonicalized with C14N without
                                // comments, and the SHA-256 of the canonical form gives a 32-byte
                                // digest.
                                var xDsigC14Ntransform = new XmlDsigC14NTransform();
                                xDsigC14Ntransform.LoadInput(stream);
                                var hashData = xDsigC14Ntransform.GetDigestedOutput(new SHA256Managed());
                                // Each byte becomes two uppercase hex digits, so the 32-byte
                                // digest becomes a 64-character string; a byte of 10 becomes 0A.
                                var builder = new StringBuilder();
                                foreach (var x in hashData)
                                {
                                    builder.Append(x.ToString("X2"));
                                }
                                xHash.Value = builder.ToString();
                                // Every GrpHdr under Document that has a MsgId reports the same
                                // digest, and the callback gets the raw bytes rather than the hex
                                // text.
                                lTag = xDocuemnt.GetXElementsByLocalName("GrpHdr").ToList();
                                if (lTag != null)
                                {
                                    foreach (var x in lTag)
                                    {
                                        var xMsgId = x.GetXElementByLocalName("MsgId");
                                        if (xMsgId != null && cb != null)
                                            cb.HashChanged(xMsgId.Value, hashData);
                                    }
                                }
                            }
                        }
                    }
                }
                // Rewinds source, then writes the whole container including all changed Documents
                // and hashes.
                source.Seek(0, SeekOrigin.Begin);
                WriteXDocumentStream(xDoc, target);
            }
        }

        /// <summary>
        /// Writes with the encoding named in the declaration, or UTF-8 when it names none.
        /// XmlWriterSettings leaves CloseOutput false, so disposing the writer flushes into target
        /// without closing it. The following rewind therefore works.
        /// </summary>
        private static void WriteXDocumentStream(XDocument xDoc, Stream target)
        {
            var settings = new XmlWriterSettings()
            {
                Encoding = Encoding.GetEncoding(xDoc.Declaration.Encoding ?? "utf-8")
            };
            using (var writer = XmlWriter.Create(target, settings))
            {
                xDoc.WriteTo(writer);
            }
            target.Seek(0, SeekOrigin.Begin);
        }

        /// <summary>
        /// Sits between a payment reader and the payment writer of the same format. Every
        /// transaction callback sets ExecutionDate before forwarding, while document, batch, total
        /// and end-of-file records pass through unchanged. The handler passes itself to the writer
        /// as IPaymentInfo; its lookup members throw NotSupportedException, so a writer that calls
        /// them makes the date change fail.
        /// </summary>
        internal class ChangeDateHandlerPayments : IPaymentCallbacks, IPaymentInfo
        {
            private readonly DateTime date;
            private readonly IPaymentCallbacks writer;

            public ChangeDateHandlerPayments(FileFormat fileFormat, Stream target, DateTime date)
            {
                this.date = date;
                // The as cast turns a factory result of another type into null, which the next
                // check turns into an exception.
                writer = WriterFactory.GetWriterPayment(fileFormat.ToString(), target, null, this) as IPaymentCallbacks;
                if (writer == null)
                    throw new Exception(string.Format("Change date failed: Can't find writer for the file type '{0}'!",
                        fileFormat));
            }

            public void Document(PaymentDocument d, byte[] data)
            {
                if (writer != null)
                    writer.Document(d, data);
            }

            public void Batch(PaymentBatchInformation b, byte[] data)
            {
                if (writer != null)
                    writer.Batch(b, data);
            }

            public void Payment(Transaction t, byte[] data, bool? isSepa = null)
            {
                ChangeDate(t);
                if (writer != null)
                    writer.Payment(t, data);
            }

            public void EsrPayment(Transaction t, byte[] data)
            {
                ChangeDate(t);
                if (writer != null)
                    writer.EsrPayment(t, data);
            }

            public void PcPayment(Transaction t, byte[] data)
            {
                ChangeDate(t);
                if (writer != null)
                    writer.PcPayment(t, data);
            }

            public void ChIntPayment(Transaction t, PaymentCountry c, byte[] data)
            {
                ChangeDate(t);
                if (writer != null)
                    writer.ChIntPayment(t, c, data);
            }

            public void IntPaymentSepa(Transaction t, byte[] data)
            {
                ChangeDate(t);
                if (writer != null)
                    writer.IntPaymentSepa(t, data);
            }

            public void ChequeOrder(Transaction t, byte[] data)
            {
                ChangeDate(t);
                if (writer != null)
                    writer.ChequeOrder(t, data);
            }

            public void MoneyOrder(Transaction t, byte[] data)
            {
                ChangeDate(t);
                if (writer != null)
                    writer.MoneyOrder(t, data);
            }

            public void Total(Total t, byte[] data)
            {
                if (writer != null)
                    writer.Total(t, data);
            }

            public void EndOfFile(List<Error> errorList = null)
            {
                if (writer != null)
                    writer.EndOfFile(errorList);
            }

            public string DtaId(Transaction t)
            {
                throw new NotSupportedException();
            }

            public string MsgId(PaymentDocument d)
            {
                throw new NotSupportedException();
            }

            public string SenderId(PaymentDocument d)
            {
                throw new NotSupportedException();
            }

            public string Bic(string clearingNumber, bool headQuarter)
            {
                throw new NotSupportedException();
            }

            public string ClearingNumber(string bic, bool headQuarter)
            {
                throw new NotSupportedException();
            }

            public void WriteIdentifierDocument(string value)
            {
                // do nothing
            }

            public void WriteIdentifierTransaction(string value)
            {
                // do nothing
            }

            /// <summary>
            /// A null transaction is passed on unchanged; otherwise the fixed date replaces
            /// ExecutionDate in place before the writer sees the object.
            /// </summary>
            private void ChangeDate(Transaction t)
            {
                if (t == null)
                    return;
                t.ExecutionDate = date;
            }
        }

        /// <summary>
        /// Direct-debit counterpart of the payment handler: only Invoice records get the new date,
        /// as RequestedCollectionDate. Document, batch, total and end-of-file records go to the
        /// writer unchanged, and the BatchId and LsvId lookups throw NotSupportedException.
        /// </summary>
        internal class ChangeDateHandlerDirectDebit : IDirectDebitCallbacks, IDirectDebitInfo, IIdentifier
        {
            private readonly DateTime date;
            private readonly IDirectDebitCallbacks writer;

            public ChangeDateHandlerDirectDebit(FileFormat fileFormat, Stream stream, DateTime collectionDate)
            {
                date = collectionDate;
                // The handler is given to the writer as its info source, so the writer reaches the
                // throwing lookups through this object.
                writer = WriterFactory.GetWriterDirectDebit(fileFormat.ToString(), stream, this) as IDirectDebitCallbacks;
                if (writer == null)
                    throw new Exception(string.Format("Change date failed: Can't find writer for the file type '{0}'!",
                        fileFormat));
            }

            public void Document(DirectDebitDocument d, byte[] data)
            {
                if (writer != null)
                    writer.Document(d, data);
            }

            public void Batch(DirectDebitBatchInformation b, byte[] data)
            {
                if (writer != null)
                    writer.Batch(b, data);
            }

            public void Invoice(TransactionDirectDebit t, byte[] data)
            {
                ChangeDate(t);
                if (writer != null)
                    writer.Invoice(t, data);
            }

            public void Total(Total t, byte[] data)
            {
                if (writer != null)
                    writer.Total(t, data);
            }

            public void EndOfFile(List<Error> errorList = null)
            {
                if (writer != null)
                    writer.EndOfFile(errorList);
            }

            public string BatchId()
            {
                throw new NotSupportedException();
            }

            public string LsvId(LsvType t, string s)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Mutates the transaction in place before forwarding; a null transaction is forwarded
            /// without change.
            /// </summary>
            private void ChangeDate(TransactionDirectDebit t)
            {
                if (t == null)
                    return;
                t.RequestedCollectionDate = date;
            }
        }
    }
}
