/*
 * Lock area that conflicts only with an EntireDBLockArea or ExclusiveDBLockArea held by another
 * owner. It never calls the base rule, so every other area, and null, is allowed.
 */
using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{

    [System.Serializable()]
	public class AddUserLockArea : LockArea
	{

		public override string ToString()
		{
			return ZalroRix.Shared.Core.Strings.AddUserLockAreaDescription;
		}

		public override bool Intersects(LockArea otherLockArea)
		{
			if (otherLockArea == null)
			{
				return false;
			}

			return (otherLockArea is EntireDBLockArea || otherLockArea is ExclusiveDBLockArea) && !OwnerKey.Equals(otherLockArea.OwnerKey);
		}

		public AddUserLockArea()
		{
		}

	}

}
