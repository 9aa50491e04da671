/*
 * Entity for a payment list, always scoped to the mandator currently set in UserContext. Static
 * helpers look lists up, create, update and delete them. Several of them clear
 * UserContext.Instance.LastErrorMessage first, and on failure they fill it and return Guid.Empty,
 * null or false instead of throwing. Save runs through DalDBManager.SaveEntityWithRetry, and the
 * RetryOperations field guards against re-entry. Child Payment and PaymentListItem collections and
 * the parent Mandator are loaded lazily over this entity's connection. They are registered to be
 * saved after or before the entity.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using System.Xml.Schema;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[XmlType("PaymentList"), DataContract]
	public class PaymentList : esPaymentList
	{
		/// <summary>
		/// While Save hands the entity to SaveEntityWithRetry this is false, so any Save call on
		/// the entity during that time goes straight to base.Save. Setting it false beforehand
		/// makes every Save a plain base.Save.
		/// </summary>
		public bool RetryOperations = true;

		/// <summary>
		/// Gets a payment list object by it's id.
		/// </summary>
		/// <param name="paymentListId"></param>
		/// <returns></returns>
		public static PaymentList GetPaymentList(Guid paymentListId)
		{
			var list = new PaymentList(KindOfDB.UserData);
			// Returns null when no row has this key.
			return list.LoadByPrimaryKey(paymentListId) ? list : null;
		}

		/// <summary>
		/// Gets a payment list id by name.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public static Guid GetIdFromName(string name)
		{
			var coll = new PaymentListCollection(KindOfDB.UserData);
			var k = coll.Query;
			// Matches the exact name within the current mandator only. If several rows match, the
			// first loaded one wins, and no match gives Guid.Empty.
			k.Where(k.MandatorId.Equal(UserContext.Instance.CurrentMandatorId),k.Name.Equal(name));
		    return coll.Query.Load() ? coll[0].PaymentListId.Value : Guid.Empty;
		}

		/// <summary>
		/// Gets a payment list's name by it's id.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="fixedSalary"></param>
		/// <returns></returns>
		public static string GetNameFromId(Guid id, out bool fixedSalary)
		{
			fixedSalary = false;
			var list = new PaymentList(KindOfDB.UserData);
			if (!list.LoadByPrimaryKey(id)) return string.Empty;

			// Only the Salary bit is tested. A Flag of 3 gives 3 & 1 == 1, so fixedSalary is true,
			// while a Flag of 2 gives 0 and false.
			fixedSalary = (list.Flag.GetSafeInt() & (int)(PaymentListFlag.Salary)) == (int)(PaymentListFlag.Salary);
			return list.Name;
		}

		/// <summary>
		/// Updates a payment list.
		/// </summary>
		/// <param name="paymentListId"></param>
		/// <param name="name"></param>
		/// <param name="description"></param>
		/// <param name="dtaAuftraggeber"></param>
		/// <param name="dtaAbsender"></param>
		/// <param name="salary"></param>
		/// <returns></returns>
		public static Guid UpdateList(Guid paymentListId, string name, string description, string dtaAuftraggeber, string dtaAbsender, bool salary)
		{
		    // Cleared first so callers see only this call's error.
		    UserContext.Instance.LastErrorMessage = "";

			try
			{
				var payment = new PaymentList(KindOfDB.UserData, DbOpenMode.ReadWrite);
				// Guid.Empty means create a new list, and AddNew gives it a fresh PaymentListId.
				// An unknown non-empty id returns Guid.Empty without setting an error message.
				if (paymentListId == Guid.Empty)
				{
					payment.AddNew();
				}
				else
				{
					if (!payment.LoadByPrimaryKey(paymentListId)) return Guid.Empty;
				}

				payment.Name = name;
				payment.Description = description;
				payment.DtaAufId = dtaAuftraggeber;
				payment.DtaAbsId = dtaAbsender;
				// The Salary bit is always cleared and other bits kept, then set again only if
				// requested and the feature is on. For example, Flag 3 with salary false becomes
				// 2. The & evaluates IsEnabled even when salary is false.
				payment.Flag = payment.Flag.GetSafeInt() & ~((int)PaymentListFlag.Salary);
				if (UserContext.Instance.IsEnabled(Feature.PaymentListSalary) & salary)
				{
					payment.Flag = payment.Flag.GetSafeInt() | (int)PaymentListFlag.Salary;
				}

				// Goes through the overridden Save, so the retry helper is used.
				payment.Save();
				return payment.PaymentListId.Value;
			}
			catch (Exception ex)
			{
				// Any exception is logged, its message stored, and Guid.Empty returned.
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return Guid.Empty;
			}
		}


		/// <summary>
		/// Creates a list with all required fields and returns it id.
		/// </summary>
		/// <param name="fields"></param>
		/// <returns></returns>
		public static Guid AddListFromHashtable(Hashtable fields)
		{
			try
			{
				// Liste
				var name = fields["LISTE"].ToString();
				var collP = new PaymentListCollection(KindOfDB.UserData);
				var w = collP.Query;
				w.Where(w.MandatorId.Equal(UserContext.Instance.CurrentMandatorId),w.Name.Equal(name));
				// When a list with this name already exists for the mandator, its id is returned
				// and no duplicate is created.
				if (collP.LoadAll())
				{
					return collP[0].PaymentListId.Value;
				}

				// Otherwise a new list is created with only the name set, empty texts and a Flag
				// of 0.
				var paym = new PaymentList(KindOfDB.UserData, DbOpenMode.ReadWrite);
				paym.AddNew();
				paym.Name = name;
				paym.Description = string.Empty;
				paym.DtaAbsId = string.Empty;
				paym.DtaAufId = string.Empty;
				paym.Flag = 0;
				paym.Save();
				return paym.PaymentListId.Value;
			}
			catch { return Guid.Empty; }
		}

		/// <summary>
		/// Gets name and absender and auftraggeber informations for current payment list.
		/// </summary>
		/// <param name="paymentListId"></param>
		/// <param name="name"></param>
		/// <param name="dtaAuf"></param>
		/// <param name="dtaAbs"></param>
		public static void GetInfo(Guid paymentListId, out string name, out string dtaAuf, out string dtaAbs)
		{
			// All outputs stay empty strings when the row is not found.
			name = dtaAbs = dtaAuf = string.Empty;
			var list = new PaymentList(KindOfDB.UserData);
			if (!list.LoadByPrimaryKey(paymentListId)) return;

			name = list.Name;
			dtaAuf = list.DtaAufId;
			dtaAbs = list.DtaAbsId;
		}

		/// <summary>
		/// Returns all payment list ordered by name.
		/// </summary>
		/// <returns></returns>
		public static PaymentListCollection GetCollection()
		{
			var coll = new PaymentListCollection(KindOfDB.UserData);
			var w = coll.Query;
			w.Where(w.MandatorId.Equal(UserContext.Instance.CurrentMandatorId));
			w.OrderBy(w.Name.Ascending);
			// Returns null, not an empty collection, when LoadAll returns false.
			return coll.LoadAll() ? coll : null;
		}

		/// <summary>
		/// Returns name.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentList()
		{ }

		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentList(KindOfDB kindOfDB)
		{
			// The connection is configured before Initialize stamps the current mandator on the
			// entity.
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.Read);
			Initialize();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public PaymentList(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
		{ 
			DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
			Initialize();
		}

		/// <summary>
		/// Gives each entity built through the database constructors the current mandator.
		/// </summary>
		private void Initialize()
		{
			// Set mandator!
			MandatorId = UserContext.Instance.CurrentMandatorId;
		}

		/// <summary>
		/// Creates a new record and sets a random GUID.
		/// </summary>
		public virtual void AddNew()
		{
			// Only assigns a new random key; MandatorId keeps the value Initialize set.
			PaymentListId = Guid.NewGuid();
		}

		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug { get { return base.Debug; } }

		/// <summary>
		/// See base class.
		/// </summary>
		/// <returns></returns>
		public override esEntity CreateInstance()
		{
			// Uses the parameterless constructor, so the instance has no connection set by
			// DalDBManager and no mandator stamped.
			return new PaymentList();
		}

		#region Save, Load, Delete

		/// <summary>
		/// Saves a payment list.
		/// </summary>
		public override void Save()
		{
			if (RetryOperations)
			{
				RetryOperations = false;
				try
				{
					DalDBManager.SaveEntityWithRetry(this);
				}
				finally
				{
					RetryOperations = true;
				}
			}
			else
			{
				base.Save();
			}
		}

		/// <summary>
		/// Load a payment list.
		/// </summary>
		/// <returns>null if context error otherwise payment list object.</returns>
		static public PaymentList Load(Guid paymentListId, DbOpenMode dbOpenMode = DbOpenMode.Read)
		{
			// Defaults to read mode. Returns null both when the row is missing and when loading
			// throws, and only the latter sets LastErrorMessage.
			UserContext.Instance.LastErrorMessage = "";
			var list = new PaymentList(KindOfDB.UserData, dbOpenMode);
			try
			{
				return list.LoadByPrimaryKey(paymentListId) ? list : null;
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return null;
			}
		}

		/// <summary>
		/// Deletes a payment list.
		/// </summary>
		/// <param name="paymentListId"></param>
		/// <returns></returns>
		public static bool Delete(Guid paymentListId)
		{
			UserContext.Instance.LastErrorMessage = "";

			var payment = new PaymentList(KindOfDB.UserData, DbOpenMode.ReadWrite);
			try
			{
				// The row must be loaded before it can be marked deleted and saved through the
				// overridden Save.
				if (payment.LoadByPrimaryKey(paymentListId))
				{
					payment.MarkAsDeleted();
					payment.Save();
					return true;
				}
				// A missing row returns false with Strings.String1 as the error message.
				UserContext.Instance.LastErrorMessage = Strings.String1;
				return false;
			}
			catch (Exception ex)
			{
				UserContext.Instance.LastErrorMessage = ex.Message;
				Utilities.LogException(ex);
				return false;
			}
		}

		/// <summary>
		/// Deletes a payment list optimistically.
		/// </summary>
		/// <param name="paymentListId"></param>
		public static void DeleteOptimistic(Guid paymentListId)
		{
			// Builds an entity holding only the key and accepts it as unchanged, so MarkAsDeleted
			// and Save delete by key without reading the row first. The parameterless constructor
			// sets no connection or mandator, and exceptions reach the caller.
			var list = new PaymentList { PaymentListId = paymentListId };
			list.AcceptChanges();
			list.MarkAsDeleted();
			list.Save();
		}

		/// <summary>
		/// Deletes a payment list optimistically.
		/// </summary>
		/// <param name="paymentListId"></param>
		/// <param name="sqlAccessType"></param>
		public static void DeleteOptimistic(Guid paymentListId, EntitySpaces.Interfaces.esSqlAccessType sqlAccessType)
		{
			var list = new PaymentList { PaymentListId = paymentListId };
			list.AcceptChanges();
			list.MarkAsDeleted();
			// Same as the other overload, but the access type is passed to Save.
			list.Save(sqlAccessType);
		}
		#endregion

		#region High-Speed Entity Cast

		/// <summary>
		/// Allows for a hi-speed cast to the WCF and Remoting Safe Proxy Stub Class.
		/// </summary>
		/// <param name="entity"></param>
		/// <returns></returns>
		public static implicit operator PaymentListProxyStub(PaymentList entity)
		{
			// Converts the entity to its proxy stub type.
			return new PaymentListProxyStub(entity);
		}
		#endregion

		#region Prefetch
		/// <summary>
		/// Used internally for retrieving AutoPrefetch Entities using PrefetchPath.
		/// </summary>
		public static esPrefetchMap Prefetch_PaymentCollectionByPaymentListId
		{
			get
			{
				// Describes a single-column relation from this list's PaymentListId to
				// Payment.PaymentListId, filled by the delegate below.
				var map = new esPrefetchMap();
				map.PrefetchDelegate = PaymentCollectionByPaymentListId_Delegate;
				map.PropertyName = "PaymentCollectionByPaymentListId";
				map.MyColumnName = "PaymentListId";
				map.ParentColumnName = "PaymentListId";
				map.IsMultiPartKey = false;
				return map;
			}
		}
		
		static private void PaymentCollectionByPaymentListId_Delegate(esPrefetchParameters data)
		{
			var parms = new PaymentListQuery(data.NextAlias());
			// Continues from the query of the previous path step if there is one, otherwise starts
			// a new PaymentQuery with the next alias.
			var q = data.You != null ? data.You as PaymentQuery : new PaymentQuery(data.NextAlias());

			if (data.Root == null)
			{
				// The first step of a prefetch path becomes the root query.
				data.Root = q;
			}
			// Joins a PaymentList alias on PaymentListId and makes it the current query, so a
			// following step joins from this list.
			data.Root.InnerJoin(parms).On(parms.PaymentListId == q.PaymentListId);
			data.You = parms;
		}

		/// <summary>
		/// Used internally for retrieving AutoPrefetch Entities using PrefetchPath.
		/// </summary>
		public static esPrefetchMap Prefetch_PaymentListItemCollectionByPaymentListId
		{
			get
			{
				// Same relation as above, for PaymentListItem rows.
				var map = new esPrefetchMap();
				map.PrefetchDelegate = PaymentListItemCollectionByPaymentListId_Delegate;
				map.PropertyName = "PaymentListItemCollectionByPaymentListId";
				map.MyColumnName = "PaymentListId";
				map.ParentColumnName = "PaymentListId";
				map.IsMultiPartKey = false;
				return map;
			}
		}
		
		static private void PaymentListItemCollectionByPaymentListId_Delegate(esPrefetchParameters data)
		{
			var parms = new PaymentListQuery(data.NextAlias());
			// Same path logic as the Payment delegate, starting from a PaymentListItemQuery.
			var q = data.You != null ? data.You as PaymentListItemQuery : new PaymentListItemQuery(data.NextAlias());

			if (data.Root == null)
			{
				data.Root = q;
			}
			data.Root.InnerJoin(parms).On(parms.PaymentListId == q.PaymentListId);
			data.You = parms;
		}
		#endregion	

		#region OneToManyCollectionProperties

		/// <summary>
		/// Null until first read, and reset to null by assigning null to the property.
		/// </summary>
		private PaymentCollection _PaymentCollectionByPaymentListId;

		[XmlIgnore]
		public PaymentCollection PaymentCollectionByPaymentListId
		{
			get
			{
				if(_PaymentCollectionByPaymentListId == null)
				{
					// The child collection reuses this entity's connection name and string and is
					// registered to be saved after this entity.
					_PaymentCollectionByPaymentListId = new PaymentCollection();
					_PaymentCollectionByPaymentListId.es.Connection.Name = es.Connection.Name;
					_PaymentCollectionByPaymentListId.es.Connection.ConnectionString = es.Connection.ConnectionString;
					SetPostSave("PaymentCollectionByPaymentListId", _PaymentCollectionByPaymentListId);
					// Without a key the collection stays empty and no foreign key is recorded.
					// With lazy loading disabled, it is keyed but not loaded.
					if (PaymentListId != null)
					{
						if(!es.IsLazyLoadDisabled)
						{
							_PaymentCollectionByPaymentListId.Query.Where(_PaymentCollectionByPaymentListId.Query.PaymentListId == PaymentListId);
							_PaymentCollectionByPaymentListId.Query.Load();
						}

						// Auto-hookup Foreign Keys
						_PaymentCollectionByPaymentListId.fks.Add(PaymentMetadata.ColumnNames.PaymentListId, this.PaymentListId);
					}
				}
				return _PaymentCollectionByPaymentListId;
			}
			
			set
			{ 
				// Only null is accepted. It drops the cached collection and its post-save
				// registration, so the next read rebuilds and reloads it.
				if (value != null) throw new Exception("'value' Must be null");
				if(_PaymentCollectionByPaymentListId != null) 
				{ 
					RemovePostSave("PaymentCollectionByPaymentListId"); 
					_PaymentCollectionByPaymentListId = null;
					
				} 
			} 			
		}

		private PaymentListItemCollection _PaymentListItemCollectionByPaymentListId;

		[XmlIgnore]
		public PaymentListItemCollection PaymentListItemCollectionByPaymentListId
		{
			get
			{
				if(_PaymentListItemCollectionByPaymentListId == null)
				{
					// Same lazy pattern as PaymentCollectionByPaymentListId, for PaymentListItem
					// rows.
					_PaymentListItemCollectionByPaymentListId = new PaymentListItemCollection();
					_PaymentListItemCollectionByPaymentListId.es.Connection.Name = es.Connection.Name;
					_PaymentListItemCollectionByPaymentListId.es.Connection.ConnectionString = es.Connection.ConnectionString;
					SetPostSave("PaymentListItemCollectionByPaymentListId", _PaymentListItemCollectionByPaymentListId);
					if (PaymentListId != null)
					{
						if(!es.IsLazyLoadDisabled)
						{
							_PaymentListItemCollectionByPaymentListId.Query.Where(_PaymentListItemCollectionByPaymentListId.Query.PaymentListId == PaymentListId);
							_PaymentListItemCollectionByPaymentListId.Query.Load();
						}

						// Auto-hookup Foreign Keys
						_PaymentListItemCollectionByPaymentListId.fks.Add(PaymentListItemMetadata.ColumnNames.PaymentListId, this.PaymentListId);
					}
				}
				return _PaymentListItemCollectionByPaymentListId;
			}
			
			set
			{ 
				// Like the Payment setter, accepts only null and drops the cached collection.
				if (value != null) throw new Exception("'value' Must be null");
				if(_PaymentListItemCollectionByPaymentListId != null) 
				{ 
					RemovePostSave("PaymentListItemCollectionByPaymentListId"); 
					_PaymentListItemCollectionByPaymentListId = null;
					
				} 
			} 			
		}

		#endregion	
		
		#region UpToMandatorByMandatorId - FK_PayLi_Mand

		[XmlIgnore]
		public Mandator UpToMandatorByMandatorId
		{
			get
			{
				// With lazy loading disabled this returns null even if a Mandator was cached or
				// assigned earlier.
				if(es.IsLazyLoadDisabled) return null;

				if(this._UpToMandatorByMandatorId == null )
				{
					if (MandatorId != null)
					{
						// Loaded once over this entity's connection and registered to be saved
						// before this entity.
						this._UpToMandatorByMandatorId = new Mandator();
						this._UpToMandatorByMandatorId.es.Connection.Name = this.es.Connection.Name;
						this._UpToMandatorByMandatorId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;

						this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
					
						this._UpToMandatorByMandatorId.Query.Where(this._UpToMandatorByMandatorId.Query.MandatorId == this.MandatorId);
						this._UpToMandatorByMandatorId.Query.Load();
					}
				}

				return this._UpToMandatorByMandatorId;
			}
			
			set
			{
				// The previous pre-save registration is always dropped. Null clears MandatorId,
				// while a Mandator copies its key and is registered again.
				this.RemovePreSave("UpToMandatorByMandatorId");
				
				if(value == null)
				{
					this.MandatorId = null;
					_UpToMandatorByMandatorId = null;
				}
				else
				{
					this.MandatorId = value.MandatorId;
					_UpToMandatorByMandatorId = value;
					this.SetPreSave("UpToMandatorByMandatorId", _UpToMandatorByMandatorId);
				}
			}
		}
		#endregion

		#region esPaymentList Private class
		
		override protected esEntityCollectionBase CreateCollectionForPrefetch(string name)
		{
			// Maps a prefetch property name to its lazy getter, which may run a load. Unknown
			// names give null.
			esEntityCollectionBase coll = null;
			
			switch (name)
			{				
				case "PaymentCollectionByPaymentListId":
					coll = PaymentCollectionByPaymentListId;
					break;
				case "PaymentListItemCollectionByPaymentListId":
					coll = PaymentListItemCollectionByPaymentListId;
					break;
				default:
					break;
			}

			return coll;
		}

		override protected List<esPropertyDescriptor> GetHierarchicalProperties()
		{
			var props = new List<esPropertyDescriptor>();
			// Exposes the two child collections as hierarchical properties, each with a sample
			// element of its row type.
			props.Add(new esPropertyDescriptor(this, "PaymentCollectionByPaymentListId", typeof(PaymentCollection), new Payment()));
			props.Add(new esPropertyDescriptor(this, "PaymentListItemCollectionByPaymentListId", typeof(PaymentListItemCollection), new PaymentListItem()));
			return props;
		}

		override protected void ApplyPreSaveKeys()
		{
			// Before saving, unless deleting, MandatorId is copied from an attached Mandator so
			// its current key is stored.
			if (!this.es.IsDeleted && this._UpToMandatorByMandatorId != null)
			{
				this.MandatorId = this._UpToMandatorByMandatorId.MandatorId;
			}
		}

		#endregion
		#region PaymentListFlag enumeration

		public enum PaymentListFlag
		{
			/// <summary>
			/// Bit value in Flag, tested and set with bitwise operations.
			/// </summary>
			Salary = 1
		}
		#endregion
	}
}
