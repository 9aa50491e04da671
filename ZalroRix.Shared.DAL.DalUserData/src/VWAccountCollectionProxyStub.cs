/*
 * Turns an EntitySpaces collection of VWAccount into a serializable list of VWAccountProxyStub
 * objects, and back again. The three-argument constructor chooses which rows become stubs and
 * passes dirtyColumnsOnly to each one. GetCollection, which the implicit conversion also uses,
 * builds a VWAccountCollection once from the stubs' entities and then keeps it.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region ProxyStubCollection Classes

	[Serializable]
	[XmlType("VWAccountCollectionProxyStub")]
	public class VWAccountCollectionProxyStub
	{
		/// <summary>
		/// Filled by GetCollection and not serialized, so a deserialized stub builds it again on
		/// first use.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private VWAccountCollection _coll;
		
		/// <summary>
		/// Public field so serializers write and read the stubs; live rows come first, then deleted
		/// ones.
		/// </summary>
		public List<VWAccountProxyStub> Collection = new List<VWAccountProxyStub>();

		#region Constructors
		
		protected VWAccountCollectionProxyStub()
		{
		}
		
		public VWAccountCollectionProxyStub(esEntityCollection<VWAccount> coll)
			: this(coll, false, false)
		{
		}		
		
		public VWAccountCollectionProxyStub(esEntityCollection<VWAccount> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}
		
		#endregion
		
		#region Conversion Operators
		
		public static implicit operator VWAccountCollection(VWAccountCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		#endregion

		#region Type Callback
		
		public Type GetEntityType()
		{
			return typeof(VWAccount);
		}
		
		#endregion

		/// <summary>
		/// Example: for Unchanged, Added and Modified rows plus one deleted entity, dirtyRowsOnly
		/// true gives three stubs (Added, Modified, deleted), and false gives all four.
		/// </summary>
		public VWAccountCollectionProxyStub(esEntityCollection<VWAccount> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (VWAccount entity in coll)
			{
				// Rows in any other state get no stub here; deleted entities come from
				// DeletedEntities below.
				switch (entity.RowState)
				{
					case esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
						{
							this.Collection.Add(new VWAccountProxyStub(entity, dirtyColumnsOnly));
						}
						break;
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new VWAccountProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}
			
			if (coll.es.DeletedEntities != null)
			{
				foreach (VWAccount entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWAccountProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}
		
		/// <summary>
		/// Changes made to Collection after the first call do not show in the returned collection.
		/// </summary>
		public VWAccountCollection GetCollection()
		{
            if (_coll == null)
            {
                _coll = new VWAccountCollection();
                
                foreach (VWAccountProxyStub coll in this.Collection)
                {
                    _coll.AttachEntity(coll.Entity);
                }
            }
            
			return _coll;
		}
	}

	#endregion
}
