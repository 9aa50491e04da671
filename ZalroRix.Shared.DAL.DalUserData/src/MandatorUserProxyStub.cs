/*
 * Wraps one MandatorUser entity so serializers can carry it. Key columns, row state,
 * modified-column names and extra columns are public properties that forward every get and set to
 * the entity. When deserializing, the parameterless constructor supplies an empty entity and the
 * setters fill it in. The esRowState setter then resets change tracking to the state that was
 * sent. The implicit conversion returns the entity.
 */
using System;  
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data.Common;
using System.Data.SqlTypes;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;



namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'MandatorUser' table
	/// </summary>

	[Serializable]
	[XmlType(TypeName="MandatorUserProxyStub")]
	public class MandatorUserProxyStub 
	{
		#region Private Members		
		/// <summary>
		/// Both fields point at the same entity; every constructor, the Entity getter and the Entity
		/// setter set them together.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public MandatorUser entity;

		/// <summary>
		/// Holds the same object as entity, typed as esEntity for the row-state and
		/// column-inclusion helpers.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// Read only by IncludeColumn; not serialized, so it is false on the receiving side.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
		#endregion	

		#region Constructors		
		/// <summary>
		/// Gives the serializer an entity to fill in.
		/// </summary>
		public MandatorUserProxyStub()
		{
			this.theEntity = this.entity = new MandatorUser();
		}

		public MandatorUserProxyStub(MandatorUser obj)
		{
			this.theEntity = this.entity = obj;
		}

		public MandatorUserProxyStub(MandatorUser obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion	
		
		#region Serializer Helper Functions		
		/// <summary>
		/// Uses Entity, so a stub with no entity yields a new empty one.
		/// </summary>
		public static implicit operator MandatorUser(MandatorUserProxyStub entity) 
		{ 
			return entity.Entity;
		}
		#endregion
		
		
		#region ICollectionSerializeAble Members		

		public Type GetEntityType()
		{			
			return typeof(MandatorUser);			
		}

		#endregion		

		#region Public Properties		
				
		public System.Nullable<System.Int32> MandatorId
		{
			get
			{
				// A deleted entity reports its originally loaded MandatorId via
				// GetOriginalColumnValue; a null original gives null.
				if(this.Entity.es.IsDeleted)
					return (System.Nullable<System.Int32>)this.Entity.GetOriginalColumnValue(MandatorUserMetadata.ColumnNames.MandatorId);
				else
					return this.Entity.MandatorId;
			}
			// Writes the current value whether or not the entity is deleted.
			set{ this.Entity.MandatorId = value; }
		}

		public System.Nullable<System.Int32> UserId
		{
			get
			{
				if(this.Entity.es.IsDeleted)
					return (System.Nullable<System.Int32>)this.Entity.GetOriginalColumnValue(MandatorUserMetadata.ColumnNames.UserId);
				else
					return this.Entity.UserId;
			}
			set{ this.Entity.UserId = value; }
		}


		/// <summary>
		/// The row state as its enum name, for example "Added".
		/// </summary>
		public string esRowState
		{
			get
			{
				return TheRowState;
			}
			set
			{
				TheRowState = value;
			}
		}

		/// <summary>
		/// The setter appends to the entity's existing list instead of replacing it.
		/// </summary>
		public List<string>  ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}


		/// <summary>
		/// XmlSerializer cannot write a Dictionary, so XML carries this data through
		/// _x_ExtraColumns.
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

		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{ 
				// Each key/value pair becomes one DictionaryEntry; no extra columns gives an empty
				// array.
				Dictionary<string, object> dictionary = this.Entity.GetExtraColumns(); 
				DictionaryEntry[] array = new DictionaryEntry[dictionary.Count];
				int i = 0;
				foreach(string key in dictionary.Keys) 
				{ 
					array[i] = new DictionaryEntry(key, dictionary[key]);
					i++;
				}
				return array;
			}

			// Every extra column value is stored as it was read; duplicate keys throw
			// ArgumentException.
			set
			{ 
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				for(int i = 0; i < value.Length; i++) 
				{ 
					dictionary.Add((string)value[i].Key, value[i].Value); 
				}
				
				// The rebuilt dictionary replaces whatever extra columns the entity had.
				this.Entity.SetExtraColumns(dictionary); 
			}
		}
		#endregion	

		#region Entity Property		
		/// <summary>
		/// Creates an empty entity when entity is null and keeps both fields on the same object.
		/// </summary>
		[XmlIgnore]
		public MandatorUser Entity
		{
			get
			{
				if (this.entity == null)
					this.theEntity = this.entity = new MandatorUser();	
				return this.entity;
			}

			set
			{
				this.theEntity = this.entity = value;
			}
		}
		#endregion	

		#region TheRowState Property		
		/// <summary>
		/// The setter first clears tracking with AcceptChanges and then restores the named state;
		/// strings other than the four names are ignored.
		/// </summary>
		protected string TheRowState
		{
			get 
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				switch(value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
	
					case "Added":
						
						this.theEntity.AcceptChanges();
						// Re-marked as Added after accepting, so the row will be inserted.
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
	
					case "Modified":
						// The names are copied before AcceptChanges, then added back to the
						// entity's live list after the state is set to Modified.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
	
					case "Deleted":
	
						// Accepting first means MarkAsDeleted applies to a row with no pending
						// edits.
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}
		#endregion

		#region Include Helper		
		/// <summary>
		/// In dirty-columns mode, true only for a name in ModifiedColumns; otherwise true for every
		/// column of a row that is not deleted. Example: a deleted row with dirtyColumnsOnly false
		/// gives false for any name.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null 
					&& this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				if(!this.theEntity.es.IsDeleted) 
				{
					include = true;
				}
			}

			return include;
		}
		#endregion
	}
}
