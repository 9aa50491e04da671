/*
 * Typed EntitySpaces collection of Version entities keyed by a Guid VersionId, with connection
 * binding, retrying LoadAll and in-memory lookup. Constructors bind the connection through
 * DalDBManager, read-only unless a mode is given. AddNew assigns each new entity its key at
 * creation, and a nested packet type converts the collection for WCF transfer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalWelletro
{
    [Serializable]
    [ToolboxItem(false)]
    [DebuggerDisplay("Count = {Count}")]
    [CollectionDataContract]
    [XmlType("VersionCollection")]
    public class VersionCollection : esVersionCollection, IEnumerable<Version>
    {
        #region Overrides

        /// <summary>
        /// Leaves the connection unbound.
        /// </summary>
        public VersionCollection() { }

        public VersionCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.RO);
        }

        public VersionCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Hands the base LoadAll to DalDBManager, which controls how failed attempts are retried.
        /// </summary>
        public override bool LoadAll() =>
            ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadAllWithRetry(this, base.LoadAll);

        public override Version AddNew()
        {
            // The base creates the entity and adds it to this collection; the key is set right
            // after.
            Version entity = base.AddNew();
            // Gives each new row a random key on the client, so it has a usable VersionId before
            // any save.
            entity.VersionId = Guid.NewGuid();
            return entity;
        }

        /// <summary>
        /// Searches only the loaded rows; returns null when none matches and throws
        /// InvalidOperationException if two rows share the key.
        /// </summary>
        public Version FindByPrimaryKey(Guid versionId)
        {
            return this.SingleOrDefault((Version e) => e.VersionId == versionId);
        }

        public static implicit operator VersionCollectionProxyStub(VersionCollection coll)
        {
            return new VersionCollectionProxyStub((esEntityCollection<Version>)coll);
        }

        /// <summary>
        /// Holds the collection for WCF transfer; the implicit conversions let the packet and the
        /// collection stand in for each other.
        /// </summary>
        [DataContract]
        [KnownType(typeof(Version))]
        public class VersionCollectionWCFPacket : esCollectionWCFPacket<VersionCollection>
        {
            public static implicit operator VersionCollection(VersionCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator VersionCollectionWCFPacket(VersionCollection collection)
            {
                return new VersionCollectionWCFPacket
                {
                    Collection = collection
                };
            }
        }

        #endregion
    }
}
