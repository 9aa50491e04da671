/*
 * Holds AccountTransaction rows as a typed collection that connects to a chosen database kind,
 * loads through DalDBManager's retry helper and gives each new row a fresh Guid key. Implicit
 * conversions to a proxy stub and to a WCF packet and back let the same collection be passed
 * across a service boundary.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using EntitySpaces.Core;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[CollectionDataContract]
	[XmlType("AccountTransactionCollection")]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	public class AccountTransactionCollection : esAccountTransactionCollection, IEnumerable<AccountTransaction>
	{
		
		


		

		
		public AccountTransactionCollection()
		{
            
        }

		/// <summary>
		/// The default constructor leaves the connection as the base class sets it; these overloads
		/// route it through DalDBManager, the second one also choosing the open mode.
		/// </summary>
		public AccountTransactionCollection(KindOfDB kindOfDB) {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
        }


        public AccountTransactionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }


        public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public override AccountTransaction AddNew()
        {
            var account = base.AddNew();

            // The key is set as the row is added, so FindByPrimaryKey can locate it before it is
            // saved.
            account.AccountTransactionId = Guid.NewGuid();

            return account;
        }

		public AccountTransaction FindByPrimaryKey(System.Guid accountTransactionId)
		{
			// Searches only rows already in memory, with no database query; returns null when none
			// match, and SingleOrDefault throws if two rows share the key.
			return this.SingleOrDefault(e => e.AccountTransactionId != null  && e.AccountTransactionId == accountTransactionId  );
		}
		
		public static implicit operator AccountTransactionCollectionProxyStub(AccountTransactionCollection coll)

		{
			return new AccountTransactionCollectionProxyStub(coll);
		}
		

		[DataContract]
		[KnownType(typeof(ZalroRix.Shared.DAL.DalUserData.AccountTransaction))]
		public class AccountTransactionCollectionWCFPacket : esCollectionWCFPacket<AccountTransactionCollection>
		{
			public static implicit operator AccountTransactionCollection(AccountTransactionCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			public static implicit operator AccountTransactionCollectionWCFPacket(AccountTransactionCollection collection)
			{
				return new AccountTransactionCollectionWCFPacket {Collection = collection};
			}
		}				
	}
}
