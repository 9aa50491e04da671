namespace ZalroRix.Shared.DAL.VistaDBMigration
{
    /// <summary>
    /// What VistaDbMigration is doing: migrating every old database into new ".migrate" files, or importing
    /// one old mandator into the current user data.
    /// </summary>
    internal enum Mode
    {
        ImportVistaDbMandator,
        CompleteMigration
    }
}
