/*
 * Declares an async contract that turns an XML response, tagged by a log id and DTA file name,
 * into a Result.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using System.Threading.Tasks;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.BriritorOfx.Version211.SessionTypes
{
    public interface IResponseProcessor
    {
        Task<Result> GetResult(string logGuid, string xmlResponse, string dtaFileName);
    }
}
