/*
 * Holds a set of Account rows and, when built with a KindOfDB, points its connection at that
 * database, read-only unless a mode is given. LoadAll runs through the retry helper with the base
 * loader as its callback. New rows get a fresh Guid key, and implicit conversions wrap the
 * collection in a proxy stub or a WCF packet for transport.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Linq;
	using System.Runtime.Serialization;
	using EntitySpaces.Core;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;

	[Serializable]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	[System.Runtime.Serialization.CollectionDataContract]
	[System.Xml.Serialization.XmlType("AccountCollection")]
	public class AccountCollection : esAccountCollection, IEnumerable<Account>, IEnumerable
	{
		public AccountCollection()
		{

		}

		public AccountCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB,
				DbOpenMode.ForReadOnly);
		}

		public AccountCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}

		public override bool LoadAll()
		{
			// base.LoadAll is handed over as a delegate, so the actual load runs only when the
			// helper invokes it.
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}

		public override Account AddNew()
		{
			Account entity = base.AddNew();

			// The key is created on the client, so a new Account has its AccountId before it is
			// ever saved.
			entity.AccountId = Guid.NewGuid();

			return entity;
		}

		/// <summary>
		/// Looks up a single entity on the collection using the PrimaryKeys
		/// </summary>
		/// <returns>An instance of Account composed from the key(s) passed in if found in the collection, otherwise null</returns>
		public Account FindByPrimaryKey(System.Guid accountId)
		{
			// Searches only the rows already in memory; SingleOrDefault throws if two rows share
			// the key.
			return this.SingleOrDefault(e => e.AccountId == accountId);
		}

		public static implicit operator AccountCollectionProxyStub(AccountCollection coll)
		{
			return new AccountCollectionProxyStub(coll);
		}

		[DataContract]
		[KnownType(typeof(Account))]
		public class AccountCollectionWCFPacket : esCollectionWCFPacket<AccountCollection>
		{
			public static implicit operator AccountCollection(AccountCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator AccountCollectionWCFPacket(AccountCollection collection)
			{
				return new AccountCollectionWCFPacket { Collection = collection };
			}
		}

	}
}
