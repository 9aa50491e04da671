/*
 * Concrete entity for one row that pairs a standing order id with a payment id. It adds database
 * selection, retrying saves, static load and delete helpers, and lazy navigation to the related
 * rows. Constructors point the inherited connection at a database through DalDBManager. Load and
 * Delete run on the Userdata database and report failures through
 * UserContext.Instance.LastErrorMessage instead of throwing; the optimistic deletes and
 * DeletwelleTroReference let exceptions through. Save sends the first call through DalDBManager's
 * retry helper and any call made meanwhile straight to the base save.
 */
using System;
using System.Diagnostics;
using System.Linq;

using EntitySpaces.Core;
using EntitySpaces.DynamicQuery;
using EntitySpaces.Interfaces;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;

namespace ZalroRix.Shared.DAL.DalUserData
{
	[Serializable]
	[DebuggerDisplay("Data = {Debug}")]
	[System.Runtime.Serialization.DataContract]
	[System.Xml.Serialization.XmlType("StandingOrderPayment")]
	public class StandingOrderPayment : esStandingOrderPayment
	{
		/// <summary>
		/// When true, Save hands the entity to DalDBManager.SaveEntityWithRetry. Save turns the
		/// flag off for the length of that call and turns it back on afterwards.
		/// </summary>
		public bool RetryOperations = true;

        //---------------------- constructors
        #region constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public StandingOrderPayment()
        {
        }

        /// <summary>
        /// constructor with additional DB
        /// </summary>
        /// <param name="kindOfDB"></param>
        public StandingOrderPayment(KindOfDB kindOfDB)
        {
            // Only the connection is changed here; the default constructor leaves whatever
            // connection the base entity sets up.
            DalDBManager.SetConnectionString(es.Connection, kindOfDB);
        }

        /// <summary>
        /// constructor with additional DB and DbOpenMode
        /// </summary>
        /// <param name="kindOfDB"></param>
        /// <param name="dbOpenMode"></param>
        public StandingOrderPayment(KindOfDB kindOfDB, DbOpenMode dbOpenMode)
        {
            // Same as the one-argument form but also passes the open mode, for example
            // DbOpenMode.ReadWrite as Delete uses.
            DalDBManager.SetConnectionString(es.Connection, kindOfDB, dbOpenMode);
        }
        #endregion

        #region public methods
        public virtual void AddNew()
        {
        }
        #endregion

        #region protected properties

        /// <summary>
        /// RootHidden makes the debugger show the base view's entries directly instead of an array
        /// node.
        /// </summary>
        [DebuggerBrowsable(DebuggerBrowsableState.RootHidden)]
		protected override esEntityDebuggerView[] Debug
		{
			get
			{
				return base.Debug;
			}
		}
		#endregion

        #region esEntity overloaded methods
        /// <summary>
        /// The framework uses this factory when it needs a fresh entity of this type.
        /// </summary>
        public override esEntity CreateInstance()
		{
			return new StandingOrderPayment();
		}

        public override void Save()
        {
            // The flag is cleared before calling the retry helper, so any Save on this entity made
            // while the helper runs takes the base.Save branch rather than starting another retry
            // cycle.
            if (RetryOperations)
            {
                RetryOperations = false;
                try
                {
                    DalDBManager.SaveEntityWithRetry(this);
                }
                finally
                {
                    // Restored in finally, so a save that throws doesn't leave later saves without
                    // retries.
                    RetryOperations = true;
                }
            }
            else
            {
                base.Save();
            }
        }
        #endregion

        #region static methods

        /// <summary>
        /// Remove payment reference
        /// </summary>
        /// <param name="paymentIds"></param>
        public static void DeletwelleTroReference(Guid[] paymentIds)
        {
            // Each id is handled on its own: a fresh ReadWrite collection gets a PaymentId filter,
            // calls LoadAll, marks whatever was loaded as deleted and saves. An empty array does
            // nothing, and a failure on one id leaves the earlier ids already processed.
            foreach (Guid paymentId in paymentIds)
            {
                StandingOrderPaymentCollection item = new StandingOrderPaymentCollection(KindOfDB.Userdata, DbOpenMode.ReadWrite);
                item.Query.Where(item.Query.PaymentId.Equal(paymentId));
                item.LoadAll();

                item.MarkAllAsDeleted();
                item.Save();
            }
        }

        /// <summary>
		/// Load a StandingOrderPayment entity.
		/// </summary>
		/// <returns>
		/// Function returns a StandingOrderPayment entity for the given StandingOrderId and PaymentId, or null if not found.
		/// </returns>
        public static StandingOrderPayment Load(System.Guid StandingOrderId, System.Guid PaymentId, DbOpenMode dbOpenMode = DbOpenMode.ReadOnly)
		{
			// Cleared first so that, after a null result, an empty message means no row matched
			// while a non-empty one holds the exception text.
			UserContext.Instance.LastErrorMessage = "";
            // Default is ReadOnly; callers that will change and save the entity can pass
            // ReadWrite.
            var entity = new StandingOrderPayment(KindOfDB.Userdata, dbOpenMode);
			try
			{
				if (entity.LoadByPrimaryKey(StandingOrderId, PaymentId))
					return entity;
				else
					return null;
			}
			catch (System.Exception exc)
			{
				// The exception is swallowed: its message is kept for the caller, it is logged,
				// and the result is null just as for a missing row.
				UserContext.Instance.LastErrorMessage = exc.Message;
                Utilities.LogException(exc);
				return null;
			}
		}

        /// <summary>
        /// Delete the StandingOrderPayment
        /// </summary>
        /// <param name="StandingOrderId"></param>
        /// <param name="PaymentId"></param>
        /// <returns></returns>
        public static bool Delete(System.Guid StandingOrderId, System.Guid PaymentId)
        {
            //set an empty error message
            UserContext.Instance.LastErrorMessage = "";

            // create correct db context
            var entity = new StandingOrderPayment(KindOfDB.Userdata, DbOpenMode.ReadWrite);

            // Returns true only after the row was found, marked deleted and saved through the
            // retrying Save. A missing row yields false with the message from Strings.String1, and
            // any exception yields false with its message.
            try
            {
                // try to laod the object
                if (entity.LoadByPrimaryKey(StandingOrderId, PaymentId))
                {
                    entity.MarkAsDeleted();
                    entity.Save();
                    return true;
                }
                else
                {
                    // if not successful then return that we could not load it
                    UserContext.Instance.LastErrorMessage = Strings.String1;
                    return false;
                }
            }
            catch (Exception exc)
            {
                // otherwise return that there was some unexpected error
                UserContext.Instance.LastErrorMessage = exc.Message;
                Utilities.LogException(exc);
                return false;
            }
        }

        /// <summary>
        /// Delete the StandingOrderPayment based on identifiers
        /// </summary>
        /// <param name="StandingOrderId"></param>
        /// <param name="PaymentId"></param>
        public static void DeleteOptimistic(System.Guid StandingOrderId, System.Guid PaymentId)
        {
            // Deletes without reading first. The default constructor skips DalDBManager, so the
            // entity keeps the base connection. AcceptChanges makes the key-only entity count as
            // an unchanged existing row, so MarkAsDeleted then Save send a delete by those two
            // keys.
            StandingOrderPayment me = new StandingOrderPayment();
            me.StandingOrderId = StandingOrderId;
            me.PaymentId = PaymentId;
            me.AcceptChanges();
            me.MarkAsDeleted();
            me.Save();
        }

        /// <summary>
        /// Same as the two-argument overload, but it calls the Save(esSqlAccessType) overload,
        /// which is not the overridden Save(), so the retry helper is not involved.
        /// </summary>
        public static void DeleteOptimistic(System.Guid StandingOrderId, System.Guid PaymentId, esSqlAccessType sqlAccessType)
        {
            StandingOrderPayment me = new StandingOrderPayment();
            me.StandingOrderId = StandingOrderId;
            me.PaymentId = PaymentId;
            me.AcceptChanges();
            me.MarkAsDeleted();
            me.Save(sqlAccessType);
        }

        #endregion

        #region Foreign Keys
        /// <summary>
		/// Represents the child property for the foreign key StandingOrderId to Columns
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Payment UpToPaymentByStandingOrderId
        {
            get
            {
                // With lazy loading disabled the property always yields null, even after an object
                // was assigned through the setter.
                if (es.IsLazyLoadDisabled)
                    return null;

                if (_UpToPaymentByStandingOrderId == null)
                {
                    // The related Payment is looked up by this row's StandingOrderId on the same
                    // connection name and string as this entity. It is cached and registered as a
                    // pre-save object even when LoadByPrimaryKey finds no row.
                    if (StandingOrderId != null)
                    {
                        _UpToPaymentByStandingOrderId = new Payment();
                        _UpToPaymentByStandingOrderId.es.Connection.Name = es.Connection.Name;
                        _UpToPaymentByStandingOrderId.es.Connection.ConnectionString = es.Connection.ConnectionString;
                        SetPreSave("UpToPaymentByStandingOrderId", _UpToPaymentByStandingOrderId);
                        _UpToPaymentByStandingOrderId.LoadByPrimaryKey((System.Guid)StandingOrderId);
                    }
                }

                return _UpToPaymentByStandingOrderId;
            }

            set
            {
                // Any earlier registration is dropped first, so only the current related object
                // stays under that key.
                RemovePreSave("UpToPaymentByStandingOrderId");

                if (value == null)
                {
                    // Clearing the relation also clears the StandingOrderId key column; assigning
                    // a non-null object leaves the key as it is.
                    StandingOrderId = null;
                    _UpToPaymentByStandingOrderId = null;
                }
                else
                {
                    _UpToPaymentByStandingOrderId = value;
                    SetPreSave("UpToPaymentByStandingOrderId", _UpToPaymentByStandingOrderId);
                }
            }
		}
        
        /// <summary>
		/// Represents the child property for the foreign key PaymentId to Columns
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public StandingOrder UpToStandingOrderByPaymentId
        {
            get
            {
                // Mirrors UpToPaymentByStandingOrderId: the StandingOrder is loaded by this row's
                // PaymentId. It is registered, removed and cleared under the key
                // "UpToStandingOrderPaymentByPaymentId", which differs from the property name.
                if (es.IsLazyLoadDisabled)
                    return null;

                if (_UpToStandingOrderByPaymentId == null)
                {
                    if (PaymentId != null)
                    {
                        _UpToStandingOrderByPaymentId = new StandingOrder();
                        _UpToStandingOrderByPaymentId.es.Connection.Name = es.Connection.Name;
                        _UpToStandingOrderByPaymentId.es.Connection.ConnectionString = es.Connection.ConnectionString;
                        SetPreSave("UpToStandingOrderPaymentByPaymentId", _UpToStandingOrderByPaymentId);
                        _UpToStandingOrderByPaymentId.LoadByPrimaryKey((System.Guid)PaymentId);
                    }
                }

                return _UpToStandingOrderByPaymentId;
            }

            set
            {
                RemovePreSave("UpToStandingOrderPaymentByPaymentId");

                if (value == null)
                {
                    // Setting null clears PaymentId as well.
                    PaymentId = null;
                    _UpToStandingOrderByPaymentId = null;
                }
                else
                {
                    _UpToStandingOrderByPaymentId = value;
                    SetPreSave("UpToStandingOrderPaymentByPaymentId", _UpToStandingOrderByPaymentId);
                }
            }
		}
		#endregion
	}
}
