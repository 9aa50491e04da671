/*
 * Same role as the other IFileFormat, but asynchronous: GetContent takes statement results and
 * hands back the file content through a Task.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts.Comm;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211
{
    public interface IFileFormat
    {
        Task<string> GetContent(List<AccountStatementResult> transactions);
    }
}
