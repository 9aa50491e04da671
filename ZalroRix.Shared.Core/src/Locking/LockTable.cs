/*
 * Holds the active lock areas, checks new areas against them for conflicts, and reads and writes
 * the table as XML on a stream. Derived lock area types must be registered with
 * RegisterDerivedLockAreaType before the first Read or Write. AssertSerializerCreated builds one
 * shared XmlSerializer from the registered types and never rebuilds it. Read rejects a table, area
 * or owner key whose version is newer than this code knows.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml.Serialization;

namespace ZalroRix.Shared.Core.Locking
{

    [System.Serializable()]
	public class LockTable
	{

		public const int CurrentVersion = 0;

		[XmlAttribute()]
		public int Version { get; set; }
		public List<LockArea> LockAreas { get; set; }

		private static XmlSerializer lockTableSerializer;

		private static List<System.Type> registeredTypes;

		public static void RegisterDerivedLockAreaType(System.Type lockAreaType)
		{
			Assertions.Assert(lockTableSerializer == null, "Must be done before first serialization");

			if (registeredTypes == null)
			{
				registeredTypes = new List<System.Type>();
			}

			registeredTypes.Add(lockAreaType);
		}

		public LockTable()
		{
			Version = CurrentVersion;
			LockAreas = new List<LockArea>();
		}

		/// <summary>
		/// All or nothing: each new area is tested against the stored areas, and at the first
		/// conflict both areas are reported and nothing is added. Intersects is called on the new
		/// area, so its class's rule decides. Areas in one call are checked only against the stored
		/// list, not against one another.
		/// </summary>
		public bool AddAreas(out LockArea conflictingLockArea, out LockArea ourLockArea, params LockArea[] areas)
		{
			conflictingLockArea = null;
			ourLockArea = null;
			foreach (LockArea lockArea in areas)
			{
				foreach (LockArea existingLockArea in LockAreas)
                {
					if (lockArea.Intersects(existingLockArea))
					{
						conflictingLockArea = existingLockArea;
						ourLockArea = lockArea;
						return false;
					}
				}
			}
			LockAreas.AddRange(areas);
			return true;
		}

		/// <summary>
		/// Removes one equal stored area per requested area, searching from the end, so the most
		/// recently added match goes first. A missing area throws LockException, and removals
		/// already made stay done.
		/// </summary>
		public void RemoveAreas(List<LockArea> areas)
		{
			foreach (LockArea area in areas)
			{

				bool found = false;
				for (int i = LockAreas.Count - 1; i >= 0; --i)
				{
					if (LockAreas[i].Equals(area))
					{
						found = true;
						LockAreas.RemoveAt(i);
						break;
					}
				}

				if (!found)
				{
					throw new LockException("Lock area not found in table", "area", area, new Argument("lockTable", this));
				}

			}
		}


		public void Write(Stream stream)
		{
			AssertSerializerCreated();
			lockTableSerializer.Serialize(stream, this);
            // A line break follows the XML, so several tables written in sequence are separated.
            var lineBreakBytes = Encoding.UTF8.GetBytes(System.Environment.NewLine);
			stream.Write(lineBreakBytes, 0, lineBreakBytes.Length);
		}

		public static LockTable Read(Stream stream)
		{
			AssertSerializerCreated();
            
            LockTable lockTable = (LockTable)lockTableSerializer.Deserialize(stream);
            // Tables from a newer format are refused instead of being read with fields this code
            // does not understand.
            if (lockTable.Version > CurrentVersion)
			{
                throw new VersionMismatchException("lockTable", lockTable, "The current lock table was created by a newer version of this application. This application has to be updated.");
			}
			foreach (LockArea lockArea in lockTable.LockAreas)
			{

				if (lockArea.Version > CurrentVersion)
				{
                    throw new VersionMismatchException("lockArea", lockArea, "The lock area was created by a newer version of this application. This application has to be updated.", new Argument("lockTable", lockTable));

				}

				if (lockArea.OwnerKey.Version > LockOwnerKey.CurrentVersion)
				{
                    throw new VersionMismatchException("lockArea.OwnerKey", lockArea.OwnerKey, "The owner key of the lock area was created by a newer version of this application. This application has to be updated.", new Argument("lockArea", lockArea), new Argument("lockTable", lockTable));

				}

			}

			return lockTable;
		}

		private static void AssertSerializerCreated()
		{
			if (lockTableSerializer == null)
			{

                XmlAttributes attr = new XmlAttributes();
                if (registeredTypes != null)
				{
					foreach (System.Type derivedType in registeredTypes)
					{
						XmlElementAttribute xec = new XmlElementAttribute();
						// Elements are keyed by the short type name, so the XML does not carry the
						// assembly-qualified name.
						xec.ElementName = derivedType.Name; // Im Protokoll kann ein umbenannter Typ (im Sinne von AssemblyQualifiedName) stehen
						xec.Type = derivedType;
						attr.XmlElements.Add(xec);
					}
				}
				XmlAttributeOverrides xao = new XmlAttributeOverrides();
				// The override replaces the element mapping of the LockAreas property, so each
				// registered derived type can appear there.
				xao.Add(typeof(LockTable), "LockAreas", attr);
				lockTableSerializer = new XmlSerializer(typeof(LockTable), xao);
            }
		}

	}

}
