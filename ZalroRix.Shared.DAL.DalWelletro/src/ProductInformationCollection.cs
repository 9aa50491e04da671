/*
 * Typed EntitySpaces collection of ProductInformation entities with connection binding, retrying
 * LoadAll and in-memory lookup. Constructors bind the connection through DalDBManager, read-only
 * unless a mode is given. A nested packet type converts the collection to and from a WCF transport
 * wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalWelletro
{
    [Serializable]
    [ToolboxItem(false)]
    [DebuggerDisplay("Count = {Count}")]
    [CollectionDataContract]
    [XmlType("ProductInformationCollection")]
    public class ProductInformationCollection : esProductInformationCollection, IEnumerable<ProductInformation>
    {
        #region Overrides

        /// <summary>
        /// Leaves the connection unbound.
        /// </summary>
        public ProductInformationCollection() { }

        public ProductInformationCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.RO);
        }

        public ProductInformationCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Hands the base LoadAll to DalDBManager, which controls how failed attempts are retried.
        /// </summary>
        public override bool LoadAll() =>
            ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadAllWithRetry(this, base.LoadAll);

        /// <summary>
        /// Searches only the rows already loaded, not the database; returns null when none matches,
        /// and SingleOrDefault throws InvalidOperationException if two rows share the id.
        /// </summary>
        public ProductInformation FindByPrimaryKey(int id)
        {
            return this.SingleOrDefault((ProductInformation e) => e.Id == id);
        }

        public static implicit operator ProductInformationCollectionProxyStub(ProductInformationCollection coll)
        {
            // The cast selects the proxy stub constructor that takes the generic entity
            // collection.
            return new ProductInformationCollectionProxyStub((esEntityCollection<ProductInformation>)coll);
        }

        /// <summary>
        /// Holds the collection for WCF transfer; implicit conversions in both directions let the
        /// two types be used interchangeably.
        /// </summary>
        [DataContract]
        [KnownType(typeof(ProductInformation))]
        public class ProductInformationCollectionWCFPacket : esCollectionWCFPacket<ProductInformationCollection>
        {
            public static implicit operator ProductInformationCollection(ProductInformationCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator ProductInformationCollectionWCFPacket(ProductInformationCollection collection)
            {
                // Packs the same collection instance without copying its entities.
                return new ProductInformationCollectionWCFPacket
                {
                    Collection = collection
                };
            }
        }

        #endregion
    }
}
