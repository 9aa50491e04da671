/*
 * Wraps an entity collection as an XML-serializable list of per-row proxy stubs, and rebuilds an
 * entity collection from that list. The three-argument constructor walks the live rows, then
 * appends the collection's deleted entities; the shorter constructors pass false for the flags
 * they omit. GetCollection goes the other way: it attaches each stub's entity to a new collection
 * and caches the result. The implicit conversion calls GetCollection.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[XmlType("ContractDtaProtocolCollectionProxyStub")]
	[Serializable]
	public class ContractDtaProtocolCollectionProxyStub
	{
		#region Constructors
		protected ContractDtaProtocolCollectionProxyStub(){}

		public ContractDtaProtocolCollectionProxyStub(EntitySpaces.Core.esEntityCollection<ContractDtaProtocol> coll) : this(coll, false, false) {}

		public ContractDtaProtocolCollectionProxyStub(EntitySpaces.Core.esEntityCollection<ContractDtaProtocol> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) {}

		public static implicit operator ContractDtaProtocolCollection(ContractDtaProtocolCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		#endregion

		#region Entity Type
		public Type GetEntityType()
		{
			return typeof(ContractDtaProtocol);
		}
		#endregion

		#region Constructors
		public ContractDtaProtocolCollectionProxyStub(EntitySpaces.Core.esEntityCollection<ContractDtaProtocol> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Unchanged rows are kept only when dirtyRowsOnly is false; Added and Modified rows
			// are always kept, and a row in any other state is skipped.
			foreach(ContractDtaProtocol entity in coll)
			{
				switch(entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						{
							if(!dirtyRowsOnly)
								this.Collection.Add( new ContractDtaProtocolProxyStub(entity, dirtyColumnsOnly) );
							break;
						}

					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						{
							this.Collection.Add( new ContractDtaProtocolProxyStub(entity, dirtyColumnsOnly) );
							break;
						}
				}
			}

			// Deleted entities come from their own list after the live rows, so they are added
			// whatever dirtyRowsOnly says.
			if(coll.es.DeletedEntities != null)
			{
				foreach(ContractDtaProtocol entity in coll.es.DeletedEntities)
				{
					this.Collection.Add( new ContractDtaProtocolProxyStub(entity, dirtyColumnsOnly) );
				}
			}
		}

		public ContractDtaProtocolCollection GetCollection()
		{
			// The collection is built only on the first call, so stubs added to Collection
			// afterwards do not appear in the returned collection.
			if(this._coll == null)
			{
				this._coll = new ContractDtaProtocolCollection();
				foreach(ContractDtaProtocolProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);
				}
			}

			return this._coll;
		}
		#endregion
		
		#region Collection Bound to XML
		/// <summary>
		/// Cache for GetCollection; it is excluded from both binary and XML serialization.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private ContractDtaProtocolCollection _coll;
		/// <summary>
		/// This public list is the part XML serialization writes and reads back.
		/// </summary>
		public List<ContractDtaProtocolProxyStub> Collection = new List<ContractDtaProtocolProxyStub>();
		
		#endregion
	}
}
