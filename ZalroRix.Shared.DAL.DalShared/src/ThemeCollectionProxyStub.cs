/*
 * Converts a Theme entity collection into a serializable list of per-entity proxy stubs, and
 * converts the stubs back into a ThemeCollection. The full constructor picks entities by row state
 * and then appends deleted ones. GetCollection rebuilds a ThemeCollection from the stubs on its
 * first call and caches it in a field that is left out of serialization. The implicit conversion
 * goes through that same method.
 */
using System;
using System.Collections.Generic;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.LoaderMT;
using EntitySpaces.DynamicQuery;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;


namespace ZalroRix.Shared.DAL.DalShared
{
    [Serializable]
    [System.Xml.Serialization.XmlType(TypeName = "ThemeCollectionProxyStub")]
    public class ThemeCollectionProxyStub 
    {
        #region Constructors

        protected ThemeCollectionProxyStub() { } 

        public ThemeCollectionProxyStub(EntitySpaces.Core.esEntityCollection<Theme> coll) : this(coll, false, false) { }

        public ThemeCollectionProxyStub(EntitySpaces.Core.esEntityCollection<Theme> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) { }

        #endregion

        #region Private Fields

        /// <summary>
        /// This is the cache filled by GetCollection. It is excluded from serialization, so a
        /// deserialized stub rebuilds it from Collection.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        private ThemeCollection _coll;
        
        #endregion

        #region Implicit Conversion

        /// <summary>
        /// The stub must not be null, since GetCollection is called on it directly.
        /// </summary>
        public static implicit operator ThemeCollection(ThemeCollectionProxyStub proxyStubCollection)
        {
            return proxyStubCollection.GetCollection();
        }

        #endregion
        
        #region Public Methods
        
        public Type GetEntityType()
        {
            return typeof(Theme);
        }

        #endregion
        
        #region Methods

        /// <summary>
        ///	Fills the XmlProxyStub with the entities of ThemeCollection
        /// </summary>
        public ThemeCollectionProxyStub(EntitySpaces.Core.esEntityCollection<Theme> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
        {
            foreach(Theme entity in coll)
            {
                // Unchanged rows are added only when dirtyRowsOnly is false, modified and added
                // rows are always added, and other row states are skipped. For example, with
                // dirtyRowsOnly true, one unchanged and one modified entity yield one stub.
                switch (entity.RowState)
                {
                    case EntitySpaces.Interfaces.esDataRowState.Unchanged:
                        if (!dirtyRowsOnly)
                        {
                            Collection.Add(new ThemeProxyStub(entity, dirtyColumnsOnly));
                        }
                        break;
                    case EntitySpaces.Interfaces.esDataRowState.Modified:
                    case EntitySpaces.Interfaces.esDataRowState.Added:
                        Collection.Add(new ThemeProxyStub(entity, dirtyColumnsOnly));
                        break;
                }
            }

            // Deleted entities, held apart from the live ones, are appended after them whatever
            // dirtyRowsOnly is.
            if (coll.es.DeletedEntities != null)
            {
                foreach (Theme entity in coll.es.DeletedEntities)
                {
                    Collection.Add(new ThemeProxyStub(entity, dirtyColumnsOnly));
                }
            }
        }

        public ThemeCollection GetCollection()
        {
            // The collection is built only once, so stubs added to Collection after the first call
            // do not appear in it.
            if (_coll == null)
            {
                _coll = new ThemeCollection();

                foreach (ThemeProxyStub proxyStub in this.Collection)
                {
                    _coll.AttachEntity(proxyStub.Entity);
                }
            }

            return _coll;
        }
        
        #endregion

        #region Instance Fields
        
        /// <summary>
        /// This list is filled by the full constructor and read by GetCollection.
        /// </summary>
        public List<ThemeProxyStub> Collection = new List<ThemeProxyStub>();
        
        #endregion
    }
}
