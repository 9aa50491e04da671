/*
 * Base for the MT94x formats: it filters an account statement result down to its successful
 * statement responses and lets a subclass render each one. The list overload concatenates the text
 * for several account results. The per-result overload checks the result code, the sign-on status
 * and that statements are present, then passes each response whose status is "0" to the abstract
 * GetContent. The remaining members build single tag lines, the day-of-year sequence number and
 * the extra detail lines that subclasses assemble.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts.Comm;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.MT94X;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.FileFormat
{
    public abstract class Mt94XBase : IFileFormat
    {
        /// <summary>
        /// Renders one statement response; empty text means it adds nothing.
        /// </summary>
        protected abstract string GetContent(StatementResponse statementResponse);

        public string GetContent(AccountStatementResult statementResult)
        {
            // A failed or incomplete result gives empty text instead of an exception.
            if (statementResult == null ||
                statementResult.OfxAccountStatementResponse == null ||
                statementResult.Result.ResultCode != 0 ||
                statementResult.OfxAccountStatementResponse.SignOnMsgsRsV1 == null ||
                statementResult.OfxAccountStatementResponse.SignOnMsgsRsV1.SignOnResponse.Status.Code != "0" ||
                statementResult.OfxAccountStatementResponse.BankMsgsRsV1 == null || statementResult.OfxAccountStatementResponse.BankMsgsRsV1.StmtTrnRsList == null || statementResult.OfxAccountStatementResponse.BankMsgsRsV1.StmtTrnRsList.Count == 0)
                return string.Empty;

            StringBuilder builder = new StringBuilder();
            foreach (StatementTransactionResponse statementTransactionResponse in statementResult.OfxAccountStatementResponse.BankMsgsRsV1.StmtTrnRsList)
            {
                // Responses with a status other than "0" are skipped while the rest are still
                // rendered.
                if (statementTransactionResponse.Status.Code == "0")
                {
                    builder.Append(GetContent(statementTransactionResponse.StmtRs));
                }
            }

            return builder.ToString();
        }

        /// <summary>
        /// Joins the per-result texts in list order without separators. Nothing inside is awaited,
        /// so the returned task is already complete, and a null list throws at the foreach.
        /// </summary>
        public async Task<string> GetContent(List<AccountStatementResult> statementList)
        {
            StringBuilder builder = new StringBuilder();
            foreach (AccountStatementResult t in statementList)
            {
                string glm = GetContent(t);
                if (!string.IsNullOrEmpty(glm))
                {
                    builder.Append(glm);
                }
            }

            return builder.ToString();
        }


        /// <summary>
        /// Builds extra text lines from a transaction's details, in order, and returns an empty
        /// list rather than null when there are none.
        /// </summary>
        protected List<string> GetMt940InfoList(List<BriritorStmtTrnDetail> detailItems)
        {
            List<string> stmtTranDetail = new List<string>();
            if (detailItems != null && detailItems.Count > 0)
            {
                foreach (BriritorStmtTrnDetail u in detailItems)
                {
                    // Descriptions that are empty after trimming are dropped. BOOKING items become
                    // "description currency amount" with "CHF" and "0.00" as defaults, so " Fee "
                    // with no currency and amount "5.00" gives "Fee CHF 5.00". The amount keeps
                    // its original text.
                    string briritorDesc = string.IsNullOrEmpty(u.BriritorDesc) ? string.Empty : u.BriritorDesc.Trim();
                    if (!string.IsNullOrEmpty(briritorDesc))
                    {
                        if (u.BriritorType == "BOOKING")
                        {
                            string currency = string.IsNullOrEmpty(u.BriritorCurDef) ? "CHF" : u.BriritorCurDef;
                            string amount = "0.00";
                            if (!string.IsNullOrEmpty(u.BriritorAmt))
                            {
                                amount = u.BriritorAmt;
                            }
                            stmtTranDetail.Add(string.Format("{0} {1} {2}", briritorDesc, currency, amount));
                        }
                        else
                        {
                            stmtTranDetail.Add(briritorDesc);
                        }
                    }
                }
            }
            return stmtTranDetail;
        }

        #region ":" lines
        protected string Get20Line(string contractReference)
        {
            return string.Format(":20:{0}", contractReference);
        }

        protected string Get25Line(string bankId, string accountId)
        {
            return string.Format(":25:{0}/{1}", bankId, accountId);
        }

        protected virtual string Get28Line(string orderNumber)
        {
            return string.Format(":28:{0}", orderNumber);
        }

        protected string Get60Line(string balanceType, string sign, string transactionDate, string accountCurrency, string startBalance)
        {
            // The balance type follows "60" directly, then sign, date, currency and amount with no
            // separators; Get62Line uses the same layout.
            return string.Format(":60{0}:{1}{2}{3}{4}", balanceType, sign, transactionDate, accountCurrency, startBalance);
        }

        protected string Get61Line(string currencyDate, string transactionDate, string sign, string accountCurrencyCode, string amount, string mt940Buchungsschluessel, string mt940_referenz, string bankReference)
        {
            // Fields follow one another without separators and the bank reference comes after
            // "//", so an empty reference leaves the line ending in "//".
            return string.Format(":61:{0}{1}{2}{3}{4}{5}{6}//{7}"
                                      , currencyDate
                                      , transactionDate
                                      , sign
                                      , accountCurrencyCode
                                      , amount
                                      , mt940Buchungsschluessel
                                      , mt940_referenz
                                      , bankReference);
        }

        protected string Get62Line(string balanceType, string sign, string currentTranDate, string accountCurrency, string total)
        {
            return string.Format(":62{0}:{1}{2}{3}{4}", balanceType, sign, currentTranDate, accountCurrency, total);
        }

        protected string Get86Line(string transactionText)
        {
            return string.Format(":86:{0}", transactionText);
        }
        #endregion

        /// <summary>
        /// Returns the day of year of a yyyyMMdd date as text, so January gives 1 to 31 and the
        /// year's last day 365 or 366. Fewer than eight characters give empty text, and an invalid
        /// date makes ParseExact throw FormatException.
        /// </summary>
        protected string GetAuftragsNummer(string buchungsDatum)
        {
            if (buchungsDatum.Length < 8)
            {
                return string.Empty;
            }
            return DateTime.ParseExact(buchungsDatum.Substring(0, 8), "yyyyMMdd", CultureInfo.InvariantCulture).DayOfYear.ToString();
        }

    }
}
