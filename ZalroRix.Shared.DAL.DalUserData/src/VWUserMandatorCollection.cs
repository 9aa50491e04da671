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
	[XmlType("VWUserMandatorCollection")]
	[CollectionDataContract]
	public partial class VWUserMandatorCollection : esVWUserMandatorCollection, IEnumerable<VWUserMandator>
	{
		
		#region Constructors

		public VWUserMandatorCollection()
		{
		}

		/// <summary>
		/// Sets the database before loading.
		/// </summary>
		public VWUserMandatorCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
		}
		
		public VWUserMandatorCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
	
		#endregion
        		
        #region LoadAll
        /// <summary>
        /// Retries base.LoadAll with dynamic SQL.
        /// </summary>
        public override bool LoadAll()
		{
		    return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
		}

		#endregion
		
		#region Implicit Casts
    
        /// <summary>
        /// Used by the C# 'implicit' keyword to define a custom cast from a VWUserMandatorCollection
		/// object to an ProxyStub object that can be exposed over a Proxy.
        /// </summary>
        public static implicit operator VWUserMandatorCollectionProxyStub(VWUserMandatorCollection coll)
        {
            // Wraps the collection in a stub for the proxy interface.
            return new VWUserMandatorCollectionProxyStub(coll);
        }
        
        #region VWUserMandatorCollectionWCFPacket Class
		/// <summary>
		/// Used by the DataFactory to push and pull data collections over the WCF proxy interface. 
		/// </summary>
		[DataContract]
		[KnownType(typeof(VWUserMandator))]
		public class VWUserMandatorCollectionWCFPacket : esCollectionWCFPacket<VWUserMandatorCollection>
		{
			/// <summary>
			/// A null packet throws here.
			/// </summary>
			public static implicit operator VWUserMandatorCollection(VWUserMandatorCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			public static implicit operator VWUserMandatorCollectionWCFPacket(VWUserMandatorCollection collection)
			{
				// References the collection without copying.
				return new VWUserMandatorCollection.VWUserMandatorCollectionWCFPacket{Collection = collection};
			}
		}
		#endregion
			

		#endregion
	}
}
