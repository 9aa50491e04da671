namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    /// <summary>
    /// The whole Inkasso SQLite database in one repository: versions, billers, payers, lists, list members and orders,
    /// with transactions and SaveAsync.
    /// </summary>
    public interface IInkassoSqliteDbRepository : IDatabaseVersionRepository, ILsvBillerRepository, ILsvPayerRepository,
        ILsvListRepository, ILsvPayerListRepository, ILsvOrderRepository
    {
    }
}
