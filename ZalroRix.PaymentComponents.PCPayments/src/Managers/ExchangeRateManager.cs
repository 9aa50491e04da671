/*
 * Fetches current exchange rates over HTTP and turns them into a map from currency code to a
 * CHF-relative rate. Two sources share the base class. The ECB daily file is parsed with one regex
 * and converted from its EUR-based quotes. The SIX page has CHF cross-rate lists whose quotes are
 * inverted. Both sources swallow every error and return an empty map unless IsValid accepts the
 * result. IBANManager separately derives a country code from an IBAN-shaped account number.
 */
using System.Collections.Generic;

using Shared = ZalroRix.Shared;
using System.Globalization;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Linq;
using System;
using System.Threading.Tasks;

namespace ZalroRix.PaymentComponents.PCPayments.Managers
{
    internal class ExchangeRatesFromEZB : ExchangeRatesManagerBase
    {
        public const string URL_EZB = "https://www.ecb.europa.eu/stats/eurofxref/eurofxref-daily.xml";

        /// <summary>
        /// Captures each three-letter currency attribute and the rate attribute after it, accepting
        /// single or double quotes and a dot or comma decimal; for example, currency='USD'
        /// rate='1.0850' gives USD and 1.0850.
        /// </summary>
        private const string REG_EZB_FORMAT_STRING = "(?<=currency=[\"'])(?<COD>[A-Z]{3})[\"']\\W+rate=[\"'](?<RATE>\\d+[.,]\\d+)[\"']";

        internal static async Task<Dictionary<string, decimal>> GetExchangeRatesFromEZB()
        {
            var exchangeRatesByCurrencyCodes = new Dictionary<string, decimal>();
            try
            {
                var str = await GetStringFromUrl(URL_EZB).ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(str))
                {
                    Regex reg = new Regex(REG_EZB_FORMAT_STRING, RegexOptions.Multiline | RegexOptions.Compiled);
                    for (Match m = reg.Match(str); m != null && m.Success; m = m.NextMatch())
                    {

                        var currencyCode = m.Groups["COD"].Value;
                        var rate = ToDecimal(m.Groups["RATE"].Value);
                        // A repeated code overwrites the earlier rate, so the last match wins.
                        exchangeRatesByCurrencyCodes[currencyCode] = rate;
                    }
                }

                //alle Fremwährungen in CHF umrechnen
                var rateCHF = exchangeRatesByCurrencyCodes[CHF];
                // The ECB quotes units per EUR, so dividing the CHF quote by each other quote
                // gives CHF per unit. For example, CHF 0.95 and USD 1.10 make USD 0.95 / 1.10 ≈
                // 0.8636, and EUR is then set to 0.95. If CHF is absent, the indexer throws and
                // the catch leaves the raw rates without an EUR entry, so IsValid rejects them.
                exchangeRatesByCurrencyCodes.Remove(CHF);
                // ToList copies the pairs so the dictionary can be overwritten while iterating.
                exchangeRatesByCurrencyCodes.ToList().ForEach(rate =>
                {
                    exchangeRatesByCurrencyCodes[rate.Key] = rateCHF / rate.Value;
                });

                //CHF-Wert für EUR einfügen
                exchangeRatesByCurrencyCodes[EUR] = rateCHF;
            }

            catch
            {

            }
            
            return IsValid(exchangeRatesByCurrencyCodes)
                    ? exchangeRatesByCurrencyCodes
                    : new Dictionary<string, decimal>();
        }
    }

    internal class ExchangeRatesFromSix : ExchangeRatesManagerBase
    {
        private const string URL = "https://www.six-group.com/exchanges/services/currency_cross_rates_matrix_de.html";

        /// <summary>
        /// Matches the contents of a brace block that follows a CHF key and holds a CHF:-1 entry,
        /// i.e. a comma list such as EUR:1.0526,CHF:-1,USD:1.1574 with four decimals per rate.
        /// </summary>
        private const string REG_CURRENCIES = "(?<=CHF:[^{}]*?\\{)([A-Z]{3}:[0-9]{1,3}\\.[0-9]{4},)*CHF:-1,([A-Z]{3}:[0-9]{1,4}\\.[0-9]{4},?)*(?=\\})";
        /// <summary>
        /// Applied to each comma-split item. A rate needs one to three integer digits, so the
        /// CHF:-1 item and items with four integer digits, which REG_CURRENCIES still allows after
        /// CHF, are skipped.
        /// </summary>
        private const string REG_CURRENCY = "^(?<CURRENCY>[A-Z]{3}):(?<RATE>[0-9]{1,3}\\.[0-9]{4}),?$";

        private static readonly Regex regCurrencies = new Regex(REG_CURRENCIES, RegexOptions.Compiled);
        private static readonly Regex regCurrency = new Regex(REG_CURRENCY, RegexOptions.Compiled);

        internal static async Task<Dictionary<string, decimal>> GetExchangeRates()
        {
            var exchangeRatesByCurrencyCodes = new Dictionary<string, decimal>();

            try
            {
                var str = await GetStringFromUrl(URL).ConfigureAwait(false);
                if (!string.IsNullOrWhiteSpace(str))
                {

                    for (Match m = regCurrencies.Match(str); m != null && m.Success; m = m.NextMatch())
                    {
                        var currencies = m.Value.Split(',');
                        foreach (var item in currencies)
                        {
                            var currencyMatch = regCurrency.Match(item);
                            if (currencyMatch.Success)
                            {
                                var currencyCode = currencyMatch.Groups["CURRENCY"].Value;
                                var rateCHF = ToDecimal(currencyMatch.Groups["RATE"].Value);
                                if (currencyCode == CHF && rateCHF < 0M)
                                {
                                    rateCHF *= -1M;
                                }

                                if (rateCHF > 0M)
                                {
                                    // Each positive quote is inverted, so EUR:1.0526 is stored as
                                    // about 0.9500; zero or negative quotes are dropped.
                                    exchangeRatesByCurrencyCodes[currencyCode] = 1M / rateCHF;
                                }                                
                            }
                        }

                        // entweder die erste oder die zweite liste enthaelt nur CHF- also den rest von der anderen nehmen
                        if (IsValid(exchangeRatesByCurrencyCodes))
                        {
                            // Parsing stops at the first block that makes the map valid; otherwise
                            // entries from later blocks are added to the same map.
                            break;
                        }
                    }
                }

            }

            catch
            {

            }
            return IsValid(exchangeRatesByCurrencyCodes)
                    ? exchangeRatesByCurrencyCodes
                    : new Dictionary<string, decimal>();
        }
    }

    public class ExchangeRatesManagerBase
    {
        private static readonly CultureInfo _cultureInfoDE = new CultureInfo("de-DE");
        public const string CHF = "CHF";
        public const string EUR = "EUR";
        public const string USD = "USD";

        static CultureInfo CultureInfo
        {
            get
            {
                // Each access sets the decimal separator to a dot, so ToDecimal parses "1.0850" as
                // 1.085 while the other German number settings stay.
                _cultureInfoDE.NumberFormat.NumberDecimalSeparator = ".";
                return _cultureInfoDE;
            }
        }

        /// <summary>
        /// Null or empty text gives 0, which IsValid rejects if it reaches the map; malformed text
        /// throws into the caller's catch.
        /// </summary>
        protected static decimal ToDecimal(string decimalString)
        {
            if (!string.IsNullOrEmpty(decimalString))
            {
                return decimal.Parse(decimalString, CultureInfo);
            }
            return 0M;
        }

        /// <summary>
        /// Creates a new HttpClient for each call, with a fixed User-Agent header. HTTP or network
        /// failures throw into the caller's catch, and a blank url returns an empty string without
        /// any request.
        /// </summary>
        protected static async Task<string> GetStringFromUrl(string url)
        {
            if (!string.IsNullOrWhiteSpace(url))
            {
                using (HttpClient client = new HttpClient())
                {
                    client.DefaultRequestHeaders.Add("User-Agent", "Other");
                    return await client.GetStringAsync(new Uri(url)).ConfigureAwait(false);                    
                }
            }
            return string.Empty;
        }
     
        /// <summary>
        /// Accepts a map only if every rate is positive and EUR above 0.9 and USD above 0.7 are
        /// both present; null or empty maps are rejected. For example, EUR 0.95 and USD 0.86 pass,
        /// while a map lacking USD fails.
        /// </summary>
        protected static bool IsValid(Dictionary<string, decimal> dictionary)
        {
            // im "edgecase" sind nur werte, jedoch keine alle enthalten- zb. EUR in der EZB
            if (dictionary != null)
            {
                foreach (var item in dictionary.Values)
                {
                    if (item <= 0M)
                    {
                        return false;
                    }
                }
                return dictionary.ContainsKey(EUR) && dictionary[EUR] > 0.9M && dictionary.ContainsKey(USD) && dictionary[USD] > 0.7M;
            }
            return false;            
        }
    }

    public class IBANManager
    {
        /// <summary>
        /// Returns the country code only for text that starts with two capital letters and at least
        /// two digits and that the account format handler accepts as a valid account. Any other
        /// input or exception gives an empty string, after which the address converters fall back
        /// to the currency.
        /// </summary>
        public static string ExtractCountryCodeFromIBAN(string accountNr)
        {
            try
            {
                if (!string.IsNullOrWhiteSpace(accountNr) 
                    && Regex.IsMatch(accountNr, "^[A-Z]{2}\\d{2,}") //muss mit zwei Buchstaben anfangen; Algorithmus auch ohne Pruefziffer
                    && Sellaza.Welletro.Portable.FormatHandler.Account.IsValidBankAccount(accountNr))
                {
                    //Kontonr ist eine gültige IBAN
                    var ibanData = Sellaza.Welletro.Portable.FormatHandler.Account.GetIBANData(accountNr, false);
                    if (ibanData != null && !string.IsNullOrWhiteSpace(ibanData.CountryCode))
                    {
                        return ibanData.CountryCode;
                    }
                }
            }
            catch
            {
                //keine gültige IBAN oder keine IBAN
            }

            return string.Empty;
        }
    }
}
