/*
 * Wraps a collection of VWLastTxPerMonth entities as a list of per-entity proxy stubs that XML and
 * binary serializers can carry, and rebuilds a live collection from them on the other side. The
 * three-argument constructor chooses which rows go in. GetCollection attaches each stub's entity
 * to a new collection once and caches the result.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Xml.Serialization.XmlType("VWLastTxPerMonthCollectionProxyStub")]
	public class VWLastTxPerMonthCollectionProxyStub
	{
		#region Constructors		
		
		/// <summary>
		/// Parameterless constructor for serializers, which then fill Collection.
		/// </summary>
		protected VWLastTxPerMonthCollectionProxyStub()
		{
		}		

		public VWLastTxPerMonthCollectionProxyStub(esEntityCollection<VWLastTxPerMonth> coll) : this(coll, false, false)
		{
		}		

		public VWLastTxPerMonthCollectionProxyStub(esEntityCollection<VWLastTxPerMonth> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}

		public static implicit operator VWLastTxPerMonthCollection(VWLastTxPerMonthCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		#endregion

		#region EntityType

		public Type GetEntityType()
		{
			return typeof(VWLastTxPerMonth);
		}

		#endregion

		/// <summary>
		/// Added and Modified rows always go in, Unchanged rows only when dirtyRowsOnly is false,
		/// and any other row state is skipped here; deleted entities are then appended from
		/// DeletedEntities. For example, one Added, two Unchanged and one deleted entity give two
		/// stubs with dirtyRowsOnly true and four with it false.
		/// </summary>
		public VWLastTxPerMonthCollectionProxyStub(esEntityCollection<VWLastTxPerMonth> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly) 
		{
			foreach (VWLastTxPerMonth entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new VWLastTxPerMonthProxyStub(entity, dirtyColumnsOnly));
						break;

					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new VWLastTxPerMonthProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}

			if (coll.es.DeletedEntities != null)
			{
				foreach (VWLastTxPerMonth d in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWLastTxPerMonthProxyStub(d, dirtyColumnsOnly));
				}
			}
		}

		public VWLastTxPerMonthCollection GetCollection() 
		{
			// Built on the first call and reused afterwards, so stubs added to Collection after
			// that call are not attached.
			if (this._coll == null)
			{
				this._coll = new VWLastTxPerMonthCollection();
				
				foreach (VWLastTxPerMonthProxyStub proxyStub in this.Collection)
					this._coll.AttachEntity(proxyStub.Entity);

			}

			return this._coll;
		}
		
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		VWLastTxPerMonthCollection _coll;
		public List<VWLastTxPerMonthProxyStub> Collection = new List<VWLastTxPerMonthProxyStub>();
	}
}
