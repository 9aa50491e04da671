/*
 * Shared base for PayNet session handlers. It holds the contract, logging and dialog state, builds
 * one SOAP client over HTTPS in the constructor, and produces the Authorization that goes with
 * each service call. GetAuthorization reuses the cached _credentials. When there are none,
 * GetCredentials takes the user id and password from the contract, or asks the user through the
 * dialog manager if either is blank. Resetting _credentials to null forces a fresh lookup, and
 * possibly a prompt, on the next GetAuthorization call.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.PayNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.CommModule.PayNetClient;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.PayNet.SessionTypes
{
  public class BaseHandler
  {
    protected PayNetContractDTO _payNetContractDto;
    private readonly BatchLogDTO _batchLogDto;
    private readonly DialogManager _dialogManager;
    protected readonly LogType _logType;
    /// <summary>
    /// Konfiguration der Verbindung für einen Makler
    /// </summary>
    protected readonly PayNetParams _sellazaParams;
    /// <summary>
    /// Logger-Klasse für den gesamten Prozess
    /// </summary>
    protected readonly IValnerelLogManager _valnerelLogger;
    /// <summary>
    /// neu eingegebene Vertragsdaten
    /// </summary>
    protected UserCredentialResponse _credentials;

    /// <summary>
    /// Created once per handler in the constructor and shared by every service call the handler
    /// makes.
    /// </summary>
    protected DWSPortClient _client;

    public BaseHandler(PayNetContractDTO payNetContractDto, BatchLogDTO batchLogDto, DialogManager dialogManager, LogType logType, PayNetParams sellazaParams, IValnerelLogManager valnerelLogger)
    {
      _payNetContractDto = payNetContractDto;
      _batchLogDto = batchLogDto;
      _dialogManager = dialogManager;
      _logType = logType;
      _sellazaParams = sellazaParams;
      _valnerelLogger = valnerelLogger;
      // Must run after _sellazaParams is assigned, because GetClient reads its Url.
      GetClient();
    }

    private void GetClient()
    {
      string url = $"https://{_sellazaParams.Url}";

      // Transport security encrypts the channel itself, which fits the https address built above.
      var binding = new System.ServiceModel.BasicHttpBinding
      {
        Name = "UserNameSoapBinding",
        Security = { Mode = System.ServiceModel.BasicHttpSecurityMode.Transport }
      };
      var endpointAddress = new System.ServiceModel.EndpointAddress(url);
     _client = new DWSPortClient(binding , endpointAddress );
    }

    /// <summary>
    /// Bereite Eingabemaske vor
    /// </summary>
    /// <param name="logGuid">LOgguid für Debugging</param>
    /// <param name="loginAtempt">wie oft wurden bereits die Authorization gefragt</param>
    /// <param name="lastErrorMessage">letzte Fehlermeldundg des Servers</param>
    /// <returns></returns>
    protected async Task<UserCredentialResponse> GetCredentials(string logGuid, int loginAtempt, string lastErrorMessage)
    {
      UserCredentialResponse credentials;
      // Both the contract number (used as user id) and the stored password must be non-blank to
      // skip the dialog; if either is missing the user is asked for both.
      if (string.IsNullOrWhiteSpace(_payNetContractDto.Contract.Number) || string.IsNullOrWhiteSpace(_payNetContractDto.Password))
      {
        credentials = await GetUsernameAndPassword(logGuid, _payNetContractDto.Contract, _batchLogDto, loginAtempt, lastErrorMessage);
      }
      else
      {
        credentials = new UserCredentialResponse
        {
          UserId = _payNetContractDto.Contract.Number,
          Password = _payNetContractDto.Password
        };
      }
      return credentials;
    }

    private async Task<UserCredentialResponse> GetUsernameAndPassword(string logGuid, ContractDetailDTO contractDetailDto, BatchLogDTO batchLogDto, int loginAttemptNo, string lastLoginErrorMessage)
    {
      string displayMessage = string.Empty;

      // Attempt 0 shows the first-time prompt. For example, attempt 2 shows "Der 2.
      // Login-Versuch..." together with the server's last error message.
      if (loginAttemptNo > 0)
      {
        // Gescheiterte Verbindung
        displayMessage =
          $"Der {loginAttemptNo}. Login-Versuch war nicht erfolgreich. Rückmeldung der Bank: '{lastLoginErrorMessage}'. Bitte geben sie die fehlenden Vertragdaten erneut ein. Diese werden nicht gespeichert.";
      }
      else
      {
        displayMessage = $"Bitte geben sie die fehlenden Vertragsdaten ein. Diese werden nicht gespeichert.";
      }
      // The dialog may return null or a response marked IsCanceled; GetAuthorization treats both
      // as cancellation.
      return await _dialogManager.GetUserIdAndPasswordTask(_logType, loginAttemptNo, displayMessage, contractDetailDto, _batchLogDto);
    }

    /// <summary>
    /// erneute oder erste Abfrage der Authorization
    /// </summary>
    /// <param name="logGuid">LOgguid für Debugging</param>
    /// <param name="loginAtempt">wie oft wurden bereits die Authorization gefragt</param>
    /// <param name="lastErrorMessage">letzte Fehlermeldundg des Servers</param>
    /// <returns></returns>
    protected async Task<Authorization> GetAuthorization(string logGuid, int loginAtempt, string lastErrorMessage)
    {
      // Credentials stay cached across calls until something sets _credentials back to null.
      if (_credentials == null)
      {
        _credentials = await GetCredentials(logGuid, loginAtempt, lastErrorMessage);
        if ((_credentials == null) || _credentials.IsCanceled)
        {
          await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Message = \"Session canceled by the user.\"", logGuid);
          // A null Authorization is the cancellation signal, so callers stop instead of calling
          // the service.
          return null;
        }
      }
      var result = new Authorization();
      // With IsPayNet set, "_PM" is appended to the user id, so "12345" becomes "12345_PM";
      // otherwise the id is sent unchanged.
      result.UserName = _credentials.UserId + (_sellazaParams.IsPayNet ? "_PM" : "");
      result.Password = _credentials.Password;
      return (result);
    }
  }
}
