namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>What an embedded browser showed of a PDF document.</summary>
    public enum ViewState
    {
        UNKNOWN,
        SUCCESS,
        TYPE_NOT_SUPPORTED,
        IEINTEGRATION_DISABLED
    }

    /// <summary>The payment file format of a contract (Contract.Iso20022).</summary>
    public enum IsoStandard
    {
        Sepa = 0,
        Iso20022 = 1,
        Iso20022V9 = 2
    }

    /// <summary>Result of migrating one mandator, as the migration summary shows it.</summary>
    public enum MigrationStatus
    {
        Failed = 0,
        Migrated = 1,
        Warning = 2
    }

    /// <summary>The kind of a program user (User.Type).</summary>
    public enum UserTypes
    {
        User = 0,
        Administrator = 1
    }
}
