using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{

    /// <summary>
    /// Locks one mandator by Number; Name is shown in the description only.
    /// </summary>
    [System.Serializable()]
    public class MandatorLockArea : LockArea
	{

		public MandatorLockArea()
		{
		}

		public MandatorLockArea(string name, int number)
		{
			Name = name;
			Number = number;
		}

		public string Name { get; set; }
		public int Number { get; set; }

		public override string ToString()
		{
			return string.Format(Strings.MandatorLockAreaDescription, Name, Number);
		}

		public override bool Intersects(LockArea otherLockArea)
		{
			if (otherLockArea == null)
			{
				return false;
			}

			// Same Number conflicts, whatever the owners.
			if (otherLockArea is MandatorLockArea)
			{
				return ((MandatorLockArea)otherLockArea).Number == Number;
			}
			else if (otherLockArea is MandatorInUseLockArea)
			{
				// The owner's own in-use marker is let through so it may lock the mandator it
				// protects.
				if (OwnerKey.Equals(otherLockArea.OwnerKey))
				{
					// Die Sperrung die dem Schutz dieses (Admin-)Prozesses vor dem Loeschen von Mandanten dient ist natuerlich ausgenommen.
					// Sonst sticht sich der Host sein eigenes Herz aus ;-)
					return false;
				}
				// Another process using the same mandator number blocks this lock.
				return ((MandatorInUseLockArea)otherLockArea).Number == Number;
			}
			else if ((otherLockArea is EntireDBLockArea || otherLockArea is ExclusiveDBLockArea) && OwnerKey.Equals(otherLockArea.OwnerKey))
			{
				// Die erlauben es anderen Prozessen der selben Quelle nichts zu veraendern.
				// Diesem Prozess aber schon. Alle "anderen" Prozesse sind aber jeweils aus allen Rollen ausgeschlossen (s. Rest).
				// (z.B. STO selbst sperrt auch kopien von UserInUseLockArea und nicht mehr nur UserLockArea[-1])

                // Diese Sperren muessen natuerlich ausgenommen werden, sonst blockiert sie sich mit sich selbst!
                return false;
			}

			return base.Intersects(otherLockArea);
		}

	}

}
