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
	/// Encapsulates the 'Category' table
	/// </summary>
	[Serializable]
	[ToolboxItem(false)]
	[CollectionDataContract]
	[DebuggerDisplay("Count = {Count}")]
	[XmlType("CategoryCollection")]
	public class CategoryCollection : esCategoryCollection, IEnumerable<Category>
	{
		public CategoryCollection() : base() { }
		/// <summary>
		/// The parameterless constructor leaves the connection as the base class sets it; this one
		/// points it at the chosen database.
		/// </summary>
		public CategoryCollection(KindOfDB kindOfDB) : base()
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB);
		}
		public CategoryCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode) : base()
		{
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
		}

		/// <summary>
		/// Loads all of the records in the database for this object.
		/// </summary>
		public override bool LoadAll()
        {
            // Loading goes through the retry helper, which is handed base.LoadAll as the operation
            // to repeat.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}

        public override Category AddNew()
        {
            Category entity = base.AddNew();
            // Each new entity gets a fresh Guid key at once, so rows added here never share the
            // empty Guid.
            entity.CategoryId = Guid.NewGuid();

            return entity;
        }	

        /// <summary>
        /// Finds the entity with the given primary key in this collection.
        /// </summary>
        public Category FindByPrimaryKey(System.Guid categoryId)
        {
            // SingleOrDefault returns null when no entity matches and throws if two entities in
            // memory carry the same key.
            return this.SingleOrDefault(e => e.CategoryId == categoryId);
        }

		#region Proxy Stub Operator
        
		/// <summary>
		/// Performs an implicit conversion from <see cref="CategoryCollection"/>
		/// to <see cref="CategoryCollectionProxyStub"/>.
		/// </summary>
		/// <param name="coll"></param>
		/// <returns></returns>
		public static implicit operator CategoryCollectionProxyStub(CategoryCollection coll)
		{       
			// Lets a collection be passed wherever a proxy stub is expected, without an explicit
			// conversion.
			return new CategoryCollectionProxyStub(coll);        
		}
        
		#endregion

        #region WCF Packet
        [DataContract]
        [KnownType(typeof(Category))]
        public class CategoryCollectionWCFPacket : esCollectionWCFPacket<CategoryCollection>
		{
			public static implicit operator CategoryCollection(CategoryCollectionWCFPacket packet)
			{
				// Unwraps the collection carried by a packet; a null packet throws here.
				return packet.Collection;
			}
			public static implicit operator CategoryCollectionWCFPacket(CategoryCollection collection)
			{
				// Wraps the collection so it can travel as a WCF data contract, with Category
				// registered as a known type.
				CategoryCollectionWCFPacket packet = new CategoryCollectionWCFPacket();
				packet.Collection = collection;
				return packet;
			}
		}
        #endregion
	}
}
