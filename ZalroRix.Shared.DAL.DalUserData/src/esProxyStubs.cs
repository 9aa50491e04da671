/*
 * Wraps PaymentListItem rows and collections in proxy objects that can be sent by XML or binary
 * serialization. Each single proxy reads and writes straight through to its wrapped entity.
 * Getters return null for columns that IncludeColumn excludes: with dirtyColumnsOnly set, only
 * modified columns are exposed, otherwise every column except on a deleted row. The esRowState
 * property carries the row state. When it is set after the column properties, its setter resets
 * the entity so that only the transferred state and modified columns remain. The collection proxy
 * picks rows by state from an entity collection and its deleted entities, and GetCollection
 * rebuilds a PaymentListItemCollection once by attaching each proxy's entity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using StructuredAddress = ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Proxy for one PaymentListItem. Every assignment sets entity and theEntity together, so both
	/// fields always refer to the same object, one typed as the concrete entity and one as
	/// esEntity.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "PaymentListItemProxyStub")]
	public class PaymentListItemProxyStub
	{
		/// <summary>
		/// Left out of both serializations; only the public properties below travel.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[System.NonSerialized]
		[CLSCompliant(false)]
		public PaymentListItem entity;
	    
		/// <summary>
		/// The same object as entity, used by TheRowState and IncludeColumn for row state and
		/// modified-column checks.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[System.NonSerialized]
		[CLSCompliant(false)]
		protected esEntity theEntity;
	    
		/// <summary>
		/// When true, getters expose only columns listed in the entity's ModifiedColumns. A proxy
		/// built by a deserializer keeps the default false.
		/// </summary>
		[NonSerialized, XmlIgnore]
		protected bool dirtyColumnsOnly = false;
	    
		/// <summary>
		/// Starts with an empty entity so that property setters run during deserialization have a
		/// target to write into.
		/// </summary>
		public PaymentListItemProxyStub() 
		{
			this.theEntity = this.entity = new PaymentListItem();
		}
	    
		public PaymentListItemProxyStub(PaymentListItem obj) 
		{
			this.theEntity = this.entity = obj;
		}
		
		/// <summary>
		/// Used by the collection proxy to pass its own dirtyColumnsOnly choice down to each row.
		/// </summary>
		public PaymentListItemProxyStub(PaymentListItem obj, bool dirtyColumnsOnly)
		{
			this.theEntity = this.entity = obj;
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		
		/// <summary>
		/// returns a PaymentListItemProxyStub as a PaymentListItem
		/// </summary>
		public static implicit operator PaymentListItem(PaymentListItemProxyStub entity) 
		{
			// Goes through the Entity property, so a null entity field yields a new empty entity
			// rather than null. A null proxy reference throws here.
			return entity.Entity;
		}
		
		/// <summary>
		/// returns the type of PaymentListItem for this class
		/// </summary>
		public Type GetEntityType()
		{
			return typeof(PaymentListItem);
		}
	    
		/// <summary>
		/// The key skips IncludeColumn and is returned in every mode, so deleted and partial rows
		/// still carry their identity. For a deleted row it is taken from the original column value
		/// instead of the current one.
		/// </summary>
		public System.Nullable<System.Guid> PaymentListItemId
		{
			get
			{
				if (this.Entity.es.IsDeleted)
					return (System.Nullable<System.Guid>)Entity.GetOriginalColumnValue("PaymentListItemId");
				else
					return Entity.PaymentListItemId;
			}
			set
			{
				Entity.PaymentListItemId = value;
			}
		}
        
		/// <summary>
		/// This and each column property after it follow one pattern: the getter returns the
		/// entity's value only when IncludeColumn allows it, else null, and the setter always
		/// writes. An excluded column and a stored null therefore look the same to the receiver.
		/// </summary>
		public System.Nullable<System.Guid> PaymentListId
		{
			get
			{
				if(IncludeColumn("PaymentListId"))
					return Entity.PaymentListId;
				else
					return null;
			}
			set
			{
				Entity.PaymentListId = value;
			}
		}
			
		public System.Nullable<System.Guid> AccountId
		{
			get
			{
				if(IncludeColumn("AccountId"))
					return Entity.AccountId;
				else
					return null;
			}
			set
			{
				Entity.AccountId = value;
			}
		}
			
		public System.Nullable<System.Guid> CategoryId
		{
			get
			{
				if(IncludeColumn("CategoryId"))
					return Entity.CategoryId;
				else
					return null;
			}
			set
			{
				Entity.CategoryId = value;
			}
		}
			
		public System.Nullable<System.Int16> PaymentType
		{
			get
			{
				if(IncludeColumn("PaymentType"))
					return Entity.PaymentType;
				else
					return null;
			}
			set
			{
				Entity.PaymentType = value;
			}
		}
			
		/// <summary>
		/// Example: with dirtyColumnsOnly true and ModifiedColumns holding only "Amount", this
		/// getter returns the entity's amount while Currency returns null.
		/// </summary>
		public System.Nullable<System.Decimal> Amount
		{
			get
			{
				if(IncludeColumn("Amount"))
					return Entity.Amount;
				else
					return null;
			}
			set
			{
				Entity.Amount = value;
			}
		}
			
		public System.String BenAccount
		{
			get
			{
				if(IncludeColumn("BenAccount"))
					return Entity.BenAccount;
				else
					return null;
			}
			set
			{
				Entity.BenAccount = value;
			}
		}
			
		public System.String BenAddr1
		{
			get
			{
				if(IncludeColumn("BenAddr1"))
					return Entity.BenAddr1;
				else
					return null;
			}
			set
			{
				Entity.BenAddr1 = value;
			}
		}
			
		public System.String BenAddr2
		{
			get
			{
				if(IncludeColumn("BenAddr2"))
					return Entity.BenAddr2;
				else
					return null;
			}
			set
			{
				Entity.BenAddr2 = value;
			}
		}
			
		public System.String BenAddr3
		{
			get
			{
				if(IncludeColumn("BenAddr3"))
					return Entity.BenAddr3;
				else
					return null;
			}
			set
			{
				Entity.BenAddr3 = value;
			}
		}
			
		public System.String BenAddr4
		{
			get
			{
				if(IncludeColumn("BenAddr4"))
					return Entity.BenAddr4;
				else
					return null;
			}
			set
			{
				Entity.BenAddr4 = value;
			}
		}
			
		public System.String BankAccount
		{
			get
			{
				if(IncludeColumn("BankAccount"))
					return Entity.BankAccount;
				else
					return null;
			}
			set
			{
				Entity.BankAccount = value;
			}
		}
			
		public System.String BankBIC
		{
			get
			{
				if(IncludeColumn("BankBIC"))
					return Entity.BankBIC;
				else
					return null;
			}
			set
			{
				Entity.BankBIC = value;
			}
		}
			
		public System.Nullable<System.Int32> BankBC
		{
			get
			{
				if(IncludeColumn("BankBC"))
					return Entity.BankBC;
				else
					return null;
			}
			set
			{
				Entity.BankBC = value;
			}
		}
			
		public System.String BankAddr1
		{
			get
			{
				if(IncludeColumn("BankAddr1"))
					return Entity.BankAddr1;
				else
					return null;
			}
			set
			{
				Entity.BankAddr1 = value;
			}
		}
			
		public System.String BankAddr2
		{
			get
			{
				if(IncludeColumn("BankAddr2"))
					return Entity.BankAddr2;
				else
					return null;
			}
			set
			{
				Entity.BankAddr2 = value;
			}
		}
			
		public System.String BankAddr3
		{
			get
			{
				if(IncludeColumn("BankAddr3"))
					return Entity.BankAddr3;
				else
					return null;
			}
			set
			{
				Entity.BankAddr3 = value;
			}
		}
			
		public System.String BankAddr4
		{
			get
			{
				if(IncludeColumn("BankAddr4"))
					return Entity.BankAddr4;
				else
					return null;
			}
			set
			{
				Entity.BankAddr4 = value;
			}
		}
			
		public System.String BankInstruction
		{
			get
			{
				if(IncludeColumn("BankInstruction"))
					return Entity.BankInstruction;
				else
					return null;
			}
			set
			{
				Entity.BankInstruction = value;
			}
		}
			
		public System.String Bookingtext
		{
			get
			{
				if(IncludeColumn("Bookingtext"))
					return Entity.Bookingtext;
				else
					return null;
			}
			set
			{
				Entity.Bookingtext = value;
			}
		}
			
		public System.String ComReference
		{
			get
			{
				if(IncludeColumn("ComReference"))
					return Entity.ComReference;
				else
					return null;
			}
			set
			{
				Entity.ComReference = value;
			}
		}
			
		public System.String Message
		{
			get
			{
				if(IncludeColumn("Message"))
					return Entity.Message;
				else
					return null;
			}
			set
			{
				Entity.Message = value;
			}
		}
			
		public System.Nullable<System.Boolean> Abroad
		{
			get
			{
				if(IncludeColumn("Abroad"))
					return Entity.Abroad;
				else
					return null;
			}
			set
			{
				Entity.Abroad = value;
			}
		}
			
		public System.String Currency
		{
			get
			{
				if(IncludeColumn("Currency"))
					return Entity.Currency;
				else
					return null;
			}
			set
			{
				Entity.Currency = value;
			}
		}
			
		public System.String Country
		{
			get
			{
				if(IncludeColumn("Country"))
					return Entity.Country;
				else
					return null;
			}
			set
			{
				Entity.Country = value;
			}
		}
			
		public System.Nullable<System.Int32> Flag
		{
			get
			{
				if(IncludeColumn("Flag"))
					return Entity.Flag;
				else
					return null;
			}
			set
			{
				Entity.Flag = value;
			}
		}
			
		public System.Nullable<System.Int32> QRManuallyCreated
		{
			get
			{
				if(IncludeColumn("QRManuallyCreated"))
					return Entity.QRManuallyCreated;
				else
					return null;
			}
			set
			{
				Entity.QRManuallyCreated = value;
			}
		}
			
		public System.String CMFibuSoll
		{
			get
			{
				if(IncludeColumn("CMFibuSoll"))
					return Entity.CMFibuSoll;
				else
					return null;
			}
			set
			{
				Entity.CMFibuSoll = value;
			}
		}
			
		public System.String CMFibuHaben
		{
			get
			{
				if(IncludeColumn("CMFibuHaben"))
					return Entity.CMFibuHaben;
				else
					return null;
			}
			set
			{
				Entity.CMFibuHaben = value;
			}
		}
			
		/// <summary>
		/// The getter casts the StructuredAddress.AddressType enum to Int32, so the numeric value
		/// of the address type is what gets transferred.
		/// </summary>
		public System.Nullable<Int32> BenAddressType
		{
			get
			{
				if(IncludeColumn("BenAddressType"))
					return (Int32)Entity.BenAddressType;
				else
					return null;
			}
			// A null value, sent when the column is left out, keeps the entity's address type.
			set
			{
				if (value.HasValue)
					Entity.BenAddressType = (StructuredAddress.AddressType)value.Value;
			}
		}
			
		public System.Nullable<Int32> BankAddressType
		{
			get
			{
				if(IncludeColumn("BankAddressType"))
					return (Int32)Entity.BankAddressType;
				else
					return null;
			}
			// Same rule as BenAddressType: a null value leaves the entity's current bank address
			// type in place.
			set
			{
				if (value.HasValue)
					Entity.BankAddressType = (StructuredAddress.AddressType)value.Value;
			}
		}
			
		public System.String BenName
		{
			get
			{
				if(IncludeColumn("BenName"))
					return Entity.BenName;
				else
					return null;
			}
			set
			{
				Entity.BenName = value;
			}
		}
			
		public System.String BenStrtNm
		{
			get
			{
				if(IncludeColumn("BenStrtNm"))
					return Entity.BenStrtNm;
				else
					return null;
			}
			set
			{
				Entity.BenStrtNm = value;
			}
		}
			
		public System.String BenBldgNb
		{
			get
			{
				if(IncludeColumn("BenBldgNb"))
					return Entity.BenBldgNb;
				else
					return null;
			}
			set
			{
				Entity.BenBldgNb = value;
			}
		}
			
		public System.String BenPstCd
		{
			get
			{
				if(IncludeColumn("BenPstCd"))
					return Entity.BenPstCd;
				else
					return null;
			}
			set
			{
				Entity.BenPstCd = value;
			}
		}
			
		public System.String BenTwnNm
		{
			get
			{
				if(IncludeColumn("BenTwnNm"))
					return Entity.BenTwnNm;
				else
					return null;
			}
			set
			{
				Entity.BenTwnNm = value;
			}
		}
			
		public System.String BenAdrLine1
		{
			get
			{
				if(IncludeColumn("BenAdrLine1"))
					return Entity.BenAdrLine1;
				else
					return null;
			}
			set
			{
				Entity.BenAdrLine1 = value;
			}
		}
			
		public System.String BenAdrLine2
		{
			get
			{
				if(IncludeColumn("BenAdrLine2"))
					return Entity.BenAdrLine2;
				else
					return null;
			}
			set
			{
				Entity.BenAdrLine2 = value;
			}
		}
			
		public System.String BenCtry
		{
			get
			{
				if(IncludeColumn("BenCtry"))
					return Entity.BenCtry;
				else
					return null;
			}
			set
			{
				Entity.BenCtry = value;
			}
		}
			
		public System.String BankName
		{
			get
			{
				if(IncludeColumn("BankName"))
					return Entity.BankName;
				else
					return null;
			}
			set
			{
				Entity.BankName = value;
			}
		}
			
		public System.String BankStrtNm
		{
			get
			{
				if(IncludeColumn("BankStrtNm"))
					return Entity.BankStrtNm;
				else
					return null;
			}
			set
			{
				Entity.BankStrtNm = value;
			}
		}
			
		public System.String BankBldgNb
		{
			get
			{
				if(IncludeColumn("BankBldgNb"))
					return Entity.BankBldgNb;
				else
					return null;
			}
			set
			{
				Entity.BankBldgNb = value;
			}
		}
			
		public System.String BankPstCd
		{
			get
			{
				if(IncludeColumn("BankPstCd"))
					return Entity.BankPstCd;
				else
					return null;
			}
			set
			{
				Entity.BankPstCd = value;
			}
		}
			
		public System.String BankTwnNm
		{
			get
			{
				if(IncludeColumn("BankTwnNm"))
					return Entity.BankTwnNm;
				else
					return null;
			}
			set
			{
				Entity.BankTwnNm = value;
			}
		}
			
		public System.String BankAdrLine1
		{
			get
			{
				if(IncludeColumn("BankAdrLine1"))
					return Entity.BankAdrLine1;
				else
					return null;
			}
			set
			{
				Entity.BankAdrLine1 = value;
			}
		}
			
		public System.String BankAdrLine2
		{
			get
			{
				if(IncludeColumn("BankAdrLine2"))
					return Entity.BankAdrLine2;
				else
					return null;
			}
			set
			{
				Entity.BankAdrLine2 = value;
			}
		}
			
		public System.String BankCtry
		{
			get
			{
				if(IncludeColumn("BankCtry"))
					return Entity.BankCtry;
				else
					return null;
			}
			set
			{
				Entity.BankCtry = value;
			}
		}
			
		public System.String QRCode
		{
			get
			{
				if(IncludeColumn("QRCode"))
					return Entity.QRCode;
				else
					return null;
			}
			set
			{
				Entity.QRCode = value;
			}
		}
			
		/// <summary>
		/// Public wrapper around the protected TheRowState, so that serializers see and set the row
		/// state as text.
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
		/// Used internally by EntitySpaces.
		/// </summary>
		public List<string> ModifiedColumns
		{
			// The setter appends to the entity's existing list rather than replacing it.
			get { return Entity.es.ModifiedColumns; }
			set { Entity.es.ModifiedColumns.AddRange(value); }
		}
	    
		/// <summary>
		/// When set, Extra Columns not in the [SELECT] list will be marked as esExtraData and returned with the result set.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
			// Left out of XML because XmlSerializer cannot handle a Dictionary. _x_ExtraColumns
			// carries the same data as an array.
			get { return Entity.GetExtraColumns(); }
			set { Entity.SetExtraColumns(value); }
		}
		
		[XmlArray("_x_ExtraColumns")]
		[XmlArrayItem("_x_ExtraColumns", Type = typeof(DictionaryEntry))]
		public DictionaryEntry[] _x_ExtraColumns
		{
		  get
		  {
		    // Copies each pair into a DictionaryEntry in the dictionary's enumeration order. An
		    // empty dictionary yields an empty array.
		    Dictionary<string, object> ht = Entity.GetExtraColumns();
		    
		    DictionaryEntry[] de = new DictionaryEntry[ht.Count];
		    int i = 0;
		    
		    foreach(KeyValuePair<string, object> kvp in ht)
		    {
		      DictionaryEntry val = new DictionaryEntry();
		      val.Key   = kvp.Key;
		      val.Value = kvp.Value;
		      de[i] = val;
		      i++;
		    }
		    
		    return de;
		  }
		  set
		  {
		    Dictionary<string, object> ht = new Dictionary<string, object>();
		    
		    // Each value is stored as it was read. A repeated key throws from Dictionary.Add.
		    for(int i = 0; i < value.Length; i++)
		    {
		      ht.Add((string) value[i].Key, value[i].Value);
		    }
		    
		    // Replaces the entity's extra columns with the dictionary rebuilt from the array.
		    Entity.SetExtraColumns(ht);
		  }
		}		
		
		[System.Xml.Serialization.XmlIgnore]
		public PaymentListItem Entity
		{
			// A missing entity is created on first use, so the property never returns null. The
			// setter changes both fields, so row state and column checks use the new entity.
			get 
			{ 
				if (this.entity == null)
				{
					this.theEntity = this.entity = new PaymentListItem();
				}

				return this.entity;
			}
			set 
			{ 
				this.theEntity = this.entity = value;
			}
		}		
		
		protected string TheRowState
		{
			get
			{
				// Gives the state's enum name as text, for example "Modified", which is the form
				// the setter below matches.
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				// Accepting changes before forcing the state clears whatever edit state the
				// deserializer's property setters left behind, so only the transferred state
				// remains; a modified row keeps the changed columns the setters listed. A value
				// other than these four names leaves the state as the setters made it.
				switch (value)
				{
					case "Unchanged":
						this.theEntity.AcceptChanges();
						break;
	            
					case "Added":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
	            
					case "Modified":
						// The names are copied before AcceptChanges so they can be put back
						// afterwards. Example: if the setters marked Amount and Currency, both
						// names are saved, the state is forced to Modified, and both are re-added.
						List<string> modified = new List<string>(this.theEntity.es.ModifiedColumns);
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						this.theEntity.es.ModifiedColumns.AddRange(modified);
						break;
	            
					case "Deleted":
						this.theEntity.AcceptChanges();
						// Marking as deleted after accepting changes makes IsDeleted true, so
						// PaymentListItemId then reads the original key and IncludeColumn excludes
						// the other columns unless dirtyColumnsOnly is set.
						this.theEntity.MarkAsDeleted();
						break;
				}
			}
		}		

		/// <summary>
		/// Decides whether a column getter returns its value. With dirtyColumnsOnly, a column is
		/// included only if ModifiedColumns names it; a null list excludes all, and deletion is not
		/// checked. Otherwise every column is included unless the row is deleted. Example: a
		/// deleted row without dirtyColumnsOnly sends only PaymentListItemId and esRowState with
		/// data.
		/// </summary>
		protected bool IncludeColumn(string columnName)
		{
			bool include = false;
			
			if(this.dirtyColumnsOnly)
			{
			  if(this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
			    include = true;
			}
			else
			{     
			  if(!this.theEntity.es.IsDeleted)
			    include = true;
			}
			
			return include;
		}
	}



	/// <summary>
	/// Proxy for a PaymentListItem collection: serializes the chosen rows as a list of single
	/// proxies and rebuilds an entity collection from them on demand.
	/// </summary>
	[Serializable]
	[XmlType(TypeName = "PaymentListItemCollectionProxyStub")]
	public class PaymentListItemCollectionProxyStub
	{
		/// <summary>
		/// Cache filled by the first GetCollection call and never serialized.
		/// </summary>
		[NonSerialized, XmlIgnore]
		private PaymentListItemCollection _coll;
		/// <summary>
		/// Public field, so serializers carry the row proxies.
		/// </summary>
		public List<PaymentListItemProxyStub> Collection = new List<PaymentListItemProxyStub>();
	    
		protected PaymentListItemCollectionProxyStub() 
		{
		
		}
	    
		public PaymentListItemCollectionProxyStub(esEntityCollection<PaymentListItem> coll)
			: this(coll, false, false)
		{
			
		}
	    
		public PaymentListItemCollectionProxyStub(esEntityCollection<PaymentListItem> coll, bool dirtyRowsOnly)
			: this(coll, dirtyRowsOnly, false)
		{
			
		}
		
		/// <summary>
		/// Takes a PaymentListItemCollectionProxyStub and returns a PaymentListItemCollection
		/// </summary>
		public static implicit operator PaymentListItemCollection(PaymentListItemCollectionProxyStub proxyStubCollection)
		{
		  // Goes through GetCollection, so repeated conversions of the same proxy return the same
		  // cached instance.
		  return proxyStubCollection.GetCollection();			  
		}  
		
		/// <summary>
		/// Returns the type of PaymentListItem for this class
		/// </summary>
		public Type GetEntityType()
		{
			return typeof(PaymentListItem);
		}			
	    
		/// <summary>
		/// Row selection: Unchanged rows are kept unless dirtyRowsOnly is set. Modified and Added
		/// rows are always kept. A live row in any other state is skipped. Example: rows Unchanged,
		/// Modified and Added plus one deleted entity with dirtyRowsOnly true give three proxies:
		/// Modified, Added, then the deleted one.
		/// </summary>
		public PaymentListItemCollectionProxyStub(esEntityCollection<PaymentListItem> coll, bool dirtyRowsOnly, bool dirtyColumnsOnly) 
		{
			foreach(PaymentListItem entity in coll)
			{
				if (entity.RowState == EntitySpaces.Interfaces.esDataRowState.Unchanged)
				{
					if (!dirtyRowsOnly)
					{
						Collection.Add(new PaymentListItemProxyStub(entity, dirtyColumnsOnly));
					}
					else
					{
						// Skips the unchanged row. Falling through would reach the end of the loop
						// body just the same.
						continue;
					}
				}
				else
				{
					if (entity.RowState == EntitySpaces.Interfaces.esDataRowState.Modified ||
						entity.RowState == EntitySpaces.Interfaces.esDataRowState.Added)
					{
						Collection.Add(new PaymentListItemProxyStub(entity, dirtyColumnsOnly));
					}					
				}
			}
			
			// Deleted entities are kept apart from the live rows and are appended after them
			// whatever dirtyRowsOnly says, so deletions always reach the receiver.
			if(((esEntityCollectionBase)coll).es.DeletedEntities != null)
			{
				foreach(PaymentListItem entity in ((esEntityCollectionBase)coll).es.DeletedEntities)
				{
					Collection.Add(new PaymentListItemProxyStub(entity, dirtyColumnsOnly));
				}	
			}
		}
	    
		public PaymentListItemCollection GetCollection()
		{
			// Built only on the first call. Changes made to Collection after that are not
			// reflected in the returned collection.
			if(this._coll == null)
			{
				this._coll = new PaymentListItemCollection();

			    foreach(PaymentListItemProxyStub entity in Collection)
				{
					// Reading entity.Entity creates an empty entity for a proxy whose entity is
					// null, so AttachEntity is never passed null from here.
					this._coll.AttachEntity(entity.Entity);
				}
			}
			
			return this._coll;
		}
	}
}
