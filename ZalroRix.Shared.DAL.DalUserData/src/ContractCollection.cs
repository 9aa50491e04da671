/*
 * Collection of Contract rows that adds connection selection, a retry-wrapped full load, a
 * filtered load and an in-memory key lookup to the esContractCollection base. Constructors that
 * take a KindOfDB set the connection string through DalDBManager before any load; the
 * parameterless one leaves the connection as the base sets it. Implicit conversions wrap the
 * collection in a proxy stub or a WCF packet for transfer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Encapsulates a collection of <see cref="Contract"/> objects.
    /// </summary>
    [Serializable]
    [CollectionDataContract]
    [XmlType("ContractCollection")]
    [DebuggerDisplay("Count = {Count}")]
    [ToolboxItem(false)]
    public class ContractCollection : esContractCollection , IEnumerable<Contract>
    {
        /// <summary>
        /// Loads only contracts whose bank connection type is unset or "VALNEREL"; returns false when
        /// none match.
        /// </summary>
        public bool LoadAllRelevant()
        {
            // The filter is built on a separate query bound to the user database, and Or joins the
            // two tests so a row meeting either one qualifies.
            ContractQuery cq = new ContractQuery(KindOfDB.DatabaseUser);
            cq.Where(cq.Or(cq.BankConnectionTypeName.IsNull(), cq.BankConnectionTypeName.Equal("VALNEREL")));

            return this.Load(cq);
        }
        /// <summary>
        /// For runtime use only.
        /// </summary>
        public ContractCollection()
        {
            ;
        }

        public ContractCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.DatabaseDefault);
        }

        /// <summary>
        /// For runtime use only.
        /// </summary>
        public ContractCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }


        /// <summary>
        /// Routes the base load through DalDBManager.LoadAllWithRetry instead of calling it
        /// directly.
        /// </summary>
        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        /// <summary>
        /// Searches only rows already loaded, without a query; SingleOrDefault returns null when
        /// nothing matches and throws if two loaded rows share the id.
        /// </summary>
        public Contract FindByPrimaryKey(int contractId)
        {
            return this.SingleOrDefault(e => e.ContractId == contractId);
        }

        /// <summary>
        /// Implicit cast to ContractCollectionProxyStub object. 
        /// </summary>
        /// <param name="coll"></param>
        public static implicit operator ContractCollectionProxyStub(ContractCollection coll)
        {
            return new ContractCollectionProxyStub(coll);
        }

        [DataContract]
        [KnownType(typeof(Contract))]
        public class ContractCollectionWCFPacket : esCollectionWCFPacket<ContractCollection>
        {
            /// <summary>
            /// Unwraps a received packet back to the collection it carries.
            /// </summary>
            public static implicit operator ContractCollection(ContractCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator ContractCollectionWCFPacket(ContractCollection collection)
            {
                return new ContractCollectionWCFPacket { Collection = collection };
            }
        }
    }
}
