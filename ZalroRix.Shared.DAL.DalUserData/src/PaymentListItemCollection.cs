/*
 * Holds PaymentListItem entities and adds bulk editing. GetItems fetches rows by id into a
 * read-write collection, and UpdateItems applies the chosen field changes to all of those rows and
 * saves them once. The rest follows the other collections: connection setup through DalDBManager,
 * a retrying LoadAll, Guid keys for new items, an in-memory key lookup and WCF packets.
 * UpdateItems reports errors through UserContext.Instance.LastErrorMessage and the log instead of
 * throwing.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data;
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
    using SELLAZA.CoreLib;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;
    using ZalroRix.Shared.DAL.DalUserData;

    [ToolboxItem(false)]
    [Serializable]
    [XmlType("PaymentListItemCollection")]
    [CollectionDataContract]
    [DebuggerDisplay("Count = {Count}")]
    public class PaymentListItemCollection : esPaymentListItemCollection, IEnumerable<PaymentListItem>
    {
        #region Used for updating multiple records
        /// <summary>
        /// When itemIds is null or empty, returns an empty read-write collection without querying.
        /// Each group produced by Partition(200) runs one read-only query, with the ids as strings
        /// in an IN clause. The rows found are added to the read-write result, so a later Save uses
        /// that connection. Ids with no matching row are simply absent from the result.
        /// </summary>
        public static PaymentListItemCollection GetItems(Guid[] itemIds)
        {
            PaymentListItemCollection coll = new PaymentListItemCollection(KindOfDB.User, DbOpenMode.ReadWrite);
            if (itemIds != null && itemIds.Length > 0)
            {
                var subLists = itemIds.Partition(200);
                foreach (var sublist in subLists)
                {
                    PaymentListItemCollection subLayoutCollection = new PaymentListItemCollection(KindOfDB.User);
                    subLayoutCollection.Query.Where(subLayoutCollection.Query.PaymentListItemId.In(sublist.Select(i => i.ToString()).ToArray()));
                    if (subLayoutCollection.Query.Load())
                    {
                        foreach (var subLayout in subLayoutCollection)
                        {
                            coll.Add(subLayout);
                        }
                    }
                }
            }
            return coll;
        }

        /// <summary>
        /// Each edit flag decides whether its field is overwritten; fields whose flag is false keep
        /// their stored values. Returns true even when no ids match, and in that case nothing is
        /// saved.
        /// </summary>
        public static bool UpdateItems(Guid[] itemIds,
            bool editDebit, Guid accountId, bool editCategory, Guid categoryId, bool editBookingtext, string bookingText, bool editCurrency, string currency, bool editAmount, decimal amount)
        {
            UserContext.Instance.LastErrorMessage = string.Empty;
            try
            {
                PaymentListItemCollection coll = GetItems(itemIds);
                if (coll != null && coll.Any())
                {
                    foreach (var layout in coll)
                    {
                        if (editDebit)
                        {
                            layout.AccountId = accountId;
                        }
                        if (editCategory)
                        {
                            // Guid.Empty means "no category": it clears CategoryId to null instead
                            // of storing an empty Guid.
                            layout.CategoryId = categoryId == Guid.Empty ? (Guid?)null : categoryId;
                        }
                        if (editBookingtext)
                        {
                            layout.Bookingtext = bookingText;
                        }
                        if (editCurrency)
                        {
                            layout.Currency = currency;
                        }
                        if (editAmount)
                        {
                            layout.Amount = amount;
                        }
                    }

                    // A single Save on the whole collection writes every changed row. An exception
                    // from it is caught by the handler below.
                    coll.Save();
                }

                return true;
            }
            catch (Exception exp)
            {
                UserContext.Instance.LastErrorMessage = exp.Message;
                Utilities.LogException(exp);

                return false;
            }
        }
        #endregion

        #region Constructors

        public PaymentListItemCollection() {}

        public PaymentListItemCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public PaymentListItemCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Delegates to DalDBManager.LoadAllWithRetry, passing base.LoadAll as the operation to
        /// run.
        /// </summary>
        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public override PaymentListItem AddNew()
        {
            PaymentListItem entity = base.AddNew();

            entity.PaymentListItemId = Guid.NewGuid();

            return entity;
        }

        /// <summary>
        /// Looks only at rows already loaded. Returns null if the key is absent; SingleOrDefault
        /// throws on a duplicate key.
        /// </summary>
        public  PaymentListItem FindByPrimaryKey( Guid paymentListItemId)
        {
            return this.SingleOrDefault(e => e.PaymentListItemId == paymentListItemId);
        }

        public static implicit operator PaymentListItemCollectionProxyStub(PaymentListItemCollection coll)
        {
            return new PaymentListItemCollectionProxyStub(coll);
        }
        #endregion

        #region WCFPackets
       
        /// <summary>
        /// Wraps and unwraps the collection for WCF transport through the Collection property.
        /// </summary>
        [DataContract]
        [KnownType(typeof(PaymentListItem))]
        public class PaymentListItemCollectionWCFPacket : esCollectionWCFPacket<PaymentListItemCollection>
        {
            public static implicit operator PaymentListItemCollection(PaymentListItemCollectionWCFPacket packet)
            {
                return packet.Collection;
            }
            
            public static implicit operator PaymentListItemCollectionWCFPacket(PaymentListItemCollection collection)
            {
                return new PaymentListItemCollectionWCFPacket() { Collection = collection };
            }
        }
       
        #endregion
    }
}
