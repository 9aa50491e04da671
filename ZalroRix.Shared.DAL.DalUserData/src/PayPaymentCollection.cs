/*
 * Holds a set of PayPayment entities with connection setup through DalDBManager, a retrying
 * LoadAll, Guid keys for new items, an in-memory key lookup and WCF packet conversions.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Data.SqlClient;
	using System.Data.Common;
	using System.Diagnostics;
	using System.Linq;
	using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;
    using ZalroRix.Shared.DAL.DalUserData;

    [ToolboxItem(false)]
    [Serializable]
    [XmlType("PayPaymentCollection")]
    [CollectionDataContract]
    [DebuggerDisplay("Count = {Count}")]
    public class PayPaymentCollection : esPayPaymentCollection, IEnumerable<PayPayment>
    {

        #region Constructors

        public PayPaymentCollection() {}

        public PayPaymentCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public PayPaymentCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Passes base.LoadAll as a delegate, so DalDBManager.LoadAllWithRetry controls when and
        /// how often it runs.
        /// </summary>
        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        /// <summary>
        /// Each entity added through the collection gets a new random Guid key, the same as
        /// PayPayment.AddNew.
        /// </summary>
        public override PayPayment AddNew()
        {
            PayPayment entity = base.AddNew();

            entity.PayPaymentId = Guid.NewGuid();

            return entity;
        }

        /// <summary>
        /// Searches only the rows already in memory, not the database. Returns null when no row
        /// matches; SingleOrDefault throws if two rows share the key.
        /// </summary>
        public  PayPayment FindByPrimaryKey( Guid payPaymentId)
        {
            return this.SingleOrDefault(e => e.PayPaymentId == payPaymentId);
        }

        public static implicit operator PayPaymentCollectionProxyStub(PayPaymentCollection coll)
        {
            return new PayPaymentCollectionProxyStub(coll);
        }
        #endregion

        #region WCFPackets
       
        /// <summary>
        /// Lets a collection travel over WCF. The implicit conversions wrap a collection in a
        /// packet and unwrap it again through the Collection property.
        /// </summary>
        [DataContract]
        [KnownType(typeof(PayPayment))]
        public class PayPaymentCollectionWCFPacket : esCollectionWCFPacket<PayPaymentCollection>
        {
            public static implicit operator PayPaymentCollection(PayPaymentCollectionWCFPacket packet)
            {
                return packet.Collection;
            }
            
            public static implicit operator PayPaymentCollectionWCFPacket(PayPaymentCollection collection)
            {
                return new PayPaymentCollectionWCFPacket() { Collection = collection };
            }
        }
       
        #endregion
    }
}
