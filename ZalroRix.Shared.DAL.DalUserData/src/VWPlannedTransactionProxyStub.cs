/*
 * Carries one VWPlannedTransaction through serialization by exposing its columns, its row state
 * and its extra columns as plain public properties. Each column getter asks IncludeColumn whether
 * to return the entity's value or the type's default, and each setter writes straight through to
 * the entity. The wrapped entity is excluded from serialization. The Entity getter recreates it
 * when it is missing, and esRowState and _x_ExtraColumns restore the state that the column values
 * alone cannot carry.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[System.Xml.Serialization.XmlType("VWPlannedTransactionProxyStub")]
	[Serializable]
	public class VWPlannedTransactionProxyStub
	{
		public VWPlannedTransactionProxyStub()
		{
			this.theEntity = this.entity = new VWPlannedTransaction();
		}
		
		public VWPlannedTransactionProxyStub(VWPlannedTransaction obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// dirtyColumnsOnly is set only here; the other constructors leave it false, so every
		/// column of a non-deleted entity is exposed.
		/// </summary>
		public VWPlannedTransactionProxyStub(VWPlannedTransaction obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		/// Returns the wrapped entity itself, creating an empty one first if none is held.
		/// </summary>
		public static implicit operator VWPlannedTransaction(VWPlannedTransactionProxyStub entity)
		{
			return entity.Entity;
		}
		
		public Type GetEntityType()
		{
			return typeof(VWPlannedTransaction);
		}
	
		public Nullable<System.Guid> PlannedTransactionId 
		{
			get
			{ 
				if(this.IncludeColumn("PlannedTransactionId"))
					return this.Entity.PlannedTransactionId; 
				return default(Nullable<System.Guid>);
			}
			set { this.Entity.PlannedTransactionId = value; }
		}		
	
		public System.String Description 
		{
			get
			{ 
				if(this.IncludeColumn("Description"))
					return this.Entity.Description; 
				return default(System.String);
			}
			set { this.Entity.Description = value; }
		}		
	
		public Nullable<System.Guid> AccountId 
		{
			get
			{ 
				if(this.IncludeColumn("AccountId"))
					return this.Entity.AccountId; 
				return default(Nullable<System.Guid>);
			}
			set { this.Entity.AccountId = value; }
		}		
	
		public System.String Number 
		{
			get
			{ 
				if(this.IncludeColumn("Number"))
					return this.Entity.Number; 
				return default(System.String);
			}
			set { this.Entity.Number = value; }
		}		
	
		public System.String Currency 
		{
			get
			{ 
				if(this.IncludeColumn("Currency"))
					return this.Entity.Currency; 
				return default(System.String);
			}
			set { this.Entity.Currency = value; }
		}		
	
		public System.String PropNumber 
		{
			get
			{ 
				if(this.IncludeColumn("PropNumber"))
					return this.Entity.PropNumber; 
				return default(System.String);
			}
			set { this.Entity.PropNumber = value; }
		}		
	
		/// <summary>
		/// The column name checked here is "BC", not the property name Bc, which matches the name
		/// the query class uses for this column.
		/// </summary>
		public System.String Bc 
		{
			get
			{ 
				if(this.IncludeColumn("BC"))
					return this.Entity.Bc; 
				return default(System.String);
			}
			set { this.Entity.Bc = value; }
		}		
	
		public Nullable<System.Int32> Type 
		{
			get
			{ 
				if(this.IncludeColumn("Type"))
					return this.Entity.Type; 
				return default(Nullable<System.Int32>);
			}
			set { this.Entity.Type = value; }
		}		
	
		public Nullable<System.Decimal> Amount 
		{
			get
			{ 
				if(this.IncludeColumn("Amount"))
					return this.Entity.Amount; 
				return default(Nullable<System.Decimal>);
			}
			set { this.Entity.Amount = value; }
		}		
	
		public Nullable<System.Int32> Periode 
		{
			get
			{ 
				if(this.IncludeColumn("Periode"))
					return this.Entity.Periode; 
				return default(Nullable<System.Int32>);
			}
			set { this.Entity.Periode = value; }
		}		
	
		public System.String FirstEvent 
		{
			get
			{ 
				if(this.IncludeColumn("FirstEvent"))
					return this.Entity.FirstEvent; 
				return default(System.String);
			}
			set { this.Entity.FirstEvent = value; }
		}		
	
		public Nullable<System.Int32> Flag 
		{
			get
			{ 
				if(this.IncludeColumn("Flag"))
					return this.Entity.Flag; 
				return default(Nullable<System.Int32>);
			}
			set { this.Entity.Flag = value; }
		}		
	
		public Nullable<System.Int32> SplitCount 
		{
			get
			{ 
				if(this.IncludeColumn("SplitCount"))
					return this.Entity.SplitCount; 
				return default(Nullable<System.Int32>);
			}
			set { this.Entity.SplitCount = value; }
		}		
	
		public System.String Category 
		{
			get
			{ 
				if(this.IncludeColumn("Category"))
					return this.Entity.Category; 
				return default(System.String);
			}
			set { this.Entity.Category = value; }
		}		
	
		public System.String CostCenter 
		{
			get
			{ 
				if(this.IncludeColumn("CostCenter"))
					return this.Entity.CostCenter; 
				return default(System.String);
			}
			set { this.Entity.CostCenter = value; }
		}		
	
		public System.String Comment 
		{
			get
			{ 
				if(this.IncludeColumn("Comment"))
					return this.Entity.Comment; 
				return default(System.String);
			}
			set { this.Entity.Comment = value; }
		}		
	

		/// <summary>
		/// Carries the entity's row state as its enum name; TheRowState shows how a received value
		/// is applied.
		/// </summary>
		public String esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}
	
		/// <summary>
		/// The setter appends to the entity's existing modified-column list rather than replacing
		/// it.
		/// </summary>
		private List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}

		[System.Xml.Serialization.XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value); }
		}
		
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			// esExtraColumns carries XmlIgnore because the XML serializer cannot write a
			// Dictionary, so this flattened array is the only form of the extra columns that is
			// written to XML.
			get 
			{ 
				var dict =  this.Entity.GetExtraColumns();
				var de = new DictionaryEntry[dict.Count];
				int i = 0;
				foreach (KeyValuePair<string, object> kvp in dict)
				{
					DictionaryEntry entry = new DictionaryEntry();
					entry.Key = kvp.Key;
					entry.Value = kvp.Value;
					de[i++] = entry;
				}
				return de;
			}

			// Every extra column value is stored as it was read, and a duplicate key makes Add
			// throw.
			set 
			{
				var dict = new System.Collections.Generic.Dictionary<string, object>();
				for(int i = 0; i < value.Length; i++)
				{
					dict.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(dict);
			}
		}
		
		[System.Xml.Serialization.XmlIgnore]
		public VWPlannedTransaction Entity
		{
			// Fields marked NonSerialized come back null after binary deserialization, so a new
			// empty entity is created on first access. It is stored in both fields so they point
			// at the same object.
			get
			{
				if(this.entity == null)
					this.theEntity = this.entity = new VWPlannedTransaction();

				return this.entity;		
			}
			set { this.theEntity = this.entity = value; }
		}
		
		/// <summary>
		/// Every recognized value first calls AcceptChanges and then applies the named state. When
		/// the column properties were assigned before this, the modifications they recorded are
		/// discarded, and only the named state remains. Any other string leaves the entity
		/// untouched.
		/// </summary>
		protected String TheRowState
		{
			get { return this.theEntity.es.RowState.ToString(); }
			set 
			{ 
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
					// Deleted is reached by accepting the row and then marking it deleted, rather
					// than by assigning the state directly.
					case "Deleted":
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}
		
		/// <summary>
		/// In dirty-columns mode a column is included only if the entity lists it as modified,
		/// whether or not the entity is deleted. Otherwise every column is included unless the
		/// entity is deleted. Example: a deleted entity sent with dirtyColumnsOnly false returns
		/// null from every column getter.
		/// </summary>
		protected Boolean IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{
				if (this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName)) include = true;
			}
			else
			{
				if (!this.theEntity.es.IsDeleted) include = true;
			}
			
			return include;
		}

		/// <summary>
		/// Holds the wrapped entity as its concrete type; theEntity holds the same object typed as
		/// esEntity for row-state work.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		public VWPlannedTransaction entity;
		
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		protected esEntity theEntity;
		
		/// <summary>
		/// This field is not serialized, so a deserialized stub has it false.
		/// </summary>
		[NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected Boolean dirtyColumnsOnly;
	}
}
