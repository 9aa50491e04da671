/*
 * Maps one row of a standing-order table onto typed properties, each stored as a named column
 * through the EntitySpaces base class. Every property setter raises a change notification only
 * when the base setter returns true. The AccountId and MandatorId setters also drop their cached
 * related entity. The entity can be loaded by its Guid key in one of two ways, chosen by SQL
 * access type: a dynamic query (Load, then InitQuery, then Query.Load) or a stored procedure.
 * SetProperty sends null or text values through the nested esStrings view, which parses text into
 * each column's type, and sends other values to the typed properties when their runtime type
 * matches exactly. The esStrings view and the query are cached in fields left out of serialization
 * and rebuilt on first use.
 */
using System;
using System.Collections;
using System.Runtime.Serialization;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core.StructuredAddress;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region StandingOrder

	/// <summary>
	/// Encapsulates the 'StandingOrder' table.
	/// </summary>
	[Serializable, System.Runtime.Serialization.DataContract]
	public abstract class esStandingOrder : esEntity, IPaymentAddresses, IBeneficiaryAddress, IBankAddress
	{
		#region Contructors
		
		/// <summary>
		/// Allows inherited classes to instantiate the esStandingOrder
		/// </summary>
		public esStandingOrder() {}

		#endregion

		#region LoadByPrimaryKey

		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>
		/// Loads an entity's Data from the database matching the primary key, StandingOrderId
		/// </remarks>
		/// <param name="StandingOrderId">System.Guid</param>
		/// <returns>Returns true on success, false on failure or Query Returns no Data.</returns>
		public virtual bool LoadByPrimaryKey(System.Guid StandingOrderId)
		{	
			// The access type comes from the entity's connection. Every value other than
			// DynamicSQL, not just StoredProcedure, takes the stored-procedure path.
			if(this.es.Connection.SqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(StandingOrderId);
			else
				return LoadByPrimaryKeyStoredProcedure(StandingOrderId);
		}

		/// <summary>
		/// Loads an entity by primary key
		/// </summary>
		/// <remarks>
		/// Loads an entity's Data from the database matching the primary key, StandingOrderId
		/// </remarks>
		/// <param name="sqlAccessType">An enum designating the access method to use, either DynamicSQL or StoredProcedures.</param>
		/// <param name="StandingOrderId">System.Guid</param>
		/// <returns>Returns true on success, false on failure or Query Returns no Data.</returns>
		public virtual bool LoadByPrimaryKey(EntitySpaces.Interfaces.esSqlAccessType sqlAccessType, System.Guid StandingOrderId)
		{	
			// Ignores the connection's own setting and uses the caller's access type instead. In
			// every other respect it matches the overload above, and it returns false when no row
			// is loaded.
			if(sqlAccessType == EntitySpaces.Interfaces.esSqlAccessType.DynamicSQL)
				return LoadByPrimaryKeyDynamic(StandingOrderId);
			else
				return LoadByPrimaryKeyStoredProcedure(StandingOrderId);
		}

		/// <summary>
		/// Builds a fresh query rather than reusing Query. Because Load stores this new query in
		/// the query field, any filter or sort set earlier through the Query property is replaced
		/// and not applied to this load.
		/// </summary>
		private bool LoadByPrimaryKeyDynamic(System.Guid StandingOrderId)
		{
            StandingOrderQuery query = new StandingOrderQuery();
			// The == operator here builds a WHERE expression on the Id column for the query to
			// send. It does not compare values in memory.
			query.Where(query.Id == StandingOrderId);
			return this.Load(query);
		}

		private bool LoadByPrimaryKeyStoredProcedure(System.Guid StandingOrderId)
		{
			EntitySpaces.Interfaces.esParameters parms = new EntitySpaces.Interfaces.esParameters();
			// The key is passed under the parameter name StandingOrderId, while the dynamic path
			// filters on the Id column.
			parms.Add("StandingOrderId",StandingOrderId);
			
			// The procedure name comes from es.spLoadByPrimaryKey. Unlike the dynamic path, this
			// path neither touches the cached query field nor sets up a query's connection.
			return base.Load(EntitySpaces.DynamicQuery.esQueryType.StoredProcedure, this.es.spLoadByPrimaryKey, parms);
		}
		#endregion

		/// <summary>
		/// Reads and writes the column named Id, but the change notification is raised as
		/// StandingOrderId. That is the same name SetProperty and esStrings use for the key, so a
		/// listener watching for "Id" receives nothing from this setter.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> Id
		{
			get
			{
				return base.GetSystemGuid("Id");
			}
			
			set
			{
				// The notification depends on the bool that SetSystemGuid returns. When it returns
				// false, no event is raised.
				if(base.SetSystemGuid("Id", value))
					this.OnPropertyChanged("StandingOrderId");
			}
		}
		
		/// <summary>
		/// Null and false are distinct here. The text path in esStrings turns a null string into
		/// false, not null.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Boolean> Active
		{
			get
			{
				return base.GetSystemBoolean("Active");
			}
			
			set
			{
				if(base.SetSystemBoolean("Active", value))
					this.OnPropertyChanged("Active");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String Description
		{
			get
			{
				return base.GetSystemString("Description");
			}
			
			set
			{
				if(base.SetSystemString("Description", value))
					this.OnPropertyChanged("Description");
			}
		}
		
		/// <summary>
		/// LastPer, NextPer, FirstTime and LastTime share this nullable DateTime pattern. They
		/// differ only in how esStrings treats null and empty text.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.DateTime> LastPer
		{
			get
			{
				return base.GetSystemDateTime("LastPer");
			}
			
			set
			{
				if(base.SetSystemDateTime("LastPer", value))
					this.OnPropertyChanged("LastPer");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.DateTime> NextPer
		{
			get
			{
				return base.GetSystemDateTime("NextPer");
			}
			
			set
			{
				if(base.SetSystemDateTime("NextPer", value))
					this.OnPropertyChanged("NextPer");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String Period
		{
			get
			{
				return base.GetSystemString("Period");
			}
			
			set
			{
				if(base.SetSystemString("Period", value))
					this.OnPropertyChanged("Period");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String Ultimo
		{
			get
			{
				return base.GetSystemString("Ultimo");
			}
			
			set
			{
				if(base.SetSystemString("Ultimo", value))
					this.OnPropertyChanged("Ultimo");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.DateTime> FirstTime
		{
			get
			{
				return base.GetSystemDateTime("FirstTime");
			}
			
			set
			{
				if(base.SetSystemDateTime("FirstTime", value))
					this.OnPropertyChanged("FirstTime");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.DateTime> LastTime
		{
			get
			{
				return base.GetSystemDateTime("LastTime");
			}
			
			set
			{
				if(base.SetSystemDateTime("LastTime", value))
					this.OnPropertyChanged("LastTime");
			}
		}
		
		/// <summary>
		/// Stored as Int16. SetProperty's typed branch assigns it only for a boxed Int16, so a
		/// plain int such as 2, which boxes as Int32, is ignored there.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int16> StandingOrderType
		{
			get
			{
				return base.GetSystemInt16("StandingOrderType");
			}
			
			set
			{
				if(base.SetSystemInt16("StandingOrderType", value))
					this.OnPropertyChanged("StandingOrderType");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Guid> AccountId
		{
			get
			{
				return base.GetSystemGuid("AccountId");
			}
			
			set
			{
				// Runs only when SetSystemGuid returns true, so reassigning the current key leaves
				// the cached Account in place.
				if(base.SetSystemGuid("AccountId", value))
				{
					// Cleared before the two notifications are raised, so a handler that reads
					// this field sees null instead of the Account for the previous key.
					this._UpToAccountByAccountId = null;
					this.OnPropertyChanged("UpToAccountByAccountId");
					this.OnPropertyChanged("AccountId");
				}
			}
		}		
		
		/// <summary>
		/// Nullable decimal. SetProperty's typed branch accepts only a boxed decimal, so a double
		/// such as 12.5 is not assigned.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Decimal> Amount
		{
			get
			{
				return base.GetSystemDecimal("Amount");
			}
			
			set
			{
				if(base.SetSystemDecimal("Amount", value))
					this.OnPropertyChanged("Amount");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenAccount
		{
			get
			{
				return base.GetSystemString("BenAccount");
			}
			
			set
			{
				if(base.SetSystemString("BenAccount", value))
					this.OnPropertyChanged("BenAccount");
			}
		}
		
		/// <summary>
		/// BenAddr1 to BenAddr4 are four independent text columns. Nothing in this class keeps them
		/// in step with the BenStrtNm to BenCtry columns further down.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenAddr1
		{
			get
			{
				return base.GetSystemString("BenAddr1");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr1", value))
					this.OnPropertyChanged("BenAddr1");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenAddr2
		{
			get
			{
				return base.GetSystemString("BenAddr2");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr2", value))
					this.OnPropertyChanged("BenAddr2");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenAddr3
		{
			get
			{
				return base.GetSystemString("BenAddr3");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr3", value))
					this.OnPropertyChanged("BenAddr3");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenAddr4
		{
			get
			{
				return base.GetSystemString("BenAddr4");
			}
			
			set
			{
				if(base.SetSystemString("BenAddr4", value))
					this.OnPropertyChanged("BenAddr4");
			}
		}
		
		/// <summary>
		/// The bank columns from here to BankInstruction mirror the beneficiary pattern: plain text
		/// stored as given, except for BankBC.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankAccount
		{
			get
			{
				return base.GetSystemString("BankAccount");
			}
			
			set
			{
				if(base.SetSystemString("BankAccount", value))
					this.OnPropertyChanged("BankAccount");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankBIC
		{
			get
			{
				return base.GetSystemString("BankBIC");
			}
			
			set
			{
				if(base.SetSystemString("BankBIC", value))
					this.OnPropertyChanged("BankBIC");
			}
		}
		
		/// <summary>
		/// A nullable Int32 among the text columns. Through esStrings, empty text clears it, and
		/// text that is not a number throws.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> BankBC
		{
			get
			{
				return base.GetSystemInt32("BankBC");
			}
			
			set
			{
				if(base.SetSystemInt32("BankBC", value))
					this.OnPropertyChanged("BankBC");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankAddr1
		{
			get
			{
				return base.GetSystemString("BankAddr1");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr1", value))
					this.OnPropertyChanged("BankAddr1");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankAddr2
		{
			get
			{
				return base.GetSystemString("BankAddr2");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr2", value))
					this.OnPropertyChanged("BankAddr2");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankAddr3
		{
			get
			{
				return base.GetSystemString("BankAddr3");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr3", value))
					this.OnPropertyChanged("BankAddr3");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankAddr4
		{
			get
			{
				return base.GetSystemString("BankAddr4");
			}
			
			set
			{
				if(base.SetSystemString("BankAddr4", value))
					this.OnPropertyChanged("BankAddr4");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankInstruction
		{
			get
			{
				return base.GetSystemString("BankInstruction");
			}
			
			set
			{
				if(base.SetSystemString("BankInstruction", value))
					this.OnPropertyChanged("BankInstruction");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String Bookingtext
		{
			get
			{
				return base.GetSystemString("Bookingtext");
			}
			
			set
			{
				if(base.SetSystemString("Bookingtext", value))
					this.OnPropertyChanged("Bookingtext");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String ComReference
		{
			get
			{
				return base.GetSystemString("ComReference");
			}
			
			set
			{
				if(base.SetSystemString("ComReference", value))
					this.OnPropertyChanged("ComReference");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String Message
		{
			get
			{
				return base.GetSystemString("Message");
			}
			
			set
			{
				if(base.SetSystemString("Message", value))
					this.OnPropertyChanged("Message");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Boolean> Abroad
		{
			get
			{
				return base.GetSystemBoolean("Abroad");
			}
			
			set
			{
				if(base.SetSystemBoolean("Abroad", value))
					this.OnPropertyChanged("Abroad");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String Currency
		{
			get
			{
				return base.GetSystemString("Currency");
			}
			
			set
			{
				if(base.SetSystemString("Currency", value))
					this.OnPropertyChanged("Currency");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String Country
		{
			get
			{
				return base.GetSystemString("Country");
			}
			
			set
			{
				if(base.SetSystemString("Country", value))
					this.OnPropertyChanged("Country");
			}
		}
		
		/// <summary>
		/// Plain nullable Int32. The code here attaches no meaning to particular values; it only
		/// stores and returns them.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> Flag
		{
			get
			{
				return base.GetSystemInt32("Flag");
			}
			
			set
			{
				if(base.SetSystemInt32("Flag", value))
					this.OnPropertyChanged("Flag");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Int32> MandatorId
		{
			get
			{
				return base.GetSystemInt32("MandatorId");
			}
			
			set
			{
				if(base.SetSystemInt32("MandatorId", value))
				{
					// The same cache reset as AccountId, here for _UpToMandatorByMandatorId, again
					// done before the notifications.
					this._UpToMandatorByMandatorId = null;
					this.OnPropertyChanged("UpToMandatorByMandatorId");
					this.OnPropertyChanged("MandatorId");
				}
			}
		}		
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual AddressType BenAddressType
		{
			get
			{
				// The column holds an integer. A null column is reported as AddressType.eUnknown,
				// so a null column and one holding eUnknown's integer read the same.
				System.Int32? data = base.GetSystemInt32("BenAddressType");
				return data == null ? AddressType.eUnknown : (AddressType)data;
			}
			
			set
			{
				// The setter always writes the enum's integer, never null. After any assignment
				// this property cannot return the column to null, and assigning eUnknown stores
				// that member's number.
				if(base.SetSystemInt32("BenAddressType", (int)value))
					OnPropertyChanged("BenAddressType");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual AddressType BankAddressType
		{
			get
			{
				System.Int32? data = base.GetSystemInt32("BankAddressType");
				// Same mapping as BenAddressType, applied to the bank address column.
				return data == null ? AddressType.eUnknown : (AddressType)data;
			}
			
			set
			{
				if(base.SetSystemInt32("BankAddressType", (int)value))
					OnPropertyChanged("BankAddressType");
			}
		}
		
		/// <summary>
		/// BenName through BenCtry hold the beneficiary address in separate fields, and BankName
		/// through BankCtry do the same for the bank. All are plain strings, with no length or
		/// format check at this level.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenName
		{
			get
			{
				return base.GetSystemString("BenName");
			}
			
			set
			{
				if(base.SetSystemString("BenName", value))
					this.OnPropertyChanged("BenName");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenStrtNm
		{
			get
			{
				return base.GetSystemString("BenStrtNm");
			}
			
			set
			{
				if(base.SetSystemString("BenStrtNm", value))
					this.OnPropertyChanged("BenStrtNm");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenBldgNb
		{
			get
			{
				return base.GetSystemString("BenBldgNb");
			}
			
			set
			{
				if(base.SetSystemString("BenBldgNb", value))
					this.OnPropertyChanged("BenBldgNb");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenPstCd
		{
			get
			{
				return base.GetSystemString("BenPstCd");
			}
			
			set
			{
				if(base.SetSystemString("BenPstCd", value))
					this.OnPropertyChanged("BenPstCd");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenTwnNm
		{
			get
			{
				return base.GetSystemString("BenTwnNm");
			}
			
			set
			{
				if(base.SetSystemString("BenTwnNm", value))
					this.OnPropertyChanged("BenTwnNm");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenAdrLine1
		{
			get
			{
				return base.GetSystemString("BenAdrLine1");
			}
			
			set
			{
				if(base.SetSystemString("BenAdrLine1", value))
					this.OnPropertyChanged("BenAdrLine1");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenAdrLine2
		{
			get
			{
				return base.GetSystemString("BenAdrLine2");
			}
			
			set
			{
				if(base.SetSystemString("BenAdrLine2", value))
					this.OnPropertyChanged("BenAdrLine2");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BenCtry
		{
			get
			{
				return base.GetSystemString("BenCtry");
			}
			
			set
			{
				if(base.SetSystemString("BenCtry", value))
					this.OnPropertyChanged("BenCtry");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankName
		{
			get
			{
				return base.GetSystemString("BankName");
			}
			
			set
			{
				if(base.SetSystemString("BankName", value))
					this.OnPropertyChanged("BankName");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankStrtNm
		{
			get
			{
				return base.GetSystemString("BankStrtNm");
			}
			
			set
			{
				if(base.SetSystemString("BankStrtNm", value))
					this.OnPropertyChanged("BankStrtNm");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankBldgNb
		{
			get
			{
				return base.GetSystemString("BankBldgNb");
			}
			
			set
			{
				if(base.SetSystemString("BankBldgNb", value))
					this.OnPropertyChanged("BankBldgNb");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankPstCd
		{
			get
			{
				return base.GetSystemString("BankPstCd");
			}
			
			set
			{
				if(base.SetSystemString("BankPstCd", value))
					this.OnPropertyChanged("BankPstCd");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankTwnNm
		{
			get
			{
				return base.GetSystemString("BankTwnNm");
			}
			
			set
			{
				if(base.SetSystemString("BankTwnNm", value))
					this.OnPropertyChanged("BankTwnNm");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankAdrLine1
		{
			get
			{
				return base.GetSystemString("BankAdrLine1");
			}
			
			set
			{
				if(base.SetSystemString("BankAdrLine1", value))
					this.OnPropertyChanged("BankAdrLine1");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankAdrLine2
		{
			get
			{
				return base.GetSystemString("BankAdrLine2");
			}
			
			set
			{
				if(base.SetSystemString("BankAdrLine2", value))
					this.OnPropertyChanged("BankAdrLine2");
			}
		}
		
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String BankCtry
		{
			get
			{
				return base.GetSystemString("BankCtry");
			}
			
			set
			{
				if(base.SetSystemString("BankCtry", value))
					this.OnPropertyChanged("BankCtry");
			}
		}

		/// <summary>
		/// Nullable bool. Unlike Active, esStrings clears it when given a null string.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.Nullable<System.Boolean> UpdateFibu
		{
			get
			{
				return base.GetSystemBoolean("UpdateFibu");
			}
			
			set
			{
				if(base.SetSystemBoolean("UpdateFibu", value))
					this.OnPropertyChanged("UpdateFibu");
			}
		}
		
		/// <summary>
		/// This property has no DataMember attribute. In a class marked DataContract, that leaves
		/// FibuData out of data-contract serialization, while the other column properties are
		/// included.
		/// </summary>
		public virtual System.String FibuData
		{
			get
			{
				return base.GetSystemString("FibuData");
			}
			
			set
			{
				if(base.SetSystemString("FibuData", value))
					this.OnPropertyChanged("FibuData");
			}
		}
		
		/// <summary>
		/// Text stored exactly as given. Only the esStrings getter maps null to empty text.
		/// </summary>
		[System.Runtime.Serialization.DataMember(EmitDefaultValue=false)]
		public virtual System.String QRCode
		{
			get
			{
				return base.GetSystemString("QRCode");
			}
			
			set
			{
				if(base.SetSystemString("QRCode", value))
					this.OnPropertyChanged("QRCode");
			}
		}
		
		/// <summary>
		/// Cached related entities, reachable from subclasses and from the same assembly.
		/// AccountId's setter resets _UpToAccountByAccountId, and MandatorId's setter resets
		/// _UpToMandatorByMandatorId, whenever the key changes.
		/// </summary>
		[CLSCompliant(false)]
		protected internal Account _UpToAccountByAccountId;
		[CLSCompliant(false)]
		protected internal Category _UpToCategoryByCategoryId;
		[CLSCompliant(false)]
		protected internal Mandator _UpToMandatorByMandatorId;
		
		public override void SetProperties(IDictionary values)
		{
			// Each key is cast to string by the foreach, so a non-string key throws
			// InvalidCastException. Keys are applied in the dictionary's enumeration order. If one
			// SetProperty call throws, the loop stops with the earlier keys already applied.
			foreach (string propertyName in values.Keys)
			{
				this.SetProperty(propertyName, values[propertyName]);
			}
		}
		
		public override void SetProperty(string name, object value)
		{
			// Names are matched against the metadata's property names. A name found there is
			// handled by one of the two switches; any other name falls through to the extra-column
			// check at the end.
			if(this.Meta.Columns.FindByPropertyName(name) != null)
			{
				// Null and strings always go through the text setters, whatever the column type.
				// For example, SetProperty("Amount", "12.5") parses through str().Amount, while
				// SetProperty("Amount", 12.5m) takes the typed branch.
				if(value == null || value is System.String)
				{
					// There is no default case. A name found in the metadata that matches none of
					// these cases is silently ignored.
					switch(name)
					{
						// The key is addressed as StandingOrderId in both switches, and that name
						// reaches the Id property through esStrings.
						case "StandingOrderId":
							this.str().StandingOrderId = (System.String)value;
							break;
						// A null value reaches Convert.ToBoolean(null), which returns false.
						// SetProperty("Active", null) therefore stores false, and the same holds
						// for Abroad.
						case "Active":
							this.str().Active = (System.String)value;
							break;
						case "Description":
							this.str().Description = (System.String)value;
							break;
						case "LastPer":
							this.str().LastPer = (System.String)value;
							break;
						case "NextPer":
							this.str().NextPer = (System.String)value;
							break;
						case "Period":
							this.str().Period = (System.String)value;
							break;
						case "Ultimo":
							this.str().Ultimo = (System.String)value;
							break;
						case "FirstTime":
							this.str().FirstTime = (System.String)value;
							break;
						case "LastTime":
							this.str().LastTime = (System.String)value;
							break;
						case "AccountId":
							this.str().AccountId = (System.String)value;
							break;
						// Convert.ToInt16 returns 0 for a null string, so
						// SetProperty("StandingOrderType", null) stores 0 rather than null.
						case "StandingOrderType":
							this.str().StandingOrderType = (System.String)value;
							break;
						case "Amount":
							this.str().Amount = (System.String)value;
							break;
						case "BenAccount":
							this.str().BenAccount = (System.String)value;
							break;
						case "BenAddr1":
							this.str().BenAddr1 = (System.String)value;
							break;
						case "BenAddr2":
							this.str().BenAddr2 = (System.String)value;
							break;
						case "BenAddr3":
							this.str().BenAddr3 = (System.String)value;
							break;
						case "BenAddr4":
							this.str().BenAddr4 = (System.String)value;
							break;
						case "BankAccount":
							this.str().BankAccount = (System.String)value;
							break;
						case "BankBIC":
							this.str().BankBIC = (System.String)value;
							break;
						case "BankBC":
							this.str().BankBC = (System.String)value;
							break;
						case "BankAddr1":
							this.str().BankAddr1 = (System.String)value;
							break;
						case "BankAddr2":
							this.str().BankAddr2 = (System.String)value;
							break;
						case "BankAddr3":
							this.str().BankAddr3 = (System.String)value;
							break;
						case "BankAddr4":
							this.str().BankAddr4 = (System.String)value;
							break;
						case "BankInstruction":
							this.str().BankInstruction = (System.String)value;
							break;
						case "Bookingtext":
							this.str().Bookingtext = (System.String)value;
							break;
						case "ComReference":
							this.str().ComReference = (System.String)value;
							break;
						case "Message":
							this.str().Message = (System.String)value;
							break;
						case "Abroad":
							this.str().Abroad = (System.String)value;
							break;
						case "Currency":
							this.str().Currency = (System.String)value;
							break;
						case "Country":
							this.str().Country = (System.String)value;
							break;
						case "Flag":
							this.str().Flag = (System.String)value;
							break;
						case "MandatorId":
							this.str().MandatorId = (System.String)value;
							break;
						case "BenName":
							this.str().BenName = (System.String)value;
							break;
						case "BenStrtNm":
							this.str().BenStrtNm = (System.String)value;
							break;
						case "BenBldgNb":
							this.str().BenBldgNb = (System.String)value;
							break;
						case "BenPstCd":
							this.str().BenPstCd = (System.String)value;
							break;
						case "BenTwnNm":
							this.str().BenTwnNm = (System.String)value;
							break;
						case "BenAdrLine1":
							this.str().BenAdrLine1 = (System.String)value;
							break;
						case "BenAdrLine2":
							this.str().BenAdrLine2 = (System.String)value;
							break;
						case "BenCtry":
							this.str().BenCtry = (System.String)value;
							break;
						// A null value becomes the integer 0 through Convert.ToInt32 and is stored
						// as (AddressType)0. The same happens for BankAddressType.
						case "BenAddressType":
							this.str().BenAddressType = (System.String)value;
							break;
						case "BankName":
							this.str().BankName = (System.String)value;
							break;
						case "BankStrtNm":
							this.str().BankStrtNm = (System.String)value;
							break;
						case "BankBldgNb":
							this.str().BankBldgNb = (System.String)value;
							break;
						case "BankPstCd":
							this.str().BankPstCd = (System.String)value;
							break;
						case "BankTwnNm":
							this.str().BankTwnNm = (System.String)value;
							break;
						case "BankAdrLine1":
							this.str().BankAdrLine1 = (System.String)value;
							break;
						case "BankAdrLine2":
							this.str().BankAdrLine2 = (System.String)value;
							break;
						case "BankCtry":
							this.str().BankCtry = (System.String)value;
							break;
						case "BankAddressType":
							this.str().BankAddressType = (System.String)value;
							break;
						case "UpdateFibu":
							this.str().UpdateFibu = (System.String)value;
							break;
						case "FibuData":
							this.str().FibuData = (System.String)value;
							break;
						case "QRCode":
							this.str().QRCode = (System.String)value;
							break;
					}
				}
				else
				{
					// This branch sees only non-null, non-string values, and each case assigns
					// only when the boxed type matches exactly. For example, Flag given 5L (Int64)
					// matches no check, so Flag is left as it was. Text-only columns such as
					// Description have no case here, so a non-string value for them changes
					// nothing.
					switch(name)
					{
						case "StandingOrderId":
							if(value is System.Guid)
								this.Id = (System.Guid?)value;
							// The notification is raised after the if, whether or not the
							// assignment ran. When the assignment did run, the property setter has
							// already had its own chance to raise it.
							this.OnPropertyChanged("StandingOrderId");
							break;
						case "Active":
							if(value is System.Boolean)
								this.Active = (System.Boolean?)value;
							this.OnPropertyChanged("Active");
							break;
						case "LastPer":
							if(value is System.DateTime)
								this.LastPer = (System.DateTime?)value;
							this.OnPropertyChanged("LastPer");
							break;
						case "NextPer":
							if(value is System.DateTime)
								this.NextPer = (System.DateTime?)value;
							this.OnPropertyChanged("NextPer");
							break;
						case "FirstTime":
							if(value is System.DateTime)
								this.FirstTime = (System.DateTime?)value;
							this.OnPropertyChanged("FirstTime");
							break;
						case "LastTime":
							if(value is System.DateTime)
								this.LastTime = (System.DateTime?)value;
							this.OnPropertyChanged("LastTime");
							break;
						case "AccountId":
							// Assigning through the AccountId property, rather than writing the
							// column directly, also resets the cached Account when the key
							// changes.
							if(value is System.Guid)
								this.AccountId = (System.Guid?)value;
							this.OnPropertyChanged("AccountId");
							break;
						case "StandingOrderType":
							if(value is System.Int16)
								this.StandingOrderType = (System.Int16?)value;
							this.OnPropertyChanged("StandingOrderType");
							break;
						case "Amount":
							if(value is System.Decimal)
								this.Amount = (System.Decimal?)value;
							this.OnPropertyChanged("Amount");
							break;
						case "BankBC":
							if(value is System.Int32)
								this.BankBC = (System.Int32?)value;
							this.OnPropertyChanged("BankBC");
							break;
						case "Abroad":
							if(value is System.Boolean)
								this.Abroad = (System.Boolean?)value;
							this.OnPropertyChanged("Abroad");
							break;
						case "Flag":
							if(value is System.Int32)
								this.Flag = (System.Int32?)value;
							this.OnPropertyChanged("Flag");
							break;
						case "MandatorId":
							if(value is System.Int32)
								this.MandatorId = (System.Int32?)value;
							this.OnPropertyChanged("MandatorId");
							break;
						case "BenAddressType":
							// Unlike the other cases, a value of any other type is not ignored: it
							// resets the column to default(AddressType), the enum's zero value.
							// For example, 2L (Int64) stores the same value as 0.
							if(value is System.Int32)
								this.BenAddressType = (AddressType)(int)value;
							else if(value is AddressType)
								this.BenAddressType = (AddressType)value;
							else
								this.BenAddressType = default(AddressType);
							this.OnPropertyChanged("BenAddressType");
							break;
						case "BankAddressType":
							if(value is System.Int32)
								this.BankAddressType = (AddressType)(int)value;
							else if(value is AddressType)
								this.BankAddressType = (AddressType)value;
							else
								this.BankAddressType = default(AddressType);
							this.OnPropertyChanged("BankAddressType");
							break;
						case "UpdateFibu":
							if(value is System.Boolean)
								this.UpdateFibu = (System.Boolean?)value;
							this.OnPropertyChanged("UpdateFibu");
							break;
					}
				}
			}
			else
			{
				// A name that is not a mapped property may still be a column in the loaded data,
				// and SetColumn writes it there. Otherwise the call throws, for example
				// "SetProperty Error: 'Foo' not found".
				if(this.ContainsColumn(name))
					this.SetColumn(name, value);
				else
					throw new Exception("SetProperty Error: '" + name + "' not found");
			}
		}

		/// <summary>
		/// Quick access to the string version of columns with string type values
		/// The purpose of this convenience property is to avoid lots of casting
		/// </summary>
		public esStrings str()
		{
			// Created on first use and reused afterwards, so every str() call on one entity
			// returns the same view bound to that entity.
			if(esstrings == null)
			{
				esstrings = new esStrings(this);
			}
			return esstrings;
		}

		/// <summary>
		/// Left out of binary serialization. After deserialization the field is null until str()
		/// builds a new view.
		/// </summary>
		[NonSerialized]
		private esStrings esstrings;

		/// <summary>
		/// A text view over the entity. Each getter renders a column as text, and each setter
		/// parses text and assigns through the entity's typed property, so change notifications and
		/// cache resets still happen.
		/// </summary>
		public sealed class esStrings
		{
			public esStrings(esStandingOrder entity)
			{
				this.entity = entity;
			}
			
			public System.String StandingOrderId
			{
				get
				{				
					// Convert.ToString on a null Guid? receives a null object and returns an empty
					// string. A set key renders in the default hyphenated Guid format.
					return System.Convert.ToString(entity.Id);
				}
				
				set
				{
					// Null or empty text clears the key, so SetProperty("StandingOrderId", null)
					// clears it. Malformed text makes the Guid constructor throw.
					entity.Id = string.IsNullOrEmpty(value) ? (System.Nullable<System.Guid>)null : new System.Guid(value);
				}
			}
			
			public System.String Active
			{
				get
				{				
					return System.Convert.ToString(entity.Active);
				}
				
				set
				{
					// Convert.ToBoolean accepts "True" or "false" in any case, ignoring
					// surrounding whitespace. Null gives false, while "" or "1" throws
					// FormatException. A null Active reads as "", and writing that "" back throws.
					entity.Active = System.Convert.ToBoolean(value);
				}
			}
			
			public System.String Description
			{
				get
				{
					System.String data = entity.Description;
					// Text columns read null as "", so on read a null column cannot be told apart
					// from one holding empty text.
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					entity.Description = value; 
				}
			}
			
			public System.String LastPer
			{
				get
				{				
					// DateTime values are rendered in the current culture's format. Parsing them
					// back through the setter only works when the culture is the same.
					return System.Convert.ToString(entity.LastPer);
				}
				
				set
				{
					// Convert.ToDateTime parses with the current culture. A null string clears
					// LastPer, as it does NextPer and LastTime; FirstTime turns null into
					// DateTime.MinValue.
					if(value == null)
						entity.LastPer = null;
					else
						entity.LastPer = System.Convert.ToDateTime(value);
				}
			}
			
			public System.String NextPer
			{
				get
				{				
					return System.Convert.ToString(entity.NextPer);
				}
				
				set
				{
					// Only null is checked here. An empty string reaches Convert.ToDateTime and
					// throws FormatException, which also holds for LastPer, LastTime and
					// FirstTime.
					if(value == null)
						entity.NextPer = null;
					else
						entity.NextPer = System.Convert.ToDateTime(value);
				}
			}
			
			public System.String Period
			{
				get
				{
					System.String data = entity.Period;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					entity.Period = value; 
				}
			}
			
			public System.String Ultimo
			{
				get
				{
					System.String data = entity.Ultimo;
					return data == null ? System.String.Empty : data;
				}
				
				set
				{
					entity.Ultimo = value; 
				}
			}
			
			public System.String FirstTime
			{
				get
				{				
					return System.Convert.ToString(entity.FirstTime);
				}
				
				set
				{
					entity.FirstTime = System.Convert.ToDateTime(value);
				}
			}
			
			public System.String LastTime
			{
				get
				{				
					return System.Convert.ToString(entity.LastTime);
				}
				
				set
				{
					if(value == null)
						entity.LastTime = null;
					else
						entity.LastTime = System.Convert.ToDateTime(value);
				}
			}
			
			public System.String AccountId
			{
				get
				{				
					return System.Convert.ToString(entity.AccountId);
				}
				
				set
				{
					// A null string clears AccountId; other text must parse as a Guid. Because this
					// goes through the AccountId setter, a changed value also drops the cached
					// Account reference.
					if(string.IsNullOrEmpty(value))
						entity.AccountId = null;
					else
						entity.AccountId = new System.Guid(value);
				}
			}
			
			public System.String StandingOrderType
			{
				get
				{				
					return System.Convert.ToString(entity.StandingOrderType);
				}
				
				set
				{
					// Null gives 0, "" throws FormatException, and "40000" throws
					// OverflowException because it exceeds Int16's maximum of 32767.
					entity.StandingOrderType = System.Convert.ToInt16(value);
				}
			}
			
			public System.String Amount
			{
				get
				{				
					// Rendered in the current culture. For example, 12.5 becomes "12,5" under a
					// comma-decimal culture.
					return System.Convert.ToString(entity.Amount);
				}
				
				set
				{
					// Convert.ToDecimal parses with the current culture. For example, "12,50" is
					// 12.5 under a comma-decimal culture but 1250 under an invariant one. A null
					// string clears Amount.
					if(string.IsNullOrEmpty(value))
						entity.Amount = null;
					else
						entity.Amount = System.Convert.ToDecimal(value);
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
					// Convert.ToString(string) returns its argument. Null stays null and "" is
					// stored as "", so empty text does not clear the column, unlike the FibuData
					// setter.
					entity.BenAccount = System.Convert.ToString(value); 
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
					entity.BenAddr4 = System.Convert.ToString(value); 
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
					entity.BankAccount = System.Convert.ToString(value); 
				}
			}
			
			public System.String BankBIC
			{
				get
				{
					System.String data = entity.BankBIC;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankBIC = System.Convert.ToString(value); 
				}
			}
			
			public System.String BankBC
			{
				get
				{
					System.Int32? data = entity.BankBC;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null or "" clears BankBC. Other text is parsed by Int32 rules: " 42 " gives
					// 42, while whitespace-only or non-numeric text throws FormatException.
					if(string.IsNullOrEmpty(value))
						entity.BankBC = null;
					else
						entity.BankBC = System.Convert.ToInt32(value); 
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
					entity.BankAddr4 = System.Convert.ToString(value); 
				}
			}
			
			public System.String BankInstruction
			{
				get
				{
					System.String data = entity.BankInstruction;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankInstruction = System.Convert.ToString(value); 
				}
			}
			
			public System.String Bookingtext
			{
				get
				{
					System.String data = entity.Bookingtext;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.Bookingtext = System.Convert.ToString(value); 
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
					entity.ComReference = System.Convert.ToString(value); 
				}
			}
			
			public System.String Message
			{
				get
				{
					System.String data = entity.Message;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.Message = System.Convert.ToString(value); 
				}
			}
			
			public System.String Abroad
			{
				get
				{				
					return System.Convert.ToString(entity.Abroad);
				}
				
				set
				{
					// Same conversion as Active: null gives false, and text other than a boolean
					// word throws.
					entity.Abroad = System.Convert.ToBoolean(value);
				}
			}
			
			public System.String Currency
			{
				get
				{				
					// Convert.ToString(string) returns its argument, so a null Currency reads back
					// as null here, where Country and the other text columns return "".
					return System.Convert.ToString(entity.Currency);
				}
				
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
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.Country = System.Convert.ToString(value); 
				}
			}
			
			public System.String Flag
			{
				get
				{
					System.Int32? data = entity.Flag;
					// A null Flag reads as "". The setter maps "" back to null, so the round trip
					// is lossless.
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					if(string.IsNullOrEmpty(value))
						entity.Flag = null;
					else
						entity.Flag = System.Convert.ToInt32(value); 
				}
			}
			
			public System.String MandatorId
			{
				get
				{				
					return System.Convert.ToString(entity.MandatorId);
				}
				
				set
				{
					// As with BankBC and Flag, a null string clears MandatorId, and non-numeric
					// text throws FormatException.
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
					// The enum is always rendered as its integer, for example "0". Because the
					// property maps a null column to eUnknown, this getter never returns "".
					return System.Convert.ToString((int)entity.BenAddressType);
				}
				
				set
				{
					// Null gives 0 and "" throws FormatException. Any integer is accepted,
					// including ones AddressType does not define, because casting to an enum does
					// not check the value.
					entity.BenAddressType = (AddressType)System.Convert.ToInt32(value);
				}
			}
			
			public System.String BankAddressType
			{
				get
				{
					return System.Convert.ToString((int)entity.BankAddressType);
				}
				
				set
				{
					// Same parsing and the same range behavior as BenAddressType, applied to the
					// bank column.
					entity.BankAddressType = (AddressType)System.Convert.ToInt32(value);
				}
			}
			
			public System.String BenName
			{
				get
				{
					System.String data = entity.BenName;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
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
					entity.BenAdrLine2 = System.Convert.ToString(value); 
				}
			}
			
			public System.String BenCtry
			{
				get
				{
					System.String data = entity.BenCtry;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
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
					entity.BankAdrLine2 = System.Convert.ToString(value); 
				}
			}
			
			public System.String BankCtry
			{
				get
				{
					System.String data = entity.BankCtry;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.BankCtry = System.Convert.ToString(value); 
				}
			}
			
			public System.String UpdateFibu
			{
				get
				{				
					return System.Convert.ToString(entity.UpdateFibu);
				}
				
				set
				{
					// Unlike Active, a null string clears UpdateFibu.
					if(value == null)
						entity.UpdateFibu = null;
					else
						entity.UpdateFibu = System.Convert.ToBoolean(value);
				}
			}
			
			public System.String FibuData
			{
				get
				{
					System.String data = entity.FibuData;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					// Null, empty and whitespace-only text are all stored as null. For example, "
					// \t" clears the column, while any text with a visible character is stored
					// unchanged.
					if(System.String.IsNullOrWhiteSpace(value))
						entity.FibuData = null; 	
					else			
						entity.FibuData = System.Convert.ToString(value); 
				}
			}
			
			public System.String QRCode
			{
				get
				{
					System.String data = entity.QRCode;
					return data == null ? System.String.Empty : System.Convert.ToString(data);
				}
				
				set
				{
					entity.QRCode = System.Convert.ToString(value); 
				}
			}
			
			/// <summary>
			/// Set once by the constructor. Every property of this view reads from and writes to
			/// this one entity.
			/// </summary>
			private esStandingOrder entity;
		}

		/// <summary>
		/// Excluded from data-contract serialization. After deserialization the Query property
		/// builds a new query on first use.
		/// </summary>
		[IgnoreDataMember]
		private StandingOrderQuery query;		
		
		/// <summary>
		/// Queries the database with a expression/filter/sort/join and populates
		/// this StandingOrder instance with the results.
		/// </summary>
		/// <param name="query">An dynamic query containing an expression/filer/sort/join if needed</param> 
 		public bool Load(StandingOrderQuery query)
		{
			// Stored before InitQuery, so the Query property called next returns this very query
			// and loads with its filters.
			this.query = query;
			this.InitQuery(this.query);
			return this.Query.Load();
		}

		/// <summary>
		/// Used internally. Do not call directly.
		/// </summary>
		protected void InitQuery(StandingOrderQuery query)
		{
			// Routes results of this query's load to this entity's OnQueryLoaded. Every query
			// stored in the query field is initialised through this method.
			query.OnLoadDelegate = this.OnQueryLoaded;

			// A query that already has a connection keeps it. Only a query without one receives
			// the entity's connection.
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntity)this).Connection;
			}
		}
		
		/// <summary>
		/// Returns the columns and metadata for this class
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				// SetProperty depends on this metadata to decide which names count as mapped
				// properties.
				return StandingOrderMetadata.Meta();
			}
		}
		
		
		/// <summary>
		/// Used internally for retrieving the Query on an entity using EntityCollection Query
		/// </summary>
		public StandingOrderQuery Query
		{
			get
			{
				
				// Built and initialised on first access. Afterwards it returns the cached query,
				// whether that was created here or passed in through Load.
				if(query == null)
				{
					query = new StandingOrderQuery();
					this.InitQuery(query);
				}

				return query;
			}
		}
		

	}
	#endregion
}
