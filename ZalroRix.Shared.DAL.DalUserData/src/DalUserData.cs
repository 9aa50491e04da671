/*
 * Data access for payment status rows and for per-mandator message rows, built on EntitySpaces
 * entity, collection and query base classes. Pain002Status.Add finds the matching Pain001CLevel
 * row and writes a status row, storing its text fields as Unicode byte arrays. After a successful
 * save it passes the status flag to the payment through Payment.UpdatwelleTro. The read helpers
 * return one payment's status history newest first, or the latest flag per payment by matching
 * status rows against an in-memory map from Pain001CLevelId to PaymentId. Every constructor that
 * takes a KindOfDB sets its connection through DalDBManager.SetConnectionString. The entity Save
 * overrides, the collection LoadAll and the query Load all go through DalDBManager retry wrappers.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Serialization;
using System.Runtime.Serialization;

using EntitySpaces;
using EntitySpaces.Core;
using EntitySpaces.Interfaces;
using EntitySpaces.DynamicQuery;		

using ZalroRix.Shared.Core;

using Sellaza.Welletro.DocumentHandler;
using ZalroRix.Shared.DAL.DalShared;
using SELLAZA.CoreLib;
using ZalroRix.Shared.Core.Log;
using System.Linq;
using System.Text;

namespace ZalroRix.Shared.DAL.DalUserData
{
	#region Pain002Status

	/// <summary>
	/// Entity for one status row. It always points to a Pain001CLevel row and may point to a
	/// Pain002File row. Its static helpers open their own connections from the KindOfDB they are
	/// given.
	/// </summary>
	[Serializable]
	[DataContract(Name = "Pain002Status")]
	[XmlType("Pain002Status")]
	[DebuggerDisplay("Data = {Debug}")]
    public class Pain002Status : esPain002Status
	{
        /// <summary>
        /// Records a status for a payment that came with no incoming file. It finds the C-level row
        /// by payment id, and only when that row exists and has a B-level parent does it pass the
        /// row's InstrId and EndToEndId to the full overload, with isLinkedToPain001 set to true.
        /// The full overload then looks the C-level row up again by those two ids. Returns false
        /// when no usable C-level row is found.
        /// </summary>
        public static bool Add(KindOfDB kindOfDB, Guid paymentId, int? status)
        {
            bool result = false;
            Pain001CLevel cLevel = Pain001CLevel.Get(KindOfDB.User, paymentId);
            if (cLevel != null && cLevel.Pain001BLevelId != null)
            {
                // One timestamp is used for both the created and the received time, so the two
                // values are exactly equal for statuses recorded this way.
                DateTime NOW = DateTime.Now;
                result = Add(kindOfDB, cLevel.InstrId, cLevel.EndToEndId, null, status, null, null, NOW, NOW, true);
            }

            return result;
        }

        /// <summary>
        /// Returns true only after the status row has been saved. When isLinkedToPain001 is false,
        /// no lookup is made, nothing is saved, nothing is logged and the result is false. When it
        /// is true but no C-level row matches both ids, an error is logged and the result is false.
        /// </summary>
        public static bool Add(KindOfDB kindOfDB, string originalInstructionIdentification, string originalEndToEndIdentification, Guid? pain002FileId,
            int? status, string statusReason, string originalTransactionReference, DateTime? messageCreationDateTime, DateTime messageReceivingDateTime, bool isLinkedToPain001)
        {
            bool result = false;

            Pain001CLevel cLevel = null;
            if (isLinkedToPain001)
            {
                cLevel = Pain001CLevel.Get(kindOfDB, originalInstructionIdentification, originalEndToEndIdentification);
            }            
            if (cLevel != null)
            {
                // A ReadWrite connection is needed because the row is saved below. AddNew gives
                // the row a fresh Pain002StatusId before any fields are set.
                Pain002Status entity = new Pain002Status(kindOfDB, DbOpenMode.ReadWrite);
                entity.AddNew();
                entity.Pain001CLevelId = cLevel.Pain001CLevelId;
                entity.Pain002FileId = pain002FileId;

                entity.StatusCreated = messageCreationDateTime;
                entity.StatusReceived = messageReceivingDateTime;
                // Both branches store the nullable status unchanged, so a missing status leaves
                // the flag column null.
                if (status.HasValue)
                    entity.SELLAZAStatusFlag = status; 
                else
                    entity.SELLAZAStatusFlag = null;

                // Each text field is cleared first, so null input gives a null column. Non-null
                // input is trimmed and converted with Encoding.Unicode, the same encoding
                // GetStatusInfo uses to decode it.
                entity.SELLAZAStatusText = null;
                if (statusReason != null)
                    entity.SELLAZAStatusText = Utility.StringToByteArray(statusReason.Trim(), Encoding.Unicode);

                entity.OriginalTransactionReference = null;
                if (originalTransactionReference != null)
                    entity.OriginalTransactionReference = Utility.StringToByteArray(originalTransactionReference.Trim(), Encoding.Unicode);

                // A failed save is caught: its message goes to UserContext.LastErrorMessage and is
                // logged, so the caller only sees false and the payment is not touched.
                try
                {
                    entity.Save();
                    result = true;
                }
                catch (Exception ex)
                {
                    UserContext.Instance.LastErrorMessage = ex.Message;
                    Utilities.LogException(ex);
                    result = false;
                }

                if (result)
                {
                    // The payment is updated only after a successful save and only when the
                    // C-level row has a non-empty PaymentId. The flag passed on is the one just
                    // saved, which may be null.
                    if (cLevel.PaymentId != null && cLevel.PaymentId != Guid.Empty)
                    {
                        Payment.UpdatwelleTro(cLevel.PaymentId.Value, entity.SELLAZAStatusFlag);
                    }
                }
            }
            else if (isLinkedToPain001)
            {
                // Reached only for linked statuses whose instruction id and end-to-end id pair
                // matched no C-level row.
                string strMsg = string.Format("Pain002Status: No entry with the InstructionIdentification \"{0}\" resp. with EndToEndIdentification \"{1}\" exists!",
                        originalInstructionIdentification, originalEndToEndIdentification);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, strMsg);
            }

            return result;
        }

        /// <summary>
        /// returns null, if no records are available
        /// </summary>
        /// <returns></returns>
        public static List<Pain002StatusInfo> GetStatusInfo(KindOfDB kindOfDB, Guid paymentId)
        {
            // Stays null when the C-level row is missing or when no status rows load, so callers
            // get null rather than an empty list in both cases.
            List<Pain002StatusInfo> pain002StatusInfo = null;
            Pain001CLevel cLevel = Pain001CLevel.Get(kindOfDB, paymentId);
            if (cLevel != null)
            {
                Pain002StatusCollection items = new Pain002StatusCollection(kindOfDB);
                items.Query.Where(items.Query.Pain001CLevelId == cLevel.Pain001CLevelId);
                // Sorted newest first by creation time, with receive time breaking ties, so
                // element 0 of the result is the latest status.
                items.Query.OrderBy(items.Query.StatusCreated.Descending, items.Query.StatusReceived.Descending);
                if (items.Query.Load() && items.Count > 0)
                {
                    pain002StatusInfo = new List<Pain002StatusInfo>();
                    foreach (var item in items)
                    {
                        // The status text is decoded with the same Unicode encoding that Add used
                        // to store it. The original transaction reference is not part of the
                        // result.
                        Pain002StatusInfo info = new Pain002StatusInfo(item.SELLAZAStatusFlag, Utilities.ByteArrayToString(item.SELLAZAStatusText, Encoding.Unicode),
                            item.StatusCreated, item.StatusReceived);
                        pain002StatusInfo.Add(info);
                    }
                }
            }
            else
            {
                // Logged as a warning rather than an error. The method still returns null in this
                // case.
                string strMsg = string.Format("Pain002Status: Expected exactly 1 Pain001CLevel entry for PaymentId \"{0}\"!", paymentId);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.Database, strMsg);
            }
            return pain002StatusInfo;
        }
        /// <summary>
        /// Rückgabe der PaymentId aller Pain001CLevel-Einträge, nach Pain001CLevelId
        /// 
        /// </summary>
        /// <returns></returns>
        private static Dictionary<Guid, Guid> GetPaymentIdByPain001CLevelId(KindOfDB kindOfDB = KindOfDB.User)
        {
            // Loads every Pain001CLevel row into memory and skips rows without a PaymentId.
            // Because the indexer is used for the assignment, a repeated key keeps its last value
            // instead of throwing.
            var ids = new Dictionary<Guid, Guid>();

            Pain001CLevelCollection cLevel = new Pain001CLevelCollection(kindOfDB);
            
            if (cLevel.LoadAll())
            {
                foreach (var item in cLevel)
                {
                    if (item.PaymentId.HasValue)
                    {
                        ids[item.Pain001CLevelId.Value] = item.PaymentId.Value;
                    }
                }
            }
            return ids;
        }
        /// <summary>
        /// Rückgabe des Status des letzten vorhandenen Pain002 Eintrages pro PaymentId
        /// 
        /// </summary>
        /// <returns></returns>
        public static Dictionary<Guid, int> GetPain002StateByPaymentId(KindOfDB kindOfDB = KindOfDB.User)
        {
            // Loads all status rows newest first and keeps only the first row met for each C-level
            // id, which is that row's latest status. Any exception is logged, and whatever states
            // were gathered up to that point are returned.
            var states = new Dictionary<Guid, int>();

            try
            {
                Pain002StatusCollection items = new Pain002StatusCollection(kindOfDB);
                items.Query.OrderBy(items.Query.StatusCreated.Descending, items.Query.StatusReceived.Descending);
                if (items.Query.Load() && items.Count > 0)
                {
                    // The map is built only after status rows have loaded, so an empty status
                    // table never reads the C-level table.
                    var paymentIdByCLevelId = GetPaymentIdByPain001CLevelId(kindOfDB);
                    // A C-level id counts as handled even when its newest row has no flag or has
                    // no payment mapping, so an older row is never used in its place. Example: row
                    // A (newest, flag null) and row B (older, flag 3) for the same C-level id give
                    // no entry at all for that payment.
                    HashSet<Guid> handled = new HashSet<Guid>();
                    foreach (var item in items)
                    {
                        if (item.Pain001CLevelId.HasValue && !handled.Contains(item.Pain001CLevelId.Value))
                        {
                            handled.Add(item.Pain001CLevelId.Value);
                            Guid paymentId;
                            if (item.SELLAZAStatusFlag.HasValue && paymentIdByCLevelId.TryGetValue(item.Pain001CLevelId.Value, out paymentId))
                            {
                                states[paymentId] = item.SELLAZAStatusFlag.Value;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, 
                    LogManager.LogType.Database, "GetPain002StateByPaymentId failed", ex);

            }

            return states;
        }


        /// <summary>
        /// Filters by the C-level id with no ordering. Returns null only when the load reports
        /// success but holds no rows; otherwise it returns the collection itself.
        /// </summary>
        public static Pain002StatusCollection GetByCLevel(KindOfDB kindOfDB, Guid pain001CLevelId)
        {
            Pain002StatusCollection instance = new Pain002StatusCollection(kindOfDB);
			instance.Query.Where(instance.Query.Pain001CLevelId == pain001CLevelId);

			if (instance.Query.Load())
			{
				if (instance == null || instance.Count == 0)
					instance = null;
			}
			return instance;
		}
      

        /// <summary>
        /// Guard read by Save. While the DalDBManager retry wrapper is running, this flag is false,
        /// so any call back into Save from the wrapper goes straight to base.Save instead of
        /// looping. The flag is true again once the wrapper returns.
        /// </summary>
        public bool RetryOperations = true;
        public Pain002Status() { }
        /// <summary>
        /// This constructor always opens read-only. Add and Delete use the two-argument constructor
        /// with ReadWrite for writes.
        /// </summary>
        public Pain002Status(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly); 
        }
        public Pain002Status(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode); 
        }
  		  
		/// <summary>
		/// Assigns a fresh Guid primary key, so each new row gets a distinct id before it is saved.
		/// </summary>
		public virtual void AddNew()
		{
			this.Pain002StatusId = Guid.NewGuid();
		}


		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}

		public override esEntity CreateInstance()
		{
			return new Pain002Status();
		}

        /// <summary>
        /// The finally block resets the flag even when the retry wrapper throws, so the next Save
        /// on this instance is retried again.
        /// </summary>
        public override void Save()
        {
            if (this.RetryOperations)
            {
                this.RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    this.RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }


        /// <summary>
        /// Always reads from the User database. LastErrorMessage is cleared first so that no stale
        /// message from an earlier call is left behind. Returns null both when the key is absent
        /// and when loading throws, but only the exception case sets a message.
        /// </summary>
        public static Pain002Status Load(Guid pain002StatusId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = "";

            Pain002Status instance = new Pain002Status(KindOfDB.User, dbOpenMode);
            try
            {
                if (instance.LoadByPrimaryKey(pain002StatusId)) 
                    return instance;
                else
                    return null;
            }
            catch (Exception ex)
            {                
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Loads the row by key on a ReadWrite User connection, marks it deleted and saves it
        /// through the retrying Save. A missing row returns false with DataRowDoesNotExist as the
        /// message, and an exception returns false with its own message.
        /// </summary>
        public static bool Delete(Guid pain002StatusId)
		{
            UserContext.Instance.LastErrorMessage = "";

            Pain002Status instance = new Pain002Status(KindOfDB.User, DbOpenMode.ReadWrite);
            try
            {
                if (instance.LoadByPrimaryKey(pain002StatusId))
			{
                    instance.MarkAsDeleted();
                    instance.Save();
                    return true;
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = Strings.DataRowDoesNotExist;
				return false;
			}
            }
            catch (Exception ex)
            {                
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
		}

		/// <summary>
		/// Deletes a Pain002Status.
        /// This allows you to avoid having to do the following steps to delete an esEntity.
		/// 
		/// Pain002Status entity = new Pain002Status();
		/// entity.Load(145);
		/// entity.Delete();
		/// entity.Save();
		/// 
		/// Examples of How to Use:
		/// 
		/// Pain002Status.Delete(145);
		/// </summary>
		/// <returns>Void.</returns>
        public static void DeleteOptimistic(Guid pain002StatusId)
        {
            // Builds an entity that holds only the key. AcceptChanges makes it look like an
            // unchanged loaded row, so MarkAsDeleted turns Save into a delete by key with no prior
            // read. The parameterless constructor sets no KindOfDB connection string, and
            // exceptions from Save are not caught here.
            Pain002Status entity = new Pain002Status();
            entity.Pain002StatusId = pain002StatusId;
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <summary>
        /// Deletes a Pain002Status.
        /// This allows you to avoid having to do the following steps to delete an esEntity.
        /// 
        /// Pain002Status entity = new Pain002Status();
        /// entity.Load(145);
        /// entity.Delete();
        /// entity.Save();
        /// 
        /// Examples of How to Use:
        /// 
        /// Pain002Status.Delete(145);
        /// 
        /// Sets a custom sqlAccessType to use.
        /// </summary>
        /// <param name="sqlAccessType"></param>
        /// <returns>Void.</returns>
        public static void DeleteOptimistic(Guid pain002StatusId, esSqlAccessType sqlAccessType)
        {
            // The same key-only delete as the overload above, but the access type is handed to the
            // base Save overload that takes it.
            Pain002Status entity = new Pain002Status();
            entity.Pain002StatusId = pain002StatusId;
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }

		/// <summary>
		/// Used internally by EntitySpaces, you should not call this method.
        /// It is a bridge to convert an esEntity to the WCF proxy stub class.
        /// 
        /// This method does not return much interesting, however once
        /// the esEntity executes one of the virtual Load methods it
        /// will be filled.
        /// 
        /// Used internally by EntitySpaces, you should not call this method.
		/// </summary>
        /// <returns>Returns an instance of the WCF proxy stub class.</returns>
        public static implicit operator Pain002StatusProxyStub(Pain002Status entity)
        {
        	return new Pain002StatusProxyStub(entity);
        }

    #region Parent

    #region Pain001CLevel - FK_Pain002Status_Pain001CLevel_Pain001CLevelId
		/// <summary>
        /// Composite Property for UpTo<b>Pain001CLevel</b> using FK_Pain002Status_Pain001CLevel_Pain001CLevelId.<br/><br/>
		/// </summary>
		/// <remarks>
		/// Example of Use:<br/></br>
        /// <code>
        /// Pain002Status entity = new Pain002Status();
        /// entity.AddNew();
        /// // Other initialization code here.
        /// 
		/// // Hooks up the Pain001CLevel object.
        /// // No db hit made if later there after using this property.
		/// entity.UpToPain001CLevelByPain001CLevelId = new Pain001CLevel();
        /// entity.Save();    
		/// </code>
		/// </remarks>
		[XmlIgnore]
		public Pain001CLevel UpToPain001CLevelByPain001CLevelId
		{
			get
            {
                // Returns null whenever lazy loading is disabled, even if a parent was assigned
                // earlier. Otherwise the parent is loaded once, on first access, using this
                // entity's connection name and connection string, and is then cached.
                if (this.es.IsLazyLoadDisabled) return null;

				if(this._UpToPain001CLevelByPain001CLevelId == null)
				{
					if(this.Pain001CLevelId != null)
					{
						this._UpToPain001CLevelByPain001CLevelId = new Pain001CLevel();
						this._UpToPain001CLevelByPain001CLevelId.es.Connection.Name = this.es.Connection.Name;
						this._UpToPain001CLevelByPain001CLevelId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
						// The parent is registered as a pre-save entity under the property name
						// before its query runs.
						this.SetPreSave("UpToPain001CLevelByPain001CLevelId", this._UpToPain001CLevelByPain001CLevelId);
						this._UpToPain001CLevelByPain001CLevelId.Query.Where(this._UpToPain001CLevelByPain001CLevelId.Query.Pain001CLevelId == this.Pain001CLevelId);
						this._UpToPain001CLevelByPain001CLevelId.Query.Load();
					}
				}

				return this._UpToPain001CLevelByPain001CLevelId;
			}
			
			set
			{
				// Any earlier pre-save registration is removed first. Assigning null clears both
				// the foreign key and the cache. Assigning a value copies its Pain001CLevelId into
				// the foreign key at the moment of assignment.
				this.RemovePreSave("UpToPain001CLevelByPain001CLevelId");
				

				if(value == null)
				{
					this.Pain001CLevelId = null;
					this._UpToPain001CLevelByPain001CLevelId = null;
				}
				else
				{
					this.Pain001CLevelId = value.Pain001CLevelId;
					this._UpToPain001CLevelByPain001CLevelId = value;
					this.SetPreSave("UpToPain001CLevelByPain001CLevelId", this._UpToPain001CLevelByPain001CLevelId);
				}
				
			}
		}
		#endregion
		
		#region Pain002File - Pain002Status_Pain002File
		/// <summary>
        /// Composite Property for UpTo<b>Pain002File</b> using Pain002Status_Pain002File.<br/><br/>
		/// </summary>
		/// <remarks>
		/// Example of Use:<br/></br>
        /// <code>
        /// Pain002Status entity = new Pain002Status();
        /// entity.AddNew();
        /// // Other initialization code here.
        /// 
		/// // Hooks up the Pain002File object.
        /// // No db hit made if later there after using this property.
		/// entity.UpToPain002FileByPain002FileId = new Pain002File();
        /// entity.Save();    
		/// </code>
		/// </remarks>
		[XmlIgnore]
		public Pain002File UpToPain002FileByPain002FileId
		{
			get
            {
                // Same lazy, cached load as the C-level parent, keyed by Pain002FileId. It yields
                // null for statuses saved without a file.
                if (this.es.IsLazyLoadDisabled) return null;

				if(this._UpToPain002FileByPain002FileId == null)
				{
					if(this.Pain002FileId != null)
					{
						this._UpToPain002FileByPain002FileId = new Pain002File();
						this._UpToPain002FileByPain002FileId.es.Connection.Name = this.es.Connection.Name;
						this._UpToPain002FileByPain002FileId.es.Connection.ConnectionString = this.es.Connection.ConnectionString;
						this.SetPreSave("UpToPain002FileByPain002FileId", this._UpToPain002FileByPain002FileId);
						this._UpToPain002FileByPain002FileId.Query.Where(this._UpToPain002FileByPain002FileId.Query.Pain002FileId == this.Pain002FileId);
						this._UpToPain002FileByPain002FileId.Query.Load();
					}
				}

				return this._UpToPain002FileByPain002FileId;
			}
			
			set
			{
				// Works like the C-level setter: the key is copied from the given file row, and
				// null clears both the key and the cache.
				this.RemovePreSave("UpToPain002FileByPain002FileId");
				

				if(value == null)
				{
					this.Pain002FileId = null;
					this._UpToPain002FileByPain002FileId = null;
				}
				else
				{
					this.Pain002FileId = value.Pain002FileId;
					this._UpToPain002FileByPain002FileId = value;
					this.SetPreSave("UpToPain002FileByPain002FileId", this._UpToPain002FileByPain002FileId);
				}
				
			}
		}
		#endregion
		
		#endregion
	}

	#endregion
    /// <summary>
    /// Read-only snapshot of one status row with its text already decoded. GetStatusInfo builds
    /// these so that callers never handle the raw byte columns.
    /// </summary>
    public class Pain002StatusInfo
    {
        public readonly int? SELLAZAStatusFlag = 0;
        public readonly string SELLAZAStatusText;
        public readonly DateTime? StatusCreated;
        public readonly DateTime? StatusReceived;
        public Pain002StatusInfo(int? sellazaStatusFlag, string sellazaStatusText, DateTime? statusCreated, DateTime? statusReceived)
        {
            this.SELLAZAStatusFlag = sellazaStatusFlag;
            this.SELLAZAStatusText = sellazaStatusText;
            this.StatusCreated = statusCreated;
            this.StatusReceived = statusReceived;
        }
    }
    #region Pain002StatusCollection


    /// <summary>
    /// Collection whose LoadAll retries through DalDBManager and whose AddNew gives each added
    /// entity a fresh key.
    /// </summary>
    [Serializable]
	[CollectionDataContract]
	[XmlType("Pain002StatusCollection")]
	[DebuggerDisplay("Count = {Count}")]
    public class Pain002StatusCollection : esPain002StatusCollection
    {
        public Pain002StatusCollection() { }
        public Pain002StatusCollection(KindOfDB kindOfDB)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly); 
        }
        public Pain002StatusCollection(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode); 
        }

		public override bool LoadAll()
		{
            return DalDBManager.LoadAllWithRetry(this, base.LoadAll);
        }

        public override Pain002Status AddNew()
		{
			Pain002Status entity = base.AddNew();
			entity.Pain002StatusId = Guid.NewGuid();    
			return entity;
		}
        public Pain002Status FindByPrimaryKey(System.Guid pain002StatusId)
        {
            // Searches only the rows already in memory and makes no database call. SingleOrDefault
            // throws if the key occurs more than once.
            return this.SingleOrDefault(e => e.Pain002StatusId == pain002StatusId);
        }
        public static implicit operator Pain002StatusCollectionProxyStub(Pain002StatusCollection coll)
        {
            return new Pain002StatusCollectionProxyStub(coll);
        }

		/// <summary>
		/// The implicit conversions in both directions let a collection be used wherever the packet
		/// is expected, and be unwrapped again on the other side.
		/// </summary>
		[DataContract, KnownType(typeof(Pain002Status))]
		public class Pain002StatusCollectionWCFPacket : esCollectionWCFPacket<Pain002StatusCollection>
		{
			public static implicit operator Pain002StatusCollection(Pain002StatusCollectionWCFPacket packet)
			{
				return packet.Collection;
			}

			public static implicit operator Pain002StatusCollectionWCFPacket(Pain002StatusCollection collection)
			{
				return new Pain002StatusCollectionWCFPacket() { Collection = collection };
			}
		}
	}

	#endregion

	#region Pain002StatusQuery

	/// <summary>
	/// Query type whose Load retries through DalDBManager and which converts to and from XML
	/// through explicit string casts.
	/// </summary>
	[Serializable]
	[DebuggerDisplay("Query = {Parse()}")]
	public class Pain002StatusQuery : esPain002StatusQuery
	{
        public Pain002StatusQuery() { }
        public Pain002StatusQuery(KindOfDB kindOfDB)
        {
            // A query keeps its connection on es2.Connection, not on es.Connection as entities and
            // collections do.
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, DbOpenMode.ReadOnly); 
        }
        public Pain002StatusQuery(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es2.Connection, kindOfDB, dbOpenMode); 
        }
        /// <summary>
        /// Constructor for join aliases only; it sets no connection string.
        /// </summary>
        public Pain002StatusQuery(string joinAlias)
		{			
			this.es.JoinAlias = joinAlias;
		}

        public override bool Load()
        {
            return DalDBManager.LoadWithRetry(this, base.Load); 
        }
        protected override string GetQueryName()
        {
            return "Pain002StatusQuery";
        }
        /// <summary>
        /// Casting a query to string serializes it to XML, and casting such a string back rebuilds
        /// a Pain002StatusQuery.
        /// </summary>
        public static explicit operator string(Pain002StatusQuery query)
        {
            return esDynamicQuerySerializable.SerializeHelper.ToXml(query);
        }

        public static explicit operator Pain002StatusQuery(string query)
        {
            return (Pain002StatusQuery)esDynamicQuerySerializable.SerializeHelper.FromXml(query, typeof(Pain002StatusQuery));
        }
	}

	#endregion		

	#region PainPerMandator

	/// <summary>
	/// Entity that links a message id to a mandator and to the latest due date of its instructions.
	/// </summary>
	[Serializable]
	[DataContract(Name = "PainPerMandator")]
	[XmlType("PainPerMandator")]
	[DebuggerDisplay("Data = {Debug}")]
    public class PainPerMandator : esPainPerMandator
	{
        /// <summary>
        /// Adds an entry for the MsgId.
        /// </summary>
        /// <param name="msgId"></param>
        /// <param name="mandatorId"></param>
        /// <param name="maxExecutionDate">The max execution date for the instruction.</param>
        /// <returns></returns>
        public static bool AddFile(string msgId, int mandatorId, DateTime maxExecutionDate)
        {
            // Inserts one row with a fresh key on a ReadWrite User connection. Any failure,
            // including one inside Save, is logged and reported as false. The method does not
            // check for an existing row with the same MsgId.
            try
            {
                PainPerMandator pain = new PainPerMandator(KindOfDB.User, DbOpenMode.ReadWrite);

                pain.AddNew();
                pain.MsgId = msgId;
                pain.MandatorId = mandatorId;
                pain.LastDueDate = maxExecutionDate;
                pain.Save();

                return true;

            }
            catch (Exception ex)
            {
                Utilities.LogException(ex);
                return false;
            }
        }

        /// <summary>
        /// Returns the row only when exactly one row matches. A successful load with any other
        /// count returns null and logs the "more than one" error. A load that reports false logs
        /// that no entry exists and returns null.
        /// </summary>
        public static PainPerMandator GetByMsgId(KindOfDB kindOfDB, string msgId)
        {
            PainPerMandator instance = null;
            bool boolError = false;

            PainPerMandatorCollection items = new PainPerMandatorCollection(kindOfDB);
            items.Query.Where(items.Query.MsgId == msgId);
            if (items.Query.Load())
            {
                //Theoretically there can only be 1 entry with that MsgId                
                if (items.Count == 1)
                {
					instance = items[0];
				}
				else
				{
                    boolError = true;
                    string strMsg = string.Format("PainPerMandator: More than one entry with the MsgId \"{0}\" exists!",
                    msgId);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, strMsg);

                }
			}
			if (instance == null && !boolError)
			{
                string strMsg = string.Format("PainPerMandator: No entry with the MsgId \"{0}\" exists!",
                    msgId);
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, strMsg);
            }

			return instance;            
		}

        /// <summary>
        /// Returns null whenever Load reports false; otherwise it returns the loaded rows for that
        /// mandator, in no set order.
        /// </summary>
        public static PainPerMandatorCollection GetByMandatorId(KindOfDB kindOfDB, int mandatorId)
        {
            PainPerMandatorCollection instance = new PainPerMandatorCollection(kindOfDB);            
            
            instance.Query.Where(instance.Query.MandatorId == mandatorId);

            if (instance.Query.Load() == false)
                instance = null;
            
            return instance;
        }

        /// <summary>
        /// Same re-entry guard as in Pain002Status: it is false only while the retry wrapper runs,
        /// so a call back into Save from the wrapper reaches base.Save.
        /// </summary>
        public bool RetryOperations = true;
        public PainPerMandator() { }
        public PainPerMandator(KindOfDB kindOfDB)
        {
            // This constructor always opens read-only. AddFile and Delete use ReadWrite for
            // writes.
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, DbOpenMode.ReadOnly); 
        }
        public PainPerMandator(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode); 
        }
  		  
		/// <summary>
		/// Assigns a fresh Guid primary key to the new row.
		/// </summary>
		public virtual void AddNew()
		{
			this.PainPerMandatorId = Guid.NewGuid();
		}


		[DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
		{
			get { return base.Debug; }
		}

		public override esEntity CreateInstance()
		{
			return new PainPerMandator();
		}

        /// <summary>
        /// Routes the save through the retry wrapper. The finally block restores the guard even
        /// when the wrapper throws.
        /// </summary>
        public override void Save()
        {
            if (this.RetryOperations)
            {
                this.RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    this.RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }


        /// <summary>
        /// Same contract as Pain002Status.Load: User database, cleared message, and null for both a
        /// missing key and an exception.
        /// </summary>
        public static PainPerMandator Load(Guid painPerMandatorId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            UserContext.Instance.LastErrorMessage = "";

            PainPerMandator instance = new PainPerMandator(KindOfDB.User, dbOpenMode);
            try
            {
                if (instance.LoadByPrimaryKey(painPerMandatorId)) 
                    return instance;
                else
                    return null;
            }
            catch (Exception ex)
            {                
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return null;
            }
        }

        /// <summary>
        /// Same contract as Pain002Status.Delete: true only after the delete is saved. A missing
        /// row or an exception returns false and sets LastErrorMessage.
        /// </summary>
        public static bool Delete(Guid painPerMandatorId)
		{
            UserContext.Instance.LastErrorMessage = "";

            PainPerMandator instance = new PainPerMandator(KindOfDB.User, DbOpenMode.ReadWrite);
            try
            {
                if (instance.LoadByPrimaryKey(painPerMandatorId))
			{
                    instance.MarkAsDeleted();
                    instance.Save();
                    return true;
                }
                else
                {
                    UserContext.Instance.LastErrorMessage = Strings.DataRowDoesNotExist;
				return false;
			}
            }
            catch (Exception ex)
            {                
                UserContext.Instance.LastErrorMessage = ex.Message;
                Utilities.LogException(ex);
                return false;
            }
		}

		/// <summary>
		/// Deletes a PainPerMandator.
        /// This allows you to avoid having to do the following steps to delete an esEntity.
		/// 
		/// PainPerMandator entity = new PainPerMandator();
		/// entity.Load(145);
		/// entity.Delete();
		/// entity.Save();
		/// 
		/// Examples of How to Use:
		/// 
		/// PainPerMandator.Delete(145);
		/// </summary>
		/// <returns>Void.</returns>
        public static void DeleteOptimistic(Guid painPerMandatorId)
        {
            // Key-only delete with no prior read. No KindOfDB connection string is set and
            // exceptions propagate to the caller.
            PainPerMandator entity = new PainPerMandator();
            entity.PainPerMandatorId = painPerMandatorId;
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save();
        }

        /// <summary>
        /// Deletes a PainPerMandator.
        /// This allows you to avoid having to do the following steps to delete an esEntity.
        /// 
        /// PainPerMandator entity = new PainPerMandator();
        /// entity.Load(145);
        /// entity.Delete();
        /// entity.Save();
        /// 
        /// Examples of How to Use:
        /// 
        /// PainPerMandator.Delete(145);
        /// 
        /// Sets a custom sqlAccessType to use.
        /// </summary>
        /// <param name="sqlAccessType"></param>
        /// <returns>Void.</returns>
        public static void DeleteOptimistic(Guid painPerMandatorId, esSqlAccessType sqlAccessType)
        {
            // Key-only delete, with the given access type passed to the base Save overload.
            PainPerMandator entity = new PainPerMandator();
            entity.PainPerMandatorId = painPerMandatorId;
            entity.AcceptChanges();
            entity.MarkAsDeleted();
            entity.Save(sqlAccessType);
        }

		/// <summary>
		/// Used internally by EntitySpaces, you should not call this method.
        /// It is a bridge to convert an esEntity to the WCF proxy stub class.
        /// 
        /// This method does not return much interesting, however once
        /// the esEntity executes one of the virtual Load methods it
        /// will be filled.
        /// 
        /// Used internally by EntitySpaces, you should not call this method.
		/// </summary>
        /// <returns>Returns an instance of the WCF proxy stub class.</returns>
        public static implicit operator PainPerMandatorProxyStub(PainPerMandator entity)
        {
        	return new PainPerMandatorProxyStub(entity);
        }

    #region Parent

    #region Mandator - FK_PainPerMandator_Mandator
		/// <summary>
        /// Composite Property for UpTo<b>Mandator</b> using FK_PainPerMandator_Mandator.<br/><br/>
		/// </summary>
		/// <remarks>
		/// Example of Use:<br/></br>
        /// <code>
        /// PainPerMandator entity = new PainPerMandator();
        /// entity.AddNew();
        /// // Other initialization code here.
        /// 
		/// // Hooks up the Mandator object.
        /// // No db hit made if later there after using this property.
		/// entity.UpToMandatorByMandatorId = new Mandator();
        /// entity.Save();    
		/// </code>
		/// </remarks>
		[XmlIgnore]
		public Mandator UpToMandatorByMandatorId
		{
			get
            {
                // Returns null when lazy loading is disabled. Otherwise the Mandator is loaded
                // once by MandatorId on this entity's connection and is then cached.
                if (this.es.IsLazyLoadDisabled) return null;

				if(this._UpToMandatorByMandatorId == null)
				{
					if(this.MandatorId != null)
					{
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
				// Removes the old pre-save registration. Assigning null clears MandatorId and the
				// cache; assigning a value copies its MandatorId and registers it again.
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
					this.SetPreSave("UpToMandatorByMandatorId", this._UpToMandatorByMandatorId);
				}
				
			}
		}
		#endregion
		
		#endregion

		/// <summary>
		/// Unless this row is marked deleted, copies the cached Mandator's current key into
		/// MandatorId, so the foreign key matches the parent at that point even if the parent's key
		/// changed after it was assigned. When no Mandator is cached, the key is left as it is.
		/// </summary>
		protected override void ApplyPreSaveKeys()
		{
			if(!this.es.IsDeleted && this._UpToMandatorByMandatorId != null)
			{
				this.MandatorId = this._UpToMandatorByMandatorId.MandatorId;
			}
		}
	}
    #endregion
}
