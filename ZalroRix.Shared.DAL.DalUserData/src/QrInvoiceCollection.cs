/*
 * Holds a set of QR invoices, such as the current mandator's list that QrInvoice.Get builds. The
 * constructors route the connection through DalDBManager. LoadAll runs through the retry helper,
 * and FindByPrimaryKey searches loaded items by their string Id. A nested packet converts the
 * collection for WCF transport.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{

	[Serializable]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("QrInvoiceCollection")]
	public class QrInvoiceCollection : esQrInvoiceCollection, IEnumerable<QrInvoice>, IEnumerable
	{
        /// <summary>
        /// Leaves the connection unset.
        /// </summary>
        public QrInvoiceCollection()
        {
        }

        public QrInvoiceCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.Standard);
        }

        public QrInvoiceCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Load all records (with retry)
        /// </summary>
        public override bool LoadAll()
        {
            // Passing base.LoadAll lets the helper run the real load without calling this override
            // again.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public QrInvoice FindByPrimaryKey(string id)
        {
            // The comparison is ordinal and case-sensitive, so the id must match the stored text
            // exactly. It returns null when none matches and throws if several do.
            return this.SingleOrDefault(e => e.Id == id);
        }

        public static implicit operator QrInvoiceCollectionProxyStub(QrInvoiceCollection coll)
        {
            return new QrInvoiceCollectionProxyStub(coll);
        }

        [DataContract]
        [KnownType(typeof(QrInvoice))]
        public class QrInvoiceCollectionWCFPacket : esCollectionWCFPacket<QrInvoiceCollection>
        {
            public static implicit operator QrInvoiceCollection(QrInvoiceCollectionWCFPacket packet)
            {
                // Returns the carried collection itself.
                return packet.Collection;
            }

            public static implicit operator QrInvoiceCollectionWCFPacket(QrInvoiceCollection collection)
            {
                // Wraps the collection in a packet for transport.
                return new QrInvoiceCollectionWCFPacket { Collection = collection };
            }
        }
	}
}
