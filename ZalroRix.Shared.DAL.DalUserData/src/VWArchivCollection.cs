/*
 * Holds lists of archive rows and fetches rows by payment id in batches from the ArchivEF
 * database. LoadAll is routed through DalDBManager.LoadAllWithRetry. A nested packet type converts
 * the collection to and from a wrapper for Windows Communication Foundation.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    #region Usings

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Linq.Expressions;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
    using System.Data;
    using System.Data.Common;

    using EntitySpaces.Core;
    using EntitySpaces.Interfaces;
    using EntitySpaces.DynamicQuery;

    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;

    using SELLAZA.CoreLib;

    #endregion

    [Serializable]
    [ToolboxItem(false)]
    [DebuggerDisplay("Count = {Count}")]
    [CollectionDataContractAttribute]
    [XmlType("VWArchivCollection")]
    public class VWArchivCollection : esVWArchivCollection, IEnumerable<VWArchiv>
    {
        #region GetByPrimaryKey
        /// <summary>
        /// Returns an empty collection for a null or empty id array. The ids are split by
        /// Partition(200), and one In query runs per subset. Rows are ordered by Currency, DueDate,
        /// Bc and Amount only within each subset, and subsets are appended in turn, so the combined
        /// result is not sorted as a whole.
        /// </summary>
        public static VWArchivCollection GetPaymentsByIds(Guid[] paymentIds)
        {
            VWArchivCollection myAssignmentsCollection = new VWArchivCollection();

            if(paymentIds != null && paymentIds.Length > 0)
            {
                var split = paymentIds.Partition(200);

                foreach (var subset in split)
                {
                    VWArchivCollection coll = new VWArchivCollection(KindOfDB.ArchivEF);

                    // Each Guid is turned into its string form for the In list.
                    coll.Query.Where(coll.Query.PaymentId.In(subset.Select(i => i.ToString()).ToArray()));
                    coll.Query.OrderBy(coll.Query.Currency.Ascending, coll.Query.DueDate.Ascending, coll.Query.Bc.Ascending, coll.Query.Amount.Ascending );

                    if(coll.Query.Load())
                    {
                        foreach (VWArchiv entity in coll)
                        {
                            myAssignmentsCollection.Add(entity);
                        }
                    }
                }
            }
            return myAssignmentsCollection;
        }

        #endregion

        #region Constructors
        public VWArchivCollection()
        {
        }

        /// <summary>
        /// Uses ReadWriteWithRetriesNoTransaction when no open mode is given.
        /// </summary>
        public VWArchivCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadWriteWithRetriesNoTransaction);
        }

        public VWArchivCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion

        #region Override LoadAll

        /// <summary>
        /// base.LoadAll is passed as the delegate that performs the actual load, with dynamic SQL
        /// as the access type.
        /// </summary>
        public override bool LoadAll()
        {
            // Load All with Retry
            return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
        }

        #endregion

        #region implicit Stub Operator
        public static implicit operator VWArchivCollectionProxyStub(VWArchivCollection coll)
        {
            return new VWArchivCollectionProxyStub(coll);
        }
        #endregion

        #region VWArchivCollectionWCFPacket class

        /// <summary>
        /// Used to pass a VWArchivCollection object via Windows Communications Foundation
        /// </summary>
        [DataContract]
        [KnownType(typeof(VWArchiv))]
        public class VWArchivCollectionWCFPacket : esCollectionWCFPacket<VWArchivCollection>
        {
            /// <summary>
            /// Unwraps the packet; a null packet throws NullReferenceException.
            /// </summary>
            public static implicit operator VWArchivCollection(VWArchivCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            /// <summary>
            /// Wraps the given collection reference in a new packet.
            /// </summary>
            public static implicit operator VWArchivCollectionWCFPacket(VWArchivCollection collection)
            {
                return new VWArchivCollectionWCFPacket { Collection = collection };
            }
        }
        #endregion
    }
}
