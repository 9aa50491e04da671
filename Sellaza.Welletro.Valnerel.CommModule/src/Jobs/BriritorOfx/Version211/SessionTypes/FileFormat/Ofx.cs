/*
 * Builds a text export of OFX account statements: every statement transaction response from every
 * given result is serialized back to XML and wrapped in a header line with its position, bank and
 * account. The public GetContent flattens the lists into one and hands it to a private overload
 * that formats each entry and joins them with a Delimiter line. An entry that fails to serialize
 * or format is logged and skipped. The output may then hold fewer entries than the input, while
 * the header indexes still count every entry.
 */
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts.Comm;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes.FileFormat
{
    public class Ofx : Contracts.BankProtocols.BriritorOfx.Version211.IFileFormat
    {
        private IValnerelLogManager _logger;
        private LogType _logType;

        public Ofx(IValnerelLogManager logger, LogType logType)
        {
            _logger = logger;
            _logType = logType;
        }

        public async Task<string> GetContent(List<AccountStatementResult> statementList)
        {
            // Null or empty input returns an empty string without logging anything.
            if (statementList == null || statementList.Count == 0)
            {
                return string.Empty;
            }

            var stmtTrnRsLst = new List<StatementTransactionResponse>();
            foreach (var accountStatementResult in statementList)
            {
                // Results whose transaction list is null or empty add nothing to the combined
                // list.
                if (accountStatementResult.OfxAccountStatementResponse.BankMsgsRsV1.StmtTrnRsList != null &&
                    accountStatementResult.OfxAccountStatementResponse.BankMsgsRsV1.StmtTrnRsList.Count != 0)
                {
                    stmtTrnRsLst.AddRange(accountStatementResult.OfxAccountStatementResponse.BankMsgsRsV1.StmtTrnRsList);
                }
            }

            return await GetContent(stmtTrnRsLst);
        }

        #region Private helpers

        private async Task<string> GetContent(List<StatementTransactionResponse> stmtTrnRsLst)
        {
            ExceptionDispatchInfo capturedException = null;
            var sb = new StringBuilder();
            for (int i = 0; i < stmtTrnRsLst.Count; i++)
            {
                // Reset on each pass so an exception from an earlier entry is not logged again for
                // this one.
                capturedException = null;
                try
                {
                    var serialized = XmlUtil.Serialize(stmtTrnRsLst[i], Encoding.UTF8, true, false);
                    string serializedOriginalContent = StringUtil.ExtractSubString(serialized, "<StatementTransactionResponse>",
                            "</StatementTransactionResponse>", 0);

                    // The index is the entry's position in the flattened list across all results,
                    // not within its own account statement.
                    string content = GetContent(i,
                        stmtTrnRsLst[i].StmtRs.BankAcctFrom.BankId,
                        stmtTrnRsLst[i].StmtRs.BankAcctFrom.AcctId,
                        serializedOriginalContent);

                    // Each entry is followed by a new line and the Delimiter element, so the text
                    // ends with a delimiter and every entry after the first begins right after
                    // one.
                    sb.Append(content);
                    sb.AppendLine();
                    sb.Append(
                        "<Delimiter>---------------------------------------------------------------------</Delimiter>");
                }
                catch (Exception ex)
                {
                    capturedException = ExceptionDispatchInfo.Capture(ex);
                }

                if (capturedException != null)
                {
                    // When StmtRs is null the transaction ID is logged as an empty string.
                    await _logger.FatalExceptionTask(_logType, capturedException.SourceException,
                        "Exception in Ofx.GetContent: TransactionId = \"{0}\"",
                        stmtTrnRsLst[i].StmtRs != null ? stmtTrnRsLst[i].TransactionId : string.Empty);
                }
            }

            return sb.ToString();
        }

        /// <summary>
        /// E.g. index 2, bank X, account Y and body B give a new line, [index: 2; bc: X; account:
        /// Y], another new line and then B in double quotes.
        /// </summary>
        private string GetContent(int index, string bankId, string accountId, string statementTransactionResponseXml)
        {
            return string.Format("\n[index: {0}; bc: {1}; account: {2}]\n\"{3}\"", index, bankId, accountId, statementTransactionResponseXml);
        }


        #endregion
    }
}
