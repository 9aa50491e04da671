/*
 * Currency choices; All is declared first, so it is the default value 0.
 */
namespace ZalroRix.InkassoApp.Enums
{
    public enum LSVCurrency
    {
        All,
        CHF,
        EUR
    }
}
