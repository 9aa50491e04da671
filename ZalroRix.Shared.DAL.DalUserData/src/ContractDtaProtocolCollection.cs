/*
 * Collection of ContractDtaProtocol rows adding connection selection, a retry-wrapped LoadAll,
 * Guid keys for new entries, a lookup among loaded entries and proxy-stub and WCF-packet
 * conversions. ContractDtaProtocol.AddDtaProtocol uses one in Modify mode to delete rows past the
 * retention cutoff.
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
    [XmlType("ContractDtaProtocolCollection")]
    public class ContractDtaProtocolCollection : esContractDtaProtocolCollection, IEnumerable<ContractDtaProtocol>
    {
        public ContractDtaProtocolCollection()
        {
            ;
        }

        /// <summary>
        /// Uses DbOpenMode.DatabaseDefault; the next overload lets callers choose the mode.
        /// </summary>
        public ContractDtaProtocolCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.DatabaseDefault);
        }

        public ContractDtaProtocolCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            // Routes base.LoadAll through DalDBManager.LoadAllWithRetry rather than calling it
            // directly.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        /// <summary>
        /// Calls the base AddNew before keying the entity with a new Guid, so the entry is already
        /// in the collection when it gets its id.
        /// </summary>
        public override ContractDtaProtocol AddNew()
        {
            ContractDtaProtocol entity = base.AddNew();
            entity.ContractDtaProtocolId = Guid.NewGuid();
            return entity;
        }

        /// <summary>
        /// Matches only loaded entries that have a key; SingleOrDefault returns null for none and
        /// throws when two share the key.
        /// </summary>
        public ContractDtaProtocol FindByPrimaryKey(Guid contractDtaProtocolId)
        {
            return this.SingleOrDefault(e => (e.ContractDtaProtocolId.HasValue && e.ContractDtaProtocolId.Value == contractDtaProtocolId));
        }

        /// <summary>
        /// Implicit cast to ContractDtaProtocolCollectionProxyStub object. 
        /// </summary>
        /// <param name="coll"></param>
        public static implicit operator ContractDtaProtocolCollectionProxyStub(ContractDtaProtocolCollection coll)
        {
            return new ContractDtaProtocolCollectionProxyStub(coll);
        }

        [DataContract]
        [KnownType(typeof(ContractDtaProtocol))]
        public class ContractDtaProtocolCollectionWCFPacket : esCollectionWCFPacket<ContractDtaProtocolCollection>
        {
            /// <summary>
            /// Returns the collection the packet carries, the reverse of the cast below.
            /// </summary>
            public static implicit operator ContractDtaProtocolCollection(ContractDtaProtocolCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator ContractDtaProtocolCollectionWCFPacket(ContractDtaProtocolCollection collection)
            {
                return new ContractDtaProtocolCollectionWCFPacket { Collection = collection };
            }
        }
    }
}
