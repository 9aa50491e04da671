/*
 * Packs a set of Contract entities into a serializable list of ContractProxyStub wrappers, and
 * turns that list back into a ContractCollection when asked. The three-argument constructor walks
 * the live entities, filters them by row state, and then appends the deleted ones. GetCollection
 * later attaches each wrapped entity to a new collection.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using System.Data.SqlTypes;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "ContractCollectionProxyStub")]
	public class ContractCollectionProxyStub
	{
		#region Constructors
		
		protected ContractCollectionProxyStub() {}

		public ContractCollectionProxyStub(esEntityCollection<Contract> coll) : this(coll, false, false)
		{ 
		}	

		public ContractCollectionProxyStub(esEntityCollection<Contract> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{ 
		}	

	    public static implicit operator ContractCollection(ContractCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		#endregion

		#region GetEntityType
		
		public Type GetEntityType()
		{
			return typeof(Contract);
		}
		
		#endregion
		
		#region Constructors

		/// <summary>
		/// Unchanged rows are kept only when dirtyRowsOnly is false, Added and Modified rows are
		/// always kept, and any other row state met in the loop is skipped. For example, with
		/// dirtyRowsOnly true, two unchanged contracts and one modified contract give one stub,
		/// plus one stub for each deleted entity.
		/// </summary>
		public ContractCollectionProxyStub(esEntityCollection<Contract> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach(Contract entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new ContractProxyStub(entity, dirtyColumnsOnly));
						}
							
						break;
					
					case esDataRowState.Added:
					case esDataRowState.Modified:
						
						this.Collection.Add(new ContractProxyStub(entity, dirtyColumnsOnly));
						
						break;
				}
			}
			
			if (coll.es.DeletedEntities != null)
			{
				foreach(Contract entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new ContractProxyStub(entity, dirtyColumnsOnly));

				}
			}

		}

		#endregion
		
		[NonSerialized]
		[XmlIgnore]
		private ContractCollection _coll;
		
		public List<ContractProxyStub> Collection = new List<ContractProxyStub>();
		
		/// <summary>
		/// Builds the collection once and caches it. Because _coll is not serialized, a received
		/// stub rebuilds it from Collection on the first call.
		/// </summary>
		public ContractCollection GetCollection()
		{
			if (_coll == null)
			{
				_coll = new ContractCollection();
				
				foreach (ContractProxyStub entityStub in this.Collection)
				{
					_coll.AttachEntity(entityStub.Entity);
				}
			}
			
			return _coll;
		}
	}
}
