/*
 * Maps one EbppPayment row onto typed, nullable properties kept in the EntitySpaces column store,
 * including beneficiary and bank address fields and two address-type enums. Loading by primary key
 * runs either a dynamic EbppPaymentQuery or a stored procedure, picked from the connection's
 * SqlAccessType or named by the caller. The Query property and Load(EbppPaymentQuery) share one
 * cached query field, and InitQuery wires that query to this entity's connection and load callback
 * before it runs. The nested esStrings class gives every column except the two byte arrays a text
 * view that parses and formats values. SetProperty sends string or null input through that view
 * and typed input to the typed properties. Changing PaymentId or MandatorId drops the matching
 * cached related object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Marked for both binary serialization and DataContract serialization. Every property carries
	/// DataMember with EmitDefaultValue set to false, so a null column, or a zero address type, is
	/// left out of the serialized data and reads back as the default. The class is abstract, so
	/// callers work with a derived type.
	/// </summary>
	[Serializable, DataContract]
    public abstract class esEbppPayment : esEntity, IPaymentAddresses, IBeneficiaryAddress, IBankAddress
	{
		
	
						
		#region UpToMandatorByMandatorId - FK_EBPPPayment_Mandator
		
		/// <summary>
		/// Cached Mandator for the MandatorId foreign key. The MandatorId setter sets it to null
		/// whenever the stored key changes, so a cached object does not stay paired with a
		/// different key through that setter. Being protected internal, other code in the assembly
		/// can also read or replace it.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Mandator _UpToMandatorByMandatorId; 
		#endregion
		
		#region UpToPaymentByPaymentId - FK_EBPPPayment_Payment
		
		/// <summary>
		/// Cached Payment for the PaymentId foreign key. The PaymentId setter clears it in the same
		/// way, whenever SetSystemGuid reports that the key changed.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Payment _UpToPaymentByPaymentId; 
		#endregion
		
		/// <summary>
		/// Runs when any derived entity is constructed, before any load.
		/// </summary>
		public esEbppPayment()
		{
			// Writes the enum's zero value into both address-type columns through the typed
			// setters, so a new entity holds a number there rather than a null column. Since the
			// value is cast to Int32 in the setter, the column stores 0 and DataContract output
			// omits it as a default.
			this.BenAddressType = default(AddressType);
			this.BankAddressType = default(AddressType);
		}
	
		#region LoadByPrimaryKey

        /// <summary>
        /// Loads an entity by primary key
        /// </summary>
		/// <param name="ebppPaymentId">PK value for EbppPayment which to load</param>
		/// <returns>Success/Failure</returns>
		public virtual bool LoadByPrimaryKey(System.Guid ebppPaymentId)
		{
			// The load path follows the connection's configured access type: DynamicSQL builds a
			// query in code, and any other value falls to the stored procedure. The result is
			// whatever the chosen loader returns, true when a row was loaded.
			if (this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(ebppPaymentId); 
			else
				return this.LoadByPrimaryKeyStoredProcedure(ebppPaymentId); 
		}
			
            /// <summary>
        /// Loads an entity by primary key
        /// </summary>
		/// <remarks>
		/// esSqlAccessType is used to specify load by dynamic sql or stored procedure
		/// </remarks>
		/// <param name="sqlAccessType">An esSqlAccessType enum, valid values are: esSqlAccessType.StoredProcedure and esSqlAccessType.DynamicSQL</param>
		/// <param name="ebppPaymentId">PK value for EbppPayment which to load</param>
		/// <returns>Success/Failure</returns>
		public virtual bool LoadByPrimaryKey(esSqlAccessType sqlAccessType, System.Guid ebppPaymentId)
		{
	
			// Same dispatch as the single-argument overload, but the caller's sqlAccessType wins
			// over the connection setting. Any value other than DynamicSQL, not only
			// StoredProcedure, takes the stored procedure path.
			if (sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(ebppPaymentId); 
			else
				return this.LoadByPrimaryKeyStoredProcedure(ebppPaymentId); 
		}
		
		/// <summary>
		/// Builds a fresh query filtered on the key and hands it to Load(EbppPaymentQuery). That
		/// call also makes this query the entity's cached Query from then on, so later reads of
		/// Query see this Where clause.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid ebppPaymentId)
		{
			EbppPaymentQuery query = new EbppPaymentQuery();
			query.Where(query.EbppPaymentId == ebppPaymentId);
			return this.Load(query);
		}
	
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid ebppPaymentId)
		{
			// The parameter name must match the stored procedure's parameter. The procedure name
			// comes from es.spLoadByPrimaryKey rather than being fixed here.
			esParameters parms = new esParameters();
			parms.Add("EbppPaymentId",ebppPaymentId);
			
			// Calls the base loader directly, so the cached query field is not touched on this
			// path.
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

		#endregion

        #region Properties


        #region EbppPaymentId

        /// <summary>
        /// This property gets/sets the value for the entity field EbppPaymentId
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? EbppPaymentId
		{
		    // Nullable because the column can hold no value, as on a new entity before a key is
		    // assigned.
		    get
		    {
			    return base.GetSystemGuid("EbppPaymentId");
			}
			set
			{
		        // The change event is raised only when SetSystemGuid returns true for a changed
		        // value, so assigning the same Guid again raises nothing. This is the pattern
		        // every plain property below follows.
		        if(base.SetSystemGuid("EbppPaymentId", value)) this.OnPropertyChanged("EbppPaymentId");
			}
		}
		#endregion
		

		#region PaymentId

        /// <summary>
        /// This property gets/sets the value for the entity field PaymentId
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Guid? PaymentId
		{
		    get
		    {
			    return base.GetSystemGuid("PaymentId");
			}
			set
			{
			    // Only a real change clears the cache and raises events; reassigning the current
			    // key keeps any cached Payment.
			    if(base.SetSystemGuid("PaymentId", value))
				{
			    	// Clearing comes before the notifications, so a listener reacting to either
			    	// event does not find the old Payment still cached for the new key.
			    	this._UpToPaymentByPaymentId = null;
					this.OnPropertyChanged("UpToPaymentByPaymentId");
					// Two events follow a change: one for the related-object property and one for
					// the key itself.
					this.OnPropertyChanged("PaymentId");
				}
			}
		}
		#endregion
		

		#region UniqueKey

        /// <summary>
        /// This property gets/sets the value for the entity field UniqueKey
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String UniqueKey
		{
		    // A plain string column; unlike the numeric columns, an empty string is stored as an
		    // empty string rather than as null.
		    get
		    {
			    return base.GetSystemString("UniqueKey");
			}
			set
			{
		        if(base.SetSystemString("UniqueKey", value)) this.OnPropertyChanged("UniqueKey");
			}
		}
		#endregion
		

		#region DocType

        /// <summary>
        /// This property gets/sets the value for the entity field DocType
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int16? DocType
		{
		    // Int16 column, so values run from -32768 to 32767; the text view rejects anything
		    // outside that range.
		    get
		    {
			    return base.GetSystemInt16("DocType");
			}
			set
			{
		        if(base.SetSystemInt16("DocType", value)) this.OnPropertyChanged("DocType");
			}
		}
		#endregion
		

		#region PaymentType

        /// <summary>
        /// This property gets/sets the value for the entity field PaymentType
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int16? PaymentType
		{
		    get
		    {
			    return base.GetSystemInt16("PaymentType");
			}
			set
			{
		        if(base.SetSystemInt16("PaymentType", value)) this.OnPropertyChanged("PaymentType");
			}
		}
		#endregion
		

		#region EbppId

        /// <summary>
        /// This property gets/sets the value for the entity field EbppId
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String EbppId
		{
		    get
		    {
			    return base.GetSystemString("EbppId");
			}
			set
			{
		        if(base.SetSystemString("EbppId", value)) this.OnPropertyChanged("EbppId");
			}
		}
		#endregion
		

		#region BenAddr1

        /// <summary>
        /// This property gets/sets the value for the entity field BenAddr1
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr1
		{
		    get
		    {
			    return base.GetSystemString("BenAddr1");
			}
			set
			{
		        if(base.SetSystemString("BenAddr1", value)) this.OnPropertyChanged("BenAddr1");
			}
		}
		#endregion
		

		#region BenAddr2

        /// <summary>
        /// This property gets/sets the value for the entity field BenAddr2
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr2
		{
		    get
		    {
			    return base.GetSystemString("BenAddr2");
			}
			set
			{
		        if(base.SetSystemString("BenAddr2", value)) this.OnPropertyChanged("BenAddr2");
			}
		}
		#endregion
		

		#region BenAddr3

        /// <summary>
        /// This property gets/sets the value for the entity field BenAddr3
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr3
		{
		    get
		    {
			    return base.GetSystemString("BenAddr3");
			}
			set
			{
		        if(base.SetSystemString("BenAddr3", value)) this.OnPropertyChanged("BenAddr3");
			}
		}
		#endregion
		

		#region BenAddr4

        /// <summary>
        /// This property gets/sets the value for the entity field BenAddr4
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAddr4
		{
		    get
		    {
			    return base.GetSystemString("BenAddr4");
			}
			set
			{
		        if(base.SetSystemString("BenAddr4", value)) this.OnPropertyChanged("BenAddr4");
			}
		}
		#endregion
		

		#region BenAccount

        /// <summary>
        /// This property gets/sets the value for the entity field BenAccount
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAccount
		{
		    get
		    {
			    return base.GetSystemString("BenAccount");
			}
			set
			{
		        if(base.SetSystemString("BenAccount", value)) this.OnPropertyChanged("BenAccount");
			}
		}
		#endregion
		

		#region BenReference

        /// <summary>
        /// This property gets/sets the value for the entity field BenReference
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenReference
		{
		    get
		    {
			    return base.GetSystemString("BenReference");
			}
			set
			{
		        if(base.SetSystemString("BenReference", value)) this.OnPropertyChanged("BenReference");
			}
		}
		#endregion
		

		#region BankAddr1

        /// <summary>
        /// This property gets/sets the value for the entity field BankAddr1
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr1
		{
		    get
		    {
			    return base.GetSystemString("BankAddr1");
			}
			set
			{
		        if(base.SetSystemString("BankAddr1", value)) this.OnPropertyChanged("BankAddr1");
			}
		}
		#endregion
		

		#region BankAddr2

        /// <summary>
        /// This property gets/sets the value for the entity field BankAddr2
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr2
		{
		    get
		    {
			    return base.GetSystemString("BankAddr2");
			}
			set
			{
		        if(base.SetSystemString("BankAddr2", value)) this.OnPropertyChanged("BankAddr2");
			}
		}
		#endregion
		

		#region BankAddr3

        /// <summary>
        /// This property gets/sets the value for the entity field BankAddr3
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr3
		{
		    get
		    {
			    return base.GetSystemString("BankAddr3");
			}
			set
			{
		        if(base.SetSystemString("BankAddr3", value)) this.OnPropertyChanged("BankAddr3");
			}
		}
		#endregion
		

		#region BankAddr4

        /// <summary>
        /// This property gets/sets the value for the entity field BankAddr4
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAddr4
		{
		    get
		    {
			    return base.GetSystemString("BankAddr4");
			}
			set
			{
		        if(base.SetSystemString("BankAddr4", value)) this.OnPropertyChanged("BankAddr4");
			}
		}
		#endregion
		

		#region BankAccount

        /// <summary>
        /// This property gets/sets the value for the entity field BankAccount
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAccount
		{
		    get
		    {
			    return base.GetSystemString("BankAccount");
			}
			set
			{
		        if(base.SetSystemString("BankAccount", value)) this.OnPropertyChanged("BankAccount");
			}
		}
		#endregion
		

		#region BankBic

        /// <summary>
        /// This property gets/sets the value for the entity field BankBic
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankBic
		{
		    get
		    {
			    return base.GetSystemString("BankBic");
			}
			set
			{
		        if(base.SetSystemString("BankBic", value)) this.OnPropertyChanged("BankBic");
			}
		}
		#endregion
		

		#region BankBc

        /// <summary>
        /// This property gets/sets the value for the entity field BankBc
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? BankBc
		{
		    // Int32 column; null means no value is stored.
		    get
		    {
			    return base.GetSystemInt32("BankBc");
			}
			set
			{
		        if(base.SetSystemInt32("BankBc", value)) this.OnPropertyChanged("BankBc");
			}
		}
		#endregion
		

		#region ComReference

        /// <summary>
        /// This property gets/sets the value for the entity field ComReference
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String ComReference
		{
		    get
		    {
			    return base.GetSystemString("ComReference");
			}
			set
			{
		        if(base.SetSystemString("ComReference", value)) this.OnPropertyChanged("ComReference");
			}
		}
		#endregion
		

		#region CodeLine

        /// <summary>
        /// This property gets/sets the value for the entity field CodeLine
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String CodeLine
		{
		    get
		    {
			    return base.GetSystemString("CodeLine");
			}
			set
			{
		        if(base.SetSystemString("CodeLine", value)) this.OnPropertyChanged("CodeLine");
			}
		}
		#endregion
		

		#region Amount

        /// <summary>
        /// This property gets/sets the value for the entity field Amount
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Decimal? Amount
		{
		    // Stored as decimal, so a value such as 12.50 keeps its two decimal places, which show
		    // again when the text view formats it.
		    get
		    {
			    return base.GetSystemDecimal("Amount");
			}
			set
			{
		        if(base.SetSystemDecimal("Amount", value)) this.OnPropertyChanged("Amount");
			}
		}
		#endregion
		

		#region Currency

        /// <summary>
        /// This property gets/sets the value for the entity field Currency
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String Currency
		{
		    get
		    {
			    return base.GetSystemString("Currency");
			}
			set
			{
		        if(base.SetSystemString("Currency", value)) this.OnPropertyChanged("Currency");
			}
		}
		#endregion
		

		#region DueDate

        /// <summary>
        /// This property gets/sets the value for the entity field DueDate
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.DateTime? DueDate
		{
		    // A nullable DateTime taken as is; no time-zone conversion happens here.
		    get
		    {
			    return base.GetSystemDateTime("DueDate");
			}
			set
			{
		        if(base.SetSystemDateTime("DueDate", value)) this.OnPropertyChanged("DueDate");
			}
		}
		#endregion
		

		#region InDate

        /// <summary>
        /// This property gets/sets the value for the entity field InDate
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.DateTime? InDate
		{
		    get
		    {
			    return base.GetSystemDateTime("InDate");
			}
			set
			{
		        if(base.SetSystemDateTime("InDate", value)) this.OnPropertyChanged("InDate");
			}
		}
		#endregion
		

		#region InvoiceType

        /// <summary>
        /// This property gets/sets the value for the entity field InvoiceType
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String InvoiceType
		{
		    get
		    {
			    return base.GetSystemString("InvoiceType");
			}
			set
			{
		        if(base.SetSystemString("InvoiceType", value)) this.OnPropertyChanged("InvoiceType");
			}
		}
		#endregion
		

		#region PdfAvailable

        /// <summary>
        /// This property gets/sets the value for the entity field PdfAvailable
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Boolean? PdfAvailable
		{
		    get
		    {
			    return base.GetSystemBoolean("PdfAvailable");
			}
			set
			{
		        if(base.SetSystemBoolean("PdfAvailable", value)) this.OnPropertyChanged("PdfAvailable");
			}
		}
		#endregion
		

		#region PdfData

        /// <summary>
        /// This property gets/sets the value for the entity field PdfData
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Byte[] PdfData
		{
		    // Binary column. It has no entry in the text view, so SetProperty can set it only with
		    // a byte array or null.
		    get
		    {
			    return base.GetSystemByteArray("PdfData");
			}
			set
			{
		        if(base.SetSystemByteArray("PdfData", value)) this.OnPropertyChanged("PdfData");
			}
		}
		#endregion
		

		#region XmlAvailable

        /// <summary>
        /// This property gets/sets the value for the entity field XmlAvailable
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Boolean? XmlAvailable
		{
		    get
		    {
			    return base.GetSystemBoolean("XmlAvailable");
			}
			set
			{
		        if(base.SetSystemBoolean("XmlAvailable", value)) this.OnPropertyChanged("XmlAvailable");
			}
		}
		#endregion
		

		#region XmlData

        /// <summary>
        /// This property gets/sets the value for the entity field XmlData
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Byte[] XmlData
		{
		    get
		    {
			    return base.GetSystemByteArray("XmlData");
			}
			set
			{
		        if(base.SetSystemByteArray("XmlData", value)) this.OnPropertyChanged("XmlData");
			}
		}
		#endregion
		

		#region DetailLink1

        /// <summary>
        /// This property gets/sets the value for the entity field DetailLink1
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String DetailLink1
		{
		    get
		    {
			    return base.GetSystemString("DetailLink1");
			}
			set
			{
		        if(base.SetSystemString("DetailLink1", value)) this.OnPropertyChanged("DetailLink1");
			}
		}
		#endregion
		

		#region DetailLink2

        /// <summary>
        /// This property gets/sets the value for the entity field DetailLink2
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String DetailLink2
		{
		    get
		    {
			    return base.GetSystemString("DetailLink2");
			}
			set
			{
		        if(base.SetSystemString("DetailLink2", value)) this.OnPropertyChanged("DetailLink2");
			}
		}
		#endregion
		

		#region MandatorId

        /// <summary>
        /// This property gets/sets the value for the entity field MandatorId
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.Int32? MandatorId
		{
		    get
		    {
			    return base.GetSystemInt32("MandatorId");
			}
			set
			{
			    // Same change-only rule as PaymentId: clearing the cached Mandator and the two
			    // events happen only when SetSystemInt32 reports a change.
			    if(base.SetSystemInt32("MandatorId", value))
				{
			    	this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					this.OnPropertyChanged("MandatorId");
				}
			}
		}
		#endregion
		

		#region BenAddressType

        /// <summary>
        /// This property gets/sets the value for the entity field BenAddressType
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual AddressType BenAddressType
		{
		    // Exposed as the AddressType enum, but stored as a nullable Int32 column.
		    get
		    {
                // A null column reads as AddressType.Unknown; otherwise the stored integer is cast
                // to the enum. For example, a stored 2 yields (AddressType)2. The cast does not
                // check the range, so an integer with no named member comes back as that raw
                // value.
                return base.GetSystemInt32("BenAddressType") == null ? AddressType.Unknown : (AddressType)base.GetSystemInt32("BenAddressType");
			}
			set
			{
                // The enum is cast to Int32 before storing, so the column holds the underlying
                // number. Because the property is not nullable, this setter cannot write a null
                // column.
                if (base.SetSystemInt32("BenAddressType", (Int32)value)) this.OnPropertyChanged("BenAddressType");
			}
		}
		#endregion
		

		#region BankAddressType

        /// <summary>
        /// This property gets/sets the value for the entity field BankAddressType
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual AddressType BankAddressType
		{
		    get
		    {
                // Same read rule as BenAddressType: a null column gives AddressType.Unknown, and
                // any other integer is cast without a range check.
                return base.GetSystemInt32("BankAddressType") == null ? AddressType.Unknown : (AddressType)base.GetSystemInt32("BankAddressType");
			}
			set
			{
                // Stores the underlying integer; the change event fires only when the stored
                // number differs.
                if (base.SetSystemInt32("BankAddressType", (Int32)value)) this.OnPropertyChanged("BankAddressType");
			}
		}
		#endregion
		

		#region BenName

        /// <summary>
        /// This property gets/sets the value for the entity field BenName
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenName
		{
		    get
		    {
			    return base.GetSystemString("BenName");
			}
			set
			{
		        if(base.SetSystemString("BenName", value)) this.OnPropertyChanged("BenName");
			}
		}
		#endregion
		

		#region BenStrtNm

        /// <summary>
        /// This property gets/sets the value for the entity field BenStrtNm
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenStrtNm
		{
		    get
		    {
			    return base.GetSystemString("BenStrtNm");
			}
			set
			{
		        if(base.SetSystemString("BenStrtNm", value)) this.OnPropertyChanged("BenStrtNm");
			}
		}
		#endregion
		

		#region BenBldgNb

        /// <summary>
        /// This property gets/sets the value for the entity field BenBldgNb
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenBldgNb
		{
		    get
		    {
			    return base.GetSystemString("BenBldgNb");
			}
			set
			{
		        if(base.SetSystemString("BenBldgNb", value)) this.OnPropertyChanged("BenBldgNb");
			}
		}
		#endregion
		

		#region BenPstCd

        /// <summary>
        /// This property gets/sets the value for the entity field BenPstCd
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenPstCd
		{
		    get
		    {
			    return base.GetSystemString("BenPstCd");
			}
			set
			{
		        if(base.SetSystemString("BenPstCd", value)) this.OnPropertyChanged("BenPstCd");
			}
		}
		#endregion
		

		#region BenTwnNm

        /// <summary>
        /// This property gets/sets the value for the entity field BenTwnNm
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenTwnNm
		{
		    get
		    {
			    return base.GetSystemString("BenTwnNm");
			}
			set
			{
		        if(base.SetSystemString("BenTwnNm", value)) this.OnPropertyChanged("BenTwnNm");
			}
		}
		#endregion
		

		#region BenAdrLine1

        /// <summary>
        /// This property gets/sets the value for the entity field BenAdrLine1
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAdrLine1
		{
		    get
		    {
			    return base.GetSystemString("BenAdrLine1");
			}
			set
			{
		        if(base.SetSystemString("BenAdrLine1", value)) this.OnPropertyChanged("BenAdrLine1");
			}
		}
		#endregion
		

		#region BenAdrLine2

        /// <summary>
        /// This property gets/sets the value for the entity field BenAdrLine2
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenAdrLine2
		{
		    get
		    {
			    return base.GetSystemString("BenAdrLine2");
			}
			set
			{
		        if(base.SetSystemString("BenAdrLine2", value)) this.OnPropertyChanged("BenAdrLine2");
			}
		}
		#endregion
		

		#region BenCtry

        /// <summary>
        /// This property gets/sets the value for the entity field BenCtry
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BenCtry
		{
		    get
		    {
			    return base.GetSystemString("BenCtry");
			}
			set
			{
		        if(base.SetSystemString("BenCtry", value)) this.OnPropertyChanged("BenCtry");
			}
		}
		#endregion
		

		#region BankName

        /// <summary>
        /// This property gets/sets the value for the entity field BankName
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankName
		{
		    get
		    {
			    return base.GetSystemString("BankName");
			}
			set
			{
		        if(base.SetSystemString("BankName", value)) this.OnPropertyChanged("BankName");
			}
		}
		#endregion
		

		#region BankStrtNm

        /// <summary>
        /// This property gets/sets the value for the entity field BankStrtNm
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankStrtNm
		{
		    get
		    {
			    return base.GetSystemString("BankStrtNm");
			}
			set
			{
		        if(base.SetSystemString("BankStrtNm", value)) this.OnPropertyChanged("BankStrtNm");
			}
		}
		#endregion
		

		#region BankBldgNb

        /// <summary>
        /// This property gets/sets the value for the entity field BankBldgNb
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankBldgNb
		{
		    get
		    {
			    return base.GetSystemString("BankBldgNb");
			}
			set
			{
		        if(base.SetSystemString("BankBldgNb", value)) this.OnPropertyChanged("BankBldgNb");
			}
		}
		#endregion
		

		#region BankPstCd

        /// <summary>
        /// This property gets/sets the value for the entity field BankPstCd
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankPstCd
		{
		    get
		    {
			    return base.GetSystemString("BankPstCd");
			}
			set
			{
		        if(base.SetSystemString("BankPstCd", value)) this.OnPropertyChanged("BankPstCd");
			}
		}
		#endregion
		

		#region BankTwnNm

        /// <summary>
        /// This property gets/sets the value for the entity field BankTwnNm
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankTwnNm
		{
		    get
		    {
			    return base.GetSystemString("BankTwnNm");
			}
			set
			{
		        if(base.SetSystemString("BankTwnNm", value)) this.OnPropertyChanged("BankTwnNm");
			}
		}
		#endregion
		

		#region BankAdrLine1

        /// <summary>
        /// This property gets/sets the value for the entity field BankAdrLine1
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAdrLine1
		{
		    get
		    {
			    return base.GetSystemString("BankAdrLine1");
			}
			set
			{
		        if(base.SetSystemString("BankAdrLine1", value)) this.OnPropertyChanged("BankAdrLine1");
			}
		}
		#endregion
		

		#region BankAdrLine2

        /// <summary>
        /// This property gets/sets the value for the entity field BankAdrLine2
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankAdrLine2
		{
		    get
		    {
			    return base.GetSystemString("BankAdrLine2");
			}
			set
			{
		        if(base.SetSystemString("BankAdrLine2", value)) this.OnPropertyChanged("BankAdrLine2");
			}
		}
		#endregion
		

		#region BankCtry

        /// <summary>
        /// This property gets/sets the value for the entity field BankCtry
        /// </summary>
		[DataMember(EmitDefaultValue = false)]
		public virtual System.String BankCtry
		{
		    get
		    {
			    return base.GetSystemString("BankCtry");
			}
			set
			{
		        if(base.SetSystemString("BankCtry", value)) this.OnPropertyChanged("BankCtry");
			}
		}
		#endregion
		
		#endregion
		
		#region String Properties

        /// <summary>
        /// This override sets a string dictionary for each esString 
        /// property with special handling to accommodate large ( > 4000 chars)
        /// string values. Mainly for use with code generated MVC or web 
        /// service solutions.
        /// </summary>
        /// <param name="values"></param>
        public override void SetProperties(IDictionary values)
        {
            // Each key is cast to string as the loop walks the dictionary, so a non-string key
            // throws InvalidCastException. Properties are set in the dictionary's enumeration
            // order, one at a time, so an exception stops the loop with the earlier keys already
            // applied.
            foreach (string propertyName in values.Keys)
            {
                // Each pair goes through SetProperty, so the same rules for string, typed, unknown
                // and extra-column names apply to every entry.
                this.SetProperty(propertyName, values[propertyName]);
            }
        }

        /// <summary>
        /// This method allows the setting of a property by string name and object value
        /// with special handling of large string values. Mainly for use with code generated MVC or web 
        /// service solutions.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        public override void SetProperty(string name, object value)
        {
            // Names known to the metadata are handled by the two switches below. A name that is
            // not a mapped property but is still a column of this entity, for example an extra
            // column brought in by a query, goes to SetColumn unchanged. Any other name throws an
            // Exception that quotes the name.
            if (this.Meta.Columns.FindByPropertyName(name) != null)
            {
                // A null value always goes through the string path, so null for a column is
                // handled by that column's esStrings setter. The address-type setters write a
                // default value rather than null.
                if (value == null || value is System.String)
                {
                    // Text input is parsed by the matching esStrings setter. For example,
                    // SetProperty("Amount", "12.50") reaches Convert.ToDecimal through
                    // str().Amount. PdfData and XmlData have no case here, so a string or null for
                    // either matches nothing and leaves the column unchanged.
                    switch (name)
                    {
                        case "EbppPaymentId":
                            this.str().EbppPaymentId = (string)value;
                            break;
                        case "PaymentId":
                            this.str().PaymentId = (string)value;
                            break;
                        case "UniqueKey":
                            this.str().UniqueKey = (string)value;
                            break;
                        case "DocType":
                            this.str().DocType = (string)value;
                            break;
                        case "PaymentType":
                            this.str().PaymentType = (string)value;
                            break;
                        case "EbppId":
                            this.str().EbppId = (string)value;
                            break;
                        case "BenAddr1":
                            this.str().BenAddr1 = (string)value;
                            break;
                        case "BenAddr2":
                            this.str().BenAddr2 = (string)value;
                            break;
                        case "BenAddr3":
                            this.str().BenAddr3 = (string)value;
                            break;
                        case "BenAddr4":
                            this.str().BenAddr4 = (string)value;
                            break;
                        case "BenAccount":
                            this.str().BenAccount = (string)value;
                            break;
                        case "BenReference":
                            this.str().BenReference = (string)value;
                            break;
                        case "BankAddr1":
                            this.str().BankAddr1 = (string)value;
                            break;
                        case "BankAddr2":
                            this.str().BankAddr2 = (string)value;
                            break;
                        case "BankAddr3":
                            this.str().BankAddr3 = (string)value;
                            break;
                        case "BankAddr4":
                            this.str().BankAddr4 = (string)value;
                            break;
                        case "BankAccount":
                            this.str().BankAccount = (string)value;
                            break;
                        case "BankBic":
                            this.str().BankBic = (string)value;
                            break;
                        case "BankBc":
                            this.str().BankBc = (string)value;
                            break;
                        case "ComReference":
                            this.str().ComReference = (string)value;
                            break;
                        case "CodeLine":
                            this.str().CodeLine = (string)value;
                            break;
                        case "Amount":
                            this.str().Amount = (string)value;
                            break;
                        case "Currency":
                            this.str().Currency = (string)value;
                            break;
                        case "DueDate":
                            this.str().DueDate = (string)value;
                            break;
                        case "InDate":
                            this.str().InDate = (string)value;
                            break;
                        case "InvoiceType":
                            this.str().InvoiceType = (string)value;
                            break;
                        case "PdfAvailable":
                            this.str().PdfAvailable = (string)value;
                            break;
                        case "XmlAvailable":
                            this.str().XmlAvailable = (string)value;
                            break;
                        case "DetailLink1":
                            this.str().DetailLink1 = (string)value;
                            break;
                        case "DetailLink2":
                            this.str().DetailLink2 = (string)value;
                            break;
                        case "MandatorId":
                            this.str().MandatorId = (string)value;
                            break;
                        case "BenName":
                            this.str().BenName = (string)value;
                            break;
                        case "BenStrtNm":
                            this.str().BenStrtNm = (string)value;
                            break;
                        case "BenBldgNb":
                            this.str().BenBldgNb = (string)value;
                            break;
                        case "BenPstCd":
                            this.str().BenPstCd = (string)value;
                            break;
                        case "BenTwnNm":
                            this.str().BenTwnNm = (string)value;
                            break;
                        case "BenAdrLine1":
                            this.str().BenAdrLine1 = (string)value;
                            break;
                        case "BenAdrLine2":
                            this.str().BenAdrLine2 = (string)value;
                            break;
                        case "BenCtry":
                            this.str().BenCtry = (string)value;
                            break;
                        case "BenAddressType":
                            this.str().BenAddressType = (string)value;
                            break;
                        case "BankName":
                            this.str().BankName = (string)value;
                            break;
                        case "BankStrtNm":
                            this.str().BankStrtNm = (string)value;
                            break;
                        case "BankBldgNb":
                            this.str().BankBldgNb = (string)value;
                            break;
                        case "BankPstCd":
                            this.str().BankPstCd = (string)value;
                            break;
                        case "BankTwnNm":
                            this.str().BankTwnNm = (string)value;
                            break;
                        case "BankAdrLine1":
                            this.str().BankAdrLine1 = (string)value;
                            break;
                        case "BankAdrLine2":
                            this.str().BankAdrLine2 = (string)value;
                            break;
                        case "BankCtry":
                            this.str().BankCtry = (string)value;
                            break;
                        case "BankAddressType":
                            this.str().BankAddressType = (string)value;
                            break;
                    }
                }
                else
                {
                    // Typed input reaches the typed properties. Only non-string columns have
                    // cases, so a non-string value for a string column such as UniqueKey matches
                    // no case and changes nothing.
                    switch (name)
                    {
                        case "EbppPaymentId":
                            // Here value is neither null nor a string, so the assignment runs only
                            // for a boxed Guid. Any other type leaves the field as it was.
                            if (value == null || value is System.Guid)
                                this.EbppPaymentId = (System.Guid?)value;
                            // Raised for every call reaching this case, whether or not the
                            // assignment ran. When the setter did change the value, listeners
                            // receive this notification a second time. The other cases below
                            // follow the same shape.
                            this.OnPropertyChanged("EbppPaymentId");
                            break;
                        case "PaymentId":
                            if (value == null || value is System.Guid)
                                this.PaymentId = (System.Guid?)value;
                            this.OnPropertyChanged("PaymentId");
                            break;
                        case "DocType":
                            if (value == null || value is System.Int16)
                                this.DocType = (System.Int16?)value;
                            this.OnPropertyChanged("DocType");
                            break;
                        case "PaymentType":
                            if (value == null || value is System.Int16)
                                this.PaymentType = (System.Int16?)value;
                            this.OnPropertyChanged("PaymentType");
                            break;
                        case "BankBc":
                            if (value == null || value is System.Int32)
                                this.BankBc = (System.Int32?)value;
                            this.OnPropertyChanged("BankBc");
                            break;
                        case "Amount":
                            // The type test is exact. For example, SetProperty("Amount", 12.5)
                            // passes a boxed double, fails the decimal test and leaves Amount
                            // unchanged, while 12.5m is stored.
                            if (value == null || value is System.Decimal)
                                this.Amount = (System.Decimal?)value;
                            this.OnPropertyChanged("Amount");
                            break;
                        case "DueDate":
                            if (value == null || value is System.DateTime)
                                this.DueDate = (System.DateTime?)value;
                            this.OnPropertyChanged("DueDate");
                            break;
                        case "InDate":
                            if (value == null || value is System.DateTime)
                                this.InDate = (System.DateTime?)value;
                            this.OnPropertyChanged("InDate");
                            break;
                        case "PdfAvailable":
                            if (value == null || value is System.Boolean)
                                this.PdfAvailable = (System.Boolean?)value;
                            this.OnPropertyChanged("PdfAvailable");
                            break;
                        // The only way SetProperty can set the binary columns; the array reference
                        // is handed to the property setter as it is.
                        case "PdfData":
                            if (value == null || value is System.Byte[])
                                this.PdfData = (System.Byte[])value;
                            this.OnPropertyChanged("PdfData");
                            break;
                        case "XmlAvailable":
                            if (value == null || value is System.Boolean)
                                this.XmlAvailable = (System.Boolean?)value;
                            this.OnPropertyChanged("XmlAvailable");
                            break;
                        case "XmlData":
                            if (value == null || value is System.Byte[])
                                this.XmlData = (System.Byte[])value;
                            this.OnPropertyChanged("XmlData");
                            break;
                        case "MandatorId":
                            // Goes through the MandatorId property, so a changed key also clears
                            // the cached Mandator.
                            if (value == null || value is System.Int32)
                                this.MandatorId = (System.Int32?)value;
                            this.OnPropertyChanged("MandatorId");
                            break;
                        case "BenAddressType":
                            // An Int32 or an AddressType is accepted. Any other type falls to the
                            // zero enum value, so SetProperty("BenAddressType", 2L) with a long
                            // stores 0 rather than 2.
                            if (value is System.Int32)
                                this.BenAddressType = (AddressType)(System.Int32)value;
                            else if (value is AddressType)
                                this.BenAddressType = (AddressType)value;
                            else
                                this.BenAddressType = default(AddressType);
                            this.OnPropertyChanged("BenAddressType");
                            break;
                        case "BankAddressType":
                            // Same three-way rule as BenAddressType: Int32, AddressType, or else
                            // the zero value.
                            if (value is System.Int32)
                                this.BankAddressType = (AddressType)(System.Int32)value;
                            else if (value is AddressType)
                                this.BankAddressType = (AddressType)value;
                            else
                                this.BankAddressType = default(AddressType);
                            this.OnPropertyChanged("BankAddressType");
                            break;
                    }
                }
            }
            else if (this.ContainsColumn(name))
                this.SetColumn(name, value);
            else
                throw new Exception("SetProperty Error: '" + name + "' not found");            
        }

        /// <summary>
        /// Used to set properties and SubProperties based on esString    
        /// properties. This allows the manipulation of large string properties > 4000 chars.
        /// This is mainly used with intrinsic strings, and DataTable loads but can be used
        /// in code exlicitly. 
        /// </summary>
        /// <remarks>
        /// There is no reason to use this for normal column values
        /// when the intrinsic property can be used.
        /// </remarks>
        public esStrings str()
        {
            // Created on first use and then reused, so each entity has at most one esStrings at a
            // time.
            if (esstrings == null)
            {
                esstrings = new esStrings(this);
            }

            return esstrings;
        }
        
        /// <summary>
        /// Excluded from binary serialization; after deserialization the field starts out null and
        /// str() builds a new wrapper on the next call.
        /// </summary>
        [NonSerialized]
        private esStrings esstrings;

        /// <summary>
        /// Used to set esString property values. This allows 
        /// the manipulation of large string properties that are
        /// > 4000 chars.
        /// </summary>
        public sealed class esStrings
        {
            /// <summary>
            /// Holds a reference to the entity and no values of its own. Every getter and setter
            /// reads or writes the live entity properties, so the change events and foreign-key
            /// cache clearing still happen.
            /// </summary>
            public esStrings(esEbppPayment entity)
            {
                this.entity = entity;
            }
            
            public System.String EbppPaymentId
            {
                get
                {
                    System.Guid? data = entity.EbppPaymentId;
                    // Formats with Guid.ToString, which gives the hyphenated 36-character form in
                    // lower case. The Guid constructor in the setter accepts that form back.
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // Like PaymentId, null or an empty string clears the key; other text must be a
                    // Guid, or the Guid constructor throws.
                    if(string.IsNullOrEmpty(value))
                        entity.EbppPaymentId = null;
                    else
                        entity.EbppPaymentId = new System.Guid(value);
                }
            }
            		
            public System.String PaymentId
            {
                get
                {
                    System.Guid? data = entity.PaymentId;
                    // A null value reads as String.Empty, and the setter maps null or an empty
                    // string back to null.
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(string.IsNullOrEmpty(value))
                        entity.PaymentId = null;
                    else
                        entity.PaymentId = new System.Guid(value);
                }
            }
            		
            /// <summary>
            /// A null column reads back as null here, not as String.Empty, because the string
            /// overload of Convert.ToString returns its argument unchanged.
            /// </summary>
            public System.String UniqueKey
            {
                get
                {
                    System.String data = entity.UniqueKey;
                    return System.Convert.ToString(data);
                }
                
                set
                {
                    // Stores the value as given, so null stays null and an empty string stays
                    // empty.
                    entity.UniqueKey = System.Convert.ToString(value);
                }
            }
            		
            public System.String DocType
            {
                get
                {
                    System.Int16? data = entity.DocType;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // A null clears DocType. A value such as "40000" overflows and throws.
                    if(string.IsNullOrEmpty(value))
                        entity.DocType = null;
                    else
                        entity.DocType = System.Convert.ToInt16(value);
                }
            }
            		
            public System.String PaymentType
            {
                get
                {
                    System.Int16? data = entity.PaymentType;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // Like DocType, a null clears the field.
                    if(string.IsNullOrEmpty(value))
                        entity.PaymentType = null;
                    else
                        entity.PaymentType = System.Convert.ToInt16(value);
                }
            }
            		
            public System.String EbppId
            {
                get
                {
                    System.String data = entity.EbppId;
                    // A null column reads as String.Empty. Writing that text back through the
                    // setter stores an empty string, not null, so a read-then-write round trip
                    // turns a null column into "". Every free-text column below except Currency
                    // follows this same pair of rules.
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // Only null clears the column. Any other string, including "", is stored as
                    // is, unlike the numeric setters that also treat "" as null.
                    if(value == null)
                        entity.EbppId = null;
                    else
                        entity.EbppId = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenAddr1
            {
                get
                {
                    System.String data = entity.BenAddr1;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenAddr1 = null;
                    else
                        entity.BenAddr1 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenAddr2
            {
                get
                {
                    System.String data = entity.BenAddr2;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenAddr2 = null;
                    else
                        entity.BenAddr2 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenAddr3
            {
                get
                {
                    System.String data = entity.BenAddr3;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenAddr3 = null;
                    else
                        entity.BenAddr3 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenAddr4
            {
                get
                {
                    System.String data = entity.BenAddr4;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenAddr4 = null;
                    else
                        entity.BenAddr4 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenAccount
            {
                get
                {
                    System.String data = entity.BenAccount;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenAccount = null;
                    else
                        entity.BenAccount = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenReference
            {
                get
                {
                    System.String data = entity.BenReference;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenReference = null;
                    else
                        entity.BenReference = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankAddr1
            {
                get
                {
                    System.String data = entity.BankAddr1;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankAddr1 = null;
                    else
                        entity.BankAddr1 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankAddr2
            {
                get
                {
                    System.String data = entity.BankAddr2;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankAddr2 = null;
                    else
                        entity.BankAddr2 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankAddr3
            {
                get
                {
                    System.String data = entity.BankAddr3;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankAddr3 = null;
                    else
                        entity.BankAddr3 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankAddr4
            {
                get
                {
                    System.String data = entity.BankAddr4;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankAddr4 = null;
                    else
                        entity.BankAddr4 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankAccount
            {
                get
                {
                    System.String data = entity.BankAccount;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankAccount = null;
                    else
                        entity.BankAccount = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankBic
            {
                get
                {
                    System.String data = entity.BankBic;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankBic = null;
                    else
                        entity.BankBic = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankBc
            {
                get
                {
                    System.Int32? data = entity.BankBc;
                    // Formats with the current culture; for Int32 that gives plain digits such as
                    // "1234".
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // Null or "" clears BankBc. Other text must parse as Int32: "2147483648"
                    // throws OverflowException and "12a" throws FormatException.
                    if(string.IsNullOrEmpty(value))
                        entity.BankBc = null;
                    else
                        entity.BankBc = System.Convert.ToInt32(value);
                }
            }
            		
            public System.String ComReference
            {
                get
                {
                    System.String data = entity.ComReference;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.ComReference = null;
                    else
                        entity.ComReference = System.Convert.ToString(value);
                }
            }
            		
            public System.String CodeLine
            {
                get
                {
                    System.String data = entity.CodeLine;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.CodeLine = null;
                    else
                        entity.CodeLine = System.Convert.ToString(value);
                }
            }
            		
            public System.String Amount
            {
                get
                {
                    System.Decimal? data = entity.Amount;
                    // Formats with the current thread culture, so 12.50 reads as "12.50" under a
                    // culture that uses a dot and as "12,50" under one that uses a comma.
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // A null clears Amount. Parsing
                    // uses the current culture, so "1,50" and "1.50" can give different amounts
                    // depending on the thread culture.
                    if(string.IsNullOrEmpty(value))
                        entity.Amount = null;
                    else
                        entity.Amount = System.Convert.ToDecimal(value);
                }
            }
            		
            public System.String Currency
            {
                get
                {
                    System.String data = entity.Currency;
                    // Like UniqueKey, a null Currency reads back as null rather than String.Empty.
                    return System.Convert.ToString(data);
                }
                
                set
                {
                    // Stores the text as given, so null and "" are kept apart.
                    entity.Currency = System.Convert.ToString(value);
                }
            }
            		
            public System.String DueDate
            {
                get
                {
                    System.DateTime? data = entity.DueDate;
                    // Formatted with the current culture, so writing the text back parses it under
                    // the same culture. Switching cultures in between can fail to parse, or swap
                    // day and month.
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // A null clears DueDate, and text is parsed with the current culture.
                    if(value == null)
                        entity.DueDate = null;
                    else
                        entity.DueDate = System.Convert.ToDateTime(value);
                }
            }
            		
            public System.String InDate
            {
                get
                {
                    System.DateTime? data = entity.InDate;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // As with DueDate, a null clears InDate.
                    if(value == null)
                        entity.InDate = null;
                    else
                        entity.InDate = System.Convert.ToDateTime(value);
                }
            }
            		
            public System.String InvoiceType
            {
                get
                {
                    System.String data = entity.InvoiceType;
                    // A null column reads as String.Empty. Writing that back stores "" instead of
                    // null.
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.InvoiceType = null;
                    else
                        entity.InvoiceType = System.Convert.ToString(value);
                }
            }
            		
            public System.String PdfAvailable
            {
                get
                {
                    System.Boolean? data = entity.PdfAvailable;
                    // Formats as "True" or "False", and the setter reads those back.
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // Convert.ToBoolean takes "true" or "false" in any letter case. Text such as
                    // "1" or "yes", and the empty string (since only null is tested), throws
                    // FormatException.
                    if(value == null)
                        entity.PdfAvailable = null;
                    else
                        entity.PdfAvailable = System.Convert.ToBoolean(value);
                }
            }
            		
            public System.String XmlAvailable
            {
                get
                {
                    System.Boolean? data = entity.XmlAvailable;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // Same rules as PdfAvailable: only null clears the column, and any text other
                    // than true or false throws FormatException.
                    if(value == null)
                        entity.XmlAvailable = null;
                    else
                        entity.XmlAvailable = System.Convert.ToBoolean(value);
                }
            }
            		
            public System.String DetailLink1
            {
                get
                {
                    System.String data = entity.DetailLink1;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.DetailLink1 = null;
                    else
                        entity.DetailLink1 = System.Convert.ToString(value);
                }
            }
            		
            public System.String DetailLink2
            {
                get
                {
                    System.String data = entity.DetailLink2;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.DetailLink2 = null;
                    else
                        entity.DetailLink2 = System.Convert.ToString(value);
                }
            }
            		
            public System.String MandatorId
            {
                get
                {
                    System.Int32? data = entity.MandatorId;
                    // A null key reads as String.Empty; otherwise the key's digits are formatted
                    // with the current culture.
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // A null clears the key, and setting it still clears the cached
                    // Mandator through the MandatorId setter.
                    if(string.IsNullOrEmpty(value))
                        entity.MandatorId = null;
                    else
                        entity.MandatorId = System.Convert.ToInt32(value);
                }
            }
            		
            public System.String BenAddressType
            {
                get
                {
                    
                    // Always yields a number, never String.Empty. A null column comes back as the
                    // integer of AddressType.Unknown, since the entity getter maps null to that
                    // member before the cast.
                    return System.Convert.ToString((int)entity.BenAddressType);
                }
                
                set
                {
                    // Convert.ToInt32 turns a null string into 0, so null stores the zero value.
                    // An empty string throws FormatException. Text such as "7" is cast to the enum
                    // even when no member has that value.
                    entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)Convert.ToInt32(value);
                }
            }
            		
            public System.String BankAddressType
            {
                get
                {
                    
                    // Formats the underlying integer, so a null column shows up as Unknown's
                    // number, not as empty text.
                    return System.Convert.ToString((int)entity.BankAddressType);
                }
                
                set
                {
                    // Same parsing as BenAddressType: null stores 0, "" throws, and an
                    // out-of-range integer is stored without a check.
                    entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)Convert.ToInt32(value);
                }
            }
            		
            public System.String BenName
            {
                get
                {
                    System.String data = entity.BenName;
                    // A null column reads as String.Empty. As with the other free-text columns,
                    // writing that back stores "".
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    // Only null clears the name; "" is stored as an empty name.
                    if(value == null)
                        entity.BenName = null;
                    else
                        entity.BenName = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenStrtNm
            {
                get
                {
                    System.String data = entity.BenStrtNm;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenStrtNm = null;
                    else
                        entity.BenStrtNm = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenBldgNb
            {
                get
                {
                    System.String data = entity.BenBldgNb;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenBldgNb = null;
                    else
                        entity.BenBldgNb = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenPstCd
            {
                get
                {
                    System.String data = entity.BenPstCd;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenPstCd = null;
                    else
                        entity.BenPstCd = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenTwnNm
            {
                get
                {
                    System.String data = entity.BenTwnNm;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenTwnNm = null;
                    else
                        entity.BenTwnNm = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenAdrLine1
            {
                get
                {
                    System.String data = entity.BenAdrLine1;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenAdrLine1 = null;
                    else
                        entity.BenAdrLine1 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenAdrLine2
            {
                get
                {
                    System.String data = entity.BenAdrLine2;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenAdrLine2 = null;
                    else
                        entity.BenAdrLine2 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BenCtry
            {
                get
                {
                    System.String data = entity.BenCtry;
                    // The country column uses the same rules as the other free-text fields: it
                    // reads null as "" and stores "" as "".
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BenCtry = null;
                    else
                        entity.BenCtry = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankName
            {
                get
                {
                    System.String data = entity.BankName;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankName = null;
                    else
                        entity.BankName = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankStrtNm
            {
                get
                {
                    System.String data = entity.BankStrtNm;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankStrtNm = null;
                    else
                        entity.BankStrtNm = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankBldgNb
            {
                get
                {
                    System.String data = entity.BankBldgNb;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankBldgNb = null;
                    else
                        entity.BankBldgNb = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankPstCd
            {
                get
                {
                    System.String data = entity.BankPstCd;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankPstCd = null;
                    else
                        entity.BankPstCd = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankTwnNm
            {
                get
                {
                    System.String data = entity.BankTwnNm;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankTwnNm = null;
                    else
                        entity.BankTwnNm = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankAdrLine1
            {
                get
                {
                    System.String data = entity.BankAdrLine1;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankAdrLine1 = null;
                    else
                        entity.BankAdrLine1 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankAdrLine2
            {
                get
                {
                    System.String data = entity.BankAdrLine2;
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankAdrLine2 = null;
                    else
                        entity.BankAdrLine2 = System.Convert.ToString(value);
                }
            }
            		
            public System.String BankCtry
            {
                get
                {
                    System.String data = entity.BankCtry;
                    // The last text column uses the same null-to-empty reading rule.
                    return data == null ? System.String.Empty : System.Convert.ToString(data);
                }
                
                set
                {
                    if(value == null)
                        entity.BankCtry = null;
                    else
                        entity.BankCtry = System.Convert.ToString(value);
                }
            }
            

			/// <summary>
			/// The wrapped entity. It is assigned once in the constructor and never replaced, so a
			/// wrapper stays tied to the entity that created it through str().
			/// </summary>
			private esEbppPayment entity;
		}	
		#endregion

        #region IDynamicQuery Members

        /// <summary>
        /// Supplies the column metadata that SetProperty searches with FindByPropertyName. A
        /// property missing from this metadata is treated as a plain column name, or rejected.
        /// </summary>
        override protected EntitySpaces.Interfaces.IMetadata Meta
        {
	        // Returns EbppPaymentMetadata.Meta() on each access instead of keeping a copy on the
	        // entity.
	        get { return EbppPaymentMetadata.Meta(); }
        }
        
        #endregion

		#region Query Properties
		
		/// <summary>
		/// Built on first access and cached. InitQuery runs only when the getter creates the query,
		/// so a query supplied through Load(EbppPaymentQuery) is initialised there instead.
		/// </summary>
		public EbppPaymentQuery Query
		{
			get
			{
				// A null field means neither this getter nor Load has run yet on this entity.
				if(this.query == null)
				{
					this.query = new EbppPaymentQuery();
					// Hooks the new query to this entity before any caller adds conditions or
					// loads it.
					this.InitQuery(query);
				}
				
				return this.query;	
			}
		}
		
		#endregion
		
		/// <summary>
		/// Left out of DataContract serialization, so a deserialized entity starts with no query
		/// and builds one on the next access.
		/// </summary>
		[IgnoreDataMember]
        private EbppPaymentQuery query;
		
		#region QueryReusable
		
		/// <summary>
		/// Lets a caller load this entity from a query it built, such as the key filter in
		/// LoadByPrimaryKeyDynamic. Returns the query's Load result, true when a row was loaded.
		/// </summary>
		public bool Load(EbppPaymentQuery query)
		{
			// Replaces any previously cached query, so Query returns this caller's query, with its
			// conditions, after the call.
			this.query = query;
			// Overwrites the query's load callback with this entity's, and fills in a connection
			// only if the query has none.
			this.InitQuery(this.query);
			// Goes through the Query getter; since the field is already set, the getter returns
			// this query without running InitQuery a second time.
			return this.Query.Load();
		}
		
		#endregion

		/// <summary>
		/// Shared by the Query getter and Load, so both paths wire the query the same way before it
		/// runs.
		/// </summary>
		protected void InitQuery(EbppPaymentQuery query)
		{
			// Loaded results are handed to this entity's OnQueryLoaded. That is how a query built
			// outside the entity fills this entity's columns.
			query.OnLoadDelegate = this.OnQueryLoaded;
			
			// A connection already set on the query is kept. Otherwise the entity's own connection
			// is used, so the query runs against the same database settings as the entity.
			if(!query.es2.HasConnection)
				query.es2.Connection = ((IEntity)this).Connection;
		}
    }
}
