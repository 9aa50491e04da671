/*
 * Entity and collection classes for the VWContract view, each of which can be bound through
 * DalDBManager.SetConnectionString to a database chosen by KindOfDB. Saving goes through
 * DalDBManager.SaveEntityWithRetry under the RetryOperations flag, and LoadAll goes through
 * LoadAllWithRetry. LoadAllRelevant narrows the collection by bank connection type. Implicit
 * operators convert entities and collections to proxy stubs, and convert the collection to and
 * from a WCF packet.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Data.OleDb;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Diagnostics;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'VWContract' view
	/// </summary>

	[Serializable]
	[XmlType("VWContract")]
	[DataContract]
	[DebuggerDisplay("Data = {Debug}")]
	public class VWContract : esVWContract
	{
		/// <summary>
		/// Read by Save: true wraps saving in SaveEntityWithRetry, and false calls base.Save.
		/// </summary>
		public bool RetryOperations = true;

		public VWContract()
		{
		}

		/// <summary>
		/// Sets this entity's connection to the KindOfDB database before any load or save.
		/// </summary>
		public VWContract(KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

		public VWContract(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug { get { return base.Debug; } }

		public virtual void AddNew()
		{
		}

		public override EntitySpaces.Core.esEntity CreateInstance()
		{
			return new VWContract();
		}

		/// <summary>
		/// RetryOperations is false only while SaveEntityWithRetry runs, so a Save on this entity
		/// from inside that helper uses base.Save directly. The finally block sets it back to true
		/// even if the helper throws.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		public static implicit operator VWContractProxyStub(VWContract entity)
		{
			return new VWContractProxyStub(entity);
		}
	}

	[Serializable]
	[XmlType("VWContractCollection")]
	[CollectionDataContract]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	public class VWContractCollection : esVWContractCollection, IEnumerable<VWContract>
	{
        /// <summary>
        /// Loads only contracts with no bank connection type or type "VALNEREL". It uses a new query
        /// bound to ePlug4_4 regardless of the connection this collection was built with.
        /// </summary>
        public bool LoadAllRelevant()
        {
            var x = new VWContractQuery(ZalroRix.Shared.Core.KindOfDB.ePlug4_4);
            // The two conditions are joined by Or, so a row passes if either one holds.
            x.Where(x.Or(x.BankConnectionTypeName.IsNull(), x.BankConnectionTypeName.Equal("VALNEREL")));

            return this.Load(x);
        }

		public VWContractCollection()
		{
		}

		public VWContractCollection(KindOfDB kindOfDB)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}

		public VWContractCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			ZalroRix.Shared.DAL.DalShared.DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Passes base.LoadAll as the operation for LoadAllWithRetry to run, with dynamic SQL as
		/// the access type.
		/// </summary>
		public override bool LoadAll()
		{
			return ZalroRix.Shared.DAL.DalShared.DalDBManager.LoadAllWithRetry(this, EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL, base.LoadAll);
		}

		public static implicit operator VWContractCollectionProxyStub(VWContractCollection coll)
		{
			return new VWContractCollectionProxyStub(coll);
		}

		[DataContract]
		[KnownType(typeof(VWContract))]
		public class VWContractCollectionWCFPacket : esCollectionWCFPacket<VWContractCollection>
		{
			/// <summary>
			/// Returns the collection held by the packet; the reverse operator wraps a collection
			/// in a new packet.
			/// </summary>
			public static implicit operator VWContractCollection(VWContractCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator VWContractCollectionWCFPacket(VWContractCollection collection)
			{
				var result = new VWContractCollectionWCFPacket();
				result.Collection = collection;
				return result;
			}
		}
	}
}
