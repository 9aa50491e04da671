/*
 * Holds a set of standing orders on a chosen database, read-only by default, and adds loading with
 * retry, key assignment for new items and a delete-by-account helper. The nested packet type
 * converts the collection to and from its WCF transfer wrapper.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [XmlType("StandingOrderCollection")]
    [CollectionDataContract, DebuggerDisplay("Count = {Count}")]
    public class StandingOrderCollection : esStandingOrderCollection, IEnumerable<StandingOrder>
    {
        #region Constructors
        
        public StandingOrderCollection()
            : base()
        { }

        public StandingOrderCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public StandingOrderCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion

        #region Methods

        public override bool LoadAll()
        {
            // Routes loading through DalDBManager.LoadAllWithRetry, passing the base loader for it
            // to run.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public override StandingOrder AddNew()
        {
            StandingOrder entity = base.AddNew();
            // Every entity added here gets a fresh Guid key at once.
            entity.Id = Guid.NewGuid();
            return entity;
        }

        public StandingOrder FindByPrimaryKey(Guid StandingOrderId)
        {
            // Searches only entries already loaded; returns null when none match and throws if two
            // share the Id.
            return this.SingleOrDefault(e => e.Id == StandingOrderId);
        }

        #endregion

        #region Public Methods

        public static implicit operator StandingOrderCollectionProxyStub(StandingOrderCollection coll)
        {
            return new StandingOrderCollectionProxyStub(coll);
        }

        public int DeleteOrdersWithAccount(Guid DebitAccountId)
        {
            // The filter is added to this collection's own query, so call it on a fresh
            // collection. The returned count is the number of orders loaded, and therefore
            // deleted.
            Query.Where(Query.AccountId.Equal(DebitAccountId));
            LoadAll();
            int affectedOrders = this.Count;
            MarkAllAsDeleted();
            Save();
            return affectedOrders;
        }

        #endregion

        #region DataContract WCF packet

        [DataContract()]
        [KnownType(typeof(StandingOrder))]
        public class StandingOrderCollectionWCFPacket : esCollectionWCFPacket<StandingOrderCollection>
        {
            /// <summary>
            /// Both operators let a collection and its WCF packet be used in place of each other.
            /// </summary>
            public static implicit operator StandingOrderCollection(StandingOrderCollectionWCFPacket packet) { return packet.Collection; }
            public static implicit operator StandingOrderCollectionWCFPacket(StandingOrderCollection collection)
            {
                StandingOrderCollectionWCFPacket packet = new StandingOrderCollectionWCFPacket();
                packet.Collection = collection;
                return packet;
            }
        }

        #endregion
    }
}
