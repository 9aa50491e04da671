using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.Common;
using System.Xml.Serialization;
using System.Collections;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serialization wrapper for a single User. Its properties forward to the entity, and
	/// IncludeColumn decides which columns are written.
	/// </summary>
	[Serializable]
	[XmlType("UserProxyStub")]
	public class UserProxyStub
	{
		#region Entity Property

		/// <summary>
		/// entity and theEntity are set together in every constructor and in the Entity setter.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[System.CLSCompliant(false)]
		public User entity;

		[NonSerialized]
		[XmlIgnore]
		[System.CLSCompliant(false)]
		protected esEntity theEntity = null;

		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;
		
		#endregion	
			
		#region Constructors

		/// <summary>
		/// For the XML Serializer.
		/// </summary>
		public UserProxyStub()	
		{ 		
			this.theEntity = this.entity = new User();
		}
 
		/// <summary>
		/// Initializes the instance with an entity.
		/// </summary>
		/// <param name="obj">An instance of User.</param>
		public UserProxyStub(User obj)	
		{	
			this.theEntity = this.entity = obj;  	
		}
			
		/// <summary>
		/// Initializes the instance with an entity and sets
		/// the collection to Serialized Dirty Only. 
		/// dirtyColumnsOnly = true.
		/// </summary>
		/// <param name="obj">An instance of User.</param>
		public UserProxyStub(User obj, bool dirtyColumnsOnly)	
		{	
			this.theEntity = this.entity = obj;  	
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion	

		#region Serialization Handlers

		/// <summary>
		/// Gets the entity held by the proxy stub.
		/// </summary>
		/// <param name="entity">UserProxyStub to take the entity from.</param>
		/// <returns>An instance of User.</returns>
		static public implicit operator User(UserProxyStub entity)
		{
			return entity.Entity;
		}
		
		public System.Type GetEntityType()
		{
			return typeof(User);
		}
		
		#endregion	

        #region Intellisense

			
		/// <summary>
		/// Maps to User.UserId
		/// </summary>
		public System.Nullable<System.Int32> UserId
		{
			get
			{
				// For a deleted row the current value may be gone, so the key is read from the
				// original column values. The key is always emitted, regardless of IncludeColumn.
				if(this.Entity.es.IsDeleted)
					return (System.Nullable<System.Int32>)this.Entity.GetOriginalColumnValue(UserMetadata.ColumnNames.UserId);

				return this.Entity.UserId;
			}
			set { this.Entity.UserId = value; }
		}
			
		/// <summary>
		/// Maps to User.Name
		/// </summary>
		public System.String Name
		{
			get
			{
				if(this.IncludeColumn(UserMetadata.ColumnNames.Name))
				{
					return this.Entity.Name;
				}

				return null;
			}
			set { this.Entity.Name = value; }
		}
			
		/// <summary>
		/// Maps to User.PasswordHash
		/// </summary>
		public System.String PasswordHash
		{
			get
			{
				if(this.IncludeColumn(UserMetadata.ColumnNames.PasswordHash))
				{
					return this.Entity.PasswordHash;
				}

				return null;
			}
			set { this.Entity.PasswordHash = value; }
		}
			
		/// <summary>
		/// Maps to User.Description
		/// </summary>
		public System.String Description
		{
			get
			{
				if(this.IncludeColumn(UserMetadata.ColumnNames.Description))
				{
					return this.Entity.Description;
				}

				return null;
			}
			set { this.Entity.Description = value; }
		}
			
		/// <summary>
		/// Maps to User.Type
		/// </summary>
		public System.Nullable<System.Int32> Type
		{
			get 
			{
				if(this.IncludeColumn(UserMetadata.ColumnNames.Type))
				{
					return this.Entity.Type;
				}

				return null;			
			}
			set { this.Entity.Type = value; }
		}
			
		/// <summary>
		/// Maps to User.ResetPassword
		/// </summary>
		public System.String ResetPassword
		{
			get
			{
				if(this.IncludeColumn(UserMetadata.ColumnNames.ResetPassword))
				{
					return this.Entity.ResetPassword;
				}

				return null;
			}
			set { this.Entity.ResetPassword = value; }
		}
			
		/// <summary>
		/// Maps to User.Id
		/// </summary>
		public System.Nullable<System.Guid> Id
		{
			get
			{
				if(this.IncludeColumn(UserMetadata.ColumnNames.Id))
				{
					return this.Entity.Id;
				}

				return null;
			}
			set { this.Entity.Id = value; }
		}
			
		/// <summary>
		/// Maps to User.OTPWSecret
		/// </summary>
		public System.String OTPWSecret
		{
			get
			{
				if(this.IncludeColumn(UserMetadata.ColumnNames.OTPWSecret))
				{
					return this.Entity.OTPWSecret;
				}

				return null;
			}
			set { this.Entity.OTPWSecret = value; }
		}
			
		/// <summary>
		/// Maps to User.OTPWInitialPassword
		/// </summary>
		public System.String OTPWInitialPassword
		{
			get
			{
				if(this.IncludeColumn(UserMetadata.ColumnNames.OTPWInitialPassword))
				{
					return this.Entity.OTPWInitialPassword;
				}

				return null;
			}
			set { this.Entity.OTPWInitialPassword = value; }
		}
			
		/// <summary>
		/// Maps to User.OTPWOptions
		/// </summary>
		public System.Nullable<System.Int32> OTPWOptions
		{
			get
			{
				if(this.IncludeColumn(UserMetadata.ColumnNames.OTPWOptions))
				{
					// The enum is cast to Int32 for serialization.
					return (System.Int32)this.Entity.OTPWOptions;
				}

				return null;			
			}
			// A null value, sent when the column is left out, keeps the entity's options.
			set { if (value.HasValue) this.Entity.OTPWOptions = (ZalroRix.Shared.Core.OnetimePasswordOptions)value.Value; }
		}
		
		#endregion	
	
		#region ES

		/// <summary>
		/// Used internally by the framework. You shouldn't need to use this.
		/// </summary>
		public String esRowState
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
		
		/// <summary>
		/// Used internally.
		/// </summary>
		public List<String> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				// The setter appends to the entity's list instead of replacing it, so deserialized
				// names add to any columns already marked.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		
		[XmlIgnore]
		public Dictionary<string, Object> esExtraColumns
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
		
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, Object> extraColumns = this.Entity.GetExtraColumns();				
				DictionaryEntry[] de = new DictionaryEntry[extraColumns.Count];				
				int i = 0;
				foreach(KeyValuePair<string, Object> kvp in extraColumns)
				{
					de[i] = new DictionaryEntry(kvp.Key, kvp.Value);
					i++;
				}
				
				return de;
			}
			set
			{
				System.Collections.Generic.Dictionary<string, Object> extraColumns = new System.Collections.Generic.Dictionary<string, Object>();
				for(int i = 0; i < value.Length; i++)
				{
					// Every extra-column value is stored as it was read.
					extraColumns.Add((String)value[i].Key, value[i].Value);
				}
				
				this.Entity.SetExtraColumns(extraColumns);
			}
		}
		
		/// <summary>
		/// Used internally. This is how the XmlSerializer knows which instance 
		/// of the business entity to serialized.
		/// </summary>
		[XmlIgnore]
		public User Entity
		{
			get
			{
				if(this.entity == null)
					this.theEntity = this.entity = new User();
					
				return this.entity;
			}
			set
			{
				this.theEntity = this.entity = value;
			}
		}
		
		/// <summary>
		/// Conveinence method to get at the state of an object.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Every state first resets to Unchanged through AcceptChanges and then applies the
				// target state. Unknown strings leave the row unchanged.
				switch(value)
				{
					case "Unchanged" : this.theEntity.AcceptChanges(); break;
					case "Added" : this.theEntity.AcceptChanges(); this.theEntity.es.RowState = esDataRowState.Added; break;
					case "Modified" :
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges(); this.theEntity.es.RowState = esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted" : this.theEntity.AcceptChanges(); this.theEntity.MarkAsDeleted(); break;
				}
			}
		}
		
		/// <summary>
		/// Determines whether or not to include this column in serialization.
		/// </summary>
		/// <param name="columnName">The callers tablecolumn name.</param>
		/// <returns>A boolean true or false.</returns>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;
			
			// In dirty-only mode a column is written only if it was modified. In full mode every
			// column is written unless the row is deleted, in which case only the key comes
			// through.
			if(this.dirtyColumnsOnly)
			{
				// Are We Dirty
				if(this.theEntity.es.ModifiedColumns != null)
				{
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						includeColumn = true;
					}
				}
			}
			else // Every Column
			{
				// unless it is deleted
				if(!this.theEntity.es.IsDeleted)
				{
					includeColumn = true;
				}
			}
			
			return includeColumn;
		}
		#endregion				
	}
}
