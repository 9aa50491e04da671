/*
 * Lock area over a set of names. It conflicts with another StringListLockArea that is the same
 * object or shares at least one name; null never conflicts.
 */
namespace ZalroRix.Shared.Core.Locking
{

    [System.Serializable()]
	public class StringListLockArea : LockArea
	{

		public StringList Strings { get; set; }

		public StringListLockArea(params string[] names)
		{
			Strings = new StringList(names);
		}

		public override bool Intersects(LockArea otherLockArea)
		{
			if (otherLockArea == null)
			{
				return false;
			}

			StringListLockArea slla = (StringListLockArea)otherLockArea;
			if (slla == this)
			{
				return true;
			}
			foreach (string s in Strings)
			{
				if (slla.Strings.Contains(s))
				{
					return true;
				}
			}

			return false;
		}

		public override string ToString()
		{
			return string.Format(ZalroRix.Shared.Core.Strings.StringListLockAreaDescription, Strings.ToSymbolString());
		}

	}

}
