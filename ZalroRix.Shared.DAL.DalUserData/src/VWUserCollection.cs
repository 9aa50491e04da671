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
	[XmlType("VWUserCollection")]
	[CollectionDataContract]
	public partial class VWUserCollection : esVWUserCollection, IEnumerable<VWUser>
	{
		
		#region Constructors

		public VWUserCollection()
		{
		}

		/// <summary>
		/// Sets the database before loading.
		/// </summary>
		public VWUserCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}
		
		public VWUserCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
	
		#endregion
        		
        #region LoadAll
        /// <summary>
        /// Loads all rows, retrying base.LoadAll on failure.
        /// </summary>
        public override bool LoadAll()
		{
		    return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
		}

		#endregion
		
		#region Implicit Casts
    
        /// <summary>
        /// Used by the C# 'implicit' keyword to define a custom cast from a VWUserCollection
		/// object to an ProxyStub object that can be exposed over a Proxy.
        /// </summary>
        public static implicit operator VWUserCollectionProxyStub(VWUserCollection coll)
        {
            // Wraps the collection in a stub for the proxy interface.
            return new VWUserCollectionProxyStub(coll);
        }
        
        #region VWUserCollectionWCFPacket Class
		/// <summary>
		/// Used by the DataFactory to push and pull data collections over the WCF proxy interface. 
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWUser))]
		public class VWUserCollectionWCFPacket : esCollectionWCFPacket<VWUserCollection>
		{
			/// <summary>
			/// A null packet throws when Collection is read.
			/// </summary>
			public static implicit operator VWUserCollection(VWUserCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			public static implicit operator VWUserCollectionWCFPacket(VWUserCollection collection)
			{
				// Wraps the collection by reference.
				return new VWUserCollection.VWUserCollectionWCFPacket{Collection = collection};
			}
		}
		#endregion
			

		#endregion
	}
}
