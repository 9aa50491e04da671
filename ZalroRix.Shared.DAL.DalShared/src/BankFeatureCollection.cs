using System;
using System.Data.Common;
using System.Data.SqlClient;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using System.ComponentModel.Design;
using System.Linq.Expressions;

using ZalroRix.Shared.Core;
namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable, CollectionDataContract, XmlType("BankFeatureCollection")]
	[DebuggerDisplay("Count = {Count}")]
	public class BankFeatureCollection : esBankFeatureCollection, IEnumerable<BankFeature>
	{
        /// <summary>
        /// The default constructor.
        /// </summary>
        public BankFeatureCollection()
        {
        }

        /// <summary>
        /// Constructor with explicit KindOfDB.
        /// </summary>
        public BankFeatureCollection(KindOfDB kindOfDB)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Read);
        }


		/// <summary>
		/// Constructor with explicit KindOfDB and DbOpenMode (Version_6.0.2.2) - 24.11.2021 08:51:14
		/// </summary>
		public BankFeatureCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

        /// <summary>
        /// Returns the records of the table - override of base class. (Version_6.0.3.2) - 20.04.2023 05:54:04 
        /// </summary>
        public override bool LoadAll()
        {
            // Reads through the shared retry helper, passing base.LoadAll as the operation to
            // repeat.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}

        public override BankFeature AddNew()
        {
            BankFeature c = base.AddNew();
            // Rows added through the collection get a client-side Guid key, as BankFeature.AddNew
            // does.
            c.BankFeatureId = Guid.NewGuid();
            return c;
        }


		public static implicit operator BankFeatureCollectionProxyStub(BankFeatureCollection coll)
		{
	    	return new BankFeatureCollectionProxyStub(coll);
		}

        /// <summary>
        /// Return the BankFeature with the specified primary key values or null if not found.
        /// </summary>
        /// <param name="bankFeatureId"></param>
        /// <returns>A BankFeature object if found, otherwise null.</returns>
        public BankFeature FindByPrimaryKey(Guid bankFeatureId)
        {
            // SingleOrDefault throws if the loaded rows contain the key more than once; it only
            // searches rows already in memory.
            return System.Linq.Enumerable.SingleOrDefault(this, e => 
                /* BankFeatureId */ e.BankFeatureId == bankFeatureId

                    );
        }

		#region WCF Packet

		[DataContract]
		[KnownType(typeof(BankFeature))]
		public class BankFeatureCollectionWCFPacket : esCollectionWCFPacket<BankFeatureCollection>
		{
			/// <summary>
			/// Unwraps the collection carried in a WCF packet so callers can use the packet as a
			/// collection.
			/// </summary>
			public static implicit operator BankFeatureCollection(BankFeatureCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator BankFeatureCollectionWCFPacket(BankFeatureCollection collection)
			{
				return new BankFeatureCollectionWCFPacket() { Collection = collection };
			}
		}
		#endregion
	}
}
