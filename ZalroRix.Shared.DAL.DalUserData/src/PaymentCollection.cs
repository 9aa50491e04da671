/*
 * Loads Payment rows by id and holds them as a collection bound to a configured database
 * connection. GetPayments runs one Query.Load per id batch on a fresh collection and merges the
 * rows into a plain list. New rows get a random GUID key when they are created, and lookups by key
 * search only rows already in memory. Implicit conversions wrap the collection in a WCF packet or
 * a proxy stub.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("PaymentCollection")]
	public class PaymentCollection : esPaymentCollection, IEnumerable<Payment>
	{
		public static List<Payment> GetPayments(Guid[] paymentIds)
		{
			var payments = new List<Payment>();
			// Null or empty input yields an empty list, never null.
			if (paymentIds == null || paymentIds.Length == 0) return payments;

			// Each part produced by Partition(200) gets its own collection and IN query, and the
			// rows of all parts are appended to one result list.
			foreach (var list in paymentIds.Partition(200))
			{
				var coll = new PaymentCollection(KindOfDB.UserData);
				var k = coll.Query;
				// Ids are passed to In as strings.
				k.Where(k.PaymentId.In(list.ToList().Select(i => i.ToString()).ToArray()));
				// When Load returns false, that batch adds nothing.
				if (coll.Query.Load())
				{
					foreach (var row in coll)
					{
						payments.Add(row);
					}
				}
			}

			return payments;
		}

		public PaymentCollection()
		{ }
		/// <summary>
		/// Without an explicit mode the connection is opened for reading.
		/// </summary>
		public PaymentCollection(KindOfDB kindOfDB)
		{ DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Read); }
		public PaymentCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{ DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode); }

		public override bool LoadAll()
		{
			// LoadAll is routed through DalDBManager.LoadAllWithRetry, with base.LoadAll passed in
			// as the operation to run.
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}

		public override Payment AddNew()
		{
			var obj = base.AddNew();
			obj.PaymentId = Guid.NewGuid();
			return obj;
		}
	
		public Payment FindByPrimaryKey(System.Guid paymentId)
		{
			// SingleOrDefault returns null when no loaded row matches and throws
			// InvalidOperationException when more than one does.
			return this.SingleOrDefault(e => e.PaymentId == paymentId);
		}

		#region Collection Wrapper Class

		[DataContract, KnownType(typeof(Payment))]
		public class PaymentCollectionWCFPacket : esCollectionWCFPacket<PaymentCollection>
		{
			/// <summary>
			/// Unwraps the collection carried by a WCF packet.
			/// </summary>
			public static implicit operator PaymentCollection(PaymentCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator PaymentCollectionWCFPacket(PaymentCollection collection)
			{
				return new PaymentCollectionWCFPacket { Collection = collection};
			}
		}

		#endregion

		#region High-Speed Collection Cast

		/// <summary>
		/// Converts the collection to its proxy stub type.
		/// </summary>
		public static implicit operator PaymentCollectionProxyStub(PaymentCollection coll)
		{
			return new PaymentCollectionProxyStub(coll);
		}


		#endregion
	}
}
