using System;
using System.Data.Common;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core;


using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using System.Linq;
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'CategoryRoule' table
	/// </summary>
	[Serializable]
	[ToolboxItem(false)]
	[CollectionDataContract]
	[DebuggerDisplay("Count = {Count}")]
	[XmlType("CategoryRouleCollection")]
	public class CategoryRouleCollection : esCategoryRouleCollection, IEnumerable<CategoryRoule>
	{
		public CategoryRouleCollection() : base() { }
		public CategoryRouleCollection(KindOfDB kindOfDB) : base()
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB);
		}
		public CategoryRouleCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode) : base()
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

        /// <summary>
        /// Loads all of the records in the database for this object.
        /// </summary>
        public override bool LoadAll()
        {
            // Loading goes through the retry helper with base.LoadAll as the operation to repeat.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public override CategoryRoule AddNew()
        {
            CategoryRoule entity = base.AddNew();
            // Each new rule gets a fresh Guid key at once. Unlike the entity constructors, this
            // does not set MandatorId.
            entity.CategoryRouleId = Guid.NewGuid();

            return entity;
        }	

        /// <summary>
        /// Finds the entity with the given primary key in this collection.
        /// </summary>
        public CategoryRoule FindByPrimaryKey(System.Guid categoryRouleId)
        {
            // Returns null when no rule matches and throws if two rules in memory share the same
            // key.
            return this.SingleOrDefault(e => e.CategoryRouleId == categoryRouleId);
        }

		#region Proxy Stub Operator
        
		/// <summary>
		/// Performs an implicit conversion from <see cref="CategoryRouleCollection"/>
		/// to <see cref="CategoryRouleCollectionProxyStub"/>.
		/// </summary>
		/// <param name="coll"></param>
		/// <returns></returns>
		public static implicit operator CategoryRouleCollectionProxyStub(CategoryRouleCollection coll)
		{       
			// Lets the collection be passed wherever a proxy stub is expected.
			return new CategoryRouleCollectionProxyStub(coll);        
		}
        
		#endregion
	    
        #region WCF Packet
        [DataContract]
        [KnownType(typeof(CategoryRoule))]
        public class CategoryRouleCollectionWCFPacket : esCollectionWCFPacket<CategoryRouleCollection>
		{
			public static implicit operator CategoryRouleCollection(CategoryRouleCollectionWCFPacket packet)
			{
				// Unwraps the collection carried by a packet; a null packet throws here.
				return packet.Collection;
			}
			public static implicit operator CategoryRouleCollectionWCFPacket(CategoryRouleCollection collection)
			{
				// Wraps the collection for WCF transfer, with CategoryRoule registered as a known
				// type.
				CategoryRouleCollectionWCFPacket packet = new CategoryRouleCollectionWCFPacket();
				packet.Collection = collection;
				return packet;
			}
		}
        #endregion
	}
}
