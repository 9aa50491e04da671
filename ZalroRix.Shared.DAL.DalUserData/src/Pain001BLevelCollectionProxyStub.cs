/*
 * Turns an EntitySpaces collection of Pain001BLevel entities into a serializable list of
 * per-entity proxy stubs, and turns that list back into a collection. The three-argument
 * constructor walks the live entities. It always keeps added and modified rows, keeps unchanged
 * rows only when dirtyRowsOnly is false, and then appends every entity from the deleted list.
 * GetCollection rebuilds a Pain001BLevelCollection from the stubs on its first call and caches it,
 * so later calls and the implicit cast return that same instance.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using Pain001BLevel = ZalroRix.Shared.DAL.DalUserData.Pain001BLevel;
using Pain001BLevelCollection = ZalroRix.Shared.DAL.DalUserData.Pain001BLevelCollection;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "Pain001BLevelCollectionProxyStub")]
	public class Pain001BLevelCollectionProxyStub
	{
		/// <summary>
		/// Excluded from both serializers, so only the stub list is sent; after deserialization the
		/// collection is rebuilt on demand by GetCollection.
		/// </summary>
		[field: NonSerialized]
		[XmlIgnore]
		private Pain001BLevelCollection _coll;		
		
		public List<Pain001BLevelProxyStub> Collection = new List<Pain001BLevelProxyStub>();

		#region Static Factory methods
		
		protected Pain001BLevelCollectionProxyStub()
		{
		}
		
		public Pain001BLevelCollectionProxyStub(esEntityCollection<Pain001BLevel> coll)
		: this(coll, false, false)
		{
		}
		
		public Pain001BLevelCollectionProxyStub(esEntityCollection<Pain001BLevel> coll, bool dirtyRowsOnly)
		: this(coll, dirtyRowsOnly, false)
		{
		}
		#endregion
					
		#region Implicit Casting
		public static implicit operator Pain001BLevelCollection(Pain001BLevelCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		#endregion
		
		#region ProxyStub Helpers
		
		public System.Type GetEntityType()
		{
			return typeof(Pain001BLevel);
		}

		public Pain001BLevelCollectionProxyStub(esEntityCollection<Pain001BLevel> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(Pain001BLevel entity in coll)
			{
				// Row states other than the three listed add nothing in this loop.
				switch(entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:

						if(!dirtyRowsOnly)
						{
							Collection.Add(new Pain001BLevelProxyStub(entity, dirtyColumnsOnly));
						}
						
						break;
						
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
					
						Collection.Add(new Pain001BLevelProxyStub(entity, dirtyColumnsOnly));						
						break;
				}
			}
			
			// Deleted entities sit outside the live enumeration, so they are appended whatever
			// dirtyRowsOnly says. For example, 2 unchanged, 1 modified and 1 deleted with
			// dirtyRowsOnly true yields 2 stubs.
			if(((esEntityCollectionBase)coll).es.DeletedEntities != null)
			{
				foreach(Pain001BLevel entity in ((esEntityCollectionBase)coll).es.DeletedEntities)
				{
					Collection.Add(new Pain001BLevelProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		public Pain001BLevelCollection GetCollection()
		{
			// Built once and then reused, so stubs added to Collection afterwards are not
			// reflected in the returned collection.
			if(this._coll == null)
			{
				this._coll = new Pain001BLevelCollection();
				
				foreach(Pain001BLevelProxyStub entity in Collection)
				{
					// A stub's Entity getter creates a blank Pain001BLevel when it holds none, so
					// each stub attaches exactly one entity.
					this._coll.AttachEntity(entity.Entity);
				}
			}
			
			return this._coll;
		}

		#endregion
	}
	
}
