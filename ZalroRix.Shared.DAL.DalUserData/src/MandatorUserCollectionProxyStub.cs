/*
 * Turns a set of MandatorUser entities into a flat list of per-row proxy stubs that serializers
 * can carry, and rebuilds a live MandatorUserCollection from that list. The shorter constructors
 * pass false for any flag they omit and end in the three-argument constructor. That constructor
 * picks rows by row state and then appends deleted entities. GetCollection, or the implicit
 * conversion, builds the collection from the stubs once and caches it.
 */
using System;  
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;



namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType(TypeName="MandatorUserCollectionProxyStub")]
	public class MandatorUserCollectionProxyStub
	{
		/// <summary>
		/// Not serialized, so it is null after deserialization until GetCollection rebuilds it.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private MandatorUserCollection _coll;

		/// <summary>
		/// A public field, so XML serialization writes and reads the stub list.
		/// </summary>
		public List<MandatorUserProxyStub> Collection = new List<MandatorUserProxyStub>();

		protected MandatorUserCollectionProxyStub(){}

		public MandatorUserCollectionProxyStub(esEntityCollection<MandatorUser> coll) : this(coll, false, false){}
		public MandatorUserCollectionProxyStub(esEntityCollection<MandatorUser> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false){}

		#region Serializer Helper Functions		
		public static implicit operator MandatorUserCollection(MandatorUserCollectionProxyStub proxyStubCollection) 
		{ 
			return proxyStubCollection.GetCollection();
		}
		#endregion

		#region ICollectionSerializeAble Members		

		public Type GetEntityType()
		{			
			return typeof(MandatorUser);			
		}

		#endregion

		public MandatorUserCollectionProxyStub(esEntityCollection<MandatorUser> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(MandatorUser entity in coll)
			{
				// Rows in any other state are skipped here. With dirtyRowsOnly true, only Added
				// and Modified rows get stubs, plus the deleted ones added below.
				switch(entity.RowState)
				{
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new MandatorUserProxyStub(entity, dirtyColumnsOnly));
						}
						break;

					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new MandatorUserProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			// Add Deleted Items
			if(coll.es.DeletedEntities != null)
			{
				// Deleted entities are always carried, whatever the dirtyRowsOnly setting.
				foreach(esEntity entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new MandatorUserProxyStub((MandatorUser)entity, dirtyColumnsOnly));
				}
			}
		}

		public MandatorUserCollection GetCollection()
		{
			// Built only once; stubs added to Collection later are not reflected in the cached
			// collection.
			if(this._coll == null)
			{
				this._coll = new MandatorUserCollection();
				foreach(MandatorUserProxyStub stub in this.Collection)
				{
					// Entity makes an empty MandatorUser for a stub that holds none.
					this._coll.AttachEntity(stub.Entity);
				}
			}
			return this._coll;
		}
	}
}
