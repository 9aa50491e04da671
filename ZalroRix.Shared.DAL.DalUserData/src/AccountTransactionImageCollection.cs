/*
 * Holds account transaction image entities, with constructors that point the inherited connection
 * at a chosen kind of database. Loading goes through DalDBManager with the base loader passed in.
 * New entities get a fresh Guid key, and lookup by that key searches the collection's own items.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalShared;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Diagnostics.DebuggerDisplay("Count = {Count}")]
	[System.Runtime.Serialization.CollectionDataContract]
	[System.Xml.Serialization.XmlType("AccountTransactionImageCollection")]
	public partial class AccountTransactionImageCollection : esAccountTransactionImageCollection, IEnumerable<AccountTransactionImage>
	{
		public AccountTransactionImageCollection()
		{
  
		}	
		
        public AccountTransactionImageCollection(Core.KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB);
        }

        public AccountTransactionImageCollection(Core.KindOfDB kindOfDB, Core.DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode);
        }

        public override bool LoadAll()
        {
            // The base LoadAll is passed as a delegate, so DalDBManager decides when and how it is
            // invoked.
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public override AccountTransactionImage AddNew()
		{
			AccountTransactionImage entity = base.AddNew();
			
						// The key is set at creation, so FindByPrimaryKey can find the entity
						// before it is saved.
						entity.AccountTransactionImageId = System.Guid.NewGuid(); 
			
			return entity;
		}

        public AccountTransactionImage FindByPrimaryKey(System.Guid accountTransactionImageId)
        {
				// SingleOrDefault returns null when no item matches and throws if two items share
				// the key.
				return this.SingleOrDefault(e => e.AccountTransactionImageId == accountTransactionImageId);
        }
		

        public static implicit operator AccountTransactionImageCollectionProxyStub(AccountTransactionImageCollection coll)
		{
			return new AccountTransactionImageCollectionProxyStub(coll);
		}
	}
}
