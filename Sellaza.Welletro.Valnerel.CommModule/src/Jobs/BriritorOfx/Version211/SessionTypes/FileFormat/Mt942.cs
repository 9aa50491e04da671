/*
 * Turns one statement response into the body of an MT942 intraday report. GetContent walks the
 * transactions in order and hands each one, with the date of the transaction before it, to
 * GetContentWithoutTotalLine. That method writes a block header (:20:, :25:, :28C:, :34F:, :13D:)
 * whenever the date changes, then the :61:, :86:, memo and detail lines, but only for transactions
 * dated today or later. One TransactionCalculator is shared across every call and collects debit
 * and credit counts and totals, which GetContent writes as :90D: and :90C: after the loop.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.MT94X;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.FileFormat
{
    /// <summary>
    /// Builds MT942 intraday reports. Only dates from today onward are written, and the debit and
    /// credit counts and totals are summed into :90D: and :90C: lines.
    /// </summary>
    public class Mt942 : Mt94XBase
    {
        protected override string GetContent(Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts.StatementResponse statementResponse)
        {
            // A null response, a missing list and an empty list all give an empty string, so the
            // caller gets no header at all.
            if (statementResponse == null ||
                statementResponse.BankTranList == null ||
                statementResponse.BankTranList.StmtTrn == null ||
                statementResponse.BankTranList.StmtTrn.Count == 0)
                return string.Empty;

            StringBuilder builder = new StringBuilder();
            // "*" can never equal an eight-digit date, so the first transaction always takes the
            // date-change branch.
            String currentBchDate = "*";
            TransactionCalculator calculator = new TransactionCalculator();

            foreach (StatementTransaction statementTransaction in statementResponse.BankTranList.StmtTrn)
            {
                // DtUser is preferred and DtPosted is the fallback, and the first eight characters
                // are read as yyyyMMdd; a shorter string throws here.
                String statementTransactionDate = (string.IsNullOrEmpty(statementTransaction.DtUser) ? statementTransaction.DtPosted : statementTransaction.DtUser).Substring(0, 8);
                string statementContentWithoutTotalLine = GetContentWithoutTotalLine(statementResponse.CurDef
                                                                                   , statementResponse.BankAcctFrom
                                                                                   , currentBchDate
                                                                                   , statementTransaction
                                                                                   , calculator);

                builder.Append(statementContentWithoutTotalLine);
                // Updated only after the call, so each call compares against the previous
                // transaction's date. This happens even when that transaction was skipped as past,
                // so a later one with the same date also gets no header.
                currentBchDate = statementTransactionDate;
            }

            // :90D: and :90C: are written once, after every block, and each is left out when there
            // are no entries of that sign.
            if (calculator.AnzahlDUmsaetze > 0)
            {
                //:90D:
                string line90D = Get90Line('D', calculator.AnzahlDUmsaetze, statementResponse.CurDef, calculator.DebitTotalToString());
                builder.Append(line90D);
                builder.AppendLine();
            }

            if (calculator.AnzahlCUmsaetze > 0)
            {
                //:90C:
                string line90C = Get90Line('C', calculator.AnzahlCUmsaetze, statementResponse.CurDef, calculator.CreditTotalToString());
                builder.Append(line90C);
                builder.AppendLine();
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns the text for one transaction, which is an optional block header plus its entry
        /// lines, or an empty string when the transaction is dated before today.
        /// </summary>
        private string GetContentWithoutTotalLine(
                                                   string accountCurrency,
                                                   BankAccount bankAcctFrom,
                                                   String currentBchDate,
                                                   StatementTransaction statementTransaction,
                                                   TransactionCalculator calculator)
        {
            string statementTransactionDate = (string.IsNullOrEmpty(statementTransaction.DtUser) ? statementTransaction.DtPosted : statementTransaction.DtUser);
            statementTransactionDate = statementTransactionDate.Substring(0, 8);

            StringBuilder builder = new StringBuilder();
            // "Today" is the local machine date. Transactions dated before it are skipped.
            string currentDate = DateTime.Now.ToString("yyyyMMdd");
            // This is set before the date check so that a transaction repeating the previous date,
            // which gets no header, still gets the past-or-present decision.
            bool currentBchDateNeeded = DateTime.ParseExact(statementTransactionDate, "yyyyMMdd", CultureInfo.InvariantCulture)
                                        >= DateTime.ParseExact(currentDate, "yyyyMMdd", CultureInfo.InvariantCulture);

            if (currentBchDate != statementTransactionDate)
            {
                DateTime transactionBatchDate = DateTime.ParseExact(statementTransactionDate, "yyyyMMdd", CultureInfo.InvariantCulture);
                DateTime currentHpDate = DateTime.ParseExact(currentDate, "yyyyMMdd", CultureInfo.InvariantCulture);
                // The header is written only when the date changes. A repeat of an already skipped
                // date keeps currentBchDateNeeded false from the check above, so it is skipped too.
                currentBchDateNeeded = (transactionBatchDate >= currentHpDate);

                if (currentBchDateNeeded)
                {
                    // The two blank lines separate this block from the previous one or from the
                    // start of the content.
                    builder.AppendLine();
                    builder.AppendLine();

                    //:20:
                    builder.Append(Get20Line("FTXSTARTUMS"));
                    builder.AppendLine();

                    //:25:
                    builder.Append(Get25Line(String.IsNullOrEmpty(bankAcctFrom.BankId) ? "230" : bankAcctFrom.BankId,
                                bankAcctFrom.AcctId ?? string.Empty));
                    builder.AppendLine();

                    //:28:
                    string orderNumber = GetAuftragsNummer(statementTransactionDate);
                    builder.Append(Get28Line(orderNumber));
                    builder.AppendLine();

                    //:34F:
                    builder.AppendLine(@":34F:CHFD0,00");
                    builder.AppendLine(@":34F:CHFC0,00");

                    // The date-time stamp uses local time with a fixed "+0100" offset.
                    builder.AppendFormat(":13D:{0}+0100", DateTime.Now.ToString("yyMMddHHmm"));
                    builder.AppendLine();
                }
            }

            // A past transaction returns here with an empty builder, because a header is only
            // written when the flag is true.
            if (!currentBchDateNeeded)
                return builder.ToString();

            string sign;
            //:61:
            string trnAmt = string.IsNullOrEmpty(statementTransaction.TrnAmt) ? "0.00" : statementTransaction.TrnAmt;
            // The running total gets the signed amount. An unparsable amount throws
            // FormatException and stops the whole report. A missing amount becomes "0.00" and is
            // counted as a credit.
            calculator.Add(trnAmt);
            // A leading minus marks a debit. For example, "-12.30" becomes "12.30" with sign "D",
            // and "12,30" after the replace below.
            if (trnAmt[0] == '-')
            {
                trnAmt = trnAmt.Substring(1);
                sign = "D";
            }
            else
            {
                sign = "C";
            }

            // Must get the amount after the minus is removed, because the sign comes in as a
            // separate argument.
            calculator.AddUmsatzBetrag4VM(sign[0], trnAmt);

            // The comma is swapped in only after both calculator calls, which parse with the
            // invariant culture and would reject "12,30" as a decimal.
            trnAmt = trnAmt.Replace(".", ",");

            // The value date is DtPosted characters 2–7 (yyMMdd), and the entry date is MMdd of
            // the chosen transaction date. The currency argument is the third letter of the code,
            // for example "CHF" gives "F".
            string line61 = Get61Line(statementTransaction.DtPosted.Substring(2, 6)
                                    , statementTransactionDate.Substring(4, 4)
                                    , sign
                                    , accountCurrency.Substring(2, 1)
                                    , trnAmt
                                    , Mt940Constants.BUCHUNGSSCHLUESSEL
                                    , Mt940Constants.REFERENCE
                                    , string.Empty);
            builder.Append(line61);
            builder.AppendLine();

            //:86:
            string line86 = Get86Line(statementTransaction.Memo??string.Empty);
            builder.Append(line86);
            builder.AppendLine();

            //append briritorMemoItems if any

            if (statementTransaction.BriritorMemoList != null && statementTransaction.BriritorMemoList.BriritorMemoItems != null && statementTransaction.BriritorMemoList.BriritorMemoItems != null)
            {
                // Each memo item goes on its own line directly after :86:, in list order.
                foreach (BriritorMemoItem item in statementTransaction.BriritorMemoList.BriritorMemoItems)
                {
                    builder.AppendFormat("{0}", item.BriritorMemo);
                    builder.AppendLine();
                }
            }

            // Detail lines follow the memo lines; a null or empty result adds nothing.
            List<string> detailValues = GetMt940InfoList(statementTransaction.BriritorStmtTrnDetailList);
            if (detailValues != null && detailValues.Count > 0)
            {
                foreach (string detailValue in detailValues)
                {
                    builder.AppendFormat("{0}", detailValue);
                    builder.AppendLine();
                }
            }

            return builder.ToString();

        }

        /// <summary>
        /// MT942 uses the :28C: tag and adds page number 1 to the sequence number.
        /// </summary>
        protected override string Get28Line(string mt940_auftragsnr)
        {
            return string.Format(":28C:{0}/1", mt940_auftragsnr);
        }

        private string Get90Line(char sign, Int32 anzahlCUmsaetze, string currency, string total)
        {
            // Example: Get90Line('D', 3, "CHF", "150,00") gives ":90D:3CHF150,00". The count is
            // written without padding, and the total arrives already formatted without a sign.
            return string.Format(
                @":90{0}:{1}{2}{3}",
                sign,
                anzahlCUmsaetze,
                currency,
                total);
        }
    }
}
