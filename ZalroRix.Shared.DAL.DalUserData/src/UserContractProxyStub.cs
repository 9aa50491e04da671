using System;
using System.Collections;
using System.Collections.Generic;

using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
    /// <summary>
    /// Serves as a Proxy/Stub for serialization of the UserContract entity when using a serializing
    /// remoting technology, such as Web Service.
    /// </summary>
	[Serializable, XmlType("UserContractProxyStub")]
	public class UserContractProxyStub
	{
		#region Constructors
        /// <summary>
        /// Default Constructor
        /// </summary>
		public UserContractProxyStub()
		{
			// Both fields point at the same entity: entity is the typed view, theEntity the base
			// view used for row state and column checks.
			this.theEntity = this.entity = new UserContract();
		}

        /// <summary>
        /// Constructor which takes a UserContract Entity
        /// </summary>
        /// <param name="obj"></param>
        public UserContractProxyStub(UserContract obj)
		{
			this.theEntity = this.entity = obj;
		}

        /// <summary>
        /// Constructor which takes a UserContract Entity and sets the dirtyColumnsOnly property.
        /// <para>
        /// dirtyColumnsOnly indicates whether we are only to serialize columns that have been changed (modified)
        /// or all columns.
        /// </para>
        /// </summary>
		public UserContractProxyStub(UserContract obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion

		#region Public Operators
		/// <summary>
		/// Returns the underlying entity
		/// </summary>
		public static implicit operator UserContract (UserContractProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion

		#region Methods
        /// <summary>
        /// Returns the System.Type of the entity (UserContract)
        /// </summary>
        public Type GetEntityType()
        {
            return typeof(UserContract);
        }
		#endregion

		#region Properties
        /// <summary>
        /// Proxy/stub property which returns/sets the UserContract entity's UserId
        /// </summary>
		public System.Int32? UserId
		{
			get
			{
                // A deleted entity reports its original value, so a stub for a deleted row still
                // carries the key needed to delete it on the other side.
                if (this.Entity.es.IsDeleted)
                {
                    return (System.Int32?)this.Entity.GetOriginalColumnValue("UserId");
                }
                else
                {
                    return this.Entity.UserId;
                }
			}

			set
			{
                this.Entity.UserId = value;
			}
		}
        /// <summary>
        /// Proxy/stub property which returns/sets the UserContract entity's ContractId
        /// </summary>
		public System.Int32? ContractId
		{
			get
			{
                if (this.Entity.es.IsDeleted)
                {
                    return (System.Int32?)this.Entity.GetOriginalColumnValue("ContractId");
                }
                else
                {
                    return this.Entity.ContractId;
                }
			}

			set
			{
                this.Entity.ContractId = value;
			}
		}

		/// <summary>
		/// Used internally. It holds the entity's data row state.
		/// </summary>
		public string esRowState
		{
			get
			{
				return this.TheRowState;
			}

			set
			{
				this.TheRowState = value;
			}
		}

		#region Private Properties
		public List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}

			set
			{
                // The setter appends to the entity's list instead of replacing it, so names
                // already present stay and assigning the same list twice adds duplicates.
                this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		#endregion
		#endregion

		#region ExtraColumns Tunneling

		/// <summary>
        /// Gets or sets the collection of extra columns brought in from a query that 
        /// do not actually map back to this entity.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get
			{
				return this.Entity.GetExtraColumns();
			}

			set
			{
                this.Entity.SetExtraColumns(value);
			}
		}

		/// <summary>
		/// This function is here to make it so that you don't have to know the names of the extra
        /// columns that were added to the dynamic query. This properly is strickly use for persistence 
        /// during serialization and remoting.
		/// </summary>
        [XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
        public DictionaryEntry[] _x_ExtraColumns
        {
            // Dictionaries do not serialize to XML, so the extra columns travel as an array of
            // key/value entries; an empty dictionary yields an empty array.
            get
            {
                Dictionary<string, object> dic = this.Entity.GetExtraColumns();
                DictionaryEntry[] array = new DictionaryEntry[dic.Count];
                int i = 0;
                foreach (KeyValuePair<string, object> kv in dic)
                {
                    DictionaryEntry de = new DictionaryEntry();
                    de.Key = kv.Key;
                    de.Value = kv.Value;
                    array[i] = de;
                    i++;
                }
                return array;
            }

            set
            {
                Dictionary<string, object> dic = new Dictionary<string, object>();
                for (int i = 0; i < value.Length; i++)
                {
                    // Each value is stored as it was read; a repeated key throws.
                    dic.Add((string)value[i].Key, value[i].Value );
                }
                this.Entity.SetExtraColumns(dic);
            }
        }

		#endregion

		#region ProxyStub	

		/// <summary>
		/// The Entity this proxy/stub represents.
		/// </summary>		
		[XmlIgnore]
        public UserContract Entity
		{
			get
			{
				// The lazy entity keeps theEntity in step; assigning Entity through the setter
				// updates both fields.
				if (this.entity == null)
					this.theEntity = this.entity = new UserContract();

				return this.entity;
			}

			set
			{
				this.theEntity = this.entity = value;
			}
		}
		#endregion
		#region Protected Properties
		/// <summary>
		/// Used internally. Returns the entity's data row state as a string representation.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
                // Every branch first accepts changes so the state starts clean, then reapplies the
                // received state; an unknown string leaves the entity as it is.
                switch (value)
				{
                    case "Unchanged":
						this.theEntity.AcceptChanges();
                        break;
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					case "Modified":
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;

					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
                        break;
				}
			}
		}
		#endregion
		#region Protected Methods
		/// <summary>
		/// Provides a convenience method for determining whether a column should
		/// be persisted during serialiazion/remoting scenarios.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			// With dirtyColumnsOnly, only modified columns are included; otherwise every column is
			// included unless the entity is deleted.
			if (this.dirtyColumnsOnly == true)
			{
				if (this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				if (this.theEntity.es.IsDeleted == false)
				{
					include = true;
				}
			}

			return include;
		}
		#endregion
		#region Private Fields
		/// <summary>
		/// Excluded from both binary and XML serialization; only the public properties carry data
		/// across.
		/// </summary>
		[NonSerialized, XmlIgnore, CLSCompliant(false)]
        public UserContract entity;

		[NonSerialized, XmlIgnore, CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;

		[NonSerialized, XmlIgnore]
		protected bool dirtyColumnsOnly = false;
		#endregion
	}
}
