/*
 * Loads the item rows of payment lists from the user-data database and wraps the entity and its
 * collection for saving, proxy conversion and WCF transport. Items are fetched either by their
 * parent list or by their own ids, and both paths return null when nothing matches. Save uses the
 * same RetryOperations guard as the other view entities, and the collection's LoadAll runs through
 * DalDBManager.LoadAllWithRetry.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using System.ComponentModel;
using System.Linq;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [XmlType("VWPaymentListItem")]
    [DebuggerDisplay("Data = {Debug}")]
    [DataContract]
    public class VWPaymentListItem : esVWPaymentListItem, IPaymentAndHolderAddresses
	{
        /// <summary>
        /// When true, Save goes through DalDBManager.SaveEntityWithRetry; Save clears it for the
        /// length of that call.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Returns the items of one list sorted by BenAddr1, or null when the list has no items. No
        /// mandator condition is added.
        /// </summary>
        public static VWPaymentListItemCollection GetPaymentsForList(Guid paymentListId)
        {
            VWPaymentListItemCollection nativeTestCollection = new VWPaymentListItemCollection(KindOfDB.USERDATA);
            nativeTestCollection.Query.Where(
                nativeTestCollection.Query.PaymentListId.Equal(paymentListId));
            nativeTestCollection.Query.OrderBy(nativeTestCollection.Query.BenAddr1.Ascending);

            if (nativeTestCollection.LoadAll())
            {
                return nativeTestCollection;
            }
            return null;
        }

        /// <summary>
        /// Loads items whose PaymentListItemId is in the given array, using one IN query on the
        /// ids' string forms. Unlike VWPaymentCollection.GetPayments, the ids are not split into
        /// batches, so every id lands in a single IN list. A null array throws at GetLength.
        /// </summary>
        public static VWPaymentListItemCollection GetCollection(Guid[] guid)
        {
            string[] varString = new string[guid.GetLength(0)];
            // GetLength(0) on a one-dimensional array equals its Length, so each Guid is converted
            // once.
            for (int i = 0; i < guid.GetLength(0); i++)
            {
                varString[i] = guid[i].ToString();
            }
            VWPaymentListItemCollection TestCollection = new VWPaymentListItemCollection(KindOfDB.USERDATA);
            TestCollection.Query.Where(TestCollection.Query.PaymentListItemId.In(varString));
            if (TestCollection.LoadAll())
            {
                return TestCollection;
            }
            return null;
        }

        #region esDefault

        /// <summary>
        /// Leaves the connection unset; the other two constructors bind it to a database through
        /// DalDBManager.
        /// </summary>
        public VWPaymentListItem()
        {
        }
        public VWPaymentListItem(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Default);
        }
        public VWPaymentListItem(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion

        public virtual void AddNew()
        {
        }

        [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}

        /// <summary>
        /// Returns an entity built by the parameterless constructor, so no connection string is
        /// applied here.
        /// </summary>
        public override esEntity CreateInstance()
        {
            return new VWPaymentListItem();
        }

        /// <summary>
        /// Clearing RetryOperations before calling the helper means any Save call made on this
        /// entity while the helper runs reaches base.Save; the finally block restores the flag even
        /// if the helper throws.
        /// </summary>
        public override void Save()
        {
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }

        /// <summary>
        /// Lets a VWPaymentListItem be passed wherever a VWPaymentListItemProxyStub is expected,
        /// wrapping it in a new stub.
        /// </summary>
        public static implicit operator VWPaymentListItemProxyStub(VWPaymentListItem entity)
        {
            return new VWPaymentListItemProxyStub(entity);
        }
    }

    [Serializable]
    [ToolboxItem(false)]
    [XmlType("VWPaymentListItemCollection")]
    [CollectionDataContract]
    [DebuggerDisplay("Count = {Count}")]
	public class VWPaymentListItemCollection : esVWPaymentListItemCollection
    {

        #region esDefault

        public VWPaymentListItemCollection()
        {
        }
        public VWPaymentListItemCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Default);
        }
        public VWPaymentListItemCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        #endregion

        public override bool LoadAll()
        {
            // Passes base.LoadAll as the delegate, so the helper can run the framework's own load
            // under its retry handling.
            return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
        }

        public static implicit operator VWPaymentListItemCollectionProxyStub(VWPaymentListItemCollection coll)
        {
            return new VWPaymentListItemCollectionProxyStub(coll);
        }

        #region VWPaymentListItemCollectionWCFPacket Class

        /// <summary>
        /// Wraps a collection for WCF transport; the two implicit operators convert between packet
        /// and collection in either direction.
        /// </summary>
        [DataContract]
        [KnownType(typeof(VWPaymentListItem))]
        public class VWPaymentListItemCollectionWCFPacket : esCollectionWCFPacket<VWPaymentListItemCollection>
        {
            public static implicit operator VWPaymentListItemCollection(VWPaymentListItemCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator VWPaymentListItemCollectionWCFPacket(VWPaymentListItemCollection collection)
            {
                return new VWPaymentListItemCollectionWCFPacket { Collection = collection };
            }
        }

        #endregion
    }
}
