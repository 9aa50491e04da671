/*
 * Pairs a localized label with an LSVCurrency value for the currency filter list. AllOptions holds
 * Default plus one CHF entry and one EUR entry, all created once and shared as static instances.
 */
using ZalroRix.InkassoApp.Enums;
using System.Collections.ObjectModel;
using Resources = ZalroRix.InkassoApp.Properties.Resources;

namespace ZalroRix.InkassoApp.ViewModelDtos
{
    public class LSVCurrencyFilterOption
    {
        /// <summary>
        /// Default is the same instance placed first in AllOptions, so reference comparisons
        /// against the list's items match it.
        /// </summary>
        public static readonly LSVCurrencyFilterOption Default = new LSVCurrencyFilterOption(Resources.AllOrders, LSVCurrency.All);
        public static readonly ObservableCollection<LSVCurrencyFilterOption> AllOptions = new ObservableCollection<LSVCurrencyFilterOption>()
        {
            Default,
            new LSVCurrencyFilterOption(Resources.CHFOrder, LSVCurrency.CHF),
            new LSVCurrencyFilterOption(Resources.EUROrder, LSVCurrency.EUR),
        };

        public LSVCurrencyFilterOption(string name, LSVCurrency currency)
        {
            Name = name;
            Currency = currency;
        }

        public string Name { get; private set; }
        public LSVCurrency Currency { get; private set; }
    }
}
