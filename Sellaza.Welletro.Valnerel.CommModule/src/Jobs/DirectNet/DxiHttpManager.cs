/*
 * Sends DirectNet XML requests as HTTP POSTs and turns the replies into DxiResponse results. Every
 * public task goes through PostHttpWebRequestTask. That method picks a path and a body by request
 * type, logs them, posts through the helper manager's HTTP client with the configured proxy, and
 * returns the raw reply text. The typed tasks then run XmlResponseHandler over that text to set
 * the success flag, code and message, and some of them also extract file lists, files or tokens.
 * ExecuteHandledTask wraps any of these tasks so that exceptions come back as failed responses
 * instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;

using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;

using Sellaza.Welletro.Valnerel.CommModule.Resources;

using Sellaza.Welletro.Valnerel.CommModule.Common;
using Sellaza.Welletro.Valnerel.CommModule.Common.Util;

using DxiRequest = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.DxiRequest;

using DxiFileRequest = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request;

using DxiLoginRequest = Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login.Request;

using LogType = Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO.LogType;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.DirectNet
{
	/// <summary>
	/// Keeps one proxy, credential and log type for its lifetime; only OverrideUrl can change after
	/// construction, and a change affects every later post.
	/// </summary>
	public class DxiHttpManager
	{
		private readonly IHelperManager _helperManager;

		private readonly IValnerelLogManager _logger;

		/// <summary>
		/// Proxy credentials passed to every post; null when the ProxySettings constructor finds
		/// the settings uninitialized.
		/// </summary>
		private readonly NetworkCredential _networkCredential;

		/// <summary>
		/// Proxy address handed to the HTTP client and logged with each URL; it can be null in the
		/// same case as the credential.
		/// </summary>
		private readonly string _httpProxy;

		/// <summary>
		/// Log category passed to every InfoTask call this class makes.
		/// </summary>
		private LogType _logType;

		/// <summary>
		/// Set only by the second constructor and read only there.
		/// </summary>
		private ProxySettings _proxySettings;

		private string _overrideUrl;

		/// <summary>
		/// When non-empty, this replaces the whole URL, path included, so every request type posts
		/// to this one address. When null or empty, the default host plus a per-type path is used.
		/// </summary>
		public string OverrideUrl
		{
			get
			{
				return _overrideUrl;
			}
			set
			{
				_overrideUrl = value;
			}
		}

		public DxiHttpManager(
			IHelperManager helperManager, 
			IValnerelLogManager valnerelLogger, 
			string httpProxy, 
			NetworkCredential networkCredential,
			LogType logType)
		{
			_helperManager = helperManager;

			_logger = valnerelLogger;

			_httpProxy = httpProxy;
			_networkCredential = networkCredential;

			_logType = logType;
		}

		/// <summary>
		/// Takes the proxy address and credentials from the settings only if IsInitialized is true;
		/// otherwise both stay null and null is passed to the HTTP client.
		/// </summary>
		public DxiHttpManager(
			IHelperManager helperManager,
			IValnerelLogManager valnerelLogger,
			ProxySettings proxySettings,
			LogType logType)
		{
			_helperManager = helperManager;

			_logger = valnerelLogger;

			_proxySettings = proxySettings;
			if (_proxySettings.IsInitialized)
			{
				_httpProxy = _proxySettings.GetFullProxyIp();
				_networkCredential = _proxySettings.GetProxyCredentials();
			}

			_logType = logType;
		}

		/// <summary>
		/// Matches the signature of the typed tasks below, so any of them can be handed to
		/// ExecuteHandledTask.
		/// </summary>
		public delegate Task<DxiResponse<T>> PostRequestDelegate<T>(DxiRequest request);
		/// <summary>
		/// Awaits the delegate. On any exception it builds a fresh result with IsOk false, code 99
		/// and a description naming the request type and the exception message. Because
		/// PostHttpWebRequestTask throws for unsupported types, those requests also come back here
		/// as code 99 rather than as exceptions.
		/// </summary>
		public async Task<DxiResponse<T>> ExecuteHandledTask<T>(string logGuid, PostRequestDelegate<T> del, DxiRequest request)
		{
			DxiResponse<T> ret;
			try
			{
				ret = await del(request);
			}
			catch (WebException we)
			{
				ret = new DxiResponse<T>();
				ret.Result = new TransactionResult();
				ret.Result.ResultDescription = $"WebException in DxiHttpManager - RequestType = {request.Type} ExceptionMessage = {we.Message}";
				ret.Result.ResultCode = 99;
				ret.Result.IsOk = false;
			}
			catch (Exception e)
			{
				ret = new DxiResponse<T>();
				ret.Result = new TransactionResult();
				ret.Result.ResultDescription = $"Exception in DxiHttpManager - RequestType {request.Type} ExceptionMessage = {e.Message}";
				ret.Result.ResultCode = 99;
				ret.Result.IsOk = false;
			}

			return ret;
		}

		/// <summary>
		/// Posts the request and lets XmlResponseHandler.IsValid set IsOk, the code and the message
		/// from the raw reply. The raw XML is kept as Data so the typed tasks can parse it further.
		/// </summary>
		public async Task<DxiResponse<string>> BasicRequestTask(DxiRequest request)
		{
			var dxiResponse = new DxiResponse<string>();
			dxiResponse.Data = await PostHttpWebRequestTask(request);

			dxiResponse.Result = new TransactionResult();
			dxiResponse.Result.IsOk = XmlResponseHandler.IsValid(dxiResponse.Data, request.Type,
			   out var returnCode, out var returnMessage);

			dxiResponse.Result.ResultCode = returnCode;
			dxiResponse.Result.ResultDescription = returnMessage;

			return dxiResponse;
		}

		/// <summary>
		/// Parses the MT940 file list from the raw reply. A null or empty list replaces the result
		/// with a new one carrying code 121 and the no-data resource text, dropping whatever
		/// IsValid reported.
		/// </summary>
		public async Task<DxiResponse<List<FileListEntry>>> GetMt940FileListTask(DxiRequest request)
		{
			var tmp = await BasicRequestTask(request);
			var fileList = XmlResponseHandler.GetMt940FileList(tmp.Data);

			var ret = new DxiResponse<List<FileListEntry>>();
			ret.Result = tmp.Result;
			ret.Data = fileList;

			if (fileList == null || fileList.Count == 0)
			{
				ret.Result = new TransactionResult();
				ret.Result.ResultCode = 121;
				ret.Result.ResultDescription = StringResource.DirectNetNoData;
			}

			return ret;
		}

		/// <summary>
		/// Only a parsed file whose NumberOfFiles is 0 causes the replacement, here with code 102
		/// and literal text. A null parse keeps the IsValid result.
		/// </summary>
		public async Task<DxiResponse<DxFileResponse>> GetMt940FileTask(DxiRequest request)
		{
			var tmp = await BasicRequestTask(request);
			var file = XmlResponseHandler.GetMt940File(tmp.Data);

			var ret = new DxiResponse<DxFileResponse>();
			ret.Result = tmp.Result;
			ret.Data = file;

			if (file != null && file.NumberOfFiles == 0)
			{
				ret.Result = new TransactionResult();
				ret.Result.ResultCode = 102;
				ret.Result.ResultDescription = "no data";
			}

			return ret;
		}

		/// <summary>
		/// Unlike the MT940 list, only an empty non-null list gets code 121; a null list keeps the
		/// IsValid result and returns null Data.
		/// </summary>
		public async Task<DxiResponse<List<FileListEntry>>> GetEsrFileListTask(DxiRequest request)
		{
			var tmp = await BasicRequestTask(request);
			var fileList = XmlResponseHandler.GetEsrFileList(tmp.Data);

			var ret = new DxiResponse<List<FileListEntry>>();
			ret.Result = tmp.Result;
			ret.Data = fileList;

			if (fileList != null && fileList.Count == 0)
			{
				ret.Result = new TransactionResult();
				ret.Result.ResultCode = 121;
				ret.Result.ResultDescription = "no data";
			}

			return ret;
		}

		public async Task<DxiResponse<List<Token>>> LoginByUserIdAndPwdRequestTask(DxiRequest request)
		{
			var tmp = await BasicRequestTask(request);
			var tokenList = XmlResponseHandler.GetTokenList(tmp.Data);

			var ret = new DxiResponse<List<Token>>();
			ret.Result = tmp.Result;
			// Success also needs the specific user-id and password success code, so a valid reply
			// with any other code counts as failed. ret.Result is the same object as tmp.Result,
			// so this narrows that result in place.
			ret.Result.IsOk = ret.Result.IsOk && ret.Result.ResultCode == DxiConstants.RESPONSE_CODE_SUCCESS_LOGIN_USERID_PWD;
			ret.Data = tokenList;
			return ret;
		}

		/// <summary>
		/// Does its own post instead of calling BasicRequestTask because success needs both a valid
		/// reply and a code equal to the challenge success constant or 0. Any other code fails even
		/// when IsValid passed.
		/// </summary>
		public async Task<DxiResponse<string>> LoginBySecureId(DxiRequest request)
		{
			var dxiResponse = new DxiResponse<string>();
			dxiResponse.Data = await PostHttpWebRequestTask(request);

			dxiResponse.Result = new TransactionResult();
			var isValid = XmlResponseHandler.IsValid(dxiResponse.Data, request.Type,
			   out var returnCode, out var returnMessage);

			dxiResponse.Result.IsOk = isValid && (returnCode == DxiConstants.LOGIN_CHALLENGE_SUCCESS_RESPONSE_CODE || returnCode == 0);
			dxiResponse.Result.ResultCode = returnCode;
			dxiResponse.Result.ResultDescription = returnMessage;

			return dxiResponse;
		}

		/// <summary>
		/// Parses tokens and returns the IsValid result unchanged; unlike the user-id login, there
		/// is no extra code check.
		/// </summary>
		public async Task<DxiResponse<List<Token>>> LoginByChallengeResponseCodeTask(DxiRequest request)
		{
			var tmp = await BasicRequestTask(request);
			var tokenList = XmlResponseHandler.GetTokenList(tmp.Data);

			var ret = new DxiResponse<List<Token>>();
			ret.Result = tmp.Result;
			ret.Data = tokenList;

			return ret;
		}

		/// <summary>
		/// Success needs a valid reply that carries the contract-selection success code.
		/// </summary>
		public async Task<DxiResponse<string>> SetContractSelectionTask(DxiRequest request)
		{
			var dxiResponse = new DxiResponse<string>();
			dxiResponse.Data = await PostHttpWebRequestTask(request);

			dxiResponse.Result = new TransactionResult();
			dxiResponse.Result.IsOk = XmlResponseHandler.IsValid(dxiResponse.Data, request.Type,
				out var returnCode, out var returnMessage) && returnCode == DxiConstants.LOGIN_CONTRACT_COLLECTION_SELECTION_SUCCESS_RESPONSE_CODE;

			dxiResponse.Result.ResultCode = returnCode;
			dxiResponse.Result.ResultDescription = returnMessage;

			return dxiResponse;
		}

		/// <summary>
		/// Success needs a valid reply with code 0.
		/// </summary>
		public async Task<DxiResponse<string>> DtaUploadRequestTask(DxiRequest request)
		{
			var dxiResponse = new DxiResponse<string>();
			dxiResponse.Data = await PostHttpWebRequestTask(request);

			dxiResponse.Result = new TransactionResult();
			dxiResponse.Result.IsOk = XmlResponseHandler.IsValid(dxiResponse.Data, request.Type,
				out var returnCode, out var returnMessage) && returnCode == 0;

			dxiResponse.Result.ResultCode = returnCode;
			dxiResponse.Result.ResultDescription = returnMessage;

			return dxiResponse;
		}

		/// <summary>
		/// Reports success with code 0 and an empty description whatever the reply says, though the
		/// reply text is still returned as Data. Exceptions from the post itself are not caught
		/// here.
		/// </summary>
		public async Task<DxiResponse<string>> LogoutRequestTask(DxiRequest request)
		{
			var dxiResponse = new DxiResponse<string>();
			dxiResponse.Data = await PostHttpWebRequestTask(request);

			dxiResponse.Result = new TransactionResult();
			dxiResponse.Result.IsOk = true;
			dxiResponse.Result.ResultCode = 0;
			dxiResponse.Result.ResultDescription = string.Empty;

			return dxiResponse;
		}

		/// <summary>
		/// Maps the request type to a relative path and an XML body serialized from the matching
		/// request member, logs them, then posts. Login steps go to the auth path; list, download,
		/// upload and status calls go to the service interface; logoff goes to the logout path with
		/// an empty body. Each case reads only its own member, so that member must be set for the
		/// chosen type.
		/// </summary>
		private async Task<string> PostHttpWebRequestTask(DxiRequest request)
		{
			string requestUrl;
			string xmlMessage;

			switch (request.Type)
			{
				case RequestType.DxiUserIdPwdLoginRequest:

					requestUrl = "dn/c/cls/dxi21/xmlauth";

					// Logs selected header and content fields instead of the XML, and the password
					// is not among them.
					await _logger.InfoTask(_logType, "{0} Language = \"{1}\" Transaction = \"{2}\" TransactionId = \"{3}\" IdentId = \"{4}\"",
						request.Type, request.LoginByUserIdAndPwd.Header.Language, request.LoginByUserIdAndPwd.RequestContent.Transaction,
						request.LoginByUserIdAndPwd.RequestContent.TransactionId, request.LoginByUserIdAndPwd.RequestContent.LoginRequestParams.IdentId);

					xmlMessage = XmlUtil.Serialize<DxiLoginRequest.LoginByUserIdAndPwdRequest>(request.LoginByUserIdAndPwd);
					break;

				case RequestType.DxiLoginTokenSelectionRequest:

					requestUrl = "dn/c/cls/dxi21/xmlauth";
					xmlMessage = XmlUtil.Serialize<DxiLoginRequest.TokenSelectionRequest>(request.TokenSelectionRequest);

					await _logger.InfoTask(_logType, "{0} XmlMessage = \"{1}\"", request.Type, xmlMessage);

					break;

				case RequestType.DxiLoginChallengeRequest:

					requestUrl = "dn/c/cls/dxi21/xmlauth";

					// Logs the secret only as asterisks when present or empty otherwise; the
					// serialized XML is not logged for this case.
					await _logger.InfoTask(_logType, "{0} Language = \"{1}\" Transaction = \"{2}\" TransactionId = \"{3}\" Secret = \"{4}\"",
						request.Type, request.LoginByChallenge.Header.Language, request.LoginByChallenge.RequestContent.Transaction,
						request.LoginByChallenge.RequestContent.TransactionId, string.IsNullOrEmpty(request.LoginByChallenge.RequestContent.LoginRequestParams.Secret) ? string.Empty : "*******");

					xmlMessage = XmlUtil.Serialize<DxiLoginRequest.LoginByChallengeRequest>(request.LoginByChallenge);
					break;

				case RequestType.DxiLoginChangeInitialPasswordRequest:

					requestUrl = "dn/c/cls/dxi21/xmlauth";

					// Each of the three password fields is logged as asterisks when set and as
					// empty otherwise.
					await _logger.InfoTask(_logType, "{0} Language = \"{1}\" Transaction = \"{2}\" TransactionId = \"{3}\" NewPassword1 = \"{4}\" NewPassword2 = \"{5}\" Password = \"{6}\"",
						request.Type, request.LoginChangeInitialPassword.Header.Language, request.LoginChangeInitialPassword.RequestContent.Transaction, request.LoginChangeInitialPassword.RequestContent.TransactionId,
						string.IsNullOrEmpty(request.LoginChangeInitialPassword.RequestContent.LoginRequestParams.NewPassword1) ? string.Empty : "*******",
						string.IsNullOrEmpty(request.LoginChangeInitialPassword.RequestContent.LoginRequestParams.NewPassword2) ? string.Empty : "*******",
						string.IsNullOrEmpty(request.LoginChangeInitialPassword.RequestContent.LoginRequestParams.Password) ? string.Empty : "*******");

					xmlMessage = XmlUtil.Serialize<DxiLoginRequest.LoginChangeInitialPasswordRequest>(request.LoginChangeInitialPassword);
					break;

				case RequestType.DxiLoginContractCollectionSelectionRequest:

					requestUrl = "dn/c/cls/dxi21/xmlauth";
					xmlMessage = XmlUtil.Serialize<DxiLoginRequest.LoginByContractCollectionSelectionRequest>(request.LoginByContractCollectionSelection);

					await _logger.InfoTask(_logType, "{0} XmlMessage = \"{1}\"", request.Type, xmlMessage);

					break;

				case RequestType.DownloadEsrFileList:

					requestUrl = "dn/c/d/dxi20/serviceinterface.do";
					xmlMessage = XmlUtil.Serialize<ZedGetFileListRequest>(request.DownloadEsrFileList);

					await _logger.InfoTask(_logType, "{0} XmlMessage = \"{1}\"", request.Type, xmlMessage);

					break;

				case RequestType.DownloadBesr:

					requestUrl = "dn/c/d/dxi20/serviceinterface.do";
					xmlMessage = XmlUtil.Serialize<ZedGetFileRequest>(request.DownloadEsrFile);

					await _logger.InfoTask(_logType, "{0} XmlMessage = \"{1}\"", request.Type, xmlMessage);

					break;

				case RequestType.DownloadMt940FileList:

					requestUrl = "dn/c/d/dxi20/serviceinterface.do";
					xmlMessage = XmlUtil.Serialize<MT940GetFileListRequest>(request.DownloadMT940FileList);

					await _logger.InfoTask(_logType, "{0} XmlMessage = \"{1}\"", request.Type, xmlMessage);

					break;

				case RequestType.DownloadMt940:

					requestUrl = "dn/c/d/dxi20/serviceinterface.do";
					xmlMessage = XmlUtil.Serialize<DxiFileRequest.MT940GetFileRequest>(request.DownloadMT940File);

					await _logger.InfoTask(_logType, "{0} XmlMessage = \"{1}\"", request.Type, xmlMessage);

					break;

				case RequestType.Logoff:

					requestUrl = "dn/c/d/logout.do";
					xmlMessage = string.Empty;

					break;

				case RequestType.UploadDta:

					requestUrl = "dn/c/d/dxi20/serviceinterface.do";
					var xmlifiedContent = request.DtaUploadFileRequest.RequestContent.DtaUploadFileRequestParams.DtaContent;
					// Plain DTA content is serialized with the rest of the request. Content that
					// already holds an XML declaration skips the serializer. The request's own
					// content is overwritten with the CONTENT placeholder, the request is
					// serialized, and the placeholder is then replaced by the original wrapped in
					// CDATA. For example, <?xml version="1.0"?><d/> ends up as <![CDATA[<?xml
					// version="1.0"?><d/>]]> where CONTENT stood. The request object keeps the
					// placeholder afterwards.
					if (!xmlifiedContent.Contains("<?xml"))
					{
						xmlMessage = XmlUtil.Serialize<DxiFileRequest.DtaUploadFileRequest>(request.DtaUploadFileRequest);
					}
					else
					{
						request.DtaUploadFileRequest.RequestContent.DtaUploadFileRequestParams.DtaContent = "CONTENT";
						xmlMessage = XmlUtil.Serialize<DxiFileRequest.DtaUploadFileRequest>(request.DtaUploadFileRequest);

						xmlifiedContent = "<![CDATA[" + xmlifiedContent + "]]>";
						xmlMessage = xmlMessage.Replace("CONTENT", xmlifiedContent);
					}

					await _logger.InfoTask(_logType, "{0} XmlMessage = \"{1}\"", request.Type, xmlMessage);

					break;

				case RequestType.UpdateEsrFileStatus:

					requestUrl = "dn/c/d/dxi20/serviceinterface.do";
					xmlMessage = XmlUtil.Serialize<ZedStatusUpdateRequest>(request.EsrStatusUpdateRequest);

					await _logger.InfoTask(_logType, "{0} XmlMessage = \"{1}\"", request.Type, xmlMessage);

					break;

				case RequestType.UpdateMt940FileStatus:

					requestUrl = "dn/c/d/dxi20/serviceinterface.do";
					xmlMessage = XmlUtil.Serialize<Mt940StatusUpdateRequest>(request.Mt940StatusUpdateRequest);

					await _logger.InfoTask(_logType, "{0} XmlMessage = \"{1}\"", request.Type, xmlMessage);

					break;

				// The EDocs file list throws NotImplementedException and any unlisted type throws
				// NotSupportedException. Both reach the caller, or become code 99 under
				// ExecuteHandledTask.
				case RequestType.DownloadEDocsFileList:

					throw new NotImplementedException("RequestType.DownloadEDocsFileList is not supported!");

				default:

					throw new NotSupportedException($"Request type {request.Type} is not supported!");
			}

			// Timeout and certificate are both passed to the HTTP client as null.
			int? timeout = null;
			var userAgent = Constants.UserAgent;
			// For example, DownloadMt940 with no override posts to https, the default host, then
			// /dn/c/d/dxi20/serviceinterface.do.
			var formattedUrl = string.IsNullOrEmpty(OverrideUrl) ? $"https://{"offlineclient.directnet.com"}/{requestUrl}" : OverrideUrl;

			await _logger.InfoTask(_logType, "POST Url = \"{0}\" HttpProxy = \"{1}\"", formattedUrl, _httpProxy);

			// For example, a body of <a/> goes out as requestXML=%3Ca%2F%3E.
			if (request.Type != RequestType.Logoff)
			{
				// Every body except logout is sent as a single form field named requestXML; logout
				// posts an empty body. The XML is URL-encoded to match the form-urlencoded
				// content type.
				xmlMessage = $"requestXML={WebUtility.UrlEncode(xmlMessage)}";
			}

			byte[] bytePublicKey = null;
			// The body is sent as UTF-8 form data and the reply is decoded as UTF-8.
			var par = new XHttpWebRequestPar()
			{
				Method = HttpMethod.Post,
				Url = formattedUrl,

				ProxyUrl = _httpProxy,
				ProxyCredentials = _networkCredential,

				Timeout = timeout,

				UserAgent = userAgent,
				ContentType = "application/x-www-form-urlencoded",
				Message = xmlMessage,

				Certificate = bytePublicKey,
				RequestEncoding = Encoding.UTF8,
				ResponseEncoding = Encoding.UTF8
			};

			var strResponse = await _helperManager.HttpWebRequest.Post(par);

			// The raw reply is logged for every type except logoff; for all types the returned
			// string is the reply's XmlData.
			if (request.Type != RequestType.Logoff)
			{
				await _logger.InfoTask(_logType, "Response = \"{0}\"", strResponse.XmlData);
			}

			return strResponse.XmlData;
		}
	}
}
