/*
 * Carries an AccountTransactionImage collection through serialization as a plain list of
 * per-entity stubs. The three-argument constructor picks which entities enter the list by row
 * state and then appends the collection's deleted entities. GetCollection turns the list back into
 * a collection, building it once and caching it, and the implicit conversion goes through
 * GetCollection.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;

#endregion
 
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Proxy class for the collection 'AccountTransactionImageCollection' enabling Serialization without composite to itself. Formal .NET Serialization and lazy loading is NOT supported.
	/// </summary>	
	[Serializable]
	[XmlTypeAttribute(TypeName="AccountTransactionImageCollectionProxyStub")]
	public class AccountTransactionImageCollectionProxyStub
	{
		#region Private members

		/// <summary>
		/// Left out of both binary and XML serialization, so after deserialization it is null and
		/// GetCollection rebuilds it from Collection.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		private AccountTransactionImageCollection _coll;

		#endregion

		#region Internal collection generators

		/// <summary>
		/// The serialized payload: one stub per entity chosen by the constructor.
		/// </summary>
		public List<AccountTransactionImageProxyStub> Collection = new List<AccountTransactionImageProxyStub>();

		#endregion

		#region Constructors

		protected AccountTransactionImageCollectionProxyStub()
		{
		}	//Default Constructor

		/// <summary>
		/// Both shorter constructors pass false for any flag they lack. With no flags set, every
		/// Unchanged, Added, Modified and deleted entity is kept with all its columns.
		/// </summary>
		public AccountTransactionImageCollectionProxyStub(esEntityCollection<AccountTransactionImage> coll) :
			this(coll, false, false)
		{
		}

		public AccountTransactionImageCollectionProxyStub(esEntityCollection<AccountTransactionImage> coll, bool dirtyRowsOnly) :
			this(coll, dirtyRowsOnly, false)
		{
		}

		#endregion

		#region Operators

		/// <summary>
		/// Converts a AccountTransactionImageCollectionProxyStub into AccountTransactionImageCollection
		/// </summary>
		/// <param name="proxyStubCollection"></param>
		/// <returns>AccountTransactionImageCollection</returns>
		public static implicit operator AccountTransactionImageCollection(AccountTransactionImageCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		#endregion

		public Type GetEntityType()
		{
			return typeof(AccountTransactionImage);
		}

		/// <summary>
		/// When dirty rows are serialized only dirty columns get serialized also
		/// </summary>
		/// <param name="coll"></param>
		/// <param name="dirtyRowsOnly"></param>
		/// <param name="dirtyColumnsOnly"></param>
		public AccountTransactionImageCollectionProxyStub(esEntityCollection<AccountTransactionImage> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Rows in any state other than the three listed add nothing. Example: with
			// dirtyRowsOnly true, 3 Unchanged rows and 1 Modified row give one stub, plus any
			// deleted entities appended below.
			foreach (AccountTransactionImage entity in coll)
			{
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if (!dirtyRowsOnly) 
                            Collection.Add(new AccountTransactionImageProxyStub(entity, dirtyColumnsOnly));
						break;

					case EntitySpaces.Interfaces.esDataRowState.Added:
					case EntitySpaces.Interfaces.esDataRowState.Modified:
                        Collection.Add(new AccountTransactionImageProxyStub(entity, dirtyColumnsOnly));
						break;
				}
			}

			// Deleted entities are added whatever dirtyRowsOnly is, so deletions survive the trip.
			if (((esEntityCollectionBase)coll).es.DeletedEntities != null)
			{
				foreach (AccountTransactionImage entity in ((esEntityCollectionBase)coll).es.DeletedEntities)
				{
                    Collection.Add(new AccountTransactionImageProxyStub(entity, dirtyColumnsOnly));
				}
			}
		}

		#region Collection Property
               
		/// <summary>
		/// Built only on the first call. Stubs added to Collection after that do not appear in the
		/// returned collection.
		/// </summary>
		public AccountTransactionImageCollection GetCollection()
		{
			if (_coll == null)
			{
				_coll = new AccountTransactionImageCollection();

				foreach (AccountTransactionImageProxyStub entityStub in Collection)
				{
					// Each stub's Entity is attached as it is, so the collection holds the same
					// entity objects the stubs wrap.
					_coll.AttachEntity(entityStub.Entity);
				}
			}

			return _coll;
		}

		#endregion            
	}
}
