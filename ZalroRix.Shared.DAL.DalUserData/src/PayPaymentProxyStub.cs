/*
 * Wraps one PayPayment entity for XML or binary serialization and exposes each column as a
 * nullable property that writes straight to the entity. Column getters go through IncludeColumn: a
 * stub built with dirtyColumnsOnly returns only modified columns, and a deleted row returns only
 * its key, read from the original value. esRowState and ModifiedColumns carry the change tracking;
 * setting esRowState on the receiving side rewrites the entity's state through TheRowState. Extra
 * columns are flattened into a DictionaryEntry array because XmlSerializer cannot write a
 * Dictionary.
 */
using System;
using System.Data.Common;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType("PayPaymentProxyStub")]
	public class PayPaymentProxyStub
	{
        /// <summary>
        /// entity and theEntity always point to the same object, because every constructor and the
        /// Entity setter assign both together; theEntity drives row state and column filtering.
        /// </summary>
        [NonSerialized, XmlIgnore, CLSCompliant(false)]
        public PayPayment entity;
        [NonSerialized, XmlIgnore, CLSCompliant(false)]
		protected esEntity theEntity;
        /// <summary>
        /// Only the three-argument constructor sets this; it is not serialized, so a deserialized
        /// stub has it false.
        /// </summary>
        [NonSerialized, XmlIgnore]
        protected bool dirtyColumnsOnly;

		/// <summary>
		/// Creates an empty entity so a deserializer can fill it through the property setters.
		/// </summary>
		public PayPaymentProxyStub()
		{
            theEntity = entity = new PayPayment();
		}
		
		public PayPaymentProxyStub(PayPayment obj)
		{
            theEntity = entity = obj;
		}
		
        public PayPaymentProxyStub(PayPayment obj, bool dirtyColumnsOnly)
		{
            theEntity = entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Goes through Entity, so a stub whose entity is null yields a new empty PayPayment
		/// instead of null.
		/// </summary>
		public static implicit operator PayPayment(PayPaymentProxyStub entity)
		{
            return entity.Entity;
		}
        #region Runtime Bound Entity Mapping
        public System.Type GetEntityType()
        {
            return typeof(PayPayment);
        }
        #endregion

		#region Main Column Properties

		public System.Guid?  PayPaymentId
		{
			get
			{
                // The key does not use IncludeColumn, so it is sent even under dirtyColumnsOnly;
                // for a deleted row it is read from the original column value.
                if (Entity.es.IsDeleted)
                    return (System.Guid?)this.Entity.GetOriginalColumnValue(PayPaymentMetadata.ColumnNames.PayPaymentId);

                return this.Entity.PayPaymentId;
			}
			
			set
			{
				this.Entity.PayPaymentId = value;
			}
		}		
		
		public System.Guid?  PaymentId
		{
			get
			{
                // An excluded column reads as null, which a reader cannot tell apart from a stored
                // null.
                if (IncludeColumn(PayPaymentMetadata.ColumnNames.PaymentId))
                    return this.Entity.PaymentId;
                
                return null;
			}
			
			set
			{
				this.Entity.PaymentId = value;
			}
		}		
		
		public System.DateTime?  PayDueDate
		{
			get
			{
                if (IncludeColumn(PayPaymentMetadata.ColumnNames.PayDueDate))
                    return this.Entity.PayDueDate;
                
                return null;
			}
			
			set
			{
				this.Entity.PayDueDate = value;
			}
		}		
		
		public System.String PayTechBankName
		{
			get
			{
                if (IncludeColumn(PayPaymentMetadata.ColumnNames.PayTechBankName))
				    return this.Entity.PayTechBankName;
				
                return null;
			}
			
			set
			{
				this.Entity.PayTechBankName = value;
			}
		}		
		
		public System.String PayBankDescription
		{
			get
			{
                if (IncludeColumn(PayPaymentMetadata.ColumnNames.PayBankDescription))
				    return this.Entity.PayBankDescription;
				
                return null;
			}
			
			set
			{
				this.Entity.PayBankDescription = value;
			}
		}		
		
		public System.String PayValnerelClearingNo
		{
			get
			{
                if (IncludeColumn(PayPaymentMetadata.ColumnNames.PayValnerelClearingNo))
				    return this.Entity.PayValnerelClearingNo;
				
                return null;
			}
			
			set
			{
				this.Entity.PayValnerelClearingNo = value;
			}
		}		
		
		public System.Boolean?  Salary
		{
			get
			{
                if (IncludeColumn(PayPaymentMetadata.ColumnNames.Salary))
                    return this.Entity.Salary;
                
                return null;
			}
			
			set
			{
				this.Entity.Salary = value;
			}
		}		
		
		public System.Int16?  Flag1
		{
			get
			{
                if (IncludeColumn(PayPaymentMetadata.ColumnNames.Flag1))
                    return this.Entity.Flag1;
                
                return null;
			}
			
			set
			{
				this.Entity.Flag1 = value;
			}
		}		
		
		public System.Int16?  Flag2
		{
			get
			{
                if (IncludeColumn(PayPaymentMetadata.ColumnNames.Flag2))
                    return this.Entity.Flag2;
                
                return null;
			}
			
			set
			{
				this.Entity.Flag2 = value;
			}
		}		
		
		public System.Int16?  Flag3
		{
			get
			{
                if (IncludeColumn(PayPaymentMetadata.ColumnNames.Flag3))
                    return this.Entity.Flag3;
                
                return null;
			}
			
			set
			{
				this.Entity.Flag3 = value;
			}
		}		
		
		public System.String StringFlag
		{
			get
			{
                if (IncludeColumn(PayPaymentMetadata.ColumnNames.StringFlag))
				    return this.Entity.StringFlag;
				
                return null;
			}
			
			set
			{
				this.Entity.StringFlag = value;
			}
		}		
		
		/// <summary>
		/// The setter goes through TheRowState, which resets the entity's tracked changes and then
		/// forces the state given as text.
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
		/// The setter appends the given names to the entity's list instead of replacing it.
		/// </summary>
		public List<string> ModifiedColumns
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
		/// Kept out of XML output; _x_ExtraColumns carries the same data in a form XmlSerializer
		/// can write.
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
				// Copies each pair into an array in dictionary order; for example, {"A":1,"B":2}
				// becomes two entries with keys "A" and "B".
				Dictionary<string, object> d = this.Entity.GetExtraColumns();
				DictionaryEntry[] theArray = new DictionaryEntry[d.Count];

				int i = 0;
				foreach (KeyValuePair<string, object> pair in d)
				{
				    DictionaryEntry de = new DictionaryEntry();
					de.Key = pair.Key;
					de.Value = pair.Value;
					theArray[i] = de;
					i += 1;
				}
				return theArray; 
			} 
			set
			{
				// Keys are cast to string, so a non-string key throws InvalidCastException and a
				// repeated key throws ArgumentException from Dictionary.Add; a null array throws
				// when Length is read.
				Dictionary<string, object> d = new Dictionary<string, object>();
				for (int i = 0; i < value.Length; ++i)
				{
					d.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(d);
			} 
		}

        [XmlIgnore]
        public PayPayment Entity
        {
            get
            {
                // Creates an entity when none is set and keeps theEntity pointing to the same
                // object.
                if (this.entity == null)
                    theEntity = entity = new PayPayment();

                return this.entity;
            }
            // Both fields are replaced, so row state and column filtering use the new entity.
            set { this.theEntity = this.entity = value; }
        }

        protected string TheRowState
        {
            get
            {
                // Returns the enum name, such as "Modified", which is the same text the setter
                // switches on.
                return this.theEntity.es.RowState.ToString();
            }
            set
            {
                // AcceptChanges runs first in every case to clear tracked changes before the sent
                // state is forced ("Modified" keeps the changed columns); any other text is ignored.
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
                        // The list is copied before AcceptChanges clears it, then added back so
                        // the row goes out as Modified with the same changed columns.
                        List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
                        this.theEntity.AcceptChanges();
                        this.theEntity.es.RowState = esDataRowState.Modified;
                        this.theEntity.es.ModifiedColumns.AddRange(modified);
                        break;
                    case "Deleted":
                        this.theEntity.AcceptChanges();
                        this.theEntity.MarkAsDeleted();
                        break;
                }
            }
        }

		/// <summary>
		/// With dirtyColumnsOnly set, only columns named in ModifiedColumns are included; otherwise
		/// every column is included unless the row is deleted. For example, a stub whose
		/// ModifiedColumns holds only the PayDueDate column name returns PayDueDate and null for
		/// Salary.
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
