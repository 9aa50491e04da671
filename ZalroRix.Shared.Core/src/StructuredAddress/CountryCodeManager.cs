/*
 * Recognises and derives two-letter country codes from free-text address lines. Initialize
 * registers three supplier functions. The code set, the country-name lookup table and the Swiss
 * postcode/town set are each fetched lazily on first use and cached in static fields.
 * IsAValidCountryCode and the line tests feed FindAndRemoveCountryCodeLine, which runs them in a
 * fixed priority order and can remove the matching line from the caller's list.
 * FindCountryNameByAddressLineSubstring searches for country names inside lines. Only the Swiss
 * set can be reset, through ClearSwissPostalCodesAndTownNames; calling Initialize again does not
 * drop an already cached code set or lookup table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace ZalroRix.Shared.Core.StructuredAddress
{
	public static class CountryCodeManager
	{
		private static readonly Regex CountryCodeReg = new Regex(@"^[A-Z]{2}$", RegexOptions.Compiled);
		/// <summary>
		/// Example match: 'DE-12345 Berlin', which is two capitals, a hyphen, four to six digits, a
		/// space, then at least three non-digits.
		/// </summary>
		private static readonly Regex StartsWithCountryCodeReg = new Regex(@"^[A-Z]{2}[-][0-9]{4,6}[ ][^0-9]{3,}$", RegexOptions.Compiled);
		/// <summary>
		/// Same shape with one leading capital and four or five digits, for example 'D-80331
		/// München'.
		/// </summary>
		private static readonly Regex StartsWithSingleLetterCountryCodeReg = new Regex(@"^[A-Z][-][0-9]{4,5}[ ][^0-9]{3,}$", RegexOptions.Compiled);
		/// <summary>
		/// Matches a line ending in comma, space and two capitals, for example '8000 Zürich, CH'.
		/// </summary>
		private static readonly Regex EndsWithCountryCodeReg = new Regex(@"[,][ ][A-Z]{2}$", RegexOptions.Compiled);
		/// <summary>
		/// Rejects lines that look like a person or organisation name rather than a place, so a ',
		/// XX' ending on such a line is not read as a code; for example 'Müller und Partner, DE'
		/// matches ' und '.
		/// </summary>
		public static readonly Regex PossibleNameReg = new Regex(@" AG| GmbH| GMBH|schaft|sicherung|Dr[.] |Praxis|praxis|^des | des$| des |rei$| Verein|verein| Klub|klub| Club|STWEG|Gemeinde|^Amt| Amt|amt |amt$| und | und$|^und |[+&]|[-]$", RegexOptions.Compiled);
		private static Func<HashSet<string>> RetrieveCountryCodeFunction { get; set; }
		private static Func<HashSet<string>> RetrieveSwissPostCodesAndTownNamesFunction { get; set; }
		private static Func<Dictionary<string, string>> RetrieveCountryCodeLookupTableFunction { get; set; }

		/// <summary>
		/// Only stores the suppliers. Nothing is fetched until a lookup runs, and values already
		/// cached are kept.
		/// </summary>
		public static void Initialize(Func<HashSet<string>> countryCodeFunc, Func<Dictionary<string, string>> countryCodeLookupTableFunc, Func<HashSet<string>> swissPostCodesAndTownNamesFunc)
		{
			RetrieveCountryCodeFunction = countryCodeFunc;
			RetrieveCountryCodeLookupTableFunction = countryCodeLookupTableFunc;
			RetrieveSwissPostCodesAndTownNamesFunction = swissPostCodesAndTownNamesFunc;
		}

		public static void ClearSwissPostalCodesAndTownNames()
		{
			_swissPostalCodesAndTownNames = null;
		}

		/// <summary>
		/// Trims the input, then requires exactly two capitals, so 'de' fails. If no code set is
		/// available, any such pair passes; otherwise the pair must be in the set. A null string is
		/// handled because this is an extension call.
		/// </summary>
		public static bool IsAValidCountryCode(this string countryCode)
		{
			if (!string.IsNullOrWhiteSpace(countryCode) && CountryCodeReg.IsMatch(countryCode.Trim()))
			{
				if (CountryCode == null || CountryCode.Count == 0)
				{
					//this criteria is not reliable if the CountryCode info is not initialized
					//better to let the flow continue and do the other checks as well
					//at the end, nothing else will work if we cannot identify the country
					return true;
				}
				if (CountryCode.Contains(countryCode.Trim()))
				{
					return true;
				}
			}
			return false;
		}

		public static bool StartsWithCountryCode(this string addressLine)
		{
			if (!string.IsNullOrWhiteSpace(addressLine) && StartsWithCountryCodeReg.IsMatch(addressLine.Trim()))
			{
				var s = addressLine.Trim().Substring(0, 2);

				if (IsAValidCountryCode(s))
				{
					return true;
				}

				// 'FL' is accepted even when it is absent from the code set;
				// FindAndRemoveCountryCodeLine maps it to 'LI'.
				if (s == "FL")
				{
					return true;
				}
			}

			return false;
		}

		public static bool StartsWithSingleLetterCountryCode(this string addressLine)
		{
			if (!string.IsNullOrWhiteSpace(addressLine) && StartsWithSingleLetterCountryCodeReg.IsMatch(addressLine.Trim()))
			{
				var s = addressLine.Trim().Substring(0, 1);

				switch (s)
				{
					case "D":
						return Regex.IsMatch(addressLine.Trim(), @"^D[-][0-9]{5}");
					case "F":
						return Regex.IsMatch(addressLine.Trim(), @"^F[-][0-9]{5}");
					case "I":
						return Regex.IsMatch(addressLine.Trim(), @"^I[-][0-9]{5}");
					case "A":
						return Regex.IsMatch(addressLine.Trim(), @"^A[-][0-9]{4}");
				}
			}

			return false;
		}

		public static bool IsSwissPostCodeAndTownName(this string addressLine)
		{
			if (SwissPostCodesAndTownNames != null
				&& !string.IsNullOrWhiteSpace(addressLine))
			{
				// When ', ' occurs, the text from the first comma onward is dropped. The rest is
				// trimmed and upper-cased before lookup, so '8001 Zürich, Schweiz' looks up '8001
				// ZÜRICH'.
				if (!addressLine.Contains(", "))
				{
					return SwissPostCodesAndTownNames.Contains(addressLine.Trim().ToUpper());
				}

				var subStr = addressLine.Substring(0, addressLine.IndexOf(","));
				return SwissPostCodesAndTownNames.Contains(subStr.Trim().ToUpper());
			}

			return false;
		}

		public static bool IsTownNameAndPostalCodeVaduz(this string addressLine)
		{
			// '9490 ' must appear before 'VADUZ', and the town is matched without regard to case,
			// as in 'FL-9490 Vaduz'.
			return !string.IsNullOrWhiteSpace(addressLine) && addressLine.Contains("9490 ") && addressLine.ToUpper().Contains("VADUZ") && addressLine.IndexOf("9490 ") < addressLine.ToUpper().IndexOf("VADUZ");
		}

		/// <summary>
		/// Tries, in order: a whole line that is a lookup-table key (returning its mapped code), a
		/// line that is itself a valid code, a Swiss postcode/town line (CH), a Vaduz line (LI), an
		/// 'XX-nnnn Town' prefix, a single-letter prefix, and finally a ', XX' ending on a line
		/// that does not look like a name. Only the first two steps remove the line, and only when
		/// removedProcessedLine is true. Returns an empty string if nothing matches or the list is
		/// null or empty.
		/// </summary>
		public static string FindAndRemoveCountryCodeLine(this List<string> addressLines, bool removedProcessedLine = true)
		{
			if (addressLines != null && addressLines.Any())
			{
				var cLine = addressLines.FirstOrDefault(l => CountryCodeLookupTable != null && CountryCodeLookupTable.ContainsKey(l.Trim().ToUpper()));
				if (!string.IsNullOrWhiteSpace(cLine))
				{
					if (removedProcessedLine)
					{
						addressLines.Remove(cLine);
					}
					return CountryCodeLookupTable[cLine.Trim().ToUpper()];
				}

				// The matching line is returned as written, without trimming.
				var countryCode = addressLines.FirstOrDefault(l => IsAValidCountryCode(l));
				if (!string.IsNullOrWhiteSpace(countryCode))
				{
					if (removedProcessedLine)
					{
						addressLines.Remove(countryCode);
					}
					return countryCode;
				}

				var swissLine = addressLines.FirstOrDefault(l => IsSwissPostCodeAndTownName(l));
				if (!string.IsNullOrWhiteSpace(swissLine))
				{
					return "CH";
				}

				var vaduzLine = addressLines.FirstOrDefault(l => IsTownNameAndPostalCodeVaduz(l));
				if (!string.IsNullOrWhiteSpace(vaduzLine))
				{
					return "LI";
				}

				var startRawCountryLine = addressLines.FirstOrDefault(l => StartsWithCountryCode(l));
				if (!string.IsNullOrWhiteSpace(startRawCountryLine))
				{
					var current = startRawCountryLine.Trim().Substring(0, 2);

					if (current == "FL")
					{
						return "LI";
					}
					return current;
				}

				var startSingleRawCountryLine = addressLines.FirstOrDefault(l => StartsWithSingleLetterCountryCode(l));
				if (!string.IsNullOrWhiteSpace(startSingleRawCountryLine))
				{
					var current = startSingleRawCountryLine.Trim().Substring(0, 1);
					switch (current)
					{
						case "A":
							return "AT";
						case "I":
							return "IT";
						case "F":
							return "FR";
						case "D":
							return "DE";
					}
				}

				var endRawCountryLine = addressLines.FirstOrDefault(l => EndsWithCountryCodeReg.IsMatch(l));
				if (!string.IsNullOrWhiteSpace(endRawCountryLine) && !PossibleNameReg.IsMatch(endRawCountryLine))
				{
					// Example: 'Hauptstrasse 1, DE' gives 'DE'. An ending not in the code set is
					// dropped unless it is 'FL'.
					var lastTwo = endRawCountryLine.Substring(endRawCountryLine.Length - 2);

					if (IsAValidCountryCode(lastTwo))
					{
						return lastTwo;
					}

					if (lastTwo == "FL")
					{
						return "LI";
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Scans non-blank lines from last to first, in upper case, and returns the code of the
		/// first lookup key found as a whole word bounded by the start, the end, commas or spaces.
		/// Keys are tried in the dictionary's enumeration order. The second pass for 'USA' or
		/// 'ENGLAND' runs only if no key matched any line.
		/// </summary>
		public static string FindCountryNameByAddressLineSubstring(this List<string> addressLines)
		{
			if (addressLines != null)
			{
				if (addressLines.Any(a => !string.IsNullOrWhiteSpace(a)))
				{
					foreach (var currentStr in addressLines.Where(a => !string.IsNullOrWhiteSpace(a)).Reverse().Select(r => r.ToUpper()))
					{
						foreach (var kv in CountryCodeLookupTable)
						{
							if (currentStr.Contains(kv.Key)
								&& Regex.IsMatch(currentStr.Trim(), string.Format(@"(?<=(^|[, ]+)){0}(?=([, ]+|$))", kv.Key)))
							{
								return kv.Value;
							}
						}
					}

					foreach (var currentStr in addressLines.Where(a => !string.IsNullOrWhiteSpace(a)).Reverse().Select(r => r.ToUpper()))
					{
						// 'USA' resolves only if the table has the key 'UNITED STATES OF AMERICA'.
						// 'ENGLAND' gives 'GB' only if 'GB' is among the table's values.
						if (currentStr.Contains("USA")
							&& Regex.IsMatch(currentStr.Trim(), string.Format(@"(?<=(^|[, ]+)){0}(?=([, ]+|$))", "USA"))
							&& CountryCodeLookupTable.TryGetValue("UNITED STATES OF AMERICA", out var twUsa))
						{
							return twUsa;
						}

						if (currentStr.Contains("ENGLAND")
							&& Regex.IsMatch(currentStr.Trim(), string.Format(@"(?<=(^|[, ]+)){0}(?=([, ]+|$))", "ENGLAND"))
							&& CountryCodeLookupTable.Values.Contains("GB"))
						{
							return "GB";
						}
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Uses an exact, case-sensitive match on a fixed set of codes; anything else, including
		/// lower-case 'gbp', gives an empty string.
		/// </summary>
		public static string GetCountryCodeByCurrencyCode(string currencyCode)
		{
			if (!string.IsNullOrWhiteSpace(currencyCode))
			{
				switch (currencyCode)
				{
					case "CAD":
						return "CA";
					case "GBP":
						return "GB";
					case "CNY":
						return "CN";
					case "AUD":
						return "AU";
					case "JPY":
						return "JP";
					case "SEK":
						return "SE";
					case "DKK":
						return "DK";
					case "NOK":
						return "NO";
					case "NZD":
						return "NZ";
					case "HKD":
						return "HK";
					case "SGD":
						return "SG";
					default:
						return string.Empty;
				}
			}
			return string.Empty;
		}

		private static HashSet<string> _countryCodes;
		private static HashSet<string> CountryCode
		{
			get
			{
				// A missing supplier or a null result leaves the cache null. The supplier is then
				// asked again on the next access, and validation meanwhile accepts any two-capital
				// pair.
				if (_countryCodes == null)
				{
					_countryCodes = RetrieveCountryCodeFunction?.Invoke();
				}
				return _countryCodes;
			}
		}

		private static HashSet<string> _swissPostalCodesAndTownNames;
		private static HashSet<string> SwissPostCodesAndTownNames
		{
			get
			{
				// Without a supplier an empty set is cached, so Swiss lines never match until
				// ClearSwissPostalCodesAndTownNames forces a new fetch.
				if (_swissPostalCodesAndTownNames == null)
				{
					var france = RetrieveSwissPostCodesAndTownNamesFunction;
					if (france != null)
					{
						_swissPostalCodesAndTownNames = france.Invoke();
					}
					else
					{
						_swissPostalCodesAndTownNames = new HashSet<string>();
					}
				}
				return _swissPostalCodesAndTownNames;
			}
		}

		private static Dictionary<string, string> _countryCodeLookupTable;
		private static Dictionary<string, string> CountryCodeLookupTable
		{
			get
			{
				// Without a supplier an empty table is cached and the name lookups find nothing.
				// Nothing here resets this cache.
				if (_countryCodeLookupTable == null)
				{
					var func = RetrieveCountryCodeLookupTableFunction;
					if (func != null)
					{
						_countryCodeLookupTable = func.Invoke();
					}
					else
					{
						_countryCodeLookupTable = new Dictionary<string, string>();
					}
				}
				return _countryCodeLookupTable;
			}
		}
	}
}
