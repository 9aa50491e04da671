namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EFinance
{
    /// <summary>
    /// Result codes of the e-finance sessions; the password codes end the session instead of
    /// failing the item.
    /// </summary>
    public enum EFinanceResultCodes
    {
        NoError = 0,
        NoData = 12,
        PwOld = 20,
        PwNewMissing = 21,
        PwNewInvalid = 22,
        PwForcedChange = 23,
        EbillAccountIdInContractIsInvalid = 30
    }
}
