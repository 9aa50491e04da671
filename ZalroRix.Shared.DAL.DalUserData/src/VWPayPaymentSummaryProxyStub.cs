/*
 * Stands in for one VWPayPaymentSummary entity during serialization. Its public properties expose
 * the five view columns, the row state as text and the extra columns, while the entity references
 * themselves are never serialized. Getters pass through IncludeColumn and return null for excluded
 * columns, and setters write straight into the entity. The Entity property creates that entity on
 * demand, so a deserializer can fill an empty stub. The fields entity and theEntity must point at
 * the same object, and every assignment in this class sets both together.
 */
using System;
using System.Xml.Serialization;
using ZalroRix.Shared.DAL.DalUserData;
using EntitySpaces;
namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[XmlType(TypeName="VWPayPaymentSummaryProxyStub")]
	public class VWPayPaymentSummaryProxyStub
	{
        /// <summary>
        /// Typed reference used by the column properties; theEntity below is the same object seen
        /// as esEntity, used for row state and column checks.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        [field: System.CLSCompliant(false)]
        public VWPayPaymentSummary entity;
        [NonSerialized]
        [XmlIgnore]
        [CLSCompliant(false)]
        protected EntitySpaces.Core.esEntity theEntity;
        /// <summary>
        /// Not serialized, so a deserialized stub has it false and IncludeColumn falls back to the
        /// deleted check.
        /// </summary>
        [NonSerialized]
        [XmlIgnore]
        protected bool dirtyColumnsOnly;

        #region Constructors

		/// <summary>
		/// Gives a deserializer a fresh entity to fill through the property setters.
		/// </summary>
		public VWPayPaymentSummaryProxyStub()
		{
			this.theEntity = this.entity = new VWPayPaymentSummary();
		}
		
		public VWPayPaymentSummaryProxyStub(VWPayPaymentSummary obj)
		{
			this.theEntity = this.entity = obj;
		}
		
		public VWPayPaymentSummaryProxyStub(VWPayPaymentSummary obj, bool dirtyColumnsOnly)
		{
		    this.theEntity = this.entity = obj;
            this.dirtyColumnsOnly = dirtyColumnsOnly;		
		}

        #endregion

        #region Operators

        /// <summary>
        /// Goes through Entity, so a stub whose entity field is null converts to a new empty
        /// entity.
        /// </summary>
        public static implicit operator VWPayPaymentSummary(VWPayPaymentSummaryProxyStub entity)
        {
            return entity.Entity;
        }

        #endregion

	    #region Helper Function

        public System.Type GetEntityType()
        {
            return typeof(VWPayPaymentSummary);
        }

        #endregion

		#region Exposed Fields
		
		public String PayTechBankName
		{
			get
			{
				// Example: with dirtyColumnsOnly true and ModifiedColumns holding only "Total",
				// this returns null while Total returns its value.
				return this.IncludeColumn("PayTechBankName") ? Entity.PayTechBankName : null;
			}
			
			set
			{
				Entity.PayTechBankName = value;
			}
		}
		
		public String PayValnerelClearingNo
		{
			get
			{
				return this.IncludeColumn("PayValnerelClearingNo") ? Entity.PayValnerelClearingNo : null;
			}
			
			set
			{
				Entity.PayValnerelClearingNo = value;
			}
		}
		
		public String PayBankDescription
		{
			get
			{
				return this.IncludeColumn("PayBankDescription") ? Entity.PayBankDescription : null;
			}
			
			set
			{
				Entity.PayBankDescription = value;
			}
		}
		
		public Int32? Anzahl
		{
			get
			{
				// Excluded or deleted rows read as null, the same as a database null.
				return this.IncludeColumn("Anzahl") ? Entity.Anzahl : null;
			}
			
			set
			{
				Entity.Anzahl = value;
			}
		}
		
		public Decimal? Total
		{
			get
			{
				return this.IncludeColumn("Total") ? Entity.Total : null;
			}
			
			set
			{
				Entity.Total = value;
			}
		}
		
		/// <summary>
		/// Carries the row state as text; assigning it rewrites the entity's state through
		/// TheRowState.
		/// </summary>
		public System.String esRowState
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
		/// Private, so XmlSerializer skips it; its setter appends to the entity's list rather than
		/// replacing it.
		/// </summary>
		private System.Collections.Generic.List<System.String> ModifiedColumns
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
		/// Hidden from XML because XmlSerializer cannot handle a Dictionary; _x_ExtraColumns
		/// carries the same data as an array.
		/// </summary>
		[XmlIgnore]
		public System.Collections.Generic.Dictionary<System.String,System.Object> esExtraColumns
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
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// Copies each pair into a DictionaryEntry array sized to the dictionary's count;
				// an empty dictionary gives an empty array.
				System.Collections.Generic.Dictionary<System.String,System.Object> dict = this.Entity.GetExtraColumns();
				
				System.Collections.DictionaryEntry[] colList = new System.Collections.DictionaryEntry[dict.Count];
				int counter = 0;
				
				foreach (System.Collections.Generic.KeyValuePair<System.String, System.Object> kvp in dict)
				{
				   	System.Collections.DictionaryEntry de = new System.Collections.DictionaryEntry();
				   	de.Key = kvp.Key;
				   	de.Value = kvp.Value;
				   	colList[counter] = de;
				   	counter += 1;					
				}
				
				return colList;
			}
			
			set
			{
				// A new dictionary is built and handed over whole, replacing the entity's extra
				// columns rather than merging with them.
				System.Collections.Generic.Dictionary<System.String, System.Object> dict  = new System.Collections.Generic.Dictionary<System.String,System.Object>();

				
				for(int i = 0; i < value.Length; i++)
				{
					// Every extra column value is stored as it was read, and a repeated key throws
					// ArgumentException.
					dict.Add((System.String)(value[i].Key), (value[i].Value));
				}
				
				this.Entity.SetExtraColumns(dict);
			}
		}
		
		#endregion	
		
		#region ProxyStub Helper Methods
		
		[XmlIgnore]
		public VWPayPaymentSummary Entity
		{
			get
			{
				// Lazy creation keeps Entity from returning null.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new VWPayPaymentSummary();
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
                // Values match esDataRowState names as the getter writes them; any other string,
                // null included, matches no case and leaves the state as it is. Each case first
                // calls AcceptChanges and then applies the target state, and Unchanged stops after
                // AcceptChanges.
                switch (value)
                {
                    case "Unchanged":
                        {
                            this.theEntity.AcceptChanges();
                            break;
                        }
                    case "Added":
                        {
                            this.theEntity.AcceptChanges();
                            this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
                            break;
                        }
                    case "Modified":
                        {
                            this.theEntity.AcceptChanges();
                            this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;								
                            break;
                        }
                    case "Deleted":
                        {
                            this.theEntity.AcceptChanges();
                            this.theEntity.MarkAsDeleted();
                            break;
                        }
                }			
            }
        }		
        
        /// <summary>
        /// Returns true only for a column listed as modified when dirtyColumnsOnly is set, or for
        /// any column of a non-deleted entity otherwise.
        /// </summary>
        protected bool IncludeColumn(string columnName)
        {
            bool result = false;

            if (this.dirtyColumnsOnly)
            {
                // A null ModifiedColumns list counts as nothing modified, so every column is
                // excluded.
                if (this.theEntity.es.ModifiedColumns != null)
                {
                    if (this.theEntity.es.ModifiedColumns.Contains(columnName))
                    {
                        result = true;
                    }                        
                }                
            }
            else
            {
                // A deleted entity exposes no column values, so its stub carries mainly its row
                // state.
                if (!this.theEntity.es.IsDeleted)
                {
                    result = true;
                }  
            }
            
            return result;
        } 

        #endregion
 	}
}
