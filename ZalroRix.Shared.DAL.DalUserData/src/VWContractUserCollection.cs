/*
 * Collection of VWContractUser entities on top of esVWContractUserCollection, also enumerable as
 * IEnumerable<VWContractUser>. The KindOfDB constructors let DalDBManager set es.Connection before
 * loading, and LoadAll is routed through DalDBManager.LoadAllWithRetry. A nested WCF packet type
 * and implicit conversions let the collection be handed across as a packet or wrapped in a proxy
 * stub.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
    [System.ComponentModel.ToolboxItem(false)]
    [CollectionDataContractAttribute]
    [XmlType("VWContractUserCollection")]
	public class VWContractUserCollection : esVWContractUserCollection, IEnumerable<VWContractUser>
	{
		public VWContractUserCollection()
			: base()
		{
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWContractUserCollection(Core.KindOfDB kindOfDB)
			: base()
		{
            // Omitting the open mode means ReadOnlyLockFree.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWContractUserCollection(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		public override bool LoadAll()
		{
            // Passes DynamicSQL as the access type and base.LoadAll as a delegate, and returns
            // whatever LoadAllWithRetry reports.
            return Shared.DAL.DalShared.DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
		}

		#region Static Quick Access Methods
		#endregion
	
		#region Associations

		#region OneToMany
		#endregion
	
		#endregion

		#region Collection Related Methods
		#endregion

		#region implicit operator
		public static implicit operator VWContractUserCollectionProxyStub(VWContractUserCollection coll)
        {
			// A new stub is created on every conversion.
			return new VWContractUserCollectionProxyStub(coll);
        }
		#endregion

		#region VWContractUserCollectionWCFPacket
        /// <summary>
        /// KnownType lets the DataContractSerializer accept VWContractUser items inside the packet.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute]
        [System.Runtime.Serialization.KnownType(typeof(VWContractUser))]
		public class VWContractUserCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<VWContractUserCollection>
		{
			public static implicit operator VWContractUserCollection(VWContractUserCollectionWCFPacket packet)
			{
				// A null packet throws NullReferenceException here rather than giving a null
				// collection.
				return packet.Collection;
			}

			public static implicit operator VWContractUserCollectionWCFPacket(VWContractUserCollection collection)
			{
				// Wraps the same collection object in a fresh packet, so no item is copied at this
				// step.
				return new VWContractUserCollectionWCFPacket() { Collection = collection };
			}
		}
		#endregion

	}

}
