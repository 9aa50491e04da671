/*
 * Drives a full login and logout for one contract. LoginTask either delegates to the platform
 * OAuth login or runs the step chain. In the chain, CreateSessionStep runs first; then an
 * authentication algorithm chosen from the returned token type hands out the next step after each
 * successful one, until it returns null or a step fails. The authentication type found along the
 * way is kept for the AuthenticationType property. On IspError or IspFatalError, an info dialog
 * with the bank's message is shown through the shared DialogManager before the result is returned.
 * Logout follows the same split between OAuth and session.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login
{
	public class LoginManager : CommResultsHandler
	{
		private readonly IValnerelIntraService _valnerelIntraService;
		private readonly IValnerelLogManager _valnerelLogger;
		private readonly LogType _logType;
		private readonly IHelperManager _specificPlatform;
		private readonly string _swCode;
		private readonly string _swVersion;
		private readonly EvvizaParams _sellazaParams;
		private readonly EvvizaOAuthRequestPar _oAuthParams;
		private readonly string _languageCode;
		private readonly DialogManager _dialogManager;
		/// <summary>
		/// Built once in the constructor with the same DialogManager, logger and parameters, so
		/// every step it produces shares them with this manager.
		/// </summary>
		private EvvizaNetLoginStepFactory _loginStepsFactory;
		private EvvizaNetContractDTO _contract;
		/// <summary>
		/// Empty until a login runs; LoginTask and LoginOAuthTask both set it.
		/// </summary>
		private string _authenticationType;

		public LoginManager(
			EvvizaNetContractDTO evvizaContract,
			IValnerelIntraService valnerelIntraService,
			IValnerelLogManager valnerelLogger,
			LogType logType,
			IHelperManager specificPlatform,
			string languageCode,
			string getSwCode,
			string getSwVersion,
			EvvizaParams sellazaParams,
			EvvizaOAuthRequestPar oAuthParams) : base(valnerelLogger, logType)
		{
			_valnerelIntraService = valnerelIntraService;
			_valnerelLogger = valnerelLogger;
			_logType = logType;
			_specificPlatform = specificPlatform;
			_languageCode = languageCode;
			_swCode = getSwCode;
			_swVersion = getSwVersion;
			_sellazaParams = sellazaParams;
			_oAuthParams = oAuthParams;
			_contract = evvizaContract;
			// The manager creates this DialogManager itself; the step factory and the failed-login
			// dialog both use this single instance.
			_dialogManager = new DialogManager(_valnerelIntraService, valnerelLogger);

			_loginStepsFactory = new EvvizaNetLoginStepFactory(_dialogManager, _valnerelLogger, _logType, _swCode, _swVersion, evvizaContract, _languageCode, _sellazaParams, _specificPlatform);
		}

		public DialogManager UiDialogManager => _dialogManager;

		public EvvizaParams Parameters => _sellazaParams;

		public string AuthenticationType => _authenticationType;

		public async Task<EvvizaLoginResult> LoginTask(string logGuid, BatchLogDTO batchLogDto, BatchLogItemDTO batchLogItem)
		{
			// When OAuth is enabled, the session steps are skipped entirely, and the OAuth result
			// is returned without the failed-login dialog.
			if (_oAuthParams.OAuthLoginEnabled)
			{
				return await LoginOAuthTask();
			}

			// The create-session step is built directly rather than through the factory, and it
			// gets an empty application string.
			IStep currentLoginStep = new CreateSessionStep(_dialogManager, _valnerelLogger, _logType, _contract, _languageCode, string.Empty, _swVersion, _sellazaParams, _specificPlatform);
			StateTransitionInfo loginInfo = new StateTransitionInfo();
			// ContractId must be set before Execute, because CreateSessionStep builds its request
			// body from it.
			loginInfo.ContractId = _contract.Contract.Number;

			EvvizaLoginResult initialLoginResult = await currentLoginStep.Execute(loginInfo, _contract, batchLogDto, batchLogItem, null);

			EvvizaLoginResult stepResult;
			// CREATE SESSION was a success, so continue with authentication algorithm
			if (initialLoginResult.ExeResult.Status == ExeStatus.IspContinue)
			{
				// The token type is copied into loginInfo before the factory is asked, because the
				// factory picks the algorithm from loginInfo; an unknown type gives a null
				// algorithm.
				loginInfo.AuthType = initialLoginResult.AuthenticationType;
				_authenticationType = initialLoginResult.AuthenticationType;
				IAuthenticationAlgorithm algorithm = _loginStepsFactory.GetAuthenticationAlgorithm(loginInfo);
				if (algorithm == null)
				{
					EvvizaLoginResult resultBad = new EvvizaLoginResult();
					resultBad.ExeResult = new ExeResult();
					resultBad.ExeResult.Status = ExeStatus.IspFatalError;
					resultBad.ExeResult.Result.ResultCode = 99;
					resultBad.ExeResult.Result.ResultDescription = "Authentication algorithm is unknown!";
					return resultBad;
				}

				// for first step, need to check special step to do
				currentLoginStep = algorithm.GetNextStep(initialLoginResult, currentLoginStep);

				// search next step to perform based on algorithm
				stepResult = initialLoginResult;
				// Trace: step A returns IspContinue and GetNextStep gives step B. If B also
				// returns IspContinue and GetNextStep then gives null, the loop ends with B's
				// IspContinue result. If B had returned IspTerminate instead, the loop breaks and
				// that result is returned. Each step receives the previous step's result as
				// lastLoginResult.
				do
				{
					stepResult = await currentLoginStep.Execute(loginInfo, _contract, batchLogDto, batchLogItem, stepResult);

					// login step was success, so continue
					if (stepResult.ExeResult.Status == ExeStatus.IspContinue)
					{
						currentLoginStep = algorithm.GetNextStep(stepResult, currentLoginStep);
					}

					// login step was a failed, so stop
					if (stepResult.ExeResult.Status != ExeStatus.IspContinue)
					{
						break;
					}
				} while (currentLoginStep != null);
			}
			// CREATE SESSION failed, so stop here
			else
			{
				stepResult = initialLoginResult;
			}

			// Last steps response contains the bank response we need to send back
			stepResult.AuthenticationType = loginInfo.AuthType;

			// DLA14-44481: Display Details - Important error message when cannot login into account
			if (stepResult.ExeResult.Status == ExeStatus.IspError || stepResult.ExeResult.Status == ExeStatus.IspFatalError)
			{
				string errorMessage = ErrorHelper.GetErrorMessage(stepResult.ExeResult.BankResponse);
				// The dialog call is awaited, but the input it returns is not used.
				await ShowInfoMessage(batchLogDto, _contract.Contract.Number, errorMessage);
			}

			return stepResult;
		}

		/// <summary>
		/// On success, the OAuth cookies are installed on the shared HTTP helper so that later
		/// requests run in the logged-in session. On failure, a user cancellation is told apart
		/// from other errors. AuthenticationType is set to "OAUTH" in every case.
		/// </summary>
		private async Task<EvvizaLoginResult> LoginOAuthTask()
		{
			EvvizaLoginResult result = new EvvizaLoginResult();
			// The cast requires _valnerelLogger to be an ValnerelLogManager; any other implementation throws
			// InvalidCastException here.
			ILogger specificPlatformLogger = new LogWrapper((ValnerelLogManager)_valnerelLogger);

			EvvizaOAuthResponse oAuthResponse = await _specificPlatform.EvvizaExtensions.EvvizaOAuthLogin(_oAuthParams, _specificPlatform, specificPlatformLogger);

			if (oAuthResponse.LoggedIn)
			{
				_specificPlatform.HttpWebRequest.SetCookieCollection(oAuthResponse.Cookies);
				result.ExeResult = new ExeResult()
				{
					Status = ExeStatus.IspContinue
				};
			}
			else
			{
				if (oAuthResponse.CanceledByUser)
				{
					result.ExeResult = await processCanceledByUser();
				}
				else
				{
					result.ExeResult = await processGeneralError("OAuth login failed");
				}
			}
			result.AuthenticationType = "OAUTH";
			_authenticationType = result.AuthenticationType;
			return result;
		}

		public async Task Logout()
		{
			if (_oAuthParams.OAuthLoginEnabled)
			{
				await LogoutOAuth();
				return;
			}

			// The session logout builds an https URL for /IHB_Mobile/user/security/sessions on the
			// configured Url, sends DELETE with a timeout of 4000, and only logs the reply.
			string url = string.Format("https://{0}{1}",
				_sellazaParams.Url + "/IHB_Mobile",
				"/user/security/sessions");
			XHttpWebRequestPar webRequestDelete = EvvizaNetJob.CreateHttpRequest(HttpMethod.DELETE, url, 4000, string.Empty, _sellazaParams);

			await _valnerelLogger.InfoTask(_logType, "Log out: DELETE session Url = \"{0}\" ProxyUrl = \"{1}\"", webRequestDelete.Url, webRequestDelete.ProxyUrl);

			XHttpWebResponse result = await _specificPlatform.HttpWebRequest.Delete(webRequestDelete);

			await _valnerelLogger.InfoTask(_logType, "Logged out from the session: StatusCode = \"{0}\" Response = \"{1}\"",
				result.StatusCode, result.XmlData);
		}

		private async Task LogoutOAuth()
		{
			// The OAuth logout posts an empty body to /logout directly under the configured Url,
			// without the /IHB_Mobile prefix.
			string url = string.Format("https://{0}{1}",
				_sellazaParams.Url,
				"/logout");
			XHttpWebRequestPar webRequest = EvvizaNetJob.CreateHttpRequest(HttpMethod.POST, url, 4000, string.Empty, _sellazaParams);

			await _valnerelLogger.InfoTask(_logType, "Log out: Post session Url = \"{0}\" ProxyUrl = \"{1}\"", webRequest.Url, webRequest.ProxyUrl);

			XHttpWebResponse result = await _specificPlatform.HttpWebRequest.Post(webRequest);

			await _valnerelLogger.InfoTask(_logType, "Logged out from the session: StatusCode = \"{0}\" Response = \"{1}\"",
				result.StatusCode, result.XmlData);
		}

		private async Task ShowInfoMessage(BatchLogDTO batchLogDto, string contractNumber, string message)
		{
			Welletro.Valnerel.DataContracts.MetaXchangeDTO metaXchange = GetMetaXchange4InfoMessage(contractNumber, message);
			await _dialogManager.GetUserInputByValnerelIntraTask(metaXchange, batchLogDto, null);
		}

		/// <summary>
		/// Builds a dialog with Cancel and OK buttons, where Cancel is also the cancel button and
		/// OK is the default. The page name and title both come from the same resource.
		/// </summary>
		private static Welletro.Valnerel.DataContracts.MetaXchangeDTO GetMetaXchange4InfoMessage(string contractNumber, string message)
		{
			Welletro.Valnerel.DataContracts.MetaXchangeDTO receiveTemplate = new Welletro.Valnerel.DataContracts.MetaXchangeDTO();

			receiveTemplate.MetaPage = new Welletro.Valnerel.DataContracts.MetaDataPageDTO();
			receiveTemplate.MetaPage.PageName = StringResource.EVVIZA_LoginWithECodeDialogText;
			receiveTemplate.MetaPage.Title = StringResource.EVVIZA_LoginWithECodeDialogText;

			receiveTemplate.Buttons = new Welletro.Valnerel.DataContracts.MetaDataButtonsDTO();
			receiveTemplate.Buttons.Items = new System.Collections.Generic.List<Welletro.Valnerel.DataContracts.MetaDataChoiceDTO.Item>();

			Welletro.Valnerel.DataContracts.MetaDataChoiceDTO.Item button = new Welletro.Valnerel.DataContracts.MetaDataChoiceDTO.Item();
			button.Key = MetaXchangeConverter.BUTTON_CANCEL_KEY;
			button.Name = StringResource.CancelDialogText;
			receiveTemplate.Buttons.Items.Add(button);
			receiveTemplate.Buttons.Cancel = button;

			button = new Welletro.Valnerel.DataContracts.MetaDataChoiceDTO.Item();
			button.Key = MetaXchangeConverter.BUTTON_OK_KEY;
			button.Name = "OK";
			receiveTemplate.Buttons.Items.Add(button);
			receiveTemplate.Buttons.Default = button;

			receiveTemplate.MetaPage.Items = GetPageItems4InfoMessage(contractNumber, message);

			return receiveTemplate;
		}

		/// <summary>
		/// Returns two groups: the first holds the message as a single labelled item, and the
		/// second holds the general contract information for contractNumber.
		/// </summary>
		private static System.Collections.Generic.List<Welletro.Valnerel.DataContracts.MetaDataBaseDTO> GetPageItems4InfoMessage(string contractNumber, string message)
		{
			System.Collections.Generic.List<Welletro.Valnerel.DataContracts.MetaDataBaseDTO> items = new System.Collections.Generic.List<Welletro.Valnerel.DataContracts.MetaDataBaseDTO>();

			Welletro.Valnerel.DataContracts.MetaDataGroupDTO formGroup = new Welletro.Valnerel.DataContracts.MetaDataGroupDTO();
			formGroup.Items = new System.Collections.Generic.List<Welletro.Valnerel.DataContracts.MetaDataBaseDTO>();
			formGroup.Label = Resources.StringResource.EVVIZA_ValidationProcedureLabel;

			formGroup.Items.Add((new Welletro.Valnerel.DataContracts.MetaDataBaseDTO() { Label = message }));

			items.Add(formGroup);

			Welletro.Valnerel.DataContracts.MetaDataGroupDTO infoGroup = EvvizaNetDialogManager.GetGeneralInfoGroup(contractNumber);

			items.Add(infoGroup);

			return items;
		}
	}
}
