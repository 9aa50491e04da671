using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using System.Xml.Linq;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts.DataContracts;

namespace Sellaza.Welletro.Valnerel.Implementation.ProcessLogic
{
    /// <summary>
    /// The unsigned MBS electronic synopsis (Stuzza MBS 7.0.04 EBZ) of pain.001/pain.008 order
    /// files: one section per order file, one section entry per payment block, the SHA-256 of
    /// the order files as hash value, stored as a new file of the contract.
    /// </summary>
    public partial class ValnerelIntraImpl
    {
        private static readonly XNamespace Ebz = "http://www.stuzza.at/MBS/V7.0.04/EBZ";

        public async Task<FileInfoDTO> WriteUnsignedMbsSynopsis(Guid contractId, IEnumerable<Guid> fileIds, MbsSynopsisParameterDTO param)
        {
            DateTime now = DateTime.Now;
            string ebzId = now.ToString("yyyyMMddHHmmssff", CultureInfo.InvariantCulture);
            var sections = new List<XElement>();
            int totalTxs = 0;
            decimal ctrlSum = 0m;
            string msgId = ebzId;
            using (var sha = SHA256.Create())
            {
                foreach (Guid fileId in fileIds)
                {
                    FileInfoDTO info = await GetFileInfo(fileId);
                    byte[] content = await DownloadFile(fileId, 0, info.OriginalFileSize);
                    sha.TransformBlock(content, 0, content.Length, null, 0);

                    XElement order = XDocument.Parse(Encoding.UTF8.GetString(content)).Root.Elements().First();
                    XNamespace ns = order.Name.Namespace;
                    bool directDebit = order.Name.LocalName == "CstmrDrctDbtInitn";
                    msgId = (string)order.Element(ns + "GrpHdr")?.Element(ns + "MsgId") ?? msgId;

                    var details = new List<XElement>();
                    decimal sectionSum = 0m;
                    int seq = 0;
                    foreach (XElement pmtInf in order.Elements(ns + "PmtInf"))
                    {
                        var txs = pmtInf.Elements(ns + (directDebit ? "DrctDbtTxInf" : "CdtTrfTxInf")).ToList();
                        decimal batchSum = txs.Sum(tx => decimal.Parse(tx.Descendants().First(e => e.Name.LocalName == "InstdAmt").Value, CultureInfo.InvariantCulture));
                        XElement account = pmtInf.Element(ns + (directDebit ? "CdtrAcct" : "DbtrAcct"));
                        string ccy = (string)account?.Element(ns + "Ccy") ?? "EUR";
                        details.Add(new XElement(Ebz + "SctnDtls",
                            new XElement(Ebz + "SeqNb", (++seq).ToString("000000")),
                            new XElement(Ebz + "OrdrTpSpcfc", directDebit ? "SDD" : "SCT"),
                            new XElement(Ebz + "Acct", new XAttribute("Ccy", ccy), new XElement(Ebz + "IBAN", account?.Descendants().FirstOrDefault(e => e.Name.LocalName == "IBAN")?.Value)),
                            new XElement(Ebz + "BtchRef", (string)pmtInf.Element(ns + "PmtInfId")),
                            new XElement(Ebz + "BtchSum", new XAttribute("Ccy", ccy), batchSum.ToString("0.00", CultureInfo.InvariantCulture)),
                            new XElement(Ebz + "ExctnDt", (string)pmtInf.Element(ns + (directDebit ? "ReqdColltnDt" : "ReqdExctnDt"))),
                            new XElement(Ebz + "NbOfTxs", txs.Count)));
                        sectionSum += batchSum;
                        totalTxs += txs.Count;
                    }
                    ctrlSum += sectionSum;
                    sections.Add(new XElement(Ebz + "EbzSctns",
                        new XElement(Ebz + "SctnHdr",
                            new XElement(Ebz + "SctnNb", (sections.Count + 1).ToString("000")),
                            new XElement(Ebz + "OrdrTpGnrl", directDebit ? "SEPA-LASTSCHRIFT" : "SEPA-ÜBERWEISUNG"),
                            new XElement(Ebz + "Ref", ebzId)),
                        details,
                        new XElement(Ebz + "ChckSum", sectionSum.ToString("0.00", CultureInfo.InvariantCulture))));
                }
                sha.TransformFinalBlock(new byte[0], 0, 0);

                var document = new XElement(Ebz + "Document",
                    new XAttribute(XNamespace.Xmlns + "ds", "http://www.w3.org/2000/09/xmldsig#"),
                    new XElement(Ebz + "MBS_Electronic_Synopsis",
                        new XElement(Ebz + "GrpHdr", new XElement(Ebz + "MsgId", msgId)),
                        new XElement(Ebz + "EBZCore",
                            new XElement(Ebz + "EbzHdr",
                                new XElement(Ebz + "CreDtTm", now.ToString("yyyy-MM-ddTHH:mm:sszzz", CultureInfo.InvariantCulture)),
                                new XElement(Ebz + "EbzId", ebzId),
                                new XElement(Ebz + "HashVal", BitConverter.ToString(sha.Hash).Replace("-", string.Empty)),
                                new XElement(Ebz + "InstnNm", param.BankComputerName),
                                new XElement(Ebz + "OrgSystm", param.SystemName),
                                new XElement(Ebz + "CstmrNm", new XElement(Ebz + "CpnyNm", param.CompanyName), new XElement(Ebz + "Prsn", param.Person))),
                            new XElement(Ebz + "EbzTrlr",
                                new XElement(Ebz + "NbOfSctns", sections.Count),
                                new XElement(Ebz + "TtlNbOfTxs", totalTxs),
                                new XElement(Ebz + "CtrlSum", ctrlSum.ToString("0.00", CultureInfo.InvariantCulture))),
                            sections),
                        new XElement(Ebz + "XMLDSig",
                            (param.SignatureInfos ?? Enumerable.Empty<MbsSynopsisSignatureInfoDTO>()).Select(si =>
                                new XElement(Ebz + "AddtlSgntrInf", new XAttribute("Id", si.Id),
                                    new XElement(Ebz + "Dspsr", new XElement(Ebz + "DspsrNm", si.DisposerName), new XElement(Ebz + "DspsrNbr", si.DisposerNumber)))))));

                byte[] data = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + document.ToString(SaveOptions.DisableFormatting));
                Guid synopsisId = await StartUploadFile(contractId, Guid.Empty, "Synopsis.XML", null, "Synopsis.XML", null, "XML", false, data, data.Length);
                return await GetFileInfo(synopsisId);
            }
        }
    }
}
