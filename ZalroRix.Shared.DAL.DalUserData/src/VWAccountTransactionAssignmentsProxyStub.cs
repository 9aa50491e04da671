/*
 * Wraps one VWAccountTransactionAssignments entity so that its columns can be serialized as plain
 * properties. Each property reads through to the wrapped entity and writes to it. Every getter
 * first asks IncludeColumn. With dirtyColumnsOnly set, only columns listed in the entity's
 * ModifiedColumns return values. Otherwise every column returns a value unless the entity is
 * deleted, in which case each getter returns null. esRowState carries the row state as text and
 * reapplies it when set, and _x_ExtraColumns carries the extra columns as an array that XML can
 * hold.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;

namespace ZalroRix.Shared.DAL.DalUserData
{
    [Serializable]
    [XmlType("VWAccountTransactionAssignmentsProxyStub")]
    public class VWAccountTransactionAssignmentsProxyStub
	{
		#region ProxyStub

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public VWAccountTransactionAssignments entity;

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;

		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;

		/// <summary>
		/// Starts with an empty entity. A serializer that builds a stub from XML needs this public
		/// parameterless constructor.
		/// </summary>
		public VWAccountTransactionAssignmentsProxyStub()
		{
			this.theEntity = this.entity = new VWAccountTransactionAssignments();
		}
		
		public VWAccountTransactionAssignmentsProxyStub(VWAccountTransactionAssignments obj)
		{
			this.theEntity = this.entity = obj;
		}		

		public VWAccountTransactionAssignmentsProxyStub(VWAccountTransactionAssignments obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		public static implicit operator VWAccountTransactionAssignments(VWAccountTransactionAssignmentsProxyStub entity)
		{
			// Uses Entity rather than the field, so a stub whose entity is null yields a new empty
			// entity instead of null.
			return entity.Entity;
		}
		
		public System.Type GetEntityType()
		{
			return typeof(VWAccountTransactionAssignments);
		}
		
		#region ProxyStub Properties
		
		public System.Nullable<System.Guid> AccountTransactionId
		{
			get
			{
				// When IncludeColumn is false the getter returns null instead of the stored value.
				// For example, with dirtyColumnsOnly true and ModifiedColumns holding only
				// "Amount", this returns null while Amount returns its value.
				if (IncludeColumn("AccountTransactionId"))
				return this.Entity.AccountTransactionId;
				else
					return default(System.Nullable<System.Guid>);
			}
			set
			{
				// Setters always write through, without checking IncludeColumn.
				this.Entity.AccountTransactionId = value;
			}
		}
		
		public System.Nullable<System.Guid> AccountId
		{
			get
			{
				if (IncludeColumn("AccountId"))
				return this.Entity.AccountId;
				else
					return default(System.Nullable<System.Guid>);
			}
			set
			{
				this.Entity.AccountId = value;
			}
		}
		
		public System.Nullable<System.DateTime> BookingDate
		{
			get
			{
				if (IncludeColumn("BookingDate"))
				return this.Entity.BookingDate;
				else
					return default(System.Nullable<System.DateTime>);
			}
			set
			{
				this.Entity.BookingDate = value;
			}
		}
		
		public System.String BookingText1
		{
			get
			{
				// String columns also come back as null when excluded, so an excluded value and a
				// stored null look alike.
				if (IncludeColumn("BookingText1"))
				return this.Entity.BookingText1;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText1 = value;
			}
		}
		
		public System.String BookingText2
		{
			get
			{
				if (IncludeColumn("BookingText2"))
				return this.Entity.BookingText2;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText2 = value;
			}
		}
		
		public System.String BookingText3
		{
			get
			{
				if (IncludeColumn("BookingText3"))
				return this.Entity.BookingText3;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText3 = value;
			}
		}
		
		public System.String BookingText4
		{
			get
			{
				if (IncludeColumn("BookingText4"))
				return this.Entity.BookingText4;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText4 = value;
			}
		}
		
		public System.String BookingText5
		{
			get
			{
				if (IncludeColumn("BookingText5"))
				return this.Entity.BookingText5;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText5 = value;
			}
		}
		
		public System.String BookingText6
		{
			get
			{
				if (IncludeColumn("BookingText6"))
				return this.Entity.BookingText6;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText6 = value;
			}
		}
		
		public System.String BookingText7
		{
			get
			{
				if (IncludeColumn("BookingText7"))
				return this.Entity.BookingText7;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText7 = value;
			}
		}
		
		public System.String BookingText8
		{
			get
			{
				if (IncludeColumn("BookingText8"))
				return this.Entity.BookingText8;
				else
					return null;
			}
			set
			{
				this.Entity.BookingText8 = value;
			}
		}
		
		public System.Nullable<System.Decimal> Amount
		{
			get
			{
				if (IncludeColumn("Amount"))
				return this.Entity.Amount;
				else
					return default(System.Nullable<System.Decimal>);
			}
			set
			{
				this.Entity.Amount = value;
			}
		}
		
		public System.Nullable<System.Int32> TxIdIntraDay
		{
			get
			{
				if (IncludeColumn("TxIdIntraDay"))
				return this.Entity.TxIdIntraDay;
				else
					return default(System.Nullable<System.Int32>);
			}
			set
			{
				this.Entity.TxIdIntraDay = value;
			}
		}
		
		public System.Nullable<System.Int32> BookingFlag
		{
			get
			{
				if (IncludeColumn("BookingFlag"))
				return this.Entity.BookingFlag;
				else
					return default(System.Nullable<System.Int32>);
			}
			set
			{
				this.Entity.BookingFlag = value;
			}
		}
		
		public System.Nullable<System.Guid> AccountTransactionDescriptionId
		{
			get
			{
				if (IncludeColumn("AccountTransactionDescriptionId"))
				return this.Entity.AccountTransactionDescriptionId;
				else
					return default(System.Nullable<System.Guid>);
			}
			set
			{
				this.Entity.AccountTransactionDescriptionId = value;
			}
		}
		
		public System.Nullable<System.Guid> CategoryId
		{
			get
			{
				if (IncludeColumn("CategoryId"))
				return this.Entity.CategoryId;
				else
					return default(System.Nullable<System.Guid>);
			}
			set
			{
				this.Entity.CategoryId = value;
			}
		}
		
		public System.Nullable<System.Int32> Index
		{
			get
			{
				// "Index" here is a column name, not an indexer.
				if (IncludeColumn("Index"))
				return this.Entity.Index;
				else
					return default(System.Nullable<System.Int32>);
			}
			set
			{
				this.Entity.Index = value;
			}
		}
		
		public System.Nullable<System.Int32> Flag
		{
			get
			{
				if (IncludeColumn("Flag"))
				return this.Entity.Flag;
				else
					return default(System.Nullable<System.Int32>);
			}
			set
			{
				this.Entity.Flag = value;
			}
		}
		
		public System.String Comment
		{
			get
			{
				if (IncludeColumn("Comment"))
				return this.Entity.Comment;
				else
					return null;
			}
			set
			{
				this.Entity.Comment = value;
			}
		}
		
		public System.Nullable<System.Decimal> CategoryAmount
		{
			get
			{
				if (IncludeColumn("CategoryAmount"))
				return this.Entity.CategoryAmount;
				else
					return default(System.Nullable<System.Decimal>);
			}
			set
			{
				this.Entity.CategoryAmount = value;
			}
		}
		
		public System.Nullable<System.Guid> CostCenterId
		{
			get
			{
				if (IncludeColumn("CostCenterId"))
				return this.Entity.CostCenterId;
				else
					return default(System.Nullable<System.Guid>);
			}
			set
			{
				this.Entity.CostCenterId = value;
			}
		}
		
		public System.String CategoryName
		{
			get
			{
				if (IncludeColumn("CategoryName"))
				return this.Entity.CategoryName;
				else
					return null;
			}
			set
			{
				this.Entity.CategoryName = value;
			}
		}
		
		public System.Nullable<System.Int32> SplitCount
		{
			get
			{
				if (IncludeColumn("SplitCount"))
				return this.Entity.SplitCount;
				else
					return default(System.Nullable<System.Int32>);
			}
			set
			{
				this.Entity.SplitCount = value;
			}
		}
		
		#endregion ProxyStub Properties
		
		#region esRowState/TheRowState
		
		/// <summary>
		/// Public so that the row state travels with the serialized stub. It delegates both ways to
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
				// The enum names produced here ("Unchanged", "Added", "Modified", "Deleted") are
				// the strings the setter recognises.
				return this.theEntity.es.RowState.ToString();
			}
			set 
			{
				// Each case first calls AcceptChanges, then applies the target state. A string
				// matching no case, such as an empty one, changes nothing.
				switch (value)
				{
					case "Unchanged":
						theEntity.AcceptChanges();
						break;
					
					case "Added":
						{
							theEntity.AcceptChanges();
							theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
							break;
						}
					
					case "Modified":
						{
							theEntity.AcceptChanges();
							theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
							break;
						}
					
					case "Deleted":
						{
							theEntity.AcceptChanges();	
							// Deleted goes through MarkAsDeleted instead of assigning RowState as
							// Added and Modified do.
							theEntity.MarkAsDeleted();
							break;
						}
				}
			}
		}
		
		#endregion esRowState/TheRowState
		
		#region esDelayLoadProperty
		
		List<string> ModifiedColumns 
		{
			get 
			{
				return this.Entity.es.ModifiedColumns;
			}	
			set
			{
				// Appends to the entity's list rather than replacing it, so existing names stay
				// and the same name can appear twice.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		
		#endregion esDelayLoadProperty

       	/// <summary>
       	/// XmlIgnore keeps the dictionary itself out of XML, which XmlSerializer cannot write.
       	/// _x_ExtraColumns carries the same data.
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
		[XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// Copies the pairs in the dictionary's enumeration order. No extra columns gives a
				// zero-length array.
				Dictionary<string, object> d = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] entries = new System.Collections.DictionaryEntry[d.Count];

				int i = 0;

				foreach (KeyValuePair<string, object> kvp in d)
				{
					System.Collections.DictionaryEntry entry = new System.Collections.DictionaryEntry();
					entry.Key = kvp.Key;
					entry.Value = kvp.Value;
					entries[i] = entry;
					i++;
				}

				return entries;
			}
			// Each value is stored as it was read, and a duplicate key throws ArgumentException
			// from Add.
			set
			{
				// The new dictionary replaces the entity's extra columns entirely. A key that is
				// not a string fails the cast with InvalidCastException.
				Dictionary<string, object> d = new Dictionary<string, object>();

				for(int i = 0; i < value.Length; i++)
				{
					d.Add((string)value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(d);
			}
		}
		
		[XmlIgnore]
		public VWAccountTransactionAssignments Entity
		{
			// The lazy entity creation sets theEntity too, so IncludeColumn and TheRowState never
			// see a null entity. The setter updates both fields.
			get { if (this.entity == null) this.theEntity = this.entity = new VWAccountTransactionAssignments(); return this.entity; }
			set { this.theEntity = this.entity = value; }
		}
		
		/// <summary>
		/// Decides whether a getter returns its column. With dirtyColumnsOnly, only names in
		/// ModifiedColumns count, and deletion is not checked. Without it, deletion alone decides:
		/// a deleted entity excludes every column, although esRowState still reports "Deleted".
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{
				// A null ModifiedColumns list means no column is included.
				if (this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
					include = true;
			}
			else
			{
		        if (this.theEntity.es.IsDeleted == false)
					include = true;
			}

			return include;
		}
		
		#endregion ProxyStub
	}
}
