/*
 * Maps one payment-list-item row to typed, change-notifying properties: each getter reads its
 * column by name through the base entity's typed accessors, and each setter writes it back and
 * raises OnPropertyChanged only when the base setter returns true. A row is loaded by primary key
 * either through a dynamic PaymentListItemQuery or through the stored procedure named by
 * es.spLoadByPrimaryKey. The choice comes from the connection's SQL access type or from the
 * caller. SetProperty and SetProperties assign values by property name: for names in the metadata,
 * null and text go through the nested esStrings view, which parses text into the typed properties,
 * while other values are type-checked and assigned directly. The three key properties
 * PaymentListId, AccountId and CategoryId each clear a cached related object when they change, and
 * the loading query is created lazily and shares the entity's connection unless it already has
 * one.
 */
using System;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core.StructuredAddress;
using System.Runtime.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Both serialization styles are marked: [Serializable] for formatter-based copies and
	/// [DataContract] for data-contract serializers, where only [DataMember] members are written.
	/// The class is abstract, so callers work with a concrete subclass.
	/// </summary>
	[Serializable()] 
	[DataContract] 
	abstract public class esPaymentListItem : esEntity, IPaymentAddresses, IBeneficiaryAddress, IBankAddress
	{
		/// <summary>
		/// A fresh entity reports Hybrid for both address types. Without these two lines the enum
		/// getters would report Unknown, because an unset column reads as null and the getters map
		/// null to Unknown.
		/// </summary>
		public esPaymentListItem()
		{
			this.BenAddressType = AddressType.Hybrid;
			this.BankAddressType = AddressType.Hybrid;
		}
		
		/// <summary>
		/// Picks the load path from the access type configured on the entity's connection:
		/// DynamicSQL builds a filtered query, and any other value calls the stored procedure. The
		/// setting is read on every call, so changing it affects the next load. Returns the bool
		/// from whichever load ran.
		/// </summary>
		public virtual bool LoadByPrimaryKey(System.Guid paymentListItemId)
		{
			if(this.es.Connection.SqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(paymentListItemId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(paymentListItemId);
		}

		/// <summary>
		/// Same choice as the overload above, but the caller names the access type, which replaces
		/// the connection's setting for this one call only.
		/// </summary>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid paymentListItemId)
		{
			if(sqlAccessType == esSqlAccessType.DynamicSQL)
				return this.LoadByPrimaryKeyDynamic(paymentListItemId);
			else
				return this.LoadByPrimaryKeyStoredProcedure(paymentListItemId);
		}


		/// <summary>
		/// Builds a new PaymentListItemQuery filtered on the key and hands it to
		/// Load(PaymentListItemQuery), which also makes it the cached Query and wires it to this
		/// entity and its connection.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid paymentListItemId)
		{
			PaymentListItemQuery query = new PaymentListItemQuery();
			query.Where(query.PaymentListItemId == paymentListItemId);
			return this.Load(query);
		}

		/// <summary>
		/// The parameter name must match the one the stored procedure declares; the procedure name
		/// itself comes from es.spLoadByPrimaryKey.
		/// </summary>
		private bool LoadByPrimaryKeyStoredProcedure(System.Guid paymentListItemId)
		{
   			esParameters parms = new esParameters();
			parms.Add("PaymentListItemId",paymentListItemId);
			return base.Load(esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}

#region Parameters

		#region PaymentListItemId
		
		/// <summary>
		/// Every column property follows this shape: the getter yields null for a null column, and
		/// the setter notifies only when the base SetSystem call returns true.
		/// EmitDefaultValue=false leaves a null value out of data-contract output.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> PaymentListItemId
		{
			get
			{
				return this.GetSystemGuid("PaymentListItemId");
			}
			
			set
			{
				if(base.SetSystemGuid("PaymentListItemId", value))
					this.OnPropertyChanged("PaymentListItemId");
			}
		}
		#endregion
		
		#region PaymentListId
		
		/// <summary>
		/// When the key changes, the cached PaymentList object for the old key is dropped and two
		/// notifications go out, the related-object name first and then the key name. The cache is
		/// only dropped when the base setter returns true.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> PaymentListId
		{
			get
			{
				return this.GetSystemGuid("PaymentListId");
			}
			
			set
			{
				if(base.SetSystemGuid("PaymentListId", value))
				{
					// Cleared before the notifications below, so listeners reacting to either
					// event find no cached object for the old key.
					this._UpToPaymentListByPaymentListId = null;
					this.OnPropertyChanged("UpToPaymentListByPaymentListId");
					this.OnPropertyChanged("PaymentListId");
				}
			}
		}
		#endregion
		
		#region AccountId
		
		/// <summary>
		/// Same pattern as PaymentListId: a changed account key clears _UpToAccountByAccountId, so
		/// no Account object for the former key stays attached.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> AccountId
		{
			get
			{
				return this.GetSystemGuid("AccountId");
			}
			
			set
			{
				if(base.SetSystemGuid("AccountId", value))
				{
					this._UpToAccountByAccountId = null;
					this.OnPropertyChanged("UpToAccountByAccountId");
					this.OnPropertyChanged("AccountId");
				}
			}
		}
		#endregion
		
		#region CategoryId
		
		/// <summary>
		/// A changed category key clears _UpToCategoryByCategoryId and notifies for it before
		/// notifying for CategoryId itself.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Guid> CategoryId
		{
			get
			{
				return this.GetSystemGuid("CategoryId");
			}
			
			set
			{
				if(base.SetSystemGuid("CategoryId", value))
				{
					this._UpToCategoryByCategoryId = null;
					this.OnPropertyChanged("UpToCategoryByCategoryId");
					this.OnPropertyChanged("CategoryId");
				}
			}
		}
		#endregion
		
		#region PaymentType
		
		/// <summary>
		/// Stored as Int16. The string view parses text with Convert.ToInt16, so values outside
		/// -32768 to 32767 cannot be set through it.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Int16> PaymentType
		{
			get
			{
				return this.GetSystemInt16("PaymentType");
			}
			
			set
			{
				if(base.SetSystemInt16("PaymentType", value))
					this.OnPropertyChanged("PaymentType");
			}
		}
		#endregion
		
		#region Amount
		
		/// <summary>
		/// No scale or rounding is applied in this class; the value goes to the column exactly as
		/// given.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<decimal> Amount
		{
			get
			{
				return this.GetSystemDecimal("Amount");
			}
			
			set
			{
				if(base.SetSystemDecimal("Amount", value))
					this.OnPropertyChanged("Amount");
			}
		}
		#endregion
		
		#region BenAccount
		
		/// <summary>
		/// Text columns use GetSystemString and SetSystemString directly, and null stays null here.
		/// Only the string view turns null into an empty string on read.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAccount
		{
			get
			{
				return this.GetSystemString("BenAccount");
			}
			
			set
			{
				if(base.SetSystemString("BenAccount", value))
					this.OnPropertyChanged("BenAccount");
			}
		}
		#endregion
		
		#region BenAddr1
		
		/// <summary>
		/// The four BenAddr lines and the four BankAddr lines are separate columns with no shared
		/// validation, and each change notifies only its own name.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAddr1
		{
			get
			{
				return this.GetSystemString("BenAddr1");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr1", value))
					this.OnPropertyChanged("BenAddr1");
			}
		}
		#endregion
		
		#region BenAddr2
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAddr2
		{
			get
			{
				return this.GetSystemString("BenAddr2");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr2", value))
					this.OnPropertyChanged("BenAddr2");
			}
		}
		#endregion
		
		#region BenAddr3
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAddr3
		{
			get
			{
				return this.GetSystemString("BenAddr3");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr3", value))
					this.OnPropertyChanged("BenAddr3");
			}
		}
		#endregion
		
		#region BenAddr4
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAddr4
		{
			get
			{
				return this.GetSystemString("BenAddr4");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr4", value))
					this.OnPropertyChanged("BenAddr4");
			}
		}
		#endregion
		
		#region BankAccount
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAccount
		{
			get
			{
				return this.GetSystemString("BankAccount");
			}
			
			set
			{
				if(base.SetSystemString("BankAccount", value))
					this.OnPropertyChanged("BankAccount");
			}
		}
		#endregion
		
		#region BankBIC
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankBIC
		{
			get
			{
				return this.GetSystemString("BankBIC");
			}
			
			set
			{
				if(base.SetSystemString("BankBIC", value))
					this.OnPropertyChanged("BankBIC");
			}
		}
		#endregion
		
		#region BankBC
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Int32> BankBC
		{
			get
			{
				return this.GetSystemInt32("BankBC");
			}
			
			set
			{
				if(base.SetSystemInt32("BankBC", value))
					this.OnPropertyChanged("BankBC");
			}
		}
		#endregion
		
		#region BankAddr1
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAddr1
		{
			get
			{
				return this.GetSystemString("BankAddr1");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr1", value))
					this.OnPropertyChanged("BankAddr1");
			}
		}
		#endregion
		
		#region BankAddr2
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAddr2
		{
			get
			{
				return this.GetSystemString("BankAddr2");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr2", value))
					this.OnPropertyChanged("BankAddr2");
			}
		}
		#endregion
		
		#region BankAddr3
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAddr3
		{
			get
			{
				return this.GetSystemString("BankAddr3");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr3", value))
					this.OnPropertyChanged("BankAddr3");
			}
		}
		#endregion
		
		#region BankAddr4
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAddr4
		{
			get
			{
				return this.GetSystemString("BankAddr4");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr4", value))
					this.OnPropertyChanged("BankAddr4");
			}
		}
		#endregion
		
		#region BankInstruction
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankInstruction
		{
			get
			{
				return this.GetSystemString("BankInstruction");
			}
			
			set
			{
				if(base.SetSystemString("BankInstruction", value))
					this.OnPropertyChanged("BankInstruction");
			}
		}
		#endregion
		
		#region Bookingtext
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Bookingtext
		{
			get
			{
				return this.GetSystemString("Bookingtext");
			}
			
			set
			{
				if(base.SetSystemString("Bookingtext", value))
					this.OnPropertyChanged("Bookingtext");
			}
		}
		#endregion
		
		#region ComReference
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String ComReference
		{
			get
			{
				return this.GetSystemString("ComReference");
			}
			
			set
			{
				if(base.SetSystemString("ComReference", value))
					this.OnPropertyChanged("ComReference");
			}
		}
		#endregion
		
		#region Message
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Message
		{
			get
			{
				return this.GetSystemString("Message");
			}
			
			set
			{
				if(base.SetSystemString("Message", value))
					this.OnPropertyChanged("Message");
			}
		}
		#endregion
		
		#region Abroad
		
		/// <summary>
		/// A nullable bool, so three states are possible: true, false or null. Through the string
		/// view, any text goes to Convert.ToBoolean, so null text becomes false, not null.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Boolean> Abroad
		{
			get
			{
				return this.GetSystemBoolean("Abroad");
			}
			
			set
			{
				if(base.SetSystemBoolean("Abroad", value))
					this.OnPropertyChanged("Abroad");
			}
		}
		#endregion
		
		#region Currency
		
		/// <summary>
		/// Unlike most text properties, its string view returns null rather than an empty string
		/// when the column is null.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Currency
		{
			get
			{
				return this.GetSystemString("Currency");
			}
			
			set
			{
				if(base.SetSystemString("Currency", value))
					this.OnPropertyChanged("Currency");
			}
		}
		#endregion
		
		#region Country
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String Country
		{
			get
			{
				return this.GetSystemString("Country");
			}
			
			set
			{
				if(base.SetSystemString("Country", value))
					this.OnPropertyChanged("Country");
			}
		}
		#endregion
		
		#region Flag
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Int32> Flag
		{
			get
			{
				return this.GetSystemInt32("Flag");
			}
			
			set
			{
				if(base.SetSystemInt32("Flag", value))
					this.OnPropertyChanged("Flag");
			}
		}
		#endregion
		
		#region QRManuallyCreated
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.Nullable<System.Int32> QRManuallyCreated
		{
			get
			{
				return this.GetSystemInt32("QRManuallyCreated");
			}
			
			set
			{
				if(base.SetSystemInt32("QRManuallyCreated", value))
					this.OnPropertyChanged("QRManuallyCreated");
			}
		}
		#endregion
		
		#region CMFibuSoll
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String CMFibuSoll
		{
			get
			{
				return this.GetSystemString("CMFibuSoll");
			}
			
			set
			{
				if(base.SetSystemString("CMFibuSoll", value))
					this.OnPropertyChanged("CMFibuSoll");
			}
		}
		#endregion
		
		#region CMFibuHaben
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String CMFibuHaben
		{
			get
			{
				return this.GetSystemString("CMFibuHaben");
			}
			
			set
			{
				if(base.SetSystemString("CMFibuHaben", value))
					this.OnPropertyChanged("CMFibuHaben");
			}
		}
		#endregion
		
		#region BenAddressType
		
		/// <summary>
		/// Persisted as an Int32 column but exposed as AddressType. The getter maps a null column
		/// to AddressType.Unknown and otherwise casts the stored number, which may be a number that
		/// no enum member names. The setter always writes a non-null Int32, so once the column is
		/// set, it cannot be made null again through this property.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public ZalroRix.Shared.Core.StructuredAddress.AddressType BenAddressType
		{
			get
			{
				System.Int32? data = base.GetSystemInt32("BenAddressType");
				return (data == null) ? (ZalroRix.Shared.Core.StructuredAddress.AddressType)ZalroRix.Shared.Core.StructuredAddress.AddressType.Unknown : (ZalroRix.Shared.Core.StructuredAddress.AddressType)data;
			}
			
			set
			{
				if(base.SetSystemInt32("BenAddressType", (System.Int32)value))
					this.OnPropertyChanged("BenAddressType");
			}
		}
		#endregion
		
		#region BankAddressType
		
		/// <summary>
		/// Same mapping as BenAddressType but on its own column. The two are set independently, so
		/// the beneficiary and bank addresses can have different types.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public ZalroRix.Shared.Core.StructuredAddress.AddressType BankAddressType
		{
			get
			{
				System.Int32? data = base.GetSystemInt32("BankAddressType");
				return (data == null) ? (ZalroRix.Shared.Core.StructuredAddress.AddressType)ZalroRix.Shared.Core.StructuredAddress.AddressType.Unknown : (ZalroRix.Shared.Core.StructuredAddress.AddressType)data;
			}
			
			set
			{
				if(base.SetSystemInt32("BankAddressType", (System.Int32)value))
					this.OnPropertyChanged("BankAddressType");
			}
		}
		#endregion
		
		#region BenName
		
		/// <summary>
		/// BenName through BenCtry hold the structured beneficiary address, kept beside the
		/// free-text BenAddr lines. Nothing in this class keeps the two forms in step.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenName
		{
			get
			{
				return this.GetSystemString("BenName");
			}
			
			set
			{
				if(base.SetSystemString("BenName", value))
					this.OnPropertyChanged("BenName");
			}
		}
		#endregion
		
		#region BenStrtNm
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenStrtNm
		{
			get
			{
				return this.GetSystemString("BenStrtNm");
			}
			
			set
			{
				if(base.SetSystemString("BenStrtNm", value))
					this.OnPropertyChanged("BenStrtNm");
			}
		}
		#endregion
		
		#region BenBldgNb
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenBldgNb
		{
			get
			{
				return this.GetSystemString("BenBldgNb");
			}
			
			set
			{
				if(base.SetSystemString("BenBldgNb", value))
					this.OnPropertyChanged("BenBldgNb");
			}
		}
		#endregion
		
		#region BenPstCd
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenPstCd
		{
			get
			{
				return this.GetSystemString("BenPstCd");
			}
			
			set
			{
				if(base.SetSystemString("BenPstCd", value))
					this.OnPropertyChanged("BenPstCd");
			}
		}
		#endregion
		
		#region BenTwnNm
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenTwnNm
		{
			get
			{
				return this.GetSystemString("BenTwnNm");
			}
			
			set
			{
				if(base.SetSystemString("BenTwnNm", value))
					this.OnPropertyChanged("BenTwnNm");
			}
		}
		#endregion
		
		#region BenAdrLine1
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAdrLine1
		{
			get
			{
				return this.GetSystemString("BenAdrLine1");
			}
			
			set
			{
				if(base.SetSystemString("BenAdrLine1", value))
					this.OnPropertyChanged("BenAdrLine1");
			}
		}
		#endregion
		
		#region BenAdrLine2
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenAdrLine2
		{
			get
			{
				return this.GetSystemString("BenAdrLine2");
			}
			
			set
			{
				if(base.SetSystemString("BenAdrLine2", value))
					this.OnPropertyChanged("BenAdrLine2");
			}
		}
		#endregion
		
		#region BenCtry
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BenCtry
		{
			get
			{
				return this.GetSystemString("BenCtry");
			}
			
			set
			{
				if(base.SetSystemString("BenCtry", value))
					this.OnPropertyChanged("BenCtry");
			}
		}
		#endregion
		
		#region BankName
		
		/// <summary>
		/// BankName through BankCtry are the structured counterpart for the bank address, again
		/// stored separately from BankAddr1 to BankAddr4.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankName
		{
			get
			{
				return this.GetSystemString("BankName");
			}
			
			set
			{
				if(base.SetSystemString("BankName", value))
					this.OnPropertyChanged("BankName");
			}
		}
		#endregion
		
		#region BankStrtNm
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankStrtNm
		{
			get
			{
				return this.GetSystemString("BankStrtNm");
			}
			
			set
			{
				if(base.SetSystemString("BankStrtNm", value))
					this.OnPropertyChanged("BankStrtNm");
			}
		}
		#endregion
		
		#region BankBldgNb
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankBldgNb
		{
			get
			{
				return this.GetSystemString("BankBldgNb");
			}
			
			set
			{
				if(base.SetSystemString("BankBldgNb", value))
					this.OnPropertyChanged("BankBldgNb");
			}
		}
		#endregion
		
		#region BankPstCd
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankPstCd
		{
			get
			{
				return this.GetSystemString("BankPstCd");
			}
			
			set
			{
				if(base.SetSystemString("BankPstCd", value))
					this.OnPropertyChanged("BankPstCd");
			}
		}
		#endregion
		
		#region BankTwnNm
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankTwnNm
		{
			get
			{
				return this.GetSystemString("BankTwnNm");
			}
			
			set
			{
				if(base.SetSystemString("BankTwnNm", value))
					this.OnPropertyChanged("BankTwnNm");
			}
		}
		#endregion
		
		#region BankAdrLine1
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAdrLine1
		{
			get
			{
				return this.GetSystemString("BankAdrLine1");
			}
			
			set
			{
				if(base.SetSystemString("BankAdrLine1", value))
					this.OnPropertyChanged("BankAdrLine1");
			}
		}
		#endregion
		
		#region BankAdrLine2
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankAdrLine2
		{
			get
			{
				return this.GetSystemString("BankAdrLine2");
			}
			
			set
			{
				if(base.SetSystemString("BankAdrLine2", value))
					this.OnPropertyChanged("BankAdrLine2");
			}
		}
		#endregion
		
		#region BankCtry
		
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String BankCtry
		{
			get
			{
				return this.GetSystemString("BankCtry");
			}
			
			set
			{
				if(base.SetSystemString("BankCtry", value))
					this.OnPropertyChanged("BankCtry");
			}
		}
		#endregion
		
		#region QRCode
		
		/// <summary>
		/// Held as plain text; no check on its content is made in this class.
		/// </summary>
		[DataMember(EmitDefaultValue=false)]
		virtual public System.String QRCode
		{
			get
			{
				return this.GetSystemString("QRCode");
			}
			
			set
			{
				if(base.SetSystemString("QRCode", value))
					this.OnPropertyChanged("QRCode");
			}
		}
		#endregion
		

		#endregion	
		
		#region Foreign Key Properties
		
		
		/// <summary>
		/// Cached related objects for the three foreign keys. The key setters set these to null
		/// when their key changes; no code in this class fills them.
		/// </summary>
		[CLSCompliant(false)]
		internal protected Account _UpToAccountByAccountId;
		[CLSCompliant(false)]
		internal protected Category _UpToCategoryByCategoryId;
		[CLSCompliant(false)]
		internal protected PaymentList _UpToPaymentListByPaymentListId;
		#endregion

		#region esDataEntry Members

		/// <summary>
		/// Applies each entry through SetProperty in the dictionary's enumeration order. Keys must
		/// be strings, since the foreach casts each key. An unknown name throws partway through,
		/// and entries applied before it stay applied.
		/// </summary>
		public override void SetProperties(System.Collections.IDictionary values)
		{
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}

		/// <summary>
		/// Routes by name and value type. Names found in the metadata go through the string view
		/// when the value is null or a string, and through a typed switch otherwise. Names the
		/// metadata lacks but the base entity holds as a column go to SetColumn, and anything else
		/// throws.
		/// </summary>
		public override void SetProperty(string name, object value) 
		{
			if (this.Meta.Columns.FindByPropertyName(name) != null) 
			{ 
				// Null and text share the string path. For example, SetProperty("Amount", "12.50")
				// reaches str().Amount and is parsed with Convert.ToDecimal, while
				// SetProperty("Amount", null) reaches the same setter, where Convert.ToDecimal
				// turns null into 0.
				if (value == null || value is System.String)
				{
					switch (name) 
					{ 
						case "PaymentListItemId": this.str().PaymentListItemId = (string)value; break;
						case "PaymentListId": this.str().PaymentListId = (string)value; break;
						case "AccountId": this.str().AccountId = (string)value; break;
						case "CategoryId": this.str().CategoryId = (string)value; break;
						case "PaymentType": this.str().PaymentType = (string)value; break;
						case "Amount": this.str().Amount = (string)value; break;
						case "BenAccount": this.str().BenAccount = (string)value; break;
						case "BenAddr1": this.str().BenAddr1 = (string)value; break;
						case "BenAddr2": this.str().BenAddr2 = (string)value; break;
						case "BenAddr3": this.str().BenAddr3 = (string)value; break;
						case "BenAddr4": this.str().BenAddr4 = (string)value; break;
						case "BankAccount": this.str().BankAccount = (string)value; break;
						case "BankBIC": this.str().BankBIC = (string)value; break;
						case "BankBC": this.str().BankBC = (string)value; break;
						case "BankAddr1": this.str().BankAddr1 = (string)value; break;
						case "BankAddr2": this.str().BankAddr2 = (string)value; break;
						case "BankAddr3": this.str().BankAddr3 = (string)value; break;
						case "BankAddr4": this.str().BankAddr4 = (string)value; break;
						case "BankInstruction": this.str().BankInstruction = (string)value; break;
						case "Bookingtext": this.str().Bookingtext = (string)value; break;
						case "ComReference": this.str().ComReference = (string)value; break;
						case "Message": this.str().Message = (string)value; break;
						case "Abroad": this.str().Abroad = (string)value; break;
						case "Currency": this.str().Currency = (string)value; break;
						case "Country": this.str().Country = (string)value; break;
						case "Flag": this.str().Flag = (string)value; break;
						case "CMFibuSoll": this.str().CMFibuSoll = (string)value; break;
						case "CMFibuHaben": this.str().CMFibuHaben = (string)value; break;
						case "BenName": this.str().BenName = (string)value; break;
						case "BenStrtNm": this.str().BenStrtNm = (string)value; break;
						case "BenBldgNb": this.str().BenBldgNb = (string)value; break;
						case "BenPstCd": this.str().BenPstCd = (string)value; break;
						case "BenTwnNm": this.str().BenTwnNm = (string)value; break;
						case "BenAdrLine1": this.str().BenAdrLine1 = (string)value; break;
						case "BenAdrLine2": this.str().BenAdrLine2 = (string)value; break;
						case "BenCtry": this.str().BenCtry = (string)value; break;
						case "BenAddressType": this.str().BenAddressType = (string)value; break;
						case "BankName": this.str().BankName = (string)value; break;
						case "BankStrtNm": this.str().BankStrtNm = (string)value; break;
						case "BankBldgNb": this.str().BankBldgNb = (string)value; break;
						case "BankPstCd": this.str().BankPstCd = (string)value; break;
						case "BankTwnNm": this.str().BankTwnNm = (string)value; break;
						case "BankAdrLine1": this.str().BankAdrLine1 = (string)value; break;
						case "BankAdrLine2": this.str().BankAdrLine2 = (string)value; break;
						case "BankCtry": this.str().BankCtry = (string)value; break;
						case "BankAddressType": this.str().BankAddressType = (string)value; break;
						case "QRCode": this.str().QRCode = (string)value; break;
						case "QRManuallyCreated": this.str().QRManuallyCreated = (string)value; break;
						// A metadata column with no case in this switch is ignored without error.
						default:
							break;
					}
				}
				else
				{
					// Non-string values must already have the property's exact runtime type. For
					// instance, a boxed Int32 given for PaymentType, an Int16 property, fails the
					// check and is not assigned.
					switch (name) 
					{ 
						case "PaymentListItemId":
						
							// Compares the runtime type name, so only a boxed Guid passes. A Guid
							// held as text never reaches this branch, because text takes the
							// string path.
							if(value == null || value.GetType().ToString() == "System.Guid")
								this.PaymentListItemId = (System.Nullable<System.Guid>)value;
							
							// Raised whether or not the assignment above took place. Listeners
							// hear about the name even when a mismatched type left the value
							// unchanged, and they hear it twice when the property setter has
							// already notified.
							this.OnPropertyChanged("PaymentListItemId");
							break;
							
						case "PaymentListId":
						
							if(value == null || value.GetType().ToString() == "System.Guid")
								this.PaymentListId = (System.Nullable<System.Guid>)value;
							
							this.OnPropertyChanged("PaymentListId");
							break;
							
						case "AccountId":
						
							if(value == null || value.GetType().ToString() == "System.Guid")
								this.AccountId = (System.Nullable<System.Guid>)value;
							
							this.OnPropertyChanged("AccountId");
							break;
							
						case "CategoryId":
						
							if(value == null || value.GetType().ToString() == "System.Guid")
								this.CategoryId = (System.Nullable<System.Guid>)value;
							
							this.OnPropertyChanged("CategoryId");
							break;
							
						case "PaymentType":
						
							if(value == null || value.GetType().ToString() == "System.Int16")
								this.PaymentType = (System.Nullable<System.Int16>)value;
							
							this.OnPropertyChanged("PaymentType");
							break;
							
						case "Amount":
						
							// Requires a boxed System.Decimal. A boxed double such as 12.5 fails
							// the check and leaves Amount unchanged.
							if(value == null || value.GetType().ToString() == "System.Decimal")
								this.Amount = (System.Nullable<System.Decimal>)value;
							
							this.OnPropertyChanged("Amount");
							break;
							
						case "BankBC":
						
							// Only a boxed Int32 passes; a boxed long such as 1000L does not set
							// BankBC.
							if(value == null || value.GetType().ToString() == "System.Int32")
								this.BankBC = (System.Nullable<System.Int32>)value;
							
							this.OnPropertyChanged("BankBC");
							break;
							
						case "Abroad":
						
							// Only a boxed bool passes; a boxed int such as 1 does not set Abroad
							// to true.
							if(value == null || value.GetType().ToString() == "System.Boolean")
								this.Abroad = (System.Nullable<System.Boolean>)value;
							
							this.OnPropertyChanged("Abroad");
							break;
							
						case "Flag":
						
							if(value == null || value.GetType().ToString() == "System.Int32")
								this.Flag = (System.Nullable<System.Int32>)value;
							
							this.OnPropertyChanged("Flag");
							break;
							
						case "BenAddressType":
						
							// Accepts a boxed int or an AddressType. Any other type, such as a
							// boxed long 2L or a short, sets Hybrid instead of leaving the value
							// unchanged as the other typed cases do.
							if (value is int)
								this.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)(int)value;
							else if (value is ZalroRix.Shared.Core.StructuredAddress.AddressType)
								this.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value;
							else
								this.BenAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.Hybrid;
							
							this.OnPropertyChanged("BenAddressType");
							break;
							
						case "BankAddressType":
						
							// Same fallback as BenAddressType: any type other than int or
							// AddressType sets BankAddressType to Hybrid.
							if (value is int)
								this.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)(int)value;
							else if (value is ZalroRix.Shared.Core.StructuredAddress.AddressType)
								this.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)value;
							else
								this.BankAddressType = ZalroRix.Shared.Core.StructuredAddress.AddressType.Hybrid;
							
							this.OnPropertyChanged("BankAddressType");
							break;
							
						case "QRManuallyCreated":
						
							// Only a boxed Int32 is assigned; a boxed bool such as true is not.
							if(value == null || value.GetType().ToString() == "System.Int32")
								this.QRManuallyCreated = (System.Nullable<System.Int32>)value;
							
							this.OnPropertyChanged("QRManuallyCreated");
							break;
							
						default:
							break;
					}
				}
			}
			else if (base.ContainsColumn(name))
			{
				// Handles names that the base entity reports as columns but the metadata does not
				// map to a property; the value goes to SetColumn as given.
				base.SetColumn(name, value);
			}
			else
			{
				// A name unknown to both the metadata and the base entity's columns raises a plain
				// System.Exception naming the property.
				throw new System.Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		/// <summary>
		/// Creates the string view on the first call and returns the same instance afterwards. The
		/// view holds only a reference to this entity, so it always reflects current values.
		/// </summary>
		public esStrings str()
		{
			if (esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			
			return esstrings;
		}		
		
		/// <summary>
		/// Not serialized. After deserialization the field is null, and str() builds a new view on
		/// its next call.
		/// </summary>
		[System.NonSerialized] 
		private esStrings esstrings;
		
		/// <summary>
		/// A text view of every column: getters format the typed value, and setters parse text back
		/// and write through the entity's typed properties, so change notification and key-cache
		/// clearing still apply. Most getters turn null into an empty string.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esPaymentListItem entity)
			{
				this.entity = entity;
			}
			
	
			/// <summary>
			/// Formatted with Convert.ToString, which gives the Guid's default hyphenated form; the
			/// setter's Guid constructor accepts that form back.
			/// </summary>
			public System.String PaymentListItemId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.PaymentListItemId;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text, which the getter returns for a null key, clears the key.
					// Other text must be text that Guid can parse.
					entity.PaymentListItemId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
	
			public System.String PaymentListId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.PaymentListId;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.PaymentListId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
	
			public System.String AccountId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.AccountId;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.AccountId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
	
			public System.String CategoryId
			{
				get
				{
					System.Nullable<System.Guid> data = entity.CategoryId;
					return (data == null) ? String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Like the other key setters, this one maps null or empty text back to a null
					// CategoryId. Other text must parse as a Guid.
					entity.CategoryId = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
	
			public System.String PaymentType
			{
				get
				{
					System.Nullable<System.Int16> data = entity.PaymentType;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				// Empty text is not mapped to null as it is for the keys. Null text becomes 0
				// through Convert.ToInt16, text such as "3" becomes 3, and empty text is handed to
				// Convert.ToInt16 unchanged.
				set
				{
					entity.PaymentType = System.Convert.ToInt16(value);
				}
			}
			
	
			public System.String Amount
			{
				get
				{
					System.Nullable<System.Decimal> data = entity.Amount;
					// Formatted with the current culture, so the text read here parses back
					// through the setter only under that same culture.
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				// Null text becomes 0 through Convert.ToDecimal, so this view cannot clear Amount.
				// Parsing follows the current culture, so how "12,50" and "12.50" are read depends
				// on it.
				set
				{
					entity.Amount = System.Convert.ToDecimal(value);
				}
			}
			
	
			public System.String BenAccount
			{
				get
				{
					System.String data = entity.BenAccount;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				// Null stays null, and an empty string is stored as empty. Because only the getter
				// collapses null, a null column reads back as "" and, if written back, is stored
				// as an empty string rather than null.
				set
				{
					entity.BenAccount = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenAddr1
			{
				get
				{
					System.String data = entity.BenAddr1;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenAddr1 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenAddr2
			{
				get
				{
					System.String data = entity.BenAddr2;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenAddr2 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenAddr3
			{
				get
				{
					System.String data = entity.BenAddr3;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenAddr3 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenAddr4
			{
				get
				{
					System.String data = entity.BenAddr4;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenAddr4 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankAccount
			{
				get
				{
					System.String data = entity.BankAccount;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankAccount = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankBIC
			{
				get
				{
					System.String data = entity.BankBIC;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankBIC = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankBC
			{
				get
				{
					System.Nullable<System.Int32> data = entity.BankBC;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text maps to a null BankBC. Any other text must parse as Int32.
					entity.BankBC = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : System.Convert.ToInt32(value);
				}
			}
			
	
			public System.String BankAddr1
			{
				get
				{
					System.String data = entity.BankAddr1;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankAddr1 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankAddr2
			{
				get
				{
					System.String data = entity.BankAddr2;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankAddr2 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankAddr3
			{
				get
				{
					System.String data = entity.BankAddr3;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankAddr3 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankAddr4
			{
				get
				{
					System.String data = entity.BankAddr4;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankAddr4 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankInstruction
			{
				get
				{
					System.String data = entity.BankInstruction;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankInstruction = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String Bookingtext
			{
				get
				{
					System.String data = entity.Bookingtext;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.Bookingtext = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String ComReference
			{
				get
				{
					System.String data = entity.ComReference;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.ComReference = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String Message
			{
				get
				{
					System.String data = entity.Message;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.Message = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String Abroad
			{
				get
				{
					System.Nullable<System.Boolean> data = entity.Abroad;
					// Produces "True" or "False" for a value and an empty string for null.
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				// Convert.ToBoolean accepts "true" or "false" in any letter case. Null text yields
				// false, so this view never sets Abroad to null.
				set
				{
					entity.Abroad = System.Convert.ToBoolean(value);
				}
			}
			
	
			public System.String Currency
			{
				// Convert.ToString on a string returns it unchanged, so a null Currency comes back
				// as null here, unlike the empty string that the other text getters return.
				get
				{
					System.String data = entity.Currency;
					return System.Convert.ToString(data);
				}
				
				// Null is written as null, matching the getter.
				set
				{
					entity.Currency = System.Convert.ToString(value);
				}
			}
			
	
			public System.String Country
			{
				get
				{
					System.String data = entity.Country;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.Country = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String Flag
			{
				get
				{
					System.Nullable<System.Int32> data = entity.Flag;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text maps to a null Flag. Other text must be a valid Int32.
					entity.Flag = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : System.Convert.ToInt32(value);
				}
			}
			
	
			public System.String QRManuallyCreated
			{
				get
				{
					System.Nullable<System.Int32> data = entity.QRManuallyCreated;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null or empty text maps to a null value. Other text must parse as Int32.
					entity.QRManuallyCreated = string.IsNullOrEmpty(value) ? (System.Nullable<System.Int32>)null : System.Convert.ToInt32(value);
				}
			}
			
	
			public System.String CMFibuSoll
			{
				get
				{
					System.String data = entity.CMFibuSoll;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.CMFibuSoll = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String CMFibuHaben
			{
				get
				{
					System.String data = entity.CMFibuHaben;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.CMFibuHaben = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenAddressType
			{
				// Writes the enum as its number rather than its member name; for example, a stored
				// 2 comes back as "2".
				get
				{
					ZalroRix.Shared.Core.StructuredAddress.AddressType data = entity.BenAddressType;
					return System.Convert.ToString((int)data);
				}
				
				// Only numeric text is accepted: Convert.ToInt32 parses "2" but not a member name.
				// Null text gives 0, which is then cast to AddressType.
				set
				{
					entity.BenAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)System.Convert.ToInt32(value);
				}
			}
			
	
			public System.String BankAddressType
			{
				get
				{
					ZalroRix.Shared.Core.StructuredAddress.AddressType data = entity.BankAddressType;
					return System.Convert.ToString((int)data);
				}
				
				// Same numeric parsing as BenAddressType, applied to the bank address type.
				set
				{
					entity.BankAddressType = (ZalroRix.Shared.Core.StructuredAddress.AddressType)System.Convert.ToInt32(value);
				}
			}
			
	
			public System.String BenName
			{
				get
				{
					System.String data = entity.BenName;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenName = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenStrtNm
			{
				get
				{
					System.String data = entity.BenStrtNm;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenStrtNm = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenBldgNb
			{
				get
				{
					System.String data = entity.BenBldgNb;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenBldgNb = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenPstCd
			{
				get
				{
					System.String data = entity.BenPstCd;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenPstCd = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenTwnNm
			{
				get
				{
					System.String data = entity.BenTwnNm;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenTwnNm = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenAdrLine1
			{
				get
				{
					System.String data = entity.BenAdrLine1;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenAdrLine1 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenAdrLine2
			{
				get
				{
					System.String data = entity.BenAdrLine2;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenAdrLine2 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BenCtry
			{
				get
				{
					System.String data = entity.BenCtry;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BenCtry = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankName
			{
				get
				{
					System.String data = entity.BankName;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankName = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankStrtNm
			{
				get
				{
					System.String data = entity.BankStrtNm;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankStrtNm = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankBldgNb
			{
				get
				{
					System.String data = entity.BankBldgNb;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankBldgNb = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankPstCd
			{
				get
				{
					System.String data = entity.BankPstCd;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankPstCd = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankTwnNm
			{
				get
				{
					System.String data = entity.BankTwnNm;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankTwnNm = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankAdrLine1
			{
				get
				{
					System.String data = entity.BankAdrLine1;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankAdrLine1 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankAdrLine2
			{
				get
				{
					System.String data = entity.BankAdrLine2;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankAdrLine2 = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String BankCtry
			{
				get
				{
					System.String data = entity.BankCtry;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankCtry = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			
	
			public System.String QRCode
			{
				get
				{
					System.String data = entity.QRCode;
					return (data == null) ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.QRCode = (value == null) ? (System.String)null : System.Convert.ToString(value);
				}
			}
			

			/// <summary>
			/// The entity this view reads and writes; it is set once in the constructor.
			/// </summary>
			private esPaymentListItem entity;
		}
		#endregion
		
		#region IEsEntity Members

		/// <summary>
		/// Supplies the column metadata that SetProperty searches with FindByPropertyName on every
		/// call.
		/// </summary>
		override protected EntitySpaces.Interfaces.IMetadata Meta
		{
			get
			{
				return PaymentListItemMetadata.Meta();
			}
		}

		#endregion
		
		/// <summary>
		/// Cached query, excluded from data-contract serialization. When a data-contract serializer
		/// restores the entity, this field is left null, and Query builds a fresh query.
		/// </summary>
		[IgnoreDataMember]
		private PaymentListItemQuery query;
		/// <summary>
		/// Builds and wires a query on first use and returns the same instance until Load replaces
		/// it.
		/// </summary>
		public PaymentListItemQuery Query
		{
			get
			{
				if (this.query == null)
				{
					this.query = new PaymentListItemQuery();
					this.InitQuery(query);
				}
				
				return this.query;
			}
		}
		
		/// <summary>
		/// Replaces the cached query with the one given and wires it to this entity. It then loads
		/// through Query, which now returns that same instance without building another. Later
		/// reads of Query return this query, not a fresh one.
		/// </summary>
		public bool Load(PaymentListItemQuery query)
		{
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}
		
		protected void InitQuery(PaymentListItemQuery query)
		{
			// Must run before the query loads, so that the query's load callback is this entity's
			// OnQueryLoaded.
			query.OnLoadDelegate = this.OnQueryLoaded;
		
			// A connection already set on the query is kept, and only a query without one borrows
			// this entity's connection. This is why the new query in LoadByPrimaryKeyDynamic runs
			// on the entity's connection.
			if (!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
	}
}
