using ZalroRix.Shared.DAL.Database.PmUserData.Implementation;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;

namespace ZalroRix.Shared.DAL.Database.PmUserData
{
	/// <summary>
	/// Entry point to the user data store; each property access resolves again from the persistence
	/// service singleton.
	/// </summary>
	public static class PmUserDatabase
	{
		/// <summary>
		/// Read/write-capable unit of work for the user data database.
		/// </summary>
		public static IUserDataUnitOfWork UnitOfWork => UserDataPersistenceService.GetSingleton().Resolve<IUserDataUnitOfWork>(true, null);

		/// <summary>
		/// Read-only repositories for the user data database.
		/// </summary>
		public static IUserDataReadOnlyRepositories Repo => UserDataPersistenceService.GetSingleton().Resolve<IUserDataReadOnlyRepositories>(true, null);
	}
}
