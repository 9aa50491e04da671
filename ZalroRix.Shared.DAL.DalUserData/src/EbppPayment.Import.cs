using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Import of downloaded e-bills: a PayNet bill (XML-FSCM invoice, with its PDF) and the
    /// PostFinance e-bill download, which holds one or more yellowbill Envelopes. Each bill becomes an
    /// EbppPayment of the current mandator; a credit note is kept as evidence, a bill already there
    /// (same biller and bill number) is skipped.
    /// </summary>
    public partial class EbppPayment
    {
        public static EbppImportResult ImportPayNetPayment(byte[] xmlData, byte[] pdfData)
        {
            XElement invoice = ReadXml(xmlData);
            string billerId = FirstValue(FirstElement(invoice, "BILLER"), "Pid");
            string billNumber = FirstValue(FirstElement(invoice, "MESSAGE-REFERENCE", "INVOICE-REFERENCE"), "Reference-No");
            decimal amount = ParseAmount(FirstValue(FirstElement(invoice, "INVOICE-AMOUNT", "SUMMARY"), "Amount"));
            string type = (string)FirstElement(invoice, "INVOICE")?.Attribute("Type") ?? string.Empty;
            bool credit = amount < 0 || type.StartsWith("EG", StringComparison.OrdinalIgnoreCase);

            var ebpp = NewEbpp(billerId + "/" + billNumber, credit ? EbppPaymentGw.DocType.PayNetCredit : EbppPaymentGw.DocType.PayNetInvoice);
            if (ebpp == null)
                return EbppImportResult.AlreadyExists;

            XElement biller = FirstElement(invoice, "BILLER");
            XElement address = FirstElement(biller, "NAME-ADDRESS");
            SetBeneficiary(ebpp, FirstValue(address, "Line-35", "NAME"), FirstValue(address, "STREET"), FirstValue(address, "Zip"), FirstValue(address, "City"), FirstValue(address, "Country"));
            ebpp.EbppId = billerId;
            ebpp.BenReference = billNumber;
            XElement bank = FirstElement(biller, "BANK-INFO");
            string account = FirstValue(bank, "Acct-No");
            string esrReference = FirstValue(biller, "Doc-Reference");
            SetPayment(ebpp, account, esrReference, FirstValue(bank, "BankId"));
            ebpp.Amount = Math.Abs(amount);
            ebpp.Currency = FirstValue(invoice, "Currency") is string currency && currency.Length == 3 ? currency : "CHF";
            ebpp.DueDate = ParseDate(FirstValue(FirstElement(invoice, "PAYMENT-TERMS"), "Date")) ?? DateTime.Today;
            ebpp.XmlAvailable = true;
            ebpp.XmlData = xmlData;
            ebpp.PdfAvailable = pdfData != null && pdfData.Length > 0;
            ebpp.PdfData = pdfData;
            ebpp.Save();
            return credit ? EbppImportResult.ImportedAsEvidence : EbppImportResult.Successful;
        }

        /// <summary>
        /// Imports every yellowbill Envelope of the download and adds to the counters: total bills,
        /// credit notes, bills already there, failed bills and imported bills. True when no bill failed.
        /// </summary>
        public static bool ImportListDownloadedYellowBills(byte[] data, ref int total, ref int credit, ref int doublet, ref int error, ref int imported)
        {
            XElement root = ReadXml(data);
            IEnumerable<XElement> envelopes = root.Name.LocalName == "Envelope"
                ? new[] { root }
                : root.Descendants().Where(e => e.Name.LocalName == "Envelope").ToArray();
            bool allImported = true;
            foreach (XElement envelope in envelopes)
            {
                total++;
                try
                {
                    switch (ImportYellowBill(envelope))
                    {
                        case EbppImportResult.Successful:
                            imported++;
                            break;
                        case EbppImportResult.ImportedAsEvidence:
                            credit++;
                            break;
                        default:
                            doublet++;
                            break;
                    }
                }
                catch (Exception ex)
                {
                    error++;
                    allImported = false;
                    Utilities.LogException(ex);
                }
            }
            return allImported;
        }

        private static EbppImportResult ImportYellowBill(XElement envelope)
        {
            XElement header = FirstElement(FirstElement(envelope, "Bill"), "Header");
            string billerId = FirstValue(envelope, "BillerID");
            string documentId = FirstValue(header, "DocumentID") ?? FirstValue(envelope, "TransactionID");
            string documentType = FirstValue(header, "DocumentType") ?? string.Empty;
            bool credit = documentType.IndexOf("CREDIT", StringComparison.OrdinalIgnoreCase) >= 0;
            string currency = FirstValue(header, "Currency") ?? "CHF";

            var ebpp = NewEbpp(billerId + "/" + documentId,
                currency == "EUR" ? EbppPaymentGw.DocType.EBillSepa : EbppPaymentGw.DocType.EBillInvoice);
            if (ebpp == null)
                return EbppImportResult.AlreadyExists;

            XElement address = FirstElement(FirstElement(header, "SenderParty"), "Address");
            SetBeneficiary(ebpp, FirstValue(address, "CompanyName", "FamilyName"), FirstValue(address, "Address1"), FirstValue(address, "ZIP"), FirstValue(address, "City"), FirstValue(address, "Country"));
            ebpp.EbppId = billerId;
            ebpp.BenReference = documentId;
            XElement payment = FirstElement(header, "PaymentInformation");
            string account = FirstValue(payment, "ESRCustomerNumber", "IBAN");
            SetPayment(ebpp, account, FirstValue(payment, "ESRReferenceNumber", "CreditorReference"), null);
            ebpp.Amount = ParseAmount(FirstValue(FirstElement(envelope, "Summary"), "TotalAmountDue", "TotalAmountInclusiveTax"));
            ebpp.Currency = currency;
            ebpp.DueDate = ParseDate(FirstValue(payment, "PaymentDueDate")) ?? DateTime.Today;
            ebpp.XmlAvailable = true;
            ebpp.XmlData = Encoding.UTF8.GetBytes(envelope.ToString());
            string pdf = FirstElement(envelope, "Appendix")?.Elements().FirstOrDefault(d => ((string)d.Attribute("MimeType") ?? string.Empty).Contains("pdf"))?.Value;
            ebpp.PdfAvailable = !string.IsNullOrWhiteSpace(pdf);
            ebpp.PdfData = ebpp.PdfAvailable == true ? Convert.FromBase64String(pdf.Trim()) : null;
            ebpp.Save();
            return credit ? EbppImportResult.ImportedAsEvidence : EbppImportResult.Successful;
        }

        /// <summary>
        /// A new row for the bill with that key, or null when the mandator has it already.
        /// </summary>
        private static EbppPayment NewEbpp(string uniqueKey, EbppPaymentGw.DocType docType)
        {
            var existing = new EbppPaymentCollection(KindOfDB.UserData);
            existing.Query.Where(existing.Query.UniqueKey == uniqueKey, existing.Query.MandatorId == UserContext.Instance.CurrentMandatorId);
            if (existing.Query.Load() && existing.Count > 0)
                return null;

            var ebpp = new EbppPayment(KindOfDB.UserData, DbOpenMode.ReadWrite);
            ebpp.EbppPaymentId = Guid.NewGuid();
            ebpp.UniqueKey = uniqueKey.Length > 100 ? uniqueKey.Substring(0, 100) : uniqueKey;
            ebpp.DocType = (short)docType;
            ebpp.InDate = DateTime.Now;
            ebpp.MandatorId = UserContext.Instance.CurrentMandatorId;
            return ebpp;
        }

        private static void SetBeneficiary(EbppPayment ebpp, string name, string street, string postCode, string town, string country)
        {
            ebpp.BenAddr1 = Cut(name, 50);
            ebpp.BenAddr2 = Cut(street, 50);
            ebpp.BenAddr3 = Cut(((postCode ?? string.Empty) + " " + (town ?? string.Empty)).Trim(), 50);
            ebpp.BenName = Cut(name, 70);
            ebpp.BenPstCd = Cut(postCode, 16);
            ebpp.BenTwnNm = Cut(town, 35);
            ebpp.BenCtry = Cut(country, 2);
        }

        /// <summary>
        /// An ISR participant number with its reference makes an ISR payment, a QR-IBAN a QR payment,
        /// any other account a domestic bank payment.
        /// </summary>
        private static void SetPayment(EbppPayment ebpp, string account, string reference, string clearing)
        {
            account = (account ?? string.Empty).Replace(" ", string.Empty);
            reference = (reference ?? string.Empty).Replace(" ", string.Empty);
            ebpp.BenAccount = Cut(account, 50);
            ebpp.ComReference = Cut(reference, 27);
            if (!account.StartsWith("CH") && !account.StartsWith("LI") && account.Length > 0 && reference.Length > 0)
                ebpp.PaymentType = (short)Constants.PaymentType.ESR;
            else if (account.Length > 4 && int.TryParse(account.Substring(4, Math.Min(5, account.Length - 4)), out int iid) && iid >= 30000 && iid <= 31999)
                ebpp.PaymentType = (short)Constants.PaymentType.QR_QRR;
            else
                ebpp.PaymentType = (short)Constants.PaymentType.BC;
            if (int.TryParse(clearing, out int bc))
                ebpp.BankBc = bc;
        }

        private static XElement ReadXml(byte[] data)
        {
            using (var stream = new MemoryStream(data))
            {
                return XDocument.Load(stream).Root;
            }
        }

        /// <summary>
        /// The first element below (or at) the node with one of the local names.
        /// </summary>
        private static XElement FirstElement(XElement node, params string[] names)
        {
            if (node == null)
                return null;
            if (names.Contains(node.Name.LocalName))
                return node;
            return node.Descendants().FirstOrDefault(e => names.Contains(e.Name.LocalName));
        }

        private static string FirstValue(XElement node, params string[] names)
        {
            string value = FirstElement(node, names)?.Value.Trim();
            return string.IsNullOrEmpty(value) ? null : value;
        }

        private static decimal ParseAmount(string text)
        {
            return decimal.Parse(text ?? throw new InvalidDataException("The bill has no amount."), NumberStyles.Number, CultureInfo.InvariantCulture);
        }

        private static DateTime? ParseDate(string text)
        {
            if (string.IsNullOrEmpty(text))
                return null;
            string[] formats = { "yyyy-MM-dd", "yyyyMMdd", "yyyy-MM-ddTHH:mm:ss", "dd.MM.yyyy" };
            return DateTime.TryParseExact(text.Length > 19 ? text.Substring(0, 19) : text, formats, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date)
                ? date : (DateTime?)null;
        }

        private static string Cut(string text, int length)
        {
            return text == null || text.Length <= length ? text : text.Substring(0, length);
        }
    }
}
