/*
 * Holds PaymentList rows as a collection bound to a configured database connection. LoadAll goes
 * through DalDBManager's retry helper, new rows get a random GUID key, and lookups by key search
 * only rows already loaded. Implicit conversions wrap the collection in a WCF packet or a proxy
 * stub.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("PaymentListCollection")]
	public class PaymentListCollection : esPaymentListCollection, IEnumerable<PaymentList>
	{
		public PaymentListCollection()
		{ }
		/// <summary>
		/// Without an explicit mode the connection is opened for reading.
		/// </summary>
		public PaymentListCollection(KindOfDB kindOfDB)
		{ DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Read); }
		public PaymentListCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{ DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode); }

		public override bool LoadAll()
		{
			// base.LoadAll is passed to DalDBManager.LoadAllWithRetry as the operation to run.
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}

		public override PaymentList AddNew()
		{
			var obj = base.AddNew();
			// Each added row gets a new random PaymentListId; other columns keep their defaults.
			obj.PaymentListId = Guid.NewGuid();
			return obj;
		}
	
		public PaymentList FindByPrimaryKey(System.Guid paymentListId)
		{
			// SingleOrDefault returns null when no loaded row matches and throws when more than
			// one does.
			return this.SingleOrDefault(e => e.PaymentListId == paymentListId);
		}

		#region Collection Wrapper Class

		[DataContract, KnownType(typeof(PaymentList))]
		public class PaymentListCollectionWCFPacket : esCollectionWCFPacket<PaymentListCollection>
		{
			/// <summary>
			/// Unwraps the collection carried by a WCF packet.
			/// </summary>
			public static implicit operator PaymentListCollection(PaymentListCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator PaymentListCollectionWCFPacket(PaymentListCollection collection)
			{
				return new PaymentListCollectionWCFPacket { Collection = collection};
			}
		}

		#endregion

		#region High-Speed Collection Cast

		/// <summary>
		/// Converts the collection to its proxy stub type.
		/// </summary>
		public static implicit operator PaymentListCollectionProxyStub(PaymentListCollection coll)
		{
			return new PaymentListCollectionProxyStub(coll);
		}


		#endregion
	}
}
