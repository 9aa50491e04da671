/*
 * Collection of AccountTransactionDetail rows that chooses its database through DalDBManager,
 * loads through a retry helper and makes a client-side Guid key for each new row. FindByPrimaryKey
 * searches only the rows already loaded. A nested WCF packet type converts to and from the
 * collection by wrapping or unwrapping it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Collections;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [CollectionDataContract, XmlType("AccountTransactionDetailCollection")]
    [DebuggerDisplay("Count = {Count}")]
    [ToolboxItem(false)]
	public class AccountTransactionDetailCollection : esAccountTransactionDetailCollection, IEnumerable<AccountTransactionDetail>
	{
        public AccountTransactionDetailCollection()
        {

        }

        /// <summary>
        /// The parameterless constructor leaves the connection as it is; these two set it for the
        /// given database and open mode.
        /// </summary>
        public AccountTransactionDetailCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
        }

        public AccountTransactionDetailCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }

        #region LoadAll

        public override bool LoadAll()
        {
            // Passes base.LoadAll as a delegate, so the retry helper decides when and how often
            // the actual load runs.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }
        #endregion

        /// <summary>
        /// Adds a new <see cref="AccountTransactionDetail"/> Record to the Collection.
        /// </summary>
        /// <exception cref="esCollectionProviderException">Thrown if the underlying DataTable doesn't exist in the DataSet.</exception>
        public override AccountTransactionDetail AddNew()
        {
            AccountTransactionDetail entity = base.AddNew();

            // Every added row gets a new Guid key straight away, so rows are identifiable before
            // they are saved.
            entity.AccountTransactionDetailId = Guid.NewGuid();

            return entity;
        }

        public AccountTransactionDetail FindByPrimaryKey(Guid accountTransactionDetailId)
        {
            // Searches only rows already in memory; it returns null when none match, and
            // SingleOrDefault throws if two rows share the key.
            return this.SingleOrDefault(e => e.AccountTransactionDetailId == accountTransactionDetailId);
        }

        public static implicit operator AccountTransactionDetailCollectionProxyStub(AccountTransactionDetailCollection coll)
        {
            return new AccountTransactionDetailCollectionProxyStub(coll);
        }

        [DataContract]
        [KnownType(typeof(AccountTransactionDetail))]
        public class AccountTransactionDetailCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<AccountTransactionDetailCollection>
        {
            /// <summary>
            /// The two conversions unwrap and wrap the collection, so a packet and a collection can
            /// be used in place of each other.
            /// </summary>
            public static implicit operator AccountTransactionDetailCollection(AccountTransactionDetailCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator AccountTransactionDetailCollectionWCFPacket(AccountTransactionDetailCollection collection)
            {
                return new AccountTransactionDetailCollectionWCFPacket { Collection = collection };
            }
        }
	}
}
