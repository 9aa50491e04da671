namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// Outcome of a migration run; ClearDataDir means the data directory should be cleared.
	/// </summary>
	public enum DbMigrationResult
	{
		Success,
		Canceled,
		ClearDataDir
	}
}
