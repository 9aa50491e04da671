namespace ZalroRix.NovaCloud.NAXDatabase.Enums
{
    /// <summary>
    /// Unknown is 0, so an unset value reads as Unknown.
    /// </summary>
    public enum SyncTableNames
    {
        Unknown = 0,
        All,
        NovaUser,
        NovaUserPermission,
        Payment,
        Account,
        AccountTransaction,
        AccountPerMandator,
        EDocFile,
        Customer,

        // Tables NovaCloud (NAXBusinessLogic) clears on a service deregistration that no change is recorded for.
        SyncMandator,
        SyncIdTranslation,
        SyncInvoice,
        SyncPackage,
        SyncPickup
    }
}
