/*
 * Packs a BankFeature collection into a list of BankFeatureProxyStub objects for XML transport,
 * keeping added, modified and deleted rows and, optionally, unchanged ones. GetCollection or the
 * implicit conversion rebuilds a BankFeatureCollection from that list. The dirtyColumnsOnly flag
 * is passed to every stub.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Security.Permissions;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalShared
{
    [Serializable]
    [XmlType(TypeName = "BankFeatureCollectionProxyStub")]
    public class BankFeatureCollectionProxyStub
    {
		#region Constructors

        protected BankFeatureCollectionProxyStub()
        {
        }

		public BankFeatureCollectionProxyStub(esEntityCollection<BankFeature> coll) : 
                this(coll, false, false)
        {
        }

		public BankFeatureCollectionProxyStub(esEntityCollection<BankFeature> coll, bool dirtyRowsOnly) :
                this(coll, dirtyRowsOnly, false)
        {
        }
		
        public static implicit operator BankFeatureCollection(BankFeatureCollectionProxyStub proxyStubCollection)
        {
            return proxyStubCollection.GetCollection();
        }

		#endregion

		#region IProxyStubCollectionHelper<BankFeature>  Members

        public Type GetEntityType()
        {
            return typeof(BankFeature);
        }
        /// <summary>
        /// Rows in the main list with a state other than Unchanged, Added or Modified are skipped;
        /// deleted rows come from DeletedEntities instead. Example: 3 Unchanged, 1 Added and 2
        /// deleted entities give 3 stubs with dirtyRowsOnly true and 6 with it false.
        /// </summary>
        public BankFeatureCollectionProxyStub(esEntityCollection<BankFeature> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
        {
            foreach (BankFeature entity in coll)
            {
                switch (entity.RowState)
                {
                    case EntitySpaces.Interfaces.esDataRowState.Unchanged:

                        if (!dirtyRowsOnly)
                            this.Collection.Add(new BankFeatureProxyStub(entity,dirtyColumnsOnly));

                        break;

                    case EntitySpaces.Interfaces.esDataRowState.Added:
                    case EntitySpaces.Interfaces.esDataRowState.Modified:

                        this.Collection.Add(new BankFeatureProxyStub(entity,dirtyColumnsOnly));

                        break;
                }
            }

            // Add the Deleted Items
            if (coll.es.DeletedEntities != null)
            {
                foreach (BankFeature entity in coll.es.DeletedEntities)
                {
                    this.Collection.Add(new BankFeatureProxyStub(entity,dirtyColumnsOnly));
                }
            }
        }
        /// <summary>
        /// Built once and cached, so stubs added to Collection after the first call are not
        /// included. _coll is not serialized, so a deserialized object starts without a cached
        /// collection.
        /// </summary>
        public BankFeatureCollection GetCollection()
        {
            if (this._coll == null)
            {
                this._coll = new BankFeatureCollection();
                foreach (BankFeatureProxyStub proxyStub in Collection)
                {
                    this._coll.AttachEntity(proxyStub.Entity);
                }
            }
            return this._coll;
        }

		#endregion

        [NonSerialized]
        [XmlIgnore]
        private BankFeatureCollection _coll = null;
        public List<BankFeatureProxyStub> Collection = new List<BankFeatureProxyStub>();
    }
}
