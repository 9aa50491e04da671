/*
 * Serializes the sign-on block that the account list, statement, inpayment and upload requests
 * embed inside SIGNONMSGSRQV2. ToString gives the text that is sent, and ToLogString gives a copy
 * for logs with challenge and response masked. Both write the same elements in the same order.
 * Fixed GENUSERKEY, COUNTRY and FI values sit between the caller-set ones.
 */
using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15
{
	public class SignOnRequest
	{
		public string DtClient { get; set; }
		public string UserId { get; set; }
		/// <summary>
		/// It is empty at FIRST LOGIN challenge
		/// After challenge uprdate this member with challenge, responseManager, sessionID, user password
		/// </summary>
		public string BriritorChallenge { get; set; }     
		/// <summary>
		/// Written under BRIRITOR.RESPONSE in the sent text and masked in the log text.
		/// </summary>
		public string BriritorResponse { get; set; }
		public string BriritorSessionId { get; set; }
		public string UserPass { get; set; }
		public string LanguageCode { get; set; }
		public string ApplicationId { get; set; }
		public string ApplicationVersion { get; set; }

		/// <summary>
		/// Keeps the same element order as ToLogString, so the two texts differ only in the
		/// challenge and response values. A null property becomes an empty element.
		/// </summary>
		public override string ToString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine("<SONRQ>");
			xmlTemplate.AppendFormat("<DTCLIENT>{0}", DtClient);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<USERID>{0}", UserId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.CHALLENGE>{0}", BriritorChallenge);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.RESPONSE>{0}", BriritorResponse);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.SESSIONID>{0}", BriritorSessionId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<USERPASS>{0}", "**");
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<GENUSERKEY>N");
			xmlTemplate.AppendLine("<COUNTRY>CHE");
			xmlTemplate.AppendFormat("<LANGUAGE>{0}", LanguageCode);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<FI>");
				xmlTemplate.AppendLine("<ORG>BRIRITOR AG");
				xmlTemplate.AppendLine("<FID>8970");
				xmlTemplate.AppendLine("</FI>");
			xmlTemplate.AppendFormat("<APPID>{0}", ApplicationId);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<APPVER>{0}", ApplicationVersion);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("</SONRQ>");
			return xmlTemplate.ToString();
		}

		public string ToLogString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine("<SONRQ>");
			xmlTemplate.AppendFormat("<DTCLIENT>{0}", DtClient);
			xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<USERID>{0}", UserId);
			xmlTemplate.AppendLine();
			// A non-empty challenge becomes the fixed mask xxxx, while null or empty stays empty,
			// so the log still shows whether a challenge was present. For example, null gives an
			// empty element and any other text gives xxxx; the response is handled the same way.
			xmlTemplate.AppendFormat("<BRIRITOR.CHALLENGE>{0}", string.IsNullOrEmpty(BriritorChallenge) ? string.Empty : "xxxx");
			xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<BRIRITOR.RESPONSE>{0}", string.IsNullOrEmpty(BriritorResponse) ? string.Empty : "xxxx");
			xmlTemplate.AppendLine();
			// The session id, like the user id, language and application values, is logged as set,
			// without masking.
			xmlTemplate.AppendFormat("<BRIRITOR.SESSIONID>{0}", BriritorSessionId);
			xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<USERPASS>{0}", "**");
			xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<GENUSERKEY>N");
			xmlTemplate.AppendLine("<COUNTRY>CHE");
			xmlTemplate.AppendFormat("<LANGUAGE>{0}", LanguageCode);
			xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("<FI>");
			xmlTemplate.AppendLine("<ORG>BRIRITOR AG");
			xmlTemplate.AppendLine("<FID>8970");
			xmlTemplate.AppendLine("</FI>");
			xmlTemplate.AppendFormat("<APPID>{0}", ApplicationId);
			xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<APPVER>{0}", ApplicationVersion);
			xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("</SONRQ>");
			return xmlTemplate.ToString();
		}
	}
}
