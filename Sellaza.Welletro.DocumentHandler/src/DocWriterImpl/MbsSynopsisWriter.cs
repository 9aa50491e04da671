/*
 * Builds an XML synopsis in the EBZ namespace that summarises a group of ISO 20022 files, and
 * returns it as an in-memory stream. GetMbsSynopsisUnsigned first builds the element skeleton. It
 * then hashes every file with SHA-256 into a cumulative hash and a 10-digit reference code, and
 * has each file parsed by a reader that reports to one shared ImportHandler. ImportHandler appends
 * a section per document and a detail entry per batch under EBZCore, and keeps the section count,
 * transaction count and control sum that the caller then writes into the trailer. Signature
 * entries are added last, and every element is moved into the EBZ namespace just before saving.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;
using System.IO;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using Sellaza.Welletro.DocumentHandler.DirectDebits;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DocReaderImpl;
using Sellaza.Welletro.Common.Constants;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// Every call to GetMbsSynopsisUnsigned reassigns the instance fields below, so two concurrent
    /// calls on one instance would overwrite each other's tree.
    /// </summary>
    public class MbsSynopsisWriter
    {
        /// <summary>
        /// Returned to the caller at the end of GetMbsSynopsisUnsigned, rewound to position 0.
        /// </summary>
        System.IO.MemoryStream output;

        XDocument doc;
        XElement root;
        XElement frame;
        XElement grpHdr;
        XElement ebzCore;
        XElement ebzHdr;
        XElement ebzTrlr;
        /// <summary>
        /// Holds one AddtlSgntrInf child per signature info, and is attached to the frame only when
        /// at least one signature info is given.
        /// </summary>
        XElement xmldSig;

        /// <summary>
        /// Default namespace that FixNameSpace later applies to every descendant of the root.
        /// </summary>
        XNamespace xmlns;

        /// <summary>
        /// One generator shared by all RandomString calls, used for the MsgId suffix and the EbzId.
        /// </summary>
        System.Random rand = new Random();


        public MbsSynopsisWriter()
        {




        }

        #region Private Methods
        /// <summary>
        /// Preconditions: docList must be non-null and non-empty, BankComputerName and SystemName
        /// must be set, and every signature info needs an Id, a DisposerName and a DisposerNumber.
        /// Each failed check throws a plain Exception, and no stream is returned.
        /// </summary>
        public System.IO.Stream GetMbsSynopsisUnsigned(List<System.IO.Stream> docList, MbsSynopsisParameter param)
        {
            this.output = new System.IO.MemoryStream();

            string hashval = string.Empty;
            string refcd = string.Empty;

            XElement child;

            FileChecker checker = new FileChecker();


            doc = new XDocument();
            doc.Declaration = new XDeclaration("1.0", "UTF-8", "yes");


            XNamespace ns = XNamespace.Get("http://www.stuzza.at/MBS/V7.0.04/EBZ");
            XNamespace ns2 = XNamespace.Get("http://www.w3.org/2000/09/xmldsig#");

            XNamespace xsi = XNamespace.Get("http://www.w3.org/2001/XMLSchema-instance");
            // The schemaLocation value pairs the namespace URI with the schema file name,
            // separated by a space, as xsi:schemaLocation expects.
            XNamespace schemaLocation = XNamespace.Get("http://www.stuzza.at/MBS/V7.0.04/EBZ MBS.EBZ.V7004.xsd");

            this.xmlns = ns;


            // root element (default namespace)
            root = new XElement(this.xmlns + "Document");

            // namespace prefix(es)
            root.Add(new XAttribute(XNamespace.Xmlns + "ds", ns2));
            root.Add(new XAttribute(XNamespace.Xmlns + "xsi", xsi));

            root.Add(new XAttribute(xsi + "schemaLocation", schemaLocation));



            doc.Add(root);


            // These elements are created without a namespace; FixNameSpace moves them into the EBZ
            // namespace at the end, so that they serialize under the root's default namespace.
            frame = new XElement("MBS_Electronic_Synopsis");
            grpHdr = new XElement("GrpHdr");
            ebzCore = new XElement("EBZCore");
            ebzHdr = new XElement("EbzHdr");
            ebzTrlr = new XElement("EbzTrlr");

            xmldSig = new XElement("XMLDSig");

            frame.Add(grpHdr);
            frame.Add(ebzCore);

            ebzCore.Add(ebzHdr);
            ebzCore.Add(ebzTrlr);

            if (param.SignatureInfos != null && param.SignatureInfos.Any())
            {
                frame.Add(xmldSig);
            }


            root.Add(frame);




            // This check runs only after the skeleton is built, but it still runs before any
            // hashing or reading.
            if (docList == null || !docList.Any())
            {
                throw new Exception("The list of documents cannot be empty");
            }


            List<string> hashList = null;
            // hashval receives the cumulative SHA-256 as 64 uppercase hex characters, and refcd
            // receives the 10-digit code derived from its last 8 hex digits. They feed HashVal in
            // the header and RefCd in the trailer.
            CalculateHashesForGroupOfFiles(docList.ToArrayList(), out hashList, out hashval, out refcd);


            // MsgId: For control
            grpHdr.Add(new XElement("MsgId", DateTime.Now.ToString("yyyyMMddhhmmssff") + this.RandomString(15)));


            // The "s" format gives the sortable local date and time with no offset. EbzId is 16
            // random characters from RandomString.
            ebzHdr.Add(new XElement("CreDtTm", DateTime.Now.ToString("s")));
            ebzHdr.Add(new XElement("EbzId", this.RandomString(16)));
            ebzHdr.Add(new XElement("HashVal", hashval));

            // Both names are mandatory header fields and are passed through Cut(35).
            if (string.IsNullOrEmpty(param.BankComputerName))
            {
                throw new Exception("Bank computer name cannot be empty");
            }
            ebzHdr.Add(new XElement("InstnNm", param.BankComputerName.Cut(35)));

            if (string.IsNullOrEmpty(param.SystemName))
            {
                throw new Exception("Systemname cannot be empty");
            }
            ebzHdr.Add(new XElement("OrgSystm", param.SystemName.Cut(35)));


            // CstmrNm is written only when at least one of the two names is set, and each child
            // appears only if its own value is non-empty.
            if (!string.IsNullOrEmpty(param.CompanyName) || !string.IsNullOrEmpty(param.Person))
            {
                child = new XElement("CstmrNm");

                if (!string.IsNullOrEmpty(param.CompanyName))
                {
                    child.Add(new XElement("CpnyNm", param.CompanyName.Cut(35)));
                }
                if (!string.IsNullOrEmpty(param.Person))
                {
                    child.Add(new XElement("Prsn", param.Person.Cut(35)));
                }

                ebzHdr.Add(child);
            }



            // A single handler serves every file, so section numbers, transaction counts and the
            // control sum run across the whole group rather than per file.
            ImportHandler callback = new ImportHandler(ebzCore);

            // Read the stream for the callbacks
            foreach (var s in docList)
            {

                // Only ACMT007 and PAIN008 files pass; any other detected format throws before its
                // stream is read.
                var ft = checker.GetFileType(s);


                if (ft.Format != Sellaza.Welletro.Common.Constants.FileFormat.ISO20022_ACMT007_XML &&
                                 ft.Format != Sellaza.Welletro.Common.Constants.FileFormat.ISO20022_PAIN008_XML)
                {
                    throw new Exception(string.Format("Not supported file type. [{0}]", ft.Format));
                }


                // The reader drives the handler's callbacks (Document, Batch, Total and so on),
                // which append sections to ebzCore.
                var reader = Sellaza.Welletro.DocumentHandler.DocReaderImpl.ReaderFactory.GetReader(ft, callback);

                reader.ReadStream(s);

            }




            // Total
            ebzTrlr.Add(new XElement("NbOfSctns", callback.SctnsCount.ToString()));
            // Example: two files whose handler totals are 100.50 with 3 transactions and 20.00
            // with 1 give NbOfSctns 2, TtlNbOfTxs 4 and a CtrlSum of 120.50 before formatting.
            ebzTrlr.Add(new XElement("RefCd", refcd));
            ebzTrlr.Add(new XElement("TtlNbOfTxs", callback.TrxCount.ToString()));
            ebzTrlr.Add(new XElement("CtrlSum", callback.CtrlSum.ToStringWithPoint(2)));



            // Signature entries are checked one at a time, so an invalid entry throws after the
            // earlier ones are already in xmldSig.
            if (param.SignatureInfos != null)
            {
                foreach (var sigInf in param.SignatureInfos)
                {
                    if (string.IsNullOrEmpty(sigInf.Id))
                    {
                        throw new Exception("Id for the signature info cannot be empty");
                    }

                    child = new XElement("AddtlSgntrInf", new XAttribute("Id", sigInf.Id));

                    if (string.IsNullOrEmpty(sigInf.DisposerName) || string.IsNullOrEmpty(sigInf.DisposerNumber))
                    {
                        throw new Exception("Name or number of signature info cannot be empty");
                    }


                    var dspsr = new XElement("Dspsr");
                    dspsr.Add(new XElement("DspsrNm", sigInf.DisposerName.Cut(35)));
                    dspsr.Add(new XElement("DspsrNbr", sigInf.DisposerNumber.Cut(35)));

                    child.Add(dspsr);

                    xmldSig.Add(child);

                }

            }


            // add Namespace so that earlier added text/time... get this Namespace
            foreach (XElement x in root.Descendants())
            {
                // Without this step, the unqualified children would be written with xmlns="" and
                // fall outside the default namespace.
                FixNameSpace(x, this.xmlns);
            }


            // The writer is flushed but not disposed, because disposing a StreamWriter also closes
            // the MemoryStream that is being returned.
            StreamWriter sw = new StreamWriter(this.output);
            doc.Save(sw, SaveOptions.DisableFormatting);
            sw.Flush();
            // Rewinding lets the caller read the XML from the start.
            this.output.Seek(0, SeekOrigin.Begin);

            return this.output;
        }


        // Add namespace on each element
        private void FixNameSpace(XElement e, XNamespace ns)
        {

            // A null namespace leaves the element as it is.
            if (ns == null)
            {
                return;
            }

            // Only the element name changes; attributes such as Id, CCy and Ccy stay unqualified.
            e.Name = ns + e.Name.LocalName;

            // Descendants already covers the whole subtree, and the caller also visits every
            // descendant, so elements are renamed more than once; assigning the same namespace
            // again gives the same name.
            foreach (XElement x in e.Descendants())
            {
                FixNameSpace(x, ns);
            }
        }



        private string RandomString(int length)
        {
            // Each character is drawn independently from the 36 uppercase letters and digits; for
            // example, length 15 gives the 15-character MsgId suffix.
            return new string(Enumerable.Range(0, length).Select(x => "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789"[rand.Next(0, "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789".Length)]).ToArray());
        }





        /// <summary>
        /// Each hash byte becomes two uppercase hex digits, so the 32-byte digest yields 64
        /// characters. Any failure is rethrown wrapped, so the method returns true or throws.
        /// </summary>
        private static bool CalculateSha256Hash(byte[] inputFile, out byte[] hashValueBytes, out string hashValueString)
        {
            hashValueBytes = null;
            hashValueString = null;
            bool isSucceeded = false;

            try
            {
                var sha256 = SHA256.Create();
                hashValueBytes = sha256.ComputeHash(inputFile);

                StringBuilder sb = new StringBuilder();
                if (hashValueBytes != null)
                {
                    for (int i = 0; i < hashValueBytes.Length; i++)
                    {
                        sb.Append(string.Format("{0:X2}", hashValueBytes[i]));
                    }
                }
                hashValueString = sb.ToString();

                isSucceeded = true;
            }
            catch (System.Exception ex)
            {
                isSucceeded = false;

                throw new System.Exception("Calculating HashValue failed!", ex);
            }

            return isSucceeded;
        }

        /// <summary>
        /// Per-file hex hashes are collected in list order, and the raw digests feed the cumulative
        /// hash, from which the 10-digit code is taken.
        /// </summary>
        private static bool CalculateHashesForGroupOfFiles(List<byte[]> filesBytes, out List<string> listOfIndividualHashes, out string CumulativeHash, out string Last10DecimalDigitsOfCumulativeHash)
        {
            bool isSucceeded = false;
            listOfIndividualHashes = new List<string>();
            CumulativeHash = "";
            Last10DecimalDigitsOfCumulativeHash = "";

            try
            {
                List<byte[]> listOfByteArray = new List<byte[]>();
                foreach (var fileBytes in filesBytes)
                {
                    string hexHash = null;
                    byte[] hashValueBytes = null;

                    // Example: three files give three 64-character hex strings and three 32-byte
                    // digests.
                    CalculateSha256Hash(fileBytes, out hashValueBytes, out hexHash);
                    listOfIndividualHashes.Add(hexHash);
                    listOfByteArray.Add(hashValueBytes);
                }

                CalculateCumulativeSha256Hash(listOfByteArray, out CumulativeHash);
                CalculateLast10DigitalDIgitsOfCumulativeHash(CumulativeHash, out Last10DecimalDigitsOfCumulativeHash);

                isSucceeded = true;
            }
            catch (System.Exception ex)
            {
                isSucceeded = false;

                throw new System.Exception("Calculating HashValue failed!", ex);
            }

            return isSucceeded;
        }

        /// <summary>
        /// The raw 32-byte digests, not their hex text, are concatenated in list order and hashed
        /// again. Reordering the files therefore changes the cumulative hash, and three files mean
        /// 96 bytes are hashed.
        /// </summary>
        private static bool CalculateCumulativeSha256Hash(List<byte[]> filesBytes, out string CumulativeHash)
        {
            bool isSucceeded = false;
            CumulativeHash = "";

            try
            {
                MemoryStream ms = new MemoryStream();

                foreach (var byteFile in filesBytes)
                {
                    ms.Write(byteFile, 0, byteFile.Length);
                }

                var cumulativeBytes = ms.ToArray();
                ms.Close();

                byte[] hashValueBytes = null;
                CalculateSha256Hash(cumulativeBytes, out hashValueBytes, out CumulativeHash);
            }
            catch (System.Exception ex)
            {
                isSucceeded = false;

                throw new System.Exception("Calculating HashValue failed!", ex);
            }

            return isSucceeded;
        }

        /// <summary>
        /// The last 8 hex digits are read as an unsigned 32-bit number and zero-padded to 10
        /// decimal digits. For example, "000000FF" gives 255, which becomes "0000000255", and the
        /// maximum FFFFFFFF gives 4294967295, so the result is always exactly 10 digits. If the
        /// input is shorter than 8 characters, the output stays empty.
        /// </summary>
        private static bool CalculateLast10DigitalDIgitsOfCumulativeHash(string CumulativeHash, out string Last10DecimalDigitsOfCumulativeHash)
        {
            bool isSucceeded = false;
            Last10DecimalDigitsOfCumulativeHash = "";

            try
            {
                if (!string.IsNullOrEmpty(CumulativeHash) && CumulativeHash.Length >= 8)
                {
                    int startIndex = CumulativeHash.Length - 8;

                    UInt32 tempValue = Convert.ToUInt32(CumulativeHash.Substring(startIndex, 8), 16);

                    Last10DecimalDigitsOfCumulativeHash = string.Format("{0:0000000000}", tempValue);

                    isSucceeded = true;
                }
            }
            catch (System.Exception ex)
            {
                isSucceeded = false;

                throw new System.Exception("Calculating HashValue failed!", ex);
            }

            return isSucceeded;
        }


        /// <summary>
        /// Collects reader callbacks into EBZ sections. Each file must report Document before its
        /// Batch and Total calls, because those calls write into the section that Document creates.
        /// </summary>
        internal class ImportHandler : IPaymentCallbacks, IDirectDebitCallbacks
        {
            public int SctnsCount { get; set; }
            public int TrxCount { get; set; }
            public decimal CtrlSum { get; set; }


            /// <summary>
            /// A section's first batch gets SeqNb 000001, because CreateSectionHeader resets this
            /// counter to 0.
            /// </summary>
            int seqNbr;					// Counts batches within one section

            XElement xElemParent;
            /// <summary>
            /// The current EbzSctns element, which stays null until the first Document callback; a
            /// Batch or Total before that would throw NullReferenceException.
            /// </summary>
            XElement xElemEbzSctns;
            XElement xOrderType;

            public ImportHandler(XElement parent)
            {
                this.SctnsCount = 0;
                this.TrxCount = 0;
                this.CtrlSum = 0;
                this.xElemParent = parent;
            }
            #region Credit Transfers

            /// <summary>
            /// The document identifier is deserialized only to get its MsgId, which becomes the
            /// section's Ref.
            /// </summary>
            public void Document(PaymentDocument d, byte[] data)
            {
                IdentifierPainDocument tmp = new IdentifierPainDocument();
                tmp.Deserialize(d.Identifier);

                this.CreateSectionHeader("SEPA-ÜBERWEISUNG", tmp.MsgId);
            }

            public void Batch(PaymentBatchInformation b, byte[] data)
            {
                seqNbr++;

                XElement gSctn;

                gSctn = new XElement("SctnDtls");
                this.xElemEbzSctns.Add(gSctn);


                gSctn.Add(new XElement("SeqNb", seqNbr.ToString("000000")));
                gSctn.Add(new XElement("OrdrTpSpcfc", "SCT"));

                var account = new XElement("Acct");
                account.Add(new XAttribute("CCy", string.IsNullOrEmpty(b.DebitorAccountCurrency) ? "N/A" : b.DebitorAccountCurrency));
                account.Add(new XElement("IBAN", b.DebitorAccount));
                gSctn.Add(account);

                // BtchRef keeps at most the first 16 characters; a 20-character
                // PaymentInformationId loses its last 4.
                gSctn.Add(new XElement("BtchRef", b.PaymentInformationId.Length > 16 ? b.PaymentInformationId.Substring(0, 16) : b.PaymentInformationId));

                // The batch sum is always tagged EUR, while the account currency comes from the
                // batch, or "N/A" when it is empty.
                var btchSum = new XElement("BtchSum", b.CalcTotalAmount.ToStringWithPoint(2));
                btchSum.Add(new XAttribute("Ccy", "EUR"));
                gSctn.Add(btchSum);

                gSctn.Add(new XElement("ExctnDt", b.ExecutionDate.ToString("yyyy-MM-dd")));
                gSctn.Add(new XElement("NbOfTxs", b.CalcNumberOfTrx.ToString()));

            }

            /// <summary>
            /// Per-transaction callbacks add nothing here; transaction counts come from Total and
            /// from each batch's CalcNumberOfTrx.
            /// </summary>
            public void Payment(Transaction t, byte[] data, bool? isSepa = null)
            {

            }



            public void PcPayment(Transaction t, byte[] data)
            {

            }

            public void ChIntPayment(Transaction t, PaymentCountry c, byte[] data)
            {

            }

            public void EsrPayment(Transaction t, byte[] data)
            {

            }

            public void IntPaymentSepa(Transaction t, byte[] data)
            {

            }

            public void MoneyOrder(Transaction t, byte[] data)
            {

            }

            public void ChequeOrder(Transaction t, byte[] data)
            {

            }

            #endregion

            #region Direct Debits

            public void Document(DirectDebitDocument d, byte[] data)
            {

                IdentifierPainDocument tmp = new IdentifierPainDocument();
                tmp.Deserialize(d.Identifier);

                this.CreateSectionHeader("SEPA-LASTSCHRIFT", tmp.MsgId);
            }

            public void Batch(DirectDebitBatchInformation b, byte[] data)
            {

                seqNbr++;



                XElement gSctn;


                gSctn = new XElement("SctnDtls");
                this.xElemEbzSctns.Add(gSctn);


                gSctn.Add(new XElement("SeqNb", seqNbr.ToString("000000")));

                // A missing local instrument aborts the whole synopsis.
                if (b.LocalInstrument == null)
                {
                    throw new Exception("Local instrument cannot be emtpy");
                }


                // The enum description is compared, not the enum value. Only CORE, COR1 and B2B
                // pass.
                var localInstrumentType = b.LocalInstrument.Code.GetEnumDescription();
                if (localInstrumentType != "CORE" && localInstrumentType != "COR1" && localInstrumentType != "B2B")
                {
                    throw new Exception($"Local instrument allows only 'CORE' or 'BZB'. [{localInstrumentType}]");
                }


                // CORE and COR1 are both written as "COR", while B2B is kept as it is.
                if (localInstrumentType.StartsWith("COR"))
                {
                    localInstrumentType = "COR";
                }


                gSctn.Add(new XElement("OrdrTpSpcfc", localInstrumentType));

                var account = new XElement("Acct");
                account.Add(new XAttribute("CCy", string.IsNullOrEmpty(b.CreditorAccountCurrency) ? "N/A" : b.CreditorAccountCurrency));
                account.Add(new XElement("IBAN", b.CreditorAccount));
                gSctn.Add(account);

                gSctn.Add(new XElement("BtchRef", b.PaymentInformationId.Length > 16 ? b.PaymentInformationId.Substring(0, 16) : b.PaymentInformationId));

                var btchSum = new XElement("BtchSum", b.CalcTotalAmount.ToStringWithPoint(2));
                btchSum.Add(new XAttribute("Ccy", "EUR"));
                gSctn.Add(btchSum);

                // Direct debits use the requested collection date, whereas credit transfers use
                // the execution date.
                gSctn.Add(new XElement("ExctnDt", b.RequestedCollectionDate.ToString("yyyy-MM-dd")));
                gSctn.Add(new XElement("NbOfTxs", b.CalcNumberOfTrx.ToString()));
            }

            public void Invoice(TransactionDirectDebit t, byte[] data)
            {

            }
            #endregion

            #region Both Debits and Credits Methods


            /// <summary>
            /// Opens a new EbzSctns under EBZCore for each document read and bumps the running
            /// section count. Batches and the checksum that follow attach to this section.
            /// </summary>
            private void CreateSectionHeader(string headerType, string reference)
            {
                seqNbr = 0;

                this.xElemEbzSctns = new XElement("EbzSctns");
                this.xElemParent.Add(this.xElemEbzSctns);

                XElement xSctnHd = new XElement("SctnHdr");
                this.xElemEbzSctns.Add(xSctnHd);
                this.SctnsCount++;
                this.xOrderType = new XElement("OrdrTpGnrl");

                // The section number is zero-padded to three digits, so the first section is
                // "001".
                xSctnHd.Add(new XElement("SctnNb", this.SctnsCount.ToString("000")));
                xSctnHd.Add(this.xOrderType);

                this.xOrderType.Value = headerType;
                xSctnHd.Add(new XElement("Ref", reference.Cut(35)));
            }

            /// <summary>
            /// Writes the file's total into the current section as ChckSum and adds that total and
            /// its transaction count to the running values used for the trailer.
            /// </summary>
            public void Total(Total t, byte[] data)
            {
                this.xElemEbzSctns.Add(new XElement("ChckSum", t.TotalAmount.ToStringWithPoint(2)));
                this.CtrlSum += t.TotalAmount;
                this.TrxCount += t.NumberOfTransactions;
            }

            public void EndOfFile(List<Error> errorList = null)
            {
            }

            #endregion



        }
        #endregion
    }
}
