/*
 * Holds FinanceLinks entities read through one connection. Loading is routed through
 * DalDBManager's retry helper, and each entity added through AddNew gets a fresh Guid key. A
 * nested packet type converts the collection to and from a WCF transport wrapper.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Runtime.Serialization;
	using System.Diagnostics;
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using System.Data.SqlClient;
	using System.Linq;

	using EntitySpaces.Interfaces;
	using EntitySpaces.Core;
	using EntitySpaces.DynamicQuery;

	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;

	[Serializable]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("FinanceLinksCollection")]
	public class FinanceLinksCollection : esFinanceLinksCollection, IEnumerable<FinanceLinks>
	{
		public FinanceLinksCollection()
		{
		}

		public FinanceLinksCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB);
		}

		public FinanceLinksCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Hands base.LoadAll to the retry helper instead of calling it directly; whatever filter
		/// was set on Query beforehand is what gets loaded.
		/// </summary>
		public override bool LoadAll()
		{
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}

		public override FinanceLinks AddNew()
		{
			FinanceLinks entity = base.AddNew();
			entity.LinkId = System.Guid.NewGuid();
			return entity;
		}
		/// <summary>
		/// Searches only entities already in memory. Returns null when none match and throws
		/// InvalidOperationException if two share the id.
		/// </summary>
		public FinanceLinks FindByPrimaryKey(System.Guid linkId)
		{
			return this.SingleOrDefault(e => e.LinkId == linkId);
		}


		public static implicit operator FinanceLinksCollectionProxyStub(FinanceLinksCollection coll)
		{
			return new FinanceLinksCollectionProxyStub(coll);
		}

		[System.Runtime.Serialization.DataContractAttribute, KnownType(typeof(FinanceLinks))]
		public class FinanceLinksCollectionWCFPacket : esCollectionWCFPacket<FinanceLinksCollection>
		{
			/// <summary>
			/// The two implicit conversions let a collection and its packet stand in for each
			/// other; the packet wraps the same collection instance it was given.
			/// </summary>
			public static implicit operator FinanceLinksCollection(FinanceLinksCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator FinanceLinksCollectionWCFPacket(FinanceLinksCollection collection)
			{
				return new FinanceLinksCollectionWCFPacket() { Collection = collection };
			}
		}

	}
}
