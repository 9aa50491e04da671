/*
 * XML-serializable wrapper for one ContractDtaProtocol entity that carries its column values, row
 * state, modified-column list and extra columns. Getters ask IncludeColumn whether to emit a
 * value: with dirtyColumnsOnly set, only modified columns appear, and for a deleted row every
 * column except the key reads as null. Setters write straight to the entity. Two fields hold the
 * same entity, typed entity and base-typed theEntity, and every constructor and the Entity setter
 * assign both together. When the stub is read back, the parameterless constructor creates a fresh
 * entity, the property setters fill it, and the esRowState setter resets the entity's row state.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace ZalroRix.Shared.DAL.DalUserData
{
	[XmlType("ContractDtaProtocolProxyStub")]
	[Serializable] 
	public class ContractDtaProtocolProxyStub
	{
		#region Constructors
		public ContractDtaProtocolProxyStub()
		{
			this.theEntity = this.entity = new ContractDtaProtocol();
		}

		public ContractDtaProtocolProxyStub(ZalroRix.Shared.DAL.DalUserData.ContractDtaProtocol obj)
		{
			this.theEntity = this.entity = obj;
		}

		/// <summary>
		/// dirtyColumnsOnly is set only through this constructor and is not serialized, so a stub
		/// read back from XML has it false.
		/// </summary>
		public ContractDtaProtocolProxyStub(ZalroRix.Shared.DAL.DalUserData.ContractDtaProtocol obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		public static implicit operator ContractDtaProtocol(ContractDtaProtocolProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion

		#region Entity Type
		public Type GetEntityType()
		{
			return typeof(ContractDtaProtocol);
		}
		#endregion

		#region Properties
		/// <summary>
		/// Typed reference to the entity; the same object is held in theEntity.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public ZalroRix.Shared.DAL.DalUserData.ContractDtaProtocol entity;

		public System.Nullable<System.Guid> ContractDtaProtocolId
		{
			get
			{
				// For a deleted row the key comes from the original column value. The key is never
				// filtered by IncludeColumn, so it is present even when dirtyColumnsOnly hides
				// every other column.
				if(this.Entity.es.IsDeleted)
					return (System.Guid?)this.Entity.GetOriginalColumnValue("ContractDtaProtocolId");

				return Entity.ContractDtaProtocolId;
			}
			set
			{
				Entity.ContractDtaProtocolId = value;
			}
		}

		public System.Nullable<System.Int32> ContractId
		{
			get
			{
				// Example: with dirtyColumnsOnly false and a deleted row this returns null; with
				// it true, ContractId must be in ModifiedColumns.
				if(this.IncludeColumn("ContractId"))
					return Entity.ContractId;
				return null;
			}
			set
			{
				Entity.ContractId = value;
			}
		}

		public System.Nullable<System.DateTime> Received
		{
			get
			{
				if(this.IncludeColumn("Received"))
					return Entity.Received;
				return null;
			}
			set
			{
				Entity.Received = value;
			}
		}

		public System.String DtaProtocolName
		{
			get
			{
				if(this.IncludeColumn("DtaProtocolName"))
					return Entity.DtaProtocolName;
				return null;
			}
			set
			{
				Entity.DtaProtocolName = value;
			}
		}

		public System.String DtaProtocolData
		{
			get
			{
				if(this.IncludeColumn("DtaProtocolData"))
					return Entity.DtaProtocolData;
				return null;
			}
			set
			{
				Entity.DtaProtocolData = value;
			}
		}		
		
		/// <summary>
		/// Serialized as the text of the row state; setting it runs the reset logic in TheRowState.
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

		public List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				// The setter appends to the entity's existing list rather than replacing it.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}	

		[System.Xml.Serialization.XmlIgnore] 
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
		/// XmlSerializer cannot write a Dictionary, so extra columns travel as this DictionaryEntry
		/// array while esExtraColumns is XmlIgnore.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> eColumns = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[eColumns.Count];
				int i = 0;

				foreach(KeyValuePair<string, object> pair in eColumns)
				{
					array[i] = new System.Collections.DictionaryEntry(pair.Key, pair.Value);
					i++;
				}
				return array;
			}
			set
			{
				Dictionary<string, object> eColumns = new Dictionary<string, object>();
				// Dictionary.Add throws if two entries share a key or a key is null.
				for(int i = 0; i < value.Length; i++)
				{
					// Every extra column value is stored as it was read.
					eColumns.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(eColumns);
			}
		}

		[XmlIgnore]
		public ZalroRix.Shared.DAL.DalUserData.ContractDtaProtocol Entity
		{
			get
			{
				// Creates an entity on demand so that getters never dereference null, and keeps
				// theEntity in step.
				if(entity == null)
					this.theEntity = this.entity = new ContractDtaProtocol();			
					
				return this.entity;
			}
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
		#endregion

		#region Protected
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Each case calls AcceptChanges first and then sets the target state. For
				// "Modified", the modified column names are copied before AcceptChanges and added
				// back afterwards so they survive the reset. Any other text is ignored.
				switch( value )
				{
					case "Unchanged": this.theEntity.AcceptChanges(); break;
					case "Added": this.theEntity.AcceptChanges(); this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added; break;
					case "Modified":List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns); this.theEntity.AcceptChanges(); this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified; this.theEntity.es.ModifiedColumns.AddRange(modified); break;
					case "Deleted": this.theEntity.AcceptChanges(); this.theEntity.MarkAsDeleted(); break;
				}
			}
		}
		
		
		/// <summary>
		/// Example: with dirtyColumnsOnly true and ModifiedColumns holding only "Received",
		/// Received is returned and ContractId reads as null. With it false, every column is
		/// included unless the row is deleted. In dirty mode, deletion plays no part.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;
			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
					includeColumn = true;
			}
			else
			{
				if(!this.theEntity.es.IsDeleted)
					includeColumn = true;
			}
			
			return includeColumn;
		}
		
		/// <summary>
		/// Base-typed alias of entity, used for row state and the column filter.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
		#endregion
	}
}
