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
	[XmlType("VWSummeWaehrungCollection")]
	[CollectionDataContract]
	public partial class VWSummeWaehrungCollection : esVWSummeWaehrungCollection, IEnumerable<VWSummeWaehrung>
	{
		
		#region Constructors

		/// <summary>
		/// Parameterless constructor for serializers and binding.
		/// </summary>
		public VWSummeWaehrungCollection()
		{
		}

		/// <summary>
		/// Sets the database before any load; without it the default connection is used.
		/// </summary>
		public VWSummeWaehrungCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}
		
		public VWSummeWaehrungCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
	
		#endregion
        		
        #region LoadAll
        /// <summary>
        /// All rows load through the retry helper with dynamic SQL, repeating base.LoadAll on
        /// failure.
        /// </summary>
        public override bool LoadAll()
		{
		    return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
		}

		#endregion
		
		#region Implicit Casts
    
        /// <summary>
        /// Used by the C# 'implicit' keyword to define a custom cast from a VWSummeWaehrungCollection
		/// object to an ProxyStub object that can be exposed over a Proxy.
        /// </summary>
        public static implicit operator VWSummeWaehrungCollectionProxyStub(VWSummeWaehrungCollection coll)
        {
            // Wraps the collection in a stub for the proxy interface.
            return new VWSummeWaehrungCollectionProxyStub(coll);
        }
        
        #region VWSummeWaehrungCollectionWCFPacket Class
		/// <summary>
		/// Used by the DataFactory to push and pull data collections over the WCF proxy interface. 
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWSummeWaehrung))]
		public class VWSummeWaehrungCollectionWCFPacket : esCollectionWCFPacket<VWSummeWaehrungCollection>
		{
			/// <summary>
			/// Reads Collection directly, so a null packet throws.
			/// </summary>
			public static implicit operator VWSummeWaehrungCollection(VWSummeWaehrungCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			public static implicit operator VWSummeWaehrungCollectionWCFPacket(VWSummeWaehrungCollection collection)
			{
				// The packet references the given collection without copying it.
				return new VWSummeWaehrungCollection.VWSummeWaehrungCollectionWCFPacket{Collection = collection};
			}
		}
		#endregion
			

		#endregion
	}
}
