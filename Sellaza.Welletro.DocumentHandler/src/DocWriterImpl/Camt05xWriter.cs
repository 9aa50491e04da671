/*
 * Builds an ISO 20022 camt.053.001.02 bank-to-customer statement as XML from statement callbacks
 * and saves it to a caller-supplied stream. The constructor prepares a fixed skeleton of Document,
 * BkToCstmrStmt, GrpHdr and Stmt. Document then fills GrpHdr, Statement fills Stmt, each Movement
 * appends an Ntry to Stmt, and MovementDetails adds NtryDtls to the Ntry appended last. Child
 * elements are created without a namespace, and EndOfFile moves them all into the camt namespace
 * before saving, so it must be the last call.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Statements;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    public class Camt05xWriter : IWriter, IStatementCallbacks
    {
        private readonly XDocument doc;
        /// <summary>
        /// Elements of the skeleton built in the constructor; every statement field, balance and
        /// entry goes into the single Stmt element.
        /// </summary>
        private readonly XElement root, frame, grpHdr, statement;
        /// <summary>
        /// Most recent Ntry returned by Movement. MovementDetails writes into it, so a Movement
        /// must come before its details.
        /// </summary>
        private XElement entry;

        private readonly XNamespace xmlns;

        private readonly Stream output;

        private AccountStatement curAccStmt;

        private IStatementInfo callback;

        
        public Camt05xWriter(Stream output, IStatementInfo cb)
        {
            this.output = output;
            callback = cb;

            doc = new XDocument { Declaration = new XDeclaration("1.0", "UTF-8", "yes") };

            xmlns = XNamespace.Get("urn:iso:std:iso:20022:tech:xsd:camt.053.001.02");

            var xmlns_xsi = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");
            // The schemaLocation value pairs the namespace URI with the schema file name,
            // separated by a space, as xsi:schemaLocation expects.
            var xsi_schma = XNamespace.Get("urn:iso:std:iso:20022:tech:xsd:camt.053.001.02 camt.053.001.02.xsd");

            root = new XElement(xmlns + "Document");
            root.Add(new XAttribute(XNamespace.Xmlns + "xsi", xmlns_xsi));
            root.Add(new XAttribute(xmlns_xsi + "schemaLocation", xsi_schma));
        
            doc.Add(root);

            frame = new XElement("BkToCstmrStmt");

            grpHdr = new XElement("GrpHdr");
            statement = new XElement("Stmt");

            frame.Add(grpHdr);
            frame.Add(statement);

            root.Add(frame);            
        }

        /// <summary>
        /// Gives the element and its whole subtree the namespace ns while keeping each local name.
        /// A null namespace leaves the tree untouched.
        /// </summary>
        private void FixNameSpace(XElement e, XNamespace ns)
        {

            // Recursive
            if (ns == null) return;
            e.Name = ns + e.Name.LocalName;
            foreach (XElement ie in e.Descendants())
                FixNameSpace(ie, ns);
        }

        public void Document(StatementDocument doc, byte[] header, byte[] trailer)
        {
           
            if (doc.Identifier.IsNullOrWhiteSpace())
            { throw new Exception("Message ID cannot be empty."); }
            grpHdr.Add(new XElement("MsgId", doc.Identifier));
           
            // A missing creation time is replaced by the current local time on the caller's
            // object. The "s" format writes it as a sortable date-time with no offset.
            if (doc.CreatedAt == null || doc.CreatedAt == DateTime.MinValue)
            { doc.CreatedAt = DateTime.Now; }

            grpHdr.Add(new XElement("CreDtTm", doc.CreatedAt.ToString("s")));

            // Pages are numbered from 1, and LastPgInd is always written as the text true or
            // false.
            if (doc.PageNumber < 1) { throw new Exception ("Page number must be greater then 0"); }
            XElement mp = new XElement("MsgPgntn");            
            mp.Add(new XElement("PgNb", doc.PageNumber.ToString()));
            if(doc.IsLastPage) mp.Add(new XElement("LastPgInd", "true"));
            else mp.Add(new XElement("LastPgInd", "false"));
            grpHdr.Add(mp);
        }

        public void Statement(AccountStatement accStat, byte[] data)
        {
            curAccStmt = accStat;


            if (accStat.Id.IsNullOrWhiteSpace())
            { throw new Exception("Account statement ID cannot be empty."); }
            statement.Add(new XElement("Id", accStat.Id));

            if (!accStat.ElectronicSequenceNumber.IsNullOrWhiteSpace())
            { statement.Add(new XElement("ElctrncSeqNb", accStat.ElectronicSequenceNumber)); }

            // Fills in a missing creation time on the caller's statement object itself before
            // writing it.
            if (accStat.CreatedAt == DateTime.MinValue)
            { accStat.CreatedAt = DateTime.Now; }
            statement.Add(new XElement("CreDtTm", accStat.CreatedAt.ToString("s")));

            Iso20022Writer.WriteAccount("Acct", accStat.Acc, statement);

            foreach (Balance b in accStat.Balances)
                Iso20022Writer.WriteBalance("Bal", b, statement);

        }

        public void Movement(Movement mov, byte[] data)
        {
            entry = Iso20022Writer.WriteEntry("Ntry", mov, statement, curAccStmt);
        }

        public void MovementDetails(MovementDetails movDetail, byte[] data)
        {
            XElement EntryDetails = new XElement("NtryDtls");

            // NtryDtls must come before AddtlNtryInf inside an entry, so it is inserted before
            // that element when the entry already has one and appended otherwise.
            XElement AdditEntryInf=entry.Element("AddtlNtryInf");

            if (AdditEntryInf != null)
            {
                AdditEntryInf.AddBeforeSelf(EntryDetails);
            }
            else
            {
                entry.Add(EntryDetails);
            }

            


            // A detail with only batch data has no transaction details to write.
            if (movDetail.TrxDetails != null)
                foreach (TransactionDetails td in movDetail.TrxDetails)
                    Iso20022Writer.WriteTransactionDetails("TxDtls", td, EntryDetails);
        }

        /// <summary>
        /// Reports and notifications produce no output in this writer; only statements are written.
        /// </summary>
        public void AccountReport(AccountStatement rpt, byte[] data)
        {
            
        }

        public void CreditDebitNotification(AccountStatement n, byte[] data)
        {
            
        }

        public int BcNrFromSwift(string swift)
        {
            return 0;
        }

        /// <summary>
        /// Moves every element into the camt namespace, saves the document without indentation, and
        /// rewinds the output to its start so the caller can read it. The rewind needs a seekable
        /// stream.
        /// </summary>
        public void EndOfFile(List<Error> errorList = null)
        {
            
            foreach (XElement e in root.Descendants())
                FixNameSpace(e, xmlns);

            StreamWriter strWriter = new StreamWriter(output);
            doc.Save(strWriter, SaveOptions.DisableFormatting);

            output.Seek(0, SeekOrigin.Begin);
        }

        public Attachment FindPictureByReference(string reference, string[] extensions)
        {
            return null;
        }


    }
}
