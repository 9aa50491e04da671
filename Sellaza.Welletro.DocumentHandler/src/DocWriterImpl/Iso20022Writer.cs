/*
 * Builds ISO 20022 XML messages with LINQ to XML and writes them to a stream. An instance made
 * with the protected constructor holds a Document root with an xsi schema location, a frame
 * element named by the caller and an empty GrpHdr inside it; the tree is then filled through the
 * static Write helpers, and WriteOutputStream serializes it with a hand-written XML declaration
 * and rewinds the stream. Most helpers build one child element from a data-contract object,
 * convert and truncate its text, and add it to the given parent only when it ended up with
 * content, so null or blank input mostly produces no element. Party identifications and payment
 * information are rendered through the visitor interfaces the class implements, using instances
 * made by the parameterless constructor. Some helpers write cleaned or defaulted values back into
 * the objects they are given, so callers see those changes afterwards.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Linq;

using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Resources;
using Sellaza.Welletro.DocumentHandler.Schemas;
using System.Xml.XPath;
using System.Xml.Schema;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    /// <summary>
    /// Default ISO 20022 Writer.
    /// </summary>
    internal class Iso20022Writer : IWriter,
                                    IPartyIdentificationVisitor<XElement, XElement>,
                                    IPaymentInformationVisitor<XElement, int> // Max Length

    {
        /// <summary>
        /// The whole message tree; it exists only on instances built by the protected constructor
        /// and stays null for visitor instances.
        /// </summary>
        protected readonly XDocument doc;
        /// <summary>
        /// The Document element in the schema namespace, carrying the xsi prefix declaration and
        /// the schemaLocation attribute.
        /// </summary>
        protected readonly XElement root;
        /// <summary>
        /// The message body element directly under root. It is created without a namespace, so
        /// FixNameSpace has to move it and its subtree into xmlns before the output is valid
        /// against the schema.
        /// </summary>
        protected readonly XElement frame;
        /// <summary>
        /// Group header, always the first child of frame because it is added before anything else
        /// can be.
        /// </summary>
        protected readonly XElement grpHdr;
        /// <summary>
        /// Namespace taken from the schema information; it is the namespace the root element is
        /// created in.
        /// </summary>
        protected readonly XNamespace xmlns;
        /// <summary>
        /// Destination stream; WriteOutputStream writes into it and rewinds it, so it must support
        /// writing and seeking.
        /// </summary>
        protected readonly Stream output;

        #region Constructors

        /// <summary>
        /// Leaves every field null. Static helpers use such instances only as visitors, and the
        /// visitor methods read none of these fields.
        /// </summary>
        public Iso20022Writer()
        {
        }

        /// <summary>
        /// Builds the fixed skeleton Document/frame/GrpHdr. The schema argument must not be null,
        /// otherwise an exception is thrown after the output stream and declaration are already
        /// set.
        /// </summary>
        protected Iso20022Writer(Stream output, SchemaHelper.SchemaInfo schema, string frameElementName)
        {
            // Stored before the schema check, so it is assigned even when the constructor then
            // throws.
            this.output = output;

            // build basic structure
            this.doc = new XDocument
            {
                // we don't use the codepage-attribute because it's encoded in UTF-8 and
                // fits all character sets
                Declaration = new XDeclaration("1.0", "UTF-8", "yes")
            };

            if (schema == null)
            {
                throw new Exception("Schema information are missing!");
            }

            // All three values come from the schema information; schemaLocation is turned into an
            // XNamespace only to be written back out as the attribute's text.
            this.xmlns = XNamespace.Get(schema.Namespace);
            XNamespace xsi = XNamespace.Get(schema.Xsi);
            XNamespace schemaLocation = XNamespace.Get(schema.SchemaLocation);

            this.root = new XElement(this.xmlns + "Document");
            // Declares the xsi prefix on the root so the schemaLocation attribute below serializes
            // with that prefix.
            this.root.Add(new XAttribute(XNamespace.Xmlns + "xsi", xsi));
            this.root.Add(new XAttribute(xsi + "schemaLocation", schemaLocation));
            this.doc.Add(this.root);

            // Created without a namespace, unlike root, so it serializes with xmlns="" until
            // FixNameSpace is applied.
            this.frame = new XElement(frameElementName);
            this.grpHdr = new XElement("GrpHdr");
            this.frame.Add(this.grpHdr);

            this.root.Add(this.frame);
        }

        #endregion Constructors

        /// <summary>
        /// Add a namespace to the Element and all its children
        /// </summary>
        protected void FixNameSpace(XElement e, XNamespace ns)
        {
            // A null namespace leaves the element untouched; otherwise e and every descendant get
            // ns with their local names kept, while attributes keep their names.
            if (ns == null)
                return;
            e.Name = ns + e.Name.LocalName;
            foreach (XElement child in e.Descendants())
            {
                FixNameSpace(child, ns);
            }
        }

        /// <summary>
        /// Write document to the output stream
        /// </summary>
        protected void WriteOutputStream()
        {
            // UTF-8 without a byte order mark, matching the encoding named in the hand-written
            // preamble.
            Encoding enc = new UTF8Encoding(false);

            //StreamWriter
            StreamWriter sw = new StreamWriter(this.output, enc);

            // write XML preamble
            sw.Write(@"<?xml version=""{0}"" encoding=""{1}""?>", this.doc.Declaration.Version, this.doc.Declaration.Encoding);

            // print document
            var settings = new XmlWriterSettings { OmitXmlDeclaration = true };
            using (var writer = XmlWriter.Create(sw, settings))
            {
                this.doc.Save(writer);
            }

            // Rewinds so a caller can read the finished message from the beginning; a stream
            // without seek support fails here.
            this.output.Seek(0, SeekOrigin.Begin);
        }

        #region Element Writer

        /// <summary>
        /// Returns null for a null address, otherwise a PstlAdr-style element that may be empty. It
        /// picks between two layouts: free-text AdrLine entries when address lines remain after
        /// cleanup or when writeAddressUnstructured is set, otherwise separate structured fields.
        /// </summary>
        private static XElement WriteAddress(string elemName, PostalAddress addr, bool writeAddressUnstructured = false)
        {
            if (addr == null) { return null; }

            XElement elem = new XElement(elemName);

            // handle pstlAdr
            if (addr.AddressLines != null)
            {
                // clean up postal address
                addr.AddressLines.RemoveAll(x => x.IsNullOrWhiteSpace());

                if (!writeAddressUnstructured)
                {
                    // A single leftover line is treated as the street when no street is set but a
                    // city is. Example: AddressLines ["Main Street 4"], Street empty, City "Bern"
                    // becomes Street "Main Street 4" with no lines, so the structured branch
                    // writes StrtNm and TwnNm instead of AdrLine.
                    if (addr.AddressLines.Count == 1 && addr.Street.IsNullOrWhiteSpace() && !addr.City.IsNullOrWhiteSpace())
                    {
                        addr.Street = addr.AddressLines.First();
                        addr.AddressLines.Clear();
                    }
                }
            }

            // The unstructured layout writes Dept, SubDept, CtrySubDvsn and Ctry first, then
            // AdrLine entries; element order in the output follows the order of these Add calls.
            if ((addr.AddressLines != null && addr.AddressLines.Any()) || writeAddressUnstructured)
            {
                if (!addr.Department.IsNullOrWhiteSpace()) { elem.Add(new XElement("Dept", addr.Department.ConvertToIso20022().Cut(70))); }
                if (!addr.SubDepartment.IsNullOrWhiteSpace()) { elem.Add(new XElement("SubDept", addr.SubDepartment.ConvertToIso20022().Cut(70))); }
                if (!addr.CountrySubDivision.IsNullOrWhiteSpace()) { elem.Add(new XElement("CtrySubDvsn", addr.CountrySubDivision.ConvertToIso20022().Cut(35))); }
                if (!addr.Country.IsNullOrWhiteSpace()) { elem.Add(new XElement("Ctry", addr.Country.ConvertToIso20022())); }

                // Street and building number are joined with a space and trimmed, so an address
                // with neither yields an empty string and no line is inserted.
                string street = string.Format("{0} {1}", addr.Street, addr.BuildingNumber).Trim();
                // Works on a copy, so the line edits below do not touch the address object.
                List<string> lines = addr.AddressLines == null ? new List<string>() : new List<string>(addr.AddressLines);
                if (!street.IsNullOrWhiteSpace()) { lines.Insert(0, street.ConvertToIso20022()); }

                // Zip and city go last as one line, for example "8000 Town" from Zip "8000" and
                // City "Town".
                string cityAndZip = string.Format("{0} {1}", addr.Zip, addr.City).Trim();
                if (!cityAndZip.IsNullOrWhiteSpace()) { lines.Add(cityAndZip.ConvertToIso20022()); }

                // At most two AdrLine entries are written. First every line containing one of the
                // post-box words, matched case-insensitively anywhere in the line, is dropped; if
                // more than two remain, only the last two are kept.
                if (lines.Count > 2)
                {
                    List<string> listPO = new List<string> { @"Postfach", @"PO Box", @"Case postale", @"Casella postale" };

                    // Remove PO [Postfach..]
                    lines.RemoveAll(x => (listPO.Any(y => x.IndexOf(y, StringComparison.OrdinalIgnoreCase) >= 0)));

                    // Reduce to the last 2 lines
                    if (lines.Count > 2)
                    {
                        // Example: ["Street 5", "Postfach 12", "c/o Office", "8000 Town"] loses
                        // "Postfach 12", leaving three lines, and this keeps ["c/o Office", "8000
                        // Town"], so the street line is the one dropped.
                        lines.RemoveRange(0, lines.Count - 2);
                    }
                }

                // add street
                foreach (string line in lines)
                {
                    elem.Add(new XElement("AdrLine", line.ConvertToIso20022().Cut(70)));
                }
            }
            else
            {
                // Structured layout: each field is written only when non-blank, with its own
                // length limit: 70 for department, sub-department and street, 16 for building
                // number and postal code, 35 for town and sub-division.
                if (!addr.Department.IsNullOrWhiteSpace()) { elem.Add(new XElement("Dept", addr.Department.ConvertToIso20022().Cut(70))); }
                if (!addr.SubDepartment.IsNullOrWhiteSpace()) { elem.Add(new XElement("SubDept", addr.SubDepartment.ConvertToIso20022().Cut(70))); }
                if (!addr.Street.IsNullOrWhiteSpace()) { elem.Add(new XElement("StrtNm", addr.Street.ConvertToIso20022().Cut(70))); }
                if (!addr.BuildingNumber.IsNullOrWhiteSpace()) { elem.Add(new XElement("BldgNb", addr.BuildingNumber.ConvertToIso20022().Cut(16))); }
                if (!addr.Zip.IsNullOrWhiteSpace()) { elem.Add(new XElement("PstCd", addr.Zip.ConvertToIso20022().Cut(16))); }
                if (!addr.City.IsNullOrWhiteSpace()) { elem.Add(new XElement("TwnNm", addr.City.ConvertToIso20022().Cut(35))); }
                if (!addr.CountrySubDivision.IsNullOrWhiteSpace()) { elem.Add(new XElement("CtrySubDvsn", addr.CountrySubDivision.ConvertToIso20022().Cut(35))); }
                if (!addr.Country.IsNullOrWhiteSpace()) { elem.Add(new XElement("Ctry", addr.Country.ConvertToIso20022())); }
            }

            return elem;
        }


        /// <summary>
        /// Writes the account under parent. An IBAN takes precedence; without one, acc.Other must
        /// be set because its Id is read directly. The owner and servicer are optional.
        /// </summary>
        public static void WriteAccount(string elemName, Account acc, XElement parent, string bicElemName = null)
        {
            if (acc == null) { return; }

            XElement elem = new XElement(elemName);

            // handle Id
            XElement id = new XElement("Id");
            if (!acc.IBAN.IsNullOrWhiteSpace())
            {
                // The IBAN is converted but not cut, while the alternative Othr/Id below is
                // limited to 34 characters.
                id.Add(new XElement("IBAN", acc.IBAN.ConvertToIso20022()));
            }
            else
            {
                XElement elemOthr = new XElement("Othr");
                elemOthr.Add(new XElement("Id", acc.Other.Id.ConvertToIso20022().Cut(34)));
                id.Add(elemOthr);
            }

            elem.Add(id);

            // handle cashacct/owner
            if (acc.Owner != null)
            {
                XElement pty = new XElement("Ownr");
                // Ownr is added only when it received a name or a non-empty address, so an owner
                // object with only blank fields leaves no trace.
                if (!acc.Owner.Name.IsNullOrWhiteSpace()) { pty.Add(new XElement("Nm", acc.Owner.Name.ConvertToIso20022())); }

                XElement addr = WriteAddress("PstlAdr", acc.Owner.Address);
                if (addr != null && !addr.IsEmpty)
                {
                    pty.Add(addr);
                }

                if (!pty.IsEmpty)
                { elem.Add(pty); }
            }

            if (acc.Servicer != null)
            {
                // The servicer goes through WriteAgent with its default country code, so a
                // clearing number here is looked up as if it were Swiss.
                WriteAgent("Svcr", acc.Servicer, elem, bicElemName);
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Writes a balance as type, unsigned amount, credit/debit indicator and date. The balance
        /// type is required and its absence throws before anything is added to parent.
        /// </summary>
        public static void WriteBalance(string elemName, Balance balance, XElement parent)
        {
            if (balance == null) { return; }

            XElement elem = new XElement(elemName);

            // handle type
            XElement type = new XElement("Tp");
            if (balance.Type == null)
            {
                throw new Exception("Balancetype is missing. This tag is required!");
            }

            // Proprietary types write their free text under Prtry; every other code writes the
            // enum's description text under Cd.
            if (balance.Type.Code == Enums.BalanceTypeCode.Proprietary)
            {
                type.Add(new XElement("CdOrPrtry", new XElement("Prtry", balance.Type.Proprietary)));
            }
            else
            {
                type.Add(new XElement("CdOrPrtry", new XElement("Cd", Enums.GetEnumDescription(balance.Type.Code))));
            }

            elem.Add(type);

            // handle amount
            XElement amt = new XElement("Amt");
            amt.SetAttributeValue("Ccy", balance.Currency);
            // The sign moves into CdtDbtInd and the amount is written unsigned with two decimals.
            // Example: -12.5 gives Amt 12.50 with DBIT; zero counts as CRDT.
            decimal amount = Math.Abs(balance.Amount);
            amt.SetValue(amount.ToStringWithPoint(2));
            elem.Add(amt);

            if (balance.Amount >= 0)
            {
                elem.Add(new XElement("CdtDbtInd", "CRDT"));
            }
            else
            {
                elem.Add(new XElement("CdtDbtInd", "DBIT"));
            }

            // The date is nested as Dt inside Dt, written in yyyy-MM-dd form.
            elem.Add(new XElement("Dt", new XElement("Dt", balance.ValueDate.ToString("yyyy-MM-dd"))));

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Writes one booked entry and returns the element it built, or null only when mov is null.
        /// It writes a derived currency and a default transaction code back into mov.
        /// </summary>
        public static XElement WriteEntry(string elemName, Movement mov, XElement parent, AccountStatement accStmt)
        {
            if (mov == null) { return null; }

            XElement elem = new XElement(elemName);

            decimal amount = Math.Abs(mov.Amount);
            XElement amt = new XElement("Amt", amount.ToStringWithPoint(2));

            // determine currency
            if (string.IsNullOrEmpty(mov.Currency) && accStmt != null)
            {
                if (accStmt.Acc != null && !string.IsNullOrEmpty(accStmt.Acc.Currency))
                {
                    mov.Currency = accStmt.Acc.Currency;
                }

                if (string.IsNullOrEmpty(mov.Currency) && accStmt.Balances != null && accStmt.Balances.Count > 0)
                {
                    mov.Currency = accStmt.Balances.First().Currency;
                }

                if (string.IsNullOrEmpty(mov.Currency))
                {
                    mov.Currency = "CHF";
                }
            }

            // SetAttributeValue removes the attribute for a null value, so a movement with no
            // currency and no statement produces Amt without Ccy.
            amt.SetAttributeValue("Ccy", mov.Currency);
            elem.Add(amt);

            // Same sign convention as balances: zero or positive is CRDT, negative is DBIT, with
            // the amount written unsigned.
            if (mov.Amount >= 0)
            {
                elem.Add(new XElement("CdtDbtInd", "CRDT"));
            }
            else
            {
                elem.Add(new XElement("CdtDbtInd", "DBIT"));
            }

            // The status is always BOOK; nothing in the movement can change it.
            elem.Add(new XElement("Sts", "BOOK"));

            if (mov.BookingDate.HasValue) { elem.Add(new XElement("BookgDt", new XElement("Dt", mov.BookingDate.Value.ToString("yyyy-MM-dd")))); }
            if (mov.ValueDate.HasValue) { elem.Add(new XElement("ValDt", new XElement("Dt", mov.ValueDate.Value.ToString("yyyy-MM-dd")))); }
            if (!mov.ServicerReference.IsNullOrWhiteSpace()) { elem.Add(new XElement("AcctSvcrRef", mov.ServicerReference.ConvertToIso20022())); }

            if (mov.TrxCode == null)
            {
                // Default code PMNT with family RCDT for amounts of zero or more and ICDT for
                // negative ones, sub-family OTHR. It is stored into mov, so later calls see it as
                // already set.
                mov.TrxCode = new BankTransactionCode
                {
                    DomainCode = "PMNT",
                    DomainFamilyCode = mov.Amount >= 0 ? "RCDT" : "ICDT",
                    DomainSubFamilyCode = "OTHR"
                };
            }

            WriteBankTransactionCode("BkTxCd", mov.TrxCode, elem);

            if (!mov.AdditionalInfo.IsNullOrWhiteSpace()) { elem.Add(new XElement("AddtlNtryInf", mov.AdditionalInfo.ConvertToIso20022())); }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }

            return elem;
        }

        /// <summary>
        /// Writes the transaction detail parts in the fixed order Refs, AmtDtls, BkTxCd, RmtInf,
        /// each only when present. The remittance part gets a maximum length of 0, which means no
        /// length limit in the handlers below.
        /// </summary>
        public static void WriteTransactionDetails(string elemName, TransactionDetails transDet, XElement parent)
        {
            if (transDet == null) { return; }

            XElement elem = new XElement(elemName);

            if (transDet.References != null) { WriteTransactionReferences("Refs", transDet.References, elem); }
            if (transDet.AmountDet != null) { WriteTransactionAmountDetails("AmtDtls", transDet.AmountDet, elem); }
            if (transDet.TrxCode != null) { WriteBankTransactionCode("BkTxCd", transDet.TrxCode, elem); }
            if (transDet.PaymentReason != null) { WriteInformation("RmtInf", transDet.PaymentReason, elem, 0); }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Each reference is optional and written in this order; every identifier is cut to 35
        /// characters except AcctSvcrRef, which is written at full length.
        /// </summary>
        public static void WriteTransactionReferences(string elemName, TransactionReferences transRef, XElement parent)
        {
            if (transRef == null) { return; }

            XElement elem = new XElement(elemName);

            if (!transRef.MsgId.IsNullOrWhiteSpace()) { elem.Add(new XElement("MsgId", transRef.MsgId.ConvertToIso20022().Cut(35))); }
            if (!transRef.ServicerReference.IsNullOrWhiteSpace()) { elem.Add(new XElement("AcctSvcrRef", transRef.ServicerReference.ConvertToIso20022())); }
            if (!transRef.PaymentInfId.IsNullOrWhiteSpace()) { elem.Add(new XElement("PmtInfId", transRef.PaymentInfId.ConvertToIso20022().Cut(35))); }
            if (!transRef.InstructionId.IsNullOrWhiteSpace()) { elem.Add(new XElement("InstrId", transRef.InstructionId.ConvertToIso20022().Cut(35))); }
            if (!transRef.EndToEndId.IsNullOrWhiteSpace()) { elem.Add(new XElement("EndToEndId", transRef.EndToEndId.ConvertToIso20022().Cut(35))); }
            if (!transRef.TransactionId.IsNullOrWhiteSpace()) { elem.Add(new XElement("TxId", transRef.TransactionId.ConvertToIso20022().Cut(35))); }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// InstdAmt is always added, even when it ends up empty, so whenever amountDet is not null
        /// the AmtDtls element reaches parent.
        /// </summary>
        public static void WriteTransactionAmountDetails(string elemName, AmountDetails amountDet, XElement parent)
        {
            if (amountDet == null) { return; }

            XElement elem = new XElement(elemName);
            XElement instdAmt = new XElement("InstdAmt");

            if (amountDet.InstructedAmount != null)
            {
                // A zero instructed amount writes no Amt, but its currency exchange can still be
                // written into InstdAmt.
                if (amountDet.InstructedAmount.Amount != 0)
                {
                    XElement amt = new XElement("Amt");
                    if (!amountDet.InstructedAmount.Currency.IsNullOrWhiteSpace())
                    {
                        amt.SetAttributeValue("Ccy", amountDet.InstructedAmount.Currency);
                    }
                    amt.SetValue(amountDet.InstructedAmount.Amount.ToStringWithPoint(2));
                    instdAmt.Add(amt);
                }

                WriteCurrencyXchange("CcyXchg", amountDet.InstructedAmount.Xchange, instdAmt);
            }

            elem.Add(instdAmt);

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        public static void WriteCurrencyXchange(string elemName, CurrencyExchange currExchange, XElement parent)
        {
            if (currExchange == null) { return; }

            XElement elem = new XElement(elemName);

            if (!currExchange.SourceCurrency.IsNullOrWhiteSpace()) { elem.Add(new XElement("SrcCcy", currExchange.SourceCurrency.ConvertToIso20022())); }
            if (!currExchange.TargetCurrency.IsNullOrWhiteSpace()) { elem.Add(new XElement("TrgtCcy", currExchange.TargetCurrency.ConvertToIso20022())); }
            if (!currExchange.UnitCurrency.IsNullOrWhiteSpace()) { elem.Add(new XElement("UnitCcy", currExchange.UnitCurrency.ConvertToIso20022())); }
            // The exchange rate is written with its full precision, and a zero rate is omitted.
            if (currExchange.Rate != 0) { elem.Add(new XElement("XchgRate", currExchange.Rate.ToString(CultureInfo.InvariantCulture))); }
            // The quotation date is written as a plain yyyy-MM-dd date.
            if (currExchange.QuotationDate.HasValue) { elem.Add(new XElement("QtnDt", currExchange.QuotationDate.Value.ToString("yyyy-MM-dd"))); }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// bankTransCode must not be null, since it is read without a check. Fmly is nested inside
        /// Domn, so when only family codes are set the output is Domn with Fmly but no Cd.
        /// </summary>
        public static void WriteBankTransactionCode(string elemName, BankTransactionCode bankTransCode, XElement parent)
        {
            XElement elem = new XElement(elemName);

            XElement domain = new XElement("Domn");
            if (!bankTransCode.DomainCode.IsNullOrWhiteSpace()) { domain.Add(new XElement("Cd", bankTransCode.DomainCode)); }

            XElement family = new XElement("Fmly");
            if (!bankTransCode.DomainFamilyCode.IsNullOrWhiteSpace()) { family.Add(new XElement("Cd", bankTransCode.DomainFamilyCode)); }
            if (!bankTransCode.DomainSubFamilyCode.IsNullOrWhiteSpace()) { family.Add(new XElement("SubFmlyCd", bankTransCode.DomainSubFamilyCode)); }

            if (!family.IsEmpty)
            {
                domain.Add(family);
            }

            if (!domain.IsEmpty)
            {
                elem.Add(domain);
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Always writes an element named InitgPty; the elemName argument only selects the element
        /// name used for an organisation's BIC or BEI inside the identification.
        /// </summary>
        public static void WriteInitiatingParty(InitiatingParty pty, XElement parent, string elemName)
        {
            if (pty == null) { return; }

            XElement elem = new XElement("InitgPty");

            if (!pty.Name.IsNullOrWhiteSpace()) { elem.Add(new XElement("Nm", pty.Name.ConvertToIso20022().Cut(70))); }

            if (pty.Id != null)
            {
                Iso20022Writer visitor = new Iso20022Writer();
                // The identification object selects which visitor method builds the element; the
                // result is wrapped in an Id element only when it has content.
                XElement id = pty.Id.Accept<XElement, XElement>(visitor, elem, elemName);
                if (id != null && !id.IsEmpty)
                {
                    elem.Add(new XElement("Id", id));
                }
            }

            if (!pty.CountryOfResidence.IsNullOrWhiteSpace()) { elem.Add(new XElement("CtryOfRes", pty.CountryOfResidence.ConvertToIso20022())); }

            if (pty.ContactDetails != null)
            {
                XElement contact = new XElement("CtctDtls");
                // Contact name is cut to 70 and the other contact detail to 35 characters here,
                // unlike WriteParty, which writes both without cutting.
                if (!pty.ContactDetails.Name.IsNullOrWhiteSpace()) { contact.Add(new XElement("Nm", pty.ContactDetails.Name.ConvertToIso20022().Cut(70))); }
                if (!pty.ContactDetails.Other.IsNullOrWhiteSpace()) { contact.Add(new XElement("Othr", pty.ContactDetails.Other.ConvertToIso20022().Cut(35))); }

                if (!contact.IsEmpty)
                {
                    elem.Add(contact);
                }
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Writes a party in the order Nm, PstlAdr, Id, CtryOfRes, CtctDtls.
        /// writeAddressUnstructured is passed through to WriteAddress to force AdrLine output.
        /// </summary>
        public static void WriteParty(string elemName, Party pty, XElement parent, string bicOrBeiElemName, bool writeAddressUnstructured = false)
        {
            if (pty == null) { return; }

            XElement elem = new XElement(elemName);

            if (!pty.Name.IsNullOrWhiteSpace()) { elem.Add(new XElement("Nm", pty.Name.ConvertToIso20022().Cut(70))); }

            XElement addr = WriteAddress("PstlAdr", pty.Address, writeAddressUnstructured);
            if (addr != null && !addr.IsEmpty)
            {
                elem.Add(addr);
            }

            if (pty.Id != null)
            {
                Iso20022Writer visitor = new Iso20022Writer();
                // bicOrBeiElemName reaches HandleOrganizationIdentification, which falls back to
                // BICOrBEI when it is blank.
                XElement id = pty.Id.Accept<XElement, XElement>(visitor, elem, bicOrBeiElemName);
                if (id != null && !id.IsEmpty)
                {
                    elem.Add(new XElement("Id", id));
                }
            }

            if (!pty.CountryOfResidence.IsNullOrWhiteSpace()) { elem.Add(new XElement("CtryOfRes", pty.CountryOfResidence.ConvertToIso20022())); }

            if (pty.ContactDetails != null)
            {
                XElement contact = new XElement("CtctDtls");
                if (!pty.ContactDetails.Name.IsNullOrWhiteSpace()) { contact.Add(new XElement("Nm", pty.ContactDetails.Name.ConvertToIso20022())); }
                if (!pty.ContactDetails.Other.IsNullOrWhiteSpace()) { contact.Add(new XElement("Othr", pty.ContactDetails.Other.ConvertToIso20022())); }

                if (!contact.IsEmpty)
                {
                    elem.Add(contact);
                }
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Identifies a financial institution by BIC, else by clearing number, else by the Other
        /// id, in that priority. A written BIC suppresses name and address, and an invalid BIC
        /// throws.
        /// </summary>
        public static void WriteAgent(string elemName, Agent agent, XElement parent, string bicElemName, string countryCode = "CH", bool writeAddress = true)
        {
            if (agent == null) { return; }

            if (string.IsNullOrWhiteSpace(bicElemName))
            {
                // A blank element name falls back to BIC.
                bicElemName = "BIC";
            }

            XElement elem = new XElement(elemName);
            // This pattern is anchored, so the whole string must be a BIC.
            // Letters may be in either case, because the value is uppercased when written.
            Regex bicRegex = new Regex("^[A-Z]{6,6}[A-Z2-9][A-NP-Z0-9]([A-Z0-9]{3,3}){0,1}$", RegexOptions.IgnoreCase);
            bool writeOther = false;

            XElement finInstnId = new XElement("FinInstnId");
            if (!agent.Bic.IsNullOrWhiteSpace())
            {
                // Spaces are removed before checking, so "ABCD CH 22" is checked as "ABCDCH22" and
                // written in upper case.
                string bic = agent.Bic.RemoveSpaces().ConvertToIso20022();
                if (!bicRegex.IsMatch(bic))
                {
                    throw new Exception(string.Format("The given BIC/SWIFT '{0}' is not valid", bic));
                }

                finInstnId.Add(new XElement(bicElemName, bic.ToUpper()));
                writeAddress = false;
            }
            else if (!agent.Csi.IsNullOrWhiteSpace())
            {
                string csi = agent.Csi.Replace(" ", "");
                // A clearing number that has the shape of a BIC is written as a BIC. Example:
                // "abcd ch 22" becomes "abcdch22", matches the pattern with 8 characters, and is
                // written as ABCDCH22.
                if (bicRegex.IsMatch(csi) && (csi.Trim().Length == 8 || csi.Trim().Length == 11))
                {
                    // the clearing number is a BIC
                    finInstnId.Add(new XElement(bicElemName, csi.ConvertToIso20022().ToUpper()));
                    writeAddress = false;
                }
                else
                {
                    XElement clrSysMmbId = new XElement("ClrSysMmbId");
                    // The clearing system code comes from the country code and the raw clearing
                    // number; when it is blank only the member id is written.
                    string clrSysIdCode = GetClearingSystemIdentificationCode(countryCode, agent.Csi);
                    if (!clrSysIdCode.IsNullOrWhiteSpace())
                    {
                        clrSysMmbId.Add(new XElement("ClrSysId", new XElement("Cd", clrSysIdCode)));
                    }

                    // MmbId uses the original clearing number with its spaces still in it, cut to
                    // 35 characters.
                    clrSysMmbId.Add(new XElement("MmbId", agent.Csi.Cut(35)));
                    finInstnId.Add(clrSysMmbId);

                    // In the clearing-number case Othr is added only when the Other id is
                    // non-blank.
                    if (agent.Other != null && !agent.Other.Id.IsNullOrWhiteSpace())
                    {
                        writeOther = true;
                    }
                }
            }
            else if (agent.Other != null)
            {
                // Without BIC or clearing number, any non-null Other is used, and its Id is read
                // without a blank check.
                writeOther = true;
            }

            if (writeAddress)
            {
                if (!agent.Name.IsNullOrWhiteSpace()) { finInstnId.Add(new XElement("Nm", agent.Name.ConvertToIso20022().Cut(70))); }

                XElement addr = WriteAddress("PstlAdr", agent.Address);
                if (addr != null && !addr.IsEmpty)
                {
                    finInstnId.Add(addr);
                }
            }

            if (writeOther)
            {
                // Othr follows the optional name and address inside FinInstnId, so the output
                // order is BIC or ClrSysMmbId, Nm, PstlAdr, Othr.
                finInstnId.Add(new XElement("Othr", new XElement("Id", agent.Other.Id.ConvertToIso20022().Cut(35))));
            }

            if (!finInstnId.IsEmpty)
            {
                elem.Add(finInstnId);
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Wraps whatever the payment information's visitor call returns in elemName; maxLength is
        /// handed to the structured or unstructured handler, where 0 means no limit.
        /// </summary>
        public static void WriteInformation(string elemName, PaymentInformation info, XElement parent, int maxLength)
        {
            if (info == null) { return; }

            XElement elem = new XElement(elemName);
            Iso20022Writer visitor = new Iso20022Writer();
            XElement content = info.Accept<XElement, int>(visitor, maxLength);
            if (content != null && !content.IsEmpty)
            {
                elem.Add(content);
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        public static void WriteInstruction(string elemName, PaymentInstruction info, XElement parent)
        {
            if (info == null) { return; }

            XElement elem = new XElement(elemName);
            // Structured instructions produce no output at all; only the unstructured text is
            // written, directly as the element's text content.
            if (info.IsStructured)
            {
                return;
            }

            if (!info.Value.IsNullOrWhiteSpace())
            {
                elem.Add(info.Value.ConvertToIso20022());
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Maps the expense choice onto the ChrgBr code; any value outside the four handled cases
        /// adds nothing.
        /// </summary>
        public static void WriteChargeBearer(Enums.Expenses fee, XElement parent)
        {
            switch (fee)
            {
                case Enums.Expenses.Our:
                    parent.Add(new XElement("ChrgBr", "DEBT"));
                    break;
                case Enums.Expenses.Benificiare:
                    parent.Add(new XElement("ChrgBr", "CRED"));
                    break;
                case Enums.Expenses.Shared:
                    parent.Add(new XElement("ChrgBr", "SHAR"));
                    break;
                case Enums.Expenses.ServiceLevel:
                    parent.Add(new XElement("ChrgBr", "SLEV"));
                    break;
            }
        }

        /// <summary>
        /// Writes ChqInstr with the cheque type and a delivery method. A delivery code takes
        /// precedence over the proprietary delivery text; only one of them is written.
        /// </summary>
        public static void WriteCheckInstruction(ChequeInstructions ci, XElement parent)
        {
            if (ci == null) { return; }

            XElement elem = new XElement("ChqInstr");

            if (!ci.ChequeType.IsNullOrWhiteSpace()) { elem.Add(new XElement("ChqTp", ci.ChequeType.ConvertToIso20022())); }

            if (!ci.DeliveryMethodCode.IsNullOrWhiteSpace())
            {
                elem.Add(new XElement("DlvryMtd", new XElement("Cd", ci.DeliveryMethodCode.ConvertToIso20022())));
            }
            else if (!ci.DeliveryMethodProp.IsNullOrWhiteSpace())
            {
                elem.Add(new XElement("DlvryMtd", new XElement("Prtry", ci.DeliveryMethodProp.ConvertToIso20022())));
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Maps the account type enum onto its four-letter Cd value. A proprietary type writes its
        /// text under Prtry when non-blank, and an unmatched or blank case leaves Tp empty, so
        /// nothing is added.
        /// </summary>
        public static void WriteAccountType(CodeProprietary<Enums.CashAccountTypeCode> type, XElement parent)
        {
            if (type == null) { return; }

            XElement elem = new XElement("Tp");

            switch (type.Code)
            {
                case Enums.CashAccountTypeCode.Current:
                    elem.Add(new XElement("Cd", "CACC"));
                    break;
                case Enums.CashAccountTypeCode.CashPayment:
                    elem.Add(new XElement("Cd", "CASH"));
                    break;
                case Enums.CashAccountTypeCode.Charges:
                    elem.Add(new XElement("Cd", "CHAR"));
                    break;
                case Enums.CashAccountTypeCode.CashIncome:
                    elem.Add(new XElement("Cd", "CISH"));
                    break;
                case Enums.CashAccountTypeCode.Commission:
                    elem.Add(new XElement("Cd", "COMM"));
                    break;
                case Enums.CashAccountTypeCode.Loan:
                    elem.Add(new XElement("Cd", "LOAN"));
                    break;
                case Enums.CashAccountTypeCode.MarginalLending:
                    elem.Add(new XElement("Cd", "MGLD"));
                    break;
                case Enums.CashAccountTypeCode.MoneyMarket:
                    elem.Add(new XElement("Cd", "MOMA"));
                    break;
                case Enums.CashAccountTypeCode.NonResidentExternal:
                    elem.Add(new XElement("Cd", "NREX"));
                    break;
                case Enums.CashAccountTypeCode.Overdraft:
                    elem.Add(new XElement("Cd", "ODFT"));
                    break;
                case Enums.CashAccountTypeCode.OverNightDeposit:
                    elem.Add(new XElement("Cd", "ONDP"));
                    break;
                case Enums.CashAccountTypeCode.Settlement:
                    elem.Add(new XElement("Cd", "SACC"));
                    break;
                case Enums.CashAccountTypeCode.Salary:
                    elem.Add(new XElement("Cd", "SLRY"));
                    break;
                case Enums.CashAccountTypeCode.Savings:
                    elem.Add(new XElement("Cd", "SVGS"));
                    break;
                case Enums.CashAccountTypeCode.Tax:
                    elem.Add(new XElement("Cd", "TAXE"));
                    break;
                case Enums.CashAccountTypeCode.CashTrading:
                    elem.Add(new XElement("Cd", "TRAS"));
                    break;
                case Enums.CashAccountTypeCode.Proprietary:
                    if (!type.Proprietary.IsNullOrWhiteSpace())
                    {
                        elem.Add(new XElement("Prtry", type.Proprietary));
                    }
                    break;
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Writes BtchBookg only when a value is given, after the account type may have overridden
        /// it. Example: true with proprietary type "sia" is uppercased to SIA, forced to false, and
        /// written as "false".
        /// </summary>
        public static void WriteBatchBooking(bool? batchBooking, CodeProprietary<Enums.CashAccountTypeCode> type, XElement parent)
        {
            if (batchBooking.HasValue)
            {
                batchBooking = FixBatchBooking(batchBooking.Value, type);
                parent.Add(new XElement("BtchBookg", batchBooking.Value ? "true" : "false"));
            }
        }

        /// <summary>
        /// Only the proprietary text matters: SIA forces false, CND and CWD force true, while NOA,
        /// other texts or no text keep the given value. A non-null input therefore never comes back
        /// null.
        /// </summary>
        private static bool? FixBatchBooking(bool? batchBooking, CodeProprietary<Enums.CashAccountTypeCode> type)
        {
            if (type == null)
            {
                return batchBooking;
            }

            if (!type.Proprietary.IsNullOrWhiteSpace())
            {
                switch (type.Proprietary.ToUpper())
                {
                    case "NOA":
                        return batchBooking;
                    case "SIA":
                        return false;
                    case "CND":
                    case "CWD":
                        return true;
                }
            }

            return batchBooking;
        }

        /// <summary>
        /// Builds one StsRsnInf per return information and adds them all to parent at once. Entries
        /// that end up empty are skipped, and a null or empty list writes nothing.
        /// </summary>
        public static void WriteStatusReasonInformations(List<ReturnInformation> infos, XElement parent, string bicOrBeiElemName)
        {
            if (infos == null || !infos.Any()) { return; }

            List<XElement> elements = new List<XElement>();

            foreach (ReturnInformation info in infos)
            {
                XElement elem = new XElement("StsRsnInf");

                WriteParty("Orgtr", info.ReturnOriginator, elem, bicOrBeiElemName);

                XElement reason = new XElement("Rsn");
                // Proprietary reasons need a reason text to produce Rsn; every other code writes
                // its enum description under Cd.
                if (info.ReturnReason == Enums.StatusReasonCode.Proprietary)
                {
                    if (!info.ReasonText.IsNullOrWhiteSpace())
                    {
                        reason.Add(new XElement("Prtry", info.ReasonText.ConvertToIso20022()));
                    }
                }
                else
                {
                    reason.Add(new XElement("Cd", Enums.GetEnumDescription(info.ReturnReason)));
                }

                if (!reason.IsEmpty)
                {
                    elem.Add(reason);
                }

                // AdditionalInfo must not be null. A single entry longer than 105 characters is
                // replaced in the info object by the pieces Split(105) returns; each written entry
                // is still cut to 105.
                if (info.AdditionalInfo.Any())
                {
                    if (info.AdditionalInfo.Count == 1)
                    {
                        string additionalInfo = info.AdditionalInfo.First();
                        if (additionalInfo.Length > 105)
                        {
                            info.AdditionalInfo = additionalInfo.ConvertToIso20022().Split(105).ToList();
                        }
                    }

                    info.AdditionalInfo.ForEach(x => elem.Add(new XElement("AddtlInf", x.ConvertToIso20022().Cut(105))));
                }

                if (!elem.IsEmpty)
                {
                    elements.Add(elem);
                }
            }

            if (elements.Any())
            {
                parent.Add(elements);
            }
        }

        /// <summary>
        /// Writes one NbOfTxsPerSts per entry with the count, status and control sum. A zero count
        /// is omitted, and an entry with none of the three is skipped.
        /// </summary>
        public static void WriteNumberOfTransactionStates(List<NumberOfTransactionsPerStatus> states, XElement parent)
        {
            if (states == null || !states.Any()) { return; }

            List<XElement> elements = new List<XElement>();

            foreach (NumberOfTransactionsPerStatus nbr in states)
            {
                XElement elem = new XElement("NbOfTxsPerSts");

                if (nbr.NumberOfTrx != 0)
                {
                    elem.Add(new XElement("DtldNbOfTxs", nbr.NumberOfTrx.ToString().Cut(15)));
                }

                if (nbr.DetailedStatus.HasValue)
                {
                    elem.Add(new XElement("DtldSts", Enums.GetEnumDescription(nbr.DetailedStatus.Value)));
                }

                if (nbr.TotalAmount.HasValue)
                {
                    // The control sum is written with two decimals.
                    elem.Add(new XElement("DtldCtrlSum", nbr.TotalAmount.Value.ToStringWithPoint(2)));
                }

                if (!elem.IsEmpty)
                {
                    elements.Add(elem);
                }
            }

            if (elements.Any())
            {
                parent.Add(elements);
            }
        }

        /// <summary>
        /// Writes one TxInfAndSts per payment transaction. Missing instruction and end-to-end ids
        /// are written as NOTPROVIDED, so every entry has content and is kept.
        /// </summary>
        public static void WritwelleTroTransactionInformations(List<PaymentTransactionInformation> infos, XElement parent, string bicOrBeiElemName, string bicElemName)
        {
            if (infos == null || !infos.Any()) { return; }

            List<XElement> elements = new List<XElement>();

            foreach (PaymentTransactionInformation info in infos)
            {
                XElement elem = new XElement("TxInfAndSts");

                if (!info.StatusId.IsNullOrWhiteSpace()) { elem.Add(new XElement("StsId", info.StatusId.ConvertToIso20022().Cut(35))); }

                if (!info.InstructionId.IsNullOrWhiteSpace())
                {
                    elem.Add(new XElement("OrgnlInstrId", info.InstructionId.ConvertToIso20022().Cut(35)));
                }
                else
                {
                    elem.Add(new XElement("OrgnlInstrId", "NOTPROVIDED"));
                }

                if (!info.EndToEndId.IsNullOrWhiteSpace())
                {
                    elem.Add(new XElement("OrgnlEndToEndId", info.EndToEndId.ConvertToIso20022().Cut(35)));
                }
                else
                {
                    elem.Add(new XElement("OrgnlEndToEndId", "NOTPROVIDED"));
                }

                if (info.TransactionStatus.HasValue) { elem.Add(new XElement("TxSts", Enums.GetEnumDescription(info.TransactionStatus.Value))); }

                // Status reasons come before the original transaction reference, and the reference
                // element is added even when the transaction carries none.
                WriteStatusReasonInformations(info.StatusReasonInformations, elem, bicOrBeiElemName);
                WriteTransactionReferenceReport(info.TransactionReference, elem, bicOrBeiElemName, bicElemName);

                if (!elem.IsEmpty)
                {
                    elements.Add(elem);
                }
            }

            if (elements.Any())
            {
                parent.Add(elements);
            }
        }

        /// <summary>
        /// Helper function to write Mandate Releated Information.
        /// </summary>
        protected static void WriteMandateReleatedInformation(MandateReleatedInformation info, XElement parent, string bicOrBeiElemName, string bicElemName)
        {
            // A null input writes nothing, but a non-null one must carry a mandate id and a
            // signature date or an exception is thrown.
            if (info == null) { return; }
            XElement elem = new XElement("MndtRltdInf");

            if (info.MandateIdentification.IsNullOrWhiteSpace())
            {
                throw new Exception("Mandate identification cannot be empty!");
            }
            elem.Add(new XElement("MndtId", info.MandateIdentification));

            if (!info.DateOfSignature.HasValue)
            {
                throw new Exception("Mandate date of signature cannot be empty!");
            }
            // Dates are written as yyyy-MM-dd, and the amendment flag as the literal text true or
            // false.
            elem.Add(new XElement("DtOfSgntr", info.DateOfSignature.Value.ToString("yyyy-MM-dd")));

            if (info.AmendmentIndicator.HasValue) { elem.Add(new XElement("AmdmntInd", (info.AmendmentIndicator.Value) ? "true" : "false")); }
            WriteAmendmentInformationDetails(info.AmendmentInformationDetails, elem, bicOrBeiElemName, bicElemName);
            if (!info.ElectronicSignature.IsNullOrWhiteSpace()) { elem.Add(new XElement("ElctrncSgntr", info.ElectronicSignature)); }
            if (info.FirstCollectionDate.HasValue) { elem.Add(new XElement("FrstColltnDt", info.FirstCollectionDate.Value.ToString("yyyy-MM-dd"))); }
            if (info.FinalCollectionDate.HasValue) { elem.Add(new XElement("FnlColltnDt", info.FinalCollectionDate.Value.ToString("yyyy-MM-dd"))); }
            if (!info.Frequency.IsNullOrWhiteSpace()) { elem.Add(new XElement("Frqcy", info.Frequency)); }

            if (!elem.IsEmpty)
            {
                // The mandate element is wrapped in a new DrctDbtTx element rather than being
                // added to parent directly.
                parent.Add(new XElement("DrctDbtTx", elem));
            }
        }

        /// <summary>
        /// Helper function to write Amendment Information Details.
        /// </summary>
        protected static void WriteAmendmentInformationDetails(AmendmentInformationDetails det, XElement parent, string bicOrBeiElemName, string bicElemName)
        {
            // Each original mandate detail is optional and written in this fixed order. Parties,
            // agents and accounts reuse the general writers with the given element names.
            if (det == null) { return; }

            XElement elem = new XElement("AmdmntInfDtls");
            if (!det.MandateId.IsNullOrWhiteSpace()) { elem.Add(new XElement("OrgnlMndtId", det.MandateId)); }
            if (det.CreditorSchemeIdentification != null) { WriteParty("OrgnlCdtrSchmeId", det.CreditorSchemeIdentification, elem, bicOrBeiElemName); }
            if (det.CreditorAgent != null) { WriteAgent("OrgnlCdtrAgt", det.CreditorAgent, elem, bicElemName); }
            if (det.CreditorAgentAccount != null) { WriteAccount("OrgnlCdtrAgtAcct", det.CreditorAgentAccount, elem, bicElemName); }
            if (det.Debtor != null) { WriteParty("OrgnlDbtr", det.Debtor, elem, bicOrBeiElemName); }
            if (det.DebtorAccount != null) { WriteAccount("OrgnlDbtrAcct", det.DebtorAccount, elem, bicElemName); }
            if (det.DebtorAgent != null) { WriteAgent("OrgnlDbtrAgt", det.DebtorAgent, elem, bicElemName); }
            if (det.DebtorAgentAccount != null) { WriteAccount("OrgnlDbtrAgtAcct", det.DebtorAgentAccount, elem, bicElemName); }
            if (det.FinalCollectionDt.HasValue) { elem.Add(new XElement("OrgnlFnlColltnDt", det.FinalCollectionDt.Value.ToString("yyyy-MM-dd"))); }
            if (!det.Frequency.IsNullOrWhiteSpace()) { elem.Add(new XElement("OrgnlFrqcy", det.Frequency)); }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Helper function to write Transaction Reference Report.
        /// </summary>
        private static void WriteTransactionReferenceReport(TransactionReferenceReport rpt, XElement parent, string bicOrBeiElemName, string bicElemName)
        {
            // Unlike the other helpers, this always adds OrgnlTxRef to parent, even empty for a
            // null report and regardless of content otherwise.
            XElement elem = new XElement("OrgnlTxRef");
            if (rpt == null)
            {
                // Fix Schema Breach
                parent.Add(elem);
                return;
            }

            if (rpt.InstructedAmount != null)
            {
                // Instructed and equivalent amounts each get their own Amt wrapper, so with both
                // present the output has two Amt siblings. Amounts are written with two decimals
                // as given, sign included.
                var elemAmt = new XElement("InstdAmt", rpt.InstructedAmount.Amount.ToStringWithPoint(2));
                elemAmt.Add(new XAttribute("Ccy", rpt.InstructedAmount.Currency.ConvertToIso20022()));
                elem.Add(new XElement("Amt", elemAmt));
            }

            if (rpt.EquivalentAmount != null)
            {
                var elemAmt = new XElement("EqvtAmt", rpt.EquivalentAmount.Amount.ToStringWithPoint(2));
                elemAmt.Add(new XAttribute("Ccy", rpt.EquivalentAmount.Currency.ConvertToIso20022()));
                elem.Add(new XElement("Amt", elemAmt));
            }

            if (rpt.InterbankSettlementDate.HasValue) { elem.Add(new XElement("IntrBkSttlmDt", rpt.InterbankSettlementDate.Value.ToString("yyyy-MM-dd"))); }
            if (rpt.RequestedCollectionDate.HasValue) { elem.Add(new XElement("ReqdColltnDt", rpt.RequestedCollectionDate.Value.ToString("yyyy-MM-dd"))); }
            if (rpt.RequestedExecutionDate.HasValue) { elem.Add(new XElement("ReqdExctnDt", rpt.RequestedExecutionDate.Value.ToString("yyyy-MM-dd"))); }

            // Each call below writes nothing for a null value, so the order of these lines is the
            // order of whatever is present.
            WriteParty("CdtrSchmeId", rpt.CreditorSchemeIdentification, elem, bicOrBeiElemName);

            WritwelleTroTypeInformation(rpt.PaymentTypeInformation, elem);

            if (rpt.PaymentMethod.HasValue) { elem.Add(new XElement("PmtMtd", Enums.GetEnumDescription(rpt.PaymentMethod.Value))); }
            WriteParty("UltmtDbtr", rpt.UltimateDebtor, elem, bicOrBeiElemName);
            WriteParty("Dbtr", rpt.Debtor, elem, bicOrBeiElemName);
            WriteAccount("DbtrAcct", rpt.DebtorAccount, elem, bicElemName);
            WriteAgent("DbtrAgt", rpt.DebtorAgent, elem, bicElemName);
            WriteAgent("CdtrAgt", rpt.CreditorAgent, elem, bicElemName);
            WriteParty("Cdtr", rpt.Creditor, elem, bicOrBeiElemName);
            WriteAccount("CdtrAcct", rpt.CreditorAccount, elem, bicElemName);
            WriteParty("UltmtCdtr", rpt.UltimateCreditor, elem, bicOrBeiElemName);

            parent.Add(elem);
        }

        /// <summary>
        /// Helper function to write PaymentTypeInformation.
        /// </summary>
        private static void WritwelleTroTypeInformation(PaymentTypeInformation info, XElement parent)
        {
            // A null payment type writes nothing; a non-null one with no usable field also adds
            // nothing because of the empty check at the end.
            if (info == null)
            {
                return;
            }

            XElement elem = new XElement("PmtTpInf");

            if (info.InstructionPriority.HasValue) { elem.Add(new XElement("InstrPrty", Enums.GetEnumDescription(info.InstructionPriority.Value))); }
            if (info.ClearingChannel.HasValue) { elem.Add(new XElement("ClrChanl", Enums.GetEnumDescription(info.ClearingChannel.Value))); }
            WriteServiceLevel(info.ServiceLevel, elem);
            WriteLocalInstrument(info.LocalInstrument, elem);
            if (info.SequenceType.HasValue) { elem.Add(new XElement("SeqTp", Enums.GetEnumDescription(info.SequenceType.Value))); }
            // The Unsupported category is treated like no category and is not written.
            if (info.CategoryPurpose.HasValue && info.CategoryPurpose.Value != Enums.CategoryPurposeCode.Unsupported) { elem.Add(new XElement("CtgyPurp", Enums.GetEnumDescription(info.CategoryPurpose.Value))); }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Helper function to write ServiceLevel.
        /// </summary>
        private static void WriteServiceLevel(CodeProprietary<Enums.ServiceLevelCode> svcLvl, XElement parent)
        {
            // Proprietary service levels need non-blank text, cut to 35 characters; any other code
            // writes its enum description under Cd.
            if (svcLvl == null) { return; }
            XElement elem = new XElement("SvcLvl");
            if (svcLvl.Code == Enums.ServiceLevelCode.Proprietary)
            {
                if (!svcLvl.Proprietary.IsNullOrWhiteSpace())
                {
                    elem.Add(new XElement("Prtry", svcLvl.Proprietary.ConvertToIso20022().Cut(35)));
                }
            }
            else
            {
                elem.Add(new XElement("Cd", Enums.GetEnumDescription(svcLvl.Code)));
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Helper function to write LocalInstrument.
        /// </summary>
        private static void WriteLocalInstrument(CodeProprietary<Enums.LocalInstrumentCode> lclInst, XElement parent)
        {
            // Same rule as the service level: proprietary text cut to 35, or the enum description
            // under Cd.
            if (lclInst == null) { return; }
            XElement elem = new XElement("LclInstrm");
            if (lclInst.Code == Enums.LocalInstrumentCode.Proprietary)
            {
                if (!lclInst.Proprietary.IsNullOrWhiteSpace())
                {
                    elem.Add(new XElement("Prtry", lclInst.Proprietary.ConvertToIso20022().Cut(35)));
                }
            }
            else
            {
                elem.Add(new XElement("Cd", Enums.GetEnumDescription(lclInst.Code)));
            }

            if (!elem.IsEmpty)
            {
                parent.Add(elem);
            }
        }

        /// <summary>
        /// Helper function to get value for <ClearingSystemIdentification>.
        /// </summary>
        private static string GetClearingSystemIdentificationCode(string countryCode, string clearingNumber)
        {
            // Delegates to the external lookup table, keyed by country code and clearing number.
            return ExternalClearingSystemIdentification.GetCode(countryCode, clearingNumber);
        }

        /// <summary>
        /// Writes RmtInf with Ustrd before Strd. Both handlers receive the full maxLength
        /// separately, so the limit applies to each part on its own, not to their sum.
        /// </summary>
        public static void WriteRemittanceInformation(RemittanceInformation remInfo, XElement parent, int maxLength)
        {
            if (remInfo == null) { return; }
            XElement ri = new XElement("RmtInf");

            XElement unstrd = HandleUnstructuredExt(remInfo.Ustrd, maxLength);
            if (unstrd != null && !unstrd.IsEmpty)
            {
                ri.Add(unstrd);
            }

            XElement strd = HandleStructuredExt(remInfo.Strd, maxLength);
            if (strd != null && !strd.IsEmpty)
            {
                ri.Add(strd);
            }

            if (!ri.IsEmpty)
            {
                parent.Add(ri);
            }
        }

        #endregion Element Writer

        #region Helper, etc

        /// <summary>
        /// Check whether the currency is in the list of zero-decimal currency
        /// https://developer.paypal.com/docs/classic/api/currency_codes/#zero-decimal
        /// </summary>
        public static bool IsZeroDecimalCurrency(string currency)
        {
            // Blank input is reported as not zero-decimal.
            if (currency.IsNullOrWhiteSpace())
            {
                return false;
            }

            // Case and surrounding spaces are ignored, so " jpy " is found as JPY.
            currency = currency.ToUpper().Trim();

            List<string> zeroDecCurr = new List<string>()
            {
                "JPY", // Japanese Yen
                "BIF", // Burundian Franc
                "CVE", // Cape Verdean Escudo
                "XAF", // CFA Franc BEAC (Central Africa Regional)
                "DJF", // Djiboutian Franc
                "GNF", // Guinean Franc
                "RWF", // Rwandan Franc
                "UGX", // Ugandan shilling
                "XOF", // CFA Franc BCEAO (West Africa Regional)
                "BOB", // Bolivian Boliviano
                "PYG", // Paraguayan guaraní
                "XPF", // CFP Franc (Western Pacific)
                "MMK", // Myanma kyat
                "KRW", // Korean won,
                "TWD", // New Taiwan Dollar,
                "VUV"  // Vanuatu vatu
            };

            // The list is rebuilt on every call and compared against the normalized code.
            return zeroDecCurr.Contains(currency);
        }

        #endregion Helpers

        #region Visitors

        /// <summary>
        /// Helper function to write Organization Identification.
        /// </summary>
        public XElement HandleOrganizationIdentification(OrganizationIdentification id, XElement k, string elemName)
        {
            // A blank element name falls back to BICOrBEI.
            if (string.IsNullOrWhiteSpace(elemName))
            {
                elemName = "BICOrBEI";
            }

            XElement elem = new XElement("OrgId");
            // A BIC or BEI takes precedence and is written as given, without conversion; other
            // identifications are written only when it is blank. The OrgId element is returned
            // even when empty, and callers check that.
            if (!id.BicOrBei.IsNullOrWhiteSpace())
            {
                elem.Add(new XElement(elemName, id.BicOrBei));
            }
            else
            {
                List<XElement> others = HandleOtherIdentification(id.Other);
                if (others != null && others.Any())
                {
                    elem.Add(others);
                }
            }
            return elem;
        }

        /// <summary>
        /// Helper function to write Private Identification.
        /// </summary>
        public XElement HandlePrivateIdentification(PrivateIdentification id, XElement k)
        {
            XElement elem = new XElement("PrvtId");
            // DateTime.MinValue is treated as no birth date. With a birth date the place of birth
            // is written and any other identifications are ignored; without one only the other
            // identifications are used.
            if (id.BirthDate != DateTime.MinValue)
            {
                XElement birth = new XElement("DtAndPlcOfBirth", new XElement("BirthDt", id.BirthDate.ToString("yyyy-MM-dd")));
                if (!id.ProvinceOfBirth.IsNullOrWhiteSpace()) { birth.Add(new XElement("PrvcOfBirth", id.ProvinceOfBirth.ConvertToIso20022().Cut(35))); }
                if (!id.CityOfBirth.IsNullOrWhiteSpace()) { birth.Add(new XElement("CityOfBirth", id.CityOfBirth.ConvertToIso20022().Cut(35))); }
                if (!id.CountryOfBirth.IsNullOrWhiteSpace()) { birth.Add(new XElement("CtryOfBirth", id.CountryOfBirth.ConvertToIso20022())); }
                elem.Add(birth);
            }
            else
            {
                List<XElement> others = HandleOtherIdentification(id.Other);
                if (others != null && others.Any())
                {
                    elem.Add(others);
                }
            }

            return elem;
        }

        /// <summary>
        /// Helper function to write Other Identifications.
        /// </summary>
        private List<XElement> HandleOtherIdentification(List<Identification<string>> ids)
        {
            // Returns null for a null or empty list, and entries with a blank Id are skipped.
            if (ids == null || !ids.Any())
            {
                return null;
            }

            List<XElement> elem = new List<XElement>();

            foreach (Identification<string> id in ids)
            {
                if (!id.Id.IsNullOrWhiteSpace())
                {
                    XElement other = new XElement("Othr");
                    // The Id is cut to 35 characters but not converted, while the other fields
                    // here go through ConvertToIso20022.
                    other.Add(new XElement("Id", id.Id.Cut(35)));
                    // When both scheme code and scheme name are set, two SchmeNm elements are
                    // written, one with Cd and one with Prtry.
                    if (!id.SchemeCode.IsNullOrWhiteSpace()) { other.Add(new XElement("SchmeNm", new XElement("Cd", id.SchemeCode.ConvertToIso20022()))); }
                    if (!id.SchemeName.IsNullOrWhiteSpace()) { other.Add(new XElement("SchmeNm", new XElement("Prtry", id.SchemeName.ConvertToIso20022().Cut(35)))); }
                    if (!id.Issuer.IsNullOrWhiteSpace()) { other.Add(new XElement("Issr", id.Issuer.ConvertToIso20022().Cut(35))); }
                    elem.Add(other);
                }
            }

            return elem;
        }


        /// <summary>
        /// Helper function to write Structured PaymentInformation Variable.
        /// </summary>
        public static XElement HandleStructuredExt(PaymentInformationStructured pi, int maxLength)
        {
            // Builds Strd in the order RfrdDocInf, RfrdDocAmt, CdtrRefInf, Invcr, Invcee,
            // AddtlRmtInf. When maxLength is positive, the additional texts are fitted into
            // whatever is left of maxLength characters of serialized content.
            if (pi == null) { return null; }

            XElement elem = new XElement("Strd");

            // handle RfrdDocInf
            if (pi.ReferredDocInfo != null)
            {
                foreach (string refDoc in pi.ReferredDocInfo)
                {
                    // Each referred document string becomes its own RfrdDocInf element.
                    elem.Add(new XElement("RfrdDocInf", refDoc.ConvertToIso20022()));
                }
            }

            // handle Amount
            if (!pi.ReferredDocAmount.IsNullOrWhiteSpace()) { elem.Add(new XElement("RfrdDocAmt", pi.ReferredDocAmount)); }

            // handle CdtrRef
            if (pi.CreditorRefInfo != null)
            {
                XElement refer = new XElement("CdtrRefInf");
                if (pi.CreditorRefInfo.Type != null)
                {
                    XElement type = new XElement("Tp");

                    // A creditor reference type uses Cd when a code is set and otherwise falls
                    // back to Prtry with the proprietary text.
                    if (!pi.CreditorRefInfo.Type.Code.IsNullOrWhiteSpace())
                    {
                        type.Add(new XElement("CdOrPrtry", new XElement("Cd", pi.CreditorRefInfo.Type.Code.ConvertToIso20022())));
                    }
                    else
                    {
                        type.Add(new XElement("CdOrPrtry", new XElement("Prtry", pi.CreditorRefInfo.Type.Proprietary.ConvertToIso20022())));
                    }

                    if (!pi.CreditorRefInfo.Type.Issuer.IsNullOrWhiteSpace())
                    {
                        type.Add(new XElement("Issr", pi.CreditorRefInfo.Type.Issuer.ConvertToIso20022()));
                    }

                    refer.Add(type);
                }

                if (!pi.CreditorRefInfo.Reference.IsNullOrWhiteSpace()) { refer.Add(new XElement("Ref", pi.CreditorRefInfo.Reference.ConvertToIso20022())); }

                elem.Add(refer);
            }

            // handle Invoicer
            if (!pi.Invoicer.IsNullOrWhiteSpace()) { elem.Add(new XElement("Invcr", pi.Invoicer.ConvertToIso20022())); }
            // handle Invoicee
            if (!pi.Invoicee.IsNullOrWhiteSpace()) { elem.Add(new XElement("Invcee", pi.Invoicee.ConvertToIso20022())); }

            // handle AddtlRmtInf
            int curLength = int.MaxValue;

            if (maxLength > 0)
            {
                // The budget counts the serialized characters inside Strd, without its own tags.
                // Example: with only Invcr "ABC" the header is 31 characters, minus the 13 of the
                // frame is 18, so maxLength 140 leaves 122. An element with no children serializes
                // as <Strd />, which raises the budget by 5.
                int unaffectedFrameLength = "<Strd></Strd>".Length;
                string header = elem.ToString(SaveOptions.DisableFormatting);
                curLength = maxLength - (header.Length - unaffectedFrameLength);

                // Fixed parts that already exceed the limit throw instead of producing a truncated
                // message.
                if (curLength < 0)
                {
                    throw new Exception("Remittance information too long.");
                }
            }

            if (curLength > 0 && pi.AdditionalInfo != null)
            {
                // Each AddtlRmtInf costs 27 characters of tags. Example: from 122 the first text
                // gets 95; a 50-character text leaves 45, and the next text is cut to 18.
                int unaffectedFrameInner = "<AddtlRmtInf></AddtlRmtInf>".Length;

                foreach (string str in pi.AdditionalInfo)
                {
                    curLength -= unaffectedFrameInner;
                    // Once the tags of the next element would not fit, the remaining texts are
                    // dropped.
                    if (curLength <= 0)
                    {
                        break;
                    }

                    string ss = str.ConvertToIso20022().Cut(curLength);
                    elem.Add(new XElement("AddtlRmtInf", ss));
                    curLength -= ss.Length;
                }
            }

            return elem;
        }

        /// <summary>
        /// Helper function to write Structured PaymentInformation Variable.
        /// </summary>
        public XElement HandleStructured(PaymentInformationStructured pi, int maxLength)
        {
            // Visitor entry point; delegates to the static version so the static writers and the
            // visitor produce identical output.
            return HandleStructuredExt(pi, maxLength);
        }

        /// <summary>
        /// Helper function to write Unstructured PaymentInformation Variable.
        /// </summary>
        public static XElement HandleUnstructuredExt(PaymentInformationUnstructured pi, int maxLength)
        {
            // Returns the Ustrd element, or null for null input or text that is blank after
            // conversion and cutting.
            if (pi == null)
            {
                return null;
            }

            XElement rmtInf = new XElement("Ustrd");
            // A maxLength of 0 writes the converted text at full length; any other value cuts it.
            if (maxLength == 0)
            {
                rmtInf.Value = pi.Value.ConvertToIso20022();
            }
            else
            {
                rmtInf.Value = pi.Value.ConvertToIso20022().Cut(maxLength);
            }

            if (rmtInf.Value.IsNullOrWhiteSpace())
            {
                return null;
            }

            return rmtInf;
        }

        /// <summary>
        /// Helper function to write Unstructured PaymentInformation Variable.
        /// </summary>
        public XElement HandleUnstructured(PaymentInformationUnstructured pi, int maxLength)
        {
            // Visitor entry point; delegates to the static version with the same length rule.
            return HandleUnstructuredExt(pi, maxLength);
        }

        #endregion Visitors
    }
}
