namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Diagnostics;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Xml.Schema;
	using System.Xml.Serialization;
	using System.Runtime.Serialization;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;
	using EntitySpaces.Core;
	
	
	[Serializable]
	[System.ComponentModel.ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("MandatorContractCollection")]
	public class MandatorContractCollection : esMandatorContractCollection, IEnumerable<MandatorContract>
	{
		#region Static Quick Accessors
		/// <summary>
		/// Used to quickly load the default instance of MandatorContractCollection.
		/// </summary>
		public MandatorContractCollection() : base() 
		{
		}

		/// <summary>
		/// Used to quickly load the default instance of MandatorContractCollection
		/// with the option of specifying a KindOfDB to query.
		/// </summary>
		/// <param name="kindOfDB">The kind of DB to query the userdata.</param>
		public MandatorContractCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
		{
			// Read-only by default; saving requires the constructor that takes a DbOpenMode.
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.ReadOnly);
		}

		/// <summary>
		/// Used to quickly load the default instance of MandatorContractCollection
		/// with the option of specifying a KindOfDBOpenMode to query.
		/// </summary>
		/// <param name="kindOfDB">The kind of DB to query the userdata.</param>
		///  <param name="dbOpenMode">Is it readonly or read/write.</param>
		public MandatorContractCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		
		#endregion

		#region Custom Loading Methods
		public override bool LoadAll()
		{
			// The base loader is passed in so each retry runs the real load instead of recursing
			// into this override.
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}
		#endregion

		#region FindByPrimaryKey Helper
		/// <summary>
		/// Matches on both key columns within the loaded rows only; it returns null on no match and
		/// throws if the loaded rows hold the pair twice.
		/// </summary>
		public MandatorContract FindByPrimaryKey(int mandatorId, int contractId)
		{
			return this.SingleOrDefault(e => e.MandatorId == mandatorId && e.ContractId == contractId);
		}
		#endregion

		#region Proxy Stub Operator
		/// <summary>
		/// Used internally for Serialization of Collections
		/// </summary>
		public static implicit operator MandatorContractCollectionProxyStub(MandatorContractCollection coll)
		{
			return new MandatorContractCollectionProxyStub(coll);
		}
		#endregion
		#region WCF Custom Data Class
		[DataContract]
		[KnownType(typeof(MandatorContract))]
		public class MandatorContractCollectionWCFPacket : esCollectionWCFPacket<MandatorContractCollection>
		{
			#region Operator Overloads
			public static implicit operator MandatorContractCollection(MandatorContractCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			/// <summary>
			/// Wraps the collection without copying it, so later changes to the collection show in
			/// the packet.
			/// </summary>
			public static implicit operator MandatorContractCollectionWCFPacket(MandatorContractCollection collection)
			{
				return new MandatorContractCollectionWCFPacket { Collection = collection };
			}
			#endregion
		}
		#endregion
	}
	
}
