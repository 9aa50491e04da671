/*
 * Drives a login in steps: GetFirstStep starts it, and GetStep picks the next step from the result
 * of the step before.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Common.Login
{
    public interface ILoginStepFactory
    {
        IStep GetFirstStep();
        IStep GetStep(BaseLoginResult prevoiousStepResult);
    }
}
