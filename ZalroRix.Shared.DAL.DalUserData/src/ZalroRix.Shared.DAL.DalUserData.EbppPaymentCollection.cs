/*
 * Holds EbppPayment entities on top of the EntitySpaces base collection and sends connection setup
 * and loading through DalDBManager. New entities get a fresh Guid key when they are added. Lookups
 * by key run over the entities already in memory. Implicit conversions wrap the collection in a
 * proxy stub or a WCF packet for transport.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("EbppPaymentCollection")]
	public class EbppPaymentCollection : esEbppPaymentCollection, IEnumerable<EbppPayment>
	{
		#region Constructors

		public EbppPaymentCollection()
		{
		}

		/// <summary>
		/// Without an explicit mode the connection opens read-only, while the parameterless
		/// constructor sets no connection string here.
		/// </summary>
		public EbppPaymentCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public EbppPaymentCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		#endregion
		
		#region Overrides

		public override bool LoadAll()
		{
			// The base load is handed over as a delegate, so DalDBManager decides when and how
			// often it runs.
			return DalDBManager.LoadAllWithRetry(this, new DalDBManager.LoadMethod(base.LoadAll));
		}

		public override EbppPayment AddNew()
		{
			EbppPayment obj = base.AddNew();
			// The key is assigned on the client, so FindByPrimaryKey can locate the entity before
			// it is saved.
			obj.EbppPaymentId = Guid.NewGuid();

			return obj;
		}

		#endregion

		public EbppPayment FindByPrimaryKey(Guid ebppPaymentId)
        {
		    // Searches only loaded entities, with no database query, and returns null on no match;
		    // SingleOrDefault throws InvalidOperationException if two entities share the id.
		    return this.SingleOrDefault(e => (e.EbppPaymentId == ebppPaymentId));
        }

		public static implicit operator EbppPaymentCollectionProxyStub(EbppPaymentCollection coll)
		{		
			return new EbppPaymentCollectionProxyStub(coll);
		}

		[DataContract]
		[KnownType(typeof(EbppPayment))]
		public class EbppPaymentCollectionWCFPacket : esCollectionWCFPacket<EbppPaymentCollection>
		{
			/// <summary>
			/// Both conversions let callers pass the collection or its packet wherever the other
			/// type is expected.
			/// </summary>
			public static implicit operator EbppPaymentCollection(EbppPaymentCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator EbppPaymentCollectionWCFPacket(EbppPaymentCollection collection)
			{
				return new EbppPaymentCollectionWCFPacket { Collection = collection };
			}
		}
	}
}
