/*
 * Concrete entity and collection types for VWLastBookingPerMonth that route connection setup,
 * saving and loading through DalDBManager. Constructors taking a KindOfDB set the connection
 * string, and default to read-write mode. Save and LoadAll hand the work to retry helpers, and
 * implicit operators convert to proxy stubs and WCF packets.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;
using System.Runtime.Serialization;
using System.Xml.Serialization;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DataContract]
	[XmlType("VWLastBookingPerMonth")]
    [DebuggerDisplay("Data = {Debug}")]
    public class VWLastBookingPerMonth : esVWLastBookingPerMonth
	{
        #region IVWLastBookingPerMonth Members

        /// <summary>
        /// Guards Save against re-entry; it is false only while a retrying save is in progress.
        /// </summary>
        public bool RetryOperations = true;

        #endregion


        public VWLastBookingPerMonth() : base()
		{
		}

        /// <summary>
        /// Points this entity at the database chosen by kindOfDB, opened read-write; the next
        /// constructor lets the caller choose the mode.
        /// </summary>
        public VWLastBookingPerMonth(KindOfDB kindOfDB)
            : base()
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadWrite);
        }

        public VWLastBookingPerMonth(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
            : base()
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public virtual void AddNew()
        {

        }

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

		public override esEntity CreateInstance()
		{
			return new VWLastBookingPerMonth();
		}

        public override void Save()
        {
            // The first call clears the flag and delegates to SaveEntityWithRetry, and any Save
            // reached while the flag is false goes straight to base.Save, so the retry helper can
            // call Save without looping. The finally block restores the flag even when the save
            // throws.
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

        #region Proxy-Stub Implicit Operator
        public static implicit operator VWLastBookingPerMonthProxyStub(VWLastBookingPerMonth entity)
        {
            // Each conversion creates a new stub wrapping this entity.
            return new VWLastBookingPerMonthProxyStub(entity);
        }
        
        #endregion
    }

    [Serializable]
    [DebuggerDisplay("Count = {Count}")]
    [CollectionDataContract]
	[XmlType("VWLastBookingPerMonthCollection")]
	public class VWLastBookingPerMonthCollection : esVWLastBookingPerMonthCollection
	{
		public VWLastBookingPerMonthCollection()
		{
		}

        public VWLastBookingPerMonthCollection(KindOfDB kindOfDB)
            : base()
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadWrite);
        }

        public VWLastBookingPerMonthCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
            : base()
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            // Passes base.LoadAll as the operation for LoadAllWithRetry to run with dynamic SQL,
            // and returns its result.
            return DalDBManager.LoadAllWithRetry((esEntityCollectionBase)this, esSqlAccessType.DynamicSQL, base.LoadAll);
        }

        #region Proxy-Stub Implicit Operator
        public static implicit operator VWLastBookingPerMonthCollectionProxyStub(VWLastBookingPerMonthCollection coll)
        {
            return new VWLastBookingPerMonthCollectionProxyStub(coll);
        }
        #endregion

		#region VWLastBookingPerMonthCollectionWCFPacket class

		/// <summary>
		/// Used to send an VWLastBookingPerMonthCollection over a WCF connection
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWLastBookingPerMonth))]
		public class VWLastBookingPerMonthCollectionWCFPacket : esCollectionWCFPacket<VWLastBookingPerMonthCollection>
		{
			/// <summary>
			/// Unwraps the packet to its collection; with the reverse operator below, a collection
			/// and a packet can be passed for one another.
			/// </summary>
			public static implicit operator VWLastBookingPerMonthCollection(VWLastBookingPerMonthCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator VWLastBookingPerMonthCollectionWCFPacket(VWLastBookingPerMonthCollection collection)
			{
                return new VWLastBookingPerMonthCollectionWCFPacket() { Collection = collection };
			}
  		}

		#endregion	
	}
}
