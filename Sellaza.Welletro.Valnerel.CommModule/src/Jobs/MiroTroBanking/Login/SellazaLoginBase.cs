/*
 * Checks and ends a bank session over HTTPS, choosing one of two URL layouts by the contract's
 * server type. IsLoginRequiredTask sends a GET to the session status page and reads its ErrorCode
 * element. It reports a login as required whenever that code is not 0, including when the request
 * or parsing fails. LogoutTask POSTs to the logout page, logs any failure and does not rethrow it.
 * Both paths use the parameters, logger and platform HTTP helper given to the constructor, and tag
 * their log lines with a new GUID per call.
 */
#nullable enable

using System;
using System.IO;
using System.Runtime.ExceptionServices;
using System.Text;
using System.Threading.Tasks;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts;
using XHelper.ServiceContracts.Data;
using static System.FormattableString;
using static Sellaza.Welletro.Valnerel.CommModule.Common.Util.XmlUtil;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.Login
{
	/// <summary>
	/// Derived classes reach the contract parameters, logger, log type and platform HTTP helper
	/// through the protected fields set here, and share the proxy credential helper.
	/// </summary>
	public abstract class SellazaLoginBase
	{
		#region Initialization

		protected SellazaLoginBase(SellazaEbankingParams ebankingParams, IValnerelLogManager valnerelLogger, LogType logType, IHelperManager specificPlatform)
		{
			EbankingParams = ebankingParams;
			ValnerelLogger = valnerelLogger;
			LogType = logType;
			SpecificPlatform = specificPlatform;
		}

		#endregion

		#region Methods

		/// <summary>
		/// The proxy credentials of the contract, or null when no proxy user is configured.
		/// </summary>
		protected System.Net.NetworkCredential GetProxyCredentials()
		{
			// A null or empty proxy user leaves the request without credentials even if a password
			// is set; the proxy URL is still passed on its own.
			return String.IsNullOrEmpty(EbankingParams.HttpProxyUser) ? null : new System.Net.NetworkCredential(EbankingParams.HttpProxyUser, EbankingParams.HttpProxyPassword);
		}

		public async Task LogoutTask()
		{
			var logGuid = Guid.NewGuid().ToString();

			await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered SellazaLoginBase.LogoutTask", logGuid);

			ExceptionDispatchInfo capturedException = null;
			// A failed logout is only captured here and logged as fatal below, never rethrown, so
			// LogoutTask completes normally even when the request throws.
			try
			{
				await Post2BankLogout(logGuid);
			}
			catch (Exception exp)
			{
				capturedException = ExceptionDispatchInfo.Capture(exp);
			}

			if (capturedException != null && capturedException.SourceException != null)
			{
				await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SellazaLoginBase.LogoutTask: ", logGuid);
			}

			await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit SellazaLoginBase.LogoutTask", logGuid);
		}

		public async Task<bool> IsLoginRequiredTask()
		{
			var logGuid = Guid.NewGuid().ToString();

			await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Entered SellazaLoginBase.IsLoginRequiredTask", logGuid);

			Result sessionStatus;
			sessionStatus = await GetSessionStatusTask(logGuid);
			// Any non-zero code counts as login required: the bank's own ErrorCode, 99 for a page
			// without a numeric ErrorCode, or -1 when the request threw.
			var isLoginRequired = sessionStatus.ResultCode != 0;

			await ValnerelLogger.DebugTask(LogType, "LogGuid = \"{0}\" Exit SellazaLoginBase.IsLoginRequiredTask: IsLoginRequired = \"{1}\"", logGuid, isLoginRequired);
			return isLoginRequired;
		}

		private async Task<string> Post2BankLogout(string logGuid)
		{
			var url = string.Empty;
			var httpBody = string.Empty;
			// data is only the logged form of the request, url with the body as query string, e.g.
			// .../root/extras/logout/?logout for server type 3; it is never sent.
			var data = string.Empty;
			switch (EbankingParams.ServerType)
			{
				case 3:
					// The Fqdn is joined to "root" with a slash, as in the status URL.
					url = Invariant($"https://{EbankingParams.Fqdn}/root/extras/logout/");
					httpBody = "logout";
					data = url + "?logout";
					break;
				case 4:
					// Type 4 inserts ClientPath between the host and /root and asks for XML output
					// in the body.
					url = Invariant($"https://{EbankingParams.Fqdn}{EbankingParams.ClientPath}/root/extras/logout");
					httpBody = "output=xml";
					data = url + "?output=xml";
					break;
				default:
					break;
			}

			var encoding = Encoding.GetEncoding(ENCODING);
			int? timeout = null;
			var contentType = string.Empty;

			await ValnerelLogger.InfoTask(LogType,
			                     "LogGuid = \"{0}\" " +
			                     "HttpProxy = \"{1}\" " +
			                     "HttpProxyUser = \"{2}\" " +
			                     "UserAgent = \"{3}\" " +
			                     "RequestMessage = \"{4}\"",
			                     logGuid,
			                     EbankingParams.HttpProxy,
			                     EbankingParams.HttpProxyUser,
			                     EbankingParams.UserAgent ?? string.Empty,
			                     data);

			var xHttpWebRequestPar = new XHttpWebRequestPar
			{
				Method = HttpMethod.Post,
				Url = url,
				ProxyUrl = EbankingParams.HttpProxy,
				ProxyCredentials = GetProxyCredentials(),
				Timeout = timeout,
				ContentType = contentType,
				Message = httpBody,
				RequestEncoding = encoding,
				ResponseEncoding = encoding
			};

			var response = await SpecificPlatform.HttpWebRequest.Post(xHttpWebRequestPar);
			// A null response gives an empty string; LogoutTask ignores the returned content.
			return response != null ? response.XmlData : string.Empty;
		}

		/// <summary>
		/// Turns every failure into a Result instead of an exception: a throw from the request or
		/// the parsing becomes ResultCode -1 with the message in the description, and the exception
		/// is then logged as fatal.
		/// </summary>
		private async Task<Result> GetSessionStatusTask(string logGuid)
		{
			ExceptionDispatchInfo capturedException = null;
			Result loginStatus;
			try
			{
				// An unknown server type also ends up in the catch, because
				// HttpGetBankSessionStatus throws InvalidDataException for it, so the status check
				// reports -1.
				loginStatus = GetSessionStatusResponse(await HttpGetBankSessionStatus(logGuid));
			}
			catch (Exception exp)
			{
				capturedException = ExceptionDispatchInfo.Capture(exp);
				loginStatus = new Result
				{
					ResultCode = -1,
					ResultDescription = $"LogGuid = \"{logGuid}\" Exception in SellazaLoginBase.GetSessionStatusTask: Message = \"{exp.Message}\""
				};
			}

			if (capturedException != null && capturedException.SourceException != null)
			{
				await ValnerelLogger.FatalExceptionTask(LogType, capturedException.SourceException, "LogGuid = \"{0}\" Exception in SellazaLoginBase.GetSessionStatusTask: ", logGuid);
			}

			return loginStatus;
		}

		private Result GetSessionStatusResponse(string xml)
		{
			/*
			 * Expected response:
			 *
				<?xml version="1.0" encoding="UTF-8"?>
				<Request>
				  <Tokens>
				    <Token bg="#bbbbbb" type="OK">OK</Token>
				  </Tokens>
				  <ErrorCode type="value">0</ErrorCode>
				  <Ticket type="dateTime">2015-01-06T13:40:37.52</Ticket>
				  <LastErrorCode type="value">0</LastErrorCode>
				  <LastFunctionCode type="value">0</LastFunctionCode>
				  <FunctionCode type="value">1</FunctionCode>
				</Request>
			 */

			const string ERROR_CODE = "ErrorCode";
			// Trace: <ErrorCode>0</ErrorCode> gives 0, a valid session; <ErrorCode>5</ErrorCode>
			// gives 5 with the not-valid description; a missing or empty element gives 99.
			var retVal = new Result { ResultCode = 0 };

			var errorCode = GetFirstOrDefaultNodeValue(xml, ERROR_CODE, string.Empty);
			if (string.IsNullOrEmpty(errorCode))
			{
				retVal.ResultCode = 99;
				retVal.ResultDescription = "Unexpected page received! <ErrorCode>";
				return retVal;
			}

			// A non-numeric value such as OK also maps to 99, so callers see one code for both
			// kinds of unexpected page.
			if (!int.TryParse(errorCode, out var code))
			{
				retVal.ResultCode = 99; //Can not convert to integer.
				retVal.ResultDescription = "Unexpected page received! <ErrorCode> Not an integer.";
				return retVal;
			}

			retVal.ResultCode = code;
			if (retVal.ResultCode != 0)
			{
				retVal.ResultDescription = "Session not valid or server not running..";
			}

			return retVal;
		}

		/// <summary>
		/// Uses the same two URL layouts as the logout, ending in /root/extras/sessionstatus, and
		/// sends a GET with an empty body through the helper's Post call, the method being carried
		/// in the parameter object.
		/// </summary>
		private async Task<string> HttpGetBankSessionStatus(string logGuid)
		{
			var url = string.Empty;

			switch (EbankingParams.ServerType)
			{
				case 3:
					url = Invariant($"https://{EbankingParams.Fqdn}/root/extras/sessionstatus");
					break;
				case 4:
					url = Invariant($"https://{EbankingParams.Fqdn}{EbankingParams.ClientPath}/root/extras/sessionstatus");
					break;
				default:
					// The throw is caught by GetSessionStatusTask, which turns it into ResultCode
					// -1.
					await ValnerelLogger.FatalTask(LogType, "Unknown server type {0}", EbankingParams.ServerType);
					throw new InvalidDataException($"Unknown server type {EbankingParams.ServerType}");
			}

			var encoding = Encoding.GetEncoding(ENCODING);
			int? timeout = null;
			var contentType = string.Empty;

			await ValnerelLogger.InfoTask(LogType, "LogGuid = \"{0}\" Url = \"{1}\"", logGuid, url);

			var xHttpWebRequestPar = new XHttpWebRequestPar
			{
				Method = HttpMethod.Get,
				Url = url,
				ProxyUrl = EbankingParams.HttpProxy,
				ProxyCredentials = GetProxyCredentials(),
				Timeout = timeout,
				ContentType = contentType,
				Message = string.Empty,
				RequestEncoding = encoding,
				ResponseEncoding = encoding
			};

			var response = await SpecificPlatform.HttpWebRequest.Post(xHttpWebRequestPar);
			return response != null ? response.XmlData : string.Empty;
		}

		#endregion

		#region Fields

		protected const string ENCODING = "ISO-8859-1";

		/// <summary>
		/// Assigned by the constructor and shared with derived classes.
		/// </summary>
		protected SellazaEbankingParams EbankingParams;
		protected IValnerelLogManager ValnerelLogger;
		protected LogType LogType;
		protected IHelperManager SpecificPlatform;

		#endregion
	}
}
