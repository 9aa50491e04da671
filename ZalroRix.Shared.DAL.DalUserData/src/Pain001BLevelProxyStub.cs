using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using Pain001BLevel = ZalroRix.Shared.DAL.DalUserData.Pain001BLevel;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "Pain001BLevelProxyStub")]
	public class Pain001BLevelProxyStub
	{
		[field: NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public Pain001BLevel entity;

		[field: NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity = null;

		[field: NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;
		
		#region Static Factory methods

		public Pain001BLevelProxyStub()
		{
			// Both fields point at the same entity; IncludeColumn and TheRowState read theEntity,
			// while the properties read Entity.
			this.theEntity = this.entity = new Pain001BLevel();
		}
		
		public Pain001BLevelProxyStub(Pain001BLevel obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public Pain001BLevelProxyStub(Pain001BLevel obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion

		#region Public Properties
			
		/// <summary>
		/// Proxy Stub Method
		/// Maps to Pain001BLevel.Pain001BLevelId
		/// </summary>
		public System.Guid? Pain001BLevelId
		{
			get
			{
				// For a deleted row the key is read from the original values so the receiver can
				// still identify it; the key ignores IncludeColumn.
				if(this.Entity.es.IsDeleted)
					return (System.Guid?) this.Entity.GetOriginalColumnValue("Pain001BLevelId");
				
				return this.Entity.Pain001BLevelId;
			}
		
			set
			{
				this.Entity.Pain001BLevelId = value;
			}
		}
			
		/// <summary>
		/// Proxy Stub Method
		/// Maps to Pain001BLevel.Pain001FileId
		/// </summary>
		public System.Guid? Pain001FileId
		{
			get
			{
				// Returns null for a column that is not included, which a receiver cannot tell
				// apart from a stored null.
				if(this.IncludeColumn("Pain001FileId"))
					return this.Entity.Pain001FileId;
				else
					return null;
			}
		
			set
			{
				this.Entity.Pain001FileId = value;
			}
		}
			
		/// <summary>
		/// Proxy Stub Method
		/// Maps to Pain001BLevel.PmtInfId
		/// </summary>
		public System.String PmtInfId
		{
			get
			{
				if(this.IncludeColumn("PmtInfId"))
					return this.Entity.PmtInfId;
				else
					return null;
			}
		
			set
			{
				this.Entity.PmtInfId = value;
			}
		}
			
		/// <summary>
		/// Proxy Stub Method
		/// Maps to Pain001BLevel.PmtMtd
		/// </summary>
		public System.String PmtMtd
		{
			get
			{
				if(this.IncludeColumn("PmtMtd"))
					return this.Entity.PmtMtd;
				else
					return null;
			}
		
			set
			{
				this.Entity.PmtMtd = value;
			}
		}
			
		/// <summary>
		/// Proxy Stub Method
		/// Maps to Pain001BLevel.BtchBookg
		/// </summary>
		public System.Boolean? BtchBookg
		{
			get
			{
				if(this.IncludeColumn("BtchBookg"))
					return this.Entity.BtchBookg;
				else
					return null;
			}
		
			set
			{
				this.Entity.BtchBookg = value;
			}
		}
			
		/// <summary>
		/// Proxy Stub Method
		/// Maps to Pain001BLevel.InstrPrty
		/// </summary>
		public System.String InstrPrty
		{
			get
			{
				if(this.IncludeColumn("InstrPrty"))
					return this.Entity.InstrPrty;
				else
					return null;
			}
		
			set
			{
				this.Entity.InstrPrty = value;
			}
		}
			
		/// <summary>
		/// Proxy Stub Method
		/// Maps to Pain001BLevel.ReqdExctnDt
		/// </summary>
		public System.DateTime? ReqdExctnDt
		{
			get
			{
				if(this.IncludeColumn("ReqdExctnDt"))
					return this.Entity.ReqdExctnDt;
				else
					return null;
			}
		
			set
			{
				this.Entity.ReqdExctnDt = value;
			}
		}
			
		/// <summary>
		/// Proxy Stub Method
		/// Maps to Pain001BLevel.DebitAccount
		/// </summary>
		public System.String DebitAccount
		{
			get
			{
				if(this.IncludeColumn("DebitAccount"))
					return this.Entity.DebitAccount;
				else
					return null;
			}
		
			set
			{
				this.Entity.DebitAccount = value;
			}
		}
			
		/// <summary>
		/// Proxy Stub Method
		/// Maps to Pain001BLevel.DebitBc
		/// </summary>
		public System.String DebitBc
		{
			get
			{
				if(this.IncludeColumn("DebitBc"))
					return this.Entity.DebitBc;
				else
					return null;
			}
		
			set
			{
				this.Entity.DebitBc = value;
			}
		}
		#endregion
		
		#region Implicit Casting

		/// <summary>
		/// Throws NullReferenceException when the stub is null.
		/// </summary>
		public static implicit operator Pain001BLevel(Pain001BLevelProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion

		#region ProxyStub Helpers
		
		/// <summary>
		/// Called to retrieve the row state between serialization calls.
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

		public System.Type GetEntityType()
		{
			return typeof(Pain001BLevel);
		}

		/// <summary>
		/// Gets a List of strings of modified column names.
		/// </summary>
		public System.Collections.Generic.List<string> ModifiedColumns
		{
			get
			{
				return Entity.es.ModifiedColumns;
			}
			set
			{
				Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		#endregion
		
		#region Extended Properties
		
		/// <summary>
		/// Gets and sets a Dictionary of extra columns.
		/// </summary>
		[XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
		{
			get
			{
				return Entity.GetExtraColumns();
			}
			set
			{
				Entity.SetExtraColumns(value);
			}
		}
		
		/// <summary>
		/// Gets and sets and XML Serializable array of esExtraColumns.
		/// </summary>
		[XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				System.Collections.Generic.Dictionary<string, object> dict = Entity.GetExtraColumns();
				System.Collections.DictionaryEntry [] array = new System.Collections.DictionaryEntry[dict.Count];
				
				int i = 0;
				foreach(System.Collections.Generic.KeyValuePair<string,object> kvp in dict)
				{
					System.Collections.DictionaryEntry entry = new System.Collections.DictionaryEntry();
					entry.Key = kvp.Key;
					entry.Value = kvp.Value;
					
					array[i] = entry;
					++i;
				}
				
				return array;
			}
			
			set
			{
				System.Collections.Generic.Dictionary<string,object> dict = new System.Collections.Generic.Dictionary<string, object>();
				
				for(int i = 0; i < value.Length; i++)
				{
					// A duplicate key in the array makes Dictionary.Add throw, and a null array
					// throws on Length.
					dict.Add((string)value[i].Key, value[i].Value);
				}
				
				Entity.SetExtraColumns(dict);
			}
		}
		#endregion
		
		#region Proxy Stub Helpers

		/// <summary>
		/// Gets the entity.
		/// </summary>
		[XmlIgnore]
		public Pain001BLevel Entity
		{
			get
			{
				if(this.entity == null)
					this.theEntity = this.entity = new Pain001BLevel();
				
				return this.entity;
			}
			// Both fields are replaced, so row state and column filtering use the new entity.
			set
			{
				this.theEntity = this.entity = value;
			}
		}

		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// AcceptChanges runs first so the forced state is not merged with earlier changes
				// (Modified keeps the marked columns); an unrecognized state string leaves the
				// entity unchanged.
				switch(value)
				{
					case "Unchanged":  this.theEntity.AcceptChanges(); break;
					case "Added":  this.theEntity.AcceptChanges(); this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added; break;
					case "Modified":
						List<string> dirtyColumns = this.theEntity.es.ModifiedColumns != null ? new List<string>(this.theEntity.es.ModifiedColumns) : null;
						this.theEntity.AcceptChanges(); this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						if(dirtyColumns != null) this.theEntity.es.ModifiedColumns.AddRange(dirtyColumns);
						break;
					case "Deleted": this.theEntity.AcceptChanges(); this.theEntity.MarkAsDeleted(); break;
				}
			}
		}
		
		/// <summary>
		/// With dirtyColumnsOnly, only modified columns are included; otherwise every column is
		/// included unless the row is deleted.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;
			
			if(dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
				{
					includeColumn = true;
				}
			}
			else
			{
				if(!this.theEntity.es.IsDeleted)
					includeColumn = true;
			}
			
			return includeColumn;
		}
		
		#endregion
	}
	
}
