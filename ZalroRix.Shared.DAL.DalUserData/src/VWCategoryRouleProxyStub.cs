/*
 * Wraps one view entity so its columns, row state and extra columns can travel through
 * serialization and be restored on the receiving side. The column properties read from and write
 * to the wrapped entity, but each getter asks IncludeColumn first and yields null for an excluded
 * column. esRowState and _x_ExtraColumns carry the row state and extra columns as a string and an
 * array, and their setters put them back onto the entity. The entity and theEntity fields are
 * assigned together in each constructor and in the Entity setter.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Xml.Schema;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("VWCategoryRouleProxyStub")]
	public class VWCategoryRouleProxyStub
	{
		/// <summary>
		/// Public and holding the same object as theEntity. It is left out of serialization, which
		/// carries its data through the properties below.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public VWCategoryRoule entity;
		
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// This field is not serialized, so a deserialized stub starts with false and shows every
		/// column of an entity that is not deleted.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;

		public VWCategoryRouleProxyStub()
		{
			this.theEntity = this.entity = new VWCategoryRoule();
		}
	
		public VWCategoryRouleProxyStub( VWCategoryRoule obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public VWCategoryRouleProxyStub( VWCategoryRoule obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		public static implicit operator VWCategoryRoule(VWCategoryRouleProxyStub entity)
		{
			return entity.Entity;
		}
		
		public Type GetEntityType()
		{
			return typeof(VWCategoryRoule);
		}

		#region Entity's Data Members
					
		/// <summary>
		/// Like every column property below, the getter returns null when IncludeColumn excludes
		/// the column. The setter always writes through Entity, which creates an entity if none is
		/// held.
		/// </summary>
		public Nullable<System.Guid> CategoryRouleId 
		{
			get 
			{ 
				if (IncludeColumn("CategoryRouleId"))
					return Entity.CategoryRouleId; 
				else
					return null;
			}
			set 
			{
				Entity.CategoryRouleId = value; 
			}
		}
					
		public Nullable<System.Guid> AccountId 
		{
			get 
			{ 
				if (IncludeColumn("AccountId"))
					return Entity.AccountId; 
				else
					return null;
			}
			set 
			{
				Entity.AccountId = value; 
			}
		}
					
		public Nullable<System.Guid> CategoryId 
		{
			get 
			{ 
				if (IncludeColumn("CategoryId"))
					return Entity.CategoryId; 
				else
					return null;
			}
			set 
			{
				Entity.CategoryId = value; 
			}
		}
					
		public Nullable<System.Guid> CostCenterId 
		{
			get 
			{ 
				if (IncludeColumn("CostCenterId"))
					return Entity.CostCenterId; 
				else
					return null;
			}
			set 
			{
				Entity.CostCenterId = value; 
			}
		}
					
		public Nullable<System.Boolean> RouleStatus 
		{
			get 
			{ 
				if (IncludeColumn("RouleStatus"))
					return Entity.RouleStatus; 
				else
					return null;
			}
			set 
			{
				Entity.RouleStatus = value; 
			}
		}
					
		public Nullable<System.Int32> RouleIndex 
		{
			get 
			{ 
				if (IncludeColumn("RouleIndex"))
					return Entity.RouleIndex; 
				else
					return null;
			}
			set 
			{
				Entity.RouleIndex = value; 
			}
		}
					
		public System.String RouleName 
		{
			get 
			{ 
				if (IncludeColumn("RouleName"))
					return Entity.RouleName; 
				else
					return null;
			}
			set 
			{
				Entity.RouleName = value; 
			}
		}
					
		public Nullable<System.Decimal> Amount1 
		{
			get 
			{ 
				if (IncludeColumn("Amount1"))
					return Entity.Amount1; 
				else
					return null;
			}
			set 
			{
				Entity.Amount1 = value; 
			}
		}
					
		public Nullable<System.Decimal> Amount2 
		{
			get 
			{ 
				if (IncludeColumn("Amount2"))
					return Entity.Amount2; 
				else
					return null;
			}
			set 
			{
				Entity.Amount2 = value; 
			}
		}
					
		public Nullable<System.Boolean> PositiveAmount 
		{
			get 
			{ 
				if (IncludeColumn("PositiveAmount"))
					return Entity.PositiveAmount; 
				else
					return null;
			}
			set 
			{
				Entity.PositiveAmount = value; 
			}
		}
					
		public System.String BookingText 
		{
			get 
			{ 
				if (IncludeColumn("BookingText"))
					return Entity.BookingText; 
				else
					return null;
			}
			set 
			{
				Entity.BookingText = value; 
			}
		}
					
		public Nullable<System.Boolean> UseAnd 
		{
			get 
			{ 
				if (IncludeColumn("UseAnd"))
					return Entity.UseAnd; 
				else
					return null;
			}
			set 
			{
				Entity.UseAnd = value; 
			}
		}
					
		public System.String Comment 
		{
			get 
			{ 
				if (IncludeColumn("Comment"))
					return Entity.Comment; 
				else
					return null;
			}
			set 
			{
				Entity.Comment = value; 
			}
		}
					
		public System.String Number 
		{
			get 
			{ 
				if (IncludeColumn("Number"))
					return Entity.Number; 
				else
					return null;
			}
			set 
			{
				Entity.Number = value; 
			}
		}
					
		public Nullable<System.Int32> AccountType 
		{
			get 
			{ 
				if (IncludeColumn("AccountType"))
					return Entity.AccountType; 
				else
					return null;
			}
			set 
			{
				Entity.AccountType = value; 
			}
		}
					
		public System.String Name 
		{
			get 
			{ 
				if (IncludeColumn("Name"))
					return Entity.Name; 
				else
					return null;
			}
			set 
			{
				Entity.Name = value; 
			}
		}
					
		public System.String MainName 
		{
			get 
			{ 
				if (IncludeColumn("MainName"))
					return Entity.MainName; 
				else
					return null;
			}
			set 
			{
				Entity.MainName = value; 
			}
		}
					
		public Nullable<System.Int16> Type 
		{
			get 
			{ 
				if (IncludeColumn("Type"))
					return Entity.Type; 
				else
					return null;
			}
			set 
			{
				Entity.Type = value; 
			}
		}
					
		public System.String CostCenterName 
		{
			get 
			{ 
				if (IncludeColumn("CostCenterName"))
					return Entity.CostCenterName; 
				else
					return null;
			}
			set 
			{
				Entity.CostCenterName = value; 
			}
		}
					
		public Nullable<System.Int32> MandatorId 
		{
			get 
			{ 
				if (IncludeColumn("MandatorId"))
					return Entity.MandatorId; 
				else
					return null;
			}
			set 
			{
				Entity.MandatorId = value; 
			}
		}
						
		#endregion
		
		#region Exposed esEntity Methods & Properties

		/// <summary>
		/// Exposed as a string so that the row state serializes as its enum name, such as Modified.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}

		/// <summary>
		/// The setter appends to the entity's list instead of replacing it, so names already there
		/// stay.
		/// </summary>
		private List<string> ModifiedColumns
		{
			get
			{
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}

		/// <summary>
		/// Excluded from XML, because the same data is written through _x_ExtraColumns as an array.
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
		/// XmlSerializer cannot handle a Dictionary, so the extra columns are converted to and from
		/// an array of DictionaryEntry items. There is one item per key, in the dictionary's
		/// enumeration order.
		/// </summary>
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				Dictionary<string, object> extraColumns = this.Entity.GetExtraColumns();
				DictionaryEntry[] extraDictionary = new DictionaryEntry[extraColumns.Count];
				
				int n = 0;
				foreach (KeyValuePair<string, object> item in extraColumns)
				{
					DictionaryEntry entry = new DictionaryEntry();
					entry.Key = item.Key;
					entry.Value = item.Value;
					extraDictionary[n] = entry;
					n = n + 1;
				}				
				
				return extraDictionary;
			}
			set
			{
				Dictionary<string, object> extraColumns = new Dictionary<string, object>();
					
				// A null array throws here, and a key that is not a string fails the cast.
				for (int i = 0; i < value.Length; i++)
				{
					// Each value is stored as it was read, and a repeated key throws an
					// ArgumentException.
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}
				
				this.Entity.SetExtraColumns(extraColumns);
			}
		}
		
		[XmlIgnore]
		public VWCategoryRoule Entity
		{
			get
			{
				// Created lazily so that a stub whose entity field was cleared still returns an
				// entity. theEntity is set to the same new object.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new VWCategoryRoule();
				}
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
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Each case calls AcceptChanges first and only then sets the wanted state, so the
				// result does not depend on the entity's earlier state. A string matching no case
				// changes nothing.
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
		/// Reads theEntity directly rather than through Entity. With dirtyColumnsOnly set, only
		/// names in ModifiedColumns pass: if ModifiedColumns holds just Amount1, Amount1 returns
		/// its value and RouleName returns null. Otherwise every column passes unless the entity is
		/// marked deleted, in which case all column getters return null.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (dirtyColumnsOnly)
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
				if (!this.theEntity.es.IsDeleted)
				{
					include = true;
				}
			}

			return include;
		}
		
		#endregion
	}
}
