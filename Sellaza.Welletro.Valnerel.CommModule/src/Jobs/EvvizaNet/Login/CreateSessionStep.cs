/*
 * Performs the first login call for the bank protocol: it posts a create-session message and turns
 * the reply into an EvvizaLoginResult. Execute builds the URL and body, sends the request through
 * the platform HTTP helper, and passes the response to xmlResultToEvvizaLoginResult. That method
 * chooses between success, empty-reply and bank-error handling. On success,
 * ProcessCreateSessionData reads the token type, next-step link and challenge data, which
 * LoginManager then uses to choose the authentication algorithm and the later steps.
 * EvvizaNetJob.MESSAGE_MODE decides whether the reply is parsed as JSON or by searching for tags.
 */
using System;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Resources;
using Sellaza.Welletro.Valnerel.InternalContracts;
using Newtonsoft.Json;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login
{
	public class CreateSessionStep : LoginStepBase
	{
		public CreateSessionStep(DialogManager dialogManager, IValnerelLogManager valnerelLogger, LogType logType, EvvizaNetContractDTO evvizaNetContractDto, string languageCode, string applicatiom, string version, EvvizaParams sellazaParams, IHelperManager specificPlatform) 
			: base(dialogManager, valnerelLogger, logType, evvizaNetContractDto, languageCode, applicatiom, version, sellazaParams, specificPlatform)
		{
			// The step type is fixed here so GetStepType reports eCreateSession. LoginManager
			// hands this very instance to the authentication algorithm as the current step when it
			// asks for the first follow-up step.
			_stepType = LoginStepType.eCreateSession;
		}

		public async override Task<EvvizaLoginResult> Execute(StateTransitionInfo info, EvvizaNetContractDTO contractDetailDto, Welletro.Valnerel.DataContracts.BatchLogDTO batchLogDto, Welletro.Valnerel.DataContracts.BatchLogItemDTO batchLogItem, EvvizaLoginResult lastLoginResult)
		{
			EvvizaLoginResult stepResult = new EvvizaLoginResult();
		
			// Only a ForceHTTP value of exactly "Y" switches to plain http; any other value,
			// including null, keeps https. The configured Url gets /IHB_Mobile and then
			// /security/sessions appended.
			string url = string.Format(_sellazaParams.ForceHTTP == "Y" ? "http://{0}{1}" : "https://{0}{1}",
				_sellazaParams.Url + "/IHB_Mobile",
				"/security/sessions");
			// The body is built from the contract number that LoginManager put into
			// info.ContractId, in the format of the current message mode.
			string httpBody = EvvizaNetMessageFactory.GetCreateSessionMessage(info.ContractId, EvvizaNetJob.MESSAGE_MODE);
			XHttpWebRequestPar requestData = createHttpRequest(HttpMethod.POST, url, null, httpBody);

			await _valnerelLogger.DebugTask(_logType, "CreateSession POST Url = \"{0}\" HttpProxy = \"{1}\" HttpBody = \"{2}\"", url, _sellazaParams.HttpProxy, httpBody);
			XHttpWebResponse result = await _specificPlatform.HttpWebRequest.PostWithCustomHttpCodes(requestData, false);
			await _valnerelLogger.DebugTask(_logType, "CreateSession HttpStatusCode = \"{0}\" Response = \"{1}\"",
				((int)result.StatusCode).ToString(), result != null ? result.XmlData : string.Empty);

			EvvizaLoginResult stepResultSummary = xmlResultToEvvizaLoginResult(result);

			return stepResultSummary;
		}

		/// <summary>
		/// There are three outcomes. A 201 Created reply with a body gives IspContinue and then
		/// parsing, which can still turn it fatal. An empty body, whatever the status, gives
		/// IspFatalError with code 99 and no BankResponse. Any other status with a body goes to
		/// processError, which sets IspTerminate and fills in the bank code; for example, a 400
		/// reply with a JSON error body ends as IspTerminate.
		/// </summary>
		private EvvizaLoginResult xmlResultToEvvizaLoginResult(XHttpWebResponse response)
		{
			EvvizaLoginResult result = new EvvizaLoginResult();

			// CREATE SESSION responses http status OK = 201 (expected)
			if (response.StatusCode == System.Net.HttpStatusCode.Created && !string.IsNullOrEmpty(response.XmlData))
			{
				result.ExeResult.Status = ExeStatus.IspContinue;
				result.ExeResult.Result.ResultCode = 0;
				result.ExeResult.Result.ResultDescription = "OK";
				// Parsing runs after the success fields are set, so a parse failure overwrites
				// them with a fatal error.
				ProcessCreateSessionData(response.XmlData, result);
			}
			else if ((string.IsNullOrEmpty(response.XmlData)))
			{
				result.ExeResult.Status = ExeStatus.IspFatalError;
				result.ExeResult.Result.ResultCode = 99;
				result.ExeResult.Result.ResultDescription = "Create session failed.";
			}
			else
			{
				processError(response, "Create session failed.", result);
			}
			return result;
		}

		/// <summary>
		/// Fills in the fields that later steps need. In JSON mode, a missing challenge falls back
		/// to loginId, so ChallengeId holds whichever of the two identifiers the reply carries.
		/// </summary>
		private void ProcessCreateSessionData(string xml, EvvizaLoginResult operationResult)
		{
			if (EvvizaNetJob.MESSAGE_MODE == EvvizaNetConstants.MESSAGE_MODE_JSON)
			{
				try
				{
					CreateSessionResponse resp = JsonConvert.DeserializeObject<CreateSessionResponse>(xml);

					operationResult.AuthenticationType = resp.tokenType;
					// An empty link array throws here; the catch below turns that, like any
					// deserialization error, into IspFatalError with code 99.
					operationResult.NextStepLink = resp.link[0].href;
					operationResult.ChallengeId = resp.challenge == null ? resp.loginId : resp.challenge;
					operationResult.ChallengeTimeout = resp.loginTimeoutInSec;
				}
				catch (Exception ex)
				{
					operationResult.ExeResult.Status = ExeStatus.IspFatalError;
					operationResult.ExeResult.Result.ResultCode = 99;
					operationResult.ExeResult.Result.ResultDescription = string.Format(
						"EXCEPTION in CreateSessionStep: Not possible to deserialize CreateSessionResponse object - ExceptionMessage = \"{0}\"", ex.Message);
				}
			}
			else
			{
				//contained into tokenType tag inside the xml
				operationResult.AuthenticationType = StringUtil.ExtractSubString(xml, "<tokenType>", "</tokenType>", 0);
				// The text between the first '<link href="' and the following '" rel=' is taken as
				// the next-step link. If either this value or the token type comes back empty, the
				// result is downgraded to fatal.
				operationResult.NextStepLink = StringUtil.ExtractSubString(xml, "<link href=\"", "\" rel=", 0);
				if (string.IsNullOrEmpty(operationResult.AuthenticationType) || string.IsNullOrEmpty(operationResult.NextStepLink))
				{
					operationResult.ExeResult.Status = ExeStatus.IspFatalError;
					operationResult.ExeResult.Result.ResultCode = 99;
					operationResult.ExeResult.Result.ResultDescription = string.Format("Not possible to get AuthenticationType and NextStepLink");
				}
			}
		}

		public override LoginStepType GetStepType()
		{
			return _stepType;
		}
	}
}
