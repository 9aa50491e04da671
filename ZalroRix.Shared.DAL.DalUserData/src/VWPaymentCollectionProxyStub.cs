namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Collection proxy stub class for VWPayment. Purpose: For supporting serialization of the collection.
	/// </summary>
	[System.Serializable()]
	[System.Xml.Serialization.XmlType(TypeName = "VWPaymentCollectionProxyStub")]
	public class VWPaymentCollectionProxyStub
	{
		/// <summary>
		/// Used internally by EntitySpaces, do not use.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		private VWPaymentCollection _coll;

		/// <summary>
		/// Used internally by EntitySpaces, do not use.
		/// </summary>
		public System.Collections.Generic.List<VWPaymentProxyStub> Collection = new System.Collections.Generic.List<VWPaymentProxyStub>();

		/// <summary>
		/// Called internally by EntitySpaces.
		/// DTO for <see cref="VWPaymentCollection"/>
		/// </summary>
		/// <remarks>Used internally for serialization.</remarks>
		protected VWPaymentCollectionProxyStub()
		{
		}

		/// <summary>
		/// Called internally by EntitySpaces.
		/// DTO for <see cref="VWPaymentCollection"/>
		/// </summary>
		/// <remarks>
		/// This overloaded constructor will copy all rows
		/// Used internally for serialization.
		/// </remarks>
		/// <param name="coll">An DTO for <see cref="VWPaymentCollection"/></param>
		public VWPaymentCollectionProxyStub(EntitySpaces.Core.esEntityCollection<VWPayment> coll)
			: this(coll, false, false)
		{
		}

		/// <summary>
		/// Called internally by EntitySpaces.
		/// DTO for <see cref="VWPaymentCollection"/>
		/// </summary>
		/// <remarks>
		/// This overloaded constructor will copy all dirty rows (if specified)
		/// Used internally for serialization.
		/// </remarks>
		/// <param name="coll">An DTO for <see cref="VWPaymentCollection"/></param>
		/// <param name="dirtyRowsOnly">True if only "dirty" rows should be serialized</param>
		public VWPaymentCollectionProxyStub(EntitySpaces.Core.esEntityCollection<VWPayment> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
		}

		/// <summary>
		/// Called internally by EntitySpaces.
		/// You probably don't want to use this.
		/// No constrains are placed on the passed collection.
		/// </summary>
		/// <returns>A <see cref="VWPaymentCollection"/> object.</returns>
		public static implicit operator VWPaymentCollection(VWPaymentCollectionProxyStub proxyStubCollection)
		{
			// Delegates to GetCollection, so repeated conversions of the same stub return one
			// shared, cached collection.
			return proxyStubCollection.GetCollection();
		}

		/// <summary>
		/// Used internally, do not use.
		/// </summary>
		/// <returns>Returns the type for VWPayment.</returns>
		public System.Type GetEntityType()
		{
			return typeof(VWPayment);
		}

		/// <summary>
		/// Called internally by EntitySpaces.
		/// DTO for <see cref="VWPaymentCollection"/>
		/// </summary>
		/// <remarks>
		/// This overloaded constructor will copy all dirty rows (if specified) and will use only the specified columns (if specified)
		/// Used internally for serialization.
		/// </remarks>
		/// <param name="coll">An DTO for <see cref="VWPaymentCollection"/></param>
		/// <param name="dirtyRowsOnly">True if only "dirty" rows should be serialized</param>
		/// <param name="dirtyColumnsOnly">True if only "dirty" columns should be serialized</param>
		public VWPaymentCollectionProxyStub(EntitySpaces.Core.esEntityCollection<VWPayment> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			foreach (VWPayment entity in coll)
			{
				// Rows in any other state, such as Deleted or Detached, are skipped here; deleted
				// rows come only from DeletedEntities below.
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
							Collection.Add(new VWPaymentProxyStub(entity, dirtyColumnsOnly));
						// Unchanged rows are dropped only when dirtyRowsOnly is set; Added and
						// Modified rows are always written.
						break;
					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
						Collection.Add(new VWPaymentProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			// Deleted rows are added whatever dirtyRowsOnly says, so that receivers still learn of
			// deletions; they come last, after all live rows.
			if (coll.es.DeletedEntities != null)
			{
				foreach (VWPayment entity in coll.es.DeletedEntities)
				{
					Collection.Add(new VWPaymentProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		/// <summary>
		/// Called internally, converts the DTO to the actual collection, do not use.
		/// </summary>
		/// <returns>A <see cref="VWPaymentCollection"/> object.</returns>
		public VWPaymentCollection GetCollection()
		{
			// Built once from Collection; stubs added to Collection after the first call are not
			// seen by later calls.
			if (this._coll == null)
			{
				this._coll = new VWPaymentCollection();
				foreach (VWPaymentProxyStub stub in Collection)
				{
					// Attaches each stub's own entity rather than a copy, so the collection shares
					// entities with the stubs, and its row states come from the restored
					// esRowState values.
					this._coll.AttachEntity(stub.Entity);
				}
			}
			return this._coll;
		}
	}
}
