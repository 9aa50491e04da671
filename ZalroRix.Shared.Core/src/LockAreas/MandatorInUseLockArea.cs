using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{

	/// <summary>
	/// Marks a mandator as in use so that other processes cannot lock it.
	/// </summary>
	[System.Serializable()]
    public class MandatorInUseLockArea : LockArea
	{

		public MandatorInUseLockArea()
		{
		}

		public MandatorInUseLockArea(string name, int number)
		{
			Name = name;
			Number = number;
		}

		public string Name { get; set; }
		public int Number { get; set; }

		public override string ToString()
		{
			return string.Format(Strings.MandatorInUseLockAreaDescription, Name, Number);
		}

		public override bool Intersects(LockArea otherLockArea)
		{
			if (otherLockArea == null)
			{
				return false;
			}
	
			if (otherLockArea is MandatorLockArea)
			{
				// Dem Prozess der das loeschen eines Mandanten will ist natuerlich gestattet diesen Mandanten zu sperren!
				return ((MandatorLockArea)otherLockArea).Number == Number && !otherLockArea.OwnerKey.Equals(OwnerKey);
			}
			else if (otherLockArea is MandatorInUseLockArea)
			{
				// Keine Grund warum 2 Prozesse diesen Mandanten vorm loeschen schuetzen sollten! -> ignorieren
				return false;
			}

			return base.Intersects(otherLockArea);
		}
	}
}
