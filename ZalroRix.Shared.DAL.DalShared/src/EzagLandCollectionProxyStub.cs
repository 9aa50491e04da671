/*
 * Packs a live EzagLand entity collection into a serializable list of per-row stubs and later
 * rebuilds a collection from them. The three-argument constructor keeps the wanted rows first and
 * appends deleted entities after them. GetCollection attaches each stub's entity to one new
 * collection and caches it, and the implicit conversion goes through GetCollection.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
namespace ZalroRix.Shared.DAL.DalShared
{
	[Serializable, XmlType("EzagLandCollectionProxyStub")]
	public class EzagLandCollectionProxyStub
	{
		/// <summary>
		/// Built on the first GetCollection call and not serialized, so a deserialized stub starts
		/// without it.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private DalShared.EzagLandCollection _coll;

		public List<EzagLandProxyStub> Collection = new List<EzagLandProxyStub>();

		protected EzagLandCollectionProxyStub()
		{
		}

		public EzagLandCollectionProxyStub(esEntityCollection<DalShared.EzagLand> coll) : this(coll, false, false)
        {
        }

		public EzagLandCollectionProxyStub(esEntityCollection<DalShared.EzagLand> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator DalShared.EzagLandCollection(EzagLandCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(DalShared.EzagLand);
		}

		public EzagLandCollectionProxyStub(esEntityCollection<DalShared.EzagLand> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Added and Modified rows are kept in every case and Unchanged rows only when
			// dirtyRowsOnly is false; other states fall through the switch. Example: Added,
			// Unchanged and Modified rows with dirtyRowsOnly true, plus one deleted entity, give
			// three stubs.
			foreach (DalShared.EzagLand entity in coll)
			{
                switch(entity.RowState)
                {
                    case EntitySpaces.Interfaces.esDataRowState.Modified:
                    case EntitySpaces.Interfaces.esDataRowState.Added:
                    {
                        this.Collection.Add(new EzagLandProxyStub(entity, dirtyColumnsOnly));
                        break;
                    }
                    case EntitySpaces.Interfaces.esDataRowState.Unchanged:
                    {
                        if (dirtyRowsOnly == false)
                            this.Collection.Add(new EzagLandProxyStub(entity, dirtyColumnsOnly));
                        break;
                    }
                }
			}

            // Deleted entities are not in the enumeration, so they are appended here whatever
            // dirtyRowsOnly says.
            if(coll.es.DeletedEntities != null)
            {
                foreach(DalShared.EzagLand entity in coll.es.DeletedEntities)
					this.Collection.Add(new EzagLandProxyStub(entity, dirtyColumnsOnly));
			}
		}

		public DalShared.EzagLandCollection GetCollection()
		{
			// The cache is filled once, so stubs added to Collection afterwards never reach the
			// returned collection.
			if(this._coll == null)
			{
				this._coll = new DalShared.EzagLandCollection();

				foreach(EzagLandProxyStub entityProxyStub in this.Collection)
					this._coll.AttachEntity(entityProxyStub.Entity);
			}
			return this._coll;
		}
	}
}
