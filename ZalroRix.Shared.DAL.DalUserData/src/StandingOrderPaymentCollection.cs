using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Typed collection of links. Saving goes through the retrying save in the base class, and
	/// LoadAll retries through DalDBManager.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("Count = {Count}")]
	[System.Runtime.Serialization.CollectionDataContract]
	[System.Xml.Serialization.XmlType("StandingOrderPaymentCollection")]
	public class StandingOrderPaymentCollection : esStandingOrderPaymentCollection, IEnumerable<StandingOrderPayment>
	{
        //---------------------- constructors
        #region constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public StandingOrderPaymentCollection()
        {
        }

        /// <summary>
        /// constructor with additional DB
        /// </summary>
        /// <param name="kindOfDB"></param>
        public StandingOrderPaymentCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
        }

        /// <summary>
        /// constructor with additional DB and DbOpenMode
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="dbOpenMode"></param>
        public StandingOrderPaymentCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion

        /// <summary>
        /// Laod standing order payments for standing order id
        /// </summary>
        /// <param name="standingOrderId"></param>
        /// <returns></returns>
        public static StandingOrderPaymentCollection LoadByStandingOrderId(Guid standingOrderId)
        {
            // This uses the connection for the default open mode, unlike the ReadWrite collection
            // that DeletwelleTroReference uses.
            StandingOrderPaymentCollection collection = new StandingOrderPaymentCollection(KindOfDB.Userdata);
            var query = collection.Query;
            query.Where(query.StandingOrderId == standingOrderId);
            collection.Load(query);
            return collection;
        }

        /// <summary>
        /// Loads the collection with all records in the database.
        /// </summary>
        /// <returns></returns>
        public override bool LoadAll()
        {
            // base.LoadAll is passed as a delegate so that DalDBManager can call it again on each
            // retry.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        /// <summary>
        /// Will return one member determined by the primary key or null if nothing found.
        /// </summary>
        /// <returns></returns>
        public StandingOrderPayment FindByPrimaryKey(System.Guid StandingOrderId, System.Guid PaymentId)
        {
            // SingleOrDefault throws if more than one member matches the pair. It returns null if
            // none match.
            return this.SingleOrDefault(e =>
                (e.StandingOrderId == StandingOrderId) &&
                (e.PaymentId == PaymentId)
            );
        }

        /// <summary>
        /// Wrapper for sending the collection over WCF. The implicit conversions let a packet and a
        /// collection be used in place of each other.
        /// </summary>
        [System.Runtime.Serialization.DataContract]
        [System.Runtime.Serialization.KnownType(typeof(StandingOrderPayment))]
        public class StandingOrderPaymentCollectionWCFPacket : esCollectionWCFPacket<StandingOrderPaymentCollection>
        {
            public static implicit operator StandingOrderPaymentCollection(StandingOrderPaymentCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator StandingOrderPaymentCollectionWCFPacket(StandingOrderPaymentCollection collection)
            {
                return new StandingOrderPaymentCollectionWCFPacket { Collection = collection };
            }
        }
    }
}
