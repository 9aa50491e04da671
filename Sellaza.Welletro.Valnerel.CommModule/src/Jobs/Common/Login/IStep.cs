/*
 * One login step: Execute receives the password, contract, batch logs, certificate file with its
 * password and the previous result, and returns a BaseLoginResult, the type
 * ILoginStepFactory.GetStep takes to choose what follows.
 */
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login
{
    public interface IStep
    {
        Task<BaseLoginResult> Execute(string logGuid, string password, ContractDetailDTO contractDetailDto,  BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, FileInfoDTO certInfo, string certPassword, BaseLoginResult lastLoginResult);
    }
}
