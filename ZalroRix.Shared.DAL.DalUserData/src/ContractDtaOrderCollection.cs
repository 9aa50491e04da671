/*
 * Collection of ContractDtaOrder rows adding connection selection, a retry-wrapped LoadAll, Guid
 * keys for new entries, a lookup among loaded entries and proxy-stub and WCF-packet conversions.
 * Constructors taking a KindOfDB set the connection string through DalDBManager; the static
 * helpers in ContractDtaOrder build it in Modify mode when they delete rows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [DebuggerDisplay("Count = {Count}")]
    [CollectionDataContract]
    [XmlType("ContractDtaOrderCollection")]
    public class ContractDtaOrderCollection : esContractDtaOrderCollection, IEnumerable<ContractDtaOrder>
    {
        public ContractDtaOrderCollection()
        {
            ;
        }

        public ContractDtaOrderCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.DatabaseDefault);
        }

        public ContractDtaOrderCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        /// <summary>
        /// Unlike ContractDtaOrder.AddNew, this calls the base AddNew first, so the entry is part
        /// of the collection, and then gives it a new Guid key.
        /// </summary>
        public override ContractDtaOrder AddNew()
        {
            ContractDtaOrder entity = base.AddNew();
            entity.ContractDtaOrderId = Guid.NewGuid();
            return entity;
        }

        /// <summary>
        /// Checks loaded entries only; entries without a key never match, and two entries with the
        /// same key make SingleOrDefault throw.
        /// </summary>
        public ContractDtaOrder FindByPrimaryKey(Guid contractDtaOrderId)
        {
            return this.SingleOrDefault(e => (e.ContractDtaOrderId.HasValue && e.ContractDtaOrderId.Value == contractDtaOrderId));
        }

        /// <summary>
        /// Implicit cast to ContractDtaOrderCollectionProxyStub object. 
        /// </summary>
        /// <param name="coll"></param>
        public static implicit operator ContractDtaOrderCollectionProxyStub(ContractDtaOrderCollection coll)
        {
            return new ContractDtaOrderCollectionProxyStub(coll);
        }

        [DataContract]
        [KnownType(typeof(ContractDtaOrder))]
        public class ContractDtaOrderCollectionWCFPacket : esCollectionWCFPacket<ContractDtaOrderCollection>
        {
            public static implicit operator ContractDtaOrderCollection(ContractDtaOrderCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            /// <summary>
            /// Wraps the collection in a new packet for transfer; the cast above returns the same
            /// collection the packet carries.
            /// </summary>
            public static implicit operator ContractDtaOrderCollectionWCFPacket(ContractDtaOrderCollection collection)
            {
                return new ContractDtaOrderCollectionWCFPacket { Collection = collection };
            }
        }
    }
}
