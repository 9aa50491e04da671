using System.Linq;

namespace ZalroRix.PaymentComponents.PCPayments.Managers {

    public class ExchangeRatesManager {

        private static readonly string[] CURRENCY_CODES = new[] { "USD", "JPY", "BGN", "CZK", "DKK", "GBP", "HUF", "PLN", "RON", "SEK", "EUR", "NOK", "HRK", "RUB", "TRY", "AUD", "BRL", "CAD", "CNY", "HKD", "ILS", "INR", "MXN", "MYR", "NZD", "PHP", "SGD", "THB", "ZAR" };

        /// <summary>
        /// Get Exchange Rates
        /// </summary>
        /// <param name="currencyCodes">Currency codes for which you'd like to get the exchange rates</param>
        /// <returns>Dictionary whose Keys are the Currency Codes and whose Values are the Exchange Rates. In case of SIX Exchange Rates the value is the inverted exchange rate</returns>
        public static System.Collections.Generic.Dictionary<string, decimal> GetExchangeRates(params string[] currencyCodes) {
            // An empty array is rejected with ArgumentNullException as well as a null one.
            if (currencyCodes == null || currencyCodes.Length == 0) {
                throw new System.ArgumentNullException(nameof(currencyCodes));
            }

            System.Collections.Generic.Dictionary<string, decimal> returnValue = new System.Collections.Generic.Dictionary<string, decimal>();

            /*
                * 1.) Selecting Exchange Rates According to Given Currency Codes
                */

            if (currencyCodes != null && currencyCodes.Any()) {
                // Blocks on the async merge with .Result; the awaits inside continue without the
                // captured context, so this wait does not deadlock on a UI or ASP.NET context. A
                // failure in either source surfaces here wrapped in an AggregateException.
                var exchangeRates = GetExchangeRates().Result;

                if (exchangeRates.Any()) {
                    // Codes missing from the merged rates are skipped without an error, so the
                    // result may hold fewer entries than requested and may be empty. Duplicate
                    // codes are written once.
                    foreach (string currencyCode in currencyCodes) {
                        if (exchangeRates.ContainsKey(currencyCode)) {
                            returnValue[currencyCode] = exchangeRates[currencyCode];
                        }
                    }
                }
            }

            return returnValue;
        }

        internal async static System.Threading.Tasks.Task<System.Collections.Generic.Dictionary<string, decimal>> GetExchangeRates() {
            System.Collections.Generic.Dictionary<string, decimal> _exchangeRatesFromSix = await ExchangeRatesFromSix.GetExchangeRates().ConfigureAwait(continueOnCapturedContext: false);

            System.Collections.Generic.Dictionary<string, decimal> _exchangeRatesFromEZB = await ExchangeRatesFromEZB.GetExchangeRatesFromEZB().ConfigureAwait(continueOnCapturedContext: false);

            // We merge the two lists, with any matches replaced, so that calling code is always the same whether or not a currency is provided by the SIX or  EZB list

            if (_exchangeRatesFromEZB != null && _exchangeRatesFromSix != null && _exchangeRatesFromEZB.Count > 0 && _exchangeRatesFromSix.Count > 0) {
                foreach (System.Collections.Generic.KeyValuePair<string, decimal> kvp in _exchangeRatesFromSix) {
                    // Six values overwrite EZB values for the same key, so Six takes precedence;
                    // e.g. EZB USD 1.10 and Six USD 0.91 yields 0.91.
                    _exchangeRatesFromEZB[kvp.Key] = kvp.Value;
                }

                // The returned dictionary is the EZB instance itself, modified in place by the
                // merge.
                return _exchangeRatesFromEZB;

            } else if (_exchangeRatesFromEZB != null && _exchangeRatesFromEZB.Count > 0) {
                return _exchangeRatesFromEZB;
            } else if (_exchangeRatesFromSix != null && _exchangeRatesFromSix.Count > 0) {
                return _exchangeRatesFromSix;
            } else {
                // Callers always get a dictionary, never null, even when both sources return
                // nothing.
                return new System.Collections.Generic.Dictionary<string, decimal>();
            }
        }
    }
}
