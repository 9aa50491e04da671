/*
 * Holds many UserContract rows loaded on one connection; UserContract's static save and status
 * helpers work through it. Constructors choose the database and open mode, and LoadAll goes
 * through DalDBManager's retry wrapper. A nested packet type converts the collection to and from
 * its WCF transport form.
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
    [Serializable, XmlType("UserContractCollection"), CollectionDataContract, DebuggerDisplay("Count = {Count}")]
    [ToolboxItem(false)]
    public class UserContractCollection : esUserContractCollection, IEnumerable<UserContract>
    {
   		#region Contructors

        public UserContractCollection()
        {
        }

        public UserContractCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

        public UserContractCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion Contructors



        #region LoadAll

        /// <summary>
        /// The base method is passed as a delegate, so LoadAllWithRetry decides when and how often
        /// it runs.
        /// </summary>
        public override bool LoadAll()
        {
            DalDBManager.LoadMethod loadAll = base.LoadAll;
            return DalDBManager.LoadAllWithRetry(this, loadAll);
        }


        #endregion LoadAll

        #region Special Query Methods

        /// <summary>
        /// Searches only the rows already in memory, not the database. SingleOrDefault returns null
        /// when no row matches and throws InvalidOperationException if more than one loaded row has
        /// the same user and contract.
        /// </summary>
        public UserContract FindByPrimaryKey(int userId, int contractId)
        {
            return this.SingleOrDefault(e => e.UserId == userId && e.ContractId == contractId);
        }

        #endregion Special Query Methods

        #region Implicit stuff

        public static implicit operator UserContractCollectionProxyStub(UserContractCollection coll)
        {
            return new UserContractCollectionProxyStub(coll);
        }
        #endregion Implicit stuff
       
        #region WCF Packet
        /// <summary>
        /// The two implicit conversions let service code return or accept the collection directly.
        /// The packet only carries the collection in its Collection property.
        /// </summary>
        [DataContract, KnownType(typeof(UserContract))]
        public class UserContractCollectionWCFPacket : esCollectionWCFPacket<UserContractCollection>
        {
            public static implicit operator UserContractCollection(UserContractCollection.UserContractCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator UserContractCollection.UserContractCollectionWCFPacket(UserContractCollection collection)
            {
                return new UserContractCollection.UserContractCollectionWCFPacket { Collection = collection };
            }
        }
        #endregion WCF Packet
    }
}
