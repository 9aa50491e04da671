/*
 * Holds a set of AccountParameter rows bound to a connection selected by KindOfDB, read-only by
 * default. LoadAll runs through the retry helper, and AddNew assigns a new Guid to Id. Key lookups
 * search only the loaded rows, and implicit conversions produce a proxy stub or a WCF packet.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Runtime.Serialization;
	using System.Diagnostics;
	using System.Data.SqlClient;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
	using ZalroRix.Shared.Core;
	using ZalroRix.Shared.DAL.DalShared;
	using System.Linq;

	[Serializable]
	[DebuggerDisplay("Count = {Count}")]
	[System.Runtime.Serialization.CollectionDataContract]
	[System.Xml.Serialization.XmlType("AccountParameterCollection")]
	public class AccountParameterCollection : esAccountParameterCollection, IEnumerable<AccountParameter>, IEnumerable
	{
		public AccountParameterCollection()
		{

		}

		public AccountParameterCollection(KindOfDB kindOfDB)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB,
				DbOpenMode.ForReadOnly);
		}

		public AccountParameterCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
			DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
		}
		

		public override bool LoadAll()
		{
			// The helper receives base.LoadAll as a callback, so the real load happens only
			// through it.
			return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
		}

		public override AccountParameter AddNew()
		{
			AccountParameter entity = base.AddNew();
			
			// Sets Id right after the base creates the item, so callers never receive it without a
			// key.
			entity.Id = Guid.NewGuid();

			return entity;
		}

		/// <summary>
		/// Looks up a single entity on the collection using the PrimaryKeys
		/// </summary>
		/// <returns>An instance of AccountParameter composed from the key(s) passed in if found in the collection, otherwise null</returns>
		public AccountParameter FindByPrimaryKey(System.Guid Id)
		{
			// Compares Id against rows in memory only; SingleOrDefault throws
			// InvalidOperationException if two rows carry the same Id.
			return this.SingleOrDefault(e => e.Id == Id);
		}
		
		public static implicit operator AccountParameterCollectionProxyStub(AccountParameterCollection coll)
		{
			return new AccountParameterCollectionProxyStub(coll);
		}

		[DataContract]
		[KnownType(typeof(AccountParameter))]
		public class AccountParameterCollectionWCFPacket : esCollectionWCFPacket<AccountParameterCollection>
		{
			public static implicit operator AccountParameterCollection(AccountParameterCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator AccountParameterCollectionWCFPacket(AccountParameterCollection collection)
			{
				return new AccountParameterCollectionWCFPacket { Collection = collection };
			}
		}	

	}
}
