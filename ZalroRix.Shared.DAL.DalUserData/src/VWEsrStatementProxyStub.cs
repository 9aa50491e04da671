/*
 * Wraps one VWEsrStatement so it can pass through XmlSerializer or binary serialization, exposing
 * each column as a public property that reads from and writes to the wrapped entity. Column
 * getters ask IncludeColumn first, so with dirtyColumnsOnly set only modified columns carry
 * values, and a deleted row carries none. Row state travels as a string through esRowState, and
 * extra columns travel as a DictionaryEntry array through _x_ExtraColumns. Every constructor and
 * the Entity property set entity and theEntity to the same object; theEntity is typed as esEntity
 * to reach its es members.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serves as a wrapper class for VWEsrStatement.
	/// It should be used for serialization purposes only.
	/// </summary>
	[System.Serializable]
	[System.Xml.Serialization.XmlType(TypeName = "VWEsrStatementProxyStub")]
	public class VWEsrStatementProxyStub
	{
		/// <summary>
		/// XmlSerializer needs a parameterless constructor; it then fills the new empty entity
		/// through the property setters.
		/// </summary>
		public VWEsrStatementProxyStub()
		{
			theEntity = this.entity = new VWEsrStatement();
		}
	
		public VWEsrStatementProxyStub(VWEsrStatement obj)
		{
			theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// With dirtyColumnsOnly true, getters return values only for columns in the entity's
		/// ModifiedColumns; the flag is not serialized, so a deserialized stub falls back to false.
		/// </summary>
		public VWEsrStatementProxyStub(VWEsrStatement obj, bool dirtyColumnsOnly)
		{
			theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
	
		/// <summary>
		/// Unwraps through Entity, so a stub holding no entity yields a new empty one.
		/// </summary>
		public static implicit operator VWEsrStatement(VWEsrStatementProxyStub entity)
		{
			return entity.Entity;
		}
	
		// The entity that is serialized/deserialized
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		public VWEsrStatement entity;
		
		// Here as a convience function to call esEntity methods
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;		
		
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly = false;
		
		public System.Type GetEntityType()
		{
			return typeof(VWEsrStatement);
		}	
		
		/// <summary>
		/// Every column property follows this pattern: the getter returns the entity's value only
		/// when IncludeColumn allows it, and otherwise null, so excluded columns are written empty;
		/// the setter always writes straight to Entity.
		/// </summary>
		public System.Nullable<System.Guid> EsrStatementId
        {
            get	
			{
				if(this.IncludeColumn("EsrStatementId")) 
					return this.Entity.EsrStatementId;
				else
					return default(System.Nullable<System.Guid>);
			}
			set { this.Entity.EsrStatementId = value; }
        }
        public System.Nullable<System.Guid> AccountId
        {
            get	
			{
				if(this.IncludeColumn("AccountId")) 
					return this.Entity.AccountId;
				else
					return default(System.Nullable<System.Guid>);
			}
			set { this.Entity.AccountId = value; }
        }
        public System.Nullable<System.Guid> EsrFileId
        {
            get	
			{
				if(this.IncludeColumn("EsrFileId")) 
					return this.Entity.EsrFileId;
				else
					return default(System.Nullable<System.Guid>);
			}
			set { this.Entity.EsrFileId = value; }
        }
        public System.String Type
        {
            get	
			{
				if(this.IncludeColumn("Type")) 
					return this.Entity.Type;
				else
					return null;
			}
			set { this.Entity.Type = value; }
        }
        public System.String Description
        {
            get	
			{
				if(this.IncludeColumn("Description")) 
					return this.Entity.Description;
				else
					return null;
			}
			set { this.Entity.Description = value; }
        }
        public System.String CustomerNo
        {
            get	
			{
				if(this.IncludeColumn("CustomerNo")) 
					return this.Entity.CustomerNo;
				else
					return null;
			}
			set { this.Entity.CustomerNo = value; }
        }
        public System.String ReferenceNo
        {
            get	
			{
				if(this.IncludeColumn("ReferenceNo")) 
					return this.Entity.ReferenceNo;
				else
					return null;
			}
			set { this.Entity.ReferenceNo = value; }
        }
        public System.String BesrId
        {
            get	
			{
				if(this.IncludeColumn("BesrId")) 
					return this.Entity.BesrId;
				else
					return null;
			}
			set { this.Entity.BesrId = value; }
        }
        public System.String Currency
        {
            get	
			{
				if(this.IncludeColumn("Currency")) 
					return this.Entity.Currency;
				else
					return null;
			}
			set { this.Entity.Currency = value; }
        }
        public System.Nullable<decimal> Amount
        {
            get	
			{
				if(this.IncludeColumn("Amount")) 
					return this.Entity.Amount;
				else
					return default(System.Nullable<decimal>);
			}
			set { this.Entity.Amount = value; }
        }
        public System.String TransactionId
        {
            get	
			{
				if(this.IncludeColumn("TransactionId")) 
					return this.Entity.TransactionId;
				else
					return null;
			}
			set { this.Entity.TransactionId = value; }
        }
        public System.Nullable<System.DateTime> DatwelleTro
        {
            get	
			{
				if(this.IncludeColumn("DatwelleTro")) 
					return this.Entity.DatwelleTro;
				else
					return default(System.Nullable<System.DateTime>);
			}
			set { this.Entity.DatwelleTro = value; }
        }
        public System.Nullable<System.DateTime> DateProcessing
        {
            get	
			{
				if(this.IncludeColumn("DateProcessing")) 
					return this.Entity.DateProcessing;
				else
					return default(System.Nullable<System.DateTime>);
			}
			set { this.Entity.DateProcessing = value; }
        }
        public System.Nullable<System.DateTime> DateCrediting
        {
            get	
			{
				if(this.IncludeColumn("DateCrediting")) 
					return this.Entity.DateCrediting;
				else
					return default(System.Nullable<System.DateTime>);
			}
			set { this.Entity.DateCrediting = value; }
        }
        public System.String MicrofilmNo
        {
            get	
			{
				if(this.IncludeColumn("MicrofilmNo")) 
					return this.Entity.MicrofilmNo;
				else
					return null;
			}
			set { this.Entity.MicrofilmNo = value; }
        }
        public System.Nullable<int> RejectCode
        {
            get	
			{
				if(this.IncludeColumn("RejectCode")) 
					return this.Entity.RejectCode;
				else
					return default(System.Nullable<int>);
			}
			set { this.Entity.RejectCode = value; }
        }
        public System.String CurrencyFees
        {
            get	
			{
				if(this.IncludeColumn("CurrencyFees")) 
					return this.Entity.CurrencyFees;
				else
					return null;
			}
			set { this.Entity.CurrencyFees = value; }
        }
        public System.Nullable<decimal> FeesAmount
        {
            get	
			{
				if(this.IncludeColumn("FeesAmount")) 
					return this.Entity.FeesAmount;
				else
					return default(System.Nullable<decimal>);
			}
			set { this.Entity.FeesAmount = value; }
        }
        public System.Byte[] OrigianlData
        {
            get	
			{
				if(this.IncludeColumn("OrigianlData")) 
					return this.Entity.OrigianlData;
				else
					return null;
			}
			set { this.Entity.OrigianlData = value; }
        }
        public System.Nullable<int> FileNumber
        {
            get	
			{
				if(this.IncludeColumn("FileNumber")) 
					return this.Entity.FileNumber;
				else
					return default(System.Nullable<int>);
			}
			set { this.Entity.FileNumber = value; }
        }

		/// <summary>
		/// Public string form of the row state so it can be serialized; it only forwards to
		/// TheRowState.
		/// </summary>
		public string esRowState
		{
			get { return this.TheRowState; }
			set { this.TheRowState = value; }
		}
		
		protected string TheRowState
		{
			get
			{
				// Returns the enum name, such as "Modified" or "Deleted".
				return theEntity.es.RowState.ToString();
			}

			set
			{
				// AcceptChanges runs first in each case, so the entity starts clean before the
				// target state is applied; any string other than these four names leaves the
				// entity untouched.
				switch(value)
				{
					case "Unchanged":	theEntity.AcceptChanges();	break;
					case "Added":		theEntity.AcceptChanges(); theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;		break;
					case "Modified":	theEntity.AcceptChanges(); theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;	break;
					case "Deleted":		theEntity.AcceptChanges(); theEntity.MarkAsDeleted();	break;
				}
			}
		}
		
		/// <summary>
		/// Decides per column whether a getter reports its value. Example: with dirtyColumnsOnly
		/// true and ModifiedColumns holding only "Amount", Amount returns its value while Currency
		/// returns null; with dirtyColumnsOnly false every column is included unless the entity is
		/// deleted, in which case none is.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if(this.dirtyColumnsOnly)
			{
				// A null ModifiedColumns list means no column counts as modified, so nothing is
				// included.
				if (this.theEntity.es.ModifiedColumns != null)
				{
					if (this.theEntity.es.ModifiedColumns.Contains(columnName))
						include = true;
				}
			}
			else if(!this.theEntity.es.IsDeleted)
			{
				include = true;
			}
			
			return include;
		}
		
		/// <summary>
		/// Private, so XmlSerializer does not use it; its setter appends to the existing list
		/// rather than replacing it.
		/// </summary>
		private System.Collections.Generic.List<string> ModifiedColumns
		{
			get { return Entity.es.ModifiedColumns; }
			set { Entity.es.ModifiedColumns.AddRange(value); }
		}

		/// <summary>
		/// XmlSerializer cannot write a Dictionary, so this form is excluded and _x_ExtraColumns
		/// carries the same data.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
		{
			get { return Entity.GetExtraColumns(); }
			set { Entity.SetExtraColumns(value); }
		}
		
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns")]
		[System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// Copies each extra column into an array of the same length in enumeration order;
				// two extras give entries at index 0 and 1, and none gives an empty array, not
				// null.
				System.Collections.Generic.Dictionary<string, object> extraColumns = Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] extras = new System.Collections.DictionaryEntry[extraColumns.Count];

				int i = 0;
				foreach (System.Collections.Generic.KeyValuePair<string, object> extra in extraColumns)
				{
					System.Collections.DictionaryEntry extraDict= new System.Collections.DictionaryEntry();
					extraDict.Key = extra.Key;
					extraDict.Value = extra.Value;
					extras[i] = extraDict;
					i++;
				}
				return extras;
			}

			set 
			{
				System.Collections.Generic.Dictionary<string, object> extraColumns = new System.Collections.Generic.Dictionary<string, object>();

				for (int i = 0; i < value.Length; i++)
				{
					// Every value is stored as it was read; a repeated key throws from Add. A null
					// array throws on Length.
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}
				// Replaces the entity's extra columns with the rebuilt dictionary.
				Entity.SetExtraColumns(extraColumns);
			}

		}

		/// <summary>
		/// The entity associated with the proxy stub. 
		/// </summary> 
		[System.Xml.Serialization.XmlIgnore]
		public VWEsrStatement Entity
		{
			get
			{
				if(this.entity == null)
				{
					// Lazily creates an empty entity so the getter never returns null, and keeps
					// theEntity pointing at the same object.
					this.theEntity = this.entity = new VWEsrStatement();
				}				
				return entity as VWEsrStatement;			
			}
			
			set
			{
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
	}
}
