/*
 * Holds AccountTransactionDescription rows as a typed collection: the constructors choose the
 * database through DalDBManager, LoadAll retries through it, and AddNew gives each added row a
 * fresh Guid key. A static helper reads every description of one category into a plain list, and
 * implicit conversions turn the collection into a proxy stub or wrap it in a WCF packet and back.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using EntitySpaces.Core;
using System.Collections.Generic;
using System.Data;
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
	[XmlType("AccountTransactionDescriptionCollection")]
	[ToolboxItem(false)]
	[DebuggerDisplay("Count = {Count}")]
	public class AccountTransactionDescriptionCollection : esAccountTransactionDescriptionCollection, IEnumerable<AccountTransactionDescription>
	{
		
		


		public static List<AccountTransactionDescription> GetDescriptionsByCategoryId(Guid categoryId) {
			List<AccountTransactionDescription> retVal = new List<AccountTransactionDescription>();

			// An empty category Guid returns an empty list without querying; the result is never
			// null, and a category with no rows also gives an empty list.
			if(categoryId != Guid.Empty) {
				// Only the database kind is passed here, with no open mode, unlike the ReadWrite
				// collections the description helpers use.
				AccountTransactionDescriptionCollection coll = new AccountTransactionDescriptionCollection(KindOfDB.UserData);
				coll.Query.Where(coll.Query.CategoryId.Equal(categoryId));
				
				if(coll.Query.Load()) {
					foreach(AccountTransactionDescription desc in coll)
						retVal.Add(desc);
				}
			}
			return retVal;


		}


		public AccountTransactionDescriptionCollection() {
            
        }

		public AccountTransactionDescriptionCollection(KindOfDB kindOfDB) {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
        }


        public AccountTransactionDescriptionCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }


		public override bool LoadAll()
        {
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public override AccountTransactionDescription AddNew()
        {
            var account = base.AddNew();

            // The key is set as the row is added, so FindByPrimaryKey can find it before it is
            // saved.
            account.AccountTransactionDescriptionId = Guid.NewGuid();

            return account;
        }

		public AccountTransactionDescription FindByPrimaryKey(System.Guid accountTransactionDescriptionId)
		{
			// An in-memory search over loaded rows; null when absent, and SingleOrDefault throws
			// on a duplicate key.
			return this.SingleOrDefault(e => e.AccountTransactionDescriptionId != null  && e.AccountTransactionDescriptionId == accountTransactionDescriptionId  );
		}
		
		public static implicit operator AccountTransactionDescriptionCollectionProxyStub(AccountTransactionDescriptionCollection coll)

		{
			return new AccountTransactionDescriptionCollectionProxyStub(coll);
		}
		

		[DataContract]
		[KnownType(typeof(ZalroRix.Shared.DAL.DalUserData.AccountTransactionDescription))]
		public class AccountTransactionDescriptionCollectionWCFPacket : esCollectionWCFPacket<AccountTransactionDescriptionCollection>
		{
			public static implicit operator AccountTransactionDescriptionCollection(AccountTransactionDescriptionCollectionWCFPacket packet)
			{
				return packet.Collection;
			}
			
			/// <summary>
			/// With both conversions, service code can use the packet and the collection in place
			/// of each other.
			/// </summary>
			public static implicit operator AccountTransactionDescriptionCollectionWCFPacket(AccountTransactionDescriptionCollection collection)
			{
				return new AccountTransactionDescriptionCollectionWCFPacket {Collection = collection};
			}
		}				
	}
}
