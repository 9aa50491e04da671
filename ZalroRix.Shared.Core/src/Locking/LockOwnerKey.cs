/*
 * Identifies a lock owner by machine name and process id, plus a format version that
 * LockTable.Read checks. Lock areas compare owner keys with Equals to let one process's own locks
 * coexist. Equality needs the same runtime type, version, machine name and process id.
 */
using System.Diagnostics;
using System.Xml.Serialization;

namespace ZalroRix.Shared.Core.Locking
{

    [System.Serializable()]
	public class LockOwnerKey
	{
		public const int CurrentVersion = 0;

		[XmlAttribute()]
		public int Version { get; set; }
		public string MachineName { get; set; }
		public int ProcessId { get; set; }

		/// <summary>
		/// Created on first access and then reused, so every area made by this process shares one
		/// key.
		/// </summary>
		private static LockOwnerKey current;

		public static LockOwnerKey Current
		{
			get
			{
				if (current == null)
				{
					current = new LockOwnerKey(System.Environment.MachineName, Process.GetCurrentProcess().Id);
				}
				return current;
			}
		}


		/// <summary>
		/// The parameterless form that XmlSerializer needs; it leaves an empty machine name and
		/// ProcessId -1 until the serializer fills in the values.
		/// </summary>
		public LockOwnerKey()
		{
			Version = CurrentVersion;
			MachineName = "";
			ProcessId = -1;
		}

		public LockOwnerKey(string machineName, int processId)
		{
			Version = CurrentVersion;
			MachineName = machineName;
			ProcessId = processId;
		}

		public override string ToString()
		{
			return string.Format(Strings.LockOwnerKeyDescription, ProcessId, MachineName);
		}

		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != GetType())
			{
				return false;
			}

			if (obj == this)
			{
				return true;
			}

			LockOwnerKey other = (LockOwnerKey)obj;
			return (other.Version == Version && other.MachineName == MachineName && other.ProcessId == ProcessId);
		}

		public override int GetHashCode()
		{
			return Version.GetHashCode() ^ MachineName.GetHashCode() ^ ProcessId.GetHashCode();
		}

	}

}
