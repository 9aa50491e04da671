/*
 * Typed collection of VWCategoryRoule entities. Its constructors set the connection for a chosen
 * database, in read-only mode unless a mode is passed. LoadAll goes through
 * DalDBManager.LoadAllWithRetry with dynamic SQL and base.LoadAll as the operation. Implicit
 * operators wrap the collection in a proxy stub or in a WCF packet, and unwrap a packet back
 * through its Collection property.
 */
using System;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;

using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{	
	[Serializable]
    [XmlType("VWCategoryRouleCollection")]
    [ToolboxItem(false)]
    [DebuggerDisplay("Count = {Count}")]
    [CollectionDataContract]
	public class VWCategoryRouleCollection : esVWCategoryRouleCollection
    , IEnumerable<VWCategoryRoule>
	{
		#region Simple Constructor
		/// <summary>
		/// Sets no connection string; only the constructors taking a database kind do.
		/// </summary>
		public VWCategoryRouleCollection()
		{
		}

        public VWCategoryRouleCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.Readonly);
		}

        public VWCategoryRouleCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }
		#endregion

		#region Standard Methods

        public override bool LoadAll()
        {
            // Hands base.LoadAll to the retry helper as a delegate, so the helper performs the
            // actual load.
            return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
        }

        #endregion        

        public static implicit operator VWCategoryRouleCollectionProxyStub(VWCategoryRouleCollection coll)
        {
            // Each conversion creates a new proxy stub around this collection.
            return new VWCategoryRouleCollectionProxyStub(coll);
        }

        [DataContract, KnownType(typeof(VWCategoryRoule))]
        public class VWCategoryRouleCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<VWCategoryRouleCollection>
        {
            public static implicit operator VWCategoryRouleCollection (VWCategoryRouleCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            public static implicit operator VWCategoryRouleCollectionWCFPacket (VWCategoryRouleCollection collection)
            {
                // Creates a new packet that carries the same collection; the operator above
                // returns packet.Collection.
                return new VWCategoryRouleCollectionWCFPacket { Collection = collection };
            }
        }
	}
}
