/*
 * Loads payment-list summary rows from the user-data database and wraps the entity and its
 * collection for saving, proxy conversion and WCF transport. GetCollection returns the lists for
 * the current mandator, and GetListTotals reads the stored count and amount of one list. Save uses
 * the same RetryOperations guard as the other view entities, and the collection's LoadAll runs
 * through DalDBManager.LoadAllWithRetry.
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

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [XmlType("VWPaymentList")]
    [DebuggerDisplay("Data = {Debug}")]
    [DataContract]
    public class VWPaymentList : esVWPaymentList
	{
        /// <summary>
        /// When true, Save goes through DalDBManager.SaveEntityWithRetry; Save clears it for the
        /// length of that call.
        /// </summary>
        public bool RetryOperations = true;

        /// <summary>
        /// Returns null rather than an empty collection when no list is found.
        /// </summary>
        public static VWPaymentListCollection GetCollection()
        {
            VWPaymentListCollection vwListTestCollection = new VWPaymentListCollection(KindOfDB.USERDATA);
            // A CurrentMandatorId of 0 adds no mandator condition, so every mandator's lists are
            // loaded; this differs from VWPayment.SetFilter, which checks CurrentMandatorAvailable
            // instead.
            if (UserContext.Instance.CurrentMandatorId != 0)
            {
                vwListTestCollection.Query.Where(
                    vwListTestCollection.Query.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
            }

            if (vwListTestCollection.LoadAll())
            {
                return vwListTestCollection;
            }
            return null;
        }

        /// <summary>
        /// Returns false with count and amount both 0 when no row has this PaymentListId. Otherwise
        /// it reads only the first row's Count and Amount columns, converted through
        /// Utilities.GetSafeInt and GetSafeDecimal, and returns true.
        /// </summary>
        public static bool GetListTotals(Guid listId, out int count, out decimal amount)
        {
            count = 0;
            amount = 0;
            VWPaymentListCollection listEntityCollection = new VWPaymentListCollection(KindOfDB.USERDATA);
            listEntityCollection.Query.Where(
                listEntityCollection.Query.PaymentListId.Equal(listId));

            if (listEntityCollection.Query.Load())
            {
                count = Utilities.GetSafeInt(listEntityCollection[0].Count);
                amount = Utilities.GetSafeDecimal(listEntityCollection[0].Amount);
                return true;
            }
            return false;
        }

        #region esDefault

        /// <summary>
        /// Leaves the connection unset; the other two constructors bind it to a database through
        /// DalDBManager.
        /// </summary>
        public VWPaymentList()
        {
        }
        public VWPaymentList(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Default);
        }
        public VWPaymentList(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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
            return new VWPaymentList();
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
        /// Lets a VWPaymentList be passed wherever a VWPaymentListProxyStub is expected, wrapping
        /// it in a new stub.
        /// </summary>
        public static implicit operator VWPaymentListProxyStub(VWPaymentList entity)
        {
            return new VWPaymentListProxyStub(entity);
        }
    }

    [Serializable]
    [ToolboxItem(false)]
    [XmlType("VWPaymentListCollection")]
    [CollectionDataContract]
    [DebuggerDisplay("Count = {Count}")]
	public class VWPaymentListCollection : esVWPaymentListCollection
    {

        #region esDefault

        public VWPaymentListCollection()
        {
        }
        public VWPaymentListCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.Default);
        }
        public VWPaymentListCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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

        public static implicit operator VWPaymentListCollectionProxyStub(VWPaymentListCollection coll)
        {
            return new VWPaymentListCollectionProxyStub(coll);
        }

        #region VWPaymentListCollectionWCFPacket Class

        /// <summary>
        /// Wraps a collection for WCF transport; the two implicit operators convert between packet
        /// and collection in either direction.
        /// </summary>
        [DataContract]
        [KnownType(typeof(VWPaymentList))]
        public class VWPaymentListCollectionWCFPacket : esCollectionWCFPacket<VWPaymentListCollection>
        {
            public static implicit operator VWPaymentListCollection(VWPaymentListCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator VWPaymentListCollectionWCFPacket(VWPaymentListCollection collection)
            {
                return new VWPaymentListCollectionWCFPacket { Collection = collection };
            }
        }

        #endregion
    }
}
