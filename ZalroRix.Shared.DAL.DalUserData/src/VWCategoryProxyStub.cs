/*
 * Wraps one VWCategory so it can be serialized, exposing its columns as nullable properties, its
 * row state as text and its extra columns as a DictionaryEntry array. Each column getter asks
 * IncludeColumn whether to report the value and returns null when it should not. Setters always
 * write through to the wrapped entity. The fields entity and theEntity point to the same object:
 * one typed, one used for row state and modified-column checks. The Entity getter creates a blank
 * entity when none is set.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[System.Xml.Serialization.XmlType("VWCategoryProxyStub")]
	public class VWCategoryProxyStub
	{
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		public VWCategory entity;
			
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		protected esEntity theEntity;
			
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;
		
		#region Constructors

		public VWCategoryProxyStub()
		{
			// Starts with an empty entity that the property setters fill, for example during
			// deserialization.
			this.theEntity = this.entity = new VWCategory();
		}

		public VWCategoryProxyStub(VWCategory obj)
		{
			this.theEntity = this.entity = obj;
		}

		public VWCategoryProxyStub(VWCategory obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		#endregion
		

		public static implicit operator VWCategory(VWCategoryProxyStub entity)
		{
			return entity.Entity;
		}
		
		public Type GetEntityType()
		{
			return typeof(VWCategory);
		}	
		
		#region Entity Properties

		#region CategoryId
			
		public System.Guid? CategoryId
		{
			get
			{
				// Column getters follow this pattern. With dirtyColumnsOnly true and
				// ModifiedColumns holding only "Budget", CategoryId reads null while Budget
				// returns the stored value.
				if(this.IncludeColumn(VWCategoryMetadata.ColumnNames.CategoryId))
					return this.Entity.CategoryId;				
				else
					return null;				
			}
			
			// The setter writes even when the getter would hide the column, so values read from a
			// serialized stub reach the entity.
			set	{ this.Entity.CategoryId = value; }
		}

		#endregion
		
		#region Type
			
		public System.Int16? Type
		{
			get
			{
				if(this.IncludeColumn(VWCategoryMetadata.ColumnNames.Type))
					return this.Entity.Type;				
				else
					return null;				
			}
			
			set	{ this.Entity.Type = value; }
		}

		#endregion
		
		#region SubType
			
		public System.Int16? SubType
		{
			get
			{
				if(this.IncludeColumn(VWCategoryMetadata.ColumnNames.SubType))
					return this.Entity.SubType;				
				else
					return null;				
			}
			
			set	{ this.Entity.SubType = value; }
		}

		#endregion
		
		#region MainCategoryId
			
		public System.Guid? MainCategoryId
		{
			get
			{
				if(this.IncludeColumn(VWCategoryMetadata.ColumnNames.MainCategoryId))
					return this.Entity.MainCategoryId;				
				else
					return null;				
			}
			
			set	{ this.Entity.MainCategoryId = value; }
		}

		#endregion
		
		#region MainCategory
			
		public System.String MainCategory
		{
			get
			{
				if(this.IncludeColumn(VWCategoryMetadata.ColumnNames.MainCategory))
					return this.Entity.MainCategory;				
				else
					return null;				
			}
			
			set	{ this.Entity.MainCategory = value; }
		}

		#endregion
		
		#region Category
			
		public System.String Category
		{
			get
			{
				if(this.IncludeColumn(VWCategoryMetadata.ColumnNames.Category))
					return this.Entity.Category;				
				else
					return null;				
			}
			
			set	{ this.Entity.Category = value; }
		}

		#endregion
		
		#region Budget
			
		public System.Decimal? Budget
		{
			get
			{
				if(this.IncludeColumn(VWCategoryMetadata.ColumnNames.Budget))
					return this.Entity.Budget;				
				else
					return null;				
			}
			
			set	{ this.Entity.Budget = value; }
		}

		#endregion
		
		#region BudgetPeriode
			
		public System.Int32? BudgetPeriode
		{
			get
			{
				if(this.IncludeColumn(VWCategoryMetadata.ColumnNames.BudgetPeriode))
					return this.Entity.BudgetPeriode;				
				else
					return null;				
			}
			
			set	{ this.Entity.BudgetPeriode = value; }
		}

		#endregion
		
		#region BudgetStart
			
		public System.String BudgetStart
		{
			get
			{
				if(this.IncludeColumn(VWCategoryMetadata.ColumnNames.BudgetStart))
					return this.Entity.BudgetStart;				
				else
					return null;				
			}
			
			set	{ this.Entity.BudgetStart = value; }
		}

		#endregion
		
		#region MandatorId
			
		public System.Int32? MandatorId
		{
			get
			{
				if(this.IncludeColumn(VWCategoryMetadata.ColumnNames.MandatorId))
					return this.Entity.MandatorId;				
				else
					return null;				
			}
			
			set	{ this.Entity.MandatorId = value; }
		}

		#endregion
		#endregion
		
		/// <summary>
		/// Carries the row state as text, for example "Modified", so the receiving side can restore
		/// it through TheRowState.
		/// </summary>
		public string esRowState
		{
			get	{ return this.TheRowState; }
			set { this.TheRowState = value; }
		}			

		#region Private Methods
		
		private List<string> ModifiedColumns
		{
			get	
			{ 
				return this.Entity.es.ModifiedColumns;
			}
			
			set
			{	
				// Appends to the existing list instead of replacing it, so names already present
				// stay and may repeat.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		
		#endregion
		
		#region Protected Properties
		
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
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{	
				// Copies each entry into the array in the dictionary's enumeration order; an empty
				// dictionary gives an empty array.
				Dictionary<string, object> dict = this.Entity.GetExtraColumns();
				DictionaryEntry[] array = new DictionaryEntry[dict.Count];
				
				int i = 0;
				foreach(KeyValuePair<string, object> kvp in dict)
				{
					DictionaryEntry de = new DictionaryEntry();
					de.Key = kvp.Key;
					de.Value = kvp.Value;
					array[i] = de;
					i++;
				}
				return array;
			}
			
			set
			{
				// Builds a new dictionary and replaces the entity's extra columns with it. A
				// repeated key makes Dictionary.Add throw ArgumentException, and a non-string key
				// fails the cast.
				Dictionary<string, object> dict = new Dictionary<string, object>();
				for(int i = 0; i < value.Length; i++)
				{
					// Every extra-column value is stored as it was read.
					dict.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(dict);
			}
		}
	
		[XmlIgnore]
		public VWCategory Entity
		{
			get
			{
				// Creates a blank entity on demand so callers never get null; both fields are set
				// together.
				if(this.entity == null)
					this.theEntity = this.entity = new VWCategory();
				
				return this.entity;
			}
			
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}

		protected string TheRowState
		{
			get
			{
				// Returns the enum name, such as "Added", which matches the text the setter
				// accepts.
				return this.theEntity.es.RowState.ToString();
			}
			
			set
			{
				// Each case first calls AcceptChanges to reset the entity, then applies the
				// requested state. "Deleted" is applied through MarkAsDeleted. Text matching no
				// case leaves the state as it is.
				switch(value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
						
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
						
					case "Modified":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						break;
						
					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}
		
		
		/// <summary>
		/// With dirtyColumnsOnly set, a column is included only if ModifiedColumns lists it, and a
		/// null list includes nothing. Otherwise every column is included unless the entity is
		/// deleted, so a deleted entity reports all columns as null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null)
				{
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}			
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
