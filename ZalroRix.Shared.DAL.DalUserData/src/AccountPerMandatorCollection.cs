/*
 * Holds the collection and query types for account-mandator rows. Both take a database kind and an
 * open mode and pass them to DalDBManager to configure their connection; without an open mode the
 * connection is read-only. Loading in both goes through DalDBManager retry helpers that wrap the
 * base EntitySpaces load. New rows get a Guid key on the client. Implicit conversions to a proxy
 * stub and a nested WCF packet type, plus explicit XML string conversions of the query, let
 * collections and queries cross WCF boundaries.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.Linq;

using ZalroRix.Shared.Core;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.DalShared;
using System.ComponentModel;
using EntitySpaces.DynamicQuery;
using System.Data;
using System.Xml.Serialization;
using System.Runtime.Serialization;
#endregion

namespace ZalroRix.Shared.DAL.DalUserData
{
    #region esAccountPerMandatorCollection

    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Count = {Count}")]
    [CollectionDataContract]
    [XmlType("AccountPerMandatorCollection")]
    public partial class AccountPerMandatorCollection : esAccountPerMandatorCollection, IEnumerable<AccountPerMandator>
    {
        /// <summary>
        /// Sets ordering by mandator id, then account id, on the query before calling LoadAll on a
        /// read-only connection.
        /// </summary>
        public static AccountPerMandatorCollection GetCollection(KindOfDB kindOfDB)
        {
            AccountPerMandatorCollection result = new AccountPerMandatorCollection(kindOfDB);
            result.Query.OrderBy(result.Query.MandatorId.Ascending);
            result.Query.OrderBy(result.Query.AccountId.Ascending);
            result.LoadAll();
            return result;
        }

		/// <summary>
		/// Leaves the connection unconfigured.
		/// </summary>
		public AccountPerMandatorCollection()
        {
        }

		public AccountPerMandatorCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}
		public AccountPerMandatorCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

        /// <summary>
        /// Passes base.LoadAll as a delegate, so the retry helper decides how often the base load
        /// runs.
        /// </summary>
        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        /// <summary>
        /// Each row added through the collection gets a new Guid primary key right after the base
        /// creates it.
        /// </summary>
        public override AccountPerMandator AddNew()
        {
            AccountPerMandator result = base.AddNew();
            result.AccountPerMandatorId = Guid.NewGuid();
            return result;
        }        

        /// <summary>
        /// Finds the specified account per mandator id.
        /// </summary>
        public AccountPerMandator FindByPrimaryKey(System.Guid accountPerMandatorId)
        {
            // SingleOrDefault returns null when no row matches and throws
            // InvalidOperationException if more than one row carries the id.
            return this.SingleOrDefault(e => e.AccountPerMandatorId == accountPerMandatorId);
        }
        /// <summary>
        /// We need implicit conversion from our collection to proxy stub, otherwise
        /// WCF serialization cannot serialize our collection...
        /// 
        /// 
        /// Key line of code: gets EntityCollection from our EntitySpaces Collection and creates a ProxyStub
        /// from it.
        /// 
        /// for e.g. a CustomerCollection this would look like: CustomerCollectionProxyStub(esCustomerCollection as EntityCollection<Customer>)...
        /// 
        /// 
        /// </summary>        
        public static implicit operator AccountPerMandatorCollectionProxyStub(AccountPerMandatorCollection coll)
        {
            return new AccountPerMandatorCollectionProxyStub(coll);
        }
    

        /// <summary>
        /// Packet class needed to get WCFPacket mechanism running (we only can make it barely running with collections).
        /// It appears to have a problem serializing a child class (typeof(AccountPerMandator) therfore we need the 
        /// known type attribute below...
        /// </summary>
        [DataContract]
        [KnownType(typeof(AccountPerMandator))]
        public class AccountPerMandatorCollectionWCFPacket : esCollectionWCFPacket<AccountPerMandatorCollection>
        {
            /// <summary>
            /// Unwraps the packet to the collection it carries.
            /// </summary>
            public static implicit operator AccountPerMandatorCollection(AccountPerMandatorCollection.AccountPerMandatorCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            /// <summary>
            /// Builds a new packet around the given collection.
            /// </summary>
            public static implicit operator AccountPerMandatorCollection.AccountPerMandatorCollectionWCFPacket(AccountPerMandatorCollection collection)
            {
                AccountPerMandatorCollection.AccountPerMandatorCollectionWCFPacket val = new AccountPerMandatorCollection.AccountPerMandatorCollectionWCFPacket();
                val.Collection = collection;
                return val;
            }
        }


    }
    #endregion


    #region esAccountPerMandatorQuery

    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Query = {Parse()}")]
    public partial class AccountPerMandatorQuery : esAccountPerMandatorQuery
    {
		/// <summary>
		/// The parameterless constructor leaves the connection and join alias unset.
		/// </summary>
		public AccountPerMandatorQuery()
		{
		}
		/// <summary>
		/// Configures the connection through es2.Connection with the read-only default.
		/// </summary>
		public AccountPerMandatorQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}
		public AccountPerMandatorQuery(ZalroRix.Shared.Core.KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es2.Connection, kindOfDB, dbOpenMode);
		}
		/// <summary>
		/// Sets only the join alias and leaves the connection unconfigured.
		/// </summary>
		public AccountPerMandatorQuery(string joinAlias)
		{
			this.es.JoinAlias = joinAlias;
		}

        /// <summary>
        /// Runs base.Load through DalDBManager's retry helper.
        /// </summary>
        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load);
        }

		protected override string GetQueryName()
		{
			return "AccountPerMandatorQuery";
		}

        /// <summary>
        /// Serializes the query to XML, and the reverse operator rebuilds an
        /// AccountPerMandatorQuery from that XML.
        /// </summary>
        public static explicit operator string(AccountPerMandatorQuery query)
        {
            return EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }
        public static explicit operator AccountPerMandatorQuery(string query)
        {
            return (AccountPerMandatorQuery)
                EntitySpaces.DynamicQuery.esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(AccountPerMandatorQuery));
        }

    }
    #endregion


}
