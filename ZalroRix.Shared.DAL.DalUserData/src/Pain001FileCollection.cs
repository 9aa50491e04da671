/*
 * Holds a loadable set of Pain001File rows built on the EntitySpaces base collection, adding
 * connection setup, load handling and key creation. A constructor that takes KindOfDB points the
 * collection's connection at a chosen database before any query runs, and LoadAll then routes the
 * base load through DalDBManager. Rows added here get a Guid key straight away. FindByPrimaryKey
 * searches the rows already held in memory. The implicit operators turn the collection into a
 * proxy stub or wrap it in a WCF packet for transfer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;
using EntitySpaces.Core;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Count = {Count}")]
	[CollectionDataContract]
	[XmlType("Pain001FileCollection")]
	public class Pain001FileCollection : esPain001FileCollection, IEnumerable<ZalroRix.Shared.DAL.DalUserData. Pain001File>, IEnumerable
	{
		#region Constructors

		public Pain001FileCollection()
		{
			
		}

		/// <summary>
		/// The connection is set in the constructor, so every later Query.Load or LoadAll on this
		/// instance goes to the database chosen by kindOfDB.
		/// </summary>
		public Pain001FileCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(base.es.Connection, kindOfDB);
		}

		public Pain001FileCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
		}

		#endregion

		#region Load/Save related
		public override bool LoadAll()
		{
			// base.LoadAll is passed as a delegate, so DalDBManager controls when the real load
			// runs, and its bool result is returned unchanged.
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}
		#endregion

		#region Create New methods
		
		public override Pain001File AddNew()
		{
			ZalroRix.Shared.DAL.DalUserData.Pain001File entity = base.AddNew();
			// Each added row gets a fresh Guid at once, so it has its key before Save and
			// FindByPrimaryKey can find it.
			entity.Pain001FileId = Guid.NewGuid();
			return entity;
		}
		#endregion
		#region Enumerable Methods

		
		#region FindByPrimaryKey

		/// <summary>
		/// Quries the <see cref="n:ZalroRix.Shared.DAL.DalUserData.Pain001FileCollection"/> Collection by it's Primary Key and returns a <see cref="ZalroRix.Shared.DAL.DalUserData.Pain001File"/> if it is found..
		/// </summary>
		/// <returns>Returns a reference to a <see cref="ZalroRix.Shared.DAL.DalUserData.Pain001File"/> instance if found; otherwise null.</returns>
		public Pain001File FindByPrimaryKey(System.Guid pain001FileId)
		{
			// This looks only at rows already in the collection and makes no database call. It
			// returns null when none match and throws InvalidOperationException if two rows share
			// the key.
			return this.SingleOrDefault(e => e.Pain001FileId == pain001FileId);
		}

		#endregion

		#endregion

		#region Data Transfer stubs
		
		public static implicit operator Pain001FileCollectionProxyStub(ZalroRix.Shared.DAL.DalUserData.Pain001FileCollection coll)
		{
			return new ZalroRix.Shared.DAL.DalUserData.Pain001FileCollectionProxyStub(coll);
		}

		#endregion

		#region Nested type: Pain001FileCollectionWCFPacket - Class is used by Web and Proxy stubs.
	
	    [System.Runtime.Serialization.KnownType(typeof(Pain001File))]
	    [System.Runtime.Serialization.DataContractAttribute]
	    public class Pain001FileCollectionWCFPacket: esCollectionWCFPacket<Pain001FileCollection>
		{
			#region extra
			
		    public static implicit operator Pain001FileCollection(Pain001FileCollectionWCFPacket packet)
		    {
		        // Unwrapping returns whatever the packet's Collection property holds.
		        return packet.Collection;
		    }

		    public static implicit operator Pain001FileCollectionWCFPacket(Pain001FileCollection collection)
		    {
		        return new Pain001FileCollection.Pain001FileCollectionWCFPacket {Collection = collection};
		    }

			#endregion
		}
		#endregion
	}
}
