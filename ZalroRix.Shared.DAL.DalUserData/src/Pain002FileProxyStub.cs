using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
				
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serves as a proxy to the esDatabaseEntity object for remotely evaluating/executing methods.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "Pain002FileProxyStub")]
	public class Pain002FileProxyStub
	{
		#region Constructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public Pain002FileProxyStub()
		{ 
			// The same instance is kept in both fields: entity is the typed handle, theEntity is
			// what row-state and column-inclusion logic read.
			this.theEntity = this.entity = new Pain002File();
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Pain002FileProxyStub"/> class.
		/// </summary>
		/// <param name="obj">The obj.</param>
		public Pain002FileProxyStub(Pain002File obj)
		{ 
			this.theEntity = this.entity = obj;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Pain002FileProxyStub"/> class.
		/// </summary>
		/// <param name="obj">The obj.</param>
		/// <param name="dirtyColumnsOnly">if set to <c>true</c> [dirty columns only].</param>
		public Pain002FileProxyStub(Pain002File obj, bool dirtyColumnsOnly)
		{ 
			// dirtyColumnsOnly is set only here; the other constructors leave it false, so every
			// column of a non-deleted row is serialized.
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		/// Casts the <see cref="Pain002FileProxyStub"/> to <see cref="Pain002File"/>.
		/// </summary>
		/// <param name="entity">The object.</param>
		/// <returns>The result of the conversion.</returns>
		public static implicit operator Pain002File(Pain002FileProxyStub entity) 
		{ 
			// A null stub throws here rather than converting to null.
			return entity.Entity; 
		}
		#endregion
		
		#region Class Properties
		
		/// <summary>
		/// Gets the type of the entity.
		/// </summary>
		/// <returns></returns>
		public Type GetEntityType()							
		{
			return typeof(Pain002File);
		}

		/// <summary>
		/// Maps to Pain002File.Pain002FileId
		/// </summary>
		public Guid? Pain002FileId
		{
			get 
			{ 
				// if the entity is deleted, return the original PK, otherwise return the current PK
				if (this.Entity.es.IsDeleted)
				{
					// A deleted row's current values are not read here; the original key is
					// returned so the receiving tier can still identify the row to delete.
					object o = this.Entity.GetOriginalColumnValue(Pain002FileMetadata.ColumnNames.Pain002FileId);
					return (Guid?)o;
				}
				else
				{
					return this.Entity.Pain002FileId;
				}
			}
			set { this.Entity.Pain002FileId = value; }
		}
		
		/// <summary>
		/// Maps to Pain002File.MessageIdentification
		/// </summary>
		public System.String MessageIdentification
		{
			get 
			{ 
				// this column is not serialized; return null
				if (!this.IncludeColumn(Pain002FileMetadata.ColumnNames.MessageIdentification)) return null;
				
				return this.Entity.MessageIdentification;
			}
			set { this.Entity.MessageIdentification = value; }
		}
		
		/// <summary>
		/// Maps to Pain002File.XmlData
		/// </summary>
		public System.Byte[] XmlData
		{
			get 
			{ 
				// this column is not serialized; return null
				if (!this.IncludeColumn(Pain002FileMetadata.ColumnNames.XmlData)) return null;
				
				return this.Entity.XmlData;
			}
			set { this.Entity.XmlData = value; }
		}
		
		/// <summary>
		/// Used internally by EntitySpaces for Xml and remoting serialization.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}

        public List<string> ModifiedColumns
        {
            get
            {
                return this.Entity.es.ModifiedColumns;
            }

            set
            {
                // The setter appends to the entity's existing list instead of replacing it, so
                // assigning twice can leave duplicate names.
                this.Entity.es.ModifiedColumns.AddRange(value);
            }
        }

        /// <summary>
		/// Gets or sets the esExtraColumns.
		/// </summary>
        [XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			// Ignored by the XML serializer because a Dictionary cannot be serialized as XML;
			// _x_ExtraColumns carries the same data instead.
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}

		/// <summary>
		/// Used internally by EntitySpaces for Xml serialization of <see cref="esExtraColumns"/>. This is just an XmlArray
		/// wrapper for EntityExtraColumns.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get 
			{
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				// Flattens the dictionary into an array the XmlSerializer can write; an empty
				// dictionary gives an empty array, not null.
				DictionaryEntry[] xmlColumns = new DictionaryEntry[extraColumns.Count];
				
				int col = 0;
				foreach(KeyValuePair<string, object> pair in extraColumns)
				{
					DictionaryEntry entry = new DictionaryEntry();
					entry.Key = pair.Key;
					entry.Value = pair.Value;
					xmlColumns[col] = entry;
					col++;
				}
				
				return xmlColumns;
			}
			set
			{ 
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();
				
				// A null array throws here, and a repeated key throws in Add, so the XML must hold
				// each extra column once.
				for (int col = 0; col < value.Length; ++col)
				{
					extraColumns.Add((string)value[col].Key, value[col].Value);
				}
				
				this.Entity.SetExtraColumns(extraColumns);
			}
		}

		/// <summary>
		/// Gets the underlying Pain002File entity.
		/// </summary>
        [XmlIgnore]
        public Pain002File Entity
        {
            get 
            { 
                // Lazily creates an entity so a stub built by the serializer through the default
                // path never hands out null.
                if (this.entity == null)
                    this.theEntity = this.entity = new Pain002File();
				
                return entity; 
            }
            // Both fields are replaced, so row state and column filtering use the new entity.
            set { this.theEntity = this.entity = value; }
        }
		
		#endregion

		#region Protected Helpers
		
		/// <summary>
		/// Gets or sets the state of the the row.
		/// </summary>
		/// <value>The state of the row.</value>
		protected string TheRowState
		{
			get
			{
				// The string form of the row state is what travels; the setter below parses these
				// same names.
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				switch(value)
				{
					case "Unchanged":
						// Any unrecognized string falls through the switch and leaves the row
						// state as it was.
						this.theEntity.AcceptChanges();
						break;
						
					case "Added":
						// AcceptChanges must be performed first because it is overloaded
						// with quite a bit of logic for collections and so forth.
						this.theEntity.AcceptChanges();
						// The state is forced after AcceptChanges because AcceptChanges itself
						// resets it to Unchanged.
						this.theEntity.es.RowState = (EntitySpaces.Interfaces.esDataRowState)esDataRowState.Added;
						break;
						
					case "Modified":
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = (EntitySpaces.Interfaces.esDataRowState)esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
						
					case "Deleted":
						this.theEntity.AcceptChanges();
						// MarkAsDeleted is applied after AcceptChanges so the current values
						// become the originals the Pain002FileId getter reads back.
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}
		
		/// <summary>
		/// Decides whether or not to include a column in the serialization process.
		/// EntityCollections by default send down all rows/columns, that are not "Deleted",
		/// but the proxys can respect EntityColumn behavior; this especially helpful when
		/// using columns that could be very large.
		/// </summary>
		/// <returns>true if the column should be included, false otherwise.</returns>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;
		
			// In dirty-columns mode a deleted row can still send its modified columns; in the
			// other mode a deleted row sends none.
			if (this.dirtyColumnsOnly)
			{
				if ((this.theEntity.es.ModifiedColumns != null) && (this.theEntity.es.ModifiedColumns.Contains(columnName)))
				{
					includeColumn = true;
				}
			}
			else
			{
				// all columns, except deleted rows
				if (!this.theEntity.es.IsDeleted)
				{
					includeColumn = true;
				}
			}
		
			return includeColumn;
		}
		
		#endregion
		
		#region Data Members
		
		/// <summary>
		/// These fields are excluded from both binary and XML serialization; only the public
		/// properties carry the data.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public Pain002File entity;
				
		[NonSerialized]						
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
		#endregion
	}
}
