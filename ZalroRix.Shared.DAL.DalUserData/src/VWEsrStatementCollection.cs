/*
 * Collection of VWEsrStatement entities on top of esVWEsrStatementCollection, also enumerable as
 * IEnumerable<VWEsrStatement>. The KindOfDB constructors set es.Connection through DalDBManager,
 * and LoadAll goes through DalDBManager.LoadAllWithRetry. A nested WCF packet type and implicit
 * conversions let the collection move as a packet or a proxy stub.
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
    [XmlType("VWEsrStatementCollection")]
	public class VWEsrStatementCollection : esVWEsrStatementCollection, IEnumerable<VWEsrStatement>
	{
		public VWEsrStatementCollection()
			: base()
		{
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWEsrStatementCollection(Core.KindOfDB kindOfDB)
			: base()
		{
            // Without an explicit open mode the connection is ReadOnlyLockFree.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWEsrStatementCollection(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		public override bool LoadAll()
		{
            // DynamicSQL is the access type handed to the helper together with base.LoadAll, and
            // the helper's return value is passed back.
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
		public static implicit operator VWEsrStatementCollectionProxyStub(VWEsrStatementCollection coll)
        {
			// Every conversion builds a new stub around the collection.
			return new VWEsrStatementCollectionProxyStub(coll);
        }
		#endregion

		#region VWEsrStatementCollectionWCFPacket
        /// <summary>
        /// The KnownType entry lets the DataContractSerializer recognise VWEsrStatement items in
        /// the packet.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute]
        [System.Runtime.Serialization.KnownType(typeof(VWEsrStatement))]
		public class VWEsrStatementCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<VWEsrStatementCollection>
		{
			public static implicit operator VWEsrStatementCollection(VWEsrStatementCollectionWCFPacket packet)
			{
				// Throws NullReferenceException for a null packet.
				return packet.Collection;
			}

			public static implicit operator VWEsrStatementCollectionWCFPacket(VWEsrStatementCollection collection)
			{
				// The packet holds the same collection object; nothing is copied here.
				return new VWEsrStatementCollectionWCFPacket() { Collection = collection };
			}
		}
		#endregion

	}

}
