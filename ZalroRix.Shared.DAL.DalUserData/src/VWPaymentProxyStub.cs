namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Entity proxy stub for VWPayment. This class exists to support serialization.
	/// </summary>
	[System.Serializable()]
	[System.Xml.Serialization.XmlType(TypeName = "VWPaymentProxyStub")]
	public class VWPaymentProxyStub
	{
		/// <summary>
		/// Used internally by EntitySpaces, do not use.
		/// <remarks>Use instead <see cref="Entity"/></remarks>
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		public VWPayment entity;

		/// <summary>
		/// Used internally by EntitySpaces, do not use.
		/// <remarks>Use instead <see cref="Entity"/></remarks>
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		[System.CLSCompliant(false)]
		protected EntitySpaces.Core.esEntity theEntity;

		/// <summary>
		/// Used internally by EntitySpaces, do not use.
		/// </summary>
		[System.NonSerialized]
		[System.Xml.Serialization.XmlIgnore]
		protected bool dirtyColumnsOnly;

		/// <summary>
		/// Called internally by EntitySpaces.
		/// DTO for <see cref="VWPayment"/>
		/// </summary>
		public VWPaymentProxyStub()
		{
			// A new stub holds a fresh, empty VWPayment so that XML deserialization has an entity
			// for every property setter to write into; both fields point at the same object.
			theEntity = entity = new VWPayment();
		}

		/// <summary>
		/// Called internally by EntitySpaces.
		/// DTO for <see cref="VWPayment"/>
		/// </summary>
		/// <remarks>
		///	This overloaded constructor will copy the values of the supplied
		///	esEntity object into the proxy stub's internal entity.
		///	Used during serialization of an esEntity object.
		/// </remarks>
		/// <param name="obj">An DTO for <see cref="VWPayment"/></param>
		public VWPaymentProxyStub(VWPayment obj)
		{
			// The stub wraps the supplied entity rather than copying it, so values read during
			// serialization are the live values of obj at that moment.
			theEntity = entity = obj;
		}

		/// <summary>
		/// Called internally by EntitySpaces.
		/// DTO for <see cref="VWPayment"/>
		/// </summary>
		/// <remarks>
		///	This overloaded constructor will copy the values of the supplied
		///	esEntity object into the proxy stub's internal entity, and also
		/// establish whether or not dirty columns only should be included
		/// during serialization to XML.
		/// Used during serialization of an esEntity object.
		/// </remarks>
		/// <param name="obj">A DTO for <see cref="VWPayment"/></param>
		/// <param name="dirtyColumnsOnly">True if only "dirty" columns should be serialized to XML</param>
		public VWPaymentProxyStub(VWPayment obj, bool dirtyColumnsOnly)
		{
			theEntity = entity = obj;
			// Stored once here and read by IncludeColumn for every column getter; the
			// parameterless and single-argument constructors leave it false, so every column is
			// written.
			this.dirtyColumnsOnly = dirtyColumnsOnly;
		}

		/// <summary>
		/// Called internally by EntitySpaces, do not use.
		/// </summary>
		public static implicit operator VWPayment(VWPaymentProxyStub entity)
		{
			// Goes through Entity rather than the field, so a stub whose entity was cleared still
			// converts to a new, empty VWPayment instead of null.
			return entity.Entity;
		}

		/// <summary>
		/// Used internally, do not use.
		/// </summary>
		/// <returns>The proper DTO object.</returns>
		public System.Type GetEntityType()
		{
			return typeof(VWPayment);
		}

		#region serializable columns

		/// <summary>
		/// Mapped to column "PaymentId" in the database.
		/// </summary>
		public System.Nullable<System.Guid> PaymentId
		{
			get
			{
				// Every column getter follows this pattern: when IncludeColumn says no, it returns
				// null, and the XML serializer then omits the element or writes it as nil, so a
				// receiver cannot tell an excluded column from a null value.
				if (this.IncludeColumn("PaymentId"))
					return this.Entity.PaymentId;
				else
					return null;
			}
			// Setters write straight through to the wrapped entity with no IncludeColumn check, so
			// deserialization always sets each column present in the XML.
			set { this.Entity.PaymentId = value; }
		}
		/// <summary>
		/// Mapped to column "CategoryId" in the database.
		/// </summary>
		public System.Nullable<System.Guid> CategoryId
		{
			get
			{
				if (this.IncludeColumn("CategoryId"))
					return this.Entity.CategoryId;
				else
					return null;
			}
			set { this.Entity.CategoryId = value; }
		}
		/// <summary>
		/// Mapped to column "AccountId" in the database.
		/// </summary>
		public System.Nullable<System.Guid> AccountId
		{
			get
			{
				if (this.IncludeColumn("AccountId"))
					return this.Entity.AccountId;
				else
					return null;
			}
			set { this.Entity.AccountId = value; }
		}
		/// <summary>
		/// Mapped to column "Number" in the database.
		/// </summary>
		public string Number
		{
			get
			{
				if (this.IncludeColumn("Number"))
					return this.Entity.Number;
				else
					return null;
			}
			set { this.Entity.Number = value; }
		}
		/// <summary>
		/// Mapped to column "BC" in the database.
		/// </summary>
		public string Bc
		{
			get
			{
				if (this.IncludeColumn("BC"))
					return this.Entity.Bc;
				else
					return null;
			}
			set { this.Entity.Bc = value; }
		}
		/// <summary>
		/// Mapped to column "Description" in the database.
		/// </summary>
		public string Description
		{
			get
			{
				if (this.IncludeColumn("Description"))
					return this.Entity.Description;
				else
					return null;
			}
			set { this.Entity.Description = value; }
		}
		/// <summary>
		/// Mapped to column "HolderAddr1" in the database.
		/// </summary>
		public string HolderAddr1
		{
			get
			{
				if (this.IncludeColumn("HolderAddr1"))
					return this.Entity.HolderAddr1;
				else
					return null;
			}
			set { this.Entity.HolderAddr1 = value; }
		}
		/// <summary>
		/// Mapped to column "HolderAddr2" in the database.
		/// </summary>
		public string HolderAddr2
		{
			get
			{
				if (this.IncludeColumn("HolderAddr2"))
					return this.Entity.HolderAddr2;
				else
					return null;
			}
			set { this.Entity.HolderAddr2 = value; }
		}
		/// <summary>
		/// Mapped to column "HolderAddr3" in the database.
		/// </summary>
		public string HolderAddr3
		{
			get
			{
				if (this.IncludeColumn("HolderAddr3"))
					return this.Entity.HolderAddr3;
				else
					return null;
			}
			set { this.Entity.HolderAddr3 = value; }
		}
		/// <summary>
		/// Mapped to column "HolderAddr4" in the database.
		/// </summary>
		public string HolderAddr4
		{
			get
			{
				if (this.IncludeColumn("HolderAddr4"))
					return this.Entity.HolderAddr4;
				else
					return null;
			}
			set { this.Entity.HolderAddr4 = value; }
		}
		/// <summary>
		/// Mapped to column "PaymentType" in the database.
		/// </summary>
		public System.Nullable<System.Int16> PaymentType
		{
			get
			{
				if (this.IncludeColumn("PaymentType"))
					return this.Entity.PaymentType;
				else
					return null;
			}
			set { this.Entity.PaymentType = value; }
		}
		/// <summary>
		/// Mapped to column "DueDate" in the database.
		/// </summary>
		public System.Nullable<System.DateTime> DueDate
		{
			get
			{
				if (this.IncludeColumn("DueDate"))
					return this.Entity.DueDate;
				else
					return null;
			}
			set { this.Entity.DueDate = value; }
		}
		/// <summary>
		/// Mapped to column "Archived" in the database.
		/// </summary>
		public System.Nullable<System.DateTime> Archived
		{
			get
			{
				if (this.IncludeColumn("Archived"))
					return this.Entity.Archived;
				else
					return null;
			}
			set { this.Entity.Archived = value; }
		}
		/// <summary>
		/// Mapped to column "Amount" in the database.
		/// </summary>
		public System.Nullable<System.Decimal> Amount
		{
			get
			{
				if (this.IncludeColumn("Amount"))
					return this.Entity.Amount;
				else
					return null;
			}
			set { this.Entity.Amount = value; }
		}
		/// <summary>
		/// Mapped to column "BenAccount" in the database.
		/// </summary>
		public string BenAccount
		{
			get
			{
				if (this.IncludeColumn("BenAccount"))
					return this.Entity.BenAccount;
				else
					return null;
			}
			set { this.Entity.BenAccount = value; }
		}
		/// <summary>
		/// Mapped to column "BenAddr1" in the database.
		/// </summary>
		public string BenAddr1
		{
			get
			{
				if (this.IncludeColumn("BenAddr1"))
					return this.Entity.BenAddr1;
				else
					return null;
			}
			set { this.Entity.BenAddr1 = value; }
		}
		/// <summary>
		/// Mapped to column "BenAddr2" in the database.
		/// </summary>
		public string BenAddr2
		{
			get
			{
				if (this.IncludeColumn("BenAddr2"))
					return this.Entity.BenAddr2;
				else
					return null;
			}
			set { this.Entity.BenAddr2 = value; }
		}
		/// <summary>
		/// Mapped to column "BenAddr3" in the database.
		/// </summary>
		public string BenAddr3
		{
			get
			{
				if (this.IncludeColumn("BenAddr3"))
					return this.Entity.BenAddr3;
				else
					return null;
			}
			set { this.Entity.BenAddr3 = value; }
		}
		/// <summary>
		/// Mapped to column "BenAddr4" in the database.
		/// </summary>
		public string BenAddr4
		{
			get
			{
				if (this.IncludeColumn("BenAddr4"))
					return this.Entity.BenAddr4;
				else
					return null;
			}
			set { this.Entity.BenAddr4 = value; }
		}
		/// <summary>
		/// Mapped to column "BankAccount" in the database.
		/// </summary>
		public string BankAccount
		{
			get
			{
				if (this.IncludeColumn("BankAccount"))
					return this.Entity.BankAccount;
				else
					return null;
			}
			set { this.Entity.BankAccount = value; }
		}
		/// <summary>
		/// Mapped to column "BankBIC" in the database.
		/// </summary>
		public string BankBIC
		{
			get
			{
				if (this.IncludeColumn("BankBIC"))
					return this.Entity.BankBIC;
				else
					return null;
			}
			set { this.Entity.BankBIC = value; }
		}
		/// <summary>
		/// Mapped to column "BankBC" in the database.
		/// </summary>
		public System.Nullable<System.Int32> BankBC
		{
			get
			{
				if (this.IncludeColumn("BankBC"))
					return this.Entity.BankBC;
				else
					return null;
			}
			set { this.Entity.BankBC = value; }
		}
		/// <summary>
		/// Mapped to column "BankAddr1" in the database.
		/// </summary>
		public string BankAddr1
		{
			get
			{
				if (this.IncludeColumn("BankAddr1"))
					return this.Entity.BankAddr1;
				else
					return null;
			}
			set { this.Entity.BankAddr1 = value; }
		}
		/// <summary>
		/// Mapped to column "BankAddr2" in the database.
		/// </summary>
		public string BankAddr2
		{
			get
			{
				if (this.IncludeColumn("BankAddr2"))
					return this.Entity.BankAddr2;
				else
					return null;
			}
			set { this.Entity.BankAddr2 = value; }
		}
		/// <summary>
		/// Mapped to column "BankAddr3" in the database.
		/// </summary>
		public string BankAddr3
		{
			get
			{
				if (this.IncludeColumn("BankAddr3"))
					return this.Entity.BankAddr3;
				else
					return null;
			}
			set { this.Entity.BankAddr3 = value; }
		}
		/// <summary>
		/// Mapped to column "BankAddr4" in the database.
		/// </summary>
		public string BankAddr4
		{
			get
			{
				if (this.IncludeColumn("BankAddr4"))
					return this.Entity.BankAddr4;
				else
					return null;
			}
			set { this.Entity.BankAddr4 = value; }
		}
		/// <summary>
		/// Mapped to column "BankInstruction" in the database.
		/// </summary>
		public string BankInstruction
		{
			get
			{
				if (this.IncludeColumn("BankInstruction"))
					return this.Entity.BankInstruction;
				else
					return null;
			}
			set { this.Entity.BankInstruction = value; }
		}
		/// <summary>
		/// Mapped to column "Bookingtext" in the database.
		/// </summary>
		public string Bookingtext
		{
			get
			{
				if (this.IncludeColumn("Bookingtext"))
					return this.Entity.Bookingtext;
				else
					return null;
			}
			set { this.Entity.Bookingtext = value; }
		}
		/// <summary>
		/// Mapped to column "ComReference" in the database.
		/// </summary>
		public string ComReference
		{
			get
			{
				if (this.IncludeColumn("ComReference"))
					return this.Entity.ComReference;
				else
					return null;
			}
			set { this.Entity.ComReference = value; }
		}
		/// <summary>
		/// Mapped to column "Message" in the database.
		/// </summary>
		public string Message
		{
			get
			{
				if (this.IncludeColumn("Message"))
					return this.Entity.Message;
				else
					return null;
			}
			set { this.Entity.Message = value; }
		}
		/// <summary>
		/// Mapped to column "Abroad" in the database.
		/// </summary>
		public System.Nullable<System.Boolean> Abroad
		{
			get
			{
				if (this.IncludeColumn("Abroad"))
					return this.Entity.Abroad;
				else
					return null;
			}
			set { this.Entity.Abroad = value; }
		}
		/// <summary>
		/// Mapped to column "Currency" in the database.
		/// </summary>
		public string Currency
		{
			get
			{
				if (this.IncludeColumn("Currency"))
					return this.Entity.Currency;
				else
					return null;
			}
			set { this.Entity.Currency = value; }
		}
		/// <summary>
		/// Mapped to column "Country" in the database.
		/// </summary>
		public string Country
		{
			get
			{
				if (this.IncludeColumn("Country"))
					return this.Entity.Country;
				else
					return null;
			}
			set { this.Entity.Country = value; }
		}
		/// <summary>
		/// Mapped to column "Flag" in the database.
		/// </summary>
		public System.Nullable<System.Int32> Flag
		{
			get
			{
				if (this.IncludeColumn("Flag"))
					return this.Entity.Flag;
				else
					return null;
			}
			set { this.Entity.Flag = value; }
		}
		/// <summary>
		/// Mapped to column "CategoryName" in the database.
		/// </summary>
		public string CategoryName
		{
			get
			{
				if (this.IncludeColumn("CategoryName"))
					return this.Entity.CategoryName;
				else
					return null;
			}
			set { this.Entity.CategoryName = value; }
		}
		/// <summary>
		/// Mapped to column "CMFibuName" in the database.
		/// </summary>
		public string CMFibuName
		{
			get
			{
				if (this.IncludeColumn("CMFibuName"))
					return this.Entity.CMFibuName;
				else
					return null;
			}
			set { this.Entity.CMFibuName = value; }
		}
		/// <summary>
		/// Mapped to column "CMPeriodeId" in the database.
		/// </summary>
		public System.Nullable<System.Int32> CMPeriodeId
		{
			get
			{
				if (this.IncludeColumn("CMPeriodeId"))
					return this.Entity.CMPeriodeId;
				else
					return null;
			}
			set { this.Entity.CMPeriodeId = value; }
		}
		/// <summary>
		/// Mapped to column "CMBookingId" in the database.
		/// </summary>
		public System.Nullable<System.Int32> CMBookingId
		{
			get
			{
				if (this.IncludeColumn("CMBookingId"))
					return this.Entity.CMBookingId;
				else
					return null;
			}
			set { this.Entity.CMBookingId = value; }
		}
		/// <summary>
		/// Mapped to column "VisumUser1" in the database.
		/// </summary>
		public System.Nullable<System.Int32> VisumUser1
		{
			get
			{
				if (this.IncludeColumn("VisumUser1"))
					return this.Entity.VisumUser1;
				else
					return null;
			}
			set { this.Entity.VisumUser1 = value; }
		}
		/// <summary>
		/// Mapped to column "VisumUser2" in the database.
		/// </summary>
		public System.Nullable<System.Int32> VisumUser2
		{
			get
			{
				if (this.IncludeColumn("VisumUser2"))
					return this.Entity.VisumUser2;
				else
					return null;
			}
			set { this.Entity.VisumUser2 = value; }
		}
		/// <summary>
		/// Mapped to column "EbppPaymentId" in the database.
		/// </summary>
		public System.Nullable<System.Guid> EbppPaymentId
		{
			get
			{
				if (this.IncludeColumn("EbppPaymentId"))
					return this.Entity.EbppPaymentId;
				else
					return null;
			}
			set { this.Entity.EbppPaymentId = value; }
		}
		/// <summary>
		/// Mapped to column "DocType" in the database.
		/// </summary>
		public System.Nullable<System.Int16> DocType
		{
			get
			{
				if (this.IncludeColumn("DocType"))
					return this.Entity.DocType;
				else
					return null;
			}
			set { this.Entity.DocType = value; }
		}
		/// <summary>
		/// Mapped to column "InDate" in the database.
		/// </summary>
		public System.Nullable<System.DateTime> InDate
		{
			get
			{
				if (this.IncludeColumn("InDate"))
					return this.Entity.InDate;
				else
					return null;
			}
			set { this.Entity.InDate = value; }
		}
		/// <summary>
		/// Mapped to column "DetailLink1" in the database.
		/// </summary>
		public string DetailLink1
		{
			get
			{
				if (this.IncludeColumn("DetailLink1"))
					return this.Entity.DetailLink1;
				else
					return null;
			}
			set { this.Entity.DetailLink1 = value; }
		}
		/// <summary>
		/// Mapped to column "PdfAvailable" in the database.
		/// </summary>
		public System.Nullable<System.Boolean> PdfAvailable
		{
			get
			{
				if (this.IncludeColumn("PdfAvailable"))
					return this.Entity.PdfAvailable;
				else
					return null;
			}
			set { this.Entity.PdfAvailable = value; }
		}
		/// <summary>
		/// Mapped to column "XmlAvailable" in the database.
		/// </summary>
		public System.Nullable<System.Boolean> XmlAvailable
		{
			get
			{
				if (this.IncludeColumn("XmlAvailable"))
					return this.Entity.XmlAvailable;
				else
					return null;
			}
			set { this.Entity.XmlAvailable = value; }
		}
		/// <summary>
		/// Mapped to column "ListName" in the database.
		/// </summary>
		public string ListName
		{
			get
			{
				if (this.IncludeColumn("ListName"))
					return this.Entity.ListName;
				else
					return null;
			}
			set { this.Entity.ListName = value; }
		}
		/// <summary>
		/// Mapped to column "DtaAbsId" in the database.
		/// </summary>
		public string DtaAbsId
		{
			get
			{
				if (this.IncludeColumn("DtaAbsId"))
					return this.Entity.DtaAbsId;
				else
					return null;
			}
			set { this.Entity.DtaAbsId = value; }
		}
		/// <summary>
		/// Mapped to column "DtaAufId" in the database.
		/// </summary>
		public string DtaAufId
		{
			get
			{
				if (this.IncludeColumn("DtaAufId"))
					return this.Entity.DtaAufId;
				else
					return null;
			}
			set { this.Entity.DtaAufId = value; }
		}
		/// <summary>
		/// Mapped to column "MandatorId" in the database.
		/// </summary>
		public System.Nullable<System.Int32> MandatorId
		{
			get
			{
				if (this.IncludeColumn("MandatorId"))
					return this.Entity.MandatorId;
				else
					return null;
			}
			set { this.Entity.MandatorId = value; }
		}
		/// <summary>
		/// Mapped to column "HolderName" in the database.
		/// </summary>
		public string HolderName
		{
			get
			{
				if (this.IncludeColumn("HolderName"))
					return this.Entity.HolderName;
				else
					return null;
			}
			set { this.Entity.HolderName = value; }
		}
		/// <summary>
		/// Mapped to column "HolderStrtNm" in the database.
		/// </summary>
		public string HolderStrtNm
		{
			get
			{
				if (this.IncludeColumn("HolderStrtNm"))
					return this.Entity.HolderStrtNm;
				else
					return null;
			}
			set { this.Entity.HolderStrtNm = value; }
		}
		/// <summary>
		/// Mapped to column "HolderBldgNb" in the database.
		/// </summary>
		public string HolderBldgNb
		{
			get
			{
				if (this.IncludeColumn("HolderBldgNb"))
					return this.Entity.HolderBldgNb;
				else
					return null;
			}
			set { this.Entity.HolderBldgNb = value; }
		}
		/// <summary>
		/// Mapped to column "HolderPstCd" in the database.
		/// </summary>
		public string HolderPstCd
		{
			get
			{
				if (this.IncludeColumn("HolderPstCd"))
					return this.Entity.HolderPstCd;
				else
					return null;
			}
			set { this.Entity.HolderPstCd = value; }
		}
		/// <summary>
		/// Mapped to column "HolderTwnNm" in the database.
		/// </summary>
		public string HolderTwnNm
		{
			get
			{
				if (this.IncludeColumn("HolderTwnNm"))
					return this.Entity.HolderTwnNm;
				else
					return null;
			}
			set { this.Entity.HolderTwnNm = value; }
		}
		/// <summary>
		/// Mapped to column "HolderAdrLine1" in the database.
		/// </summary>
		public string HolderAdrLine1
		{
			get
			{
				if (this.IncludeColumn("HolderAdrLine1"))
					return this.Entity.HolderAdrLine1;
				else
					return null;
			}
			set { this.Entity.HolderAdrLine1 = value; }
		}
		/// <summary>
		/// Mapped to column "HolderAdrLine2" in the database.
		/// </summary>
		public string HolderAdrLine2
		{
			get
			{
				if (this.IncludeColumn("HolderAdrLine2"))
					return this.Entity.HolderAdrLine2;
				else
					return null;
			}
			set { this.Entity.HolderAdrLine2 = value; }
		}
		/// <summary>
		/// Mapped to column "HolderCtry" in the database.
		/// </summary>
		public string HolderCtry
		{
			get
			{
				if (this.IncludeColumn("HolderCtry"))
					return this.Entity.HolderCtry;
				else
					return null;
			}
			set { this.Entity.HolderCtry = value; }
		}
		/// <summary>
		/// Mapped to column "HolderAddressType" in the database.
		/// </summary>
		public System.Nullable<System.Int32> HolderAddressType
		{
			get
			{
				if (this.IncludeColumn("HolderAddressType"))
					return ( System.Int32 )this.Entity.HolderAddressType;
				else
					return null;
			}
			// A null value, sent when the column is left out, keeps the entity's address type. Any
			// integer arriving in XML is cast to AddressType without a range check, so a number with
			// no named member is stored as is.
			set { if (value.HasValue) this.Entity.HolderAddressType = ( ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value; }
		}
		/// <summary>
		/// Mapped to column "BenAddressType" in the database.
		/// </summary>
		public System.Nullable<System.Int32> BenAddressType
		{
			get
			{
				if (this.IncludeColumn("BenAddressType"))
					return ( System.Int32 )this.Entity.BenAddressType;
				else
					return null;
			}
			set { if (value.HasValue) this.Entity.BenAddressType = ( ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value; }
		}
		/// <summary>
		/// Mapped to column "BankAddressType" in the database.
		/// </summary>
		public System.Nullable<System.Int32> BankAddressType
		{
			get
			{
				if (this.IncludeColumn("BankAddressType"))
					return ( System.Int32 )this.Entity.BankAddressType;
				else
					return null;
			}
			set { if (value.HasValue) this.Entity.BankAddressType = ( ZalroRix.Shared.Core.StructuredAddress.AddressType)value.Value; }
		}
		/// <summary>
		/// Mapped to column "BenName" in the database.
		/// </summary>
		public string BenName
		{
			get
			{
				if (this.IncludeColumn("BenName"))
					return this.Entity.BenName;
				else
					return null;
			}
			set { this.Entity.BenName = value; }
		}
		/// <summary>
		/// Mapped to column "BenStrtNm" in the database.
		/// </summary>
		public string BenStrtNm
		{
			get
			{
				if (this.IncludeColumn("BenStrtNm"))
					return this.Entity.BenStrtNm;
				else
					return null;
			}
			set { this.Entity.BenStrtNm = value; }
		}
		/// <summary>
		/// Mapped to column "BenBldgNb" in the database.
		/// </summary>
		public string BenBldgNb
		{
			get
			{
				if (this.IncludeColumn("BenBldgNb"))
					return this.Entity.BenBldgNb;
				else
					return null;
			}
			set { this.Entity.BenBldgNb = value; }
		}
		/// <summary>
		/// Mapped to column "BenPstCd" in the database.
		/// </summary>
		public string BenPstCd
		{
			get
			{
				if (this.IncludeColumn("BenPstCd"))
					return this.Entity.BenPstCd;
				else
					return null;
			}
			set { this.Entity.BenPstCd = value; }
		}
		/// <summary>
		/// Mapped to column "BenTwnNm" in the database.
		/// </summary>
		public string BenTwnNm
		{
			get
			{
				if (this.IncludeColumn("BenTwnNm"))
					return this.Entity.BenTwnNm;
				else
					return null;
			}
			set { this.Entity.BenTwnNm = value; }
		}
		/// <summary>
		/// Mapped to column "BenAdrLine1" in the database.
		/// </summary>
		public string BenAdrLine1
		{
			get
			{
				if (this.IncludeColumn("BenAdrLine1"))
					return this.Entity.BenAdrLine1;
				else
					return null;
			}
			set { this.Entity.BenAdrLine1 = value; }
		}
		/// <summary>
		/// Mapped to column "BenAdrLine2" in the database.
		/// </summary>
		public string BenAdrLine2
		{
			get
			{
				if (this.IncludeColumn("BenAdrLine2"))
					return this.Entity.BenAdrLine2;
				else
					return null;
			}
			set { this.Entity.BenAdrLine2 = value; }
		}
		/// <summary>
		/// Mapped to column "BenCtry" in the database.
		/// </summary>
		public string BenCtry
		{
			get
			{
				if (this.IncludeColumn("BenCtry"))
					return this.Entity.BenCtry;
				else
					return null;
			}
			set { this.Entity.BenCtry = value; }
		}
		/// <summary>
		/// Mapped to column "BankName" in the database.
		/// </summary>
		public string BankName
		{
			get
			{
				if (this.IncludeColumn("BankName"))
					return this.Entity.BankName;
				else
					return null;
			}
			set { this.Entity.BankName = value; }
		}
		/// <summary>
		/// Mapped to column "BankStrtNm" in the database.
		/// </summary>
		public string BankStrtNm
		{
			get
			{
				if (this.IncludeColumn("BankStrtNm"))
					return this.Entity.BankStrtNm;
				else
					return null;
			}
			set { this.Entity.BankStrtNm = value; }
		}
		/// <summary>
		/// Mapped to column "BankBldgNb" in the database.
		/// </summary>
		public string BankBldgNb
		{
			get
			{
				if (this.IncludeColumn("BankBldgNb"))
					return this.Entity.BankBldgNb;
				else
					return null;
			}
			set { this.Entity.BankBldgNb = value; }
		}
		/// <summary>
		/// Mapped to column "BankPstCd" in the database.
		/// </summary>
		public string BankPstCd
		{
			get
			{
				if (this.IncludeColumn("BankPstCd"))
					return this.Entity.BankPstCd;
				else
					return null;
			}
			set { this.Entity.BankPstCd = value; }
		}
		/// <summary>
		/// Mapped to column "BankTwnNm" in the database.
		/// </summary>
		public string BankTwnNm
		{
			get
			{
				if (this.IncludeColumn("BankTwnNm"))
					return this.Entity.BankTwnNm;
				else
					return null;
			}
			set { this.Entity.BankTwnNm = value; }
		}
		/// <summary>
		/// Mapped to column "BankAdrLine1" in the database.
		/// </summary>
		public string BankAdrLine1
		{
			get
			{
				if (this.IncludeColumn("BankAdrLine1"))
					return this.Entity.BankAdrLine1;
				else
					return null;
			}
			set { this.Entity.BankAdrLine1 = value; }
		}
		/// <summary>
		/// Mapped to column "BankAdrLine2" in the database.
		/// </summary>
		public string BankAdrLine2
		{
			get
			{
				if (this.IncludeColumn("BankAdrLine2"))
					return this.Entity.BankAdrLine2;
				else
					return null;
			}
			set { this.Entity.BankAdrLine2 = value; }
		}
		/// <summary>
		/// Mapped to column "BankCtry" in the database.
		/// </summary>
		public string BankCtry
		{
			get
			{
				if (this.IncludeColumn("BankCtry"))
					return this.Entity.BankCtry;
				else
					return null;
			}
			set { this.Entity.BankCtry = value; }
		}
		/// <summary>
		/// Mapped to column "Beneficiary" in the database.
		/// </summary>
		public string Beneficiary
		{
			get
			{
				if (this.IncludeColumn("Beneficiary"))
					return this.Entity.Beneficiary;
				else
					return null;
			}
			set { this.Entity.Beneficiary = value; }
		}
		/// <summary>
		/// Mapped to column "Bank" in the database.
		/// </summary>
		public string Bank
		{
			get
			{
				if (this.IncludeColumn("Bank"))
					return this.Entity.Bank;
				else
					return null;
			}
			set { this.Entity.Bank = value; }
		}
		/// <summary>
		/// Mapped to column "Holder" in the database.
		/// </summary>
		public string Holder
		{
			get
			{
				if (this.IncludeColumn("Holder"))
					return this.Entity.Holder;
				else
					return null;
			}
			set { this.Entity.Holder = value; }
		}
		/// <summary>
		/// Mapped to column "QRCode" in the database.
		/// </summary>
		public string QRCode
		{
			get
			{
				if (this.IncludeColumn("QRCode"))
					return this.Entity.QRCode;
				else
					return null;
			}
			set { this.Entity.QRCode = value; }
		}
		/// <summary>
		/// Mapped to column "QRManuallyCreated" in the database.
		/// </summary>
		public System.Nullable<System.Int32> QRManuallyCreated
		{
			get
			{
				// Same number round trip as the address types, but through a nullable cast, so a
				// null TriState goes out as null instead of a number.
				if (this.IncludeColumn("QRManuallyCreated"))
					return ( System.Int32? )this.Entity.QRManuallyCreated;
				else
					return null;
			}
			set { this.Entity.QRManuallyCreated = ( System.Int32? )value; }
		}

		#endregion

		#region esRowState

		/// <summary>
		/// Reflects the row's state, can be: Added, Modified, Unchanged, or Deleted.
		/// </summary>
		public string esRowState
		{
			get
			{
				// Written as a string such as "Added" or "Deleted" so the row state survives XML,
				// where the enum value itself is not serialized by the column properties.
				return this.TheRowState;
			}
			set
			{
				// Serialization reads the state out through this property, and deserialization
				// passes it back in here to restore it on the new entity.
				this.TheRowState = value;
			}
		}
		#endregion

		#region esModifiedColumns

		private System.Collections.Generic.List<string> ModifiedColumns
		{
			get
			{
				// Private, so the XML serializer does not write it; the modified column list
				// reaches the receiver only indirectly, through which columns appear.
				return this.Entity.es.ModifiedColumns;
			}
			set
			{
				// The setter appends rather than replaces, so existing entries are kept and
				// duplicates can appear.
				this.Entity.es.ModifiedColumns.AddRange(value);
			}
		}
		#endregion

		#region Extra Columns accessor

		/// <summary>
		/// A dictionary contain any extra columns that were joined into the collection via the Query.AddResultColumns() methods.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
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
		/// <summary>
		/// A XmlSerializable accessor to public "esExtraColumns" Dictionary.
		/// </summary>
		[System.Xml.Serialization.XmlArray("_x_ExtraColumns"), System.Xml.Serialization.XmlArrayItem("_x_ExtraColumns", typeof(System.Collections.DictionaryEntry))]
		public System.Collections.DictionaryEntry[] _x_ExtraColumns
		{
			get
			{
				// Dictionary<string, object> cannot be handled by XmlSerializer, so the extra
				// columns are flattened into DictionaryEntry items for output; an empty dictionary
				// gives an empty array.
				System.Collections.Generic.Dictionary<string, object> dict = this.Entity.GetExtraColumns();
				System.Collections.DictionaryEntry[] entries = new System.Collections.DictionaryEntry[dict.Count];
				int i = 0;
				foreach (System.Collections.Generic.KeyValuePair<string, object> pair in dict)
				{
					System.Collections.DictionaryEntry e = new System.Collections.DictionaryEntry();
					e.Key = pair.Key;
					e.Value = pair.Value;
					entries[i++] = e;
				}
				return entries;
			}
			set
			{
				// A fresh dictionary replaces whatever extra columns the entity already held
				// rather than merging with them.
				System.Collections.Generic.Dictionary<string, object> columns = new System.Collections.Generic.Dictionary<string, object>();
				for (int i = 0; i < value.Length; i++)
				{
					// Each value is stored as it was read; a repeated key throws ArgumentException
					// from Add.
					columns.Add((string)value[i].Key, value[i].Value);
				}

				this.Entity.SetExtraColumns(columns);
			}
		}
		#endregion

		#region Entity Property
		/// <summary>
		/// Used internally by EntitySpaces.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public VWPayment Entity
		{
			get
			{
				// Created lazily so that a stub whose entity was set to null still has something
				// to read from and write into; theEntity is reset together with entity so both
				// point at the same object.
				if (this.entity == null)
				{
					this.theEntity = this.entity = new VWPayment();
				}
				return this.entity;
			}
			// Like the getter, this setter updates both entity and theEntity, which TheRowState and
			// IncludeColumn use.
			set { this.theEntity = this.entity = value; }
		}
		#endregion
		#region Helper Properties
		/// <summary>
		/// Used internally by EntitySpaces to set the c# property state from the DataTable, do not use.
		/// </summary>
		/// <value>string</value>
		/// <remarks>Use the entity property instead.</remarks>
		/// <exception cref="System.NullReferenceException">
		/// Occurs when entity is null
		/// and the user attempts to set the Entity property or
		/// any of the column properties.</exception>
		protected string TheRowState
		{
			get
			{
				// Reads theEntity directly, so it throws NullReferenceException if that field is
				// null; Entity's lazy creation does not cover this path.
				return this.theEntity.es.RowState.ToString();
			}
			set
			{
				switch (value)
				{
					case "Unchanged":
						// AcceptChanges comes first in every case to clear the freshly built
						// entity's pending state, so the explicit state set afterwards is the only
						// state it has.
						this.theEntity.AcceptChanges();
						break;
					case "Added":
						this.theEntity.AcceptChanges();
						// Setting Added after AcceptChanges keeps the values just deserialized but
						// marks the row as new, so a later save inserts it.
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Added;
						break;
					case "Modified":
						this.theEntity.AcceptChanges();
						this.theEntity.es.RowState = EntitySpaces.Interfaces.esDataRowState.Modified;
						break;
					case "Deleted":
						this.theEntity.AcceptChanges();
						// MarkAsDeleted runs on an accepted row so that it counts as the deletion
						// of an existing row rather than the discarding of a new one.
						this.theEntity.MarkAsDeleted();
						// Any other string, including null, matches no case and leaves the row
						// state as it is.
						break;
				}
			}
		}
		/// <summary>
		/// Used internally by EntitySpaces, do not use.
		/// </summary>
		/// <param name="columnName">Used internally by EntitySpaces, do not use.</param>
		/// <returns>Used internally by EntitySpaces, do not use.</returns>
		protected bool IncludeColumn(string columnName)
		{
			bool columnWasModified = false;

			// In dirty-columns mode a column is written only if its name is in ModifiedColumns; a
			// null list means no column is written, not all of them.
			if (this.dirtyColumnsOnly)
			{
				if (theEntity.es.ModifiedColumns != null)
				{
					// Contains compares names exactly and is case-sensitive, so callers must pass
					// names spelled exactly as in ModifiedColumns, for example "BC" rather than
					// "Bc".
					if (theEntity.es.ModifiedColumns.Contains(columnName))
					{
						columnWasModified = true;
					}
				}
			}
			else
			{
				// Hack for DeletedEntities
				if (this.theEntity.es.IsDeleted)
				{
					// A deleted entity's columns are all suppressed in full mode, so its XML
					// carries only the row state, which the receiver still needs to apply the
					// delete.
					columnWasModified = false;
				}
				else
				{
					columnWasModified = true;
				}
			}
			return columnWasModified;
		}
		#endregion
	}
}
