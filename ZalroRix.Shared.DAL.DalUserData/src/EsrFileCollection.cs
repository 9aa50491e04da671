/*
 * Wraps the EsrFile table's entity collection so that its connection is chosen by database kind
 * and open mode, full loads go through a retry helper, and each added entity gets a fresh Guid
 * key. Lookups by key run only over rows already loaded in memory. Implicit conversions wrap the
 * collection in a proxy stub or in a WCF packet for transfer.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Diagnostics;
using System.ComponentModel;
using System.Linq;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using System.Collections;
using System.Data.SqlClient;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[System.Runtime.Serialization.CollectionDataContract]
	[XmlType("EsrFileCollection")]
	public class EsrFileCollection : esEsrFileCollection, IEnumerable<EsrFile>
	{
		public EsrFileCollection()
		{
			
		}

		#region Constructors
		/// <summary>
		/// Opens read-only by default; the two-argument overload lets callers ask for another mode,
		/// such as ReadWrite before saving.
		/// </summary>
		public EsrFileCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly);
		}

		public EsrFileCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}
		#endregion
		
		public override bool LoadAll()
		{	
			// base.LoadAll is passed as a delegate so the retry helper can call it again.
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}

		public override EsrFile AddNew()
		{
			EsrFile entity = base.AddNew();

			// The key is assigned on the client, so a new entity has its id before Save runs.
			entity.EsrFileId = System.Guid.NewGuid();

			return entity;
		}
		
		#region Collection Property Indexers

        public EsrFile FindByPrimaryKey(System.Guid esrFileId)
        {
            // No query is sent; SingleOrDefault returns null when nothing matches and throws if
            // two loaded entities share the key.
            return this.SingleOrDefault(e => e.EsrFileId == esrFileId);
        }		

		#endregion
		
		#region Casting Operator
		
		public static implicit operator EsrFileCollectionProxyStub(EsrFileCollection coll)
		{
			return new EsrFileCollectionProxyStub(coll);
		}
		#endregion
		
		[System.Runtime.Serialization.DataContractAttribute(Namespace = EsrFileCollectionProxyStub.Library)]
		[System.Runtime.Serialization.KnownType(typeof(EsrFile))]
		public class EsrFileCollectionWCFPacket : EntitySpaces.Core.esCollectionWCFPacket<EsrFileCollection>
		{
			/// <summary>
			/// Converting back hands out the packet's own Collection.
			/// </summary>
			public static implicit operator EsrFileCollection(EsrFileCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			public static implicit operator EsrFileCollectionWCFPacket(EsrFileCollection collection)
			{
				return new EsrFileCollectionWCFPacket { Collection = collection };
			}
		}
		
	}
}
