/*
 * Collection of VWLastTxPerMonth entities on top of esVWLastTxPerMonthCollection, also enumerable
 * as IEnumerable<VWLastTxPerMonth>. VWLastTxPerMonth.GetAll builds one with KindOfDB.UserData and
 * loads through its Query. The collection's own LoadAll is routed through
 * DalDBManager.LoadAllWithRetry, and a nested WCF packet type plus implicit conversions let it
 * travel as a packet or proxy stub.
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
    [XmlType("VWLastTxPerMonthCollection")]
	public class VWLastTxPerMonthCollection : esVWLastTxPerMonthCollection, IEnumerable<VWLastTxPerMonth>
	{
		public VWLastTxPerMonthCollection()
			: base()
		{
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWLastTxPerMonthCollection(Core.KindOfDB kindOfDB)
			: base()
		{
            // Open mode defaults to ReadOnlyLockFree.
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, Core.DbOpenMode.ReadOnlyLockFree);
		}

		/// <summary>
		/// Für DB-Zugriffe aus MD1/MT1/MD1-Test, MT1-Test
		/// </summary>
		public VWLastTxPerMonthCollection(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
			: base()
		{
            Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		public override bool LoadAll()
		{
            // Gives the helper DynamicSQL as the access type and base.LoadAll as the delegate, and
            // returns its result.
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
		public static implicit operator VWLastTxPerMonthCollectionProxyStub(VWLastTxPerMonthCollection coll)
        {
			// A new stub is built on every conversion.
			return new VWLastTxPerMonthCollectionProxyStub(coll);
        }
		#endregion

		#region VWLastTxPerMonthCollectionWCFPacket
        /// <summary>
        /// KnownType tells the DataContractSerializer to accept VWLastTxPerMonth items inside the
        /// packet.
        /// </summary>
        [System.Runtime.Serialization.DataContractAttribute]
        [System.Runtime.Serialization.KnownType(typeof(VWLastTxPerMonth))]
		public class VWLastTxPerMonthCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<VWLastTxPerMonthCollection>
		{
			public static implicit operator VWLastTxPerMonthCollection(VWLastTxPerMonthCollectionWCFPacket packet)
			{
				// A null packet causes a NullReferenceException here.
				return packet.Collection;
			}

			public static implicit operator VWLastTxPerMonthCollectionWCFPacket(VWLastTxPerMonthCollection collection)
			{
				// Wraps the same collection in a new packet without copying its items.
				return new VWLastTxPerMonthCollectionWCFPacket() { Collection = collection };
			}
		}
		#endregion

	}

}
