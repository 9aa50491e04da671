/*
 * Wraps one VWAccount entity in a serializable object whose public properties mirror the view's
 * columns, so XML or binary serialization can write the entity and read it back. Getters go
 * through IncludeColumn, which hides a column by returning null, based on dirtyColumnsOnly and the
 * row state; setters write straight to the wrapped entity. Row state and extra columns travel as
 * plain properties. esRowState is a string that TheRowState applies back onto the entity, and
 * _x_ExtraColumns is an array of key/value entries that is turned back into a dictionary when read
 * in. The constructors and the Entity property keep entity and theEntity on the same object.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region ProxyStub Classes
	
	[ Serializable ]
	[System.Xml.Serialization.XmlType("VWAccountProxyStub")]
	public class VWAccountProxyStub
	{   
		#region Instance Members

		/// <summary>
		/// Public, but left out by both serializers; the data crosses the wire through the column
		/// properties instead.
		/// </summary>
		[ System.Xml.Serialization.XmlIgnore ]
        [ System.NonSerialized                         ]
		[ System.CLSCompliant( false ) ]
		public VWAccount entity;

		/// <summary>
		/// Same object as entity, typed as esEntity for the row-state and column checks in the
		/// helpers below.
		/// </summary>
		[ System.Xml.Serialization.XmlIgnore            ]
        [ System.NonSerialized                          ]
		[ System.CLSCompliant( false )                 ]
		protected esEntity theEntity = null;

        /// <summary>
        /// When true, getters show only the columns listed in the entity's ModifiedColumns. Only
        /// the two-argument constructor sets it, and it is not serialized, so a deserialized stub
        /// has false.
        /// </summary>
        [ System.Xml.Serialization.XmlIgnore ]
        [ System.NonSerialized               ]
        protected bool dirtyColumnsOnly = false;
		
		#endregion

		#region Constructors
		
		/// <summary>
		/// Starts with a fresh VWAccount so a deserializer has an entity to fill through the column
		/// properties.
		/// </summary>
		public VWAccountProxyStub() 
		{
			theEntity = this.entity = new VWAccount();
		}
		
		public VWAccountProxyStub(VWAccount obj) 
		{
			theEntity = this.entity = obj;
		}

        /// <summary>
        /// Used by the collection stub; dirtyColumnsOnly changes what the getters report, not what
        /// the entity holds.
        /// </summary>
        public VWAccountProxyStub(VWAccount obj, bool dirtyColumnsOnly)
        {
            theEntity = this.entity = obj;
            this.dirtyColumnsOnly = dirtyColumnsOnly;
        }
		
		#endregion

		#region Conversion Operators

		/// <summary>
		/// Returns the wrapped entity itself through Entity, which creates an empty one if none is
		/// set.
		/// </summary>
		public static implicit operator VWAccount(VWAccountProxyStub entity)
		{
			return entity.Entity;
		}
		
		#endregion

		#region Type Callback

		public Type GetEntityType()
		{
			return typeof(VWAccount);
		}
		#endregion

        #region Proxy Properties (esProxyProperties)
		
		/// <summary>
		/// Pattern for every column property down to HolderCtry: the getter returns the entity's
		/// value only when IncludeColumn accepts the column, otherwise null, so a null on the wire
		/// can mean a hidden column or a stored null. Every setter writes to the entity without a
		/// check, except HolderAddressType, which ignores null.
		/// </summary>
		public System.Guid? AccountId
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.AccountId))
				{
					return Entity.AccountId;
				}
				return null;
			}	
			set 
			{
				Entity.AccountId = value;
			}
		}
		
		public String HashValue
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HashValue))
				{
					return Entity.HashValue;
				}
				return null;
			}	
			set 
			{
				Entity.HashValue = value;
			}
		}
		
		public String Number
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.Number))
				{
					return Entity.Number;
				}
				return null;
			}	
			set 
			{
				Entity.Number = value;
			}
		}
		
		public String QRIban
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.QRIban))
				{
					return Entity.QRIban;
				}
				return null;
			}	
			set 
			{
				Entity.QRIban = value;
			}
		}
		
		public String PropNumber
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.PropNumber))
				{
					return Entity.PropNumber;
				}
				return null;
			}	
			set 
			{
				Entity.PropNumber = value;
			}
		}
		
		public String Bc
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.Bc))
				{
					return Entity.Bc;
				}
				return null;
			}	
			set 
			{
				Entity.Bc = value;
			}
		}
		
		public System.Int32? Type
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.Type))
				{
					return Entity.Type;
				}
				return null;
			}	
			set 
			{
				Entity.Type = value;
			}
		}
		
		public String HolderAddr1
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderAddr1))
				{
					return Entity.HolderAddr1;
				}
				return null;
			}	
			set 
			{
				Entity.HolderAddr1 = value;
			}
		}
		
		public String Description
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.Description))
				{
					return Entity.Description;
				}
				return null;
			}	
			set 
			{
				Entity.Description = value;
			}
		}
		
		public String HolderAddr2
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderAddr2))
				{
					return Entity.HolderAddr2;
				}
				return null;
			}	
			set 
			{
				Entity.HolderAddr2 = value;
			}
		}
		
		public String HolderAddr3
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderAddr3))
				{
					return Entity.HolderAddr3;
				}
				return null;
			}	
			set 
			{
				Entity.HolderAddr3 = value;
			}
		}
		
		public String HolderAddr4
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderAddr4))
				{
					return Entity.HolderAddr4;
				}
				return null;
			}	
			set 
			{
				Entity.HolderAddr4 = value;
			}
		}
		
		public String Currency
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.Currency))
				{
					return Entity.Currency;
				}
				return null;
			}	
			set 
			{
				Entity.Currency = value;
			}
		}
		
		public System.Double? Balance
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.Balance))
				{
					return Entity.Balance;
				}
				return null;
			}	
			set 
			{
				Entity.Balance = value;
			}
		}
		
		public System.DateTime? LastUpdate
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.LastUpdate))
				{
					return Entity.LastUpdate;
				}
				return null;
			}	
			set 
			{
				Entity.LastUpdate = value;
			}
		}
		
		public String ESRInfo
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.ESRInfo))
				{
					return Entity.ESRInfo;
				}
				return null;
			}	
			set 
			{
				Entity.ESRInfo = value;
			}
		}
		
		public String FibuAccountNo
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.FibuAccountNo))
				{
					return Entity.FibuAccountNo;
				}
				return null;
			}	
			set 
			{
				Entity.FibuAccountNo = value;
			}
		}
		
		public System.Boolean? Active
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.Active))
				{
					return Entity.Active;
				}
				return null;
			}	
			set 
			{
				Entity.Active = value;
			}
		}
		
		public System.Int32? MandatorId
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.MandatorId))
				{
					return Entity.MandatorId;
				}
				return null;
			}	
			set 
			{
				Entity.MandatorId = value;
			}
		}
		
		public System.Int32? HolderAddressType
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderAddressType))
				{
					// The entity's enum value is exposed as its underlying int, and the setter
					// casts the int back; an address type with value 2 travels as 2.
					return (System.Int32?)((int)Entity.HolderAddressType);
				}
				return null;
			}	
			set 
			{
				// A null value, sent when the column is left out, keeps the entity's address type.
				if (value.HasValue)
					Entity.HolderAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
			}
		}
		
		public String HolderName
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderName))
				{
					return Entity.HolderName;
				}
				return null;
			}	
			set 
			{
				Entity.HolderName = value;
			}
		}
		
		public String HolderStrtNm
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderStrtNm))
				{
					return Entity.HolderStrtNm;
				}
				return null;
			}	
			set 
			{
				Entity.HolderStrtNm = value;
			}
		}
		
		public String HolderBldgNb
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderBldgNb))
				{
					return Entity.HolderBldgNb;
				}
				return null;
			}	
			set 
			{
				Entity.HolderBldgNb = value;
			}
		}
		
		public String HolderPstCd
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderPstCd))
				{
					return Entity.HolderPstCd;
				}
				return null;
			}	
			set 
			{
				Entity.HolderPstCd = value;
			}
		}
		
		public String HolderTwnNm
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderTwnNm))
				{
					return Entity.HolderTwnNm;
				}
				return null;
			}	
			set 
			{
				Entity.HolderTwnNm = value;
			}
		}
		
		public String HolderAdrLine1
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderAdrLine1))
				{
					return Entity.HolderAdrLine1;
				}
				return null;
			}	
			set 
			{
				Entity.HolderAdrLine1 = value;
			}
		}
		
		public String HolderAdrLine2
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderAdrLine2))
				{
					return Entity.HolderAdrLine2;
				}
				return null;
			}	
			set 
			{
				Entity.HolderAdrLine2 = value;
			}
		}
		
		public String HolderCtry
		{
			get
			{
				if (this.IncludeColumn(VWAccountMetadata.ColumnNames.HolderCtry))
				{
					return Entity.HolderCtry;
				}
				return null;
			}	
			set 
			{
				Entity.HolderCtry = value;
			}
		}
		
		/// <summary>
		/// Row state in serializable form: reading gives the enum name, such as "Modified", and
		/// writing applies that state back onto the entity through TheRowState.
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
        /// The setter appends to the entity's existing list rather than replacing it, so assigned
        /// names are added to any already recorded.
        /// </summary>
        private List<string> ModifiedColumns
        {
            get
            {
                return Entity.es.ModifiedColumns;
            }
            set
            {
                Entity.es.ModifiedColumns.AddRange(value);
            }
        }
        
		/// <summary>
		/// Hidden from XML because XmlSerializer cannot handle a Dictionary; _x_ExtraColumns
		/// carries the same data in XML form.
		/// </summary>
		[ System.Xml.Serialization.XmlIgnore ]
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
		
		[ System.Xml.Serialization.XmlArray("_x_ExtraColumns") ]
		[ System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", Type=typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			// Copies each extra column into a DictionaryEntry in the dictionary's enumeration
			// order, so two extra columns give an array of length 2; an empty dictionary gives an
			// empty array.
			get
			{
				Dictionary<string, object> list = Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] array = new System.Collections.DictionaryEntry[list.Count];  

				int i = 0;
				foreach (KeyValuePair<string, object> kvp in list)
				{
					System.Collections.DictionaryEntry de = new System.Collections.DictionaryEntry();
					de.Key = kvp.Key;
					de.Value = kvp.Value;
					array[i] = de;
					i += 1;
				}

				return array;
			}
			set
			{
				// Every value is stored as it was read; a repeated key throws ArgumentException.
				Dictionary<string, object> dict = new Dictionary<string, object>();
				
				for (int i = 0; i < value.Length; i++)
				{
					dict.Add((string)value[i].Key, value[i].Value);
				}
			
				Entity.SetExtraColumns(dict);
			}
		}

        /// <summary>
        /// Creates an empty VWAccount on first read if none is set, so the column getters and
        /// setters always have an object to work on.
        /// </summary>
        [ System.Xml.Serialization.XmlIgnore ]
		public VWAccount Entity
		{
			get
			{
				if (entity == null)
					theEntity = entity = new VWAccount();
				
				return entity;
			}
			// Both fields are replaced, so row state and column filtering use the new entity.
			set { theEntity = entity = value; }
		}
		#endregion
		
		#region Private Helpers

		/// <summary>
		/// Applies a row-state name back onto the entity. Every known state first calls
		/// AcceptChanges, so the entity starts from its accepted state before the target state is
		/// applied. Added and Modified then set RowState directly, and Deleted calls MarkAsDeleted.
		/// </summary>
		protected String TheRowState
		{
			get
			{
				return theEntity.es.RowState.ToString();	
			}
			set
			{
				// Any string other than the four names is ignored and leaves the entity as it is.
				// For example, "Modified" gives AcceptChanges followed by RowState Modified.
				switch( value )
				{
					case "Unchanged":
						theEntity.AcceptChanges();
						break;
					case "Added":
						theEntity.AcceptChanges();
						
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						
						break;
					case "Modified":
						theEntity.AcceptChanges();

                        theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						
						break;
					case "Deleted":
						theEntity.AcceptChanges();
						
						theEntity.MarkAsDeleted();
						
						break;
				}
			}
		}
		
		/// <summary>
		/// With dirtyColumnsOnly true, a column is included only if ModifiedColumns exists and
		/// names it. If ModifiedColumns holds only Balance, Balance returns its value and Currency
		/// returns null.
		/// </summary>
		protected Boolean IncludeColumn(string columnName)
		{
			Boolean include = false;
			
			if (dirtyColumnsOnly)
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
				// With dirtyColumnsOnly false, every column is included unless the entity is
				// marked deleted. A deleted row therefore sends its row state with null column
				// values.
				if (!theEntity.es.IsDeleted)
				{
					include = true;
				}
			}
			
			return include;
		}
		#endregion

	}
	
	#endregion
}
