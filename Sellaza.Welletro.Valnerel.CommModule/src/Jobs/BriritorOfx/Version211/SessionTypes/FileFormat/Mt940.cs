/*
 * Turns one statement response into MT940-style text with one block per run of consecutive booking
 * dates. GetContent first works out the opening balance by backing every transaction out of the
 * ledger balance, then stamps each transaction with the balance before it. A second pass has
 * GetContentWithoutTotalLine write each transaction, opening a block with header and opening
 * balance when the date changes, while GetContent closes each block with a closing-balance line.
 * Both methods share one TransactionCalculator that holds the current block's running balance.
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
    public class Mt940 : Mt94XBase
    {

        /// <summary>
        /// Balance before the first transaction is the ledger balance minus the sum of all amounts.
        /// Example: ledger 100.00 with amounts 30.00 and -10.00 gives 100 - 20 = 80. An empty or
        /// unparsable amount throws FormatException from Sub.
        /// </summary>
        private decimal GetStartBalance(List<StatementTransaction> transactions, LedgerBalance ledgerBalance)
        {
            TransactionCalculator calc = new TransactionCalculator();
            foreach (StatementTransaction t in transactions)
            {
                calc.Sub(t.TrnAmt);
            }
            calc.Add(ledgerBalance.BalAmt);
            return calc.GetTotal();
        }

        protected override string GetContent(Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts.StatementResponse statementResponse)
        {
            // The closing line after the loop needs at least one real date in currentBchDate,
            // which this non-empty check guarantees.
            if (statementResponse == null ||
                statementResponse.BankTranList == null || statementResponse.BankTranList.StmtTrn == null || statementResponse.BankTranList.StmtTrn.Count == 0 ||
                statementResponse.LedgerBal == null || string.IsNullOrEmpty(statementResponse.LedgerBal.BalAmt))
                return string.Empty;

            decimal startBalance = GetStartBalance(statementResponse.BankTranList.StmtTrn, statementResponse.LedgerBal);

            // Each transaction gets the balance before it, so a block's opening line can start
            // from its first transaction. Continuing the example, the first gets 80 and the second
            // 110. The response's transaction objects are modified.
            foreach (StatementTransaction t in statementResponse.BankTranList.StmtTrn)
            {
                t.BalanceAmount = startBalance;
                decimal traAmountDecimal = Decimal.Zero;
                if (!decimal.TryParse(t.TrnAmt, NumberStyles.Any, CultureInfo.InvariantCulture, out traAmountDecimal))
                {
                    throw new FormatException(string.Format("Not possible to parse {0} into decimal number", t.TrnAmt));
                }
                startBalance += traAmountDecimal;
            }


            TransactionCalculator calculator = new TransactionCalculator();
            StringBuilder builder = new StringBuilder();
            // "*" means no block is open yet, so nothing is closed before the first transaction.
            String currentBchDate = "*";
            foreach (StatementTransaction statementTransaction in statementResponse.BankTranList.StmtTrn)
            {
                // The user date wins over the posted date and is cut to yyyyMMdd; a value shorter
                // than eight characters throws ArgumentOutOfRangeException.
                string statementTransactionDate = string.IsNullOrEmpty(statementTransaction.DtUser) ? statementTransaction.DtPosted : statementTransaction.DtUser;
                statementTransactionDate = statementTransactionDate.Substring(0, 8);

                string transactionContentWithoutTotalLine;

                // Closes the previous block. It must run before GetContentWithoutTotalLine, which
                // clears the calculator when it opens the next block. Grouping only follows
                // consecutive dates, so a date that reappears later opens a separate block.
                if (currentBchDate != statementTransactionDate && currentBchDate != "*")
                {
                    String total = calculator.TotalToString();

                    // Substring(2) turns yyyyMMdd into yyMMdd; the sign comes from the total and
                    // the amount is unsigned with a comma.
                    string line62 = Get62Line(Mt940Constants.BALANCE_TYPE, calculator.SignAbbreviation, currentBchDate.Substring(2), statementResponse.CurDef, total);
                    builder.Append(line62);
                    builder.AppendLine();
                    builder.AppendLine();
                }

                transactionContentWithoutTotalLine = GetContentWithoutTotalLine(statementResponse.CurDef
                                                                               , statementResponse.BankAcctFrom
                                                                               , currentBchDate
                                                                               , statementTransaction
                                                                               , calculator);
                builder.Append(transactionContentWithoutTotalLine);

                // Updated only after the call, so GetContentWithoutTotalLine still sees the
                // previous date and detects the change.
                currentBchDate = statementTransactionDate;
            }

            string line62C = Get62Line(Mt940Constants.BALANCE_TYPE, calculator.SignAbbreviation, currentBchDate.Substring(2), statementResponse.CurDef, calculator.TotalToString());
            builder.Append(line62C);
            builder.AppendLine();
            builder.AppendLine();

            return builder.ToString();
        }

        /// <summary>
        /// Writes one transaction's lines and feeds its amount into the shared calculator, from
        /// which GetContent later reads the block's closing balance.
        /// </summary>
        private string GetContentWithoutTotalLine(
                                                string accountCurrency,
                                                BankAccount bankAcctFrom,
                                                String currentBchDate,
                                                StatementTransaction transaction,
                                                TransactionCalculator calculator)
        {
            StringBuilder builder = new StringBuilder();

            string transactionCbcDate = (string.IsNullOrEmpty(transaction.DtUser) ? transaction.DtPosted : transaction.DtUser);
            transactionCbcDate = transactionCbcDate.Substring(0, 8);

            // A new date opens a block: two blank lines, then :20:, :25: with "230" for an empty
            // bank id, :28:, and an opening balance taken from the balance stamped on this
            // transaction after the calculator is cleared.
            if (currentBchDate != transactionCbcDate)
            {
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
                string orderNumber = GetAuftragsNummer(transactionCbcDate);
                // The sequence number is the day of year of the booking date.
                builder.Append(Get28Line(orderNumber));
                builder.AppendLine();

                //:60F:
                calculator.Clear();
                calculator.Add(transaction.BalanceAmount);
                string line60 = Get60Line(Mt940Constants.BALANCE_TYPE
                                        , calculator.SignAbbreviation
                                        , transactionCbcDate.Substring(2)
                                        , accountCurrency
                                        , calculator.TotalToString());
                builder.Append(line60);
                builder.AppendLine();
            }

            //:61:
            string trnAmt = string.IsNullOrEmpty(transaction.TrnAmt) ? "0.00" : transaction.TrnAmt;
            // A missing amount counts as zero and is written as a credit. The signed text is added
            // before the minus is stripped, so debits lower the running balance. Example: "-12.50"
            // adds -12.50 and is written as D with "12,50".
            calculator.Add(trnAmt);
            string sign;
            if (trnAmt[0] == '-')
            {
                trnAmt = trnAmt.Substring(1);
                sign = "D";
            }
            else
            {
                sign = "C";
            }
            trnAmt = trnAmt.Replace(".", ",");
            // Passes yyMMdd of the posted date, MMdd of the booking date, D or C, the third
            // character of the currency code ("EUR" gives "R"), the comma amount, two constants
            // and an empty bank reference.
            string line61 = Get61Line(transaction.DtPosted.Substring(2, 6)
                                    , transactionCbcDate.Substring(4, 4)
                                    , sign
                                    , accountCurrency.Substring(2, 1)
                                    , trnAmt
                                    , Mt940Constants.BUCHUNGSSCHLUESSEL
                                    , Mt940Constants.REFERENCE
                                    , string.Empty);
            builder.Append(line61);
            builder.AppendLine();

            //:86:
            string line86 = Get86Line(transaction.Memo ?? string.Empty);
            // Each memo item and then each detail line follows on its own line without a tag.
            builder.Append(line86);
            builder.AppendLine();

            //append briritorMemoItems if any

            if (transaction.BriritorMemoList != null && transaction.BriritorMemoList.BriritorMemoItems != null && transaction.BriritorMemoList.BriritorMemoItems != null)
            {
                foreach (BriritorMemoItem item in transaction.BriritorMemoList.BriritorMemoItems)
                {
                    builder.AppendFormat("{0}", item.BriritorMemo);
                    builder.AppendLine();
                }
            }

            List<string> detailValues = GetMt940InfoList(transaction.BriritorStmtTrnDetailList);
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
    }
}
