/*
 * Provides two string helpers: one truncates to a maximum length and returns null unchanged, the
 * other normalises an account-number search pattern.
 */
using System.Text.RegularExpressions;

namespace ZalroRix.Shared.Core.Extensions
{
	public static class StringExtensions
	{
		public static string TrimToMaxLength(this string str, int maxLength)
		{
			if (str != null && str.Length > maxLength)
			{
				return str.Substring(0, maxLength);
			}
			return str;
		}

		public static string ToBeneficiaryAccountSearchPattern(this string pattern, bool returnOnlyNumbers)
		{
			string result = null;
			if (!string.IsNullOrWhiteSpace(pattern))
			{
				// The middle part is padded with zeros to six digits. "12-345-6" has 8 characters,
				// so 3 zeros are inserted, giving "12-000345-6", or "120003456" when
				// returnOnlyNumbers is set. Input that matches neither pattern gives null.
				if (Regex.IsMatch(pattern, "^\\d{2}[-]\\d{2,5}[-]\\d$"))
				{
					int padLength = 11 - pattern.Length;
					if (padLength > 0)
					{
						string zeros = new string('0', padLength);
						result = pattern.Substring(0, 3) + zeros + pattern.Substring(3);
					}
				}
				else if (Regex.IsMatch(pattern, "^\\d{2}[-]\\d{6}[-]\\d$"))
				{
					result = pattern;
				}
			}
			if (returnOnlyNumbers)
			{
				return result?.Replace("-", "");
			}
			return result;
		}
	}
}
