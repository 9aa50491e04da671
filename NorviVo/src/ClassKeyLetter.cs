using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace NorviVo
{
	/// <summary>
	/// The initialisation letter (INI letter): the three public keys of the subscriber with their
	/// hash values, for the bank to compare with the keys it received by INI and HIA.
	/// </summary>
	internal class ClassKeyLetter
	{
		private readonly ClassKeyHandling euKey;
		private readonly ClassKeyHandling authKey;
		private readonly ClassKeyHandling cryptKey;

		internal ClassKeyLetter(ClassKeyHandling euKey, ClassKeyHandling authKey, ClassKeyHandling cryptKey)
		{
			this.euKey = euKey;
			this.authKey = authKey;
			this.cryptKey = cryptKey;
		}

		/// <summary>
		/// Writes the letter as an HTML file; an existing file is replaced.
		/// </summary>
		internal void CreateHtmlLetter(string partnerId, string userId, string filename)
		{
			var html = new StringBuilder();
			html.Append("<html><head><meta charset=\"utf-8\"><title>Ini-Brief EBICS</title></head><body>\r\n");
			html.Append("<h2>Ini-Brief EBICS</h2>\r\n");
			html.AppendFormat("<p>Datum / Uhrzeit: {0}<br>Teilnehmer (User-ID): {1}<br>Kunde (Partner-ID): {2}</p>\r\n",
				DateTime.Now.ToString("dd.MM.yyyy HH:mm:ss"), Encode(userId), Encode(partnerId));
			AppendKey(html, "Öffentlicher Schlüssel für die elektronische Unterschrift", euKey.GetEuKeyType(), euKey);
			AppendKey(html, "Öffentlicher Authentifikationsschlüssel", authKey.GetAuthKeyType(), authKey);
			AppendKey(html, "Öffentlicher Verschlüsselungsschlüssel", cryptKey.GetCryptKeyType(), cryptKey);
			html.Append("<p>Ich bestätige hiermit den obigen öffentlichen Schlüssel für meine elektronische Unterschrift.</p>\r\n");
			html.Append("<pre>______________________________    ________________________________________\r\n");
			html.Append("Ort / Datum                       Unterschrift</pre>\r\n</body></html>\r\n");
			File.WriteAllText(filename, html.ToString(), new UTF8Encoding(false));
		}

		private static void AppendKey(StringBuilder html, string title, string keyType, ClassKeyHandling key)
		{
			string modulus = key.GetModulusString(true);
			InsertCrLf(ref modulus, 48);
			html.AppendFormat("<h3>{0} ({1})</h3>\r\n<pre>Exponent:\r\n{2}\r\n\r\nModulus:\r\n{3}\r\n\r\nHashwert:\r\n{4}</pre>\r\n",
				Encode(title), keyType, key.GetExponentString(true), modulus,
				CreateHash(key.GetExponentString(false), key.GetModulusString(false)));
		}

		private static string Encode(string text)
		{
			return System.Net.WebUtility.HtmlEncode(text ?? string.Empty);
		}

		/// <summary>
		/// The EBICS hash value of a public key: SHA-256 over the lower-case hex exponent, one blank
		/// and the hex modulus, both without leading zeros; shown as hex bytes with blanks, 16 bytes
		/// a line.
		/// </summary>
		internal static string CreateHash(string exponentHex, string modulusHex)
		{
			string text = string.Format("{0} {1}", exponentHex.TrimStart('0'), modulusHex.TrimStart('0')).ToLower();
			byte[] hash;
			using (var sha = SHA256.Create())
			{
				hash = sha.ComputeHash(Encoding.ASCII.GetBytes(text));
			}
			var hex = new StringBuilder();
			foreach (byte b in hash)
				hex.Append(b.ToString("x2")).Append(' ');
			string result = hex.ToString();
			InsertCrLf(ref result, 48);
			return result;
		}

		private static void InsertCrLf(ref string targetString, int lineLength)
		{
			int i = 0;
			while (i + lineLength < targetString.Length)
			{
				i += lineLength;
				targetString = targetString.Insert(i, "\r\n");
				i += 2;
			}
		}
	}
}
