/*
 * Parses and checks a scanned payment code line. A caller sets CodeLine, calls VerifyCode, then
 * reads the payment type, reference, account, bank number, amount and currency from the read-only
 * properties. VerifyCode clears the previous results and normalizes the line. It then picks a
 * layout by total length, leading digits and the distance from the last '+' to the end, and passes
 * the longer layouts to the private Verify helpers. Those helpers fill the shared fields and run
 * Modulo10 or Modulo11 check-digit tests. On failure the call returns false and usually puts one
 * of the Strings messages into errorMessage.
 */
using System;
using static ZalroRix.Shared.Core.Constants;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
	public class CodeLineFunction
	{
		/// <summary>
		/// These fields hold the results of the last VerifyCode call, which resets them first, so
		/// they describe only the most recent line.
		/// </summary>
		private string comReference = string.Empty;
		private string gunstKonto = string.Empty;
		private double betrag;
		private string bcNummer = string.Empty;
		private PaymentType paymentType = PaymentType.Undefined;
		private string codeLine = string.Empty;
		/// <summary>
		/// Defaults to CHF. VerifyCode sets EUR for the 415, 431, 420&gt;, 21 and 31 layouts, and
		/// CHW when the account part is nine zeros.
		/// </summary>
		private string currency = "CHF";

		/// <summary>
		/// VerifyCode trims this value and may rewrite it, so after a non-IPI call it holds the
		/// normalized line.
		/// </summary>
		public string CodeLine
		{
			get => codeLine;
			set => codeLine = value;
		}

		/// <summary>
		/// Only the 51 and 91/93 layouts set the amount, as a digit field divided by 100; every
		/// other layout leaves it at 0.
		/// </summary>
		public double Betrag
		{
			get => betrag;
		}

		public string ComReference
		{
			get => comReference;
		}

		public string GunstKonto
		{
			get => gunstKonto;
		}

		public string BcNummer
		{
			get => bcNummer;
		}

		public string Currency
		{
			get => currency;
		}

		public PaymentType PaymentType
		{
			get => paymentType;
		}

		// Parameter----------


//		 Input: Codezeile

//		 Output: PaymentType
//				 ComReference  ---> comRef.
//				 GunstKonto -----> Gunstkonto

		public bool VerifyCode(ref string errorMessage)
		{
			betrag = 0.0;
			comReference = string.Empty;
			gunstKonto = string.Empty;
			bcNummer = string.Empty;
			paymentType = PaymentType.Undefined;
			currency = "CHF";

			// IPI Einzugsermächtigung hat immer 223 Zeichen !!!
			if (codeLine.Length == 223 && codeLine.Substring(0, 3).CompareTo("IPI") == 0)
			{
				// This returns before trimming and before any field is parsed, so an IPI line
				// yields only the payment type, and its untrimmed length must be exactly 223.
				paymentType = PaymentType.Ipi;
				return true;
			}

			codeLine = codeLine.Trim();
			if (codeLine.Length < 4)
			{
				errorMessage = Strings.String76;
				return false;
			}

			// Lines of up to 10 characters, such as the account-only layout and '420>', may lack a
			// '+'; any longer line must contain one.
			if (codeLine.Length > 10 && codeLine.IndexOf('+') == -1)
			{
				errorMessage = Strings.String76;
				return false;
			}

			// Allowed characters: digits, '<', '>', ' ' and '+'
			bool invalidCodeline = false;
			int i;
			for (i = 0; i < codeLine.Length; i++)
			{
				char ch = codeLine.ToCharArray()[i];
				if (ch < '0' || ch > '9')
				{
					switch (ch)
					{
						case '<':
						case '>':
							continue;
					}

					switch (ch)
					{
						case ' ':
						case '+':
							continue;
					}

					invalidCodeline = true;
					// The break leaves the loop at the first disallowed character; the continue
					// statements above move on to the next character.
					break;
				}
			}

			if (invalidCodeline)
			{
				errorMessage = Strings.String76;
				return false;
			}

			if (codeLine.IndexOf(' ') == -1) // Spaces könnten auch bei der Scanner-Tastatur falsch definiert
			{
				// When the line has no space, a space is inserted after each '+' so the lengths
				// below match the spaced layout; e.g. a 52-character line starting 01 becomes 53
				// and is then treated as type 93.
				i = codeLine.IndexOf('+');
				if (i > -1)
				{
					codeLine = codeLine.Replace("+", "+ ");
					// Only lines starting with '<' also get a space after '>' and then have
					// trailing whitespace trimmed; on other lines a '+' at the very end leaves a
					// trailing space that counts in the length.
					if (codeLine.ToCharArray()[0] == '<')
					{
						i = codeLine.IndexOf('>');
						if (i > -1)
						{
							codeLine = codeLine.Replace(">", "> ");
							codeLine = codeLine.TrimEnd(Array.Empty<char>());
						}
					}
				}
			}

			int nLength = codeLine.Length;
			currency = "CHF";
			if (nLength == 39 || nLength == 10)
			{
				paymentType = PaymentType.Bvr;
				if (nLength == 39)
				{
					// Takes the last 8 characters, keeps the first 5 and drops leading zeros; e.g.
					// an ending of '00123456' gives '00123' and then '123'.
					bcNummer = codeLine.Substring(codeLine.Length - 8).Substring(0, 5);
					bcNummer = bcNummer.TrimStart('0');
					comReference = codeLine.Substring(0, 27);

					if (!SELLAZA.CoreLib.ESRFunc.Modulo10(comReference))
					{
						errorMessage = Strings.String73;
						return false;
					}

					gunstKonto = string.Empty;
				}
				else
				{
					bcNummer = string.Empty;
					gunstKonto = codeLine.Substring(0, 9);
					// tmp keeps the raw 9 digits because DisplayFormatPK rewrites gunstKonto
					// through ref, while the check-digit test needs the unformatted value.
					string tmp = gunstKonto;
					if (!SELLAZA.CoreLib.ESRFunc.DisplayFormatPK(ref gunstKonto))
					{
						errorMessage = Strings.String71;
						return false;
					}

					if (!SELLAZA.CoreLib.ESRFunc.Modulo10(tmp))
					{
						errorMessage = Strings.String72;
						return false;
					}
				}

				return true;
			}

			// These are 43-character EUR variants: 415 carries an account read like the
			// 10-character case, and 431 carries a reference and bank number read like the
			// 39-character case.
			if (nLength == 43 && (codeLine.Substring(0, 3) == "415" || codeLine.Substring(0, 3) == "431"))
			{
				paymentType = PaymentType.Bvr;
				if (codeLine.Substring(0, 3) == "415")
				{
					bcNummer = string.Empty;
					gunstKonto = codeLine.Substring(codeLine.Length - 10).Substring(0, 9);
					string tmp = gunstKonto;
					if (!SELLAZA.CoreLib.ESRFunc.DisplayFormatPK(ref gunstKonto))
					{
						errorMessage = Strings.String71;
						return false;
					}

					if (!SELLAZA.CoreLib.ESRFunc.Modulo10(tmp))
					{
						errorMessage = Strings.String72;
						return false;
					}

					currency = "EUR";
					return true;
				}

				if (codeLine.Substring(0, 3) == "431")
				{
					// Here the first 5 of the last 8 characters are kept, as in the
					// 39-character case.
					bcNummer = codeLine.Substring(codeLine.Length - 8).Substring(0, 5);
					bcNummer = bcNummer.TrimStart('0');
					// The reference begins after the 4-character prefix, so it covers characters 4
					// to 30.
					comReference = codeLine.Substring(4, 27);

					if (!SELLAZA.CoreLib.ESRFunc.Modulo10(comReference))
					{
						errorMessage = Strings.String73;
						return false;
					}

					gunstKonto = string.Empty;
					currency = "EUR";
					return true;
				}

				errorMessage = Strings.String76;
				return false;
			}

			if (codeLine == "420>")
			{
				paymentType = PaymentType.Bvr;
				bcNummer = string.Empty;
				gunstKonto = string.Empty;
				comReference = string.Empty;
				currency = "EUR";
				return true;
			}

			// The layout is chosen by how far the last '+' sits from the end; all of these lines
			// are EpoESR unless the all-zero account test below changes that.
			paymentType = PaymentType.EpoESR;
			currency = "CHF";
			int nPos = codeLine.LastIndexOf('+');
			if (nPos == -1)
			{
				errorMessage = Strings.String76;
				return false;
			}

			// Seven characters follow the '+', and the five before the final character form the
			// account; the total length then selects the helper.
			if (nLength - nPos == 8)
			{
				if (nLength == 41)
					return Verify51(codeLine, ref errorMessage);

				if (nLength == 23)
					return Verify52(codeLine, ref errorMessage);

				errorMessage = Strings.String76;
				return false;
			}

			if (nLength - nPos != 12)
			{
				errorMessage = Strings.String76;
				return false;
			}

			// nPos + 2 skips the '+' and the character after it. Nine zeros mark a WIR line,
			// although the 21 and 31 branches below still overwrite the currency with EUR.
			if (codeLine.Substring(nPos + 2, 9) == "000000000")
			{
				paymentType = PaymentType.WirESR;
				currency = "CHW";
			}

			// The prefix and total length select the reference length: 01 with 42 → 16 digits
			// (91), 04 with 32 → 16 (92), 01 or 21 with 53 → 27 (93), 04 or 31 with 43 → 27 (94).
			if (codeLine.Substring(0, 2).CompareTo("01") == 0 && nLength == 42)
				return Verify91_93(codeLine, ref errorMessage, 91);

			if (codeLine.Substring(0, 2).CompareTo("04") == 0 && nLength == 32)
				return Verify92_94(codeLine, ref errorMessage, 92);

			if (codeLine.Substring(0, 2).CompareTo("01") == 0 && nLength == 53)
				return Verify91_93(codeLine, ref errorMessage, 93);

			if (codeLine.Substring(0, 2).CompareTo("21") == 0 && nLength == 53)
			{
				currency = "EUR";
				return Verify91_93(codeLine, ref errorMessage, 93);
			}

			if (codeLine.Substring(0, 2).CompareTo("04") == 0 && nLength == 43)
				return Verify92_94(codeLine, ref errorMessage, 94);

			if (codeLine.Substring(0, 2).CompareTo("31") == 0 && nLength == 43)
			{
				currency = "EUR";
				return Verify92_94(codeLine, ref errorMessage, 94);
			}

			errorMessage = Strings.String76;
			return false;
		}

		/// <summary>
		/// Handles the 41-character layout. Characters 1-2 are a check value, and the 33 characters
		/// made from positions 3-15, 18-32 and 35-39 must pass Modulo11 against it. These first
		/// failures return false without setting errorString.
		/// </summary>
		private bool Verify51(string zeile, ref string errorString)
		{
			int nPz = 0;
			int.TryParse(zeile.Substring(1, 2), out nPz);
			string tmp = zeile.Substring(3, 13);
			tmp += zeile.Substring(18, 15);
			tmp += zeile.Substring(35, 5);
			if (tmp.IndexOf('<') > -1 || tmp.IndexOf('>') > -1 || tmp.IndexOf(' ') > -1)
				return false;

			if (!Modulo11(tmp, nPz))
				return false;

			gunstKonto = zeile.Substring(zeile.Length - 6).Substring(0, 5);
			if (!SELLAZA.CoreLib.ESRFunc.Modulo10(gunstKonto))
			{
				errorString = Strings.String72;
				return false;
			}

			comReference = zeile.Substring(18, 15);
			// If parsing fails, TryParse leaves betrag at 0 and no division happens; e.g.
			// '000012345' gives 123.45.
			if (double.TryParse(zeile.Substring(7, 9), out betrag))
				betrag /= 100.0;

			return true;
		}

		/// <summary>
		/// Only the 5-digit account before the last character is check-digit tested; the first 15
		/// characters become the reference unchecked, and no amount is read.
		/// </summary>
		private bool Verify52(string zeile, ref string errorString)
		{
			gunstKonto = zeile.Substring(zeile.Length - 6).Substring(0, 5);
			if (!SELLAZA.CoreLib.ESRFunc.Modulo10(gunstKonto))
			{
				errorString = Strings.String72;
				return false;
			}

			comReference = zeile.Substring(0, 15);
			return true;
		}

		/// <summary>
		/// Characters 2-11 are the amount, and the whole 13-character prefix must pass Modulo10.
		/// The reference starts at 14 and the account is the 9 digits before the last character.
		/// E.g. a prefix of '0100003949753' gives 0000394975 / 100 = 3949.75.
		/// </summary>
		private bool Verify91_93(string strCodeLine, ref string errorString, int nType)
		{
			gunstKonto = strCodeLine.Substring(strCodeLine.Length - 10).Substring(0, 9);
			string tmp = gunstKonto;
			if (!SELLAZA.CoreLib.ESRFunc.DisplayFormatTN(ref gunstKonto))
			{
				errorString = Strings.String71;
				return false;
			}

			if (!SELLAZA.CoreLib.ESRFunc.Modulo10(tmp))
			{
				errorString = Strings.String72;
				return false;
			}

			comReference = nType != 93 ? strCodeLine.Substring(14, 16) : strCodeLine.Substring(14, 27);
			if (!SELLAZA.CoreLib.ESRFunc.Modulo10(comReference))
			{
				errorString = Strings.String73;
				return false;
			}

			if (!SELLAZA.CoreLib.ESRFunc.Modulo10(strCodeLine.Substring(0, 13)))
			{
				errorString = Strings.String75;
				return false;
			}

			if (double.TryParse(strCodeLine.Substring(2, 10), out betrag))
				betrag /= 100.0;

			if (paymentType == PaymentType.WirESR)
				gunstKonto = "WIR-ESR";

			return true;
		}

		/// <summary>
		/// The 3-character prefix is tested with Modulo10, and a failure leaves errorString
		/// unchanged. No amount is read, so betrag stays 0. Account formatting and checks run only
		/// for EpoESR, so an all-zero WIR account is not tested.
		/// </summary>
		private bool Verify92_94(string strCodeLine, ref string errorString, int nType)
		{
			if (!SELLAZA.CoreLib.ESRFunc.Modulo10(strCodeLine.Substring(0, 3)))
				return false;

			gunstKonto = strCodeLine.Substring(strCodeLine.Length - 10).Substring(0, 9);
			if (paymentType == PaymentType.EpoESR)
			{
				string tmp = gunstKonto;
				if (!SELLAZA.CoreLib.ESRFunc.DisplayFormatTN(ref gunstKonto))
				{
					errorString = Strings.String71;
					return false;
				}

				if (!SELLAZA.CoreLib.ESRFunc.Modulo10(tmp))
				{
					errorString = Strings.String72;
					return false;
				}
			}

			comReference = nType != 94 ? strCodeLine.Substring(4, 16) : strCodeLine.Substring(4, 27);
			if (!SELLAZA.CoreLib.ESRFunc.Modulo10(comReference))
			{
				errorString = Strings.String73;
				return false;
			}

			if (paymentType == PaymentType.WirESR)
				gunstKonto = "WIR-ESR";

			return true;
		}

		/// <summary>
		/// Weights the digits from the right with 2 through 7, repeating; a non-digit adds nothing
		/// but still uses a weight. E.g. '12' gives 2×2 + 1×3 = 7, and 11 − 7 = 4. A remainder of 0
		/// gives 11, which is mapped to 0.
		/// </summary>
		private bool Modulo11(string strZeile, int nPZ)
		{
			int nSum = 0;
			int nWeight = 2;
			for (int i = strZeile.Length - 1; i >= 0; i--)
			{
				int result;
				if (int.TryParse(strZeile.Substring(i, 1), out result))
					nSum += nWeight * result;

				++nWeight;
				if (nWeight > 7)
					nWeight = 2;
			}

			int nRest = 11 - nSum % 11;
			if (nRest == 11)
				nRest = 0;

			return nRest == nPZ;
		}
	}
}
