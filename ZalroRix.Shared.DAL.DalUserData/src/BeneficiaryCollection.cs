/*
 * Wraps a collection of Beneficiary rows. Loads go through DalDBManager's retry helper, and the
 * connection is configured from a KindOfDB and an open mode. Each row added in memory gets a fresh
 * Guid key before it is saved, and key lookups scan only the rows already loaded. A nested packet
 * type and implicit conversions let the collection travel as a WCF packet or be handed to a proxy
 * stub.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;
    using System.Linq;

	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[System.Xml.Serialization.XmlType("BeneficiaryCollection")]
	public class BeneficiaryCollection : esBeneficiaryCollection, IEnumerable<Beneficiary>
	{
		#region Convenience Methods
		
		#region Loading Methods - With Retry
		/// <summary>
		/// Hands base.LoadAll as a delegate to LoadAllWithRetry, which decides when to invoke it;
		/// the result is whatever that helper returns.
		/// </summary>
		public override bool LoadAll()
		{
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}
		#endregion
		#endregion	
		#region Constructors
		public BeneficiaryCollection()
		{
		}
        /// <summary>
        /// Defaults to a read-only connection; use the other overload when rows will be saved.
        /// </summary>
        public BeneficiaryCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);
        }
        public BeneficiaryCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }
		#endregion

		#region IEnumerable<Beneficiary> Members
        /// <summary>
        /// Assigns a new Guid as BeneficiaryID right after the row is created, so new rows carry
        /// their key before Save.
        /// </summary>
        public override Beneficiary AddNew()
        {
            var beneficiary = base.AddNew();
            beneficiary.BeneficiaryID = Guid.NewGuid();

            return beneficiary;
        }
		#endregion

        /// <summary>
        /// Searches the loaded rows in memory, not the database: returns null when no row matches
        /// and throws, as SingleOrDefault does, if more than one matches.
        /// </summary>
        public Beneficiary FindByPrimaryKey(Guid beneficiaryID)
        {
            return this.SingleOrDefault(e => e.BeneficiaryID == beneficiaryID);
        }
		
		#region Static Quick Access Methods
	
		#endregion

		#region Overrides		
	
		#endregion

		#region Static Convenience WCF Packet
		[DataContract]
		[KnownType(typeof(Beneficiary))]
		public class BeneficiaryCollectionWCFPacket : esCollectionWCFPacket<BeneficiaryCollection>
		{
			public static implicit operator BeneficiaryCollection(BeneficiaryCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator BeneficiaryCollectionWCFPacket(BeneficiaryCollection collection)
			{
				return new BeneficiaryCollectionWCFPacket { Collection = collection };
			}
		}
		#endregion		

		#region Static Cross Mapping Implicit Operator
		/// <summary>
		/// Allows a cross mapping between a Server Side BeneficiaryCollection  
		/// and a Proxy Side BeneficiaryCollectionProxyStub for seamless transparent 
		/// cross AppDomain communications.
		/// </summary>
        public static implicit operator BeneficiaryCollectionProxyStub(BeneficiaryCollection coll)
		{
            return new BeneficiaryCollectionProxyStub(coll);
		}
		#endregion
	}
}
