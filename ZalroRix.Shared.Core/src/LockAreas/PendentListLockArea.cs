/*
 * Lock area with base conflict rules, described by localized text formatted with its owner key.
 */
using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{

    [System.Serializable()]
	public class PendentListLockArea : LockArea
	{
		public override string ToString()
		{
			return string.Format(Strings.PendentListLockAreaDescription, OwnerKey);
		}
		public PendentListLockArea()
		{
		}

    }
    
}
