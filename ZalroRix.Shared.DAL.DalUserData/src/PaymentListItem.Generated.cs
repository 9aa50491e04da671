/*
 * Defines abstract EntitySpaces base classes for PaymentListItem data: a collection of
 * PaymentListItem entities and a query whose properties stand for its columns. The collection
 * keeps one cached query and creates it on first use from Query or GetDynamicQuery, or takes one
 * from Load. Every query it uses goes through InitQuery, which attaches the collection's load
 * callback and, if needed, its connection. Save first goes through
 * DalDBManager.SaveCollectionWithRetry and uses RetryOperations to pick between that helper and
 * the framework's own save. Both classes get their column metadata from
 * PaymentListItemMetadata.Meta().
 */
using System;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Marked Serializable so collection instances, including the cached query field, can be
	/// serialized with standard .NET serialization.
	/// </summary>
	[Serializable]
	abstract public class esPaymentListItemCollection : esEntityCollection<PaymentListItem>
	{
		/// <summary>
		/// Cached query shared by Query, Load and GetDynamicQuery; it stays null until one of them
		/// first needs it or Load supplies one.
		/// </summary>
		private PaymentListItemQuery query;

		#region Protected properties
		
		/// <summary>
		/// Supplies the PaymentListItem column metadata that the framework uses for this
		/// collection.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return PaymentListItemMetadata.Meta();
			}
		}

		/// <summary>
		/// A Flag to enable/disable retry operations when the record is saved.
		/// The flag can be overridden in all the classes of this DLL.
		/// </summary>
		public bool RetryOperations = true;
		#endregion
		
		
		#region Query Logic

        /// <summary>
        /// Returns a fixed name rather than one taken from the runtime type, so derived classes
        /// report the same name unless they override this.
        /// </summary>
        protected override string GetCollectionName()
        {
            return "PaymentListItemCollection";
        }
			
		/// <summary>
		/// Hidden from designers and property grids, so showing the collection there does not
		/// create a query as a side effect.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public PaymentListItemQuery Query
		{
			get
			{
				// The query is created on first access only, so filters added through repeated
				// calls to Query build up on the same object.
				if(null == query)
				{
					query = new PaymentListItemQuery();
					// Without InitQuery the new query would not hand loaded rows to this
					// collection and could lack a connection.
					this.InitQuery(query);
				}
				return query;
			}
		}

		/// <summary>
		/// Replaces any cached query with the caller's, so later calls to Query and GetDynamicQuery
		/// return this one; a null argument fails inside InitQuery with a NullReferenceException.
		/// </summary>
		public bool Load(PaymentListItemQuery query)
		{
			this.query = query;
			// The callback and connection must be attached before loading, or the rows would not
			// reach this collection.
			this.InitQuery(this.query);
			// Query now returns the query just stored, so no new query is created here.
			return this.Query.Load(); 
		}
		#endregion

		#region Save override for additional processing
		
		/// <summary>
		/// Overrides the Save method and allows additional processing.
		/// </summary>
		public override void Save()
		{
			// RetryOperations guards against recursion: it is cleared before calling the retry
			// helper, so if that helper calls Save on this collection again, the else branch runs
			// the plain framework save instead of looping.
			if (RetryOperations)
			{
				RetryOperations = false;
				
				try
				{
					DalShared.DalDBManager.SaveCollectionWithRetry(this);
				}
				finally
				{
					// Restored in finally so a failed save still leaves the next Save call going
					// through the retry helper.
					RetryOperations = true;
				}
			}
			else
			{
				// Reached when retries are turned off, or when Save is called again while the
				// retry helper is running.
				base.Save();
			}
		}
		#endregion
		
		#region IEnumerable<PaymentListItem> Members

        /// <summary>
        /// Uses the same lazy creation as Query, so the framework and callers share one query
        /// object.
        /// </summary>
        override protected esDynamicQuery GetDynamicQuery()
        {
            if (null == query)
            {
                query = new PaymentListItemQuery();
                this.InitQuery(query);
            }
            return query;
        }
        
        /// <summary>
        /// Gets a query ready for this collection; Query, Load, GetDynamicQuery and HookupQuery all
        /// call it.
        /// </summary>
        protected void InitQuery(PaymentListItemQuery query)
        {
            // Sends load results back to this collection's OnQueryLoaded.
            query.OnLoadDelegate = new esDynamicQuery.QueryLoadedDelegate(OnQueryLoaded);
            
            // Only fills in a missing connection, so a connection already set on a query passed to
            // Load is kept.
            if(!query.es2.HasConnection)
            {
				query.es2.Connection = ((IEntityCollection)this).Connection;
            }
        }

        /// <summary>
        /// The cast needs a PaymentListItemQuery; any other esDynamicQuery throws
        /// InvalidCastException.
        /// </summary>
        protected override void HookupQuery(esDynamicQuery query)
        {
            InitQuery((PaymentListItemQuery)query);
        }
		#endregion		
	}	
	


	
	/// <summary>
	/// Query base for PaymentListItem whose properties build typed column references for where,
	/// select and order clauses.
	/// </summary>
	[Serializable]
	abstract public class esPaymentListItemQuery : esDynamicQuery
	{
		#region Protected Properties
		
		/// <summary>
		/// Gives the query the same PaymentListItem metadata the collection uses.
		/// </summary>
		protected override IMetadata Meta
		{
			get
			{
				return PaymentListItemMetadata.Meta();
			}
		}	
		#endregion		
		
		#region Query Logic
		#region Column literals.

		/// <summary>
		/// Each getter returns a new esQueryItem on every access, tying the column name from
		/// metadata to a system type; this one compares values as Guid.
		/// </summary>
		public esQueryItem PaymentListItemId
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.PaymentListItemId, esSystemType.Guid); }
		}
		public esQueryItem PaymentListId
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.PaymentListId, esSystemType.Guid); }
		}
		public esQueryItem AccountId
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.AccountId, esSystemType.Guid); }
		}
		public esQueryItem CategoryId
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.CategoryId, esSystemType.Guid); }
		}
		public esQueryItem PaymentType
		{
			// Typed as Int16, narrower than the Int32 used by Flag and the address type columns,
			// so values are compared as 16-bit integers.
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.PaymentType, esSystemType.Int16); }
		}
		public esQueryItem Amount
		{
			// Amount is a Double, so exact equality filters on this column follow floating-point
			// comparison.
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.Amount, esSystemType.Double); }
		}
		public esQueryItem BenAccount
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenAccount, esSystemType.String); }
		}
		public esQueryItem BenAddr1
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenAddr1, esSystemType.String); }
		}
		public esQueryItem BenAddr2
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenAddr2, esSystemType.String); }
		}
		public esQueryItem BenAddr3
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenAddr3, esSystemType.String); }
		}
		public esQueryItem BenAddr4
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenAddr4, esSystemType.String); }
		}
		public esQueryItem BankAccount
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankAccount, esSystemType.String); }
		}
		public esQueryItem BankBIC
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankBIC, esSystemType.String); }
		}
		public esQueryItem BankBC
		{
			// BankBC is an Int32 while the other Bank columns are strings, so it needs numeric
			// comparisons.
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankBC, esSystemType.Int32); }
		}
		public esQueryItem BankAddr1
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankAddr1, esSystemType.String); }
		}
		public esQueryItem BankAddr2
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankAddr2, esSystemType.String); }
		}
		public esQueryItem BankAddr3
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankAddr3, esSystemType.String); }
		}
		public esQueryItem BankAddr4
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankAddr4, esSystemType.String); }
		}
		public esQueryItem BankInstruction
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankInstruction, esSystemType.String); }
		}
		public esQueryItem Bookingtext
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.Bookingtext, esSystemType.String); }
		}
		public esQueryItem ComReference
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.ComReference, esSystemType.String); }
		}
		public esQueryItem Message
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.Message, esSystemType.String); }
		}
		public esQueryItem Abroad
		{
			// Abroad is the only Boolean column in this query.
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.Abroad, esSystemType.Boolean); }
		}
		public esQueryItem Currency
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.Currency, esSystemType.String); }
		}
		public esQueryItem Country
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.Country, esSystemType.String); }
		}
		public esQueryItem Flag
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.Flag, esSystemType.Int32); }
		}
		public esQueryItem QRManuallyCreated
		{
			// QRManuallyCreated is typed as Int32, not Boolean, so filters must compare it with
			// integer values.
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.QRManuallyCreated, esSystemType.Int32); }
		}
		public esQueryItem CMFibuSoll
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.CMFibuSoll, esSystemType.String); }
		}
		public esQueryItem CMFibuHaben
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.CMFibuHaben, esSystemType.String); }
		}
		public esQueryItem BenAddressType
		{
			// BenAddressType and BankAddressType are both Int32, unlike the string address fields
			// around them.
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenAddressType, esSystemType.Int32); }
		}
		public esQueryItem BankAddressType
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankAddressType, esSystemType.Int32); }
		}
		public esQueryItem BenName
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenName, esSystemType.String); }
		}
		public esQueryItem BenStrtNm
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenStrtNm, esSystemType.String); }
		}
		public esQueryItem BenBldgNb
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenBldgNb, esSystemType.String); }
		}
		public esQueryItem BenPstCd
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenPstCd, esSystemType.String); }
		}
		public esQueryItem BenTwnNm
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenTwnNm, esSystemType.String); }
		}
		public esQueryItem BenAdrLine1
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenAdrLine1, esSystemType.String); }
		}
		public esQueryItem BenAdrLine2
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenAdrLine2, esSystemType.String); }
		}
		public esQueryItem BenCtry
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BenCtry, esSystemType.String); }
		}
		public esQueryItem BankName
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankName, esSystemType.String); }
		}
		public esQueryItem BankStrtNm
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankStrtNm, esSystemType.String); }
		}
		public esQueryItem BankBldgNb
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankBldgNb, esSystemType.String); }
		}
		public esQueryItem BankPstCd
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankPstCd, esSystemType.String); }
		}
		public esQueryItem BankTwnNm
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankTwnNm, esSystemType.String); }
		}
		public esQueryItem BankAdrLine1
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankAdrLine1, esSystemType.String); }
		}
		public esQueryItem BankAdrLine2
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankAdrLine2, esSystemType.String); }
		}
		public esQueryItem BankCtry
		{
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.BankCtry, esSystemType.String); }
		}
		public esQueryItem QRCode
		{
			// QRCode is a string column and the last column reference in the query.
			get { return new esQueryItem(this, PaymentListItemMetadata.ColumnNames.QRCode, esSystemType.String); }
		}
		#endregion
		#endregion
		
	}
}
