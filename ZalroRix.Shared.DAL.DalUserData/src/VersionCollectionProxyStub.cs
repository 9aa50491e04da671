using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// This proxy object is intended ONLY to be used during serialization/deserialization
	/// of the VersionCollection obj. Users should interface with the main
	/// VersionCollection entity only. This object is an XML/SOAP
	/// serializable object and is a collection of VersionProxyStub objects.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName="VersionCollectionProxyStub")]
	public class VersionCollectionProxyStub
	{
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		VersionCollection _coll;

		protected VersionCollectionProxyStub() {}

		/// <summary>
		/// Initializes a new instance of the VersionCollectionProxyStub class.
		/// </summary>
		public VersionCollectionProxyStub(esEntityCollection<Version> coll) :
		this(coll, false, false) {}
		
		/// <summary>
		/// Initializes a new instance of the VersionCollectionProxyStub class.
		/// </summary>
		public VersionCollectionProxyStub(esEntityCollection<Version> coll,
		bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) {}

		public static implicit operator VersionCollection(VersionCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		#region Expose Entity's Internals

		public System.Type GetEntityType()
		{
			return typeof(Version);
		}

		public System.Collections.Generic.List<VersionProxyStub> Collection = new System.Collections.Generic.List<VersionProxyStub>();

		/// <summary>
		/// This proxy object is intended ONLY to be used during serialization/deserialization
		/// of the VersionCollection obj. Users should interface with the main
		/// VersionCollection entity only. This object is an XML/SOAP
		/// serializable object and is a collection of VersionProxyStub objects.
		/// </summary>
		public VersionCollectionProxyStub(esEntityCollection<Version> coll,
			bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Added and Modified rows are always kept; Unchanged ones only when dirtyRowsOnly is
			// false; other states are skipped here.
			foreach (Version entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Added:
					case esDataRowState.Modified:
						VersionProxyStub proxy = new VersionProxyStub(entity, dirtyColumnsOnly);
						Collection.Add(proxy);
						break;

					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly) {
							VersionProxyStub p = new VersionProxyStub(entity, dirtyColumnsOnly);
							Collection.Add(p);
						}
						break;

					default:
						break;
				}
			}
			
			// Deleted entities are held apart from the main enumeration, so they are added last,
			// after all live rows.
			if (coll.es.DeletedEntities != null)
			{
				foreach (Version entity in coll.es.DeletedEntities)
				{
					VersionProxyStub proxy = new VersionProxyStub(entity, dirtyColumnsOnly);
					Collection.Add(proxy);
				}
			}
		}

		public VersionCollection GetCollection()
		{
			// Built once and cached, so later changes to Collection do not show up in the returned
			// collection.
			if (_coll == null)
			{
				_coll = new VersionCollection();
				foreach (VersionProxyStub proxy in this.Collection)
				{
					 _coll.AttachEntity(proxy.Entity);
				}
			}
		
			return _coll;
		}

		#endregion
	}
}
