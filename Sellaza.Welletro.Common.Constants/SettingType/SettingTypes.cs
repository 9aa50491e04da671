namespace Sellaza.Welletro.Common.Constants.SettingType
{
    /// <summary>
    /// Value type of the setting that holds the preferred currency.
    /// </summary>
    public class PreferredCurrency
    {
    }

    /// <summary>
    /// Value type of the setting that holds the top currencies.
    /// </summary>
    public class TopCurrencies
    {
    }

    /// <summary>
    /// Value type of the setting that holds an ISR file split definition.
    /// </summary>
    public class IsrSplitDefinition
    {
    }

    /// <summary>
    /// Level a setting property applies to.
    /// </summary>
    public enum Level
    {
    }
}
