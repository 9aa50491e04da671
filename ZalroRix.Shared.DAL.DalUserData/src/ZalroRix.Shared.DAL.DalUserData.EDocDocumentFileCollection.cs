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
    [XmlType("EDocDocumentFileCollection")]
    public class EDocDocumentFileCollection : esEDocDocumentFileCollection, IEnumerable<EDocDocumentFile>
    {	
        /// <summary>
        /// Leaves the connection as the base class sets it; the other constructors point it at the
        /// given database.
        /// </summary>
        public EDocDocumentFileCollection()
        : base()
        {
        }

        public EDocDocumentFileCollection(KindOfDB kindOfDB)
        : base()
        {
            ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Default);
        }

        public EDocDocumentFileCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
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

        ///<summary>
        /// Searches the collection for a row that matches the properties properties that comprise the PRIMARY KEY of the esEDocDocumentFileCollection
        /// Can access the collection after calling LoadAll() or Query.Load(). Only searches the current items in the collection.
        ///</summary>	
        public EDocDocumentFile FindByPrimaryKey(Guid documentId, Guid fileId)
        {
            // Searches only rows already loaded; both key parts must be set and equal. Throws if
            // two rows match.
            return this.SingleOrDefault(e => 
                                e.DocumentId.HasValue && e.DocumentId.Value == documentId &&
                                e.FileId.HasValue && e.FileId.Value == fileId);
        }

        #region IEnumerable<EDocDocumentFile> Members

        ///<summary>
        /// Casting to the Proxy, specifically for Windows Communication Foundation or Remoting.
        ///</summary>		
        public static implicit operator EDocDocumentFileCollectionProxyStub(EDocDocumentFileCollection coll)
        {
            return new EDocDocumentFileCollectionProxyStub(coll);
        }

        /// <summary>
        /// Wraps the collection for WCF; the implicit casts let a packet and a collection be used
        /// in place of each other.
        /// </summary>
        [DataContract]
        [KnownType(typeof(EDocDocumentFile))]
        public class EDocDocumentFileCollectionWCFPacket : esCollectionWCFPacket<EDocDocumentFileCollection>
        {
            public static implicit operator EDocDocumentFileCollection(EDocDocumentFileCollection.EDocDocumentFileCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator EDocDocumentFileCollection.EDocDocumentFileCollectionWCFPacket
                (EDocDocumentFileCollection collection)
            {
                return new EDocDocumentFileCollection.EDocDocumentFileCollectionWCFPacket { Collection = collection };
            }
        }
        #endregion
    }
}
