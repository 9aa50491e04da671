/*
 * Wraps a Mandator entity collection in a serializable list of MandatorProxyStub items so it can
 * cross XML or binary serialization, and turns that list back into a MandatorCollection. The
 * three-argument constructor chooses rows by row state, and GetCollection rebuilds the collection
 * from the stubs on first use, caching it in a field that serialization skips.
 */
using System;
using System.Data.SqlClient;
using System.Data.Common;
using System.Collections.Generic;

using System.Windows.Forms;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Data.SQLite;

using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	[Serializable]
	[XmlType(TypeName = "MandatorCollectionProxyStub")]	
	public class MandatorCollectionProxyStub
	{				
		protected MandatorCollectionProxyStub()
		{}
		
		public MandatorCollectionProxyStub(esEntityCollection<Mandator> coll) : this(coll, false, false)
		{}

		public MandatorCollectionProxyStub(esEntityCollection<Mandator> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{}

		public static implicit operator MandatorCollection(MandatorCollectionProxyStub proxyStubCollection) 
		{
			return proxyStubCollection.GetCollection();
		}

		public Type GetEntityType()
		{
			return typeof(Mandator);
		}
		
		/// <summary>
		/// Unchanged rows are copied only when dirtyRowsOnly is false, while Added and Modified
		/// rows are always copied. Rows marked deleted are picked up from DeletedEntities after the
		/// loop.
		/// </summary>
		public MandatorCollectionProxyStub(esEntityCollection<Mandator> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly) 
		{	
			foreach(Mandator entity in coll)
			{
				switch(entity.RowState)
				{
				    case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							this.Collection.Add(new MandatorProxyStub(entity, dirtyColumnsOnly));
						}
						break;
						
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new MandatorProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			if (coll.es.DeletedEntities != null)
			{
				foreach(Mandator entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new MandatorProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		public MandatorCollection GetCollection()
		{
			// The cache is built once. Stubs added to Collection after the first call are not
			// attached. After deserialization the field starts null again, so the collection is
			// rebuilt.
			if(this._coll == null)
			{
				this._coll = new MandatorCollection();
				foreach(MandatorProxyStub entity in this.Collection)
				{
					this._coll.AttachEntity(entity.Entity);
				}
			}
			
			return this._coll;
		}
        
		public List<MandatorProxyStub> Collection = new List<MandatorProxyStub>();
		
		[NonSerialized]
		[XmlIgnore]
		private MandatorCollection _coll;
	}	
}
