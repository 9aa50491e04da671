using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serialization wrapper for a User collection. It holds one stub for each row that is to be
	/// sent.
	/// </summary>
	[Serializable]
	[XmlType("UserCollectionProxyStub")]
	public class UserCollectionProxyStub
	{
		#region Collection Property

		[NonSerialized]
		[XmlIgnore]
		private UserCollection _coll;

		public List<UserProxyStub> Collection = new List<UserProxyStub>();
		
		#endregion	
			
		#region Constructors

		/// <summary>
		/// Parameterless Constructor for XmlSerializer.
		/// </summary>
		protected UserCollectionProxyStub()	
		{ 		
		}
 
		/// <summary>
		/// Initializes the instance.
		/// </summary>
		/// <param name="coll">An instance of UserCollection.</param>
		public UserCollectionProxyStub(EntitySpaces.Core.esEntityCollection<User> coll) : this(coll, false, false)
		{ 		
		}
 
		/// <summary>
		/// Initializes the instance.
		/// Sets the base.Collection dirtyRowsOnly property.
		/// </summary>
		/// <param name="coll">An instance of UserCollection.</param>
		/// <param name="dirtyRowsOnly">true or false.</param>
		public UserCollectionProxyStub(EntitySpaces.Core.esEntityCollection<User> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
		
		#endregion	
			
		#region Serialization Handlers

		/// <summary>
		/// Gets the collection held by the proxy stub.
		/// </summary>
		/// <param name="proxyStubCollection">UserCollectionProxyStub to take the collection from.</param>
		/// <returns>An instance of UserCollection.</returns>
		static public implicit operator UserCollection(UserCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		
		/// <summary>
		/// Gets the business entity type.
		/// </summary>
		/// <returns>Returns an instance of System.Type</returns>
		public System.Type GetEntityType()
		{
			return typeof(User);
		}
		
		/// <summary>
		/// Initializes the instance with an entity.
		/// Sets the base.Collection dirtyRowsOnly and dirtyColumnsOnly properties.
		/// </summary>
		/// <param name="coll">An instance of UserCollection.</param>
		/// <param name="dirtyRowsOnly">true or false.</param>
		/// <param name="dirtyColumnsOnly">true or false.</param>
		public UserCollectionProxyStub(EntitySpaces.Core.esEntityCollection<User> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Added and Modified rows are always included, and Unchanged rows only when
			// dirtyRowsOnly is false. Other states fall through the switch and are skipped.
			foreach(User entity in coll)
			{
				switch(entity.RowState)
				{
					case esDataRowState.Added:
					case esDataRowState.Modified:
						Collection.Add(new UserProxyStub(entity, dirtyColumnsOnly));
						break;
					case esDataRowState.Unchanged:
						if(!dirtyRowsOnly)
						{
							Collection.Add(new UserProxyStub(entity, dirtyColumnsOnly));
						}
						break;
				}
			}
			
			// Deleted rows are kept apart from the live rows and are appended after them, so
			// deletes travel with the batch.
			if(((EntitySpaces.Core.esEntityCollectionBase)coll).es.DeletedEntities != null)
			{
				foreach(User deletedEntity in ((EntitySpaces.Core.esEntityCollectionBase)coll).es.DeletedEntities)
				{
					Collection.Add(new UserProxyStub(deletedEntity, dirtyColumnsOnly));	
				}
			}
		}
		
		/// <summary>
		/// Gets an instance of UserCollection from the Proxy.
		/// </summary>
		/// <returns>An instance of UserCollection.</returns>
		public UserCollection GetCollection()
		{
			// The collection is built once and cached, so later changes to Collection are not
			// reflected in it.
			if(this._coll == null)
			{
				this._coll = new UserCollection();
				foreach(UserProxyStub entityStub in this.Collection)
				{
					this._coll.AttachEntity(entityStub.Entity);
				}
			}
			
			return this._coll;
		}
		#endregion	
	}
}
