using ZalroRix.Shared.Core.Locking;

namespace ZalroRix.Shared.Core.LockAreas
{

	[System.Serializable()]
	public class ContractLockArea : LockArea
	{
		public ContractLockArea()
		{
		}

		/// <summary>
		/// Contracts with the same ValnerelId are treated as conflicting whatever their No is.
		/// </summary>
		public ContractLockArea(string valnerelId, string no)
		{
			ValnerelId = valnerelId;
			No = no;
		}

		public string ValnerelId { get; set; }

		public string No { get; set; }

		public override string ToString()
		{
			return string.Format(Strings.ContractLockAreaDescription, No);
		}

		public override bool Intersects(LockArea otherLockArea)
		{
			if (otherLockArea == null)
			{
				return false;
			}

			// Only ValnerelId is compared; No is ignored for conflicts.
			if (otherLockArea is ContractLockArea)
			{
				// Kann dieselben, aber andere Verträge betreffen, je nach ValnerelId
				return ((ContractLockArea)otherLockArea).ValnerelId == ValnerelId;
			}
			else if ((otherLockArea is EntireDBLockArea || otherLockArea is ExclusiveDBLockArea) && OwnerKey.Equals(otherLockArea.OwnerKey))
			{
				// Die erlauben es anderen Prozessen der selben Queelle nichts zu veraendern.
				// Diesem Prozess aber schon. Alle "anderen" Prozesse sind aber jeweils aus allen Rollen ausgeschlossen (s. Rest).
				// (z.B. STO selbst sperrt auch kopien von UserInUseLockArea und nicht mehr nur UserLockArea[-1])
				return false;
			}

			return base.Intersects(otherLockArea);
		}

	}

}
