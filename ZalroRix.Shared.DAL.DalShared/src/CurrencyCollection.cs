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
using System.ComponentModel;
using System.Linq.Expressions;

using ZalroRix.Shared.Core;
namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable, CollectionDataContract, XmlType("CurrencyCollection")]
	[DebuggerDisplay("Count = {Count}")]
	[ToolboxItem(false)]
	public class CurrencyCollection : esCurrencyCollection, IEnumerable<Currency>
	{
        /// <summary>
        /// The default constructor.
        /// </summary>
        public CurrencyCollection()
        {
        }

        /// <summary>
        /// Constructor with explicit KindOfDB.
        /// </summary>
        public CurrencyCollection(KindOfDB kindOfDB)
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Read);
        }


		/// <summary>
		/// Constructor with explicit KindOfDB and DbOpenMode (Version_6.0.2.2) - 24.11.2021 08:51:13
		/// </summary>
		public CurrencyCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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



		/// <summary>
		/// Wraps the collection in its proxy stub for serialization.
		/// </summary>
		public static implicit operator CurrencyCollectionProxyStub(CurrencyCollection coll)
		{
	    	return new CurrencyCollectionProxyStub(coll);
		}

        /// <summary>
        /// Return the Currency with the specified primary key values or null if not found.
        /// </summary>
        /// <param name="currencyID"></param>
        /// <returns>A Currency object if found, otherwise null.</returns>
        public Currency FindByPrimaryKey(int currencyID)
        {
            // Searches only rows already loaded; SingleOrDefault throws if the ID appears twice.
            return System.Linq.Enumerable.SingleOrDefault(this, e => 
                /* CurrencyID */ e.CurrencyID == currencyID

                    );
        }

		#region WCF Packet

		[DataContract]
		[KnownType(typeof(Currency))]
		public class CurrencyCollectionWCFPacket : esCollectionWCFPacket<CurrencyCollection>
		{
			/// <summary>
			/// Unwraps the collection carried in a WCF packet so callers can use the packet as a
			/// collection.
			/// </summary>
			public static implicit operator CurrencyCollection(CurrencyCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator CurrencyCollectionWCFPacket(CurrencyCollection collection)
			{
				return new CurrencyCollectionWCFPacket() { Collection = collection };
			}
		}
		#endregion
	}
}
