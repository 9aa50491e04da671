/*
 * Typed collection of VWCategory entities whose constructors point the connection at a chosen
 * database, in read-only mode unless a mode is given. LoadAll runs through
 * DalDBManager.LoadAllWithRetry with dynamic SQL. The collection converts implicitly to its proxy
 * stub, and to and from a WCF packet that carries it in the Collection property.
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
    [XmlType("VWCategoryCollection")]
    [ToolboxItem(false)]
    [DebuggerDisplay("Count = {Count}")]
    [CollectionDataContract]
	public class VWCategoryCollection : esVWCategoryCollection
    , IEnumerable<VWCategory>
	{
		#region Simple Constructor
		/// <summary>
		/// Sets no connection string; only the constructors below do.
		/// </summary>
		public VWCategoryCollection()
		{
		}

        public VWCategoryCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, ZalroRix.Shared.Core.DbOpenMode.Readonly);
		}

        public VWCategoryCollection(ZalroRix.Shared.Core.KindOfDB kindOfDB, ZalroRix.Shared.Core.DbOpenMode dbOpenMode) 
        {
            DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
        }
		#endregion

		#region Standard Methods

        public override bool LoadAll()
        {
            // base.LoadAll is passed as a delegate so that the retry helper runs the actual load.
            return DalDBManager.LoadAllWithRetry(this, esSqlAccessType.DynamicSQL, base.LoadAll);
        }

        #endregion        

        public static implicit operator VWCategoryCollectionProxyStub(VWCategoryCollection coll)
        {
            // Each conversion creates a new proxy stub around this collection.
            return new VWCategoryCollectionProxyStub(coll);
        }

        [DataContract, KnownType(typeof(VWCategory))]
        public class VWCategoryCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<VWCategoryCollection>
        {
            public static implicit operator VWCategoryCollection (VWCategoryCollectionWCFPacket packet)
            {
                return packet.Collection;
            }

            /// <summary>
            /// Creates a new packet around the same collection; the operator above hands back
            /// packet.Collection.
            /// </summary>
            public static implicit operator VWCategoryCollectionWCFPacket (VWCategoryCollection collection)
            {
                return new VWCategoryCollectionWCFPacket { Collection = collection };
            }
        }
	}
}
