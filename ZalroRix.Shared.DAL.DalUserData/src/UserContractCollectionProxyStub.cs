using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

using System.Xml.Serialization;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{    
    /// <summary>
    /// Serves as a Proxy/Stub for serialization of the UserContract entity when using a serializing
    /// remoting technology, such as Web Service.
    /// </summary>
	[Serializable, XmlType("UserContractCollectionProxyStub")]
	public class UserContractCollectionProxyStub
	{
        #region Constructors

        /// <summary>
        /// Default Constructor
        /// </summary>
		protected UserContractCollectionProxyStub()
		{

		}

        /// <summary>
        ///This constructor copies all the entities in the collection which are not deleted
        ///into the underlying List of Proxy/Stub classes represented here by this collection class.
        /// </summary>
        /// <param name="coll">Entity Collection to build this Proxy/Stub collection from.</param>
		public UserContractCollectionProxyStub(esEntityCollection<UserContract> coll)
			: this(coll, false, false)
		{

		}

        /// <summary>
        /// This constructor copies the entities in the collection into the underlying List of Proxy/Stub
        /// classes represented here by this collection class.
        /// </summary>
        /// <param name="coll">Entity Collection to build this Proxy/Stub collection from.</param>
        /// <param name="dirtyRowsOnly">If true, only entities which have been changed, 
        ///New, Modified or Deleted will be copied into the underlying List of Proxy/Stub classes.</param>
		public UserContractCollectionProxyStub(esEntityCollection<UserContract> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{

		}
		#endregion

		#region Public Operators
		/// <summary>
		/// Returns the underlying collection wrapped within the Proxy/Stub class
		/// </summary>
		public static implicit operator UserContractCollection(UserContractCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}
		#endregion

		#region Methods
        /// <summary>
        /// Returns the type of underlying Entity this Proxy/Stub collection class represents.
        /// </summary>
        public Type GetEntityType()
        {
            return typeof(UserContract);
        }
		#endregion

		#region Proxy/Stub

        /// <summary>
        /// This constructor copies the entities in the collection into the underlying List of Proxy/Stub
        /// classes represented here by this collection class.
        /// </summary>
        /// <param name="coll">Entity Collection to build this Proxy/Stub collection from.</param>
        /// <param name="dirtyRowsOnly">If true, only entities which have been changed, 
        ///New, Modified or Deleted will be copied into the underlying List of Proxy/Stub classes.</param>
        /// <param name="dirtyColumnsOnly">If true, only columns which actually changed
        ///will be serialized.</param>
		public UserContractCollectionProxyStub(esEntityCollection<UserContract> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			// Added and Modified rows are always copied, Unchanged rows only when dirtyRowsOnly is
			// false, and other states are skipped here.
			foreach (UserContract entity in coll)
			{
				switch (entity.RowState)
				{
					case esDataRowState.Added:
					case esDataRowState.Modified:
						this.Collection.Add(new UserContractProxyStub(entity, dirtyColumnsOnly));
						break;
                    case esDataRowState.Unchanged:
						if (dirtyRowsOnly == false)
						{
							this.Collection.Add(new UserContractProxyStub(entity, dirtyColumnsOnly));
						}
						break;
					default:
						break;
				}
			}

            // Copy over the deleted entities
            if (coll.es.DeletedEntities != null)
            {
                // Deleted entities sit outside the enumerated collection, so they are appended
                // after the live rows and always included, whatever dirtyRowsOnly says.
                foreach (UserContract entity in coll.es.DeletedEntities)
                {
                    this.Collection.Add(new UserContractProxyStub(entity, dirtyColumnsOnly));
                }
            }
		}

        /// <summary>
        /// Returns an entity collection with all the entities within the list. Used when going
        /// from Proxy/Stub to real Entity.
        /// </summary>
		public UserContractCollection GetCollection()
		{
			// The collection is built once and cached; stubs added to Collection afterwards are
			// not reflected in later calls.
			if (this._coll == null)
			{
				this._coll = new UserContractCollection();

				foreach (UserContractProxyStub stub in this.Collection)
				{
					// AttachEntity keeps each entity's row state, so Added, Modified and Deleted
					// stubs still save as such.
					this._coll.AttachEntity(stub.Entity);
				}
			}

			return this._coll;
		}

		[NonSerialized, XmlIgnore]
        private UserContractCollection _coll;

        /// <summary>
        /// List of Proxy/Stub classes
        /// </summary>
		public List<UserContractProxyStub> Collection = new List<UserContractProxyStub>();
		#endregion
	}
}
