/*
 * Collection type for client registration entities. Constructors that take a KindOfDB bind the
 * collection's connection through DalDBManager. LoadAll runs the base load inside DalDBManager's
 * retry helper, and FindByPrimaryKey searches only the rows already in memory. Nested WCF packet
 * conversions and a proxy stub conversion let the collection be passed on without explicit
 * wrapping.
 */
using System;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.DAL.DalWelletro
{
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Count = {Count}")]
    [System.Runtime.Serialization.CollectionDataContractAttribute]
    [System.Xml.Serialization.XmlType("ClientRegistrationCollection")]
    public class ClientRegistrationCollection : esClientRegistrationCollection, System.Collections.Generic.IEnumerable<ClientRegistration>
    {
        #region Public Constructors

        /// <exclude></exclude>
        public ClientRegistrationCollection()
            : base()
        {
        }

        #endregion

        #region Public Constructors

        /// <exclude></exclude>
        public ClientRegistrationCollection(KindOfDB kindOfDB)
            : base()
        {
            // Uses Normal open mode; the two-argument constructor takes another mode.
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Normal);
        }

        #endregion

        #region Public Constructors

        /// <exclude></exclude>
        public ClientRegistrationCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
            : base()
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion

        #region LoadAll with Retry

        /// <exclude></exclude>
        public override bool LoadAll()
        {
            // base.LoadAll is passed as a delegate so the helper can repeat the real load; passing
            // this.LoadAll would re-enter this override.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        #endregion



        #region FindById

        /// <exclude></exclude>
        public ClientRegistration FindByPrimaryKey(int id)
        {
            // Searches only loaded entries, never the database. It returns null when no entry has
            // the id, and SingleOrDefault throws InvalidOperationException if two entries share
            // it.
            return this.SingleOrDefault(e => e.Id == id);
        }
        #endregion

        #region esCollectionWCFPacket Class

        /// <summary>
        /// Used internally by EntitySpaces. Serializes all data to
        /// be passed to a specific Collection on Demand.
        /// </summary>	
        [System.Runtime.Serialization.DataContractAttribute]
        [System.Runtime.Serialization.KnownType(typeof(ClientRegistration))]
        public class ClientRegistrationCollectionWCFPacket : esCollectionWCFPacket<ClientRegistrationCollection>
        {
            public static implicit operator ClientRegistrationCollection(ClientRegistrationCollectionWCFPacket packet)
            {
                // Unwraps the collection carried by the packet.
                return packet.Collection;
            }

            public static implicit operator ClientRegistrationCollectionWCFPacket(ClientRegistrationCollection collection)
            {
                // Wraps a collection so it can travel as a data contract, with ClientRegistration
                // declared as a known element type.
                return new ClientRegistrationCollectionWCFPacket { Collection = collection };
            }
        }
        #endregion



        /// <exclude></exclude>
        public static implicit operator ClientRegistrationCollectionProxyStub(ClientRegistrationCollection coll)
        {
            return new ClientRegistrationCollectionProxyStub(coll);
        }

    }
}
