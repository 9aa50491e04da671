/*
 * Serializable wrapper around one VWLastTxPerMonth entity that exposes its columns, row state and
 * extra columns as plain public members for XML and binary transport. Getters consult
 * IncludeColumn, so a stub built with dirtyColumnsOnly returns only modified columns and null for
 * the rest. Setters always write through to the entity. The entity and theEntity fields are
 * assigned together to the same object, one typed for column access and the other as esEntity for
 * state handling.
 */
using System;
using System.Data;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Xml.Serialization.XmlType("VWLastTxPerMonthProxyStub")]
	public class VWLastTxPerMonthProxyStub
	{
		#region Constructors

		/// <summary>
		/// Creates an empty entity, used when a serializer constructs the stub before setting its
		/// properties.
		/// </summary>
		public VWLastTxPerMonthProxyStub()
		{
			this.theEntity = this.entity = new VWLastTxPerMonth();
		}

		public VWLastTxPerMonthProxyStub(VWLastTxPerMonth obj) 										
		{
			this.theEntity = this.entity = obj;
		}

		public VWLastTxPerMonthProxyStub(VWLastTxPerMonth obj, bool dirtyColumnsOnly) 										
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		public static implicit operator VWLastTxPerMonth(VWLastTxPerMonthProxyStub entity)
		{
			return entity.Entity;
		}

		#endregion

		#region EntityType

		public Type GetEntityType()
		{
			return typeof(VWLastTxPerMonth);
		}

		#endregion

		#region Properties

		#region AccountId		
		
		public System.Guid? AccountId
		{
			get
			{
				// Returns null when the column is excluded, even if the entity holds a value; the
				// other column getters follow the same rule.
				if (this.IncludeColumn(VWLastTxPerMonthMetadata.PropertyNames.AccountId))
				{
					return Entity.AccountId;
				}
				else
				{
					return null;
				}
			}
			
			set { Entity.AccountId = value; }
		}

		#endregion
		
			
		#region Year		
		
		public System.Int32? Year
		{
			get
			{
				if (this.IncludeColumn(VWLastTxPerMonthMetadata.PropertyNames.Year))
				{
					return Entity.Year;
				}
				else
				{
					return null;
				}
			}
			
			set { Entity.Year = value; }
		}

		#endregion
		
			
		#region Month		
		
		public System.Int32? Month
		{
			get
			{
				if (this.IncludeColumn(VWLastTxPerMonthMetadata.PropertyNames.Month))
				{
					return Entity.Month;
				}
				else
				{
					return null;
				}
			}
			
			set { Entity.Month = value; }
		}

		#endregion
		
			
		#region BookingDate		
		
		public System.DateTime? BookingDate
		{
			get
			{
				if (this.IncludeColumn(VWLastTxPerMonthMetadata.PropertyNames.BookingDate))
				{
					return Entity.BookingDate;
				}
				else
				{
					return null;
				}
			}
			
			set { Entity.BookingDate = value; }
		}

		#endregion
		
			
		#region ClosingBalance		
		
		public System.Decimal? ClosingBalance
		{
			get
			{
				if (this.IncludeColumn(VWLastTxPerMonthMetadata.PropertyNames.ClosingBalance))
				{
					return Entity.ClosingBalance;
				}
				else
				{
					return null;
				}
			}
			
			set { Entity.ClosingBalance = value; }
		}

		#endregion
		

		#region EntityState

		/// <summary>
		/// Carried as text. The getter gives the row state name, and the setter accepts Unchanged,
		/// Added, Modified or Deleted; any other text is ignored.
		/// </summary>
		public string esRowState 
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}

		#endregion

		#region ModifiedColumns

		private List<string> ModifiedColumns
		{
			get { return Entity.es.ModifiedColumns; }
			// Appends to the entity's modified column list rather than replacing it.
			set 
			{ 
				foreach(string column in value)
				{
					Entity.es.ModifiedColumns.Add(column);
				}
			}			
		}

		#endregion

		#region Extra Column Infrastructure		

		[System.Xml.Serialization.XmlIgnore]
		public Dictionary<string,object> esExtraColumns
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
		/// XML serialization cannot write a Dictionary, so extra columns travel as an array of
		/// DictionaryEntry pairs.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string,object> list = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[list.Count];
				int i = 0;
				System.Collections.DictionaryEntry item;
				
				foreach (KeyValuePair<string, object> kvp in list)
				{
					item = new System.Collections.DictionaryEntry();
					item.Key = kvp.Key;
					item.Value = kvp.Value;
					array[i] = item;
					i++;
				}
				return array;
			}
			
			set
			{
				Dictionary<string,object> list = new Dictionary<string,object>();
				
				// Keys are cast to string, and a repeated key makes Dictionary.Add throw. The
				// rebuilt dictionary replaces the entity's extra columns as a whole.
				for (int i = 0; i < value.Length; i++)
				{
					// Each value is stored as it was read.
					list.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(list);				
			}
		}

		#endregion

		#region Entity
		
		[System.Xml.Serialization.XmlIgnore]
		public VWLastTxPerMonth Entity
		{
			get
			{
				// Recreates an empty entity when the field is null. Because the field is
				// NonSerialized, it is null after a deserializer that skips constructors.
				if(this.entity == null)
					this.theEntity = this.entity = new VWLastTxPerMonth();
					
				return this.entity;
			}
			
			// Both fields are replaced, so row state and column filtering use the new entity.
			set
			{
				this.theEntity = this.entity = value;
			}
		}
		#endregion
		
		#region TheEntity

		protected string TheRowState
		{
			get { return this.theEntity.es.RowState.ToString(); }
			set
			{ 
				switch(value)
				{
					// Each case first accepts changes to clear the current state and then sets the
					// target state; for Deleted, MarkAsDeleted then flags the now unchanged row.
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Added;
						break;
					
					case "Modified":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = esDataRowState.Modified;
						break;
					
					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}
		
		#endregion
		
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)] 
		public VWLastTxPerMonth entity;

		#region IncludingColumn

		/// <summary>
		/// With dirtyColumnsOnly, a column counts only if it is in ModifiedColumns; the name passed
		/// is a property name, which equals the column name for every column here. Otherwise every
		/// column counts unless the entity is deleted, so all getters on a deleted entity's stub
		/// return null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null)
				{			
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}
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
		#endregion
		#region Private
	
		[CLSCompliant(false)]
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected EntitySpaces.Core.esEntity theEntity;
		
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;
		#endregion
	}
}
