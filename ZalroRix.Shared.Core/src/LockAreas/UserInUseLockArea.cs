using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{

	/// <summary>
	/// Marks a user as in use so that other processes cannot lock it for changes.
	/// </summary>
	[System.Serializable()]
    public class UserInUseLockArea : LockArea
	{

		public UserInUseLockArea()
		{
		}

		public UserInUseLockArea(string name, int id)
		{
			Name = name;
            Id = id;
		}

		public string Name { get; set; }
		public int Id { get; set; }

		public override string ToString()
		{
			return string.Format(Strings.UserInUseLockAreaDescription, Name, Id);
		}

		public override bool Intersects(LockArea otherLockArea)
		{
			if (otherLockArea == null)
			{
				return false;
			}

			if (otherLockArea is UserLockArea)
			{
				UserLockArea ula = (UserLockArea)otherLockArea;
				// A UserLockArea with Id -1 conflicts with every in-use marker, whatever its
				// owner.
				return ula.Id == -1 || ula.Id == Id;
			}
			else if (otherLockArea is UserInUseLockArea)
			{
				// Markers for the same user from different processes conflict; from this process
				// they never do.
				if (OwnerKey.Equals(otherLockArea.OwnerKey))
				{
					// Die Sperrung die dem Schutz dieses (Admin-)Prozesses vor dem Loeschen von Usern dient ist natuerlich ausgenommen.
					// Sonst sticht sich der Host sein eigenes Herz aus ;-)
					return false;
				}
				return ((UserInUseLockArea)otherLockArea).Id == Id;
			}

			return base.Intersects(otherLockArea);
		}
    }
}
