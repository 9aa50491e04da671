/*
 * Wraps a collection of BookingText rows. Loads run through DalDBManager's retry helper, and
 * constructors point the connection at a KindOfDB, read-only or in a given mode. Rows added in
 * memory get a fresh Guid key, and key lookups scan only the loaded rows. The static helpers in
 * BookingText build their queries on this collection, and a nested packet type plus implicit
 * conversions let it travel as a WCF packet or become a proxy stub.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;
    using System.Linq;

	[Serializable]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[System.Xml.Serialization.XmlType("BookingTextCollection")]
	public class BookingTextCollection : esBookingTextCollection, IEnumerable<BookingText>
	{
		#region Convenience Methods
		
		#region Loading Methods - With Retry
		/// <summary>
		/// Passes base.LoadAll as a delegate to LoadAllWithRetry, which decides when to call it.
		/// </summary>
		public override bool LoadAll()
		{
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}
		#endregion
		#endregion	
		#region Constructors
		public BookingTextCollection()
		{
		}
        public BookingTextCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }
        public BookingTextCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
		#endregion

		#region IEnumerable<BookingText> Members
        /// <summary>
        /// FreshUpBookingText relies on this to give a newly added row its BookingTextId before
        /// Save.
        /// </summary>
        public override BookingText AddNew()
        {
            var bookingText = base.AddNew();
            bookingText.BookingTextId = Guid.NewGuid();

            return bookingText;
        }
		#endregion

        /// <summary>
        /// In-memory search of the loaded rows: null when none match, an exception from
        /// SingleOrDefault when several do.
        /// </summary>
        public BookingText FindByPrimaryKey(Guid bookingTextId)
        {
            return this.SingleOrDefault(e => e.BookingTextId == bookingTextId);
        }
		
		#region Static Quick Access Methods
	
		#endregion

		#region Overrides		
	
		#endregion

		#region Static Convenience WCF Packet
		/// <summary>
		/// Implicit conversions wrap a collection in a packet for WCF and unwrap it on the other
		/// side.
		/// </summary>
		[DataContract]
		[KnownType(typeof(BookingText))]
		public class BookingTextCollectionWCFPacket : esCollectionWCFPacket<BookingTextCollection>
		{
			public static implicit operator BookingTextCollection(BookingTextCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator BookingTextCollectionWCFPacket(BookingTextCollection collection)
			{
				return new BookingTextCollectionWCFPacket { Collection = collection };
			}
		}
		#endregion		

		#region Static Cross Mapping Implicit Operator
		/// <summary>
		/// Allows a cross mapping between a Server Side BookingTextCollection  
		/// and a Proxy Side BookingTextCollectionProxyStub for seamless transparent 
		/// cross AppDomain communications.
		/// </summary>
        public static implicit operator BookingTextCollectionProxyStub(BookingTextCollection coll)
		{
            return new BookingTextCollectionProxyStub(coll);
		}
		#endregion
	}
}
