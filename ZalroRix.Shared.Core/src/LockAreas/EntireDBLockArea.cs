using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{
	/// <summary>
	/// Blocks other processes, except for their in-use and VALNEREL markers, which may stay in place.
	/// </summary>
	[System.Serializable()]
	public class EntireDBLockArea : LockArea
	{
		public override string ToString()
		{
			return ZalroRix.Shared.Core.Strings.EntireDBLockAreaDescription;
		}

		public override bool Intersects(LockArea otherLockArea)
		{
			if (otherLockArea == null)
			{
				return false;
			}

			// Own areas are checked first, so nothing held by this process ever conflicts.
			if (OwnerKey.Equals(otherLockArea.OwnerKey))
			{
				// Die erlauben es anderen Prozessen der selben Queelle nichts zu veraendern.
				// Diesem Prozess aber schon. Alle "anderen" Prozesse sind aber jeweils aus allen Rollen ausgeschlossen (s. Rest).
				return false;
			}

			// Other areas of other processes, including another EntireDBLockArea, conflict.
			if (otherLockArea is MandatorInUseLockArea ||
                otherLockArea is UserInUseLockArea ||
                otherLockArea is VALNERELLockArea) 
                {
				// Die Sperrung die dem Schutz der anderen Prozesse vor diesem (Admin-)Prozesses dient ist natuerlich ausgenommen.
				// Sonst sticht sich der Host sein eigenes Herz aus ;-)
				return false;
			}

			// Keine Ausnahmefaelle an denen sich dieser Prozess beteiligt

			return true;
		}

		public EntireDBLockArea()
		{
		}

	}

}
