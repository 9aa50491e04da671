/*
 * Collection of VWMandator entities on top of esVWMandatorCollection, also enumerable as
 * IEnumerable<VWMandator>. The KindOfDB constructors let DalDBManager set es.Connection, and
 * LoadAll runs through DalDBManager.LoadAllWithRetry. A nested WCF packet type and implicit
 * conversions let the collection move as a packet or be wrapped in a proxy stub.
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
    [XmlType("VWMandatorCollection")]
	public class VWMandatorCollection : esVWMandatorCollection, IEnumerable<VWMandator>
	{
		public VWMandatorCollection()
			: base()
		{
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWMandatorCollection(Core.KindOfDB kindOfDB)
			: base()
		{
            // With no open mode given, the connection is ReadOnlyLockFree.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWMandatorCollection(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		public override bool LoadAll()
		{
            // DynamicSQL and the base LoadAll delegate go to the helper, and its return value is
            // passed on.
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
		public static implicit operator VWMandatorCollectionProxyStub(VWMandatorCollection coll)
        {
			// Each conversion makes a new stub.
			return new VWMandatorCollectionProxyStub(coll);
        }
		#endregion

		#region VWMandatorCollectionWCFPacket
        /// <summary>
        /// KnownType lets the DataContractSerializer accept VWMandator items in the packet.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute]
        [System.Runtime.Serialization.KnownType(typeof(VWMandator))]
		public class VWMandatorCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<VWMandatorCollection>
		{
			public static implicit operator VWMandatorCollection(VWMandatorCollectionWCFPacket packet)
			{
				// Throws NullReferenceException when the packet is null.
				return packet.Collection;
			}

			public static implicit operator VWMandatorCollectionWCFPacket(VWMandatorCollection collection)
			{
				// The packet refers to the same collection; its items are not copied.
				return new VWMandatorCollectionWCFPacket() { Collection = collection };
			}
		}
		#endregion

	}

}
