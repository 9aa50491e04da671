/*
 * Common base for login steps. It stores the shared dialog, logging, contract and platform
 * dependencies, and it supplies helpers that build requests and write failure states into an
 * EvvizaLoginResult. Subclasses set _stepType and implement Execute, which receives the previous
 * step's result so that steps can chain. processError turns a bank error reply into IspTerminate
 * with a BankResponse, dialogFailed sets IspFatalError, and dialogCanceled sets IspTerminate, all
 * with result code 99.
 */
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using System.Security.Cryptography;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login
{
	public abstract class LoginStepBase : IStep
	{
		protected readonly DialogManager _dialogManager;
		protected readonly IValnerelLogManager _valnerelLogger;
		protected readonly LogType _logType;
		protected readonly EvvizaNetContractDTO _evvizaNetContractDto;
		protected readonly string _languageCode;
		protected readonly string _applicatiom;
		protected readonly string _version;
		protected readonly EvvizaParams _sellazaParams;
		protected readonly IHelperManager _specificPlatform;

		/// <summary>
		/// This field is not readonly and is not set here; the subclass constructor assigns it, as
		/// CreateSessionStep does, so that GetStepType can return it.
		/// </summary>
		protected LoginStepType _stepType;

		public abstract Task<EvvizaLoginResult> Execute(StateTransitionInfo info, EvvizaNetContractDTO evvizaContract, Welletro.Valnerel.DataContracts.BatchLogDTO batchLogDto, Welletro.Valnerel.DataContracts.BatchLogItemDTO batchLogItem, EvvizaLoginResult lastLoginResult);
		public abstract LoginStepType GetStepType();

		public LoginStepBase(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType,
			EvvizaNetContractDTO evvizaNetContractDto, string languageCode, string applicatiom, string version, EvvizaParams sellazaParams, IHelperManager specificPlatform)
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
		/// Routes through EvvizaNetJob.CreateHttpRequest with this step's EvvizaParams, which
		/// LoginManager's logout also passes when it builds its requests.
		/// </summary>
		protected XHttpWebRequestPar createHttpRequest(HttpMethod method, string url, int? timeout, string httpBody)
		{
			return EvvizaNetJob.CreateHttpRequest(method, url, timeout, httpBody, _sellazaParams);
		}

		/// <summary>
		/// The status is set to IspTerminate before parsing, so even an unreadable body leaves a
		/// terminate result with sellazaMessage as the description. The parse only fills in the
		/// BankResponse.
		/// </summary>
		protected void processError(XHttpWebResponse bankResult, string sellazaMessage, EvvizaLoginResult operationResult)
		{
			operationResult.ExeResult.Status = ExeStatus.IspTerminate;
			operationResult.ExeResult.Result.ResultCode = 99;
			operationResult.ExeResult.Result.ResultDescription = sellazaMessage;

			operationResult.ExeResult.BankResponse = new BankResponse();
			if (EvvizaNetJob.MESSAGE_MODE == EvvizaNetConstants.MESSAGE_MODE_JSON)
			{
				try
				{
					EvvizaResponse responseJson = JsonConvert.DeserializeObject<EvvizaResponse>(bankResult.XmlData);

					operationResult.ExeResult.BankResponse.Code = responseJson.id;
					operationResult.ExeResult.BankResponse.Message = responseJson.message;

					// remainingAttempts is copied only when the nested response and authentication
					// objects exist and the value is non-empty.
					if (null != responseJson.response && null != responseJson.response.authentication
						&& !string.IsNullOrEmpty(responseJson.response.authentication.remainingAttempts))
					{
						operationResult.RemainingAttempts = responseJson.response.authentication.remainingAttempts;
					}
				}
				catch (System.Exception)
				{
					_valnerelLogger.FatalTask(_logType, "Not possible to deserialize response into json");

					// The fallback code is the name of the status enum; for example, a 400 reply
					// gives "BadRequest", with an empty message.
					operationResult.ExeResult.BankResponse.Code = bankResult.StatusCode.ToString();
					operationResult.ExeResult.BankResponse.Message = string.Empty;
				}
			}
			else
			{
				// The code comes from the first <id> element, and the whole raw body becomes the
				// message.
				string bankCode = StringUtil.ExtractSubString(bankResult.XmlData, "<id>", "</id>", 0);
				operationResult.ExeResult.BankResponse = new BankResponse();
				operationResult.ExeResult.BankResponse.Code = bankCode;
				operationResult.ExeResult.BankResponse.Message = bankResult.XmlData;
			}
		}

		/// <summary>
		/// dialogFailed and dialogCanceled differ in log level and status. A failure is logged as
		/// fatal and ends as IspFatalError, which makes LoginManager show its error dialog. A
		/// cancel is logged as info and ends as IspTerminate, which does not.
		/// </summary>
		protected async Task dialogFailed(EvvizaLoginResult result, string logMessage, string description)
		{
			await _valnerelLogger.FatalTask(_logType, logMessage);
			result.ExeResult.Result.ResultCode = 99;
			result.ExeResult.Status = ExeStatus.IspFatalError;
			result.ExeResult.Result.ResultDescription = description;
		}

		protected async Task dialogCanceled(EvvizaLoginResult result, string logMessage, string description)
		{
			await _valnerelLogger.InfoTask(_logType, logMessage);
			result.ExeResult.Result.ResultCode = 99;
			result.ExeResult.Status = ExeStatus.IspTerminate;
			result.ExeResult.Result.ResultDescription = description;
		}
	}
}
