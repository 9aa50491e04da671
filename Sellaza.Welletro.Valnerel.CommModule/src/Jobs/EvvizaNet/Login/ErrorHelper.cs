/*
 * Maps a bank error code from a login result to the text shown to the user after a failed login. A
 * null response or an empty code gives the generic LoginFailed resource. Four known codes map to
 * their own resources, and any other code returns the bank's own message.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols;
using Sellaza.Welletro.Valnerel.CommModule.Resources;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.EvvizaNet.Login
{
	class ErrorHelper
	{
		private static ErrorHelper instance;

		private ErrorHelper()
		{
		}

		public static ErrorHelper Instance
		{
			get
			{
				if (instance == null)
				{
					instance = new ErrorHelper();
				}

				return instance;
			}
		}

		public static string GetErrorMessage(BankResponse bankRes)
		{
			string loginFailed = StringResource.LoginFailed;

			if (bankRes == null || string.IsNullOrEmpty(bankRes.Code))
			{
				return loginFailed;
			}

			switch (bankRes.Code)
			{
				case "10001":
					loginFailed = StringResource.EVVIZA_Error10001;
					break;

				case "10010":
					loginFailed = StringResource.EVVIZA_Error10010;
					break;

				case "10025":
					loginFailed = StringResource.EVVIZA_SmartIdTokenNotActivated;
					break;

				case "10013":
					loginFailed = StringResource.EVVIZA_Error10013;
					break;

				default:
					// For an unlisted code such as "99999", the bank's Message is shown exactly as
					// it arrived.
					loginFailed = bankRes.Message;
					break;
			}

			return loginFailed;
		}
	}
}
