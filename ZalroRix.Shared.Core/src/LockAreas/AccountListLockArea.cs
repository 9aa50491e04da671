/*
 * Lock area with base LockArea conflict rules; it adds only a localized description.
 */
using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{
	[System.Serializable()]
	public class AccountListLockArea : LockArea
	{

		public AccountListLockArea()
		{
		}

		public override string ToString()
		{
			return ZalroRix.Shared.Core.Strings.AccountListLockAreaDescription;
		}

	}

}
