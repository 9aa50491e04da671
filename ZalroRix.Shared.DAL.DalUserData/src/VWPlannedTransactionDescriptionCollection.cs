/*
 * Collection of VWPlannedTransactionDescription entities that picks its database connection at
 * construction and loads through DalDBManager. The constructors taking KindOfDB (and optionally
 * DbOpenMode) point es.Connection at that database before any load; the parameterless one leaves
 * the connection as the base class sets it. LoadAll hands the base loader to DalDBManager, and
 * conversion operators wrap the collection in a proxy stub or a WCF packet.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Runtime.Serialization;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("VWPlannedTransactionDescriptionCollection")]
	public partial class VWPlannedTransactionDescriptionCollection : esVWPlannedTransactionDescriptionCollection, IEnumerable<VWPlannedTransactionDescription>
	{
				public VWPlannedTransactionDescriptionCollection()
		{
		}

		public VWPlannedTransactionDescriptionCollection(KindOfDB kindOfDB)
		{
			// Runs during construction, so later loads on this collection use the connection
			// chosen here.
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}
		public VWPlannedTransactionDescriptionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		public override bool LoadAll()
		{
			// base.LoadAll goes in as a delegate with dynamic SQL access, so DalDBManager decides
			// when the base load runs, and its return value is the result.
			return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
		}
				/// <summary>
		/// Implicit internal proxy class conversion operator
		/// </summary>
		/// <param name="coll">The collection the convert</param>
		/// <returns>Returns a VWPlannedTransactionDescriptionCollectionProxyStub</returns>
		public static implicit operator VWPlannedTransactionDescriptionCollectionProxyStub(VWPlannedTransactionDescriptionCollection coll)
		{
			return new VWPlannedTransactionDescriptionCollectionProxyStub(coll);
		}

		#region VWPlannedTransactionDescriptionCollectionWCFPacket Class
		/// <summary>
		/// Used by the DataFactory to push and pull data collections over the WCF proxy interface. 
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWPlannedTransactionDescription))]
		public class VWPlannedTransactionDescriptionCollectionWCFPacket : esCollectionWCFPacket<VWPlannedTransactionDescriptionCollection>
		{
			public static implicit operator VWPlannedTransactionDescriptionCollection(VWPlannedTransactionDescriptionCollectionWCFPacket packet)
			{
				// Hands back the packet's Collection as it is, so a packet whose Collection was
				// never set converts to null.
				return packet.Collection;
			}
			
			public static implicit operator VWPlannedTransactionDescriptionCollectionWCFPacket(VWPlannedTransactionDescriptionCollection collection)
			{
				return new VWPlannedTransactionDescriptionCollection.VWPlannedTransactionDescriptionCollectionWCFPacket{Collection = collection};
			}
		}
		#endregion
			
	}
}
