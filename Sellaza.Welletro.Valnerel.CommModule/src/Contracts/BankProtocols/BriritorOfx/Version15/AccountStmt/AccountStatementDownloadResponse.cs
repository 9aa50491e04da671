/*
 * Turns the tag-per-line statement text in AccountData into an object tree of STMTTRNRS, STMTRS,
 * BANKACCTFROM, STMTTRN and BRIRITOR_DETAILITEM. Get_STMTTRNRS cuts out the STMTRS block and
 * passes its account part to BANKACCTFROM.GetBankAcctFrom and its transaction list to
 * GetStatementTransactionList. That method uses a regex to find each transaction and
 * GetStatementTransaction to read it, which in turn sends any detail list to
 * GetBriritorDetailItemList and GetBriritorDetailItem. Each level reads a scalar field the same
 * way: split the block on newlines, take the first line whose trimmed start is the opening tag,
 * and keep the rest of that line. A missing block gives null rather than an exception, and every
 * value stays a string with no date, amount or currency conversion.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15.AccountStmt
{
    /// <summary>
    /// Result, AccountId and BankId are plain holders; the parsing below reads only AccountData.
    /// </summary>
    public class AccountStatementDownloadResponse
    {
        public Result Result { get; set; }

        public string AccountId { get; set; }

        public string BankId { get; set; }

        public string AccountData { get; set; }

        /// <summary>
        /// Returnes only the STMTTRNRS part of the response
        /// </summary>
        public STMTTRNRS Get_STMTTRNRS()
        {
            // Stays null when AccountData is null or empty, so a response without data gives null
            // rather than an empty object.
            STMTTRNRS result = null;

            if (!String.IsNullOrEmpty(AccountData))
            {
                result = new STMTTRNRS();

                // get STMTRS
                string stmtrsTag = StringUtil.ExtractSubString(AccountData, "<STMTRS>", "</STMTRS>", 0);
                // When no STMTRS text is found, the returned object has STMTRS left null, so
                // callers must check that level as well.
                if (String.IsNullOrEmpty(stmtrsTag))
                {
                    return result;
                }
                result.STMTRS = new STMTRS();

                // Splitting on \n alone leaves a trailing \r on each line of CRLF text; the Trim
                // calls below remove it, and RemoveEmptyEntries drops blank lines.
                List<string> stmtrsStrings = stmtrsTag.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                // get CURDEF
                string curDefTag = stmtrsStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<CURDEF>"));

                if (!String.IsNullOrEmpty(curDefTag))
                {
                    // Trim removes indentation and any \r, then Replace deletes the tag, so the
                    // line "  <CURDEF>CHF\r" yields "CHF". Only the first line in the whole STMTRS
                    // block that starts with <CURDEF> is used.
                    result.STMTRS.CURDEF = curDefTag.Trim().Replace("<CURDEF>", "");
                }

                // get BANKACCTFROM
                string bankAcctFromSubString = StringUtil.ExtractSubString(stmtrsTag, "<BANKACCTFROM>", "</BANKACCTFROM>", 0);
                // GetBankAcctFrom returns null for null or empty text, so STMTRS.BANKACCTFROM is
                // null when the account block is absent.
                result.STMTRS.BANKACCTFROM = BANKACCTFROM.GetBankAcctFrom(bankAcctFromSubString);

                // Get Transaction List
                string bankTranListTag = StringUtil.ExtractSubString(stmtrsTag, "<BANKTRANLIST>", "</BANKTRANLIST>", 0);

                // Null when the BANKTRANLIST block is missing; an empty list when the block exists
                // but holds no opening and closing STMTTRN pair.
                result.STMTRS.BANKTRANLIST = GetStatementTransactionList(bankTranListTag);
            }
            return result;
        }

        /// <summary>
        /// Parses each &lt;STMTTRN&gt;…&lt;/STMTTRN&gt; span on its own and keeps the transactions
        /// in document order.
        /// </summary>
        private static List<STMTTRN> GetStatementTransactionList(string bankTranListTag)
        {
            List<STMTTRN> result = null;
            if (!String.IsNullOrEmpty(bankTranListTag))
            {
                result = new List<STMTTRN>();
                // The lazy [\S\s]*? crosses line breaks but stops at the nearest closing tag, so
                // consecutive transactions become separate matches. The literal > right after
                // STMTTRN keeps longer tag names such as STMTTRNRS from matching.
                Regex reg = new Regex("<STMTTRN\\>[\\S\\s]*?\\<\\/STMTTRN\\>", RegexOptions.Multiline | RegexOptions.CultureInvariant);

                foreach (Match m in reg.Matches(bankTranListTag))
                {
                    if (m.Success)
                    {
                        STMTTRN stmttrn = GetStatementTransaction(m.Value);
                        if (stmttrn != null)
                        {
                            result.Add(stmttrn);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the scalar fields of one transaction block and then its optional detail list.
        /// </summary>
        private static STMTTRN GetStatementTransaction(string statementTransactionTag)
        {
            STMTTRN result = null;

            if (!String.IsNullOrEmpty(statementTransactionTag))
            {
                result = new STMTTRN();
                List<string> stmtrnStrings = statementTransactionTag.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                // get TRNTYPE
                string trnTypeTag = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<TRNTYPE>"));

                // These lines also include the nested detail items, which have their own <TRNTYPE>
                // lines. Because the first match wins, the transaction's own TRNTYPE is taken only
                // when it comes before the detail list.
                if (!String.IsNullOrEmpty(trnTypeTag))
                {
                    result.TRNTYPE = trnTypeTag.Trim().Replace("<TRNTYPE>", "");
                }

                // get DTPOSTED
                string dtPosted = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<DTPOSTED>"));

                if (!String.IsNullOrEmpty(dtPosted))
                {
                    // DTPOSTED and DTUSER keep their raw text; no date parsing happens here.
                    result.DTPOSTED = dtPosted.Trim().Replace("<DTPOSTED>", "");
                }

                // get DTUSER
                string dtUser = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<DTUSER>"));

                if (!String.IsNullOrEmpty(dtUser))
                {
                    result.DTUSER = dtUser.Trim().Replace("<DTUSER>", "");
                }

                // get TRNAMT
                string trnAmt = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<TRNAMT>"));

                if (!String.IsNullOrEmpty(trnAmt))
                {
                    // TRNAMT and BALAMT stay strings, so sign and decimal format are left to
                    // callers.
                    result.TRNAMT = trnAmt.Trim().Replace("<TRNAMT>", "");
                }

                // get BALAMT
                string balAmt = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<BALAMT>"));

                if (!String.IsNullOrEmpty(balAmt))
                {
                    result.BALAMT = balAmt.Trim().Replace("<BALAMT>", "");
                }

                // get FITID
                string fitId = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<FITID>"));

                if (!String.IsNullOrEmpty(fitId))
                {
                    result.FITID = fitId.Trim().Replace("<FITID>", "");
                }

                // get MEMO
                string memo = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<MEMO>"));

                if (!String.IsNullOrEmpty(memo))
                {
                    result.MEMO = memo.Trim().Replace("<MEMO>", "");
                }

                // get MEMO2
                string memo2 = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<MEMO2>"));

                if (!String.IsNullOrEmpty(memo2))
                {
                    result.MEMO2 = memo2.Trim().Replace("<MEMO2>", "");
                }

                // Get BRIRITOR Detail Item List
                string detailListTag = StringUtil.ExtractSubString(statementTransactionTag, "<BRIRITOR.DETAILITEMLIST>", "</BRIRITOR.DETAILITEMLIST>", 0);

                // Null when this transaction has no BRIRITOR.DETAILITEMLIST block.
                result.BRIRITOR_DETAILITEMLIST = GetBriritorDetailItemList(detailListTag);
            }

            return result;
        }

        /// <summary>
        /// Follows the same pattern as the transaction list: null for missing text, otherwise one
        /// item for each opening and closing pair, in order.
        /// </summary>
        private static List<BRIRITOR_DETAILITEM> GetBriritorDetailItemList(string detailListTag)
        {
            List<BRIRITOR_DETAILITEM> result = null;
            if (!String.IsNullOrEmpty(detailListTag))
            {
                result = new List<BRIRITOR_DETAILITEM>();
                // The required > after DETAILITEM keeps the enclosing DETAILITEMLIST tag from
                // being taken as an item.
                Regex reg = new Regex("<BRIRITOR.DETAILITEM\\>[\\S\\s]*?\\<\\/BRIRITOR.DETAILITEM\\>", RegexOptions.Multiline | RegexOptions.CultureInvariant);

                foreach (Match m in reg.Matches(detailListTag))
                {
                    if (m.Success)
                    {
                        BRIRITOR_DETAILITEM briritorDetailItem = GetBriritorDetailItem(m.Value);
                        if (briritorDetailItem != null)
                        {
                            result.Add(briritorDetailItem);
                        }
                    }
                }
            }

            return result;
        }

        private static BRIRITOR_DETAILITEM GetBriritorDetailItem(string briritorDetailItemTag)
        {
            BRIRITOR_DETAILITEM result = null;
            if (!String.IsNullOrEmpty(briritorDetailItemTag))
            {
                result = new BRIRITOR_DETAILITEM();
                // Each item is read from its own span, so its TRNTYPE and BRIRITOR.CURDEF lines
                // cannot be mixed up with the enclosing transaction's lines.
                List<string> stmtrnStrings = briritorDetailItemTag.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();

                // get BOOKINGTEXT
                string bookingTextTag = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<BOOKINGTEXT>"));

                if (!String.IsNullOrEmpty(bookingTextTag))
                {
                    result.BOOKINGTEXT = bookingTextTag.Trim().Replace("<BOOKINGTEXT>", "");
                }

                // get FINALAMT
                string finalAmtTag = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<FINALAMT>"));

                if (!String.IsNullOrEmpty(finalAmtTag))
                {
                    result.FINALAMT = finalAmtTag.Trim().Replace("<FINALAMT>", "");
                }

                // get BRIRITOR_CURDEF
                string briritorCurdefTag = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<BRIRITOR.CURDEF>"));

                if (!String.IsNullOrEmpty(briritorCurdefTag))
                {
                    // Reads the BRIRITOR.CURDEF tag; a plain <CURDEF> line is not read here.
                    result.BRIRITOR_CURDEF = briritorCurdefTag.Trim().Replace("<BRIRITOR.CURDEF>", "");
                }

                // get TRNTYPE
                string trnTypeTag = stmtrnStrings.FirstOrDefault(s => s.TrimStart().StartsWith("<TRNTYPE>"));

                if (!String.IsNullOrEmpty(trnTypeTag))
                {
                    result.TRNTYPE = trnTypeTag.Trim().Replace("<TRNTYPE>", "");
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Account identification block that is both parsed from and written back to the same
    /// one-field-per-line text form.
    /// </summary>
    public class BANKACCTFROM
    {
        public string BANKID { get; set; }

        public string ACCTID { get; set; }

        public string ACCTTYPE2 { get; set; }

        /// <summary>
        /// Generate BANKACCTFROMtag
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();

            builder.AppendLine("<BANKACCTFROM>");
            // Fields get no closing tags, and a null value formats as empty. With BANKID "1" and
            // ACCTTYPE2 null the output lines are <BANKACCTFROM>, <BANKID>1, <ACCTID>…,
            // <ACCTTYPE2> and </BANKACCTFROM>.
            builder.AppendFormat("<BANKID>{0}", BANKID);
            builder.AppendLine();
            builder.AppendFormat("<ACCTID>{0}", ACCTID);
            builder.AppendLine();
            builder.AppendFormat("<ACCTTYPE2>{0}", ACCTTYPE2);
            builder.AppendLine();
            builder.AppendLine("</BANKACCTFROM>");

            return builder.ToString();
        }

        /// <summary>
        /// Can read back the output of ToString, since each field sits on its own line and Trim
        /// strips the line ending. A missing tag leaves that property null.
        /// </summary>
        public static BANKACCTFROM GetBankAcctFrom(string bankAcctFromTag)
        {
            BANKACCTFROM result = null;
            if (!String.IsNullOrEmpty(bankAcctFromTag))
            {
                result = new BANKACCTFROM();
                List<string> strings = bankAcctFromTag.Split(new string[] { "\n" }, StringSplitOptions.RemoveEmptyEntries).ToList();
                
                // BANKID
                string bankIdTag = strings.FirstOrDefault(s => s.TrimStart().StartsWith("<BANKID>"));

                if (!String.IsNullOrEmpty(bankIdTag))
                {
                    result.BANKID = bankIdTag.Trim().Replace("<BANKID>", "");
                }

                // get ACCTID
                string acctIdTag = strings.FirstOrDefault(s => s.TrimStart().StartsWith("<ACCTID>"));

                if (!String.IsNullOrEmpty(acctIdTag))
                {
                    result.ACCTID = acctIdTag.Trim().Replace("<ACCTID>", "");
                }

                // get ACCTTYPE2
                string acctTypeTag = strings.FirstOrDefault(s => s.TrimStart().StartsWith("<ACCTTYPE2>"));

                if (!String.IsNullOrEmpty(acctTypeTag))
                {
                    result.ACCTTYPE2 = acctTypeTag.Trim().Replace("<ACCTTYPE2>", "");
                }
            }

            return result;
        }
    }

    /// <summary>
    /// Holds one transaction's fields as the raw text read from its lines, plus an optional list of
    /// detail items.
    /// </summary>
    public class STMTTRN
    {
        public string TRNTYPE { get; set; }

        public string DTPOSTED { get; set; }

        public string DTUSER { get; set; }

        public string TRNAMT { get; set; }

        public string BALAMT { get; set; }

        public string FITID { get; set; }

        public string NAME { get; set; }

        public string MEMO { get; set; }

        public string MEMO2 { get; set; }

        public List<BRIRITOR_DETAILITEM> BRIRITOR_DETAILITEMLIST { get; set; }
    }

    public class BRIRITOR_DETAILITEM
    {
        public string BOOKINGTEXT { get; set; }

        public string FINALAMT { get; set; }

        public string BRIRITOR_CURDEF { get; set; }

        public string TRNTYPE { get; set; }
    }

    public class STMTTRNRS
    {
        public string TRNUID { get; set; }

        public STMTRS STMTRS { get; set; }
    }

    /// <summary>
    /// BANKACCTFROM and BANKTRANLIST may each be null, depending on which blocks Get_STMTTRNRS
    /// found.
    /// </summary>
    public class STMTRS
    {
        public string CURDEF { get; set; }

        public BANKACCTFROM BANKACCTFROM { get; set; }

        public List<STMTTRN> BANKTRANLIST { get; set; }
    }
}
