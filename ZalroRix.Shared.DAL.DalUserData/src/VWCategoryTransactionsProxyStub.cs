/*
 * Wraps a single VWCategoryTransactions entity so that it can be serialized as plain properties.
 * Each column getter first asks IncludeColumn, which hides the column either when only dirty
 * columns are wanted and the column is unmodified, or, in the other mode, when the entity is
 * deleted. Setters write straight through to the entity. esRowState and _x_ExtraColumns carry the
 * row state and the extra columns, and their setters push both back into the entity. Every
 * constructor and the Entity property assign entity and theEntity together.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Xml.Serialization;
	using EntitySpaces.Interfaces;
	using EntitySpaces.Core;


	[Serializable]
	[XmlType("VWCategoryTransactionsProxyStub")]
	public class VWCategoryTransactionsProxyStub
	{
		#region ProxyStub - Private Constructors
		[NonSerialized]
		[XmlIgnore]
		[System.CLSCompliant(false)]
		public VWCategoryTransactions entity;

		/// <summary>
		/// esEntity-typed reference to the same object as entity, used by TheRowState and
		/// IncludeColumn for row-state and modified-column checks.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[System.CLSCompliant(false)]
		protected esEntity theEntity;

		/// <summary>
		/// Not serialized, so it is false after deserialization, and IncludeColumn then reports
		/// every column of a non-deleted entity.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;

		/// <summary>
		/// XmlSerializer needs this public parameterless constructor, and it starts the stub with a
		/// new empty entity.
		/// </summary>
		public VWCategoryTransactionsProxyStub()
		{
			this.theEntity = this.entity = new VWCategoryTransactions();
		}

		public VWCategoryTransactionsProxyStub(VWCategoryTransactions obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public VWCategoryTransactionsProxyStub(VWCategoryTransactions obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		#endregion
		
		#region ProxyStub - static Conversion Operators
		/// <summary>
		/// Goes through Entity, so a stub with no entity yields a new empty one instead of null.
		/// </summary>
		public static implicit operator VWCategoryTransactions(VWCategoryTransactionsProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion

		public System.Type GetEntityType()
		{
			return typeof(VWCategoryTransactions);
		}

		#region ProxyStub - public Properties
		/// <summary>
		/// Every column property below follows this pattern. The getter returns null when
		/// IncludeColumn excludes the column, so null can mean either a null value or a hidden
		/// column, and the setter always writes to Entity.
		/// </summary>
		public System.Nullable<System.Guid> CategoryId
		{
			get
			{
				if(this.IncludeColumn("CategoryId"))
					{return Entity.CategoryId;}

				return null;
			}
			set
			{
					Entity.CategoryId = value;
			}
		}
		
		public System.String Name
		{
			get
			{
				if(this.IncludeColumn("Name"))
					{return Entity.Name;}

				return null;
			}
			set
			{
					Entity.Name = value;
			}
		}
		
		public System.Nullable<System.Guid> MainCategoryId
		{
			get
			{
				if(this.IncludeColumn("MainCategoryId"))
					{return Entity.MainCategoryId;}

				return null;
			}
			set
			{
					Entity.MainCategoryId = value;
			}
		}
		
		public System.Nullable<System.Int16> Type
		{
			get
			{
				if(this.IncludeColumn("Type"))
					{return Entity.Type;}

				return null;
			}
			set
			{
					Entity.Type = value;
			}
		}
		
		public System.String MainName
		{
			get
			{
				if(this.IncludeColumn("MainName"))
					{return Entity.MainName;}

				return null;
			}
			set
			{
					Entity.MainName = value;
			}
		}
		
		public System.Nullable<System.Int32> Index
		{
			get
			{
				if(this.IncludeColumn("Index"))
					{return Entity.Index;}

				return null;
			}
			set
			{
					Entity.Index = value;
			}
		}
		
		public System.Nullable<System.Int32> Flag
		{
			get
			{
				if(this.IncludeColumn("Flag"))
					{return Entity.Flag;}

				return null;
			}
			set
			{
					Entity.Flag = value;
			}
		}
		
		public System.String Comment
		{
			get
			{
				if(this.IncludeColumn("Comment"))
					{return Entity.Comment;}

				return null;
			}
			set
			{
					Entity.Comment = value;
			}
		}
		
		public System.Nullable<System.Decimal> Amount
		{
			get
			{
				if(this.IncludeColumn("Amount"))
					{return Entity.Amount;}

				return null;
			}
			set
			{
					Entity.Amount = value;
			}
		}
		
		public System.Nullable<System.Guid> AccountTransactionId
		{
			get
			{
				if(this.IncludeColumn("AccountTransactionId"))
					{return Entity.AccountTransactionId;}

				return null;
			}
			set
			{
					Entity.AccountTransactionId = value;
			}
		}
		
		public System.Nullable<System.DateTime> BookingDate
		{
			get
			{
				if(this.IncludeColumn("BookingDate"))
					{return Entity.BookingDate;}

				return null;
			}
			set
			{
					Entity.BookingDate = value;
			}
		}
		
		public System.String BookingText1
		{
			get
			{
				if(this.IncludeColumn("BookingText1"))
					{return Entity.BookingText1;}

				return null;
			}
			set
			{
					Entity.BookingText1 = value;
			}
		}
		
		public System.Nullable<System.Guid> AccountId
		{
			get
			{
				if(this.IncludeColumn("AccountId"))
					{return Entity.AccountId;}

				return null;
			}
			set
			{
					Entity.AccountId = value;
			}
		}
		
		public System.String Number
		{
			get
			{
				if(this.IncludeColumn("Number"))
					{return Entity.Number;}

				return null;
			}
			set
			{
					Entity.Number = value;
			}
		}
		
		public System.Nullable<System.Guid> CostCenterId
		{
			get
			{
				if(this.IncludeColumn("CostCenterId"))
					{return Entity.CostCenterId;}

				return null;
			}
			set
			{
					Entity.CostCenterId = value;
			}
		}
		
		public System.String CostCenter
		{
			get
			{
				if(this.IncludeColumn("CostCenter"))
					{return Entity.CostCenter;}

				return null;
			}
			set
			{
					Entity.CostCenter = value;
			}
		}
		
		public System.Nullable<System.Int32> MandatorId
		{
			get
			{
				if(this.IncludeColumn("MandatorId"))
					{return Entity.MandatorId;}

				return null;
			}
			set
			{
					Entity.MandatorId = value;
			}
		}
		
		/// <summary>
		/// Serialized as the name of the row state, such as "Modified". On deserialization the
		/// setter replays that name onto the entity through TheRowState.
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
		
		/// <summary>
		/// Being private, it is not written by XmlSerializer. The setter appends to the entity's
		/// existing list instead of replacing it.
		/// </summary>
		private List<string> ModifiedColumns
		{
			get
			{
				return	this.Entity.es.ModifiedColumns;
			}

			set
			{
				this.Entity.es.ModifiedColumns.AddRange(value);
			}	
		}
		
		/// <summary>
		/// XmlSerializer cannot handle a Dictionary, so this is ignored and _x_ExtraColumns carries
		/// the same data as an array.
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

		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// Copies each pair into the array at position i, so the array length equals the
				// dictionary count, and an empty dictionary gives an empty array.
				Dictionary<string, object> d = this.Entity.GetExtraColumns();
				DictionaryEntry[] de = new DictionaryEntry[d.Count];
				int i = 0;
				
				foreach(KeyValuePair<string, object> pair in d)
				{
				    DictionaryEntry e = new DictionaryEntry();
				    e.Key = pair.Key;
				    e.Value = pair.Value;
				    de[i] = e;
					i++;
				}

				return de;
			}

			set
			{
				// Builds a fresh dictionary and replaces the entity's extra columns with it. A
				// repeated key makes Dictionary.Add throw, and a non-string key fails the cast.
				Dictionary<string, object> d = new Dictionary<string, object>();

				for (int i = 0; i < value.Length; i++)
				{
					// Every extra column value is stored as it was read.
					d.Add((string)value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(d);
			}
		}
		[XmlIgnore]
		public VWCategoryTransactions Entity
		{
			get
			{
				// After XML deserialisation the entity is created lazily here and theEntity is set
				// with it. The setter below updates both fields.
				if(this.entity == null)
				{
					this.theEntity = this.entity = new VWCategoryTransactions();
				}

				return this.entity;
			}
	
			set
			{
				theEntity = entity = value;
			}
		}
		#endregion
		
		#region ProxyStub - Protected Properties
		protected string TheRowState
		{
			get
			{
				// Returns the enum name, so a row state of Added becomes "Added", matching one of
				// the names the setter accepts.
				return this.theEntity.es.RowState.ToString();
			}

			set
			{
				// Each case calls AcceptChanges first and then applies the named state. For
				// "Deleted" it calls MarkAsDeleted instead of assigning RowState. Any other string
				// matches no case and leaves the entity untouched.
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
		#endregion
		
		#region ProxyStub - Protected Methods
		/// <summary>
		/// With dirtyColumnsOnly set, a column is included only if it is listed in ModifiedColumns,
		/// whether or not the entity is deleted. Otherwise every column is included unless the
		/// entity is deleted. For example, a deleted entity whose ModifiedColumns holds "Name"
		/// shows Name when dirtyColumnsOnly is true, and no columns at all when it is false.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
				
			if(this.dirtyColumnsOnly)
			{
				if(this.theEntity.es.ModifiedColumns != null)
					if(this.theEntity.es.ModifiedColumns.Contains(columnName))
						include = true;
			}
			else
			{
				if(!this.theEntity.es.IsDeleted)
					include = true;
			}
			
			return include;
		}
		#endregion
	}
}
