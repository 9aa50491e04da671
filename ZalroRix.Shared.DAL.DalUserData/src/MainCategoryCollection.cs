/*
 * Typed EntitySpaces collection of MainCategory rows. Constructors point the connection at the
 * chosen database and open mode through DalDBManager. LoadAll goes through its retry helper,
 * AddNew assigns a fresh Guid key, and the nested packet wraps the collection for WCF transfer
 * through implicit conversions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
/// <summary>
/// Represents a collection of <see cref="MainCategory" />
/// </summary>
[Serializable]
[XmlType("MainCategoryCollection")]
[ToolboxItem(false)]
[DebuggerDisplay("Count = {Count}")]
[CollectionDataContract]
public class MainCategoryCollection : esMainCategoryCollection, IEnumerable<MainCategory>
{
	public MainCategoryCollection() : base()
	{
	}

    public MainCategoryCollection(KindOfDB kindOfDB) : base()
    {
        DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Read);
    }

    public MainCategoryCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode) : base()
    {
        DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
    }

	/// <summary>
	/// wrapper to use retry mechanism calls base.LoadAll() normal
	/// </summary>
	/// <returns>true on suc</returns>
	public override bool LoadAll()
	{
		// Passes base.LoadAll as a delegate so DalDBManager.LoadAllWithRetry can invoke the base
		// load itself; its result is returned unchanged.
		return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
	}

	public override MainCategory AddNew()
	{
		MainCategory entity = base.AddNew();
		// Like MainCategory.AddNew, assigns the key at once, so it exists before the row is saved.
		entity.MainCategoryId = Guid.NewGuid();
		return entity;
	}

	public MainCategory FindByPrimaryKey(Guid mainCategoryId)
	{
		// Searches only rows already loaded. SingleOrDefault returns null when the key is absent
		// and throws if it occurs more than once.
		return this.SingleOrDefault(e => e.MainCategoryId == (System.Guid)mainCategoryId);
	}
    
	public static implicit operator MainCategoryCollectionProxyStub(MainCategoryCollection coll)
	{
		return new MainCategoryCollectionProxyStub(coll);
	}

	[DataContract]
	[KnownType(typeof(MainCategory))]
	public class MainCategoryCollectionWCFPacket : esCollectionWCFPacket<MainCategoryCollection>
	{
		/// <summary>
		/// Converting a packet back returns the wrapped collection instance itself, not a copy.
		/// </summary>
		public static implicit operator MainCategoryCollection(MainCategoryCollectionWCFPacket packet)
		{
			return packet.Collection;
		}

		public static implicit operator MainCategoryCollectionWCFPacket(MainCategoryCollection collection)
		{
			return new MainCategoryCollectionWCFPacket() { Collection = collection };
		}
	}
}
}
