/*
 * Handles payment rows in the per-mandator database through EntitySpaces. It loads, creates,
 * edits, signs, archives, copies and deletes them, and it exposes lazily loaded child collections
 * and parent entities. Many static helpers follow the same pattern: they open a Payment or
 * PaymentCollection on KindOfDB.AccessPerMandator and reset UserContext.Instance.LastErrorMessage.
 * If an exception occurs, they store its message, log it and return null, Guid.Empty or false
 * instead of throwing. Instance saves go through the Save override, which sends the outer call to
 * DalDBManager.SaveEntityWithRetry. Signing fills two visum slots per payment, and the
 * future-payment queries feed a DataTable grouped by month and year in which own-account transfers
 * carry a reversed sign.
 */
using System;
using System.Collections;
using System.Linq;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using System.ComponentModel;
using System.Diagnostics;
using System.Collections.Generic;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.DAL.DalUserData.Extensions;
using ZalroRix.Shared.Core.StructuredAddress;
using SELLAZA.CoreLib;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace ZalroRix.Shared.DAL.DalUserData
{
	/// <summary>
	/// Payment entity built on the esPayment base. It adds the address interfaces, lazy relations,
	/// prefetch maps and the static helpers below. DataContract and XmlType make it serializable,
	/// and the relation properties are marked XmlIgnore so XML output holds only the row's own
	/// columns.
	/// </summary>
	[Serializable]
	[DataContract]
	[XmlType("Payment")]
	[DebuggerDisplay("Data = {Debug}")]
	public class Payment : esPayment, IPaymentAddresses, IBeneficiaryAddress, IBankAddress
	{
        /// <summary>
        /// When true, the next Save call is sent through DalDBManager.SaveEntityWithRetry. Save
        /// sets it to false for the duration of that call and restores it to true afterwards.
        /// </summary>
        public bool RetryOperations = true;

		/// <summary>
		/// Sets no connection string and no MandatorId. CreateInstance and DeleteOptimistic use
		/// this constructor, so those objects keep whatever connection the EntitySpaces defaults
		/// provide.
		/// </summary>
		public Payment()
		{
		}

		/// <summary>
		/// Points the entity's connection at the database chosen by kindOfDB, with the default open
		/// mode of DalDBManager. It then stamps the current mandator into MandatorId.
		/// </summary>
		public Payment(KindOfDB kindOfDB)
		{
          	// Tell the Base
           	DalDBManager.SetConnectionString(es.Connection, kindOfDB);
			Initialize();
		}

        /// <summary>
        /// Same as the single-argument constructor, but it also passes dbOpenMode, which helpers
        /// set to ReadWrite before changing or deleting rows.
        /// </summary>
        public Payment(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{
          	// Tell the Base
          	DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
			Initialize();
		}

		/// <summary>
		/// Copies the mandator of the current user context into MandatorId. Rows created through
		/// the database-aware constructors are therefore assigned to that mandator unless a caller
		/// overwrites the value later.
		/// </summary>
		void Initialize()
		{
			MandatorId = UserContext.Instance.CurrentMandatorId;
		}

		/// <summary>
		/// Gives a new row its key on the client side by assigning a fresh Guid to PaymentId.
		/// UpdatwelleTro, AddPaymentFromPaymentList and ArchiveOrReactivatwelleTros call this
		/// before filling the other columns.
		/// </summary>
		public virtual void AddNew()
		{
			this.PaymentId = System.Guid.NewGuid();
		}

		#region Debug

		/// <summary>
		/// RootHidden makes the debugger show the base class's entries directly instead of nesting
		/// them under a Debug node.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug => base.Debug;

		#endregion

		/// <summary>
		/// EntitySpaces calls this to create entities for collections. It uses the parameterless
		/// constructor, so the new entity gets neither a connection string nor a MandatorId from
		/// here.
		/// </summary>
		public override esEntity CreateInstance()
		{
			return new Payment();
		}

		/// <summary>
		/// Sends one outer Save into DalDBManager.SaveEntityWithRetry. While that call runs,
		/// RetryOperations is false, so any Save on this instance during that time, including one
		/// made inside the retry helper, falls through to base.Save instead of starting a second
		/// retry loop.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				// The flag is cleared before the call so the retry path cannot be re-entered for
				// this instance.
				RetryOperations = false;
				try
				{
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					// The finally block restores the flag even if the retry helper throws, so the
					// next outer Save uses the retry path again.
					RetryOperations = true;
				}

			}
			else
			{
				base.Save();
			}
		}

		#region .NET Class

		/// <summary>
		/// Loads one payment by key. If the key does not exist, it returns null and leaves
		/// LastErrorMessage empty. If an exception occurs, it returns null after storing and
		/// logging the message. The default open mode is ReadOnly, so callers that intend to save
		/// should pass ReadWrite.
		/// </summary>
		public static Payment Load(System.Guid paymentId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			UserContext.Instance.LastErrorMessage = "";

			Payment Payment = new Payment(KindOfDB.AccessPerMandator, dbOpenMode);
			try
			{
				if (Payment.LoadByPrimaryKey(paymentId))
				{
                    return Payment;
				}
				else
				{
					// A missing row is not treated as an error here, unlike Delete, which sets
					// Strings.String1 as the message.
					return (null);
				}
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return (null);
			}
		}

		/// <summary>
		/// Loads the row in ReadWrite mode, marks it deleted and saves it through the retry-aware
		/// Save. It returns false with Strings.String1 as the message if the key is unknown, and
		/// false with the exception message if loading or saving fails.
		/// </summary>
		public static bool Delete(System.Guid paymentId)
		{
			UserContext.Instance.LastErrorMessage = "";

			Payment Payment = new Payment(KindOfDB.AccessPerMandator, DbOpenMode.ReadWrite);
			try
			{
				if (Payment.LoadByPrimaryKey(paymentId))
				{
					Payment.MarkAsDeleted();
					Payment.Save();
					return (true);
				}
				else
				{
					UserContext.Instance.LastErrorMessage = Strings.String1;
					return (false);
				}
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return (false);
			}
		}

		/// <summary>
		/// Deletes by key without reading the row first. It does not catch exceptions, so a failing
		/// delete reaches the caller directly.
		/// </summary>
		public static void DeleteOptimistic(System.Guid paymentId)
		{
			Payment Payment = new Payment();
			Payment.PaymentId = paymentId;
			// AcceptChanges makes the in-memory entity look like an unchanged existing row.
			// MarkAsDeleted then turns it into a delete keyed on PaymentId instead of an insert.
			Payment.AcceptChanges();
			Payment.MarkAsDeleted();
			Payment.Save();
		}

		/// <summary>
		/// Same key-only delete, but it passes sqlAccessType to the base Save overload, which
		/// bypasses the RetryOperations logic of the override.
		/// </summary>
		public static void DeleteOptimistic(System.Guid paymentId, esSqlAccessType sqlAccessType)
		{
			Payment Payment = new Payment();
			Payment.PaymentId = paymentId;
			Payment.AcceptChanges();
			Payment.MarkAsDeleted();
			Payment.Save(sqlAccessType);
		}

		/// <summary>
		/// Lets a Payment be passed wherever a PaymentProxyStub is expected. Each conversion builds
		/// a new stub around the entity.
		/// </summary>
		public static implicit operator PaymentProxyStub(Payment entity)
		{
			return new PaymentProxyStub(entity);
		}

		#endregion

		#region Prefetch Logic

		/// <summary>
		/// Describes, for EntitySpaces prefetching, how EbppPayment children link to their payment:
		/// the child's PaymentId matches the parent's PaymentId through a single-column key. A new
		/// map object is returned on every read.
		/// </summary>
		public static esPrefetchMap Prefetch_EbppPaymentCollectionByPaymentId
		{
			get
			{
				return new esPrefetchMap
				{
					PrefetchDelegate = EbppPaymentCollectionByPaymentId_Delegate,
					PropertyName = "EbppPaymentCollectionByPaymentId",
					MyColumnName = "PaymentId",
					ParentColumnName = "PaymentId",
					IsMultiPartKey = false
				};
			}
		}

		/// <summary>
		/// Builds one step of a prefetch join chain. It reuses the query passed in data.You or
		/// creates an aliased EbppPaymentQuery, and on the first step it makes that query the root.
		/// It then inner-joins a fresh aliased PaymentQuery.
		/// </summary>
		static void EbppPaymentCollectionByPaymentId_Delegate(esPrefetchParameters data)
		{
			PaymentQuery parent = new PaymentQuery(data.NextAlias());
			EbppPaymentQuery me = data.You != null ? data.You as EbppPaymentQuery : new EbppPaymentQuery(data.NextAlias());
			if (data.Root == null) {data.Root = me;}

			// The join is always added to data.Root, so in a multi-level prefetch every parent
			// query is joined from the root query. Each step gets a distinct alias from NextAlias.
			data.Root.InnerJoin(parent).On(parent.PaymentId == me.PaymentId);
			// Handing the parent query on as data.You lets the next level of the chain join
			// against this payment query.
			data.You = parent;
		}

		/// <summary>
		/// The child collection is created on first read and then cached in the backing field. It
		/// shares this entity's connection name and connection string, so it reads from and writes
		/// to the same database.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		public EbppPaymentCollection EbppPaymentCollectionByPaymentId
		{
			get
			{
				if (_EbppPaymentCollectionByPaymentId == null)
				{
					_EbppPaymentCollectionByPaymentId = new EbppPaymentCollection();
					// Both the connection name and the connection string are copied because the
					// collection is built with its parameterless constructor and has no mandator
					// database of its own.
					_EbppPaymentCollectionByPaymentId.es.Connection.Name = es.Connection.Name;
					_EbppPaymentCollectionByPaymentId.es.Connection.ConnectionString = es.Connection.ConnectionString;
					// Registering the collection for post-save makes EntitySpaces save it after
					// this payment, so inserted children find their parent row already present.
					SetPostSave("EbppPaymentCollectionByPaymentId", _EbppPaymentCollectionByPaymentId);

					// A new payment without a key gets an empty collection. A keyed payment
					// queries its children unless lazy loading is disabled, in which case the
					// collection stays empty but still receives the foreign key.
					if (PaymentId.HasValue)
					{
						if(!es.IsLazyLoadDisabled)
						{
							_EbppPaymentCollectionByPaymentId.Query.Where(_EbppPaymentCollectionByPaymentId.Query.PaymentId == PaymentId);
							_EbppPaymentCollectionByPaymentId.Query.Load();
						}

						// Recording PaymentId in fks lets EntitySpaces stamp the parent key onto
						// children added to this collection later.
						_EbppPaymentCollectionByPaymentId.fks.Add("PaymentId", PaymentId);
					}
				}
				return _EbppPaymentCollectionByPaymentId;
			}
			set
			{
				// Only null is accepted, which drops the cached collection and unregisters it from
				// post-save, so the next read queries again. Any other value throws.
				if (value != null) throw new Exception("'value' Must be null");
				if (_EbppPaymentCollectionByPaymentId != null)
				{
					RemovePostSave("EbppPaymentCollectionByPaymentId");
					_EbppPaymentCollectionByPaymentId = null;
				}
			}
		}

		/// <summary>
		/// Backing caches for the three lazily created child collections. They stay null until the
		/// matching property is first read and go back to null when null is assigned to it.
		/// </summary>
		private EbppPaymentCollection _EbppPaymentCollectionByPaymentId;
		private Pain001CLevelCollection _Pain001CLevelCollectionByPaymentId;
		private PayPaymentCollection _PayPaymentCollectionByPaymentId;

        /// <summary>
        /// Prefetch description for Pain001CLevel children, joined on PaymentId in the same way as
        /// the EbppPayment map.
        /// </summary>
        public static esPrefetchMap Prefetch_Pain001CLevelCollectionByPaymentId
        {
            get
            {
                return new esPrefetchMap
                {
                    PrefetchDelegate = Pain001CLevelCollectionByPaymentId_Delegate,
                    PropertyName = "Pain001CLevelCollectionByPaymentId",
                    MyColumnName = "PaymentId",
                    ParentColumnName = "PaymentId",
                    IsMultiPartKey = false
                };
            }
        }

		/// <summary>
		/// Join step for Pain001CLevel prefetching. It follows the same reuse, root and alias rules
		/// as the EbppPayment delegate.
		/// </summary>
		private static void Pain001CLevelCollectionByPaymentId_Delegate(esPrefetchParameters data)
		{
			PaymentQuery parent = new PaymentQuery(data.NextAlias());
			Pain001CLevelQuery me = data.You != null ? data.You as Pain001CLevelQuery : new Pain001CLevelQuery(data.NextAlias());
			if (data.Root == null) { data.Root = me; }

			data.Root.InnerJoin(parent).On(parent.PaymentId == me.PaymentId);
			data.You = parent;
		}

		/// <summary>
		/// Lazy Pain001CLevel children of this payment, with the same creation, connection,
		/// post-save and null-only setter rules as the EbppPayment collection. DeleteCollection
		/// reads it to find the B-level rows to remove.
		/// </summary>
		[XmlIgnore]
		public Pain001CLevelCollection Pain001CLevelCollectionByPaymentId
		{
			get
			{
				if (_Pain001CLevelCollectionByPaymentId == null)
				{
					_Pain001CLevelCollectionByPaymentId = new Pain001CLevelCollection();
					_Pain001CLevelCollectionByPaymentId.es.Connection.Name = es.Connection.Name;
					_Pain001CLevelCollectionByPaymentId.es.Connection.ConnectionString = es.Connection.ConnectionString;
					SetPostSave("Pain001CLevelCollectionByPaymentId", _Pain001CLevelCollectionByPaymentId);

					if (PaymentId.HasValue)
					{
						if (!es.IsLazyLoadDisabled)
						{
							_Pain001CLevelCollectionByPaymentId.Query.Where(_Pain001CLevelCollectionByPaymentId.Query.PaymentId == PaymentId);
							_Pain001CLevelCollectionByPaymentId.Query.Load();
						}

						_Pain001CLevelCollectionByPaymentId.fks.Add("PaymentId", PaymentId);
					}
				}
				return _Pain001CLevelCollectionByPaymentId;
			}
			set
			{
				if (value != null)
					throw new Exception("'value' Must be null");
				if (_Pain001CLevelCollectionByPaymentId != null)
				{
					RemovePostSave("Pain001CLevelCollectionByPaymentId");
					_Pain001CLevelCollectionByPaymentId = null;
				}
			}
		}

		/// <summary>
		/// Prefetch description for PayPayment children, joined on PaymentId.
		/// </summary>
		public static esPrefetchMap Prefetch_PayPaymentCollectionByPaymentId
		{
			get
			{
				return new esPrefetchMap
				{
					PrefetchDelegate = PayPaymentCollectionByPaymentId_Delegate,
					PropertyName = "PayPaymentCollectionByPaymentId",
					MyColumnName = "PaymentId",
					ParentColumnName = "PaymentId",
					IsMultiPartKey = false
				};
			}
		}

		static void PayPaymentCollectionByPaymentId_Delegate(esPrefetchParameters data)
		{
			PaymentQuery parent = new PaymentQuery(data.NextAlias());
			PayPaymentQuery me = data.You != null ? data.You as PayPaymentQuery : new PayPaymentQuery(data.NextAlias());
			if (data.Root == null) {data.Root = me;}

			data.Root.InnerJoin(parent).On(parent.PaymentId == me.PaymentId);
			data.You = parent;
		}

		/// <summary>
		/// Lazy PayPayment children, created, connected and registered exactly like the other two
		/// child collections.
		/// </summary>
		[XmlIgnore]
		public PayPaymentCollection PayPaymentCollectionByPaymentId
		{
			get
			{
				if (_PayPaymentCollectionByPaymentId == null)
				{
					_PayPaymentCollectionByPaymentId = new PayPaymentCollection();
					_PayPaymentCollectionByPaymentId.es.Connection.Name = es.Connection.Name;
					_PayPaymentCollectionByPaymentId.es.Connection.ConnectionString = es.Connection.ConnectionString;
					SetPostSave("PayPaymentCollectionByPaymentId", _PayPaymentCollectionByPaymentId);

					if (PaymentId.HasValue)
					{
						if(!es.IsLazyLoadDisabled)
						{
							_PayPaymentCollectionByPaymentId.Query.Where(_PayPaymentCollectionByPaymentId.Query.PaymentId == PaymentId);
							_PayPaymentCollectionByPaymentId.Query.Load();
						}

						_PayPaymentCollectionByPaymentId.fks.Add("PaymentId", PaymentId);
					}
				}
				return _PayPaymentCollectionByPaymentId;
			}

			set
			{
				if (value != null)
					throw new Exception("'value' Must be null");

				if (_PayPaymentCollectionByPaymentId != null)
				{
					RemovePostSave("PayPaymentCollectionByPaymentId");
					_PayPaymentCollectionByPaymentId = null;
				}
			}
		}

        /// <summary>
        /// Lazily loads the account referenced by AccountId into a cached entity that uses this
        /// payment's connection. The getter returns null when AccountId is null.
        /// </summary>
        [XmlIgnore]
		public DalUserData.Account UpToAccountByAccountId
		{
			get
			{
				// This check comes before the cache check, so with lazy loading disabled the
				// getter returns null even when an account was assigned through the setter.
				if(base.es.IsLazyLoadDisabled) return null;

				if(_UpToAccountByAccountId == null && AccountId != null)
				{
					_UpToAccountByAccountId = new DalUserData.Account();
					_UpToAccountByAccountId.es.Connection.Name = base.es.Connection.Name;
					_UpToAccountByAccountId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
					// Registering the parent for pre-save makes EntitySpaces save the account
					// before this payment.
					this.SetPreSave("UpToAccountByAccountId", _UpToAccountByAccountId);

					_UpToAccountByAccountId.Query.Where(_UpToAccountByAccountId.Query.AccountId == this.AccountId);
					_UpToAccountByAccountId.Query.Load();
				}
				return _UpToAccountByAccountId;
			}
			set
			{
				// The previous pre-save registration is always removed first. Assigning a new
				// account therefore never leaves a stale parent queued for saving.
				this.RemovePreSave("UpToAccountByAccountId");

				if(value == null)
				{
					this.AccountId = null;
					this._UpToAccountByAccountId = null;
				}
				else
				{
					this.AccountId = value.AccountId;
					this._UpToAccountByAccountId = value;
					this.SetPreSave("UpToAccountByAccountId", _UpToAccountByAccountId);
				}
			}
		}

        /// <summary>
        /// Lazy parent category keyed by CategoryId. It uses the same disabled-lazy-load, caching,
        /// pre-save and setter rules as UpToAccountByAccountId, and assigning null also clears
        /// CategoryId.
        /// </summary>
        [XmlIgnore]
		public DalUserData.Category UpToCategoryByCategoryId
		{
			get
			{
				if(base.es.IsLazyLoadDisabled) return null;

				if(_UpToCategoryByCategoryId == null && CategoryId != null)
				{
					_UpToCategoryByCategoryId = new DalUserData.Category();
					_UpToCategoryByCategoryId.es.Connection.Name = base.es.Connection.Name;
					_UpToCategoryByCategoryId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
					this.SetPreSave("UpToCategoryByCategoryId", _UpToCategoryByCategoryId);

					_UpToCategoryByCategoryId.Query.Where(_UpToCategoryByCategoryId.Query.CategoryId == this.CategoryId);
					_UpToCategoryByCategoryId.Query.Load();
				}
				return _UpToCategoryByCategoryId;
			}
			set
			{
				this.RemovePreSave("UpToCategoryByCategoryId");

				if(value == null)
				{
					this.CategoryId = null;
					this._UpToCategoryByCategoryId = null;
				}
				else
				{
					this.CategoryId = value.CategoryId;
					this._UpToCategoryByCategoryId = value;
					this.SetPreSave("UpToCategoryByCategoryId", _UpToCategoryByCategoryId);
				}
			}
		}

        /// <summary>
        /// Lazy parent mandator keyed by MandatorId. ApplyPreSaveKeys reads the cached field behind
        /// this property to refresh MandatorId before a save.
        /// </summary>
        [XmlIgnore]
		public DalUserData.Mandator UpToMandatorByMandatorId
		{
			get
			{
				if(base.es.IsLazyLoadDisabled) return null;

				if(_UpToMandatorByMandatorId == null && MandatorId != null)
				{
					_UpToMandatorByMandatorId = new DalUserData.Mandator();
					_UpToMandatorByMandatorId.es.Connection.Name = base.es.Connection.Name;
					_UpToMandatorByMandatorId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
					this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);

					_UpToMandatorByMandatorId.Query.Where(_UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
					_UpToMandatorByMandatorId.Query.Load();
				}
				return _UpToMandatorByMandatorId;
			}
			set
			{
				this.RemovePreSave("UpToMandatorByMandatorId");

				if(value == null)
				{
					this.MandatorId = null;
					this._UpToMandatorByMandatorId = null;
				}
				else
				{
					this.MandatorId = value.MandatorId;
					this._UpToMandatorByMandatorId = value;
					this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
				}
			}
		}

        /// <summary>
        /// Lazy parent payment list keyed by PaymentListId, with the same caching and pre-save
        /// rules. Setting it copies the list's key into PaymentListId.
        /// </summary>
        [XmlIgnore]
		public DalUserData.PaymentList UpToPaymentListByPaymentListId
		{
			get
			{
				if(base.es.IsLazyLoadDisabled) return null;

				if(_UpToPaymentListByPaymentListId == null && PaymentListId != null)
				{
					_UpToPaymentListByPaymentListId = new DalUserData.PaymentList();
					_UpToPaymentListByPaymentListId.es.Connection.Name = base.es.Connection.Name;
					_UpToPaymentListByPaymentListId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
					this.SetPreSave("UpToPaymentListByPaymentListId", _UpToPaymentListByPaymentListId);

					_UpToPaymentListByPaymentListId.Query.Where(_UpToPaymentListByPaymentListId.Query.PaymentListId == this.PaymentListId);
					_UpToPaymentListByPaymentListId.Query.Load();
				}
				return _UpToPaymentListByPaymentListId;
			}
			set
			{
				this.RemovePreSave("UpToPaymentListByPaymentListId");

				if(value == null)
				{
					this.PaymentListId = null;
					this._UpToPaymentListByPaymentListId = null;
				}
				else
				{
					this.PaymentListId = value.PaymentListId;
					this._UpToPaymentListByPaymentListId = value;
					this.SetPreSave("UpToPaymentListByPaymentListId", _UpToPaymentListByPaymentListId);
				}
			}
		}

		#region GetCollection By Query

		/// <summary>
		/// Maps a relation name from the prefetch maps to the matching lazy property, which creates
		/// the collection if needed. An unknown name yields null.
		/// </summary>
		protected override esEntityCollectionBase CreateCollectionForPrefetch(string name)
		{
			esEntityCollectionBase coll = null;

			switch (name)
			{
				case "EbppPaymentCollectionByPaymentId":
					coll = EbppPaymentCollectionByPaymentId;
					break;
				case "Pain001CLevelCollectionByPaymentId":
					coll = Pain001CLevelCollectionByPaymentId;
					break;
				case "PayPaymentCollectionByPaymentId":
					coll = PayPaymentCollectionByPaymentId;
					break;

			}
			return coll;
		}

		#endregion

		#region GetHierarchicalProperties

		/// <summary>
		/// Lists the three child collections for hierarchical data binding. Each descriptor carries
		/// an empty prototype child entity of the matching type.
		/// </summary>
		protected override List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			return new List<esPropertyDescriptor>
			{
				new esPropertyDescriptor(this, "EbppPaymentCollectionByPaymentId", typeof(EbppPaymentCollection), new EbppPayment()),
				new esPropertyDescriptor(this, "Pain001CLevelCollectionByPaymentId", typeof(Pain001CLevelCollection), new Pain001CLevel()),
				new esPropertyDescriptor(this, "PayPaymentCollectionByPaymentId", typeof(PayPaymentCollection), new PayPayment())
			};
		}

		#endregion

		#region ApplyPreSaveKeys

		/// <summary>
		/// Runs before saving. If a mandator entity was assigned or lazily loaded, its key is
		/// copied into MandatorId unless this row is being deleted.
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
			if(!this.es.IsDeleted && _UpToMandatorByMandatorId != null)
			{
				this.MandatorId = _UpToMandatorByMandatorId.MandatorId;
			}
		}

		#endregion

		#endregion

		#region New

	    /// <summary>
	    /// Turns one imported record, given as a Hashtable of named fields, into a new payment. It
	    /// works out the dates, addresses, currency and flags, picks the payment type from the ZA
	    /// field, and delegates the actual insert to UpdatwelleTro with Guid.Empty as the id. A
	    /// missing key makes the indexer return null, and the ToString call on it throws; the catch
	    /// then turns that into Guid.Empty with the message stored.
	    /// </summary>
	    public static System.Guid AddFromHashtable(System.Guid accountId, System.Collections.Hashtable fields)
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				string strTermin = fields["TERMIN"].ToString();
				string strArchiv = fields["ARCHIV"].ToString();
				string strWaehrung = fields["WAEHRUNG"].ToString();
				
                // Empty currency values, "0" and one further literal marker value are stored as
                // "CHF".
                if (strWaehrung == "0" || strWaehrung == null || strWaehrung.Length == 0 || strWaehrung == "0ÿÿ")
				{
					strWaehrung = "CHF";
				}

                // The value "WIR" is stored as the currency code "CHW". The K branch later uses
                // "CHW" to choose the WIR variant of the domestic transfer.
                if (strWaehrung == "WIR") {
                    strWaehrung = "CHW";
                }

				// With an empty account id nothing is created, and the method falls through to
				// return Guid.Empty with no error message.
				if (accountId != System.Guid.Empty)
				{
					System.DateTime termin = DateTime.Today;
					// An eight-character TERMIN is read as four digits of year, two of month and
					// two of day. Any other length leaves the due date at today, and non-numeric
					// digits make int.Parse throw into the catch.
					if (strTermin.Length == 8)
					{
						termin = new DateTime(int.Parse(strTermin.Substring(0, 4)), int.Parse(strTermin.Substring(4, 2)), int.Parse(strTermin.Substring(6, 2)));
					}

					DateTime? archiv = null;
					// ARCHIV uses the same eight-character layout. If it is empty and the due date
					// lies before the year 2000, the payment is stored as archived on its due
					// date. Otherwise it stays unarchived.
					if (strArchiv.Length == 8)
					{
						archiv = new DateTime(int.Parse(strArchiv.Substring(0, 4)), int.Parse(strArchiv.Substring(4, 2)), int.Parse(strArchiv.Substring(6, 2)));
					}
					else if (strArchiv.Length == 0 && termin.Year < 2000)
					{
						archiv = termin;
					}

					// Each ZA branch builds its own flag set from this starting value before
					// calling UpdatwelleTro.
					PaymentFlag flags = PaymentFlag.None;

					UnstructuredAddress benAddress = GetBeneficiaryAddress(fields);
					UnstructuredAddress bankAddress = GetBankAddress(fields);

					// ref_text, ref_art and book_id become the fibuName, fibuPeriodeId and
					// fibuBookingId arguments of UpdatwelleTro, which stores them as CMFibuName,
					// CMPeriodeId and CMBookingId.
					int ref_art = 0;
					int book_id = 0;
					string ref_text = fields["RESSTR1"].ToString();
					if ((ref_text != string.Empty) && (fields["BOOKID"].ToString() != "0"))
					{
						int.TryParse(fields["RESNUM1"].ToString(), out ref_art);
						// The numbers are parsed only when RESSTR1 is non-empty and BOOKID is not
						// "0". An unparsable or zero RESNUM1 becomes 2. Otherwise both numbers
						// stay 0 while the RESSTR1 text is still passed on.
						if (ref_art == 0) {
							ref_art = 2;
						}
						
						int.TryParse(fields["BOOKID"].ToString(), out book_id);
						ref_text = fields["RESSTR1"].ToString();
					}
					// ZA "B" creates an IntraTransfer. The target account is formatted with
					// ESRFunc.TransferFormatTN and REFNUM is passed as the communication
					// reference.
					if (fields["ZA"].ToString() == "B")
					{
						return UpdatwelleTro(Guid.Empty, Constants.PaymentType.IntraTransfer, accountId, null, termin, archiv,
                             fields["BUCHUNG"].ToString(), fields["BETRAG"].ToString(),
                             benAddress, ESRFunc.TransferFormatTN(fields["ENDKONTO"].ToString()), string.Empty, string.Empty, strWaehrung,
						     bankAddress, string.Empty, string.Empty, PaymentFlag.None,
						     string.Empty, string.Empty, false, fields["REFNUM"].ToString(), ref_text, ref_art, book_id);
					}
					else if (fields["ZA"].ToString() == "G" || fields["ZA"].ToString() == "R")
					{
						// ZA "G" and "R" create an IsrPayment. FeeAGB is set when SALAER is "T",
						// and the bank account is formatted with TransferFormatTN and passed in
						// the strFedwire position.
						flags = fields["SALAER"].ToString() == "T" ? PaymentFlag.FeeAGB : PaymentFlag.None;
						return UpdatwelleTro(Guid.Empty, Constants.PaymentType.IsrPayment, accountId, null, termin, archiv,
                             fields["BUCHUNG"].ToString(), fields["BETRAG"].ToString(),
                             benAddress, fields["ENDKONTO"].ToString(), fields["ANBC"].ToString(), fields["GRUND"].ToString(), strWaehrung,
						     bankAddress, string.Empty, ESRFunc.TransferFormatTN(fields["BANKKONTO"].ToString()), flags,
						     string.Empty, string.Empty, false, string.Empty, ref_text, ref_art, book_id);
					}
					else if (fields["ZA"].ToString() == "K")
					{
						// ZA "K" with AUSLAND "F" becomes a domestic transfer, or its WIR variant
						// when the currency is "CHW". Other K records become a Euro, SEPA or
						// foreign payment depending on the debit account type and BANKSWIFT.
						if (fields["AUSLAND"].ToString() == "F")
						{
							flags |= fields["SALAER"].ToString() == "T" ? PaymentFlag.FeeAGB : PaymentFlag.None;
							Constants.PaymentType type = Constants.PaymentType.IntraCountryTransfer;
							if (strWaehrung == "CHW") {
                                type = Constants.PaymentType.IntraCountryTransferWIR;
                            }
							return UpdatwelleTro(Guid.Empty, type, accountId, null, termin, archiv,
                                 fields["BUCHUNG"].ToString(), fields["BETRAG"].ToString(),
                                benAddress, IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()), fields["ANBC"].ToString(), fields["GRUND"].ToString(), strWaehrung,
							     bankAddress, string.Empty, string.Empty, flags,
							     string.Empty, string.Empty, false, string.Empty, ref_text, ref_art, book_id);
						}
						else if (Account.GetTypeFromID(accountId) == DebitAccountType.EuroAccount)
						{
							// A K record from a Euro account becomes SEPA when BANKSWIFT is
							// filled. That case replaces the flags with SepaUse alone. Without a
							// BANKSWIFT value, the SWIFT and SALAER fields add SwiftFees and
							// PaymentInEuro.
							Constants.PaymentType type = Constants.PaymentType.EuroPayment;
							if (fields["BANKSWIFT"].ToString().Length > 0)
							{
								type = Constants.PaymentType.SepaPayment;
								flags = PaymentFlag.SepaUse;
							}
							else
							{
								flags |= fields["SWIFT"].ToString() == "F" ? PaymentFlag.SwiftFees : PaymentFlag.None;
								flags |= fields["SALAER"].ToString() == "T" ? PaymentFlag.PaymentInEuro : PaymentFlag.None;
							}
							return UpdatwelleTro(Guid.Empty, type, accountId, null, termin, archiv,
                                 fields["BUCHUNG"].ToString(), fields["BETRAG"].ToString(),
                                 benAddress, IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()), string.Empty, fields["GRUND"].ToString(), strWaehrung,
						         bankAddress, fields["BANKSWIFT"].ToString(), fields["BANKKONTO"].ToString(), flags,
						         string.Empty, fields["LAND"].ToString(), true, string.Empty, ref_text, ref_art, book_id);
						}
                        else
						{
							// In the foreign-payment case, the first seven characters of INSTRUKT
							// select who bears the charges: "CHG/BEN" means the recipient,
							// "CHG/OUR" means SwiftFees, and anything else means the debitor.
							string instruction = fields["INSTRUKT"].ToString();
							// A value shorter than seven characters sets no charge flag at all.
							if (instruction.Length >= 7)
							{
								if (instruction.Substring(0, 7) == "CHG/BEN") {
									flags |= PaymentFlag.CostOrderByRecipient;
                                }
								else if (instruction.Substring(0, 7) == "CHG/OUR") {
									flags |= PaymentFlag.SwiftFees;
                                }
								else {
									flags |= PaymentFlag.CostOrderByDebitor;
                                }
							}
							// Only the text after the first 30 characters is kept as the bank
							// instruction. A 40-character INSTRUKT leaves its last 10 characters,
							// while a value of 30 characters or fewer leaves an empty string.
							if (instruction.Length > 30) {
								instruction = instruction.Substring(30, instruction.Length - 30);
                            }
							else {
								instruction = string.Empty;
                            }

							return UpdatwelleTro(Guid.Empty, Constants.PaymentType.ForeignPayment, accountId, null, termin, archiv,
                                 fields["BUCHUNG"].ToString(), fields["BETRAG"].ToString(),
                                 benAddress, IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()), string.Empty, fields["GRUND"].ToString(), strWaehrung,
						         bankAddress, fields["BANKSWIFT"].ToString(), fields["BANKKONTO"].ToString(), flags,
						         instruction, string.Empty, true, string.Empty, ref_text, ref_art, book_id);
						}
					}
					else if (fields["ZA"].ToString() == "Z")
					{
						// ZA "Z" creates a TaxInvoice without a beneficiary account. AddVatTax is
						// set when SALAER is "T".
						flags |= fields["SALAER"].ToString() == "T" ? PaymentFlag.AddVatTax : PaymentFlag.None;
						return UpdatwelleTro(Guid.Empty, Constants.PaymentType.TaxInvoice, accountId, null, termin, archiv,
                             fields["BUCHUNG"].ToString(), fields["BETRAG"].ToString(),
                             benAddress, string.Empty, string.Empty, fields["GRUND"].ToString(), strWaehrung,
						     bankAddress, string.Empty, string.Empty, flags,
						     string.Empty, string.Empty, false, string.Empty, ref_text, ref_art, book_id);
					}
					else if (fields["ZA"].ToString() == "I")
					{
						// ZA "I" works from the IBAN-formatted target account. Its charge flag
						// comes from INSTRUKT: "0" gives SwiftFees, "1" gives
						// CostOrderByRecipient, and any other value gives CostOrderByDebitor.
						string sIBAN = IBANFunc.TransferFormat(fields["ENDKONTO"].ToString());
						                        
                        // When SWIFT is "T", BANKADDR1 is used in place of a bank field. For a
                        // Euro account it replaces BANKKONTO in the strFedwire position, and for a
                        // foreign payment it fills the BIC position.
                        bool ccyOrder = fields["SWIFT"].ToString() == "T";
						
                        // Add Cost Order Flag
						flags = PaymentFlag.None;
						if (fields["INSTRUKT"].ToString() == "0")
						{
							flags |= PaymentFlag.SwiftFees;
						}
						else if (fields["INSTRUKT"].ToString() == "1")
						{
							flags |= PaymentFlag.CostOrderByRecipient;
						}
						else
						{
							flags |= PaymentFlag.CostOrderByDebitor;
						}
						// Add CCY Flag
						if (fields["SALAER"].ToString() == "T")
						{
							flags |= PaymentFlag.PaymentInEuro;
						}

						// The debit account's type decides between EuroPayment and ForeignPayment
						// for ZA "I", the same way it does in the K branch.
						if (Account.GetTypeFromID(accountId) == DebitAccountType.EuroAccount)
						{
							// The country is the first two characters of the formatted IBAN, which
							// is the IBAN country code. A target account shorter than two
							// characters makes Substring throw into the catch.
							return UpdatwelleTro(Guid.Empty, Constants.PaymentType.EuroPayment, accountId, null, termin, archiv,
                                 fields["BUCHUNG"].ToString(), fields["BETRAG"].ToString(),
                                 benAddress, IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()), string.Empty, fields["GRUND"].ToString(), strWaehrung,
						         bankAddress, string.Empty, ccyOrder ? fields["BANKADDR1"].ToString() : fields["BANKKONTO"].ToString(), flags,
						         string.Empty, sIBAN.Substring(0, 2), true, string.Empty, ref_text, ref_art, book_id);
						}
                        else
						{
							return UpdatwelleTro(Guid.Empty, Constants.PaymentType.ForeignPayment, accountId, null, termin, archiv,
                                 fields["BUCHUNG"].ToString(), fields["BETRAG"].ToString(),
                                 benAddress, IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()), string.Empty, fields["GRUND"].ToString(), strWaehrung,
						         bankAddress, ccyOrder ? fields["BANKADDR1"].ToString() : string.Empty, fields["BANKKONTO"].ToString(), flags,
						         string.Empty, string.Empty, true, string.Empty, ref_text, ref_art, book_id);
						}
					}
					else if (fields["ZA"].ToString() == "P")
					{
						// ZA "P" creates a NationalPayment with SwiftFees and PaymentInEuro taken
						// from the SWIFT and SALAER fields, or the PrwelletroMask type when
						// ENDKONTO is empty.
						flags |= fields["SWIFT"].ToString() == "F" ? PaymentFlag.SwiftFees : PaymentFlag.None;
						flags |= fields["SALAER"].ToString() == "T" ? PaymentFlag.PaymentInEuro : PaymentFlag.None;
						Constants.PaymentType type = Constants.PaymentType.NationalPayment;
						// An empty ENDKONTO turns the payment into the PrwelletroMask type.
						if (fields["ENDKONTO"].ToString().Length == 0) {
							type = Constants.PaymentType.PrwelletroMask;
                        }
						return UpdatwelleTro(Guid.Empty, type, accountId, null, termin, archiv,
                             fields["BUCHUNG"].ToString(), fields["BETRAG"].ToString(),
                             benAddress, IBANFunc.TransferFormat(fields["ENDKONTO"].ToString()), string.Empty, fields["GRUND"].ToString(), strWaehrung,
						     bankAddress, fields["BANKSWIFT"].ToString(), fields["BANKKONTO"].ToString(), flags,
						     string.Empty, fields["LAND"].ToString(), true, string.Empty, ref_text, ref_art, book_id);
					}
					else if (fields["ZA"].ToString() == "W")
					{
						// ZA "W" creates an IsrPaymentWIR with the currency fixed to "CHW",
						// whatever WAEHRUNG contained.
						return UpdatwelleTro(Guid.Empty, Constants.PaymentType.IsrPaymentWIR, accountId, null, termin, archiv,
                             fields["BUCHUNG"].ToString(), fields["BETRAG"].ToString(),
                             benAddress, ESRFunc.TransferFormatTN(fields["ENDKONTO"].ToString()), string.Empty, string.Empty, "CHW",
						     bankAddress, string.Empty, string.Empty, PaymentFlag.None,
						     string.Empty, string.Empty, false, fields["REFNUM"].ToString(), ref_text, ref_art, book_id);
					}
				}
				// This line is reached for an empty account id or for any ZA value that matches no
				// branch. Both cases return Guid.Empty without setting an error message.
				return Guid.Empty;
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return Guid.Empty;
			}
		}

		/// <summary>
		/// Builds the beneficiary address from the ENDADDR lines and postal code plus town. If both
		/// postal parts are empty, the trimmed zipCity is an empty string.
		/// </summary>
		private static UnstructuredAddress GetBeneficiaryAddress(Hashtable fields)
		{
			string zipCity = string.Format("{0} {1}", fields["ENDPLZ"].ToString(), fields["ENDORT"].ToString()).Trim();
			string addr1 = fields["ENDADDR1"].ToString();
			string addr2 = fields["ENDADDR2"].ToString();
			string addr3 = fields["ENDADDR3"].ToString();
			// StackAdresse receives all four parts by reference, so it can rearrange them before
			// the parser splits them into address lines.
			Utilities.StackAdresse(ref addr1, ref addr2, ref addr3, ref zipCity);
			UnstructuredAddress output = UnstructuredAddressParser.Parse(addr1, addr2, addr3, zipCity);

			// An address with no lines is returned as null, so UpdatwelleTro leaves the stored
			// address untouched.
			if (output.LineCount() == 0)
			{
				return null;
			}
			return output;
		}

		/// <summary>
		/// Same construction as the beneficiary address, using the BANK fields. An address with no
		/// lines is again returned as null.
		/// </summary>
		private static UnstructuredAddress GetBankAddress(Hashtable fields)
		{
			string zipCity = string.Format("{0} {1}", fields["BANKPLZ"].ToString(), fields["BANKORT"].ToString()).Trim();
			string addr1 = fields["BANKADDR1"].ToString();
			string addr2 = fields["BANKADDR2"].ToString();
			string addr3 = fields["BANKADDR3"].ToString();
			Utilities.StackAdresse(ref addr1, ref addr2, ref addr3, ref zipCity);
			UnstructuredAddress output = UnstructuredAddressParser.Parse(addr1, addr2, addr3, zipCity);

			if (output.LineCount() == 0)
			{
				return null;
			}
			return output;
		}

		/// <summary>
		/// Assigns an existing payment to a payment list. An empty pId returns Guid.Empty without a
		/// message, and an unknown pId sets Strings.String1. An empty plId leaves the row unchanged
		/// but still returns its id.
		/// </summary>
		public static System.Guid UpdatwelleTroListId(System.Guid pId, System.Guid plId)
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				Payment Payments = new Payment(KindOfDB.AccessPerMandator, DbOpenMode.ReadWrite);

				if (pId == Guid.Empty)
				{
					return (Guid.Empty);
				}
				else if (!Payments.LoadByPrimaryKey(pId))
				{
					UserContext.Instance.LastErrorMessage = Strings.String1;
					return (Guid.Empty);
				}
				if (plId != Guid.Empty)
				{
					Payments.PaymentListId = plId;
					// The save goes through the retry-aware override. On success the method
					// returns the payment's own key, not the list key.
					Payments.Save();
				}
				return (Payments.PaymentId.Value);
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return (Guid.Empty);
			}
		}

        /// <summary>
        /// Creates a payment when paymentId is Guid.Empty, or otherwise overwrites an existing one.
        /// It sets every column from the arguments and saves through the retry-aware Save. It
        /// returns the payment's key, or Guid.Empty when the key is unknown (with Strings.String1
        /// as the message) or when any step throws.
        /// </summary>
        public static System.Guid UpdatwelleTro(Guid paymentId, Constants.PaymentType paymentType, Guid lDSNLastkonto, Guid? categoryId, DateTime dtTermin, DateTime? dtArchiv,
						                        string strBuchungstext, string strBetrag, AddressBase beneficiaryAddress, string strBankkonto, string strBC, string strMessage, string strWaehrung,
                                                AddressBase bankAddress, string strBIC, string strFedwire, PaymentFlag flags,
                                                string strInstructions, string strCountry, bool bAbroad, string comReference, string fibuName, int fibuPeriodeId, int fibuBookingId, string qrCode = "", int qrManuallyCreated = 0)
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				Payment Payments = new Payment(KindOfDB.AccessPerMandator, DbOpenMode.ReadWrite);
				
				if (paymentId == Guid.Empty)
				{
					Payments.AddNew();
				}
				else if (!Payments.LoadByPrimaryKey(paymentId))
				{
					UserContext.Instance.LastErrorMessage = Strings.String1;
					return (Guid.Empty);
				}

				Payments.AccountId = lDSNLastkonto;
				Payments.CategoryId = categoryId;
				Payments.PaymentType = (System.Int16)paymentType;
				Payments.DueDate = dtTermin;
				Payments.Archived = dtArchiv;

				// Dots in the amount are turned into the current culture's decimal separator
				// before Convert.ToDecimal uses that same culture. Under a comma culture, "12.50"
				// becomes "12,50" and parses to 12.50. Under a dot culture the text is unchanged.
				strBetrag = strBetrag.Replace(".", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
				Payments.Amount = Convert.ToDecimal(strBetrag);

				Payments.Bookingtext = strBuchungstext;

				// A null address leaves the stored beneficiary address as it is. This is how
				// AddFromHashtable avoids overwriting it with an empty one.
				if (beneficiaryAddress != null)
				{
					Payments.SetBeneficiaryAddress(beneficiaryAddress);
				}
				Payments.BenAccount = strBankkonto;

				// A BC value that is empty, non-numeric or 0 is stored as null, not as 0.
				int tempBC = 0;
				int.TryParse(strBC, out tempBC);
				Payments.BankBC = tempBC == 0 ? (int?)null : tempBC;
				
				Payments.Message = strMessage;
				Payments.Currency = strWaehrung;
				Payments.Abroad = bAbroad;
				Payments.Country = strCountry;
                Payments.Flag = (int)flags;

				if (bankAddress != null)
				{
					Payments.SetBankAddress(bankAddress);
				}
				Payments.BankBIC = strBIC;
				Payments.BankAccount = strFedwire;
				Payments.BankInstruction = strInstructions;

				Payments.ComReference = comReference;
				Payments.CMFibuName = fibuName;
				Payments.CMPeriodeId = fibuPeriodeId;
				Payments.CMBookingId = fibuBookingId;

				// Clearing both visum slots means any edit made through this method removes
				// existing signatures, so the payment has to be signed again.
				Payments.VisumUser1 = null;
                Payments.VisumUser2 = null;

				// A blank QR code keeps whatever QRCode value is already on the row.
				if(!string.IsNullOrWhiteSpace(qrCode))
				{
					Payments.QRCode = qrCode;
					
				}
				// Only values 0 to 2 are written. Any other number leaves QRManuallyCreated
				// unchanged. The default argument of 0 therefore resets it on every call that does
				// not pass it.
				if (qrManuallyCreated >= 0 && qrManuallyCreated < 3)
				{
					Payments.QRManuallyCreated = qrManuallyCreated;
				}
				Payments.Save();
				return (Payments.PaymentId.Value);
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return (Guid.Empty);
			}
		}

		/// <summary>
		/// Sets or clears only the SELLAZAStatusFlag of an existing payment. Passing null removes
		/// the status. It returns Guid.Empty with Strings.String1 as the message when the key is
		/// unknown.
		/// </summary>
		public static System.Guid UpdatwelleTro(Guid paymentId, int? sellazaStatusFlag)
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				Payment Payments = new Payment(KindOfDB.AccessPerMandator, DbOpenMode.ReadWrite);
				
				if (!Payments.LoadByPrimaryKey(paymentId))
				{
					UserContext.Instance.LastErrorMessage = Strings.String1;
					return (Guid.Empty);
				}
				Payments.SELLAZAStatusFlag = sellazaStatusFlag;
				Payments.Save();
				return (Payments.PaymentId.Value);
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return (Guid.Empty);
			}
		}

        /// <summary>
        /// Creates a new payment from a payment-list item. The amount, due date, texts and
        /// accounting fields come from the arguments, and the beneficiary, bank, flags, currency
        /// and QR data come from the item. It returns the new key, or Guid.Empty after storing and
        /// logging the exception message.
        /// </summary>
        public static System.Guid AddPaymentFromPaymentList(VWPaymentListItem pli, string amount, DateTime dueDate, string comReference, string booktext, string message, string fibuName, int periodeId, int bookingId)
		{
			UserContext.Instance.LastErrorMessage = "";
			try
			{
				// Unlike UpdatwelleTro, the amount text is converted with the current culture
				// exactly as given, with no dot replacement.
				Payment Payments = new Payment(KindOfDB.AccessPerMandator, DbOpenMode.ReadWrite)
                                        {
                                            AccountId = pli.AccountId,
                                            CategoryId = pli.CategoryId,
                                            PaymentListId = pli.PaymentListId,
                                            PaymentType = pli.PaymentType,
                                            DueDate = dueDate,
                                            Archived = null,
                                            Amount = Convert.ToDecimal(amount)
                                        };
				// Called after the initializer only to assign the new PaymentId. The columns set
				// in the initializer stay in place.
				Payments.AddNew();

                Payments.BenAccount = pli.BenAccount;

				Payments.SetBeneficiaryAddress(pli.GetBeneficiaryAddress());

                Payments.BankAccount = pli.BankAccount;
				Payments.BankBIC = pli.BankBIC;
                Payments.BankBC = pli.BankBC;

                Payments.SetBankAddress(pli.GetBankAddress());
                Payments.BankInstruction = pli.BankInstruction;
					
				Payments.Bookingtext = booktext;

				// A communication reference is stored only for IntraTransfer and IsrPaymentWIR.
				// For every other type, ComReference stays unset on the new row.
				if (Payments.PaymentType == (int)Constants.PaymentType.IntraTransfer 
                    || Payments.PaymentType == (int)Constants.PaymentType.IsrPaymentWIR)
				{
                    //ComReference is already transfer formatted
                    Payments.ComReference = ESRFunc.TransferFormatRN(Payments.BenAccount, comReference);
				}

				// For the three Swiss QR types, the item's QR code is parsed and rewritten. The
				// reference is replaced when a non-empty, differing comReference is given, with
				// its spaces removed, and the amount is set from Payments.Amount.
				if (Payments.PaymentType == (int)Constants.PaymentType.SwissQrCodeIsrPayment
					|| Payments.PaymentType == (int)Constants.PaymentType.SwissQrCodeIsrDebit
					|| Payments.PaymentType == (int)Constants.PaymentType.SwissQrCodeIsrCredit)
				{
					//QR-Code contains initial comReference, has to be replaced with the new comReference
					
					var swissQRCode = SwissQRCode.SwissQRCode.Parse(pli.QRCode);
                    // Necessary to verify that the user hasn't changed the reference with "Schalteroperation"
                    if (!string.IsNullOrEmpty(comReference) && swissQRCode.PaymentReference.Reference != comReference)
                    {
                        swissQRCode.PaymentReference.Reference = comReference.Replace(" ", "");  
                    }
					// The QR amount is taken from the amount argument, so the QR code matches
					// Payments.Amount.
					swissQRCode.PaymentInformation.Amount = ZalroRix.Shared.Core.Utilities.ConvertAmountToString((double?)Payments.Amount);
					// The rewritten QR string is written back onto the caller's list item, and
					// that same string is copied into Payments.QRCode further down.
					pli.QRCode = swissQRCode.StringValue;
				}

				Payments.Message = message;
				Payments.Abroad = pli.Abroad;
				Payments.Currency = pli.Currency;
				Payments.Country = pli.Country;
				Payments.Flag = pli.Flag;

				Payments.CMFibuName = fibuName;
                Payments.CMPeriodeId = periodeId;
                Payments.CMBookingId = bookingId;

                Payments.QRCode = pli.QRCode;
                Payments.QRManuallyCreated = pli.QRManuallyCreated;

				Payments.Save();

                return (Payments.PaymentId.Value);
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return (Guid.Empty);
			}
		}

	    /// <summary>
	    /// Runs a text UPDATE on the entity's destination table that sets PayDueDate and
	    /// PayTechBankName to NULL through parameters. It returns the row count from
	    /// ExecuteNonQuery, or -1 when any exception occurs. That exception is neither logged nor
	    /// stored in LastErrorMessage.
	    /// </summary>
	    public static int PreparwelleTrosForTransfer()
		{
			string strSQL = string.Empty;
			Payment payment = new Payment(KindOfDB.AccessPerMandator);
			esParameters esParms = new esParameters();

			esParms.Add("PayDueDate", DBNull.Value);
			esParms.Add("PayTechBankName", DBNull.Value);

			strSQL = string.Format("UPDATE [{0}] ", payment.es.Destination);
			strSQL += "SET [PayDueDate] =  @PayDueDate, ";
			strSQL += "[PayTechBankName] =  @PayTechBankName ";

			try
			{
				return payment.ExecuteNonQuery(esQueryType.Text, strSQL, esParms);
			}
			catch
			{
				return -1;
			}
		}

		#endregion

		#region Get Collections

		/// <summary>
		/// Loads a payment by key with the default open mode and returns null when it does not
		/// exist. There is no catch, so database errors reach the caller.
		/// </summary>
		public static Payment Get(System.Guid paymentId)
		{
			Payment payment = new Payment(KindOfDB.AccessPerMandator);
			if(!payment.LoadByPrimaryKey(paymentId))
				payment = null;

			return payment;
		}

		/// <summary>
		/// Loads every payment row visible through the per-mandator connection.
		/// </summary>
		public static PaymentCollection GetPaymentCollection()
		{
			PaymentCollection collPayments = new PaymentCollection(KindOfDB.AccessPerMandator);
			collPayments.LoadAll();

			return (collPayments);	
		}

		/// <summary>
		/// Builds a filter for payments that carry a SELLAZAStatusFlag, then loads through LoadAll.
		/// </summary>
		public static PaymentCollection GetPaymentCollectionWithPain002Status()
		{
			PaymentCollection collPayments = new PaymentCollection(KindOfDB.AccessPerMandator);
			collPayments.Query.Where(collPayments.Query.SELLAZAStatusFlag.IsNotNull());
			collPayments.LoadAll();
			return (collPayments);
		}

		/// <summary>
		/// Builds filters for archived payments of one mandator whose status equals painStatus.
		/// Successive Where calls are combined with AND.
		/// </summary>
		public static PaymentCollection GetPaymentCollectionWithPain002Status(int painStatus, bool wherePainStatusNull, int mandatorId)
		{
			PaymentCollection collPayments = new PaymentCollection(KindOfDB.AccessPerMandator);

			collPayments.Query.Where(collPayments.Query.Archived.IsNotNull());
			collPayments.Query.Where(collPayments.Query.MandatorId.Equal(mandatorId));
			if (wherePainStatusNull)
			{
				// With wherePainStatusNull set, payments that have no status at all also match,
				// through an OR inside that one condition.
				collPayments.Query.Where(collPayments.Query.Or(collPayments.Query.SELLAZAStatusFlag.Equal(painStatus), collPayments.Query.SELLAZAStatusFlag.IsNull()));
			}
			else
			{
				collPayments.Query.Where(collPayments.Query.SELLAZAStatusFlag.Equal(painStatus));
			}
			collPayments.LoadAll();
			return (collPayments);
		}

		/// <summary>
		/// Archives today, with the given status, every payment that VWPayPayment returns for the
		/// clearing number. It returns true only after a save. It returns false when nothing
		/// matched, when none of the ids loaded, or when an exception occurs, which is then logged.
		/// </summary>
		public static bool SendPaymentsToArchive(string valnerelClearingNo, int? status)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;
			try
			{
				VWPayPaymentCollection payments = VWPayPayment.GetPaymentsForBank(valnerelClearingNo);

			    if (payments != null && payments.Any(p => p.PaymentId != null))
			    {
			        // View rows without a PaymentId are dropped, and the remaining ids are loaded
			        // for writing in one query.
			        PaymentCollection paymentsToUpdate = GetCollectionFromGuidArray(payments.Where(p => p.PaymentId != null).Select(p => p.PaymentId.Value).ToList().ToArray(), DbOpenMode.ReadWrite);
			        if (paymentsToUpdate != null && paymentsToUpdate.Any())
			        {
			            foreach (Payment p in paymentsToUpdate)
			            {
							p.Archived = DateTime.Today;
							p.SELLAZAStatusFlag = status;
			            }
                        // Speichern der Datensätze in einem Rutsch
			            paymentsToUpdate.Save();
			            return true;
			        }
			    }
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
			}
			return false;
		}

		/// <summary>
		/// Loads payments whose key is in the given array, using the string form from ToStrings for
		/// the IN filter. It returns null when ToStrings yields null or when no row is found, so
		/// callers treat null as nothing found.
		/// </summary>
		private static PaymentCollection GetCollectionFromGuidArray(Guid[] guids, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
            var stringGuids = guids.ToStrings();

		    if (stringGuids != null)
			{
				PaymentCollection collPayments = new PaymentCollection(KindOfDB.AccessPerMandator, dbOpenMode);
				collPayments.Query.Where(collPayments.Query.PaymentId.In(stringGuids));
			    if (collPayments.Query.Load())
			    {
			        return collPayments;
			    }
			}
			return null;
		}

        /// <summary>
        /// Convenience overload that archives or reactivates without the status-correction step.
        /// </summary>
        public static bool ArchiveOrReactivatwelleTros(System.DateTime dateTime, Guid[] DSNs, bool copy)
		{
			return ArchiveOrReactivatwelleTros(dateTime, DSNs, copy, null, null);
		}

		/// <summary>
		/// Archives, reactivates or copies the payments with the given ids. If dateTime is
		/// DateTime.MinValue, the payments are reactivated. Any other value becomes the Archived
		/// date. With copy set, new rows are created and the originals are left unchanged, apart
		/// from the optional status step. Without copy, the loaded rows themselves are changed and
		/// saved together.
		/// </summary>
		public static bool ArchiveOrReactivatwelleTros(System.DateTime dateTime, Guid[] DSNs, bool copy, int? remainigStatus, int? errorStatus)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;
			try
			{
				if (copy)
				{
					// Everything in the copy path runs inside one EntitySpaces transaction scope.
					// An exception leaves the scope without Complete, so the work is not committed
					// and the catch returns false.
					using (esTransactionScope transaction = new esTransactionScope())
					{
					    // Before copying, each original whose status equals errorStatus is moved
					    // to remainigStatus and saved, and a Pain002Status history entry is added.
					    // When errorStatus is null, only originals with no status match.
					    if (remainigStatus != null)
					    {
					        foreach (Guid dsn in DSNs)
					        {
					            Payment payment = new Payment(KindOfDB.AccessPerMandator, DbOpenMode.ReadWrite);
					            if (payment.LoadByPrimaryKey(dsn))
					            {
                                    if (payment.SELLAZAStatusFlag == errorStatus)
                                    {
										payment.SELLAZAStatusFlag = remainigStatus.Value;
										payment.Save();
                                        if (remainigStatus != null)
                                        {
                                            Pain002Status.Add(KindOfDB.AccessPerMandator, payment.PaymentId.Value, remainigStatus);
                                        }
                                    }
					            }
					        }
					    }
						// Each original is read in the default mode and copied into a new entity
						// with a fresh key. Ids that do not load are skipped without notice.
						foreach (Guid dsn in DSNs)
						{
							Payment payment = new Payment(KindOfDB.AccessPerMandator);
							Payment newPayment = new Payment(KindOfDB.AccessPerMandator, DbOpenMode.ReadWrite);

							if (payment.LoadByPrimaryKey(dsn))
							{
								newPayment.AddNew();
							    DalDBManager.CopyValues(payment, newPayment);
								newPayment.PaymentId = System.Guid.NewGuid();

								// A reactivated copy is due today at the earliest: a copy due in
								// the past moves to today, and one due later keeps its date. It
								// loses its archive date, signatures and status, and its obsolete
								// address fields are cleared when required.
								if (dateTime == System.DateTime.MinValue)
								{
									if (newPayment.DueDate < System.DateTime.Today)
									{
										newPayment.DueDate = System.DateTime.Today;
									}
									newPayment.Archived = null;
									newPayment.VisumUser1 = null;
									newPayment.VisumUser2 = null;
									newPayment.SELLAZAStatusFlag = null;
									AddressManager.ClearAllObsolteAddressFieldsIfRequired(newPayment);
								}
								else
								{
									newPayment.Archived = dateTime;
								}
								// Every copy starts with its accounting reference reset to 0, an
								// empty name and period 0, whether it was archived or reactivated.
								newPayment.CMBookingId = 0;
								newPayment.CMFibuName = string.Empty;
								newPayment.CMPeriodeId = 0;
								newPayment.Save();
							}
						}
						// The scope commits only here, after all status changes and copies have
						// been saved.
						transaction.Complete();
						return true;
					}
				}
                // The in-place path uses the same MinValue rule as the copy path, but it keeps the
                // accounting fields and does not touch address fields. All changes are saved in
                // one collection save.
                PaymentCollection collPayments = GetCollectionFromGuidArray(DSNs, DbOpenMode.ReadWrite);
                if (collPayments != null)
                {
					foreach (Payment payment in collPayments)
					{
						if (dateTime == System.DateTime.MinValue)
						{
							if (payment.DueDate < System.DateTime.Today)
							{
								payment.DueDate = System.DateTime.Today;
							}
							payment.Archived = null;
							payment.VisumUser1 = null;
							payment.VisumUser2 = null;
							payment.SELLAZAStatusFlag = null;
						}
						else
						{
							payment.Archived = dateTime;
						}
					}
					collPayments.Save();
					collPayments.Dispose();
				}

				// True is returned even when none of the ids loaded, because a null collection is
				// simply skipped.
				return true;
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return false;
			}
		}

		/// <summary>
		/// Convenience overload that discards the three counts and reports only whether any payment
		/// carries a signature.
		/// </summary>
		public static bool ArrayContainsAnySignedPayment(Guid[] DSNs)
		{
			int fullSigned;
			int signed;
			int selfsigned;
			return ArrayContainsAnySignedPayment(DSNs, out fullSigned, out signed, out selfsigned);
		}

		/// <summary>
		/// Sorts the given payments by signature state. Two visums count as fully signed. One visum
		/// counts as selfsigned when it belongs to the current user and as signed otherwise, and
		/// payments without a visum are not counted. For payments signed by two users, by the
		/// current user alone and by nobody, the counts are 1, 0 and 1, and the result is true.
		/// </summary>
		public static bool ArrayContainsAnySignedPayment(Guid[] DSNs, out int fullSigned, out int signed, out int selfsigned)
		{
			signed = selfsigned = fullSigned = 0;
			PaymentCollection collPayments = GetCollectionFromGuidArray(DSNs);
			if (collPayments != null)
			{
				foreach (Payment payment in collPayments)
				{
					int count = CountVisum(payment);
					if (count == 2)
					{
						fullSigned++;
						continue;
					}
					if (count == 1)
					{
						if (GetVisum(payment, UserContext.Instance.UserId))
						{
							selfsigned++;
							continue;
						}
						signed++;
					}
				}
			}
			return fullSigned + signed + selfsigned > 0;
		}

		public static void SignAllPayments(Guid[] DSNs)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;
			try
			{
                Utilities.LogDebug("Entering SignAllPayments", string.Format("DSNs length: {0}", DSNs.GetLength(0).ToString()));
				PaymentCollection collPayments = GetCollectionFromGuidArray(DSNs, DbOpenMode.ReadWrite);
			    if (collPayments != null)
			    {
			        // The SingleSignature permission, checked with a null argument, lets the
			        // current user release any payment alone. PaymentsInternal grants the same
			        // only for Debit payments. PaymentsSign allows a collective signature.
			        Boolean permissionDebitRelease = MandatorUserPermission.PermissionGranted(ComponentPermission.SingleSignature, null);
			        Boolean permissionPaymentReleaseSingle = MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentsInternal);
			        Boolean permissionPaymentReleaseCollective = MandatorUserPermission.PermissionGranted(ComponentPermission.PaymentsSign);

			        Utilities.LogDebug("SignAllPayments: Records found to be signed", string.Empty);
			        foreach (Payment payment in collPayments)
			        {
			            Utilities.LogDebug("SignAllPayments: Record found:", payment.PaymentId.Value.ToString());
			            // A sole releaser fills both visum slots with the same user id, so
			            // CountVisum reports the payment as fully signed at once.
			            if (permissionDebitRelease || (payment.PaymentType == (int)Constants.PaymentType.Debit && permissionPaymentReleaseSingle))
			            {
			                payment.VisumUser1 = UserContext.Instance.UserId;
			                payment.VisumUser2 = UserContext.Instance.UserId;
			            }
			            else if (permissionPaymentReleaseCollective && ZalroRix.Shared.Core.Utilities.GetSafeInt(payment.VisumUser1) != UserContext.Instance.UserId && ZalroRix.Shared.Core.Utilities.GetSafeInt(payment.VisumUser2) != UserContext.Instance.UserId)
			            {
			                // For a collective signature, the user fills the first empty slot, or
			                // otherwise VisumUser2, and only when neither slot holds that user
			                // yet. A user therefore cannot supply both visums this way.
			                if (ZalroRix.Shared.Core.Utilities.GetSafeInt(payment.VisumUser1) == 0)
			                    payment.VisumUser1 = UserContext.Instance.UserId;
			                else
			                    payment.VisumUser2 = UserContext.Instance.UserId;
			            }
			        }
                    // Perform the collective save operation
			        collPayments.Save();
			    }
			    else
			    {
			        Utilities.LogDebug("SignAllPayments: Records NOT found to be siged", string.Empty);
			        for (int i = 0; i < DSNs.Length; i++)
			        {
			            Utilities.LogDebug("SignAllPayments: Record NOT found:", DSNs[i].ToString());
			        }
			    }
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
			}
		}

		/// <summary>
		/// Adds the current user's visum to each loaded payment and saves them together. It then
		/// replaces the caller's array with the ids of the payments that now hold two visums, in
		/// load order. The ids are placed in an array of length toTransfer, and any slots not
		/// filled stay Guid.Empty.
		/// </summary>
		public static void SignUnsignedPayments(ref Guid[] DSNs, int toTransfer)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;
			try
			{
                Utilities.LogDebug("Entering SignUnsignedPayments", string.Format("DSNs length: {0}", DSNs.GetLength(0).ToString()));
				var transferDSNs = new Guid[toTransfer];
				PaymentCollection collPayments = GetCollectionFromGuidArray(DSNs, DbOpenMode.ReadWrite);
			    if (collPayments != null)
			    {
			        Utilities.LogDebug("SignUnsignedPayments: Records found to be signed", string.Empty);
			        int i = 0;
			        foreach (Payment payment in collPayments)
			        {
			            Utilities.LogDebug("SignUnsignedPayments: Record found:", payment.PaymentId.Value.ToString());
			            SetVisum(payment, UserContext.Instance.UserId);
			            if (CountVisum(payment) == 2)
			            {
			                transferDSNs[i] = payment.PaymentId.Value;
			                i++;
			            }
			        }
			        collPayments.Save();
			        // The ref array is replaced only when payments were found. If no payment
			        // loads, DSNs keeps its original ids.
			        DSNs = transferDSNs;
			    }
			    else
			    {
			        Utilities.LogDebug("SignUnsignedPayments: Records NOT found to be siged", string.Empty);
			        for (int i = 0; i < DSNs.Length; i++)
			        {
			            Utilities.LogDebug("SignUnsignedPayments: Record NOT found:", DSNs[i].ToString());
			        }
			    }
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
			}
		}

		/// <summary>
		/// True when the user id is in either visum slot, compared through GetSafeInt.
		/// </summary>
		public static bool GetVisum(Payment pay, int userId)
		{
			if (ZalroRix.Shared.Core.Utilities.GetSafeInt(pay.VisumUser1) == userId || ZalroRix.Shared.Core.Utilities.GetSafeInt(pay.VisumUser2) == userId)
				return true;

			return false;
		}
		/// <summary>
		/// Counts the visum slots whose GetSafeInt value is greater than zero, so the result is 0,
		/// 1 or 2.
		/// </summary>
		public static int CountVisum(Payment pay)
		{
			int sum = 0;
			if (ZalroRix.Shared.Core.Utilities.GetSafeInt(pay.VisumUser1) > 0) 
				sum++;
			if (ZalroRix.Shared.Core.Utilities.GetSafeInt(pay.VisumUser2) > 0)
				sum++;
			return sum;
		}
		/// <summary>
		/// Adds the user's visum only if it is not already present. It goes into the first slot
		/// when that slot's value is 0, and otherwise into the second slot.
		/// </summary>
		public static void SetVisum(Payment pay, int userId)
		{
			if (!GetVisum(pay, userId))
			{
				if (ZalroRix.Shared.Core.Utilities.GetSafeInt(pay.VisumUser1) == 0)
				{
					pay.VisumUser1 = userId;
					return;
				}
				else
				{
					pay.VisumUser2 = userId;
				}
			}
		}

		/// <summary>
		/// Bulk-edits the loaded payments, changing only the fields whose edit flag is set. It
		/// always clears both visums, so every edited payment must be signed again. It returns true
		/// even when no id loaded.
		/// </summary>
		public static bool UpdatwelleTrosCollection(Guid[] DSNs, bool editDebit, Guid accountId, bool editCategory, Guid categoryId, bool editBookingtext, string bookingText, bool editDate, DateTime dueDate, bool editCurrency, string currency, bool editAmount, decimal amount)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;
			try
			{
                PaymentCollection collPayments = GetCollectionFromGuidArray(DSNs, DbOpenMode.ReadWrite);
                if (collPayments != null)
                {
					foreach (Payment payment in collPayments)
					{
						if (editDebit)
                            payment.AccountId = accountId;
						// An empty category id removes the category, storing null rather than
						// Guid.Empty.
						if (editCategory)
                            payment.CategoryId = categoryId == Guid.Empty ? (Guid?)null : categoryId;
						if (editBookingtext)
                            payment.Bookingtext = bookingText;
						if (editDate)
                            payment.DueDate = dueDate;
						if (editCurrency)
                            payment.Currency = currency;
						if (editAmount)
                            payment.Amount = amount;
						payment.VisumUser1 = null;
                        payment.VisumUser2 = null;
					}
					collPayments.Save();
				}

				return true;
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return false;
			}
		}

		/// <summary>
		/// Converts the stored integer flag column to PaymentFlag through Enum.Parse on its decimal
		/// text. Any exception on the way yields PaymentFlag.None.
		/// </summary>
		public static PaymentFlag GetPaymentFlag(int? dbField)
		{
			try
			{
			    Type stringToEnumNewValue = typeof(PaymentFlag);
                int flag = dbField.GetSafeInt();
                return (PaymentFlag)(Enum.Parse(stringToEnumNewValue, flag.ToString()));
			}
			catch
			{
				return PaymentFlag.None;
			}
		}

		/// <summary>
		/// Copies each loaded payment into a new collection with a fresh key, reset accounting
		/// fields and cleared obsolete address fields, and saves the copies together. The originals
		/// stay unchanged. It returns true even when no id loaded.
		/// </summary>
		public static bool DuplicatwelleTros(Guid[] DSNs)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;
			try
			{
                PaymentCollection collPayments = GetCollectionFromGuidArray(DSNs, DbOpenMode.ReadWrite);
                PaymentCollection newPaymentsCollection = new PaymentCollection(KindOfDB.AccessPerMandator);
				if (collPayments != null)
				{
					foreach (Payment payment in collPayments)
					{
						Payment newPayment = newPaymentsCollection.AddNew();
                        DalDBManager.CopyValues(payment, newPayment);
						newPayment.PaymentId = Guid.NewGuid();
                        //Do not set SELLAZAStatusFlag to null if Status is set manually or automatically by Pain002
						newPayment.CMBookingId = 0;
						newPayment.CMFibuName = string.Empty;
						newPayment.CMPeriodeId = 0;
						// The visum slots are set to 0 rather than null. CountVisum and SetVisum
						// treat 0 as an empty slot, so each copy starts unsigned.
						newPayment.VisumUser1 = 0;
						newPayment.VisumUser2 = 0;
						AddressManager.ClearAllObsolteAddressFieldsIfRequired(newPayment);
					}
					newPaymentsCollection.Save();
				}
				return true;
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return false;
			}
		}

		/// <summary>
		/// Deletes the loaded payments in one save, then deletes the Pain001BLevel rows referenced
		/// by their C-level children, then removes standing-order references for all the requested
		/// ids. When nothing loads, it only logs the missing ids. In both cases it returns true,
		/// and it returns false only on an exception.
		/// </summary>
		public static bool DeleteCollection(Guid[] paymentIds)
		{
			UserContext.Instance.LastErrorMessage = string.Empty;
			try
			{
                Utilities.LogDebug("Entering DeleteCollection", string.Format("Count = {0}", paymentIds.Length));
                PaymentCollection collPayments = GetCollectionFromGuidArray(paymentIds, DbOpenMode.ReadWrite);
                if (collPayments != null && collPayments.Count > 0)
                {
					Utilities.LogDebug("DeleteCollection: Records found to be deleted", string.Empty);
					List<Guid> pain001BLevelToDelete = new List<Guid>();
                    foreach (Payment payment in collPayments)
					{
						// Each payment is given the collection's connection so that its lazily
						// created Pain001CLevel collection reads from the same database.
						payment.es.Connection = collPayments.es.Connection;
						// The B-level ids are gathered before the payments are deleted. Several
						// C-levels that share one B-level add its id only once, so it is deleted
						// once.
						foreach(Pain001CLevel level in payment.Pain001CLevelCollectionByPaymentId)
						{
							if(level.Pain001BLevelId != null)
								if(!pain001BLevelToDelete.Contains((Guid)level.Pain001BLevelId))
									pain001BLevelToDelete.Add((Guid)level.Pain001BLevelId);
						}
                        Utilities.LogDebug("DeleteCollection: Record found:", payment.PaymentId.Value.ToString());
					}
                    // All payments are marked and saved in one call, which goes through the
                    // collection's save rather than the per-entity retry override.
                    collPayments.MarkAllAsDeleted();
					collPayments.Save();

					if (pain001BLevelToDelete.Count > 0)
					{
						// B-level rows are deleted one by one after the payment save succeeds. A
						// failure here reaches the catch after the payments are already gone.
						foreach (Guid pain001BLevel in pain001BLevelToDelete)
						{
							Pain001BLevel.Delete(KindOfDB.AccessPerMandator, pain001BLevel);
						}
					}
					
					// The standing-order cleanup receives the full input array, including ids that
					// did not load.
					StandingOrderPayment.DeletwelleTroReference(paymentIds);
				}
				else
				{
                    Utilities.LogDebug("DeleteCollection: No payments found to be deleted", string.Empty);
                    for (int i = 0; i < paymentIds.Length; i++)
                    {
                        Utilities.LogDebug("DeleteCollection: Payment NOT found:", paymentIds[i].ToString());
                    }
                }
				return true;
			}
			catch (System.Exception stEx)
			{
				UserContext.Instance.LastErrorMessage = stEx.Message;
				Utilities.LogException(stEx);
				return false;
			}
		}		

		/// <summary>
		/// Deletes all payments of one mandator through DeleteCollection. It returns false when the
		/// mandator has no payments, and otherwise returns DeleteCollection's result.
		/// </summary>
		public static bool DeleteAllCascading(int mandatorId)
		{
		    using (PaymentCollection paymentColl = new PaymentCollection(KindOfDB.AccessPerMandator))
			{
				
			    // Only PaymentId is selected, since nothing but the keys is needed for
			    // DeleteCollection.
			    paymentColl.Query.Where(paymentColl.Query.MandatorId == mandatorId)
			               .Select(paymentColl.Query.PaymentId);

			    if (paymentColl.Query.Load())
			    {
			        Guid[] paymentIds = new Guid[paymentColl.Count];

			        for (int i = 0; i < paymentColl.Count; i++)
			            paymentIds[i] = (Guid)paymentColl[i].PaymentId;

			        return DeleteCollection(paymentIds);
			    }
			}
		    return false;
		}

		/// <summary>
		/// Returns payments due today or later for one account, or for every account when accountId
		/// is Guid.Empty. Own-account transfers can be added. When the regular query finds nothing,
		/// the own-account transfers are returned alone, which may be null.
		/// </summary>
		public static PaymentCollection GetFuturwelleTros(Guid accountId, bool includeOwnAccountTransfers)
		{
			PaymentCollection payments = new PaymentCollection(KindOfDB.AccessPerMandator);

			if (accountId != Guid.Empty)
				payments.Query.Where(payments.Query.AccountId == accountId);

			payments.Query.Where(payments.Query.DueDate.GreaterThanOrEqual(System.DateTime.Today));
			
			if (payments.Query.Load())
			{
				if (includeOwnAccountTransfers)
				{
					PaymentCollection ownAccountTransfers = GetFutureOwnAccountTransfers(accountId);
					if (ownAccountTransfers != null)
					{
						foreach (Payment payment in ownAccountTransfers)
						{
						    // Own-account transfers are appended after the regular payments, so
						    // the list is not in date order. GetOrderedFuturwelleTros sorts it.
						    payments.Add(payment);
						}
					}
				}
				return payments;
			}
			else if (includeOwnAccountTransfers)
			{
				return GetFutureOwnAccountTransfers(accountId);
			}
			
			return null;
		}
		
		/// <summary>
		/// Finds future payments of any account whose beneficiary account equals this account's
		/// Number or its distinct PropNumber. They are turned into incoming entries for this
		/// account. It returns null when the account does not load, has no number or has no such
		/// payments.
		/// </summary>
		private static PaymentCollection GetFutureOwnAccountTransfers(Guid accountId)
		{
			int ref_amount = -1; // Negativ

			// An empty account id returns null, so the Guid.Empty case of GetFuturwelleTros adds
			// no transfers.
			if (accountId == Guid.Empty)
				return null;

			Account account = new DalUserData.Account(KindOfDB.AccessPerMandator);
			if (account.LoadByPrimaryKey(accountId))
			{
				if (!string.IsNullOrEmpty(account.Number))
				{
					PaymentCollection payments = new PaymentCollection(KindOfDB.AccessPerMandator);

					// The OR with PropNumber is added only when PropNumber is filled and differs
					// from Number. Otherwise a single equality filter is used.
					if (!string.IsNullOrEmpty(account.PropNumber) && account.Number != account.PropNumber)
						payments.Query.Where(payments.Query.Or(payments.Query.BenAccount.Equal(account.Number), payments.Query.BenAccount.Equal(account.PropNumber)));
					else
						payments.Query.Where(payments.Query.BenAccount.Equal(account.Number));

					payments.Query.Where(payments.Query.DueDate.GreaterThanOrEqual(System.DateTime.Today));

					if (payments.Query.Load())
					{
						foreach (Payment payment in payments)
						{
							// The amount is negated and AccountId is set to this account only in
							// memory. A 250 transfer from another account therefore appears here
							// as -250 booked on this account. The entities are not saved by this
							// method.
							payment.Amount = ref_amount * payment.Amount;
                            payment.AccountId = accountId;
						}
						return payments;
					}
				}
			}
			return null;
		}		

		/// <summary>
		/// Returns the future payments of a non-empty account id sorted by due date, or null for
		/// Guid.Empty or when nothing is found. OrderBy keeps the original order for equal dates
		/// and places payments without a due date first.
		/// </summary>
		public static PaymentCollection GetOrderedFuturwelleTros(Guid accountId, bool includeOwnAccountTransfers)
		{
			if (accountId != Guid.Empty)
			{
				PaymentCollection payments = GetFuturwelleTros(accountId, includeOwnAccountTransfers);

				if (payments != null)
				{
					// use Linq to order the collection
					PaymentCollection ordered = new PaymentCollection();
					// Sorted earliest due date first. The ordered collection has no connection
					// settings of its own and is only used for reading.
					foreach (Payment p in payments.OrderBy(p => p.DueDate))
					{
						ordered.Add(p);
					}
					return ordered;
				}
			}
			return null;
		}

        /// <summary>
        /// Builds a query of the accounts linked to a mandator through AccountPerMandator. Callers
        /// pass distinct aliases so two instances can serve as separate subqueries in one
        /// statement.
        /// </summary>
        private static AccountQuery GetAccountQuery(string accountAlias, string accountPerMandatorAlias, int mandatorId)
        {
            var accountPerMandatorQuery = new AccountPerMandatorQuery(KindOfDB.AccessPerMandator);
            accountPerMandatorQuery.es.JoinAlias = accountPerMandatorAlias;

            var query = new AccountQuery(KindOfDB.AccessPerMandator);
            query.es.JoinAlias = accountAlias;
            query.InnerJoin(accountPerMandatorQuery).On(accountPerMandatorQuery.AccountId == query.AccountId);
            query.Where(accountPerMandatorQuery.MandatorId.Equal(mandatorId));

            return query;
        }

        /// <summary>
        /// Returns payments due today or later whose debit account belongs to the mandator, found
        /// by joining AccountPerMandator on AccountId. It uses the same fallback rules for
        /// own-account transfers as the account-based overload.
        /// </summary>
        public static PaymentCollection GetFuturwelleTros(int mandatorId, bool includeOwnAccountTransfers)
        {
            var payments = new PaymentCollection(KindOfDB.AccessPerMandator);

            payments.Query.es.JoinAlias = "p";
            var accountPerMandatorQuery = new AccountPerMandatorQuery(KindOfDB.AccessPerMandator);
            accountPerMandatorQuery.es.JoinAlias = "acp";
            // The aliases "p" and "acp" keep the payment and link tables apart in the generated
            // SQL.
            payments.Query.InnerJoin(accountPerMandatorQuery).On(payments.Query.AccountId == accountPerMandatorQuery.AccountId);
            payments.Query.Where(accountPerMandatorQuery.MandatorId.Equal(mandatorId));

            payments.Query.Where(payments.Query.DueDate.GreaterThanOrEqual(System.DateTime.Today));

            if (payments.Query.Load())
            {
                if (includeOwnAccountTransfers)
                {
                    PaymentCollection ownAccountTransfers = GetFutureOwnAccountTransfers(mandatorId); // only for this mandator 
                    if (ownAccountTransfers != null)
                    {
                        foreach (Payment payment in ownAccountTransfers)
                        {
                            payments.Add(payment);
                        }
                    }
                }
                return payments;
            }
            else if (includeOwnAccountTransfers)
            {
                return GetFutureOwnAccountTransfers(mandatorId);
            }

            return null;
        }

	    /// <summary>
	    /// Finds future payments whose beneficiary account matches the Number or the PropNumber of
	    /// any account of the mandator, using two IN subqueries. Each match is turned into a
	    /// negated entry on the matching account.
	    /// </summary>
	    private static PaymentCollection GetFutureOwnAccountTransfers(int mandatorId)
        {
            const int refAmount = -1; // Negativ

            // The two subqueries need different join aliases because both are embedded in the same
            // payment statement.
            var accounts1Query = GetAccountQuery("accountNumbers", "acpAccountNumbers", mandatorId);
            accounts1Query.Select(accounts1Query.Number);
            
            var accounts2Query = GetAccountQuery("accountProNumbers", "acpAccountProNumbers", mandatorId);
            accounts2Query.Select(accounts2Query.PropNumber);
			
            PaymentCollection payments = new PaymentCollection(KindOfDB.AccessPerMandator);
            payments.Query.es.JoinAlias = "p";

            payments.Query.Where(payments.Query.DueDate.GreaterThanOrEqual(System.DateTime.Today));
            
            payments.Query.Where(
                payments.Query.Or(
                    payments.Query.BenAccount.In(accounts1Query),
                    payments.Query.BenAccount.In(accounts2Query)
                    )
                );

            if (payments.Query.Load())
            {
                // Each account number and distinct PropNumber is mapped to its account id. If two
                // accounts share a number, the later one in the collection wins the entry.
                var accountsDictionary = new Dictionary<string, Guid>();

                // Create the complete dictionary upfront to limit roundtrips to the database

                var accountCollection = Account.GetAccountsByMandatorId(mandatorId);
                if (accountCollection != null)
                {
                    foreach (Account account in accountCollection)
                    {
                        accountsDictionary[account.Number] = account.AccountId.Value;
                        if (!string.IsNullOrEmpty(account.PropNumber) && account.PropNumber != account.Number)
                            accountsDictionary[account.PropNumber] = account.AccountId.Value;
                    }
                }

                // Loop through the found payments
                foreach (Payment payment in payments)
                {
                    if (!string.IsNullOrEmpty(payment.BenAccount))
                    {
                        // Payments whose beneficiary account is not in the dictionary are returned
                        // unchanged, with their original sign and account.
                        if (accountsDictionary.ContainsKey(payment.BenAccount))
                        {
                            payment.Amount = refAmount * payment.Amount;
                            payment.AccountId = accountsDictionary[payment.BenAccount];
                        }
                    }
                }
                return payments;
            }

            return null;
        }

		/// <summary>
		/// Takes the clearing number from the account text if IBANFunc.ExtractClearing finds one.
		/// Otherwise it falls back to a positive database value, and failing both it returns "0".
		/// For example, a null or zero dbValue with no clearing in the account gives "0", and a
		/// dbValue of 700 gives "700".
		/// </summary>
		public static string ClearingFromAccountOrDatabase(string account, int? dbValue)
		{
			string clearing = IBANFunc.ExtractClearing(account);
			if (!string.IsNullOrEmpty(clearing))
			{
				return clearing;
			}

			if (dbValue != null && dbValue.Value > 0)
			{
				return dbValue.Value.ToString();
			}

			return "0";
		}

		/// <summary>
		/// Builds a table of the mandator's future payments with AccountId, Month, Year,
		/// BookingDate, Amount and BookingText1 columns. Only payments with the AddToImpact flag
		/// bit are included.
		/// </summary>
		public static System.Data.DataTable GetPaymentDataTable(int mandatorId, bool includeOwnAccountTransfers)
		{
			System.Data.DataTable dt = new System.Data.DataTable();
			dt.Columns.Add("AccountId", typeof(Guid));
			dt.Columns.Add("Month", typeof(int));
			dt.Columns.Add("Year", typeof(int));
			dt.Columns.Add("BookingDate", typeof(System.DateTime));
			dt.Columns.Add("Amount", typeof(decimal));
			dt.Columns.Add("BookingText1", typeof(string));

			PaymentCollection payments = GetFuturwelleTros(mandatorId, includeOwnAccountTransfers);
			if (payments != null)
			{
				foreach (Payment payment in payments)
				{
					// This is a mask test, so a flag value that combines AddToImpact with other
					// bits still passes.
					if ((payment.Flag.GetSafeInt() & (int)PaymentFlag.AddToImpact) == (int)PaymentFlag.AddToImpact)
					{
						AddPayment(ref dt, payment);
					}
				}
			}
			return dt;
		}

        /// <summary>
        /// Account-based version of the table. includeAccountCarryover is passed on as the
        /// includeOwnAccountTransfers switch of GetFuturwelleTros.
        /// </summary>
        public static System.Data.DataTable GetPaymentDataTable(Guid accountId, bool includeAccountCarryover)
        {
            System.Data.DataTable dt = new System.Data.DataTable();
            dt.Columns.Add("AccountId", typeof(Guid));
            dt.Columns.Add("Month", typeof(int));
            dt.Columns.Add("Year", typeof(int));
            dt.Columns.Add("BookingDate", typeof(System.DateTime));
            dt.Columns.Add("Amount", typeof(decimal));
            dt.Columns.Add("BookingText1", typeof(string));

            PaymentCollection payments = GetFuturwelleTros(accountId, includeAccountCarryover);
            if (payments != null)
            {
                foreach (Payment payment in payments)
                {
                    if ((payment.Flag.GetSafeInt() & (int)PaymentFlag.AddToImpact) == (int)PaymentFlag.AddToImpact)
                    {
                        AddPayment(ref dt, payment);
                    }
                }
            }
            return dt;
        }

		/// <summary>
		/// Adds one row for a payment due within the forecast window. The window ends on the last
		/// day of the month one year and one month from now: if today falls in March, it ends on
		/// the last day of April of the following year.
		/// </summary>
		private static void AddPayment(ref System.Data.DataTable dt, Payment pay)
		{
			int ref_amount = -1; 

			DateTime nextYear = DateTime.Today;

            nextYear = DateTime.Today;
			nextYear = nextYear.AddYears(1); //Now + 12 Month
			DateTime endPeriod = nextYear.AddMonths(2); // + 2 Month
			endPeriod = new DateTime(endPeriod.Year, endPeriod.Month, 1); // first day of that month
			endPeriod = endPeriod.AddDays(-1); //last day of next month in nextYear

			// A payment without a due date fails this comparison, so no row is added and
			// DueDate.Value is never read for it.
			if (pay.DueDate <= endPeriod)
			{
				System.Data.DataRow row = dt.NewRow();
				row["AccountId"] = pay.AccountId.GetSafeGuid();
				row["Month"] = pay.DueDate.Value.Month;
				row["Year"] = pay.DueDate.Value.Year;
				// Amounts are stored negated: a 100 payment shows -100, while an own-account
				// transfer already negated to -100 shows +100 as an inflow.
				row["Amount"] = pay.Amount * ref_amount;
				row["BookingDate"] = pay.DueDate.Value;
				// The text is the first line of the beneficiary address, followed by a CRLF and
				// the booking text when one exists.
				row["BookingText1"] = pay.GetBeneficiaryAddress().ToUnstructuredAddress().AddressLine1;

				if (!string.IsNullOrEmpty(pay.Bookingtext))
				{
					row["BookingText1"] += "\r\n" + pay.Bookingtext;
				}
				dt.Rows.Add(row);
			}
		}
		/// <summary>
		/// Inside one transaction, assigns statusCode to each loaded payment that already has a
		/// status and a key. It records a Pain002Status entry for each one and returns how many
		/// were changed. Payments without a status are left alone. The method has no catch, so an
		/// exception leaves the scope uncompleted and reaches the caller.
		/// </summary>
		public static int SetPainStatus(Guid[] selectedIds, int statusCode)
		{
			int changedPayments = 0;
			using (esTransactionScope transaction = new esTransactionScope())
			{
				PaymentCollection collPayments = GetCollectionFromGuidArray(selectedIds, DbOpenMode.ReadWrite);
				if (collPayments != null)
				{
					foreach (Payment payment in collPayments)
					{
						if (payment.SELLAZAStatusFlag != null)
						{
							if (payment.PaymentId != null)
							{
								payment.SELLAZAStatusFlag = statusCode;
								Pain002Status.Add(KindOfDB.AccessPerUser, payment.PaymentId.Value, statusCode);
								changedPayments++;
							}
						}
					}
					collPayments.Save();
				}
				// Complete is also called when no payment loaded, and in that case the method
				// returns 0.
				transaction.Complete();
			}
			return changedPayments;
		}

		/// <summary>
		/// Builds filters for payments to one beneficiary account with a due date within the
		/// inclusive range, ordered by ascending due date, and loads them through LoadAll.
		/// </summary>
		public static PaymentCollection GetOrderedBeneficiaryPayments(string benAccount, System.DateTime dateFrom, System.DateTime dateTo)
		{
			PaymentCollection payments = new PaymentCollection(KindOfDB.AccessPerMandator);

			payments.Query.Where(payments.Query.BenAccount.Equal(benAccount));
			payments.Query.Where(payments.Query.DueDate.GreaterThanOrEqual(dateFrom));
			payments.Query.Where(payments.Query.DueDate.LessThanOrEqual(dateTo));
			payments.Query.OrderBy(payments.Query.DueDate.Ascending);
			
			payments.LoadAll();

			return (payments);	
		}

        #endregion

    }
}
