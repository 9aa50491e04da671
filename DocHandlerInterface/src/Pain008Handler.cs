/*
 * Forwards direct-debit callbacks to a pain.008 writer and, alongside, records identifier names
 * and values as newline-separated text. FunctionPain008.GetPain008 creates one handler per build
 * over a memory stream. It calls Document once, Invoice for each transaction and Total last, then
 * reads Pain008Identifiers.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using Sellaza.Welletro.DocumentHandler.DocWriterImpl;
using Sellaza.Welletro.DocumentHandler.Interfaces;

namespace DocHandlerInterface
{
    class Pain008Handler : IDirectDebitCallbacks, IDirectDebitInfo, IIdentifier
    {
        Stream fs;
        IDirectDebitCallbacks writer;
        public string Pain008Identifiers;

        public Pain008Handler()
        {

        }

        /// <summary>
        /// The writer is obtained for the given file type and stream, with this handler passed
        /// along. The parameterless constructor leaves writer unset, so only this constructor
        /// supports Document, Invoice and Total.
        /// </summary>
        public Pain008Handler(string fileType, Stream stream)
        {
            fs = stream;
            writer = WriterFactory.GetWriterDirectDebit(fileType, fs, this, null) as IDirectDebitCallbacks;
        }

        /// <summary>
        /// Resets Pain008Identifiers, so Document must come before Invoice. It then adds the name
        /// and text of the element reached by taking the first child three times from the
        /// identifier XML, as "Name\nvalue\n".
        /// </summary>
        public void Document(DirectDebitDocument d, byte[] data)
        {
            Pain008Identifiers = "";
            writer.Document(d, data);

            XmlDocument docXml = new XmlDocument();
            docXml.LoadXml(d.Identifier);

            string field = docXml.FirstChild.FirstChild.FirstChild.Name;
            string fieldValue = docXml.FirstChild.FirstChild.FirstChild.InnerText;

            Pain008Identifiers += field + "\n" + fieldValue + "\n";
        }
        /// <summary>
        /// Appends three name/value pairs per transaction: the first and last elements at the same
        /// depth of its identifier XML, then the end-to-end id, for example "EndToEndId\nE2E-1\n".
        /// </summary>
        public void Invoice(TransactionDirectDebit t, byte[] data)
        {
            writer.Invoice(t, data);

            XmlDocument transXml = new XmlDocument();
            transXml.LoadXml(t.Identifier);
            string field1 = transXml.FirstChild.FirstChild.FirstChild.Name;
            string fieldValue1 = transXml.FirstChild.FirstChild.FirstChild.InnerText;

            string field2 = transXml.FirstChild.FirstChild.LastChild.Name;
            string fieldValue2 = transXml.FirstChild.FirstChild.LastChild.InnerText;

            Pain008Identifiers += field1 + "\n" + fieldValue1 + "\n";
            Pain008Identifiers += field2 + "\n" + fieldValue2 + "\n";

            Pain008Identifiers += "EndToEndId\n" + t.EndToEndId + "\n";

        }
        public void Total(Total t, byte[] data)
        {
            writer.Total(t, data);
        }

        public void Batch(DirectDebitBatchInformation b, byte[] data)
        {
        }

        public string BatchId()
        {
            return "";
        }

        public string LsvId(LsvType targetType = default(LsvType), string oldId = null)
        {
            return string.Empty;
        }
        #region "IFileStatistics Member"
        public void EndOfFile(List<Sellaza.Welletro.DocumentHandler.DataContracts.Error> errorList = null)
        {
        }
        #endregion

    }

}
