/*
 * Packs a StandingOrder entity collection into a serializable list of StandingOrderProxyStub
 * objects and rebuilds a StandingOrderCollection from that list on demand. The main constructor
 * picks entities by row state and then appends the entities the source collection holds as
 * deleted. GetCollection and the implicit conversion return one lazily built collection, which is
 * cached in a field that is excluded from serialization.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [XmlType("StandingOrderCollectionProxyStub")]
    public class StandingOrderCollectionProxyStub
    {
        // ---------------- Inline EntityProxies -------------------
        [NonSerialized]
        [XmlIgnore]
        private StandingOrderCollection _coll;

        public List<StandingOrderProxyStub> Collection = new List<StandingOrderProxyStub>();


        protected StandingOrderCollectionProxyStub()
        {
        }

        public StandingOrderCollectionProxyStub(EntitySpaces.Core.esEntityCollection<StandingOrder> coll)
            : this(coll, false, false)
        {
        }

        public StandingOrderCollectionProxyStub(EntitySpaces.Core.esEntityCollection<StandingOrder> coll, bool dirtyRowsOnly)
            : this(coll, dirtyRowsOnly, false)
        {
        }

        public static implicit operator StandingOrderCollection(StandingOrderCollectionProxyStub proxyStubCollection)
        {
            return proxyStubCollection.GetCollection();
        }

        public Type GetEntityType()
        {
            return typeof(StandingOrder);
        }

        public StandingOrderCollectionProxyStub(EntitySpaces.Core.esEntityCollection<StandingOrder> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
        {
            foreach (StandingOrder entity in coll)
            {
                EntitySpaces.Interfaces.esDataRowState rowState = entity.RowState;

                // Row states without a case below are skipped entirely.
                switch (rowState)
                {
                    case EntitySpaces.Interfaces.esDataRowState.Added:
                        {
                            this.Collection.Add(new StandingOrderProxyStub(entity, dirtyColumnsOnly));
                            break;
                        }

                    case EntitySpaces.Interfaces.esDataRowState.Unchanged:
                        {
                            // With dirtyRowsOnly true, only Added and Modified rows are kept. For
                            // example, rows in states Added, Unchanged and Modified give two stubs
                            // instead of three.
                            if (!dirtyRowsOnly)
                            {
                                this.Collection.Add(new StandingOrderProxyStub(entity, dirtyColumnsOnly));
                            }

                            break;
                        }
                    case EntitySpaces.Interfaces.esDataRowState.Modified:
                        {
                            this.Collection.Add(new StandingOrderProxyStub(entity, dirtyColumnsOnly));
                            break;
                        }
                }
            }

            // Deleted entities are added whatever dirtyRowsOnly is, after all current rows.
            if (((EntitySpaces.Core.esEntityCollectionBase)coll).es.DeletedEntities != null)
            {
                foreach (StandingOrder entity in ((EntitySpaces.Core.esEntityCollectionBase)coll).es.DeletedEntities)
                {
                    this.Collection.Add(new StandingOrderProxyStub(entity, dirtyColumnsOnly));
                }
            }
        }

        public StandingOrderCollection GetCollection()
        {
            // Built only on the first call, and the same instance is returned afterwards. The
            // implicit conversion also goes through this path.
            if (this._coll == null)
            {
                this._coll = new StandingOrderCollection();
                foreach (StandingOrderProxyStub stub in this.Collection)
                {
                    this._coll.AttachEntity(stub.Entity);
                }
            }

            return this._coll;
        }
    }
}
