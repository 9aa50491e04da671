using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Currency facts used when amounts are formatted.
    /// </summary>
    public static class Currencies
    {
        /// <summary>
        /// ISO 4217 currencies whose minor unit is 0 (amounts are written without decimals).
        /// </summary>
        private static readonly HashSet<string> CurrenciesWithoutDecimal = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "BIF", "CLP", "DJF", "GNF", "ISK", "JPY", "KMF", "KRW", "PYG", "RWF", "UGX", "UYI", "VND", "VUV", "XAF", "XOF", "XPF"
        };

        /// <summary>
        /// Tells whether amounts in the currency (ISO code) have no decimals.
        /// </summary>
        public static bool IsCurrencyWithoutDecimal(string currency)
        {
            return !string.IsNullOrWhiteSpace(currency) && CurrenciesWithoutDecimal.Contains(currency.Trim());
        }
    }
}
