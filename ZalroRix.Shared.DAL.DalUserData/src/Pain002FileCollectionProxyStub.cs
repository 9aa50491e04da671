using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serves as a proxy to the esDatabaseEntityCollection object for remotely evaluating/executing methods.
	/// </summary>
	[Serializable]
	[XmlType(TypeName="Pain002FileCollectionProxyStub")]
	public class Pain002FileCollectionProxyStub 
	{
		#region Constructors

		/// <summary>
		/// Internal Use Only - Reqiured for Serialization of proxy stubs.
		/// </summary>
		protected Pain002FileCollectionProxyStub() {}
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Pain002FileCollectionProxyStub"/> class.
		/// </summary>
		/// <param name="coll">The coll.</param>
		public Pain002FileCollectionProxyStub(esEntityCollection<Pain002File> coll) : this(coll, false, false) {}

		/// <summary>
		/// Initializes a new instance of the <see cref="Pain002FileCollectionProxyStub"/> class.
		/// </summary>
		/// <param name="coll">The coll.</param>
		/// <param name="dirtyRowsOnly">if set to <c>true</c> [dirty rows only].</param>
		public Pain002FileCollectionProxyStub(esEntityCollection<Pain002File> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) {}

		/// <summary>
		/// Converts a <see cref="Pain002FileCollectionProxyStub"/> to <see cref="Pain002FileCollection"/>.
		/// </summary>
		/// <param name="proxyStubCollection">The proxy stub collection.</param>
		/// <returns>The result of the conversion.</returns>
		public static implicit operator Pain002FileCollection(Pain002FileCollectionProxyStub proxyStubCollection) 
		{ 
			// A null stub throws here rather than converting to null.
			return proxyStubCollection.GetCollection(); 
		}
		
		#endregion
		
		#region Class Properties
				
		/// <summary>
		/// Gets the type of the entity.
		/// </summary>
		/// <returns></returns>
		public Type GetEntityType()							
		{
			return typeof(Pain002File);
		}
				
		#endregion

		#region Public Methods
		/// <summary>
		/// Convert the <see cref="Pain002FileProxyStub"/> collection to a <see cref="Pain002FileCollection"/> collection.
		/// </summary>
		/// <returns>Pain002FileCollection</returns>
		public Pain002FileCollection GetCollection()
		{
			if (this._coll == null)
			{
				this._coll = new Pain002FileCollection();
				
				// The result is built once and cached; stubs added to Collection afterwards are
				// not reflected.
				foreach (Pain002FileProxyStub entity in this.Collection)
				{
					// Each stub's entity is attached as is, so its transported row state decides
					// what Save does with it.
					this._coll.AttachEntity(entity.Entity);
				}
			}			
			
			return this._coll;
		}
		#endregion
				
		#region Serializable Collection
		
		/// <summary>
		/// Internal Use Only.
		/// </summary>
        public List<Pain002FileProxyStub> Collection = new List<Pain002FileProxyStub>();

		#endregion
		
		#region Protected Methods
		
		/// <summary>
		/// Initializes a new instance of the <see cref="Pain002FileCollectionProxyStub"/> class.
		/// </summary>
		/// <param name="coll">The coll.</param>
		/// <param name="dirtyRowsOnly">if set to <c>true</c> [dirty rows only].</param>
		/// <param name="dirtyColumnsOnly">if set to <c>true</c> [dirty columns only].</param>
		public Pain002FileCollectionProxyStub(esEntityCollection<Pain002File> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(Pain002File entity in coll)
			{
				// Rows in any state not listed here are skipped; deleted rows come only from
				// DeletedEntities below.
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Modified:
					case EntitySpaces.Interfaces.esDataRowState.Added:
						this.Collection.Add(new Pain002FileProxyStub(entity, dirtyColumnsOnly));
						break;
						
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						// With dirtyRowsOnly, unchanged rows are left out to keep the payload
						// small.
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new Pain002FileProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}
			
			// Deleted rows are appended last and always, whatever dirtyRowsOnly says, so the
			// remote side can delete them.
			if (coll.es.DeletedEntities != null)
            {
                foreach (Pain002File e in coll.es.DeletedEntities)
                {
                    this.Collection.Add(new Pain002FileProxyStub(e, dirtyColumnsOnly));
                }
            }
		}
		
		#endregion
		
		#region Data Members
		[NonSerialized]
		[XmlIgnore]
		private Pain002FileCollection _coll;
		#endregion
	}
}
