/*
 * Declares a parameterless delegate type that returns bool.
 */
namespace ZalroRix.Shared.FinancialBusinessFunctions.VALNEREL
{
    public delegate bool DlgPayNetActivationStatusShow();
}
