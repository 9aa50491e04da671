using System;
using System.IO;
using System.Text;
using System.Xml.Linq;

using Sellaza.Welletro.DocumentHandler.Statements;
using Sellaza.Welletro.DocumentHandler.Schemas;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.Common.Constants;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// This internal class implements the reading, validating and callbacks for camt054 documents.
    /// </summary>
    internal class Camt054Reader : Camt05xReader
    {
        /// <summary>
        /// Create a Camt054 reader which calls back to the given callback handler.
        /// </summary>
        public Camt054Reader(IStatementCallbacks cb)
              : base(cb, "Camt054", "BkToCstmrDbtCdtNtfctn", "Ntfctn", "AddtlNtfctnInf")
        {            
        }

        /// <summary>
        /// Validate the given input stream and return the found namespace and version
        /// </summary>
        protected override SchemaHelper.NamespaceAndVersion ValidateSchema(Stream input)
        {
            return SchemaHelper.Validate(input, FileFormat.Camt054, checkOnlyLatestVersion: false);
        }

        /// <summary>
        /// Callback for startnode, all except the list of transactions
        /// </summary>
        protected override void ElementCallback(XElement xElem, AccountStatement elem)
        {
            // Without a callback object the notification is skipped entirely.
            if (callbacks == null) return;

            // The copy keeps the source element whole; only the copy loses its entries.
            var xElemCopy = new XElement(xElem);
            xElemCopy.Descendants("Ntry").Remove();

            try
            {
                // The bytes hold the notification header without its entries, encoded with the
                // system ANSI code page.
                callbacks.CreditDebitNotification(elem, Encoding.Default.GetBytes(xElemCopy.ToString()));
            }
            catch (Exception ex)
            {
                // The exception thrown by the handler is wrapped in CallbackException.
                throw new CallbackException(ex);
            }
        }

    }
}
