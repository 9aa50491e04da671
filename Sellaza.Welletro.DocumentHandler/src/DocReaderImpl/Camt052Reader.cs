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
    /// Reader for Camt052 documents. Implementation of the CAMT.052 specifics.
    /// Reads Camt052 documents, validates them, calls back for the individual data items.
    /// </summary>
    internal class Camt052Reader : Camt05xReader
    {
        /// <summary>
        /// Create an Camt052Reader
        /// </summary>
        public Camt052Reader(IStatementCallbacks cb)
            : base(cb, "Camt052", "BkToCstmrAcctRpt", "Rpt", "AddtlRptInf")
        {            
        }

        /// <summary>
        /// Validate the given stream
        /// </summary>
        protected override SchemaHelper.NamespaceAndVersion ValidateSchema(Stream input)
        {
             // Schema validation runs without debug output.
             return SchemaHelper.Validate(input, FileFormat.Camt052, checkOnlyLatestVersion: false);
        }

        /// <summary>
        /// This callback copies everything but the list of transactions
        /// </summary>
        protected override void ElementCallback(XElement xElem, AccountStatement elem)
        {
            // With no callback object, nothing is copied or emitted.
            if (callbacks == null) return;
            // The element is copied so that removing entries leaves the source tree intact for the
            // later per-entry processing.
            var xElemCopy = new XElement(xElem);
            // The match is on the local name "Ntry" with no namespace, so namespaced entries will
            // only match if the document has no default namespace.
            xElemCopy.Descendants("Ntry").Remove();

            try
            {
                // Encoding.Default is the system ANSI code page on .NET Framework, so characters
                // outside that code page can be lost in these bytes.
                callbacks.AccountReport(elem, Encoding.Default.GetBytes(xElemCopy.ToString()));
            }
            catch (Exception ex)
            {
                // Callback failures are wrapped so the caller can tell them apart from parsing or
                // validation errors.
                throw new CallbackException(ex);
            }
        }
    }
}
