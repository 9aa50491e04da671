/*
 * Builds the standalone challenge request as OFX text. The four properties fill USERID, APPID,
 * APPVER and LANGUAGE inside a BRIRITOR.GETCHALLENGERQ aggregate in the sign-on message set.
 * Unlike the other requests, it embeds no sign-on block and has no log variant.
 */
using System.Text;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version15
{
	public class ChallengeRequest
	{
		public string Contract { get; set; }
		public string ApplicationCode { get; set; }
		public string ApplicationVersion { get; set; }
		public string LanguageCode { get; set; }

		/// <summary>
		/// A null property leaves its element empty, since a null format argument is written as an
		/// empty string.
		/// </summary>
		public override string ToString()
		{
			var xmlTemplate = new StringBuilder();
			xmlTemplate.AppendLine("<OFX>");
			xmlTemplate.AppendLine("<SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("<BRIRITOR.GETCHALLENGERQ>");
			xmlTemplate.AppendFormat("<USERID>{0}", Contract);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<APPID>{0}", ApplicationCode);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<APPVER>{0}", ApplicationVersion);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendFormat("<LANGUAGE>{0}", LanguageCode);
				xmlTemplate.AppendLine();
			xmlTemplate.AppendLine("</BRIRITOR.GETCHALLENGERQ>");
			xmlTemplate.AppendLine("</SIGNONMSGSRQV2>");
			xmlTemplate.AppendLine("</OFX>");
			return xmlTemplate.ToString();
		}
	}
	
}
