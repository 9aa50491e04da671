using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
    ///<summary>
    /// Demonstrates the CollectionWCFPacket [DataContract] in action.
    /// Very handy when writing WCF SOAP based Web Services. 
    ///</summary>	
    [Serializable]
    [System.Diagnostics.DebuggerDisplay("Count = {Count}")]
    [CollectionDataContract]
    [XmlType("EDocDocumentCollection")]
    public class EDocDocumentCollection : esEDocDocumentCollection, IEnumerable<EDocDocument>
    {	
        /// <summary>
        /// Leaves the connection as the base class sets it; the other constructors point it at the
        /// given database.
        /// </summary>
        public EDocDocumentCollection()
        : base()
        {
        }

        public EDocDocumentCollection(KindOfDB kindOfDB)
        : base()
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Default);
        }

        public EDocDocumentCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        : base()
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }
        /// <summary>
        /// Loads every row through the retrying helper so a failed database read is tried again.
        /// </summary>
        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        /// <summary>
        /// Every new document gets a fresh Guid as key, so callers need not set DocumentId
        /// themselves.
        /// </summary>
        public override EDocDocument AddNew()
        {
            var doc = base.AddNew();
            doc.DocumentId = Guid.NewGuid();

            return doc;
        }

        ///<summary>
        /// Searches the collection for a row that matches the properties properties that comprise the PRIMARY KEY of the esEDocDocumentCollection
        /// Can access the collection after calling LoadAll() or Query.Load(). Only searches the current items in the collection.
        ///</summary>	
        public EDocDocument FindByPrimaryKey(Guid documentId)
        {
            // Throws if two loaded rows share the key; rows without a DocumentId never match.
            return this.SingleOrDefault(e => (e.DocumentId.HasValue && e.DocumentId.Value == documentId));
        }

        #region IEnumerable<EDocDocument> Members

        ///<summary>
        /// Casting to the Proxy, specifically for Windows Communication Foundation or Remoting.
        ///</summary>		
        public static implicit operator EDocDocumentCollectionProxyStub(EDocDocumentCollection coll)
        {
            return new EDocDocumentCollectionProxyStub(coll);
        }

        /// <summary>
        /// Wraps the collection for WCF; the implicit casts let a packet and a collection be used
        /// in place of each other.
        /// </summary>
        [DataContract]
        [KnownType(typeof(EDocDocument))]
        public class EDocDocumentCollectionWCFPacket : esCollectionWCFPacket<EDocDocumentCollection>
        {
            public static implicit operator EDocDocumentCollection(EDocDocumentCollection.EDocDocumentCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator EDocDocumentCollection.EDocDocumentCollectionWCFPacket
                (EDocDocumentCollection collection)
            {
                return new EDocDocumentCollection.EDocDocumentCollectionWCFPacket { Collection = collection };
            }
        }
        #endregion
    }
}
