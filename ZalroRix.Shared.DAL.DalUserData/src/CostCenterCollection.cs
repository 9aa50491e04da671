/*
 * Holds a set of CostCenter rows on a connection chosen through DalDBManager, read-only unless a
 * DbOpenMode is given. LoadAll goes through DalDBManager.LoadAllWithRetry, and AddNew gives each
 * new row a fresh Guid key. The nested packet type converts the collection to and from a WCF
 * transport wrapper in both directions.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Collections;

    using EntitySpaces.Core;
    using EntitySpaces.Interfaces;
    using EntitySpaces.DynamicQuery;

    using ZalroRix.Shared.DAL.DalShared;
    using ZalroRix.Shared.Core;

    [Serializable]
    [ToolboxItem(false)]
    [DebuggerDisplay("Count = {Count}")]
    [XmlType("CostCenterCollection")]
    [System.Runtime.Serialization.CollectionDataContract]
    public class CostCenterCollection : esCostCenterCollection, System.Collections.Generic.IEnumerable<CostCenter>
    {
        public CostCenterCollection()
        {

        }

        public CostCenterCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public CostCenterCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// base.LoadAll is passed to the retry helper as the load operation to run.
        /// </summary>
        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public override CostCenter AddNew()
        {
            var entity = base.AddNew();
            entity.CostCenterId = System.Guid.NewGuid();
            return entity;
        }

        /// <summary>
        /// Searches only rows already in memory, not the database. It returns null when none match
        /// and throws InvalidOperationException if more than one does.
        /// </summary>
        public CostCenter FindByPrimaryKey(System.Guid costCenterId)
        {
            return System.Linq.Enumerable.SingleOrDefault(this, (CostCenter e) => e.CostCenterId == costCenterId);
        }

        public static implicit operator CostCenterCollectionProxyStub(CostCenterCollection coll)
        {
            return new CostCenterCollectionProxyStub(coll);
        }

        [System.Runtime.Serialization.DataContract]
        [System.Runtime.Serialization.KnownType(typeof(CostCenter))]
        public class CostCenterCollectionWCFPacket : esCollectionWCFPacket<CostCenterCollection>
        {
            public static implicit operator CostCenterCollection(CostCenterCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator CostCenterCollectionWCFPacket(CostCenterCollection collection)
            {
                return new CostCenterCollectionWCFPacket { Collection = collection };
            }
        }
    }
}
