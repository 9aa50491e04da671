using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml.Serialization;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalUserData;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Xml serializable proxy for the Payment entity.
	/// </summary>
	[XmlType("PaymentProxyStub")] 
	[Serializable]
	public class PaymentProxyStub
	{  
		// This constructor is used by the XML Serializer.
		public PaymentProxyStub() 
		{
			// Parameterless for XmlSerializer: a new empty Payment receives the values that
			// deserialization sets.
			this.theEntity = this.entity = new Payment();
		}
		  
		public PaymentProxyStub(Payment obj) 
		{   
			// Both fields point to the same object: entity is the typed handle and theEntity is
			// the base type used for row state and dirty checks.
			this.theEntity = this.entity = obj;
		}

		public PaymentProxyStub(Payment obj, bool dirtyColumnsOnly) 
		{
			this.theEntity = this.entity = obj;
			// When true, getters return only the columns listed in ModifiedColumns and give null
			// for the rest, so the serialized payload holds just the changes.
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}
		 
		#region Implicit Operators

		public static implicit operator Payment(PaymentProxyStub entity) 
		{
			// Goes through the Entity getter, so a stub whose entity was cleared yields a new,
			// empty Payment instead of null.
			return entity.Entity;
		}

		#endregion
		
		/// <summary>
		/// Returns the type of the underlying entity
		/// </summary>
		/// <returns></returns>
		public Type GetEntityType()
		{
			return typeof(Payment);
		}

		#region Properties

		/// <summary>
		/// The representationof Unique ID for table Payment
		/// </summary>
		public System.Guid? PaymentId
		{
			get
			{
				// Current values of a deleted row may be unavailable, so the key is read from the
				// original values; this makes a deleted row still identifiable on the receiving
				// side.
				if (this.Entity.es.IsDeleted) 
					return (System.Guid?)this.Entity.GetOriginalColumnValue("PaymentId");
				else
					return Entity.PaymentId;
			}
			set 
			{ 
				this.Entity.PaymentId = value;
			}
		}
			
		/// <summary>
		/// The representationof Guid of account in Bank table. for table Payment
		/// </summary>
		public System.Guid? AccountId
		{
			get
			{
                // Returns null when the column is excluded, which also covers every column of a
                // deleted row in full mode; XmlSerializer then omits the element.
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.AccountId))
                         ? Entity.AccountId 
                         : null;
			}
			set 
			{ 
				this.Entity.AccountId = value;
			}
		}

		/// <summary>
		/// The representationof Zuordnung zu einer Kategorieliste for table Payment
		/// </summary>
		public System.Guid? CategoryId
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.CategoryId))
                         ? Entity.CategoryId 
                         : null;
			}
			set 
			{ 
				this.Entity.CategoryId = value;
			}
		}

		/// <summary>
		/// The representationof Zuordnung zu einer Zahlungsliste for table Payment
		/// </summary>
		public System.Guid? PaymentListId
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.PaymentListId))
                         ? Entity.PaymentListId 
                         : null;
			}
			set 
			{ 
				this.Entity.PaymentListId = value;
			}
		}

		/// <summary>
		/// The representationof Typ PaymentType for table Payment
		/// </summary>
		public System.Int16? PaymentType
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.PaymentType))
                         ? Entity.PaymentType 
                         : null;
			}
			set 
			{ 
				this.Entity.PaymentType = value;
			}
		}

		/// <summary>
		/// The representationof DueDate for table Payment
		/// </summary>
		public System.DateTime? DueDate
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.DueDate))
                         ? Entity.DueDate 
                         : null;
			}
			set 
			{ 
				this.Entity.DueDate = value;
			}
		}

		/// <summary>
		/// The representationof Datum der Archivierung for table Payment
		/// </summary>
		public System.DateTime? Archived
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.Archived))
                         ? Entity.Archived 
                         : null;
			}
			set 
			{ 
				this.Entity.Archived = value;
			}
		}

		/// <summary>
		/// The representationof Betrag for table Payment
		/// </summary>
		public System.Decimal? Amount
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.Amount))
                         ? Entity.Amount 
                         : null;
			}
			set 
			{ 
				this.Entity.Amount = value;
			}
		}

		/// <summary>
		/// The representationof Empfängerkonto for table Payment
		/// </summary>
		public System.String BenAccount
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenAccount))
                         ? Entity.BenAccount 
                         : null;
			}
			set 
			{ 
				this.Entity.BenAccount = value;
			}
		}

		/// <summary>
		/// The representationof Empfängeradresse1 for table Payment
		/// </summary>
		public System.String BenAddr1
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenAddr1))
                         ? Entity.BenAddr1 
                         : null;
			}
			set 
			{ 
				this.Entity.BenAddr1 = value;
			}
		}

		/// <summary>
		/// The representationof Empfängeradresse2 for table Payment
		/// </summary>
		public System.String BenAddr2
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenAddr2))
                         ? Entity.BenAddr2 
                         : null;
			}
			set 
			{ 
				this.Entity.BenAddr2 = value;
			}
		}

		/// <summary>
		/// The representationof Empfängeradresse3 for table Payment
		/// </summary>
		public System.String BenAddr3
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenAddr3))
                         ? Entity.BenAddr3 
                         : null;
			}
			set 
			{ 
				this.Entity.BenAddr3 = value;
			}
		}

		/// <summary>
		/// The representationof Empfängeradresse4 for table Payment
		/// </summary>
		public System.String BenAddr4
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenAddr4))
                         ? Entity.BenAddr4 
                         : null;
			}
			set 
			{ 
				this.Entity.BenAddr4 = value;
			}
		}

		/// <summary>
		/// The representationof Zahlungsempfängerkonto for table Payment
		/// </summary>
		public System.String BankAccount
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankAccount))
                         ? Entity.BankAccount 
                         : null;
			}
			set 
			{ 
				this.Entity.BankAccount = value;
			}
		}

		/// <summary>
		/// The representationof BIC of beneficiarys bank for table Payment
		/// </summary>
		public System.String BankBIC
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankBIC))
                         ? Entity.BankBIC 
                         : null;
			}
			set 
			{ 
				this.Entity.BankBIC = value;
			}
		}

		/// <summary>
		/// The representationof bank code for table Payment
		/// </summary>
		public System.Int32? BankBC
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankBC))
                         ? Entity.BankBC 
                         : null;
			}
			set 
			{ 
				this.Entity.BankBC = value;
			}
		}

		/// <summary>
		/// The representationof Bankname for table Payment
		/// </summary>
		public System.String BankAddr1
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankAddr1))
                         ? Entity.BankAddr1 
                         : null;
			}
			set 
			{ 
				this.Entity.BankAddr1 = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String BankAddr2
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankAddr2))
                         ? Entity.BankAddr2 
                         : null;
			}
			set 
			{ 
				this.Entity.BankAddr2 = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String BankAddr3
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankAddr3))
                         ? Entity.BankAddr3 
                         : null;
			}
			set 
			{ 
				this.Entity.BankAddr3 = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String BankAddr4
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankAddr4))
                         ? Entity.BankAddr4 
                         : null;
			}
			set 
			{ 
				this.Entity.BankAddr4 = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String BankInstruction
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankInstruction))
                         ? Entity.BankInstruction 
                         : null;
			}
			set 
			{ 
				this.Entity.BankInstruction = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String Bookingtext
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.Bookingtext))
                         ? Entity.Bookingtext 
                         : null;
			}
			set 
			{ 
				this.Entity.Bookingtext = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String ComReference
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.ComReference))
                         ? Entity.ComReference 
                         : null;
			}
			set 
			{ 
				this.Entity.ComReference = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String Message
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.Message))
                         ? Entity.Message 
                         : null;
			}
			set 
			{ 
				this.Entity.Message = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.Boolean? Abroad
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.Abroad))
                         ? Entity.Abroad 
                         : null;
			}
			set 
			{ 
				this.Entity.Abroad = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String Currency
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.Currency))
                         ? Entity.Currency 
                         : null;
			}
			set 
			{ 
				this.Entity.Currency = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String Country
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.Country))
                         ? Entity.Country 
                         : null;
			}
			set 
			{ 
				this.Entity.Country = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.Int32? Flag
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.Flag))
                         ? Entity.Flag 
                         : null;
			}
			set 
			{ 
				this.Entity.Flag = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.Int32? VisumUser1
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.VisumUser1))
                         ? Entity.VisumUser1 
                         : null;
			}
			set 
			{ 
				this.Entity.VisumUser1 = value;
			}
		}

		/// <summary>
		/// The representationof User ID of user who set the visum for table Payment
		/// </summary>
		public System.Int32? VisumUser2
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.VisumUser2))
                         ? Entity.VisumUser2 
                         : null;
			}
			set 
			{ 
				this.Entity.VisumUser2 = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String CMFibuName
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.CMFibuName))
                         ? Entity.CMFibuName 
                         : null;
			}
			set 
			{ 
				this.Entity.CMFibuName = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.Int32? CMPeriodeId
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.CMPeriodeId))
                         ? Entity.CMPeriodeId 
                         : null;
			}
			set 
			{ 
				this.Entity.CMPeriodeId = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.Int32? CMBookingId
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.CMBookingId))
                         ? Entity.CMBookingId 
                         : null;
			}
			set 
			{ 
				this.Entity.CMBookingId = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.Int32? SELLAZAStatusFlag
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.SELLAZAStatusFlag))
                         ? Entity.SELLAZAStatusFlag 
                         : null;
			}
			set 
			{ 
				this.Entity.SELLAZAStatusFlag = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.Int32? MandatorId
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.MandatorId))
                         ? Entity.MandatorId 
                         : null;
			}
			set 
			{ 
				this.Entity.MandatorId = value;
			}
		}

		/// <summary>
		/// The representationof Addresstype BenAddressType for table Payment
		/// </summary>
		public System.Int32? BenAddressType
		{
			get
			{
                return IncludeColumn(PaymentMetadata.ColumnNames.BenAddressType)
                         ? (int?)Entity.BenAddressType 
                         : null;
			}
			set 
			{ 
				// A null value, sent when the column is left out, keeps the entity's address type.
				if (value.HasValue)
					this.Entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
			}
		}

		/// <summary>
		/// The representationof Addresstype BankAddressType for table Payment
		/// </summary>
		public System.Int32? BankAddressType
		{
			get
			{
                return IncludeColumn(PaymentMetadata.ColumnNames.BankAddressType)
                         ? (int?)Entity.BankAddressType 
                         : null;
			}
			set 
			{ 
				if (value.HasValue)
					this.Entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value;
			}
		}

		/// <summary>
		/// The representationof QRManuallyCreated for table Payment
		/// </summary>
		public System.Int32? QRManuallyCreated
		{
			get
			{
                // Returns null when the column is excluded or the entity holds null.
                return IncludeColumn(PaymentMetadata.ColumnNames.QRManuallyCreated)
                         ? (int?)Entity.QRManuallyCreated
                         : null;
			}
			set 
			{ 
				// Null, as the getter sends it, clears the column.
				this.Entity.QRManuallyCreated = value;
			}
		}

		/// <summary>
		/// The representationof Name for table Payment
		/// </summary>
		public System.String BenName
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenName))
                         ? Entity.BenName 
                         : null;
			}
			set 
			{ 
				this.Entity.BenName = value;
			}
		}

		/// <summary>
		/// The representationof Street for table Payment
		/// </summary>
		public System.String BenStrtNm
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenStrtNm))
                         ? Entity.BenStrtNm 
                         : null;
			}
			set 
			{ 
				this.Entity.BenStrtNm = value;
			}
		}

		/// <summary>
		/// The representationof House number for table Payment
		/// </summary>
		public System.String BenBldgNb
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenBldgNb))
                         ? Entity.BenBldgNb 
                         : null;
			}
			set 
			{ 
				this.Entity.BenBldgNb = value;
			}
		}

		/// <summary>
		/// The representationof Postal code for table Payment
		/// </summary>
		public System.String BenPstCd
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenPstCd))
                         ? Entity.BenPstCd 
                         : null;
			}
			set 
			{ 
				this.Entity.BenPstCd = value;
			}
		}

		/// <summary>
		/// The representationof Locality for table Payment
		/// </summary>
		public System.String BenTwnNm
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenTwnNm))
                         ? Entity.BenTwnNm 
                         : null;
			}
			set 
			{ 
				this.Entity.BenTwnNm = value;
			}
		}

		/// <summary>
		/// The representationof Address line 1 (create with POST/POBOX and ZIP) for table Payment
		/// </summary>
		public System.String BenAdrLine1
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenAdrLine1))
                         ? Entity.BenAdrLine1 
                         : null;
			}
			set 
			{ 
				this.Entity.BenAdrLine1 = value;
			}
		}

		/// <summary>
		/// The representationof Address line 2 (create with POST/POBOX and ZIP) for table Payment
		/// </summary>
		public System.String BenAdrLine2
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenAdrLine2))
                         ? Entity.BenAdrLine2 
                         : null;
			}
			set 
			{ 
				this.Entity.BenAdrLine2 = value;
			}
		}

		/// <summary>
		/// The representationof Country for table Payment
		/// </summary>
		public System.String BenCtry
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BenCtry))
                         ? Entity.BenCtry 
                         : null;
			}
			set 
			{ 
				this.Entity.BenCtry = value;
			}
		}

		/// <summary>
		/// The representationof Name for table Payment
		/// </summary>
		public System.String BankName
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankName))
                         ? Entity.BankName 
                         : null;
			}
			set 
			{ 
				this.Entity.BankName = value;
			}
		}

		/// <summary>
		/// The representationof Street for table Payment
		/// </summary>
		public System.String BankStrtNm
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankStrtNm))
                         ? Entity.BankStrtNm 
                         : null;
			}
			set 
			{ 
				this.Entity.BankStrtNm = value;
			}
		}

		/// <summary>
		/// The representationof House number for table Payment
		/// </summary>
		public System.String BankBldgNb
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankBldgNb))
                         ? Entity.BankBldgNb 
                         : null;
			}
			set 
			{ 
				this.Entity.BankBldgNb = value;
			}
		}

		/// <summary>
		/// The representationof Postal code for table Payment
		/// </summary>
		public System.String BankPstCd
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankPstCd))
                         ? Entity.BankPstCd 
                         : null;
			}
			set 
			{ 
				this.Entity.BankPstCd = value;
			}
		}

		/// <summary>
		/// The representationof Locality for table Payment
		/// </summary>
		public System.String BankTwnNm
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankTwnNm))
                         ? Entity.BankTwnNm 
                         : null;
			}
			set 
			{ 
				this.Entity.BankTwnNm = value;
			}
		}

		/// <summary>
		/// The representationof Address line 1 (create with POST/POBOX and ZIP) for table Payment
		/// </summary>
		public System.String BankAdrLine1
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankAdrLine1))
                         ? Entity.BankAdrLine1 
                         : null;
			}
			set 
			{ 
				this.Entity.BankAdrLine1 = value;
			}
		}

		/// <summary>
		/// The representationof Address line 2 (create with POST/POBOX and ZIP) for table Payment
		/// </summary>
		public System.String BankAdrLine2
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankAdrLine2))
                         ? Entity.BankAdrLine2 
                         : null;
			}
			set 
			{ 
				this.Entity.BankAdrLine2 = value;
			}
		}

		/// <summary>
		/// The representationof Country for table Payment
		/// </summary>
		public System.String BankCtry
		{
			get
			{
                return (this.IncludeColumn(PaymentMetadata.ColumnNames.BankCtry))
                         ? Entity.BankCtry 
                         : null;
			}
			set 
			{ 
				this.Entity.BankCtry = value;
			}
		}

		/// <summary>
		/// The representationof   for table Payment
		/// </summary>
		public System.String QRCode
		{
			get
			{
                // A string literal is used here instead of a ColumnNames constant, so the check
                // depends on the column being named exactly "QRCode".
                return (this.IncludeColumn("QRCode"))
                         ? Entity.QRCode 
                         : null;
			}
			set 
			{ 
				this.Entity.QRCode = value;
			}
		}

		/// <summary>
		/// Used internally to maintain the row state.
		/// </summary>
		public string esRowState 
		{
			// Serialized as text; on deserialization the setter rebuilds the row state after the
			// column values have been set.
			get { return this.TheRowState; }
            set { this.TheRowState = value; }
		}

        /// <summary>
        /// Used internally to retrieved columns that have been marked as dirty.
        /// </summary>
        public List<string> ModifiedColumns
        {
            get { return this.Entity.es.ModifiedColumns; }
            // Names are appended to the existing list and never replace it, so any earlier entries
            // stay.
            set { this.Entity.es.ModifiedColumns.AddRange(value); }
        }

        /// <summary>
        /// Dictionary cannot be handled by XmlSerializer; _x_ExtraColumns below carries the same
        /// data as an array.
        /// </summary>
        [XmlIgnore]
		public Dictionary<string, object> esExtraColumns
		{
            get { return this.Entity.GetExtraColumns(); }
            set { this.Entity.SetExtraColumns(value); }
    	}

        // The extra columns are serialized as an array of entries
        [XmlArray("_x_ExtraColumns"), XmlArrayItem("_x_ExtraColumns", typeof(DictionaryEntry))]
        public DictionaryEntry[] _x_ExtraColumns
        {
            get 
            {
                Dictionary<string, object> collection = this.Entity.GetExtraColumns();
                // Example: three extra columns produce an array of length 3, filled in the
                // dictionary's enumeration order.
                DictionaryEntry[] array = new DictionaryEntry[collection.Count];
                int index = 0;

                foreach (KeyValuePair<string, object> kvp in collection)
                {
                    DictionaryEntry entry = new DictionaryEntry();
                    entry.Key = kvp.Key;
                    entry.Value = kvp.Value;
                    array[index++] = entry;
                }

                return array;
            }
            set
            {
                Dictionary<string, object> collection = new Dictionary<string, object>();

                for (int i = 0; i < value.Length; i++)
                {
                    // A repeated key makes Dictionary.Add throw ArgumentException; a null array
                    // throws on Length.
                    collection.Add((string)value[i].Key, value[i].Value);
                }
                
                this.Entity.SetExtraColumns(collection);
            }
        }

        /// <summary>
        /// Entity representation
        /// This property is for internal purposes only, to give access to
        /// the inner business object.  This allows the serializer to set
        /// the inner business object with the outer proxy.
        /// </summary>
        /// <value>The inner Entity.</value>
        [XmlIgnore]
		public Payment Entity
		{
			get
			{
				if (this.entity == null) 
                {
                    this.theEntity = this.entity = new Payment();
				}

				return this.entity;
			} 
			set 
			{ 
				// Both fields are replaced, so row state and column filtering use the new entity.
				this.theEntity = this.entity = value;
			}
		}
		#endregion
         
		#region Private Housekeeping
		/// <summary>
		/// Setting a state first calls AcceptChanges so that the deserialized values count as the
		/// baseline, and then marks the row Added, Modified or Deleted. Text that matches none of
		/// the four cases is ignored.
		/// </summary>
		protected string TheRowState
		{
			get
			{
                return this.theEntity.es.RowState.ToString();
			}
            set
			{
				switch( value    )
				{
                    case "Unchanged":
                        this.theEntity.AcceptChanges();
                        break;
					
                    case "Added":
                        this.theEntity.AcceptChanges();
                        // The state is set after AcceptChanges, because AcceptChanges would reset
                        // it to Unchanged.
                        this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
                        break;

                    case "Modified":
                        // The columns the deserialized values marked stay marked for the update.
                        List<string> dirtyColumns = new List<string>(this.theEntity.es.ModifiedColumns);
                        this.theEntity.AcceptChanges();
                        this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
                        this.theEntity.es.ModifiedColumns.AddRange(dirtyColumns);
                        break;

                    case "Deleted":
                        this.theEntity.AcceptChanges();
                        // The row is marked as deleted only after it has been accepted, so it is
                        // recorded as the deletion of an existing row.
                        this.theEntity.MarkAsDeleted();
                        break;
                }
			}
		}
		 
        protected bool IncludeColumn(string columnName)
        {
            bool includeColumn = false;

            // In dirty-only mode deleted rows are not excluded; a column is included whenever it
            // appears in ModifiedColumns.
            if (this.dirtyColumnsOnly)
            {
                if (this.theEntity.es.ModifiedColumns != null && this.theEntity.es.ModifiedColumns.Contains(columnName))
                {                    
                    includeColumn = true;
                }
            }
            else
            {
                // In full mode every column of a deleted row is left out; only PaymentId remains,
                // read from the original values.
                if( !this.theEntity.es.IsDeleted )
                {
                    includeColumn = true;
                }
            }

            return includeColumn;
        }
   
		[NonSerialized]
        [XmlIgnore]
		[CLSCompliant(false)] 
        public Payment entity;
        
		[NonSerialized]
        [XmlIgnore]
		[CLSCompliant(false)] 
        protected esEntity theEntity;

        [NonSerialized]
        [XmlIgnore]
        protected bool dirtyColumnsOnly;
		#endregion
	}
}
