/*
 * Wraps one VWContractMandator entity in a form that binary and XML serializers can carry. Column
 * values, row state and extra columns appear as public properties that read and write the wrapped
 * entity, while the entity fields themselves are excluded from serialization. When the stub is
 * written, IncludeColumn decides which column getters return a value. When it is read back, the
 * parameterless constructor creates an entity, the setters fill it, and the esRowState setter
 * restores its row state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.Common;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Encapsulates the 'VWContractMandator' table
	/// </summary>

	[Serializable]
	[System.Xml.Serialization.XmlType("VWContractMandatorProxyStub")]
	public class VWContractMandatorProxyStub
	{
		#region Consructors
		public VWContractMandatorProxyStub()
		{
			// Every constructor sets entity and theEntity to the same object. The typed field
			// serves the column properties, and the esEntity field serves row state and column
			// filtering.
			this.theEntity = this.entity = new VWContractMandator();
		}
		
		public VWContractMandatorProxyStub(VWContractMandator obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public VWContractMandatorProxyStub(VWContractMandator obj, bool dirtyColumnsOnly)
		{
            this.theEntity = this.entity = obj;
            this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion

		#region Operators
		public static implicit operator VWContractMandator(VWContractMandatorProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion
		
		#region Entity - For Serialization
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		public VWContractMandator entity;

		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// Not serialized, so a deserialized stub has this set to false, and IncludeColumn falls
		/// back to the deleted-row rule.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;

		public Type GetEntityType()
		{
			return typeof(VWContractMandator);
		}
		#endregion

		#region ContractId - esVWContractMandator_ContractId
		public Nullable<System.Int32> ContractId
		{
			// Returns null when IncludeColumn excludes the column, so to the receiver an excluded
			// value looks the same as a stored null. The other five column properties follow the
			// same pattern.
			get
			{
				if (this.IncludeColumn(VWContractMandatorMetadata.ColumnNames.ContractId))
					return Entity.ContractId;
				else
					return null;
			}
			
			// Setters always write through; dirtyColumnsOnly affects reading only.
			set { Entity.ContractId = value; }
		}
		#endregion
		
		
		#region ContractNo - esVWContractMandator_ContractNo
		public System.String ContractNo
		{
			get
			{
				if (this.IncludeColumn(VWContractMandatorMetadata.ColumnNames.ContractNo))
					return Entity.ContractNo;
				else
					return null;
			}
			
			set { Entity.ContractNo = value; }
		}
		#endregion
		
		
		#region ValnerelContractId - esVWContractMandator_ValnerelContractId
		public System.String ValnerelContractId
		{
			get
			{
				if (this.IncludeColumn(VWContractMandatorMetadata.ColumnNames.ValnerelContractId))
					return Entity.ValnerelContractId;
				else
					return null;
			}
			
			set { Entity.ValnerelContractId = value; }
		}
		#endregion
		
		
		#region MandatorId - esVWContractMandator_MandatorId
		public Nullable<System.Int32> MandatorId
		{
			get
			{
				if (this.IncludeColumn(VWContractMandatorMetadata.ColumnNames.MandatorId))
					return Entity.MandatorId;
				else
					return null;
			}
			
			set { Entity.MandatorId = value; }
		}
		#endregion
		
		
		#region Name - esVWContractMandator_Name
		public System.String Name
		{
			get
			{
				if (this.IncludeColumn(VWContractMandatorMetadata.ColumnNames.Name))
					return Entity.Name;
				else
					return null;
			}
			
			set { Entity.Name = value; }
		}
		#endregion
		
		
		#region ContractName - esVWContractMandator_ContractName
		public System.String ContractName
		{
			get
			{
				if (this.IncludeColumn(VWContractMandatorMetadata.ColumnNames.ContractName))
					return Entity.ContractName;
				else
					return null;
			}
			
			set { Entity.ContractName = value; }
		}
		#endregion
		

		/// <summary>
		/// Used internally for retrieveing and setting the rowstate of the proxy.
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
	
		#region Private Methods
		
		private List<string> ModifiedColumns
		{
			get
			{
				return Entity.es.ModifiedColumns;
			}
			// Appends to the entity's ModifiedColumns instead of replacing them.
			set
			{
				Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		#endregion
		
		#region ExtraColumns
		/// <summary>
		/// A Dictionary&lt;string, object&gt; cannot be XML-serialized, so this property is ignored
		/// and _x_ExtraColumns carries the same data as an array.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Dictionary<string, object> esExtraColumns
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
		
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			// Copies the dictionary into an array in enumeration order. For example, extra columns
			// A=1 and B=2 become two DictionaryEntry items with those keys and values.
			get
			{
				Dictionary<string, object> extraCols = Entity.GetExtraColumns();
				DictionaryEntry[] extraColsArray = new DictionaryEntry[extraCols.Count];
				
				int i = 0;
				foreach (KeyValuePair<string, object> kvp in extraCols)
				{
					DictionaryEntry entry = new DictionaryEntry();
					entry.Key = kvp.Key;
					entry.Value = kvp.Value;					
					extraColsArray[i] = entry;
					i++;
				}
				
				return extraColsArray;
			}
			set
			{
				// Each key is cast to string, so a key that is not a string throws
				// InvalidCastException. The new dictionary replaces the entity's extra columns
				// through SetExtraColumns.
				Dictionary<string, object> tmp = new System.Collections.Generic.Dictionary<string,object>();
				
                for (int i = 0; i < value.Length; i++)
                {
                    // Every value is stored as it was read; a repeated key throws ArgumentException
                    // from Add.
                    tmp.Add((string)value[i].Key, value[i].Value);
                }

				Entity.SetExtraColumns(tmp);
			}
		}
		#endregion
			
		#region Entity
		[System.Xml.Serialization.XmlIgnore]
		public VWContractMandator Entity
		{
			get
			{
				// Creates an entity on demand so that Entity never returns null, and assigns both
				// fields together.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new VWContractMandator();
				}

				return this.entity; 
			}

			set
			{ 
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
		#endregion
		
		#region LoadEntity
		protected string TheRowState
		{
			// AcceptChanges runs first in each listed case, before the Added or Modified state is
			// set or MarkAsDeleted is called. Any string other than the four listed leaves the
			// entity untouched. The getter yields the enum name, so a round trip through
			// esRowState uses these same spellings.
			set
			{
				switch (value)
				{
					case "Unchanged":
					theEntity.AcceptChanges();
						break;
					case "Added":
					theEntity.AcceptChanges();
					theEntity.es.RowState = esDataRowState.Added;
						break;
					case "Modified":
					theEntity.AcceptChanges();
					theEntity.es.RowState = esDataRowState.Modified;
						break;
					case "Deleted":
					theEntity.AcceptChanges();
					theEntity.MarkAsDeleted();
						break;
				}
			}
			get
			{
				return theEntity.es.RowState.ToString();
			}
		}
		#endregion
		
		#region IncludeColumn
		/// <summary>
		/// With dirtyColumnsOnly set, a column is included only if it appears in ModifiedColumns;
		/// otherwise every column is included unless the entity is deleted. For example, if
		/// ModifiedColumns holds only Name and dirtyColumnsOnly is true, Name comes back and the
		/// other five properties return null. A deleted entity with dirtyColumnsOnly false returns
		/// null for all six.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;

			if (this.dirtyColumnsOnly)
			{
				if (theEntity.es.ModifiedColumns != null)
				{
					if (theEntity.es.ModifiedColumns.Contains(columnName))
					{
						include = true;
					}
				}
			}
			else
			{
				if (theEntity.es.IsDeleted == false)
				{
					include = true;
				}
			}

			return include;
		}
		#endregion
		

	}
}
