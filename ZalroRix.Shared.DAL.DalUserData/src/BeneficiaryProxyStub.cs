/*
 * Wraps a Beneficiary entity in a proxy that both XmlSerializer and binary serialization can
 * carry. Its public properties mirror the entity's columns, so the entity can be rebuilt on the
 * other side. Every column getter except BeneficiaryID first asks IncludeColumn: a proxy built
 * with dirtyColumnsOnly emits only changed columns, and a deleted entity emits nothing but its
 * key. Setters write straight through to the entity. Row state, the modified-column list and extra
 * columns travel as esRowState, ModifiedColumns and _x_ExtraColumns, whose setters rebuild the
 * entity's tracking when read back.
 */
using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Interfaces;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;

namespace ZalroRix.Shared.DAL.DalUserData
{

	[Serializable]
	[XmlType("BeneficiaryProxyStub")]
	public class BeneficiaryProxyStub
	{
		#region Private Methods

		/// <summary>
		/// Reads the row state as its enum name and restores it from that name. Each branch calls
		/// AcceptChanges first, so the state is set from a settled baseline before the entity is
		/// marked. Any other string, including null, matches no case and changes nothing.
		/// </summary>
		protected string TheRowState
		{
			get { return this.theEntity.es.RowState.ToString(); }
			set 
			{
				switch (value)
				{
					case "Unchanged": 
						theEntity.AcceptChanges(); 
						break;
					case "Deleted": 
						theEntity.AcceptChanges(); 
						theEntity.MarkAsDeleted(); 
						break;
					case "Added": 
						theEntity.AcceptChanges();
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added; 
						break;
					case "Modified":
						// The modified names are copied before AcceptChanges and added back after
						// it, so the entity returns Modified with the same columns flagged. For
						// example, ["BenName", "Currency"] comes back as ["BenName", "Currency"].
						List<string> modified = new List<string>(theEntity.es.ModifiedColumns);
						theEntity.AcceptChanges();
						theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified; 
						theEntity.es.ModifiedColumns.AddRange(modified);
						break;
				}
			}
		}

		/// <summary>
		/// Decides whether a column getter returns its value or null. With dirtyColumnsOnly set,
		/// only names found in ModifiedColumns pass, and a null list lets none pass. Otherwise
		/// every column passes unless the entity is deleted. Example: with dirtyColumnsOnly set and
		/// ModifiedColumns ["BankName"], BankName returns its value and BankCtry returns null. It
		/// reads theEntity directly, so that field must already be set.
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

		#region Private Properties

		public System.Nullable< Guid> BeneficiaryID
		{
			get
			{
				// The key skips IncludeColumn, so it is emitted even when unchanged in dirty-only
				// mode. A deleted entity's key comes from its original values, so a deleted row
				// still carries its identifier while every other column reads null.
				if (Entity.es.IsDeleted) return (System.Nullable< Guid>)Entity.GetOriginalColumnValue("BeneficiaryID");
				return Entity.BeneficiaryID;
			}
			
			set { Entity.BeneficiaryID = value; }
		}

		public System.Nullable< Guid> CategoryId
		{
			get
			{
				// Here, as in every filtered getter below, null means the column was left out, and
				// a receiver cannot tell that apart from a stored null.
				if (IncludeColumn("CategoryId"))
				{
					return Entity.CategoryId;
				}	return null;
			}
			
			set { Entity.CategoryId = value; }
		}

		public System.Nullable< Int16> PaymentType
		{
			get
			{
				if (IncludeColumn("PaymentType"))
				{
					return Entity.PaymentType;
				}	return null;
			}
			
			set { Entity.PaymentType = value; }
		}

		public System.String BenAccount
		{
			get
			{
				if (IncludeColumn("BenAccount"))
				{
					return Entity.BenAccount;
				}	return null;
			}
			
			set { Entity.BenAccount = value; }
		}

		public System.String BenAddr1
		{
			get
			{
				if (IncludeColumn("BenAddr1"))
				{
					return Entity.BenAddr1;
				}	return null;
			}
			
			set { Entity.BenAddr1 = value; }
		}

		public System.String BenAddr2
		{
			get
			{
				if (IncludeColumn("BenAddr2"))
				{
					return Entity.BenAddr2;
				}	return null;
			}
			
			set { Entity.BenAddr2 = value; }
		}

		public System.String BenAddr3
		{
			get
			{
				if (IncludeColumn("BenAddr3"))
				{
					return Entity.BenAddr3;
				}	return null;
			}
			
			set { Entity.BenAddr3 = value; }
		}

		public System.String BenAddr4
		{
			get
			{
				if (IncludeColumn("BenAddr4"))
				{
					return Entity.BenAddr4;
				}	return null;
			}
			
			set { Entity.BenAddr4 = value; }
		}

		public System.String BankAccount
		{
			get
			{
				if (IncludeColumn("BankAccount"))
				{
					return Entity.BankAccount;
				}	return null;
			}
			
			set { Entity.BankAccount = value; }
		}

		public System.String BankBIC
		{
			get
			{
				if (IncludeColumn("BankBIC"))
				{
					return Entity.BankBIC;
				}	return null;
			}
			
			set { Entity.BankBIC = value; }
		}

		public System.Nullable< Int32> BankBC
		{
			get
			{
				if (IncludeColumn("BankBC"))
				{
					return Entity.BankBC;
				}	return null;
			}
			
			set { Entity.BankBC = value; }
		}

		public System.String BankAddr1
		{
			get
			{
				if (IncludeColumn("BankAddr1"))
				{
					return Entity.BankAddr1;
				}	return null;
			}
			
			set { Entity.BankAddr1 = value; }
		}

		public System.String BankAddr2
		{
			get
			{
				if (IncludeColumn("BankAddr2"))
				{
					return Entity.BankAddr2;
				}	return null;
			}
			
			set { Entity.BankAddr2 = value; }
		}

		public System.String BankAddr3
		{
			get
			{
				if (IncludeColumn("BankAddr3"))
				{
					return Entity.BankAddr3;
				}	return null;
			}
			
			set { Entity.BankAddr3 = value; }
		}

		public System.String BankAddr4
		{
			get
			{
				if (IncludeColumn("BankAddr4"))
				{
					return Entity.BankAddr4;
				}	return null;
			}
			
			set { Entity.BankAddr4 = value; }
		}

		public System.String BankInstruction
		{
			get
			{
				if (IncludeColumn("BankInstruction"))
				{
					return Entity.BankInstruction;
				}	return null;
			}
			
			set { Entity.BankInstruction = value; }
		}

		public System.String Bookingtext
		{
			get
			{
				if (IncludeColumn("Bookingtext"))
				{
					return Entity.Bookingtext;
				}	return null;
			}
			
			set { Entity.Bookingtext = value; }
		}

		public System.String ComReference
		{
			get
			{
				if (IncludeColumn("ComReference"))
				{
					return Entity.ComReference;
				}	return null;
			}
			
			set { Entity.ComReference = value; }
		}

		public System.Nullable< Boolean> Abroad
		{
			get
			{
				if (IncludeColumn("Abroad"))
				{
					return Entity.Abroad;
				}	return null;
			}
			
			set { Entity.Abroad = value; }
		}

		public System.String Currency
		{
			get
			{
				if (IncludeColumn("Currency"))
				{
					return Entity.Currency;
				}	return null;
			}
			
			set { Entity.Currency = value; }
		}

		public System.String Country
		{
			get
			{
				if (IncludeColumn("Country"))
				{
					return Entity.Country;
				}	return null;
			}
			
			set { Entity.Country = value; }
		}

		public System.Nullable< Int32> Flag
		{
			get
			{
				if (IncludeColumn("Flag"))
				{
					return Entity.Flag;
				}	return null;
			}
			
			set { Entity.Flag = value; }
		}

		public System.Nullable< DateTime> LastDate
		{
			get
			{
				if (IncludeColumn("LastDate"))
				{
					return Entity.LastDate;
				}	return null;
			}
			
			set { Entity.LastDate = value; }
		}

		public System.String FibuAccountNo
		{
			get
			{
				if (IncludeColumn("FibuAccountNo"))
				{
					return Entity.FibuAccountNo;
				}	return null;
			}
			
			set { Entity.FibuAccountNo = value; }
		}

		public System.Nullable< Int32> MandatorId
		{
			get
			{
				if (IncludeColumn("MandatorId"))
				{
					return Entity.MandatorId;
				}	return null;
			}
			
			set { Entity.MandatorId = value; }
		}

		public System.Nullable< Int32> BenAddressType
		{
			get
			{
				if (IncludeColumn("BenAddressType"))
				{
					// The enum is sent as its int value, matching the Int32 type of this property.
					return new System.Nullable< Int32 >( ( int )Entity.BenAddressType );
				}	return null;
			}
			
			// The incoming number is cast straight to AddressType without a range check, so
			// numbers that AddressType does not name are kept as they are. A null value, sent when
			// the column is left out, keeps the entity's address type.
			set { if (value.HasValue) Entity.BenAddressType = ( ZalroRix.Shared.Core.StructuredAddress.AddressType )value.Value; }
		}

		public System.Nullable< Int32> BankAddressType
		{
			get
			{
				if (IncludeColumn("BankAddressType"))
				{
					return new System.Nullable< Int32 >( ( int )Entity.BankAddressType );
				}	return null;
			}
			
			// Follows the same rules as the BenAddressType setter.
			set { if (value.HasValue) Entity.BankAddressType = ( ZalroRix.Shared.Core.StructuredAddress.AddressType )value.Value; }
		}

		public System.String BenName
		{
			get
			{
				if (IncludeColumn("BenName"))
				{
					return Entity.BenName;
				}	return null;
			}
			
			set { Entity.BenName = value; }
		}

		public System.String BenStrtNm
		{
			get
			{
				if (IncludeColumn("BenStrtNm"))
				{
					return Entity.BenStrtNm;
				}	return null;
			}
			
			set { Entity.BenStrtNm = value; }
		}

		public System.String BenBldgNb
		{
			get
			{
				if (IncludeColumn("BenBldgNb"))
				{
					return Entity.BenBldgNb;
				}	return null;
			}
			
			set { Entity.BenBldgNb = value; }
		}

		public System.String BenPstCd
		{
			get
			{
				if (IncludeColumn("BenPstCd"))
				{
					return Entity.BenPstCd;
				}	return null;
			}
			
			set { Entity.BenPstCd = value; }
		}

		public System.String BenTwnNm
		{
			get
			{
				if (IncludeColumn("BenTwnNm"))
				{
					return Entity.BenTwnNm;
				}	return null;
			}
			
			set { Entity.BenTwnNm = value; }
		}

		public System.String BenAdrLine1
		{
			get
			{
				if (IncludeColumn("BenAdrLine1"))
				{
					return Entity.BenAdrLine1;
				}	return null;
			}
			
			set { Entity.BenAdrLine1 = value; }
		}

		public System.String BenAdrLine2
		{
			get
			{
				if (IncludeColumn("BenAdrLine2"))
				{
					return Entity.BenAdrLine2;
				}	return null;
			}
			
			set { Entity.BenAdrLine2 = value; }
		}

		public System.String BenCtry
		{
			get
			{
				if (IncludeColumn("BenCtry"))
				{
					return Entity.BenCtry;
				}	return null;
			}
			
			set { Entity.BenCtry = value; }
		}

		public System.String BankName
		{
			get
			{
				if (IncludeColumn("BankName"))
				{
					return Entity.BankName;
				}	return null;
			}
			
			set { Entity.BankName = value; }
		}

		public System.String BankStrtNm
		{
			get
			{
				if (IncludeColumn("BankStrtNm"))
				{
					return Entity.BankStrtNm;
				}	return null;
			}
			
			set { Entity.BankStrtNm = value; }
		}

		public System.String BankBldgNb
		{
			get
			{
				if (IncludeColumn("BankBldgNb"))
				{
					return Entity.BankBldgNb;
				}	return null;
			}
			
			set { Entity.BankBldgNb = value; }
		}

		public System.String BankPstCd
		{
			get
			{
				if (IncludeColumn("BankPstCd"))
				{
					return Entity.BankPstCd;
				}	return null;
			}
			
			set { Entity.BankPstCd = value; }
		}

		public System.String BankTwnNm
		{
			get
			{
				if (IncludeColumn("BankTwnNm"))
				{
					return Entity.BankTwnNm;
				}	return null;
			}
			
			set { Entity.BankTwnNm = value; }
		}

		public System.String BankAdrLine1
		{
			get
			{
				if (IncludeColumn("BankAdrLine1"))
				{
					return Entity.BankAdrLine1;
				}	return null;
			}
			
			set { Entity.BankAdrLine1 = value; }
		}

		public System.String BankAdrLine2
		{
			get
			{
				if (IncludeColumn("BankAdrLine2"))
				{
					return Entity.BankAdrLine2;
				}	return null;
			}
			
			set { Entity.BankAdrLine2 = value; }
		}

		public System.String BankCtry
		{
			get
			{
				if (IncludeColumn("BankCtry"))
				{
					return Entity.BankCtry;
				}	return null;
			}
			
			set { Entity.BankCtry = value; }
		}

		/// <summary>
		/// Public face of TheRowState, since XmlSerializer only carries public members; the value
		/// is the row state's enum name.
		/// </summary>
		public string esRowState
		{
			get { return TheRowState; }
			set { TheRowState = value; }
		}

		/// <summary>
		/// Public, so XmlSerializer carries it. The setter appends to the entity's list
		/// rather than replacing it.
		/// </summary>
		public System.Collections.Generic.List<string> ModifiedColumns
		{
			get { return this.Entity.es.ModifiedColumns; }
			set { this.Entity.es.ModifiedColumns.AddRange(value); }
		}

		#endregion

		/// <summary>
		/// Holds the same object as theEntity. Both serializers skip it, so the entity's data
		/// travels only through the column properties.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public ZalroRix.Shared.DAL.DalUserData.Beneficiary entity;

		#region Constructors
		/// <summary>
		/// Gives XmlSerializer an empty entity to fill through the property setters.
		/// </summary>
		public BeneficiaryProxyStub()
		{
			this.theEntity = this.entity = new ZalroRix.Shared.DAL.DalUserData.Beneficiary();
		}
	
		/// <summary>
		/// Wraps an existing entity and includes every column unless the entity is deleted. obj
		/// should not be null, because IncludeColumn and TheRowState read theEntity without going
		/// through Entity.
		/// </summary>
		public BeneficiaryProxyStub(ZalroRix.Shared.DAL.DalUserData.Beneficiary obj)
		{
			this.theEntity = this.entity = obj;
		}
	
		/// <summary>
		/// With dirtyColumnsOnly true, only the columns listed in ModifiedColumns are emitted, plus
		/// BeneficiaryID.
		/// </summary>
		public BeneficiaryProxyStub(ZalroRix.Shared.DAL.DalUserData.Beneficiary obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
	
		/// <summary>
		/// Unwraps through Entity, so a proxy whose entity field was set to null yields a new empty
		/// Beneficiary rather than null.
		/// </summary>
		public static implicit operator ZalroRix.Shared.DAL.DalUserData.Beneficiary(BeneficiaryProxyStub entity)
		{
			return entity.Entity;
		}
		#endregion

		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity = null;

		/// <summary>
		/// Not serialized, so a deserialized proxy falls back to false and includes every column.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly = false;

		/// <summary>
		/// Ignored because XmlSerializer cannot write a Dictionary; _x_ExtraColumns carries the
		/// same data as an array.
		/// </summary>
		[XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			get { return this.Entity.GetExtraColumns(); }
			set { this.Entity.SetExtraColumns(value);  }
		}

		// This is used internally by the serialization of the collection class
		public System.Type GetEntityType()
		{
			return typeof(ZalroRix.Shared.DAL.DalUserData.Beneficiary);
		}		
	
		// This is used internally by the serialization of the collection class
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			// Copies each pair into a DictionaryEntry in the dictionary's enumeration order, and
			// an empty dictionary gives an empty array. The array is a copy, so changing it does
			// not change the entity.
			get 
		    {
		        Dictionary<string, object> totalColumns = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] extraColumns = new System.Collections.DictionaryEntry[totalColumns.Count];
				int i = 0;

				foreach (KeyValuePair<string, object> column in totalColumns)
				{
					System.Collections.DictionaryEntry item = new System.Collections.DictionaryEntry();
					item.Key = column.Key;
					item.Value = column.Value;

					extraColumns[i] = item;
					i++;
				}

				return extraColumns;
			}	
			
			// Builds a new dictionary and hands it to SetExtraColumns. A null array throws
			// NullReferenceException, a key that is not a string throws InvalidCastException, and
			// a repeated key throws ArgumentException from Dictionary.Add.
			set 
			{
		        Dictionary<string, object> extraColumns = new Dictionary<string, object>();

				for(int i = 0; i < value.Length; i++)
				{
					// Each value is stored as it was read.
					extraColumns.Add((string)value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(extraColumns);
			}
		}
		
		// This is used internally by the serialization of the collection class
		[XmlIgnore]
		public ZalroRix.Shared.DAL.DalUserData.Beneficiary Entity
		{
			get
			{
				// Creates an empty entity when the public entity field has been set to null, and
				// keeps theEntity pointing at the same object.
				if(this.entity == null)
					this.theEntity = this.entity = new ZalroRix.Shared.DAL.DalUserData.Beneficiary();
				
				return this.entity;
			}
			
			// Both fields are replaced, so row state and column filtering use the new entity.
			set{ this.theEntity = this.entity = value; }
		}
	}
}
