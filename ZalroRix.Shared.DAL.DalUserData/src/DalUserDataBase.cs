/*
 * Defines the abstract EntitySpaces bases for loading, querying and saving Payment rows: a
 * collection base and a query base. The collection keeps one PaymentQuery in a private field,
 * which it creates lazily, or takes from Load, and hooks up via InitQuery so results return
 * through OnQueryLoaded on the collection's connection. Save sends the collection to a shared
 * retry helper, clearing RetryOperations for the duration so any nested Save takes the plain base
 * path. The query base exposes each Payment column as a typed esQueryItem for building filters and
 * selects.
 */
using System;
using System.CodeDom.Compiler;

using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Abstract collection base for Payment entities, marked Serializable.
	/// </summary>
	[Serializable]
	abstract public class esPaymentCollection : esEntityCollection<ZalroRix.Shared.DAL.DalUserData.Payment>
	{
		
        /// <summary>
        /// Column metadata comes from PaymentMetadata.Meta(), the same source the query base uses,
        /// so the collection and its queries agree on columns.
        /// </summary>
        protected override IMetadata Meta
		{
			get { return PaymentMetadata.Meta(); }
		}

        protected override string GetCollectionName()
        {
            return "PaymentCollection";
        }        
		
		#region Query Logic
		/// <summary>
		/// The first access creates and initializes a query; later accesses return that same
		/// instance. Conditions added through it therefore build up on the one query the collection
		/// loads from. Browsable(false) hides it from designer property grids.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
        public PaymentQuery Query
		{
			get
			{
				if(this.query == null)
				{
					this.query = new PaymentQuery();
					this.InitQuery(query);
				}
				return this.query;
			}
		}
		
		/// <summary>
		/// The query must be non-null, because InitQuery dereferences it. It replaces any earlier
		/// stored query, and the Query getter then returns it unchanged, since the field is no
		/// longer null.
		/// </summary>
		public bool Load(PaymentQuery query)
		{
			this.query = query;
			this.InitQuery(query);
			return this.Query.Load();
		}
		
		public override void Save()
		{
			// With RetryOperations true, saving goes through DalDBManager.SaveCollectionWithRetry;
			// otherwise base.Save runs directly.
			if (this.RetryOperations)
			{
				// The flag is cleared before the helper runs, so any Save call on this collection
				// during that time takes the base.Save branch instead of entering the retry path
				// again.
				RetryOperations = false;
				try
				{
					ZalroRix.Shared.DAL.DalShared.DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					// Finally restores the flag even when the helper throws. The branch is only
					// entered when the flag was true, so restoring true puts back the earlier
					// state.
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}
		
		#endregion
		
		/// <summary>
		/// Uses the same lazy creation as the Query getter on the same field, so the framework and
		/// callers share one query instance whichever path creates it first.
		/// </summary>
		protected override esDynamicQuery GetDynamicQuery()
		{
			if(this.query == null)
			{
				this.query = new ZalroRix.Shared.DAL.DalUserData.PaymentQuery();
				this.InitQuery(query);
			}
			return this.query;
		}
		
		/// <summary>
		/// A public field defaulting to true; setting it false makes Save skip the retry helper.
		/// </summary>
		public bool RetryOperations = true;
		
		/// <summary>
		/// The single query shared by Query, Load, GetDynamicQuery and HookupQuery.
		/// </summary>
		private PaymentQuery query;
		
		/// <summary>
		/// The load delegate routes loaded rows back to this collection. A connection is copied
		/// from the collection only when the query has none, so a query given its own connection
		/// before Load keeps it.
		/// </summary>
		protected void InitQuery(PaymentQuery query)
		{
			query.OnLoadDelegate = this.OnQueryLoaded;
			if(!query.es2.HasConnection)
			{
				query.es2.Connection = ((IEntityCollection)this).Connection;
			}
		}
		
		/// <summary>
		/// The cast requires a PaymentQuery; any other esDynamicQuery raises InvalidCastException
		/// before InitQuery runs.
		/// </summary>
		protected override void HookupQuery(esDynamicQuery query)
		{
			this.InitQuery((PaymentQuery)query);
		}
		
        protected esPaymentCollection()
		{
			
		}
	}
	
	/// <summary>
	/// Abstract query base whose properties name Payment columns for use in where, select and order
	/// clauses.
	/// </summary>
	[Serializable]
    abstract public class esPaymentQuery : esDynamicQuery
	{
        protected override IMetadata Meta
		{
			get { return PaymentMetadata.Meta(); }
		}
		
        /// <summary>
        /// Each access builds a fresh esQueryItem bound to this query, carrying the column name and
        /// its system type. Reading PaymentId twice yields two separate items for the same column.
        /// </summary>
        public esQueryItem PaymentId
		{
			get { return new esQueryItem(this, "PaymentId", esSystemType.Guid); }
		}
		
        public esQueryItem AccountId
		{
			get { return new esQueryItem(this, "AccountId", esSystemType.Guid); }
		}
		
        public esQueryItem CategoryId
		{
			get { return new esQueryItem(this, "CategoryId", esSystemType.Guid); }
		}
		
        public esQueryItem PaymentListId
		{
			get { return new esQueryItem(this, "PaymentListId", esSystemType.Guid); }
		}
		
        /// <summary>
        /// Typed Int16, unlike the other integer columns here, which use Int32.
        /// </summary>
        public esQueryItem PaymentType
		{
			get { return new esQueryItem(this, "PaymentType", esSystemType.Int16); }
		}
		
        public esQueryItem DueDate
		{
			get { return new esQueryItem(this, "DueDate", esSystemType.DateTime); }
		}
		
        /// <summary>
        /// Typed DateTime, so conditions on it compare dates, not flags.
        /// </summary>
        public esQueryItem Archived
		{
			get { return new esQueryItem(this, "Archived", esSystemType.DateTime); }
		}
		
        /// <summary>
        /// Typed Double, so amount comparisons use floating-point values.
        /// </summary>
        public esQueryItem Amount
		{
			get { return new esQueryItem(this, "Amount", esSystemType.Double); }
		}
		
        public esQueryItem BenAccount
		{
			get { return new esQueryItem(this, "BenAccount", esSystemType.String); }
		}
		
        public esQueryItem BenAddr1
		{
			get { return new esQueryItem(this, "BenAddr1", esSystemType.String); }
		}
		
        public esQueryItem BenAddr2
		{
			get { return new esQueryItem(this, "BenAddr2", esSystemType.String); }
		}
		
        public esQueryItem BenAddr3
		{
			get { return new esQueryItem(this, "BenAddr3", esSystemType.String); }
		}
		
        public esQueryItem BenAddr4
		{
			get { return new esQueryItem(this, "BenAddr4", esSystemType.String); }
		}
		
        public esQueryItem BankAccount
		{
			get { return new esQueryItem(this, "BankAccount", esSystemType.String); }
		}
		
        public esQueryItem BankBIC
		{
			get { return new esQueryItem(this, "BankBIC", esSystemType.String); }
		}
		
        /// <summary>
        /// Typed Int32, while the other Bank columns here are strings.
        /// </summary>
        public esQueryItem BankBC
		{
			get { return new esQueryItem(this, "BankBC", esSystemType.Int32); }
		}		
		
        public esQueryItem BankAddr1
		{
			get { return new esQueryItem(this, "BankAddr1", esSystemType.String); }
		}
		
        public esQueryItem BankAddr2
		{
			get { return new esQueryItem(this, "BankAddr2", esSystemType.String); }
		}
		
        public esQueryItem BankAddr3
		{
			get { return new esQueryItem(this, "BankAddr3", esSystemType.String); }
		}
		
        public esQueryItem BankAddr4
		{
			get { return new esQueryItem(this, "BankAddr4", esSystemType.String); }
		}
		
        public esQueryItem BankInstruction
		{
			get { return new esQueryItem(this, "BankInstruction", esSystemType.String); }
		}
		
        public esQueryItem Bookingtext
		{
			get { return new esQueryItem(this, "Bookingtext", esSystemType.String); }
		}
	
	    public esQueryItem ComReference
		{
			get { return new esQueryItem(this, "ComReference", esSystemType.String); }
		}
	
		public esQueryItem Message
		{
			get { return new esQueryItem(this, "Message", esSystemType.String); }
		}        

		/// <summary>
		/// Typed Boolean, so conditions on it compare true or false.
		/// </summary>
		public esQueryItem Abroad
		{
			get { return new esQueryItem(this, "Abroad", esSystemType.Boolean); }
		}
		
        public esQueryItem Currency
		{
			get { return new esQueryItem(this, "Currency", esSystemType.String); }
		}
		
        public esQueryItem Country
		{
			get { return new esQueryItem(this, "Country", esSystemType.String); }
		}
		
        public esQueryItem Flag
		{
			get { return new esQueryItem(this, "Flag", esSystemType.Int32); }
		}
        /// <summary>
        /// Both VisumUser columns are Int32, the same type as Flag and SELLAZAStatusFlag.
        /// </summary>
        public esQueryItem VisumUser1
        {
            get { return new esQueryItem(this, "VisumUser1", esSystemType.Int32); }
        }
        public esQueryItem VisumUser2
        {
            get { return new esQueryItem(this, "VisumUser2", esSystemType.Int32); }
        }
        public esQueryItem CMFibuName
        {
            get { return new esQueryItem(this, "CMFibuName", esSystemType.String); }
        }
        public esQueryItem CMPeriodeId
        {
            get { return new esQueryItem(this, "CMPeriodeId", esSystemType.Int32); }
        }
        public esQueryItem CMBookingId
        {
            get { return new esQueryItem(this, "CMBookingId", esSystemType.Int32); }
        }
        public esQueryItem SELLAZAStatusFlag
        {
            get { return new esQueryItem(this, "SELLAZAStatusFlag", esSystemType.Int32); }
        }

        public esQueryItem MandatorId
        {
            get { return new esQueryItem(this, "MandatorId", esSystemType.Int32); }
        }

        public esQueryItem BenAddressType
        {
            get { return new esQueryItem(this, "BenAddressType", esSystemType.Int32); }
        }
        public esQueryItem BankAddressType
        {
            get { return new esQueryItem(this, "BankAddressType", esSystemType.Int32); }
        }

        /// <summary>
        /// Typed Int32 rather than Boolean, so conditions on it compare integer values.
        /// </summary>
        public esQueryItem QRManuallyCreated
        {
            get { return new esQueryItem(this, "QRManuallyCreated", esSystemType.Int32); }
        }

        /// <summary>
        /// The columns from here on hold structured name, street, building, postcode, town,
        /// address-line and country fields, alongside the numbered BenAddr and BankAddr columns
        /// above.
        /// </summary>
        public esQueryItem BenName
		{
			get { return new esQueryItem(this, "BenName", esSystemType.String); }
		}
		
        public esQueryItem BenStrtNm
		{
			get { return new esQueryItem(this, "BenStrtNm", esSystemType.String); }
		}
		
        public esQueryItem BenBldgNb
		{
			get { return new esQueryItem(this, "BenBldgNb", esSystemType.String); }
		}
		
        public esQueryItem BenPstCd
		{
			get { return new esQueryItem(this, "BenPstCd", esSystemType.String); }
		}
		
        public esQueryItem BenTwnNm
		{
			get { return new esQueryItem(this, "BenTwnNm", esSystemType.String); }
		}
		
        public esQueryItem BenAdrLine1
		{
			get { return new esQueryItem(this, "BenAdrLine1", esSystemType.String); }
		}
		
        public esQueryItem BenAdrLine2
		{
			get { return new esQueryItem(this, "BenAdrLine2", esSystemType.String); }
		}

        public esQueryItem BenCtry
		{
			get { return new esQueryItem(this, "BenCtry", esSystemType.String); }
		}
		
        public esQueryItem BankName
		{
			get { return new esQueryItem(this, "BankName", esSystemType.String); }
		}
		
        public esQueryItem BankStrtNm
		{
			get { return new esQueryItem(this, "BankStrtNm", esSystemType.String); }
		}
		
        public esQueryItem BankBldgNb
		{
			get { return new esQueryItem(this, "BankBldgNb", esSystemType.String); }
		}
		
        public esQueryItem BankPstCd
		{
			get { return new esQueryItem(this, "BankPstCd", esSystemType.String); }
		}
		
        public esQueryItem BankTwnNm
		{
			get { return new esQueryItem(this, "BankTwnNm", esSystemType.String); }
		}
		
        public esQueryItem BankAdrLine1
		{
			get { return new esQueryItem(this, "BankAdrLine1", esSystemType.String); }
		}
		
        public esQueryItem BankAdrLine2
		{
			get { return new esQueryItem(this, "BankAdrLine2", esSystemType.String); }
		}

        public esQueryItem BankCtry
		{
			get { return new esQueryItem(this, "BankCtry", esSystemType.String); }
		}
        /// <summary>
        /// Typed String like the address columns.
        /// </summary>
        public esQueryItem QRCode
        {
            get { return new esQueryItem(this, "QRCode", esSystemType.String); }
        }

        /// <summary>
        /// Protected, so only derived query classes can create instances.
        /// </summary>
        protected esPaymentQuery()
        {
        }

	}

}
