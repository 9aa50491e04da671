/*
 * Runs a DirectNet bank login over DxiHttpManager, with user dialogs in between the network steps.
 * Each network step builds a DxiRequest carrying a log GUID and a transaction id, then sends it
 * through ExecuteHandledTask. The transaction id is built from a per-step seed: 4711 password
 * login, 4712 token selection, 4713 challenge login, 4714 initial password change and 4715
 * contract selection. The step results feed each other by type: the login returns a token list for
 * SelectTokenTask, and the challenge login or password change returns contract collections for
 * SelectContractCollectionTask, whose index goes to SetContractSelectionTask. Dialog steps go
 * through one shared DialogManager or the DxiDialogManager and update the batch log's
 * user-interaction state.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Common.UI;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login.Request;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.UI;
using Sellaza.Welletro.Valnerel.DataContracts;
using Sellaza.Welletro.Valnerel.InternalContracts;
using XHelper.ServiceContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using LogType = Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO.LogType;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet
{
	/// <summary>
	/// Holds the session settings and collaborators for one login run; the caller supplies the
	/// transaction counters and log GUIDs for each step.
	/// </summary>
	public class DxiLoginManager
	{
		/// <summary>
		/// Language, vendor app and vendor version are passed into every request that DxiConverter
		/// builds here.
		/// </summary>
		private string _languageCode;

		private string _vendorApp;

		private string _vendorVersion;

		private DxiHttpManager _httpRequestManager;

		private DialogManager _commonDialogManager;

		private DxiDialogManager _dxiDialogMng;

		private IValnerelLogManager _valnerelLogger;

		private IValnerelIntraService _valnerelIntra;

		/// <summary>
		/// Passed to every log and batch-log call so that all entries from this class share one log
		/// type.
		/// </summary>
		private LogType _logType;

		private IHelperManager _specificPlatform;

		public DxiLoginManager(string languageCode, string vendorApp, string vendorVersion, DxiHttpManager httpRequestManager, IValnerelIntraService valnerelIntra, IValnerelLogManager valnerelLogger, IHelperManager specificPlatform, LogType logType, BatchLogDTO batchLog, ContractDetailDTO contract, FileManager fileManager)
		{
			_languageCode = languageCode;
			_vendorApp = vendorApp;
			_vendorVersion = vendorVersion;
			_valnerelLogger = valnerelLogger;
			_httpRequestManager = httpRequestManager;
			_valnerelIntra = valnerelIntra;
			_logType = logType;
			_specificPlatform = specificPlatform;
			// The DialogManager created here is handed to DxiDialogManager below, so both use the
			// same instance.
			_commonDialogManager = new DialogManager(valnerelIntra, valnerelLogger);
			_dxiDialogMng = new DxiDialogManager(_valnerelIntra, _specificPlatform, _valnerelLogger, _logType, batchLog, contract, _commonDialogManager, fileManager);
		}

		/// <summary>
		/// Asks the user for credentials through the common dialog and returns the dialog's
		/// response unchanged.
		/// </summary>
		public async Task<UserCredentialResponse> GetUserIdAndPasswordTask(string userId, int loginAttempt, string lastLoginErrMsg, ContractDetailDTO contractDetail, BatchLogDTO batchLog)
		{
			string logGuid = Guid.NewGuid().ToString();
			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered DxiLoginManager.GetUserIdAndPasswordTask: BatchLogDTO.Id = \"{1}\" ContractDetailDTO.Id = \"{2}\" UserId = \"{3}\"", logGuid, batchLog.Id, contractDetail.Id, userId);
			UserCredentialResponse response = await _commonDialogManager.GetUserIdAndPasswordTask(userId, loginAttempt, lastLoginErrMsg, contractDetail, batchLog);
			// A null dialog result is logged as fatal and then raised as an exception, so callers
			// never receive null.
			if (response == null)
			{
				await _valnerelLogger.FatalTask(_logType, "LogGuid = \"{0}\" Message = \"UserCredentialResponse is NULL!\"", logGuid);
				throw new Exception(string.Format("LogGuid = \"{0}\" Message = \"UserCredentialResponse is NULL!\"", logGuid));
			}
			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" User response received: UserCredentialResponse.IsCanceled = \"{1}\"", logGuid, response.IsCanceled);
			// The batch log is moved to InProcess only when the user did not cancel; a cancelled
			// response is returned without changing the state.
			if (!response.IsCanceled)
			{
				await BatchLogUtil.SetBatchLogDTOStateTask(_logType, ExecStateDTO.InProcess, batchLog, _valnerelIntra, _valnerelLogger);
			}
			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit DxiLoginManager.GetUserIdAndPasswordTask", logGuid);
			return response;
		}

		/// <summary>
		/// Sends the user id and password login request; the caller supplies the log GUID, so this
		/// step can share a trace with surrounding calls.
		/// </summary>
		public async Task<DxiResponse<List<Token>>> LoginByUserIdAndPasswordTask(string logGuid, string userId, string password, int transactionIdCounter)
		{
			// Lengths 6 to 30 inclusive pass. Any other length returns result code 999 with IsOk
			// false and null Data, and no request is sent.
			if (password.Length < 6 || password.Length > 30)
			{
				return new DxiResponse<List<Token>>
				{
					Result = new TransactionResult
					{
						ResultDescription = "Invalid Pwd Length (correct length 6 to 30 characters)",
						ResultCode = 999,
						IsOk = false
					},
					Data = null
				};
			}
			// The password goes on the wire as Base64 of its UTF-8 bytes; "secret" becomes
			// "c2VjcmV0".
			string pwdString = Convert.ToBase64String(Encoding.UTF8.GetBytes(password));
			string transactionId = GetTransactionId("4711", transactionIdCounter);
			LoginByUserIdAndPwdRequest loginRequest = DxiConverter.GetLoginRequestByUserIdAndPwd(_languageCode, _vendorApp, _vendorVersion, transactionId, userId, pwdString);
			DxiRequest request = new DxiRequest
			{
				LogGuid = logGuid,
				LoginByUserIdAndPwd = loginRequest,
				Type = RequestType.DxiUserIdPwdLoginRequest
			};
			return await _httpRequestManager.ExecuteHandledTask(logGuid, _httpRequestManager.LoginByUserIdAndPwdRequestTask, request);
		}

		/// <summary>
		/// Picks one token from the login result, asks the server to select it, and returns that
		/// token with its challenge filled in.
		/// </summary>
		public async Task<DxiResponse<Token>> SelectTokenTask(List<Token> tokenList, int transactionIdCounter)
		{
			string logGuid = Guid.NewGuid().ToString();
			DxiResponse<Token> tokenRes = new DxiResponse<Token>();
			// A null or empty list is logged as fatal and raised as ArgumentNullException before
			// any request is built.
			if (tokenList == null || tokenList.Count == 0)
			{
				await _valnerelLogger.FatalTask(_logType, "Exception in DxiLoginManager.SelectTokenTask: Parameter of type List<Token> is mandatory!");
				throw new ArgumentNullException("tokenList", "The token list not received!");
			}
			// With a single token that token is used whatever its value. With several, the one
			// whose Value is "securesign" is chosen, else the first token.
			Token tokenToSelect = ((tokenList.Count <= 1) ? tokenList.FirstOrDefault() : (tokenList.Find((Token t) => t.Value == "securesign") ?? tokenList[0]));
			string value = GetTransactionId("4712", transactionIdCounter);
			DxiRequest request = new DxiRequest
			{
				LogGuid = logGuid,
				TokenSelectionRequest = DxiConverter.GetTokenSelectionRequest(tokenToSelect.Index, _languageCode, _vendorApp, _vendorVersion, value),
				Type = RequestType.DxiLoginTokenSelectionRequest
			};
			// The raw response is a string whose Data is searched below for the challenge text.
			DxiResponse<string> loginByUserIdPwdTokenRes = await _httpRequestManager.ExecuteHandledTask(logGuid, _httpRequestManager.BasicRequestTask, request);
			bool hasResult = loginByUserIdPwdTokenRes != null && loginByUserIdPwdTokenRes.Result != null;
			// Null-safe log arguments: a missing response or result logs three empty strings.
			object[] args = new object[3]
			{
				hasResult ? loginByUserIdPwdTokenRes.Result.IsOk.ToString() : string.Empty,
				hasResult ? loginByUserIdPwdTokenRes.Result.ResultCode.ToString() : string.Empty,
				hasResult ? loginByUserIdPwdTokenRes.Result.ResultDescription : string.Empty
			};
			await _valnerelLogger.InfoTask(_logType, "IsOk = \"{0}\" ResultCode = \"{1}\" ResultDescription = \"{2}\"", args);
			// IsOk from the transport is replaced: the step counts as successful only when
			// ResultCode equals RESPONSE_CODE_SUCCESS_LOGIN_TOKEN.
			loginByUserIdPwdTokenRes.Result.IsOk = loginByUserIdPwdTokenRes.Result.ResultCode == DxiConstants.RESPONSE_CODE_SUCCESS_LOGIN_TOKEN;
			// The text between <TokenChallenge> and </TokenChallenge> in the response body is
			// stored on the chosen token, which is the same object as the list element.
			tokenToSelect.TokenChallenge = StringUtil.ExtractSubString(loginByUserIdPwdTokenRes.Data, "<TokenChallenge>", "</TokenChallenge>", 0);
			tokenRes.Result = loginByUserIdPwdTokenRes.Result;
			tokenRes.Data = tokenToSelect;
			return tokenRes;
		}

		/// <summary>
		/// Sends the challenge answer and, when the server returns a body, parses it into contract
		/// collections.
		/// </summary>
		public async Task<DxiResponse<List<ContractCollection>>> LoginChallengeTask(string logGuid, string secret, int transactionIdCounter)
		{
			string transId = GetTransactionId("4713", transactionIdCounter);
			LoginByChallengeRequest loginByChallengeRequest = DxiConverter.GetLoginByChallengeRequest(secret, _languageCode, _vendorApp, _vendorVersion, transId);
			DxiRequest request = new DxiRequest
			{
				LogGuid = logGuid,
				LoginByChallenge = loginByChallengeRequest,
				Type = RequestType.DxiLoginChallengeRequest
			};
			DxiResponse<string> respStr = await _httpRequestManager.ExecuteHandledTask(logGuid, _httpRequestManager.LoginBySecureId, request);
			// The result is passed through as returned; Data stays unset when the response body is
			// null.
			DxiResponse<List<ContractCollection>> res = new DxiResponse<List<ContractCollection>>
			{
				Result = respStr.Result
			};
			if (respStr.Data != null)
			{
				res.Data = XmlResponseHandler.GetContractCollectionList(respStr.Data);
			}
			return res;
		}

		/// <summary>
		/// Lets the user pick a contract collection and returns its Index, or -1 when nothing is
		/// picked.
		/// </summary>
		public async Task<int> SelectContractCollectionTask(List<ContractCollection> contracts, ContractDetailDTO contractDetail, BatchLogDTO batchLog)
		{
			ContractCollection contractSelected = await _commonDialogManager.SelectContractCollectionTask(contractDetail, batchLog, contracts);
			int result = -1;
			if (contractSelected == null)
			{
				await _valnerelLogger.DebugTask(_logType, "Contract is not selected!");
			}
			else
			{
				result = contractSelected.Index;
			}
			// Runs after both outcomes, so the batch log is always marked as needing no more user
			// interaction once the choice is made.
			await BatchLogUtil.SetNoMoreUserInteractionTask(_logType, batchLog, _valnerelIntra, _valnerelLogger);
			return result;
		}

		/// <summary>
		/// Sends a logoff request with a new log GUID and returns the server's transaction result.
		/// </summary>
		public async Task<TransactionResult> LogoutTask()
		{
			string logGuid = Guid.NewGuid().ToString();
			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Entered DxiLoginManager.LogoutTask", logGuid);
			DxiRequest request = new DxiRequest
			{
				LogGuid = logGuid,
				Type = RequestType.Logoff
			};
			DxiResponse<string> resp = await _httpRequestManager.ExecuteHandledTask(logGuid, _httpRequestManager.LogoutRequestTask, request);
			// Each log argument falls back to an empty string when the response or its result is
			// missing.
			await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" IsOk = \"{1}\" ResultCode = \"{2}\" ResultDescription = \"{3}\"", logGuid, (resp != null && resp.Result != null) ? resp.Result.IsOk.ToString() : string.Empty, (resp != null && resp.Result != null) ? resp.Result.ResultCode.ToString() : string.Empty, (resp != null && resp.Result != null) ? resp.Result.ResultDescription : string.Empty);
			await _valnerelLogger.DebugTask(_logType, "LogGuid = \"{0}\" Exit DxiLoginManager.LogoutTask", logGuid);
			return resp.Result;
		}

		/// <summary>
		/// Sends the chosen contract collection index from SelectContractCollectionTask and returns
		/// the server's result.
		/// </summary>
		public async Task<TransactionResult> SetContractSelectionTask(int selectedContractIndex, int transactionIdCounter)
		{
			string logGuid = Guid.NewGuid().ToString();
			string value = GetTransactionId("4715", transactionIdCounter);
			LoginByContractCollectionSelectionRequest ccsRequest = DxiConverter.GetLoginByContractCollectionSelectionRequest(selectedContractIndex, _languageCode, _vendorApp, _vendorVersion, value);
			DxiRequest request = new DxiRequest
			{
				LogGuid = logGuid,
				LoginByContractCollectionSelection = ccsRequest,
				Type = RequestType.DxiLoginContractCollectionSelectionRequest
			};
			DxiResponse<string> resp = await _httpRequestManager.ExecuteHandledTask(logGuid, _httpRequestManager.SetContractSelectionTask, request);
			await _valnerelLogger.InfoTask(_logType, "Exit DxiLoginManager.SetContractSelectionTask: IsOk = \"{0}\" TransactionResult.ResultCode = \"{1}\" TransactionResult.ResultDescription = \"{2}\"", (resp != null && resp.Result != null) ? resp.Result.IsOk.ToString() : string.Empty, (resp != null && resp.Result != null) ? resp.Result.ResultCode.ToString() : string.Empty, (resp != null && resp.Result != null) ? resp.Result.ResultDescription : string.Empty);
			return resp.Result;
		}

		/// <summary>
		/// Same length rule and code 999 as the login step. The new password is sent as Base64 of
		/// its UTF-8 bytes, as the login step sends the password.
		/// </summary>
		public async Task<DxiResponse<List<ContractCollection>>> ChangeInitialPasswordTask(string newPassword, int transactionIdCounter)
		{
			// A fresh GUID is used, so this step's log entries are not tied to the caller's trace.
			string logGuid = Guid.NewGuid().ToString();
			DxiResponse<List<ContractCollection>> changeInitialPwdResponse = new DxiResponse<List<ContractCollection>>();
			if (newPassword.Length < 6 || newPassword.Length > 30)
			{
				changeInitialPwdResponse.Result = new TransactionResult();
				changeInitialPwdResponse.Result.ResultDescription = "Invalid Pwd Length (correct length 6 to 30 characters)";
				changeInitialPwdResponse.Result.ResultCode = 999;
				changeInitialPwdResponse.Result.IsOk = false;
				changeInitialPwdResponse.Data = null;
				return changeInitialPwdResponse;
			}
			string value = GetTransactionId("4714", transactionIdCounter);
			LoginChangeInitialPasswordRequest request = DxiConverter.GetLoginChangeInitialPasswordRequest(_languageCode, _vendorApp, _vendorVersion, value, Convert.ToBase64String(Encoding.UTF8.GetBytes(newPassword)));
			DxiRequest request2 = new DxiRequest
			{
				LogGuid = logGuid,
				LoginChangeInitialPassword = request,
				Type = RequestType.DxiLoginChangeInitialPasswordRequest
			};
			DxiResponse<string> changeInitialPwdRes = await _httpRequestManager.ExecuteHandledTask(logGuid, _httpRequestManager.BasicRequestTask, request2);
			// The transport result object is reused, and its IsOk is overwritten to mean
			// ResultCode equals RESPONSE_CODE_SUCCESS_LOGIN_CHANGE_INITIAL_PWD.
			changeInitialPwdResponse.Result = changeInitialPwdRes.Result;
			changeInitialPwdResponse.Result.IsOk = changeInitialPwdRes.Result.ResultCode == DxiConstants.RESPONSE_CODE_SUCCESS_LOGIN_CHANGE_INITIAL_PWD;
			object[] args = new object[3]
			{
				(changeInitialPwdResponse.Result != null) ? changeInitialPwdResponse.Result.IsOk.ToString() : string.Empty,
				(changeInitialPwdResponse.Result != null) ? changeInitialPwdResponse.Result.ResultCode.ToString() : string.Empty,
				(changeInitialPwdResponse.Result != null) ? changeInitialPwdResponse.Result.ResultDescription : string.Empty
			};
			await _valnerelLogger.InfoTask(_logType, "IsOk = \"{0}\" ResultCode = \"{1}\" ResultDescription = \"{2}\"", args);
			// On failure Data is cleared and the result is returned; the contract collections are
			// parsed only after a successful change.
			if (!changeInitialPwdRes.Result.IsOk)
			{
				changeInitialPwdResponse.Data = null;
				return changeInitialPwdResponse;
			}
			changeInitialPwdResponse.Data = XmlResponseHandler.GetContractCollectionList(changeInitialPwdRes.Data);
			return changeInitialPwdResponse;
		}

		/// <summary>
		/// Asks the user for a TAN. The dialog title is the error text followed by the token name
		/// in parentheses: "Wrong code" and "otp1" give "Wrong code (otp1)".
		/// </summary>
		private async Task<CodeResponse> GetSecureIdTask(string logGuid, string errorText, string loginTokenName, ContractDetailDTO contractDetail, BatchLogDTO batchLog)
		{
			string tanTitleText = errorText + " (" + loginTokenName + ")";
			return await _commonDialogManager.GetTanTask(contractDetail, batchLog, tanTitleText);
		}

		/// <summary>
		/// Forwards to DxiDialogManager, which shows the error for the given batch log item.
		/// </summary>
		public async Task GetErrorMessage(string errorTitle, string errorMessage, BatchLogItemDTO batchLogItem)
		{
			await _dxiDialogMng.GetErrorMessage(errorTitle, errorMessage, batchLogItem);
		}

		/// <summary>
		/// Chooses how to get the challenge answer from the token type. One-time-password and
		/// mobile tokens ask for a TAN. A securesign token sends the server challenge to the
		/// SecureSign dialog.
		/// </summary>
		public async Task<CodeResponse> GetChallengeResponseCode(string logGuid, string errorText, LoginResult result, ContractDetailDTO contractDetail, BatchLogDTO batchLog, BatchLogItemDTO batchLogItem, string contractNumber)
		{
			string responseCode = string.Empty;
			CodeResponse dialogResponse = new CodeResponse();
			// Any other token type raises NotSupportedException before any dialog is shown.
			switch (result.Token.TokenType)
			{
			case "one_time_password":
			case "mobile":
				dialogResponse = await GetSecureIdTask(logGuid, errorText, result.Token.Value, contractDetail, batchLog);
				responseCode = dialogResponse.Code;
				break;
			case "securesign":
				// The SecureSign code goes straight into dialogResponse, and this path is marked
				// as not cancelled.
				dialogResponse.Code = await GetResponseCodeBySecureSignTask(logGuid, result.Challenge, result.Token.Value, contractDetail, batchLogItem, contractNumber);
				dialogResponse.IsCanceled = false;
				break;
			default:
				throw new NotSupportedException($"{result.Token.TokenType} is not supported token type");
			}
			// The batch log's user-interaction state follows the local responseCode. Empty marks
			// no more interaction, and a value keeps the interaction going under this log GUID.
			if (string.IsNullOrEmpty(responseCode))
			{
				await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" Message = \"Challenge response code not received!\"", logGuid);
				await BatchLogUtil.SetNoMoreUserInteractionTask(_logType, batchLog, _valnerelIntra, _valnerelLogger);
			}
			else
			{
				await _valnerelLogger.InfoTask(_logType, "LogGuid = \"{0}\" Message = \"Challenge response code received!\"", logGuid);
				await BatchLogUtil.SetContinueUserInteractionTask(_logType, logGuid, batchLog, _valnerelIntra, _valnerelLogger);
			}
			return dialogResponse;
		}

		/// <summary>
		/// The final argument to the SecureSign dialog is null, and only the response's
		/// ResponseCode is returned.
		/// </summary>
		private async Task<string> GetResponseCodeBySecureSignTask(string logGuid, string challengeText, string loginTokenName, ContractDetailDTO contractDetail, BatchLogItemDTO batchLogItem, string contractNumber)
		{
			var response = await _dxiDialogMng.GetSecureSignResponseCode(challengeText, batchLogItem, contractNumber, null);
			return response.ResponseCode;
		}

		/// <summary>
		/// Asks the user for a new password. A null or empty answer ends user interaction on the
		/// batch log, and any other answer continues it.
		/// </summary>
		public async Task<string> GetNewPassword(string dialogText, ContractDetailDTO contractDetail, BatchLogDTO batchLog)
		{
			string logGuid = Guid.NewGuid().ToString();
			string newPwd = await _commonDialogManager.GetNewPasswordTask(contractDetail, batchLog, dialogText);
			if (string.IsNullOrEmpty(newPwd))
			{
				await _valnerelLogger.DebugTask(_logType, "New Password not received!");
				await BatchLogUtil.SetNoMoreUserInteractionTask(_logType, batchLog, _valnerelIntra, _valnerelLogger);
			}
			else
			{
				await _valnerelLogger.DebugTask(_logType, "New Password received!");
				await BatchLogUtil.SetContinueUserInteractionTask(_logType, logGuid, batchLog, _valnerelIntra, _valnerelLogger);
			}
			return newPwd;
		}

		/// <summary>
		/// Builds the id so that it is 34 characters long when the seed is short enough. The seed
		/// is right-padded with '0' to 34 minus the counter's digit count, and then the counter is
		/// appended.
		/// </summary>
		private static string GetTransactionId(string transactionIdSeed, int transactionIdCounter)
		{
			// Seed "4711" with counter 5 gives fill 33, so the seed is padded with 29 zeros and
			// then "5" is added. With counter 123, fill is 31 and the seed gets 27 zeros. PadRight
			// never shortens the seed, so a seed longer than fill makes the id longer than 34.
			int fill = 34 - transactionIdCounter.ToString().Length;
			return transactionIdSeed.PadRight(fill, '0') + transactionIdCounter;
		}
	}
}
