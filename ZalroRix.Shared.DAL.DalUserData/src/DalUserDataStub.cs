/*
 * Wraps EbppPayment entities, singly and in collections, in XML- and binary-serializable proxy
 * objects. Each column property reads through IncludeColumn, which decides whether the value is
 * sent, and writes straight to the wrapped entity. The row state, the modified-column list and the
 * extra columns travel as properties of their own. Setting the row state rebuilds the entity's
 * change tracking on the receiving side. The collection proxy picks which rows to wrap when it is
 * built and, on request, reassembles one cached EbppPaymentCollection from the wrapped entities.
 */
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

using EntitySpaces.Core;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Serializable for a XML webservice proxy class (do not include in .Xml)
	/// </summary>
	[Serializable]
	[XmlType(TypeName="EbppPaymentProxyStub")]
	public class EbppPaymentProxyStub
	{
		#region Constructors

		/// <summary>
		/// Starts with a fresh, empty EbppPayment so every property has an entity to read and
		/// write; both entity fields point at it.
		/// </summary>
		public EbppPaymentProxyStub()
			 
		{
			this.entity = new EbppPayment();
			this.theEntity = this.entity;
		}

		/// <summary>
		/// Wraps the given entity by reference, so writes through the proxy change that same
		/// object; a null argument is replaced by a new entity the first time Entity is read.
		/// </summary>
		public EbppPaymentProxyStub(EbppPayment obj) 
			 
		{
			this.entity = obj;
			this.theEntity = this.entity;
		}

		/// <summary>
		/// With dirtyColumnsOnly set, IncludeColumn lets getters return only the columns the entity
		/// lists as modified; all others read as null or an empty Nullable.
		/// </summary>
		public EbppPaymentProxyStub(EbppPayment obj, bool dirtyColumnsOnly)
			 
		{
			this.entity = obj;
			this.theEntity = this.entity;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		#endregion
		

		#region Implicit Casting
	
		/// <summary>
		/// Hands back the wrapped entity through Entity, which creates one if none is set; casting
		/// a null proxy throws NullReferenceException.
		/// </summary>
		public static implicit operator EbppPayment(EbppPaymentProxyStub entity)
		{
			return entity.Entity;
		}

		#endregion	


		#region Private Static Helper Fields

		/// <summary>
		/// Reports EbppPayment as the carried type, whatever instance is actually wrapped.
		/// </summary>
		public Type GetEntityType()
		{
			return typeof(EbppPayment);
		} 

		#endregion


		#region Exposed Serializable Properties
		
		/// <summary>
		/// Unlike the other columns, the key skips IncludeColumn, so it is sent even with
		/// dirtyColumnsOnly set or for a deleted row; a deleted row reports the key's original
		/// value, so it still carries the key it was loaded with.
		/// </summary>
		public System.Nullable<System.Guid> EbppPaymentId
		{
			get
			{
				System.Nullable<System.Guid> data;
				data = this.Entity.EbppPaymentId;
				if (this.Entity.es.IsDeleted)
					data = (System.Nullable<System.Guid>)this.Entity.GetOriginalColumnValue("EbppPaymentId");
				return data;
			}
			
			set
			{
				this.Entity.EbppPaymentId = value;
				
			}
		}

		public System.Nullable<System.Guid> PaymentId
		{
			get
			{
				System.Nullable<System.Guid> data;

				// Every column getter below follows this pattern: the current value when
				// IncludeColumn allows it, otherwise null or an empty Nullable. Example: with
				// dirtyColumnsOnly true and only Amount modified, PaymentId reads null while
				// Amount returns its value.
				if (this.IncludeColumn("PaymentId"))
					data = this.Entity.PaymentId;
				else
					data = default(System.Nullable<System.Guid>);

				return data;
			}
			
			// Setters never consult IncludeColumn, so a value is written even for a column the
			// getter would hide.
			set
			{
				this.Entity.PaymentId = value;
			}
		}

		public System.String UniqueKey
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("UniqueKey"))
					data = this.Entity.UniqueKey;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.UniqueKey = value; 
			}
		}

		public System.Nullable<System.Int16> DocType
		{
			get
			{
				System.Nullable<System.Int16> data;

				if (this.IncludeColumn("DocType"))
					data = this.Entity.DocType;
				else
					data = default(System.Nullable<System.Int16>);

				return data;
			}
			
			set
			{
				this.Entity.DocType = value;
			}
		}

		public System.Nullable<System.Int16> PaymentType
		{
			get
			{
				System.Nullable<System.Int16> data;

				if (this.IncludeColumn("PaymentType"))
					data = this.Entity.PaymentType;
				else
					data = default(System.Nullable<System.Int16>);

				return data;
			}
			
			set
			{
				this.Entity.PaymentType = value;
			}
		}

		public System.String EbppId
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("EbppId"))
					data = this.Entity.EbppId;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.EbppId = value; 
			}
		}

		public System.String BenAddr1
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenAddr1"))
					data = this.Entity.BenAddr1;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenAddr1 = value; 
			}
		}

		public System.String BenAddr2
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenAddr2"))
					data = this.Entity.BenAddr2;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenAddr2 = value; 
			}
		}

		public System.String BenAddr3
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenAddr3"))
					data = this.Entity.BenAddr3;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenAddr3 = value; 
			}
		}

		public System.String BenAddr4
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenAddr4"))
					data = this.Entity.BenAddr4;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenAddr4 = value; 
			}
		}

		public System.String BenAccount
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenAccount"))
					data = this.Entity.BenAccount;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenAccount = value; 
			}
		}

		public System.String BenReference
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenReference"))
					data = this.Entity.BenReference;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenReference = value; 
			}
		}

		public System.String BankAddr1
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankAddr1"))
					data = this.Entity.BankAddr1;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankAddr1 = value; 
			}
		}

		public System.String BankAddr2
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankAddr2"))
					data = this.Entity.BankAddr2;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankAddr2 = value; 
			}
		}

		public System.String BankAddr3
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankAddr3"))
					data = this.Entity.BankAddr3;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankAddr3 = value; 
			}
		}

		public System.String BankAddr4
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankAddr4"))
					data = this.Entity.BankAddr4;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankAddr4 = value; 
			}
		}

		public System.String BankAccount
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankAccount"))
					data = this.Entity.BankAccount;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankAccount = value; 
			}
		}

		public System.String BankBic
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankBic"))
					data = this.Entity.BankBic;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankBic = value; 
			}
		}

		public System.Nullable<System.Int32> BankBc
		{
			get
			{
				System.Nullable<System.Int32> data;

				if (this.IncludeColumn("BankBc"))
					data = this.Entity.BankBc;
				else
					data = default(System.Nullable<System.Int32>);

				return data;
			}
			
			set
			{
				this.Entity.BankBc = value;
			}
		}

		public System.String ComReference
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("ComReference"))
					data = this.Entity.ComReference;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.ComReference = value; 
			}
		}

		public System.String CodeLine
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("CodeLine"))
					data = this.Entity.CodeLine;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.CodeLine = value; 
			}
		}

		public System.Nullable<System.Decimal> Amount
		{
			get
			{
				System.Nullable<System.Decimal> data;

				if (this.IncludeColumn("Amount"))
					data = this.Entity.Amount;
				else
					data = default(System.Nullable<System.Decimal>);

				return data;
			}
			
			set
			{
				this.Entity.Amount = value;
			}
		}

		public System.String Currency
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("Currency"))
					data = this.Entity.Currency;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.Currency = value; 
			}
		}

		public System.Nullable<System.DateTime> DueDate
		{
			get
			{
				System.Nullable<System.DateTime> data;

				if (this.IncludeColumn("DueDate"))
					data = this.Entity.DueDate;
				else
					data = default(System.Nullable<System.DateTime>);

				return data;
			}
			
			set
			{
				this.Entity.DueDate = value;
			}
		}

		public System.Nullable<System.DateTime> InDate
		{
			get
			{
				System.Nullable<System.DateTime> data;

				if (this.IncludeColumn("InDate"))
					data = this.Entity.InDate;
				else
					data = default(System.Nullable<System.DateTime>);

				return data;
			}
			
			set
			{
				this.Entity.InDate = value;
			}
		}

		public System.String InvoiceType
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("InvoiceType"))
					data = this.Entity.InvoiceType;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.InvoiceType = value; 
			}
		}

		public System.Nullable<System.Boolean> PdfAvailable
		{
			get
			{
				System.Nullable<System.Boolean> data;

				if (this.IncludeColumn("PdfAvailable"))
					data = this.Entity.PdfAvailable;
				else
					data = default(System.Nullable<System.Boolean>);

				return data;
			}
			
			set
			{
				this.Entity.PdfAvailable = value;
			}
		}

		public System.Byte[] PdfData
		{
			get
			{
				System.Byte[] data;

				if (this.IncludeColumn("PdfData"))
					data = this.Entity.PdfData;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.PdfData = value; 
			}
		}

		public System.Nullable<System.Boolean> XmlAvailable
		{
			get
			{
				System.Nullable<System.Boolean> data;

				if (this.IncludeColumn("XmlAvailable"))
					data = this.Entity.XmlAvailable;
				else
					data = default(System.Nullable<System.Boolean>);

				return data;
			}
			
			set
			{
				this.Entity.XmlAvailable = value;
			}
		}

		public System.Byte[] XmlData
		{
			get
			{
				System.Byte[] data;

				if (this.IncludeColumn("XmlData"))
					data = this.Entity.XmlData;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.XmlData = value; 
			}
		}

		public System.String DetailLink1
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("DetailLink1"))
					data = this.Entity.DetailLink1;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.DetailLink1 = value; 
			}
		}

		public System.String DetailLink2
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("DetailLink2"))
					data = this.Entity.DetailLink2;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.DetailLink2 = value; 
			}
		}

		public System.Nullable<System.Int32> MandatorId
		{
			get
			{
				System.Nullable<System.Int32> data;

				if (this.IncludeColumn("MandatorId"))
					data = this.Entity.MandatorId;
				else
					data = default(System.Nullable<System.Int32>);

				return data;
			}
			
			set
			{
				this.Entity.MandatorId = value;
			}
		}

		public System.Nullable<System.Int32> BenAddressType
		{
			get
			{
				System.Nullable<System.Int32> data;

				// The enum is cast to its integer so the XML carries a number; when the column is
				// excluded the result is null, which the setter then ignores.
				if (this.IncludeColumn("BenAddressType"))
					data = (int)this.Entity.BenAddressType;
				else
					data = default(System.Nullable<System.Int32>);

				return data;
			}
			
			set
			{
				// A null value, sent when the column is left out, keeps the entity's address type.
				if (value.HasValue)
					this.Entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
			}
		}

		public System.Nullable<System.Int32> BankAddressType
		{
			get
			{
				System.Nullable<System.Int32> data;

				if (this.IncludeColumn("BankAddressType"))
					data = (int)this.Entity.BankAddressType;
				else
					data = default(System.Nullable<System.Int32>);

				return data;
			}
			
			set
			{
				// An int with no matching AddressType member is still stored, since casting an
				// integer to an enum never fails.
				if (value.HasValue)
					this.Entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
			}
		}

		public System.String BenName
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenName"))
					data = this.Entity.BenName;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenName = value; 
			}
		}

		public System.String BenStrtNm
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenStrtNm"))
					data = this.Entity.BenStrtNm;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenStrtNm = value; 
			}
		}

		public System.String BenBldgNb
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenBldgNb"))
					data = this.Entity.BenBldgNb;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenBldgNb = value; 
			}
		}

		public System.String BenPstCd
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenPstCd"))
					data = this.Entity.BenPstCd;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenPstCd = value; 
			}
		}

		public System.String BenTwnNm
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenTwnNm"))
					data = this.Entity.BenTwnNm;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenTwnNm = value; 
			}
		}

		public System.String BenAdrLine1
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenAdrLine1"))
					data = this.Entity.BenAdrLine1;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenAdrLine1 = value; 
			}
		}

		public System.String BenAdrLine2
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenAdrLine2"))
					data = this.Entity.BenAdrLine2;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenAdrLine2 = value; 
			}
		}

		public System.String BenCtry
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BenCtry"))
					data = this.Entity.BenCtry;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BenCtry = value; 
			}
		}

		public System.String BankName
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankName"))
					data = this.Entity.BankName;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankName = value; 
			}
		}

		public System.String BankStrtNm
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankStrtNm"))
					data = this.Entity.BankStrtNm;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankStrtNm = value; 
			}
		}

		public System.String BankBldgNb
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankBldgNb"))
					data = this.Entity.BankBldgNb;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankBldgNb = value; 
			}
		}

		public System.String BankPstCd
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankPstCd"))
					data = this.Entity.BankPstCd;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankPstCd = value; 
			}
		}

		public System.String BankTwnNm
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankTwnNm"))
					data = this.Entity.BankTwnNm;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankTwnNm = value; 
			}
		}

		public System.String BankAdrLine1
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankAdrLine1"))
					data = this.Entity.BankAdrLine1;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankAdrLine1 = value; 
			}
		}

		public System.String BankAdrLine2
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankAdrLine2"))
					data = this.Entity.BankAdrLine2;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankAdrLine2 = value; 
			}
		}

		public System.String BankCtry
		{
			get
			{
				System.String data;

				if (this.IncludeColumn("BankCtry"))
					data = this.Entity.BankCtry;
				else data = null;
									


				return data; 
			}
			set
			{
				this.Entity.BankCtry = value; 
			}
		}				
	
		/// <summary>
		/// Carries the entity's row state as its name, such as Added or Deleted; TheRowState does
		/// the reading and rebuilding.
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
		/// The setter appends the received names to whatever the list already holds instead of
		/// replacing it, so a name already listed appears twice.
		/// </summary>
		public System.Collections.Generic.List<string> ModifiedColumns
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
		/// Hidden from XML because XmlSerializer cannot write dictionaries; _x_ExtraColumns carries
		/// the same data as an array.
		/// </summary>
		[XmlIgnore]
		public System.Collections.Generic.Dictionary<string, object> esExtraColumns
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
				// Copies each extra column into a DictionaryEntry so the values can be written as
				// an XML array, filling the array in the dictionary's enumeration order.
				System.Collections.Generic.Dictionary<string, object> d = this.Entity.GetExtraColumns();
				DictionaryEntry[] list = new DictionaryEntry[d.Count];
				int index = 0;
				DictionaryEntry entry;

				foreach(KeyValuePair<string, object> item in d)
				{
					entry = new DictionaryEntry();
					entry.Key   = item.Key;
					entry.Value = item.Value;
					list[index] = entry;
					index++;
				}
				return list;
			}
			
			set
			{
				// Rebuilds the dictionary from the array; a repeated key makes Add throw
				// ArgumentException, and a key that is not a string throws InvalidCastException.
				System.Collections.Generic.Dictionary<string,object> d =
				   		new System.Collections.Generic.Dictionary<string,object>();

				for(int i = 0; i < value.Length; i++)
				{
					d.Add((string)value[i].Key, value[i].Value);
				}
				this.Entity.SetExtraColumns(d);
			}
		}

		#endregion
		
		#region Private Methods, Functions and Properties

		/// <summary>
		/// Created on first use when no entity is set, as after binary deserialization, where both
		/// entity fields are NonSerialized and come back null.
		/// </summary>
		[XmlIgnore]
		public EbppPayment Entity
		{
			get
			{
				if(this.entity == null)
				{
					this.entity = new EbppPayment();
					this.theEntity = this.entity;						
				}
				return this.entity; 
			}
			
			// Both fields are replaced, so row state and column filtering use the new entity.
			set{ this.theEntity = this.entity = value; }
		}		
		
		/// <summary>
		/// Reading returns the enum name of the entity's current row state.
		/// </summary>
		protected string TheRowState
		{
			get
			{
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Each case first calls AcceptChanges to reset the tracked state, then applies the
				// requested one; a string other than the four names leaves the entity untouched.
				switch (value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
					// Added is forced after the reset instead of being left as whatever the column
					// writes produced.
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = (EntitySpaces.Interfaces.esDataRowState)EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					case "Modified":
						// The list is copied before AcceptChanges so the column names marked
						// modified so far can be put back after the state is forced to Modified.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = (EntitySpaces.Interfaces.esDataRowState)EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
					case "Deleted":
						// MarkAsDeleted runs on the reset entity, so the delete starts from an
						// Unchanged row.
						this.theEntity.AcceptChanges();
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}
		
		/// <summary>
		/// NonSerialized and XmlIgnore, so only the column properties travel; Entity recreates it
		/// when missing.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		public EbppPayment entity;
		
		/// <summary>
		/// Same object as entity, typed as esEntity; IncludeColumn and TheRowState read the row
		/// state and modified columns through it.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		[CLSCompliant(false)]
		protected esEntity theEntity;
		
		/// <summary>
		/// Set only by the three-argument constructor; false means every column of a row that is
		/// not deleted is sent.
		/// </summary>
		[NonSerialized]
		[XmlIgnore]
		protected bool dirtyColumnsOnly;
		
		/// <summary>
		/// Decides per column whether a getter returns its value. With dirtyColumnsOnly false and
		/// the row deleted, every guarded getter returns null, leaving only EbppPaymentId. With it
		/// true, deletion does not matter, only membership in ModifiedColumns, and a null list
		/// excludes every column.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if (this.dirtyColumnsOnly)
			{
				if ((this.theEntity.es.ModifiedColumns) != null && (this.theEntity.es.ModifiedColumns.Contains(columnName)))
				{
					include = true;
				}
			}
			else
			{
				if (!this.theEntity.es.IsDeleted)
					include = true;
			}
			
			return include;
		}
		#endregion
		
	}
	
	/// <summary>
	/// Serializable for a XML webservice proxy class (do not include in .Xml)
	/// </summary>
	[Serializable]
	[XmlType(TypeName="EbppPaymentCollectionProxyStub")]
	public class EbppPaymentCollectionProxyStub
	{
		#region Constructors
		
		/// <summary>
		/// Leaves Collection empty and _coll null; GetCollection on such an instance returns an
		/// empty collection.
		/// </summary>
		protected EbppPaymentCollectionProxyStub()
		{

		}
		
		/// <summary>
		/// Wraps every Added, Modified and Unchanged row plus the deleted ones, each with all its
		/// columns.
		/// </summary>
		public EbppPaymentCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EbppPayment> coll) : this(coll, false, false)
		{
		}

		/// <summary>
		/// dirtyRowsOnly drops Unchanged rows; the columns of the rows kept are still sent in full.
		/// </summary>
		public EbppPaymentCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EbppPayment> coll, bool dirtyRowsOnly) : this(coll, dirtyRowsOnly, false)
		{
		}
		
		#endregion
		
		#region Implict Casting
		
		/// <summary>
		/// Returns the cached result of GetCollection, so repeated casts give the same instance.
		/// </summary>
		public static implicit operator EbppPaymentCollection(EbppPaymentCollectionProxyStub proxyStubCollection)
		{
			return proxyStubCollection.GetCollection();
		}

		#endregion
		
		#region Private Static Helper Fields

		public Type GetEntityType()
		{
			return typeof(EbppPayment);
		} 

		#endregion

        /// <summary>
        /// Built once by GetCollection and NonSerialized, so after deserialization it is rebuilt
        /// from Collection.
        /// </summary>
        [NonSerialized]
	    [XmlIgnore]
		private EbppPaymentCollection _coll;
        /// <summary>
        /// The wrapped rows that are serialized; filled by the constructor and read by
        /// GetCollection.
        /// </summary>
        public List<EbppPaymentProxyStub> Collection = new List<EbppPaymentProxyStub>();
		
		/// <summary>
		/// Rows are chosen by state: Added and Modified always, Unchanged only without
		/// dirtyRowsOnly, and any other state is skipped; entities from DeletedEntities are then
		/// appended. Example: three Unchanged, one Added and one deleted entity with dirtyRowsOnly
		/// true give two stubs, the Added row then the deleted one.
		/// </summary>
		public EbppPaymentCollectionProxyStub(EntitySpaces.Core.esEntityCollection<EbppPayment> coll, 
					bool dirtyRowsOnly, bool dirtyColumnsOnly)
		{
			EbppPaymentProxyStub stub = null;

			foreach (EbppPayment entity in coll)
			{
				switch (entity.RowState)
				{
					case EntitySpaces.Interfaces.esDataRowState.Added:
						stub = new EbppPaymentProxyStub(entity, dirtyColumnsOnly);
						
						this.Collection.Add(stub);
						break;

					case EntitySpaces.Interfaces.esDataRowState.Unchanged:
						if (!dirtyRowsOnly)
						{
							stub = new EbppPaymentProxyStub(entity, dirtyColumnsOnly);
							
							this.Collection.Add(stub);
						}
						break;

					case EntitySpaces.Interfaces.esDataRowState.Modified:
						stub = new EbppPaymentProxyStub(entity, dirtyColumnsOnly);
						
						this.Collection.Add(stub);
						break;
				}
			}
			
			// Deleted entities come from the collection's DeletedEntities list; the null check
			// lets a collection without that list pass.
			if (((EntitySpaces.Core.esEntityCollectionBase)coll).es.DeletedEntities != null)
			{
				foreach (EbppPayment entity in ((EntitySpaces.Core.esEntityCollectionBase)coll).es.DeletedEntities)
				{
					stub = new EbppPaymentProxyStub(entity, dirtyColumnsOnly);
					
					this.Collection.Add(stub);
				}
			}
		}
		
		/// <summary>
		/// Attaches each stub's Entity in Collection order, creating one for a stub that has none.
		/// The result is cached, so stubs added to Collection afterwards are not included.
		/// </summary>
		public EbppPaymentCollection GetCollection()
		{
			if (this._coll == null)
			{
				this._coll = new EbppPaymentCollection();

				foreach(EbppPaymentProxyStub proxyStub in this.Collection)
				{
					this._coll.AttachEntity(proxyStub.Entity);
				}
			}
			
			return this._coll;
		}
	}	
}
