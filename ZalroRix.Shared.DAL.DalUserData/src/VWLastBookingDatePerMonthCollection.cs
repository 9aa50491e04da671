/*
 * Collection of VWLastBookingDatePerMonth entities with database selection and retried loading.
 * Constructors that take a KindOfDB set the collection's connection through DalDBManager, in
 * read-write mode unless a mode is given. LoadAll hands its work to the manager's retry helper. A
 * nested packet type and implicit conversions let the collection travel through WCF data contracts
 * or be turned into its proxy stub.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.SQLite;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[System.Runtime.Serialization.CollectionDataContract]
	[System.Xml.Serialization.XmlType("VWLastBookingDatePerMonthCollection")]
	public class VWLastBookingDatePerMonthCollection : esVWLastBookingDatePerMonthCollection, IEnumerable<VWLastBookingDatePerMonth>
	{
		#region Persistence Usage
        /// <summary>
        /// Leaves the connection as the base class sets it.
        /// </summary>
        public VWLastBookingDatePerMonthCollection() {  }
		public VWLastBookingDatePerMonthCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadWrite);

		}
	
		public VWLastBookingDatePerMonthCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
		{
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);

		}
		#endregion
        
        #region LoadAll Methods
			
		public override bool LoadAll()
		{
            // Passes the stored-procedure access type and base.LoadAll as a callback. The actual
            // load is the base one, retry handling lives in LoadAllWithRetry, and the helper's
            // result is returned unchanged.
            return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadAllWithRetry(this, esSqlAccessType.StoredProcedure, base.LoadAll);
		}
        #endregion
		
		#region Implicit type conversions

		/// <summary>
		/// Converts a 
		/// <see cref="T:ZalroRix.Shared.DAL.DalUserData.VWLastBookingDatePerMonthCollection"/> 
		/// object to a <see cref="T:ZalroRix.Shared.DAL.DalUserData.VWLastBookingDatePerMonthCollectionProxyStub" /> instance
		/// ensuring custom serialization.
		/// </summary>

        public static implicit operator ZalroRix.Shared.DAL.DalUserData.VWLastBookingDatePerMonthCollectionProxyStub(VWLastBookingDatePerMonthCollection coll)
        {
            return new VWLastBookingDatePerMonthCollectionProxyStub(coll);
        }

        /// <summary>
        /// Wraps the collection in an esCollectionWCFPacket for data-contract serialization.
        /// KnownType lets the serializer accept VWLastBookingDatePerMonth elements.
        /// </summary>
        [System.Runtime.Serialization.DataContract]
        [System.Runtime.Serialization.KnownType(typeof(VWLastBookingDatePerMonth))]
        public class VWLastBookingDatePerMonthCollectionWCFPacket : esCollectionWCFPacket<VWLastBookingDatePerMonthCollection>
        {
            public static implicit operator VWLastBookingDatePerMonthCollection(VWLastBookingDatePerMonthCollection.VWLastBookingDatePerMonthCollectionWCFPacket packet)
            {
                // Unwrapping returns the packet's Collection property, so a packet whose
                // Collection is null yields null.
                return packet.Collection;
            }

            public static implicit operator VWLastBookingDatePerMonthCollection.VWLastBookingDatePerMonthCollectionWCFPacket(VWLastBookingDatePerMonthCollection collection)
            {
                // Builds a new packet around the given collection.
                return new VWLastBookingDatePerMonthCollection.VWLastBookingDatePerMonthCollectionWCFPacket() { Collection = collection };
            }          
        }                

		#endregion  		
	}
}
