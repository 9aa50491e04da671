/*
 * Holds a set of planned transaction descriptions loaded from the database. The constructors route
 * the connection through DalDBManager, and LoadAll goes through its retry helper. AddNew gives
 * each added item a fresh Guid key. FindByPrimaryKey searches only the rows already in memory. The
 * nested WCF packet converts implicitly to and from the collection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("PlannedTransactionDescriptionCollection")]
	public class PlannedTransactionDescriptionCollection : esPlannedTransactionDescriptionCollection, IEnumerable<PlannedTransactionDescription>, IEnumerable
	{
        /// <summary>
        /// No connection is configured; set one before loading.
        /// </summary>
        public PlannedTransactionDescriptionCollection()
        {
        }

        public PlannedTransactionDescriptionCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, DbOpenMode.Standard);
        }

        public PlannedTransactionDescriptionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }

        /// <summary>
        /// Load all records (with retry)
        /// </summary>
        public override bool LoadAll()
        {
            // base.LoadAll is passed as the operation for the helper to run; passing this.LoadAll
            // would call this override again.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        /// <summary>
        /// Add new item with a new primary key
        /// </summary>
        public override PlannedTransactionDescription AddNew()
        {
            PlannedTransactionDescription item = base.AddNew();
            // The key is set after base.AddNew has created and added the item, so the item in the
            // collection already carries it.
            item.PlannedTransactionDescriptionId = Guid.NewGuid();
            return item;
        }

        public PlannedTransactionDescription FindByPrimaryKey(Guid plannedTransactionDescriptionId)
        {
            // Searches only the loaded items. It returns null when none matches and throws
            // InvalidOperationException if more than one matches.
            return this.SingleOrDefault(e => e.PlannedTransactionDescriptionId == plannedTransactionDescriptionId);
        }

        public static implicit operator PlannedTransactionDescriptionCollectionProxyStub(PlannedTransactionDescriptionCollection coll)
        {
            return new PlannedTransactionDescriptionCollectionProxyStub(coll);
        }

        [DataContract]
        [KnownType(typeof(PlannedTransactionDescription))]
        public class PlannedTransactionDescriptionCollectionWCFPacket : esCollectionWCFPacket<PlannedTransactionDescriptionCollection>
        {
            /// <summary>
            /// Unwraps the collection that the packet carries.
            /// </summary>
            public static implicit operator PlannedTransactionDescriptionCollection(PlannedTransactionDescriptionCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator PlannedTransactionDescriptionCollectionWCFPacket(PlannedTransactionDescriptionCollection collection)
            {
                // Wraps the collection so it can be sent as a data contract; the reverse
                // conversion returns the same object.
                return new PlannedTransactionDescriptionCollectionWCFPacket { Collection = collection };
            }
        }
	}
}
