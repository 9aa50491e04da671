/*
 * Holds version entities that are loaded together. Its constructors bind the connection through
 * DalDBManager, LoadAll runs through DalDBManager.LoadAllWithRetry, and AddNew gives each new
 * entity its own Guid key. Rows can be found by key in memory, and the collection converts to a
 * proxy stub or to and from a nested WCF packet type.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using System.ComponentModel;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[XmlType("VersionCollection"), CollectionDataContract]
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[ToolboxItem(false)]
	public class VersionCollection : esVersionCollection, System.Collections.Generic.IEnumerable<Version>
	{
        public VersionCollection()
        {
        }

        public VersionCollection(KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public VersionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            // Passing base.LoadAll as the delegate lets the retry helper run the inherited load
            // without recursing into this override.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

		/// <summary>
		/// Used internally for retrieving AutoIncrementing keys
		/// during hierarchical PreSave.
		/// </summary>
		override public Version AddNew()
		{
			// The base AddNew creates the entity and adds it to the collection. The Guid is set
			// afterwards, so every entity added this way has a distinct key before any save.
			Version entity = base.AddNew();
			entity.VersionId = Guid.NewGuid();
			return entity;
		}

        public Version FindByPrimaryKey(Guid versionId)
        {
            // Looks only at rows already loaded. It returns null when no row matches and throws
            // InvalidOperationException if two loaded rows share the Guid.
            return this.SingleOrDefault(e => e.VersionId == versionId);
        }

		#region VersionCollectionProxyStub Converter
		public static implicit operator VersionCollectionProxyStub(VersionCollection coll)
		{
			return new VersionCollectionProxyStub(coll);
		}
		#endregion

        #region VersionCollectionWCFPacket Class

	    /// <summary>
		/// Used to transport a VersionCollection object over a WCF Service
		/// </summary>
		[DataContract]
        [KnownType(typeof(Version))]
	    public class VersionCollectionWCFPacket : esCollectionWCFPacket<VersionCollection>
		{
			public static implicit operator VersionCollection(VersionCollectionWCFPacket packet)
			{
				// Returns the packet's Collection unchanged. A null packet throws
				// NullReferenceException.
				return packet.Collection;
			}

			public static implicit operator VersionCollectionWCFPacket(VersionCollection collection)
			{
				return new VersionCollectionWCFPacket { Collection = collection };
			}
		}
		#endregion

	}
}
