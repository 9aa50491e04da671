/*
 * Wraps one PayPayment record as an EntitySpaces entity and adds connection setup, retrying saves,
 * static load and delete helpers, and a lazily loaded link to the related Payment. Constructors
 * that take a KindOfDB set the connection through DalDBManager. The parameterless constructor
 * leaves the connection as the base entity sets it. Save passes the work to
 * DalDBManager.SaveEntityWithRetry while the RetryOperations flag is cleared. The static Load and
 * Delete helpers report failures through UserContext.Instance.LastErrorMessage and the log instead
 * of throwing.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
	using System;
	using System.Data;
	using System.Data.SqlClient;
	using System.Data.Common;
	using System.Diagnostics;
	using System.ComponentModel;
    using System.Runtime.Serialization;
    using System.Xml.Serialization;
	using EntitySpaces.Core;
	using EntitySpaces.Interfaces;
	using EntitySpaces.DynamicQuery;
    using ZalroRix.Shared.Core;
    using ZalroRix.Shared.DAL.DalShared;
    using ZalroRix.Shared.DAL.DalUserData;
	
	[Serializable, DataContract, XmlType("PayPayment"), DebuggerDisplay("Data = {Debug}")]
	public class PayPayment : esPayPayment
	{
        /// <summary>
        /// Guards Save against re-entry. When true, the next Save goes through the retry helper;
        /// when false, it goes straight to the base save. Save sets it back to true in a finally
        /// block, so it is true again after every call, even if the helper throws.
        /// </summary>
        public bool RetryOperations = true;

        #region TruncateTable

        /// <summary>
        /// Deletes every row by loading them all into a read-write collection, marking each one
        /// deleted and saving once. On an empty table LoadAll returns false, so the save is skipped
        /// and the method still returns true. Any exception is logged and the method returns false.
        /// </summary>
        public static bool TruncateTable()
        {
            PayPaymentCollection coll = new PayPaymentCollection(KindOfDB.User, DbOpenMode.ReadWrite);
            try
            {
                if (coll.LoadAll())
                {
                    coll.MarkAllAsDeleted();
                    coll.Save();
                }
                return true;
            }
            catch (Exception exp)
            {
                Utilities.LogException(exp);
                return false;
            }
        }
        #endregion
		
		#region Constructors

		public PayPayment() {}

        /// <summary>
        /// This form always uses DbOpenMode.ReadOnly. Delete and TruncateTable pass ReadWrite
        /// explicitly.
        /// </summary>
        public PayPayment(KindOfDB kindOfDB)
        {
           DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, DbOpenMode.ReadOnly);        
        }

        public PayPayment(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            DalDBManager.SetConnectionString(this.es.Connection, kindOfDB, dbOpenMode); 
        }
        #endregion

        #region AddNew

        public virtual void AddNew()
        {
            this.PayPaymentId = Guid.NewGuid();
        }
        #endregion

        #region Debug

        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
        protected override esEntityDebuggerView[] Debug
        {
            get
            {
                return base.Debug;
            }
        }

        #endregion

		#region CreateInstance
        public override esEntity CreateInstance()
        {
			return new PayPayment();
        }
		#endregion


        #region Save

        /// <summary>
        /// When the flag is set, Save clears it and lets DalDBManager.SaveEntityWithRetry do the
        /// save. Any Save call that reaches this method again during that helper finds the flag
        /// false and runs base.Save directly. Save(esSqlAccessType) and the other base overloads do
        /// not pass through here.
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

        #endregion

		#region Static Methods

        /// <summary>
        /// Factory for Load method. Use for convenient anywhere method calls without 
        /// having to instantiate a new entity each time.
        /// </summary>
        /// <returns>Returns either an entity or, null</returns>
        public static PayPayment Load(Guid payPaymentId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
        {
            // Cleared first so that callers can tell the two null results apart: an empty message
            // means the key was not found, and a non-empty message means the load threw.
            UserContext.Instance.LastErrorMessage = "";
            PayPayment entity = new PayPayment(KindOfDB.User, dbOpenMode);
            try
            {
                if (entity.LoadByPrimaryKey(payPaymentId))
                {
                    return entity;
                }
                return (PayPayment)null;
            }
            catch (Exception exp)
            {
                UserContext.Instance.LastErrorMessage = exp.Message;
                Utilities.LogException(exp);
                return (PayPayment)null;
            }
        }
        /// <summary>
        /// Use for convenient anywhere method calls without 
        /// having to instantiate a new entity each time.
        /// </summary>
        public static bool Delete(Guid payPaymentId)
        {
            UserContext.Instance.LastErrorMessage = "";

            PayPayment pt = new PayPayment(KindOfDB.User, DbOpenMode.ReadWrite);

            try
            {
                if (pt.LoadByPrimaryKey(payPaymentId))
                {
                    pt.MarkAsDeleted();
                    pt.Save();
                    return true;
                }
                else
                {
                    // A missing key counts as failure here: the method returns false with a
                    // resource message, whereas Load leaves the message empty in that case.
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
                }
            }
            catch (Exception exp)
            {
                UserContext.Instance.LastErrorMessage = exp.Message;
                Utilities.LogException(exp);
                return false;
            }
        }

		/// <summary>
		/// Provides direct access to the database for performing a optimistic delete operation. 
		/// </summary>
        public static void DeleteOptimistic(Guid payPaymentId)
        {
			// Builds an entity holding only the key, without reading the row. AcceptChanges makes
			// it count as an unchanged existing record, so MarkAsDeleted followed by Save issues a
			// delete by primary key. No DalDBManager connection setup happens, and Save still goes
			// through the retry override.
			PayPayment obj = new PayPayment();	
			obj.PayPaymentId = payPaymentId;
			obj.AcceptChanges();
			obj.MarkAsDeleted();
			obj.Save();
        }
        
        /// <summary>
        /// Provides direct access to the database for performing a optimistic delete operation. 
        /// </summary>
        public static void DeleteOptimistic(Guid payPaymentId, esSqlAccessType sqlAccessType)
        {
			PayPayment obj = new PayPayment();	
			obj.PayPaymentId = payPaymentId;
			obj.AcceptChanges();
			obj.MarkAsDeleted();
			// Calls the base Save overload that takes an access type; the parameterless retry
			// override does not cover this overload.
			obj.Save(sqlAccessType);
        }
        #endregion
        
        #region Implicit Converters
        public static implicit operator PayPaymentProxyStub(PayPayment entity)
        {
            return new PayPaymentProxyStub(entity);
        }
        #endregion
		
		#region Properties

        [XmlIgnore]
        public Payment UpToPaymentByPaymentId
        {
            get
            {
                if (base.es.IsLazyLoadDisabled) return null;
    
                // Lazy loading being off returns null before the cache is checked. Otherwise the
                // query runs only on first access with a non-null PaymentId, and the result is
                // cached. If no row matches, the empty Payment instance is kept and returned
                // without querying again.
                if(this._UpToPaymentByPaymentId == null 
                    && PaymentId != null                     )
                    {
                    this._UpToPaymentByPaymentId = new Payment();
                    // Copies the connection name and connection string so the related Payment is
                    // read from the same database as this entity.
                    this._UpToPaymentByPaymentId.es.Connection.Name = base.es.Connection.Name;
                    this._UpToPaymentByPaymentId.es.Connection.ConnectionString = base.es.Connection.ConnectionString;
                    // Registers the Payment as a pre-save object under the property name. The
                    // setter removes and re-adds the same key.
                    this.SetPreSave("UpToPaymentByPaymentId", this._UpToPaymentByPaymentId);
                    this._UpToPaymentByPaymentId.Query.Where(this._UpToPaymentByPaymentId.Query.PaymentId == this.PaymentId);
                    this._UpToPaymentByPaymentId.Query.Load();
                }

                return this._UpToPaymentByPaymentId;
            }
            set
            {
                // Drops any earlier pre-save registration before the reference is replaced, so
                // only the new Payment stays registered.
                this.RemovePreSave("UpToPaymentByPaymentId");
                if(value == null)
                {
                    this.PaymentId = new System.Nullable<System.Guid>();
                    this._UpToPaymentByPaymentId = null;
                }
                else
                {
                    // Copies the Payment's key into PaymentId so the foreign key and the cached
                    // reference stay in step.
                    this.PaymentId = value.PaymentId;
                    this._UpToPaymentByPaymentId = value;
                    this.SetPreSave("UpToPaymentByPaymentId", this._UpToPaymentByPaymentId);
                }
            }
        }

		#endregion
		
	}
}
