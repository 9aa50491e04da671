namespace ZalroRix.NovaCloud.NAXDatabase.Enums
{
    /// <summary>
    /// Values follow declaration order from 0, so reordering changes the meaning of stored rows.
    /// </summary>
    public enum DatabaseOperations
    {
        Deleted,
        Added,
        Modified,
        AddOrModified,

        // The names NovaCloud (NAXBusinessLogic) uses for the recorded operations.
        INSERT = Added,
        UPDATE = Modified,
        DELETE = Deleted,
        Delete = Deleted
    }
}
