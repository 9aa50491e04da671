/*
 * Wraps an EDocDocument entity in a serializable stub whose public properties form its XML shape,
 * so a row can be written out and read back. Each column getter asks IncludeColumn whether to emit
 * its value. A stub built with dirtyColumnsOnly sends only the columns listed in the entity's
 * ModifiedColumns. A stub for a deleted entity sends only DocumentId, read from the original
 * value. Setters write straight to the wrapped entity, and esRowState goes through TheRowState,
 * which resets change tracking before it applies the target state.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("EDocDocumentProxyStub")]
	public class EDocDocumentProxyStub
	{
		
		public EDocDocumentProxyStub()
		{
			// XmlSerializer uses this parameterless constructor, so a deserialized stub starts
			// with a fresh entity that the property setters then fill.
			this.theEntity = this.entity = new EDocDocument();
		}

		public EDocDocumentProxyStub(EDocDocument obj)
		{
			this.theEntity = this.entity = obj;
		}

		public EDocDocumentProxyStub(EDocDocument obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			// Only this constructor sets dirtyColumnsOnly. The field isn't serialized, so a
			// deserialized stub falls back to the default false.
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		public static implicit operator EDocDocument(EDocDocumentProxyStub entity)
		{
			return entity.Entity;
		}

		public Type GetEntityType()
		{
			return typeof(EDocDocument);
		}

		#region Columns
		public Guid? DocumentId
		{
			get
			{

				// A deleted row reports its key from the original column value. The key skips
				// IncludeColumn, so it is emitted in both modes, even when dirtyColumnsOnly is set
				// and DocumentId isn't among the modified columns.
				if (this.Entity.es.IsDeleted)
				    return (Guid?)this.Entity.GetOriginalColumnValue(EDocDocumentMetadata.ColumnNames.DocumentId);

				return this.Entity.DocumentId;
			}
			set { this.Entity.DocumentId = value; }
		}

		public Guid? PackageId
		{
			get
			{
				// Example: with dirtyColumnsOnly true and ModifiedColumns holding only
				// "ReadState", ReadState returns the entity's value while PackageId and every
				// other filtered column return null.
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.PackageId))
				    return this.Entity.PackageId;

				return null;
			}
			set { this.Entity.PackageId = value; }
		}

		public Guid? AccountId
		{
			get
			{
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.AccountId))
				    return this.Entity.AccountId;

				return null;
			}
			set { this.Entity.AccountId = value; }
		}

		public Guid? NodeId
		{
			get
			{
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.NodeId))
				    return this.Entity.NodeId;

				return null;
			}
			set { this.Entity.NodeId = value; }
		}

		public Int32? DocumentType
		{
			get
			{
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.DocumentType))
				    return this.Entity.DocumentType;

				return null;
			}
			set { this.Entity.DocumentType = value; }
		}

		public Boolean? ReadState
		{
			get
			{
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.ReadState))
				    return this.Entity.ReadState;

				return null;
			}
			set { this.Entity.ReadState = value; }
		}

		public DateTime? DateTimeCreation
		{
			get
			{
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.DateTimeCreation))
				    return this.Entity.DateTimeCreation;

				return null;
			}
			set { this.Entity.DateTimeCreation = value; }
		}

		public Int32? Language
		{
			get
			{
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.Language))
				    return this.Entity.Language;

				return null;
			}
			set { this.Entity.Language = value; }
		}

		public Int32? FileType
		{
			get
			{
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.FileType))
				    return this.Entity.FileType;

				return null;
			}
			set { this.Entity.FileType = value; }
		}

		public DateTime? StartDate
		{
			get
			{
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.StartDate))
				    return this.Entity.StartDate;

				return null;
			}
			set { this.Entity.StartDate = value; }
		}

		public DateTime? EndDate
		{
			get
			{
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.EndDate))
				    return this.Entity.EndDate;

				return null;
			}
			set { this.Entity.EndDate = value; }
		}

		public DateTime? DueDate
		{
			get
			{
				if(this.IncludeColumn(EDocDocumentMetadata.ColumnNames.DueDate))
				    return this.Entity.DueDate;

				return null;
			}
			set { this.Entity.DueDate = value; }
		}

		/// <summary>
		/// Gets or sets the entity's row state.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}
		
		/// <summary>
		/// Gets or sets the entity's modified column list.
		/// </summary>
		public List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				// The incoming names are appended to the entity's existing list rather than
				// replacing it, and a null value makes AddRange throw.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		
		/// <summary>
		/// Gets or sets the entity's extra/aggregate columns (column name/value pairs) that are outside the purview of the
		/// generated esdll.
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
		/// XmlSerializer can't handle Dictionary&lt;string, object&gt;, so esExtraColumns is
		/// ignored and the pairs travel through this array of DictionaryEntry instead.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				
				// The array is sized from Count and filled in the dictionary's enumeration order;
				// an empty dictionary yields an empty array.
				DictionaryEntry[] list = new DictionaryEntry[extraColumns.Count];
				
				int count = 0;
			
				foreach( KeyValuePair<string,object> pair in extraColumns )
				{
					DictionaryEntry entry = new DictionaryEntry();
					entry.Key = pair.Key;
					entry.Value = pair.Value;
					list[count] = entry;
					count++;
				}
				
				return list;
			}
			set
			{
				// A new dictionary is built from the array, and each key is cast to string, so a
				// non-string key throws InvalidCastException.
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();
				
				for( int i = 0; i < value.Length; i++ )
				{
					// Each value is stored as it was read, and a duplicate key throws in Add.
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}
				
				this.Entity.SetExtraColumns(extraColumns);
			}
		}


		#endregion
		
		#region Entity Property

		/// <summary>
		/// Used internally by the API to get a reference to the associated entity
		/// in a light weight manner to minimize serialization overhead.
		/// </summary>
		[XmlIgnore]
		public EDocDocument Entity
		{
			get
			{
				// When the field is null the entity is recreated, and both fields are assigned so
				// that TheRowState and IncludeColumn, which read theEntity, see the same object.
				if (this.entity == null)
					this.theEntity = this.entity = new EDocDocument();

				return this.entity;
			}
			// Both fields are replaced, so row state and column filtering use the new entity.
			set { this.theEntity = this.entity = value; }
		}

		#endregion

		#region Protected / Private

		/// <summary>
		/// Gets/Sets the associated entity's row state.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				// Returns the esDataRowState name, such as "Modified"; these names are the ones
				// the setter's switch matches.
				return this.theEntity.es.RowState.ToString();
			}

			set
			{
				// Each state first accepts changes to reset tracking and then reapplies the target
				// state ("Modified" keeps the columns the setters changed); unknown names are ignored.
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
						// The names are copied before AcceptChanges so they survive its reset of
						// the entity's own tracking list.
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

		protected bool IncludeColumn(string columnName)
		{
			// Example: with dirtyColumnsOnly false, a deleted entity gives false and any other
			// gives true. With it true, only a name found in ModifiedColumns gives true, whatever
			// the deleted state, and a null list gives false.
			bool include = false;

			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null &&
					this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					include = true;
				}
			}
			else
			{
				if (!this.theEntity.es.IsDeleted)
				{
					include = true;
				}
			}

			return include;
		}

		/// <summary>
		/// entity and theEntity are assigned together by every constructor and by Entity; theEntity
		/// is typed as esEntity for base-class calls. Both are excluded from binary and XML
		/// serialization, so only the public properties carry data.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public EDocDocument entity;

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;

		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;

		#endregion
	}
}
