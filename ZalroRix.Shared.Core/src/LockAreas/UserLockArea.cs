using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{
    
    /// <summary>
    /// Locks one user by Id; Name is shown in the description only.
    /// </summary>
    [System.Serializable()]
	public class UserLockArea : LockArea
	{

		public UserLockArea()
		{
		}

		public UserLockArea(string name, int id)
		{
			Name = name;
            Id = id;
		}

		public string Name { get; set; }
		public int Id { get; set; }

		public override string ToString()
		{
			return string.Format(Strings.UserLockAreaDescription, Name, Id);
		}

		public override bool Intersects(LockArea otherLockArea)
		{
			if (otherLockArea == null)
			{
				return false;
			}

			// Same Id conflicts; Id -1 is only equal to another -1 here, so a UserLockArea with -1
			// does not block other user locks.
			if (otherLockArea is UserLockArea)
			{
				// Keine generelle Sperrung aller User (-1) zulassen,
				// sonst kann sich kein Prozess mehr vorm loeschen schützen (UserInUseLockArea).
				return ((UserLockArea)otherLockArea).Id == Id;
			}
			else if (otherLockArea is UserInUseLockArea)
			{
				// This process's own in-use marker never blocks its own user lock.
				if (OwnerKey.Equals(otherLockArea.OwnerKey))
				{
					// Die Sperrung die dem Schutz dieses (Admin-)Prozesses vor dem Loeschen von Usern dient ist natuerlich ausgenommen.
					// Sonst sticht sich der Host sein eigenes Herz aus ;-)
					return false;
				}
				// Another process using the same user id blocks this lock.
				return ((UserInUseLockArea)otherLockArea).Id == Id;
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
