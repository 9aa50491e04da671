/*
 * Wraps one Version entity in a form XmlSerializer can write and read back. Both entity fields
 * always refer to the same object. On output, the getters can drop columns that were not modified
 * and report the row state as text. On input, the setters write values into the entity, replay
 * that row state and rebuild extra columns from a flat array.
 */
using System;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{

	/// <summary>
	/// This proxy object is intended ONLY to be used during serialization/deserialization
	/// of the Version obj. Users should interface with the main Version 
	/// entity only. This object is an XML/SOAP serializable object.
	/// </summary>
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName="VersionProxyStub")]
	public class VersionProxyStub		
	{	
		/// <summary>
		/// Typed and base-typed references to the same Version; every constructor and the Entity
		/// setter assign both together.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		public Version entity;
		
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		
		/// <summary>
		/// Not serialized, so a stub rebuilt by deserialization has it false, and IncludeColumn
		/// then includes every column of a non-deleted entity.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;
		
		public VersionProxyStub()
		{
			this.theEntity = this.entity = new Version();
		}
		
		public VersionProxyStub(Version obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// This proxy object is intended ONLY to be used during serialization/deserialization
		/// of the Version obj. Users should interface with the main Version 
		/// entity only. This object is an XML/SOAP serializable object.
		/// </summary>
		public VersionProxyStub(Version obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		public static implicit operator Version(VersionProxyStub entity)
		{
			return entity.Entity;
		}
		
		#region Expose Entity's Internals
		
		public System.Type GetEntityType()
		{
			return typeof(Version);
		}
		
		public System.Guid? VersionId
		{
			get
			{
				// VersionId skips IncludeColumn, so the key is emitted even when only other
				// columns changed; for a deleted row the original column value is returned.
				if (this.Entity.es.IsDeleted)
				{
					return (System.Guid?)this.Entity.GetOriginalColumnValue("VersionId");
				}
				else
				{
					return this.Entity.VersionId;
				}
			}
			
			set
			{
				this.Entity.VersionId = value;
			}							
		}
		
		public System.Int32? Version
		{
			get
			{
				// Returns null when the column is excluded; for example, with dirtyColumnsOnly
				// true and ModifiedColumns holding only MigrationDate, Version reads as null while
				// MigrationDate is returned.
				if(this.IncludeColumn("Version"))
					return this.Entity.Version;
				else
					return null;
			}
			
			set
			{
				this.Entity.Version = value;
			}							
		}
		
		public System.DateTime? MigrationDate
		{
			get
			{
				if(this.IncludeColumn("MigrationDate"))
					return this.Entity.MigrationDate;
				else
					return null;
			}
			
			set
			{
				this.Entity.MigrationDate = value;
			}							
		}
		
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

		public System.Collections.Generic.List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			
			// Appends rather than replaces, so names already in the entity's list stay.
			set
			{
				this.Entity.es.ModifiedColumns.AddRange(value);
			}							
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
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
		/// XmlSerializer cannot write a Dictionary, so extra columns are flattened into
		/// DictionaryEntry items, one per column, in the dictionary's enumeration order.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type=typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				System.Collections.Generic.Dictionary<string, object> extraCols = this.Entity.GetExtraColumns();
				
				System.Collections.DictionaryEntry[] entries = new System.Collections.DictionaryEntry[extraCols.Count];
				
				int i = 0;
				foreach(System.Collections.Generic.KeyValuePair<string, object> item in extraCols)
				{
					System.Collections.DictionaryEntry dEntry = new System.Collections.DictionaryEntry();
					dEntry.Key = item.Key;
					dEntry.Value = item.Value;
					entries[i] = dEntry;
					i++;
				}
				
				return entries;	
			}
			
			set
			{
				// A fresh dictionary replaces the entity's extra columns; a duplicate key makes
				// Add throw, and a non-string key makes the cast throw.
				System.Collections.Generic.Dictionary<string, object> extraCols = new System.Collections.Generic.Dictionary<string, object>();
				
				for(int i = 0; i < value.Length; i++)
				{
					// Every extra column value is stored as it was read.
					extraCols.Add((string)value[i].Key, value[i].Value);
				}
				
				this.Entity.SetExtraColumns(extraCols);
			}							
		}

		[System.Xml.Serialization.XmlIgnore]
		public Version Entity
		{
			get
			{
				// Creates a blank Version when entity is null, so the getters do not fail on a
				// null entity.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new Version();
				}
				
				return this.entity;
			} 
			
			// Both fields are replaced, so row state and column filtering use the new entity.
			set
			{
				this.theEntity = this.entity = value;
			} 
		}
		
		#endregion
		
		#region Private Methods
		
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// Each case first calls AcceptChanges and then forces the requested state; text
				// other than the four names leaves the entity unchanged.
				switch (value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Added;
						break;
					
					case "Modified":
						// ModifiedColumns is copied before AcceptChanges and added back
						// afterwards, so the record of changed columns survives the reset.
						System.Collections.Generic.List<string> modified = new System.Collections.Generic.List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					
					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;

					default:
						break;
				}
			}
		}

		protected bool IncludeColumn(string columnName)
		{
			// With dirtyColumnsOnly, a column is included only if ModifiedColumns names it.
			// Otherwise every column is included unless the entity is deleted, so a deleted row
			// exposes only its key.
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null)
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
						include = true;
				}
			}
			else if (!this.theEntity.es.IsDeleted)
			{
				include = true;
			}
			
			return include;
		}
		#endregion
	}
}
