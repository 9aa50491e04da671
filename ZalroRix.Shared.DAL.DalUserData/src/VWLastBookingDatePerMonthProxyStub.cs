/*
 * Wraps one VWLastBookingDatePerMonth so its columns, row state and extra columns can pass through
 * XML serialization for web method calls. The entity and theEntity fields always point to the same
 * object. The column properties read through IncludeColumn, which hides unmodified columns in
 * dirty-columns mode and every column of a deleted row, and they write straight to the entity. The
 * esRowState and _x_ExtraColumns properties carry the remaining state and rebuild it on the entity
 * when set.
 */
using System;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.DAL.DalUserData;


namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("VWLastBookingDatePerMonthProxyStub")]
	public class VWLastBookingDatePerMonthProxyStub
	{
		/// <summary>
		/// Called by ASP.NET WebMethods to serialize the class...
		/// this objects main property is the Static Entity.
		/// </summary>  
		/// 
		[XmlIgnore]
		[NonSerialized]
		[System.CLSCompliant(false)]
		public VWLastBookingDatePerMonth entity;
		
		/// <summary>
		/// Same object as entity, typed as the base esEntity for row-state and modified-column
		/// access.
		/// </summary>
		[XmlIgnore]
		[NonSerialized]
		[System.CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;
		
		/// <summary>
		/// When true, column getters return only columns listed in the entity's ModifiedColumns;
		/// only the two-argument constructor sets it.
		/// </summary>
		[XmlIgnore]
		[NonSerialized]		
		protected bool dirtyColumnsOnly = false;
		
		/// <summary>
		/// Gives deserialization an empty entity for the property setters to fill.
		/// </summary>
		public VWLastBookingDatePerMonthProxyStub()
		{
			this.theEntity = this.entity = new VWLastBookingDatePerMonth();				
		}		
		
		public VWLastBookingDatePerMonthProxyStub(VWLastBookingDatePerMonth obj)
		{
			this.theEntity = this.entity = obj;	
		}
        
		public VWLastBookingDatePerMonthProxyStub(VWLastBookingDatePerMonth obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		///   IMPLICITLY converts VWLastBookingDatePerMonthProxyStub to VWLastBookingDatePerMonth
		/// </summary>
		/// <param name="entity"></param>
		public static implicit operator VWLastBookingDatePerMonth(VWLastBookingDatePerMonthProxyStub entity)
		{
			return entity.Entity;
		}		
		
		#region IProxyStub Members
		
		public System.Type GetEntityType()
		{
			return typeof(VWLastBookingDatePerMonth);
		}
		#endregion	
		
	
		public System.Guid? AccountId
		{
			get	
			{ 
				// Returns null instead of the stored value when IncludeColumn excludes the column,
				// so a null here may mean omitted rather than empty; the other three columns
				// behave the same way.
				if(IncludeColumn(VWLastBookingDatePerMonthMetadata.ColumnNames.AccountId))	
					return this.Entity.AccountId;								
				else
					return null;
			}
			
			set 
			{ 
				Entity.AccountId = value;	
			}
		}
		
	
		public System.Int32? Year
		{
			get	
			{ 
				if(IncludeColumn(VWLastBookingDatePerMonthMetadata.ColumnNames.Year))	
					return this.Entity.Year;								
				else
					return null;
			}
			
			set 
			{ 
				Entity.Year = value;	
			}
		}
		
	
		public System.Int32? Month
		{
			get	
			{ 
				if(IncludeColumn(VWLastBookingDatePerMonthMetadata.ColumnNames.Month))	
					return this.Entity.Month;								
				else
					return null;
			}
			
			set 
			{ 
				Entity.Month = value;	
			}
		}
		
	
		public System.DateTime? MaxBookingDate
		{
			get	
			{ 
				if(IncludeColumn(VWLastBookingDatePerMonthMetadata.ColumnNames.MaxBookingDate))	
					return this.Entity.MaxBookingDate;								
				else
					return null;
			}
			
			set 
			{ 
				Entity.MaxBookingDate = value;	
			}
		}
		
	
		
		[XmlIgnore]
		public VWLastBookingDatePerMonth Entity
		{
			get
			{ 
				// Recreates an entity if the field has been set to null, keeping theEntity in
				// step.
				if (this.entity == null)				
					this.theEntity = this.entity = new VWLastBookingDatePerMonth();						
				return this.entity; 
			}	
			
			set
			{ 
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}				
		

		/// <summary>
		/// Used internally by ASP.NET to serialize a WebMethod call 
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
		
		protected string TheRowState
		{
			get 
			{
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{				
				// AcceptChanges runs first in every recognised case so the entity starts clean
				// before the requested state is applied; for example "Modified" accepts changes
				// and then marks the row Modified. An unrecognised string leaves the entity
				// untouched.
				switch(value)
				{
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
		
		/// <summary>
		/// In dirty-columns mode a column is included only if it appears in ModifiedColumns, and a
		/// null list includes nothing; otherwise every column is included unless the row is
		/// deleted. For example, dirtyColumnsOnly true with ModifiedColumns ["Year"] shows Year and
		/// returns null for the other three.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool includeColumn = false;
			
			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null)
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
						includeColumn = true;
				}
			}
			else if (!this.theEntity.es.IsDeleted)
			{
				includeColumn = true;
			}
			
			return includeColumn;
		}
		
		private System.Collections.Generic.List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			
			// Appends to the existing list rather than replacing it.
			set
			{
				Entity.es.ModifiedColumns.AddRange(value);
			}
		}

		/// <summary>
		/// Used to serialize the Entities extra columns...
		/// </summary>
		/// 
		[XmlIgnore]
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
		/// XmlSerializer cannot handle dictionaries, so the extra columns travel as a
		/// DictionaryEntry array under this element name.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type=typeof(System.Collections.DictionaryEntry))]  
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{ 
				System.Collections.Generic.Dictionary<string, object> dict = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[dict.Count];
				int i = 0;				
				
				foreach(System.Collections.Generic.KeyValuePair<string, object> kvp1 in dict)
				{
					System.Collections.DictionaryEntry d1 = new System.Collections.DictionaryEntry();
					d1.Key = kvp1.Key;
					d1.Value = kvp1.Value;
					array[i] = d1;
					++i;	
				}
				
				return array;
			}
			
			set
			{
				System.Collections.Generic.Dictionary<string, object> dict = 
					new System.Collections.Generic.Dictionary<string, object>();
					
				// Keys are cast to string, and Dictionary.Add throws ArgumentException if the
				// array holds the same key twice.
				for(int i = 0; i < value.Length; i++)
				{
					// Every extra column value is stored as it was read.
					dict.Add((string)value[i].Key , value[i].Value);
				}

				this.Entity.SetExtraColumns(dict);
			}
		}
	}
}
