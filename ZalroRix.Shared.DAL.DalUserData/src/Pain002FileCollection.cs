/*
 * Holds a loadable set of Pain002File rows on top of the EntitySpaces base collection. Static
 * helpers such as Pain002File.Get and DeleteByMessageIdentification use it to query by key or
 * message identification. Constructors taking KindOfDB set the connection before loading, and
 * LoadAll is routed through DalDBManager. New rows get a Guid key as they are added. The implicit
 * operators convert the collection to a proxy stub or wrap it in a WCF packet.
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
	[XmlType("Pain002FileCollection")]
	public class Pain002FileCollection : esPain002FileCollection, IEnumerable<ZalroRix.Shared.DAL.DalUserData. Pain002File>, IEnumerable
	{
		#region Constructors

		public Pain002FileCollection()
		{
			
		}

		public Pain002FileCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(base.es.Connection, kindOfDB);
		}

		/// <summary>
		/// With DbOpenMode.ReadWrite this is the form DeleteByMessageIdentification uses before
		/// marking all rows deleted and saving them.
		/// </summary>
		public Pain002FileCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(base.es.Connection, kindOfDB, dbOpenMode);
		}

		#endregion

		#region Load/Save related
		public override bool LoadAll()
		{
			// DalDBManager receives base.LoadAll as a delegate and decides when the actual load
			// runs; its result is returned as is.
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}
		#endregion

		#region Create New methods
		
		public override Pain002File AddNew()
		{
			ZalroRix.Shared.DAL.DalUserData.Pain002File entity = base.AddNew();
			// The key is set at creation, so a new row can be found in memory and saved with its
			// Guid already in place.
			entity.Pain002FileId = Guid.NewGuid();
			return entity;
		}
		#endregion
		#region Enumerable Methods

		
		#region FindByPrimaryKey

		/// <summary>
		/// Quries the <see cref="n:ZalroRix.Shared.DAL.DalUserData.Pain002FileCollection"/> Collection by it's Primary Key and returns a <see cref="ZalroRix.Shared.DAL.DalUserData.Pain002File"/> if it is found..
		/// </summary>
		/// <returns>Returns a reference to a <see cref="ZalroRix.Shared.DAL.DalUserData.Pain002File"/> instance if found; otherwise null.</returns>
		public Pain002File FindByPrimaryKey(System.Guid pain002FileId)
		{
			// This is an in-memory search of the loaded rows only. It returns null on no match and
			// throws InvalidOperationException when the key occurs twice.
			return this.SingleOrDefault(e => e.Pain002FileId == pain002FileId);
		}

		#endregion

		#endregion

		#region Data Transfer stubs
		
		public static implicit operator Pain002FileCollectionProxyStub(ZalroRix.Shared.DAL.DalUserData.Pain002FileCollection coll)
		{
			return new ZalroRix.Shared.DAL.DalUserData.Pain002FileCollectionProxyStub(coll);
		}

		#endregion

		#region Nested type: Pain002FileCollectionWCFPacket - Class is used by Web and Proxy stubs.
	
	    [System.Runtime.Serialization.KnownType(typeof(Pain002File))]
	    [System.Runtime.Serialization.DataContractAttribute]
	    public class Pain002FileCollectionWCFPacket: esCollectionWCFPacket<Pain002FileCollection>
		{
			#region extra
			
		    public static implicit operator Pain002FileCollection(Pain002FileCollectionWCFPacket packet)
		    {
		        // Returns the packet's Collection property as it stands.
		        return packet.Collection;
		    }

		    public static implicit operator Pain002FileCollectionWCFPacket(Pain002FileCollection collection)
		    {
		        return new Pain002FileCollection.Pain002FileCollectionWCFPacket {Collection = collection};
		    }

			#endregion
		}
		#endregion
	}
}
