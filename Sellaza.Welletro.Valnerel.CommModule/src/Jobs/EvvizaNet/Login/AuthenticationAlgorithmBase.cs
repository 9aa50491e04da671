/*
 * Runs the login as a chain of steps: given the step that just ran, GetNextStep returns the step
 * to run next, moving from the auth-type step to credentials and then to the challenge. The
 * constructor stores one set of settings, and every step built receives that same set in the same
 * order. GetNextStep is virtual, so a derived algorithm can change the order, while the base
 * version ends the chain by returning null.
 */
using Newtonsoft.Json;
using XHelper.ServiceContracts.Data;
using XHelper.ServiceContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.CalcLogin;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.mAuthLogin;
using Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login.SmsLogin;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login
{
  /// <summary>
  /// Shared login sequence: get auth type, send credentials, send challenge, then finish.
  /// </summary>
  public abstract class AuthenticationAlgorithmBase : IAuthenticationAlgorithm
  {

    /// <summary>
    /// These readonly fields are set once in the constructor, so every step one instance builds
    /// shares the same dialog manager, logger and settings.
    /// </summary>
    protected readonly DialogManager _dialogManager;
    protected readonly IValnerelLogManager _valnerelLogger;
    protected readonly LogType _logType;
    protected readonly EvvizaNetContractDTO _evvizaNetContractDto;
    protected readonly string _languageCode;
    /// <summary>
    /// Passed on unchanged in the application position of each step's constructor.
    /// </summary>
    protected readonly string _applicatiom;
    protected readonly string _version;
    protected readonly EvvizaParams _sellazaParams;
    protected readonly IHelperManager _specificPlatform;


    /// <summary>
    /// Stores each argument as given, without checking it.
    /// </summary>
    public AuthenticationAlgorithmBase(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType, EvvizaNetContractDTO evvizaNetContractDto,
      string languageCode, string applicatiom, string version, EvvizaParams sellazaParams, IHelperManager specificPlatform
      )
    {
      _dialogManager = dialogManager;
      _valnerelLogger = valnerelLogger;
      _logType = logType;
      _evvizaNetContractDto = evvizaNetContractDto;
      _languageCode = languageCode;
      _applicatiom = applicatiom;
      _version = version;
      _sellazaParams = sellazaParams;
      _specificPlatform = specificPlatform;
    }

    /// <summary>
    /// Returns null after the challenge step to end the login, and also for any step type not
    /// listed here.
    /// </summary>
    public virtual IStep GetNextStep(EvvizaLoginResult prevoiousStepResult, IStep previousStep) {
      // previousStep is asked for its type in each branch, so it must not be null.
      IStep evvizaNetNextStep_ = null;
      // Each step is built new with the same contract, language and platform settings, so steps
      // keep no state between them.
      if (previousStep.GetStepType() == LoginStepType.eGetAuthType) {
        evvizaNetNextStep_ = new SendCredentialsStep(_dialogManager, _valnerelLogger, _logType, _evvizaNetContractDto, _languageCode, _applicatiom, _version, _sellazaParams, _specificPlatform);
      }
      else if (previousStep.GetStepType() == LoginStepType.eSendPassword) {
        // The step after credentials is matched by eSendPassword, so the credentials step must
        // report that type for the challenge step to follow.
        evvizaNetNextStep_ = new SendChallengeStep(_dialogManager, _valnerelLogger, _logType, _evvizaNetContractDto, _languageCode, _applicatiom, _version, _sellazaParams, _specificPlatform);
      }
      else if (previousStep.GetStepType() == LoginStepType.eSendChallenge) {
        evvizaNetNextStep_ = null;
      }
      return evvizaNetNextStep_;
    }
  }
}
