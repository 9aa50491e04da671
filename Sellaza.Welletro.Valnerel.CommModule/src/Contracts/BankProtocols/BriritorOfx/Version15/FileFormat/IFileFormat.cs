/*
 * Declares one synchronous method that renders a list of statement download responses into a
 * single string of file content.
 */
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15.AccountStmt;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15.FileFormat
{
    public interface IFileFormat
    {
        string GetContent(List<AccountStatementDownloadResponse> statementList);
    }
}
