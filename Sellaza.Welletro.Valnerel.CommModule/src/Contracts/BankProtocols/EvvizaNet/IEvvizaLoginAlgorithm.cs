/*
 * Describes a login as a chain of steps. The algorithm picks the next step from the previous step
 * and its result, and each step runs with the transition info, contract, batch log data and last
 * result, reporting its own type.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public interface IAuthenticationAlgorithm
    {
        IStep GetNextStep(EvvizaLoginResult prevoiousStepResult, IStep previousStep);
    }

    public interface IStep
    {
        System.Threading.Tasks.Task<EvvizaLoginResult> Execute(StateTransitionInfo info, Valnerel.InternalContracts.EvvizaNetContractDTO evvizaContract, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem, EvvizaLoginResult lastLoginResult);
        LoginStepType GetStepType();
    }

    /// <summary>
    /// Aliases share values, so a switch cannot list both names.
    /// </summary>
    public enum LoginStepType
    {
        eCreateSession,
        eSendPassword,
        eSendChallenge,

        // The session step is the one that learns the authentication type; the password step
        // sends the credentials.
        eGetAuthType = eCreateSession,
        eSendCredentials = eSendPassword
    }
}
