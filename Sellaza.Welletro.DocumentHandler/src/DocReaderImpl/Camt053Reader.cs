/*
 * Reads CAMT.053 bank statements by giving the shared Camt05xReader base its root, statement and
 * additional-info element names, plus a CAMT.053 schema check and a per-statement callback.
 * ElementCallback passes each statement's XML, without its entries, to the registered callbacks as
 * bytes.
 */
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Schemas;
using Sellaza.Welletro.DocumentHandler.Statements;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Linq;
using System.Xml.Schema;

namespace Sellaza.Welletro.DocumentHandler.DocReaderImpl
{
    /// <summary>
    /// CAMT.053.001.02 Bank to Customer Statement
    /// </summary>
    class Camt053Reader : Camt05xReader
    {
        public Camt053Reader(IStatementCallbacks cb)
            : base(cb, 
                   "Camt053", 
                   "BkToCstmrStmt",     // Bank- to Customer start element
                   "Stmt",              // Statement 
                   "AddtlStmtInf")      // Additional statement information
        {
        }

        protected override SchemaHelper.NamespaceAndVersion ValidateSchema(Stream input)
        {
            return SchemaHelper.Validate(input, FileFormat.Camt053, false);
        }

        protected override void ElementCallback(XElement xElem, AccountStatement elem)
        {
            // With no callbacks registered, the element is ignored.
            if (callbacks != null)
            {
                // Copies the element so that removing entries leaves the element the caller holds
                // unchanged.
                var stmt = new XElement(xElem);
                stmt.Descendants("Ntry").Remove();
                try
                {
                    // The serialized XML is encoded with Encoding.Default, so the bytes depend on
                    // the runtime's default encoding.
                    callbacks.Statement(elem, Encoding.Default.GetBytes(stmt.ToString()));
                }
                catch (Exception exc)
                {
                    // Any exception thrown by the callback is rethrown wrapped in
                    // CallbackException.
                    throw new CallbackException(exc);
                }
            }

        }
    }
}
