/*
 * Base for pain writers. It holds the running totals, the header placeholders and the PmtInf
 * blocks built so far, and it generates PmtInfId and InstrId values. GetOrCreatePmntInf decides
 * whether a transaction's payment information reuses an earlier block or is appended to the frame
 * as a new one, and it writes the chosen identifiers back into the transaction. pmtInfId and
 * instrId are shared counters: each new block id increments pmtInfId and restarts instruction
 * numbering.
 */
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DocumentHandler.DataContracts;
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Payments;
using static Sellaza.Welletro.DocumentHandler.Schemas.SchemaHelper;
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Sellaza.Welletro.DocumentHandler.DocWriterImpl
{
    internal abstract class Pain00xWriter : Iso20022Writer
    {
        protected int numberOfTransactions;
        protected decimal totalAmount;
        protected XElement nbOfTxs;
        protected XElement ctrlSum;
        /// <summary>
        /// Each entry holds a block's PmtInfId, its content key and its element; lookups match on
        /// id, key or both.
        /// </summary>
        internal System.Collections.Generic.List<IdKeyValue> pmntInfos;
        protected int pmtInfId;
        protected int instrId;

        protected System.Collections.Generic.List<BLvlCtrlSumNbrOfTrx> bLvlSumList;
        protected BLvlCtrlSumNbrOfTrx curBLvlSum;

        /// <summary>
        /// Defaults to false; when true, writers add NbOfTxs and CtrlSum to each PmtInf block.
        /// </summary>
        protected bool writeBLvlSum = false;

        public Pain00xWriter(Stream output, SchemaInfo schema, string frameElementName) : base(output, schema, frameElementName)
        {
            pmtInfId = 0;
            instrId = 0;

            this.bLvlSumList = new System.Collections.Generic.List<BLvlCtrlSumNbrOfTrx>();
            this.pmntInfos = new System.Collections.Generic.List<IdKeyValue>();
        }

        /// <summary>
        /// For example, prefix "ABC" gives "ABC-BLVL-3-" followed by a timestamp for the third
        /// block, cut to 35 characters. instrId is reset so InstrIds restart at 1 in each new
        /// block.
        /// </summary>
        private string GetPmtInfId(string prefix = null)
        {
            if (prefix.IsNullOrWhiteSpace())
                prefix = string.Empty;
            else
                prefix = prefix.EndsWith("-") ? prefix : prefix + "-";
            pmtInfId++;
            instrId = 0;
            return string.Format("{0}BLVL-{1}-{2}", prefix, pmtInfId, DateTime.Now.ToString("yyMMddHHmmssff")).Cut(35);
        }

        private string GetInstrId(string prefix = null)
        {
            if (prefix.IsNullOrWhiteSpace())
                prefix = string.Empty;
            else
                prefix = prefix.EndsWith("-") ? prefix : prefix + "-";
            // The 35-character cut applies to the whole string, so a long prefix shortens the
            // tail, starting with the counter.
            instrId++;
            return string.Format("{0}CLVL-{1}-{2}-{3}", prefix, pmtInfId, DateTime.Now.ToString("yyMMddHHmmssff"), instrId).Cut(35);
        }


        public string GetEndToEndId()
        {
            // "ETE" plus a 32-character GUID is exactly 35 characters, so Cut never shortens it.
            return string.Format("ETE{0}", Guid.NewGuid().ToString("N")).Cut(35);
        }

        public XElement GetOrCreatePmntInf(XElement pmntInf, Transaction t)
        {
            string id = t.Identifier;
            // The key is the block's XML text followed by the currency.
            var res = GetOrCreatePmntInf(pmntInf, string.Format("{0}{1}", pmntInf.ToString(), t.Currency), ref id);
            t.Identifier = id;
            return res;
        }

        public XElement GetOrCreatePmntInf(XElement pmntInf, TransactionDirectDebit t)
        {
            string id = t.Identifier;
            var res = GetOrCreatePmntInf(pmntInf, string.Format("{0}{1}", pmntInf.ToString(), t.Currency), ref id);
            t.Identifier = id;
            return res;
        }

        /// <summary>
        /// identifier is both read and replaced: it may carry a PmtInfId and InstrId, and it comes
        /// back with both set.
        /// </summary>
        private XElement GetOrCreatePmntInf(XElement pmntInf, string key, ref string identifier)
        {
            IdKeyValue kv = null;
            var iPmntInf = new IdentifierPainTransaction();
            string pmntInfId = string.Empty;
            if (iPmntInf.Deserialize(identifier))
                if (!iPmntInf.PmtInfId.IsNullOrWhiteSpace())
                    pmntInfId = iPmntInf.PmtInfId;
            // With a PmtInfId, only a block with the same id and the same key is reused. If that
            // id belongs to a block with a different key, the id is dropped and a fresh one is
            // generated. Without an id, any block with the same key is reused.
            if(!pmntInfId.IsNullOrWhiteSpace())
            {
                kv = pmntInfos.Where(x => x.Id == pmntInfId && x.Key == key).FirstOrDefault();

                // If Id exists but key not, new BtchInf is needed
                if(kv==null)
                {
                    kv = pmntInfos.Where(x => x.Id == pmntInfId).FirstOrDefault();
                    if(kv!=null)
                    {
                        kv = null;
                        pmntInfId = string.Empty;
                    }
                }
            }
            else
            {
                kv = pmntInfos.Where(x => x.Key == key).FirstOrDefault();
            }
            if (kv == null)
            {
                // A new id is generated only when none survives; a carried id that matches no
                // block is kept as given.
                if (pmntInfId.IsNullOrWhiteSpace())     // New BtchInf identifier is needed
                    iPmntInf.PmtInfId = GetPmtInfId(iPmntInf.PmntInfIdPrefix);
                pmntInfId = iPmntInf.PmtInfId;
                pmntInf.AddFirst(new XElement("PmtInfId", pmntInfId));
                pmntInfos.Add(new IdKeyValue(pmntInfId, key, pmntInf));
                // The new block is appended to the output frame here, so blocks appear in
                // first-use order.
                frame.Add(pmntInf);
            }
            else
            {
                pmntInf = kv.Value;
                iPmntInf.PmtInfId = kv.Id;
            }
            // A generated InstrId uses the current pmtInfId counter, not necessarily the id of the
            // reused block.
            if (iPmntInf.InstrId.IsNullOrWhiteSpace())
                iPmntInf.InstrId = GetInstrId(iPmntInf.InstrIdPrefix);

            identifier = iPmntInf.Serialize(identifier);

            return pmntInf;
        }


        internal class IdKeyValue
        {
            public IdKeyValue(string id, string key, XElement value)
            {
                this.Id = id;
                this.Key = key;
                this.Value = value;
            }

            public string Id { get; set; }
            public string Key { get; set; }
            public XElement Value { get; set; }
        }

        /// <summary>
        /// Pairs a block's empty NbOfTxs and CtrlSum elements with running values; Total writes the
        /// values into the elements.
        /// </summary>
        public class BLvlCtrlSumNbrOfTrx
        {
            public string PmntInfId { get; set; }
            public XElement CtrlSum { get; set; }
            public XElement NbOfTrx { get; set; }

            public decimal CtrlSumCalc { get; set; }
            public int NbOfTrxCalc { get; set; }

            public BLvlCtrlSumNbrOfTrx()
            {
            }
        }
    }
}
