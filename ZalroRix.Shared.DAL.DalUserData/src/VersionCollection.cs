/*
 * Holds version rows loaded on one connection. LoadAll goes through DalDBManager's retry wrapper.
 * AddNew gives each row added through the collection a fresh Guid key. FindByPrimaryKey looks rows
 * up in memory. A nested packet type converts the collection to and from its WCF form.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Collections;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using EntitySpaces.Core;
using System.ComponentModel;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable, XmlType("VersionCollection"), CollectionDataContract, DebuggerDisplay("Count = {Count}")]
    [ToolboxItem(false)]
    public class VersionCollection : esVersionCollection, IEnumerable<Version>
    {
   		#region Contructors

        public VersionCollection()
        {
        }

        public VersionCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

        public VersionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion Contructors



        #region LoadAll

        /// <summary>
        /// The base LoadAll is handed to the retry helper as a delegate rather than called here.
        /// </summary>
        public override bool LoadAll()
        {
            DalDBManager.LoadMethod loadAll = base.LoadAll;
            return DalDBManager.LoadAllWithRetry(this, loadAll);
        }


        #endregion LoadAll

        #region AddNew

        /// <summary>
        /// The base call creates the row inside the collection. Assigning the Guid straight after
        /// means every row added this way has a distinct key before any save.
        /// </summary>
        public override Version AddNew()
        {
            Version obj = base.AddNew();
            obj.VersionId = Guid.NewGuid();
            return obj;
        }

        #endregion AddNew

        #region Special Query Methods

        /// <summary>
        /// Searches only the rows already loaded. Returns null when no row matches and throws
        /// InvalidOperationException if two loaded rows share the Guid.
        /// </summary>
        public Version FindByPrimaryKey(Guid versionId)
        {
            return this.SingleOrDefault(e => e.VersionId == versionId);
        }

        #endregion Special Query Methods

        #region Implicit stuff

        public static implicit operator VersionCollectionProxyStub(VersionCollection coll)
        {
            return new VersionCollectionProxyStub(coll);
        }
        #endregion Implicit stuff
       
        #region WCF Packet
        /// <summary>
        /// Converting to the packet wraps the collection, and converting back returns the same
        /// collection from the Collection property.
        /// </summary>
        [DataContract, KnownType(typeof(Version))]
        public class VersionCollectionWCFPacket : esCollectionWCFPacket<VersionCollection>
        {
            public static implicit operator VersionCollection(VersionCollection.VersionCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator VersionCollection.VersionCollectionWCFPacket(VersionCollection collection)
            {
                return new VersionCollection.VersionCollectionWCFPacket { Collection = collection };
            }
        }
        #endregion WCF Packet
    }
}
