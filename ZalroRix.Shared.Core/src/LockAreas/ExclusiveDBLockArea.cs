using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{

	/// <summary>
	/// Blocks everything held by any other process and nothing held by this one.
	/// </summary>
	[System.Serializable()]
    public class ExclusiveDBLockArea : LockArea
	{

		public override string ToString()
		{
			return ZalroRix.Shared.Core.Strings.ExclusiveDBLockAreaDescription;
		}

		public override bool Intersects(LockArea otherLockArea)
		{
			if (otherLockArea == null)
			{
				return false;
			}

			// Only the owner decides; the type of the other area does not matter here.
			if (OwnerKey.Equals(otherLockArea.OwnerKey))
			{
				// Die erlauben es anderen Prozessen der selben Queelle nichts zu veraendern.
				// Diesem Prozess aber schon.
				// Die Sperrungen die dem Schutz dieses (Admin-)Prozesses vor anderen Prozessen dient sind davon natuerlich ausgenommen.
				return false;
			}

			// Keine Ausnahmefaelle an denen sich dieser Prozess beteiligt

			return true;
		}


		public ExclusiveDBLockArea()
		{
		}
	}

}
