/*
 * Holds finance-link entities that are loaded together. Its constructors bind the connection
 * through DalDBManager, LoadAll runs through DalDBManager.LoadAllWithRetry, and FindByPrimaryKey
 * searches the loaded rows in memory. The collection converts implicitly to a proxy stub, or to
 * and from a nested packet type used to carry it over WCF.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Xml.Serialization;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using System.ComponentModel;
using ZalroRix.Shared.Core;


namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable]
	[XmlType("TBFinanceLinksCollection"), CollectionDataContract]
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[ToolboxItem(false)]
	public class TBFinanceLinksCollection : esTBFinanceLinksCollection, System.Collections.Generic.IEnumerable<TBFinanceLinks>
	{
        public TBFinanceLinksCollection()
        {
        }

        public TBFinanceLinksCollection(KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }

        public TBFinanceLinksCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            // Passing base.LoadAll as the delegate lets the retry helper run the inherited load
            // without calling back into this override.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public TBFinanceLinks FindByPrimaryKey(int dsn)
        {
            // Searches only rows already loaded and issues no query. It returns null when no row
            // matches and throws InvalidOperationException when more than one row has the key.
            return this.SingleOrDefault(e => e.Dsn == dsn);
        }

		#region TBFinanceLinksCollectionProxyStub Converter
		public static implicit operator TBFinanceLinksCollectionProxyStub(TBFinanceLinksCollection coll)
		{
			return new TBFinanceLinksCollectionProxyStub(coll);
		}
		#endregion

        #region TBFinanceLinksCollectionWCFPacket Class

	    /// <summary>
		/// Used to transport a TBFinanceLinksCollection object over a WCF Service
		/// </summary>
		[DataContract]
        [KnownType(typeof(TBFinanceLinks))]
	    public class TBFinanceLinksCollectionWCFPacket : esCollectionWCFPacket<TBFinanceLinksCollection>
		{
			public static implicit operator TBFinanceLinksCollection(TBFinanceLinksCollectionWCFPacket packet)
			{
				// Returns the packet's Collection unchanged. A null packet throws
				// NullReferenceException here.
				return packet.Collection;
			}

			public static implicit operator TBFinanceLinksCollectionWCFPacket(TBFinanceLinksCollection collection)
			{
				return new TBFinanceLinksCollectionWCFPacket { Collection = collection };
			}
		}
		#endregion

	}
}
