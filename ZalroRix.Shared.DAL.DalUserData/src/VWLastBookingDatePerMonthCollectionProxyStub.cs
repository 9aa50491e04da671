/*
 * Converts an entity collection into a serializable list of per-row stubs and back. The
 * constructor filters rows by state, wraps each kept entity in a
 * VWLastBookingDatePerMonthProxyStub and then appends the collection's deleted entities.
 * GetCollection later attaches the stubs' entities to a fresh collection once and caches it, and
 * the implicit conversion goes through GetCollection.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.DAL.DalUserData;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("VWLastBookingDatePerMonthCollectionProxyStub")]
	public class VWLastBookingDatePerMonthCollectionProxyStub
	{
		/// <summary>
		/// Skipped by both serializers, so after deserialization it starts null and GetCollection
		/// rebuilds it from Collection.
		/// </summary>
		[XmlIgnore]
		[NonSerialized]    
		private VWLastBookingDatePerMonthCollection _coll;	
		
		protected VWLastBookingDatePerMonthCollectionProxyStub() : base()
		{		
		}
				
		public List<VWLastBookingDatePerMonthProxyStub> Collection = new List<VWLastBookingDatePerMonthProxyStub>();

		public VWLastBookingDatePerMonthCollectionProxyStub(esEntityCollection<VWLastBookingDatePerMonth> coll)
            : this(coll, false, false)
		{
		}

		public VWLastBookingDatePerMonthCollectionProxyStub(esEntityCollection<VWLastBookingDatePerMonth> coll, bool dirtyRowsOnly)
            : this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator VWLastBookingDatePerMonthCollection(VWLastBookingDatePerMonthCollectionProxyStub proxyStubCollection)
		{
            return proxyStubCollection.GetCollection();
		}
		
		public System.Type GetEntityType()
		{
			return typeof(VWLastBookingDatePerMonth);
		}
		
        public VWLastBookingDatePerMonthCollectionProxyStub(esEntityCollection<VWLastBookingDatePerMonth> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Added and Modified rows are always kept, Unchanged rows only when dirtyRowsOnly is
			// false, and any other state is skipped here; for example 1 Added and 2 Unchanged rows
			// plus 1 entry in DeletedEntities, with dirtyRowsOnly true, give 2 stubs.
			foreach (VWLastBookingDatePerMonth entity in coll)
			{
				switch(entity.RowState)
				{							
					case esDataRowState.Modified:
                    case esDataRowState.Added:
					
                        this.Collection.Add(
							new VWLastBookingDatePerMonthProxyStub(entity, dirtyColumnsOnly)
									   );
						break;
				
					case esDataRowState.Unchanged:
					
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(
								new VWLastBookingDatePerMonthProxyStub(entity, dirtyColumnsOnly)
										   );
						}
						break;

					default:
						break;
				}
			}

			// Deleted entities are added whatever dirtyRowsOnly says, so deletions still travel
			// with a dirty-rows-only payload.
			if (coll.es.DeletedEntities != null)
			{
				foreach (VWLastBookingDatePerMonth entity in coll.es.DeletedEntities)
				{					
                    this.Collection.Add(
						new VWLastBookingDatePerMonthProxyStub(entity, dirtyColumnsOnly)
								   );
				}
			}
		}

        public VWLastBookingDatePerMonthCollection GetCollection()
		{
            // Built only on the first call; stubs added to Collection afterwards are not attached
            // to the cached result.
            if (_coll == null)
            {
                _coll = new VWLastBookingDatePerMonthCollection();

                foreach (VWLastBookingDatePerMonthProxyStub stub in this.Collection)
                {
                    _coll.AttachEntity(stub.Entity);
                }
            }

			return _coll;
		}
	}
}
