namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serves as a wrapper class for VWEsrStatementCollection.
	/// It should be used for serialization purposes only.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "VWEsrStatementCollectionProxyStub")]
	public class VWEsrStatementCollectionProxyStub
	{	
		/// <summary>
		/// Parameterless constructor exists for the XML serializer to create instances.
		/// </summary>
		protected VWEsrStatementCollectionProxyStub()
		{	
		}
		
		/// <summary>
		/// Default: include all rows and all columns.
		/// </summary>
		public VWEsrStatementCollectionProxyStub(EntitySpaces.Core.esEntityCollection<VWEsrStatement> coll) : 
			this(coll, false, false) 
		{
		}
		
		public VWEsrStatementCollectionProxyStub(EntitySpaces.Core.esEntityCollection<VWEsrStatement> coll, 
													bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false) 
		{
		}

		public static implicit operator VWEsrStatementCollection(VWEsrStatementCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}	
	
		// The collection that is serialized/deserialized
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWEsrStatementCollection _coll;
		
		public System.Type GetEntityType()
		{
			return typeof(VWEsrStatement);
		}
	
		/// <summary>
		/// The collection is associated with the proxy stub. Each item in the
		/// Collection is proxied so that it doesn't have to Pass XmlIgnore
		/// through 100 classes in the inheritance chain. 
		/// </summary> 
		public System.Collections.Generic.List<VWEsrStatementProxyStub> Collection = new System.Collections.Generic.List<VWEsrStatementProxyStub>();

		public VWEsrStatementCollectionProxyStub(EntitySpaces.Core.esEntityCollection<VWEsrStatement > coll,
													bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Added and Modified rows are always sent; Unchanged rows only when dirtyRowsOnly is
			// false; any other state is skipped.
			foreach (VWEsrStatement entity in coll)
			{
				switch(entity.RowState)
				{
					default: 
						continue;
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						this.Collection.Add(new VWEsrStatementProxyStub(entity, dirtyColumnsOnly));
						continue;
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:		
						if(!dirtyRowsOnly) this.Collection.Add(new VWEsrStatementProxyStub(entity, dirtyColumnsOnly));
						break;
				}	
			}

			// Deleted records are kept in a separate list and would otherwise be lost; they are
			// appended after the live rows.
			if (coll.es.DeletedEntities != null)
			{
				// Add the deleted entities
				foreach (VWEsrStatement entity in coll.es.DeletedEntities)
				{
					this.Collection.Add(new VWEsrStatementProxyStub(entity, dirtyColumnsOnly));
				}
			}			
		}
	
		/// <summary>
		/// Built once and cached, so changes made to Collection after the first call are not
		/// reflected.
		/// </summary>
		public VWEsrStatementCollection GetCollection()
		{
			if(this._coll == null)
			{
				this._coll = new VWEsrStatementCollection();
				
				foreach(VWEsrStatementProxyStub proxy in this.Collection)
				{
					this._coll.AttachEntity(proxy.Entity);
				}	
			}
	
			return this._coll;		
		}
        
	}
}
