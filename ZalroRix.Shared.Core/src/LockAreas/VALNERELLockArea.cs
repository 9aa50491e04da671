using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{

    /// <summary>
    /// VALNEREL locks of one process never conflict with each other; other cases use the base rule.
    /// </summary>
    [System.Serializable()]
	public class VALNERELLockArea : LockArea
	{

		public override string ToString()
		{
			return string.Format(Strings.VALNERELLockAreaDescription, OwnerKey);
		}

		public override bool Intersects(LockArea otherLockArea)
		{
			if (otherLockArea == null)
			{
				return false;
			}

			if (otherLockArea is VALNERELLockArea)
			{
				if (OwnerKey.Equals(otherLockArea.OwnerKey))
				{
					return false;
				}
			}

			return base.Intersects(otherLockArea);
		}

		public VALNERELLockArea()
		{
		}
	}
}
