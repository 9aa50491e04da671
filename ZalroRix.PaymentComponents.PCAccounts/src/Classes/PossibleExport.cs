/*
 * Selects which export formats apply: V11, camt, or both.
 */
namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    public enum PossibleExport
    {
        V11Only,
        CamtOnly,
        CamtAndV11
    }
}
